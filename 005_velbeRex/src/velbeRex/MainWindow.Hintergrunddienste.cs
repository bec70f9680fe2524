using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;
using Coordinates;
using EXIFLib;

namespace velbeRex
{
    public partial class MainWindow : Form
    {
        #region Background worker CoordinatesToPicturesService

        /// <summary>
        /// This service imports the imported GPX coordinates file to the picture collection (makes the correct mapping: picture name, picture and coordinates)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KoordinatenVerknuepfenServiceImplementation(object sender, DoWorkEventArgs e)
        {
            // Cancellation is checked only once, before the mapping starts. A running mapping is
            // not interrupted.
            BackgroundWorker worker = sender as BackgroundWorker;

            // Cancel the message?
            if (worker != null && worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // The paging buttons stay disabled until the completion handler re-enables them, after
            // the mapping and any place-name lookup have started.
            EnableBlaetterButtons(false);

            _koordinatenVerknuepfungen = _dataManager.ZuordnungErstellen();
            GridBilderEinfaerben();
            GridKoordinatenEinfaerben();

            // reset the numbers to show, look, calulcate new since realtion PicturePath2Coordinate and Coordinate2PicturePath has changed
            _dataManager.ResetIndexImages();
        }

        /// <summary>
        /// This service is called after import of the GPX file. I imports the picture cooridnates mapping.
        /// </summary>
        /// <param name="sender">service instance</param>
        /// <param name="e">exceptions</param>
        private void KoordinatenVerknuepfenServiceReady(object sender, RunWorkerCompletedEventArgs e)
        {
            _koordinatenVerknuepfenServiceIsRunning = false;
            // The count from the mapping is cleared once the run has completed.
            _koordinatenVerknuepfungen = 0;
            _mnuDateiBildverzeichnisEinlesen.Enabled = true;
            _mnuDateiGPSDateiImportieren.Enabled = true;
            AttachPositionChangedEvent(); // raise events when the row is changed from grid clicking
            _statusBarIconSynch.Visible = false;

            // get additional information about the current coordinate position
            if (_bOrtsnamenbeziehen)
            {
                GeonamesBesorgenService();
            }
            // The flag suppresses the place-name lookup for one run only. After any completed
            // mapping, the next run looks names up again.
            _bOrtsnamenbeziehen = true;

            // erst jetzt können die Buttons gedrückt werden denn die Routine muss abgeschlossen sein bevor wiedr geklickt werden kann
            EnableBlaetterButtons(true);

            // select the 1st row and step there
            _dataManager.ResetCoordinatesPosition();
            // The position is reset first, so the jump to row 0 starts from a known state.
            JumpToCoordinate(0, false);

            _gridCoordinates.Show();
        }
        #endregion Background worker CoordinatesToPicturesService

        #region Background worker ExifDatenSchreibenService

        /// <summary>
        /// This implements the service for exporting the picture + GPS meta-data to another location.
        /// </summary>
        /// <param name="sender">service instance</param>
        /// <param name="e">exceptions</param>
        private void ExifDatenSchreibenServiceImplementation(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // Cancel the asynchronous operation?
            if (worker != null && worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            foreach (string path in _dataManager.Bildpfade)
            {
                string filename = Path.GetFileName(path);
                _fortschrittsDialog.NextStep(filename);
                string pathcopy = _exifDatenSchreibenServiceSelectedPath + @"\" + filename;
                // The photo is copied even when it has no matched coordinate, so the export holds
                // every photo. An existing file of the same name in the target folder is
                // overwritten. Two sources with the same file name leave only the last one.
                File.Copy(path, pathcopy, true);
                Coordinate coordinate;
                // get coordinates that belong to the images path
                if (_dataManager.GetCoord2Path(path, out coordinate))
                {
                    string orte;
                    _dataManager.OrteZuKoordinate(coordinate, out orte);
                    // write exif-meta-data from original image path into new image path
                    EXIFData.TransferGPSData(path, pathcopy, coordinate, orte);
                }
                // Cancellation is checked only after a file is fully copied and tagged. Files
                // already exported stay in the target folder.
                if (worker != null && worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Will be called if the service of exporting is done (including canceling)
        /// </summary>
        /// <param name="sender">service instance</param>
        /// <param name="e">exceptions</param>
        private void ExifDatenSchreibenServiceReady(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs after completion, cancellation or an exception alike, so the progress
            // dialog always closes; an exception is reported.
            _fortschrittsDialog.Close();
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);
        }

        #endregion

        #region Background worker GeoNamesService

        /// <summary>
        /// This service runs in background and gets the geographical names to the geo-coordinates.
        /// </summary>
        /// <param name="sender">Service Objekt</param>
        /// <param name="e">Parameters</param>
        private void GeoNamesServiceImplementation(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // Cancel the asynchronous operation?
            if (worker != null && worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            int number = 0;
            int numberOfGridlines = _gridCoordinates.Rows.Count;
            _hasGeoNamesService = true;

            foreach (DataGridViewRow gridRow in _gridCoordinates.Rows)
            {
                ++number;

                Coordinate currentCoordinate;
                // Grid rows are zero-based but the data manager is addressed one higher, so row 0
                // reads coordinate 1.
                if (_dataManager.GetCoordinate(gridRow.Index + 1, out currentCoordinate, false))
                {
                    // picture to this coordinate available
                    bool hasPath = _dataManager.HasPath2Coordinate(currentCoordinate.LongitudeAsString, currentCoordinate.LatitudeAsString);
                    if (hasPath)
                    {
                        // get individual locations (names of rivers, hills, cities, ...)
                        string individualLocations;
                        if (!_dataManager.OrteZuKoordinate(currentCoordinate, out individualLocations))
                        {
                            // An empty string is stored when no names are found, so every
                            // coordinate that has a picture gets an entry.
                            individualLocations = "";
                        }
                        _dataManager.AddIndividualLocations(currentCoordinate, individualLocations);

                        // check if internet connection is there
                        if (IsOnline && _hasGeoNamesService)
                        {

                            // get position data from online service
                            string geoLocation;
                            if (GetLocationWebservice(currentCoordinate, out geoLocation))
                            {
                                // This runs on the worker thread, so the grid is edited only
                                // through the thread-safe wrapper.
                                GridKoordinatenEditieren_ThreadSafe(gridRow, individualLocations, geoLocation, true);
                                _dataManager.AddGeoLocation(currentCoordinate, geoLocation);
                            }
                            else
                            {
                                // A failed web lookup ends the web lookups of this run; the
                                // remaining rows still get their local names.
                                _hasGeoNamesService = false;
                            }
                        }
                    }

                    // Only rows with a coordinate report progress, but the divisor counts every
                    // grid row, e.g. row 3 of 12 gives 25. With no rows the loop never runs, so
                    // there is no division by zero.
                    int progress = (int)(((double)number / numberOfGridlines) * 100);
                    // ReportProgress raises GeoNamesServiceProgressChanged, which updates the
                    // progress display.
                    _geoNamesService.ReportProgress(progress);
                }

                // Cancel the asynchronous operation?
                if (worker != null && worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Will be called if the service is done
        /// </summary>
        /// <param name="sender">instance of service</param>
        /// <param name="e">exceptions</param>
        private void GeoNamesServiceReady(object sender, RunWorkerCompletedEventArgs e)
        {
            _statusBarIconGeoNames.Visible = false;
            _dataManager.ResetCoordinatesPosition();
            EnableGeonamesGetMenu(!_hasGeoNamesService); // set menu-button "get Geonames information" to inactive if not successful
        }

        /// <summary>
        /// This shows the progress of the service
        /// </summary>
        /// <param name="sender">instance of service</param>
        /// <param name="e">progress percentage</param>
        private void GeoNamesServiceProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            UpdateGeonamesFortschrittsmelder(e.ProgressPercentage);
        }

        #endregion Background worker GeoNamesService

        #region Windows-Form destructor

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Windows-Form destructor
    }
}
