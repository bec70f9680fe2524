/*
 * The main window's menu, toolbar and worker actions. It opens image, GPS and place-definition
 * files and image folders through dialogs, and starts the GPS import, folder import, EXIF writing,
 * place-name lookup and coordinate linking as background workers; the fields each start needs are
 * set just before its RunWorkerAsync call. Navigation (first, previous, next, last) follows the
 * data manager's IterationsMenge: coordinates are stepped by the data manager, while images are
 * stepped through the visible grid rows when _bFilter is set and through the data manager
 * otherwise. Language changes re-read every label through ResMgr. Methods ending in _ThreadSafe,
 * and the progress icon update, post themselves to the UI thread with BeginInvoke when called from
 * another thread.
 */
#region Using Directives

using com.mivenia.resource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using Atalasoft.Imaging;

#endregion Using Directives

namespace velbeRex
{
    /// <summary>
    /// Mivenia-Hauptfenster
    /// </summary>
    public partial class MainWindow : Form
    {
        #region public member

        #region Menu Handling

        /// <summary>
        ///Datei --> Bild öffnen
        /// </summary>
        private void ImageFileOpenHandler()
        {
            OpenFileDialog fileOpenDialog = new OpenFileDialog();
            // The dialog filter is "label|patterns", so _IMAGE_EXTENSIONS must be a ';'-separated
            // list of wildcard patterns; GetImageFiles splits the same string on ';' to scan
            // folders.
            fileOpenDialog.Filter = ResMgr.GetLabel("bilder") + "|" + _IMAGE_EXTENSIONS;
            fileOpenDialog.Title = ResMgr.GetLabel("bild oeffnen...");

            DialogResult result = fileOpenDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                // Passes true here, while the navigation methods below pass false when they open
                // an image.
                OpenImageFile(fileOpenDialog.FileName, true);
            }
        }

        /// <summary>
        /// Datei --> GPS-Datei importieren
        /// </summary>
        private void ImportGPSFileHandler()
        {
            OpenFileDialog fileOpenDialog = new OpenFileDialog();
            // Offers four extensions in one filter entry; only the chosen file's full path is
            // handed on, and ReadGpsFile does the reading in the background.
            fileOpenDialog.Filter = ResMgr.GetLabel("koordinaten") + "(*.log;*.gpx;*.xml;*.nmea)|*.log;*.gpx;*.xml;*.nmea";

            DialogResult result = fileOpenDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                ReadGpsFile(fileOpenDialog.FileName);
            }
        }

        /// <summary>
        /// Starts the GPS import worker. If an import is already running, the call is ignored
        /// rather than queued. The file name is stored in _gpsFilenameToRead before RunWorkerAsync,
        /// and the import menu item is disabled so the menu cannot start a second import. This
        /// method leaves the count-changed handler and the coordinate grid's selection-change
        /// handler detached, and the grid hidden.
        /// </summary>
        private void ReadGpsFile(String fileName)
        {
            if (!_gpsImportService.IsBusy)
            {
                Filterausschalten();
                _gpsFilenameToRead = fileName;
                _mnuDateiGPSDateiImportieren.Enabled = false;
                // Both progress counters start again at zero for each import, so a previous run's
                // percentage does not carry over.
                _percentageReachedReadGps = 0;
                _nCurrentStepGpsFileRead = 0;
                DetachCountChangedEvent();

                // Toolbarprogress-Control sichtbar machen
                _toolbarProgress.Value = 0;
                ProgressControlVisible = true;
                _toolbarProgressMessage.Text = ResMgr.GetLabel("lese gps-daten...");

                // Wegen eines Bugs im Nachverarbeitungstool-Ctrl ist diese Anweißung notwendig
                _gridCoordinates.SuspendLayout();
                _gridCoordinates.AutoSize = false;
                // With automatic row and column sizing switched off, the grid does not recompute
                // sizes while many rows are added.
                _gridCoordinates.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                _gridCoordinates.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

                _gridCoordinates.Hide();
                // Keeps only the file name without its folder, e.g. "C:\gps\tour.gpx" becomes
                // "tour.gpx".
                _trackFile = Path.GetFileName(fileName);

                Detach_GridCoordinatesSelectionChange();
                // Detaching the selection handler first means filling or clearing the grid during
                // the import does not fire selection handling for each row.
                _gpsImportService.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Datei --> Bildverzeichnis einlesen
        /// </summary>
        private void ImportImageDirectoryFileHandler()
        {
            // The same folder dialog serves both the image-folder import and the place-definition
            // save, so its description is set again before each use.
            _folderBrowserDialog.Description = ResMgr.GetLabel("bildverzeichnis waehlen");
            DialogResult result = _folderBrowserDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                BildverzeichnisEinlesenAsynch(_folderBrowserDialog.SelectedPath);
            }
        }

        private void OrtsdefinitionEinlesenHandler()
        {
            // Lets the user pick a single .pod file, which ReadOrtsdefinitionsFile then loads.
            OpenFileDialog fileOpenDialog = new OpenFileDialog();

            fileOpenDialog.Filter = ResMgr.GetLabel("bilder") + " (*.pod)|*.pod";
            fileOpenDialog.Title = ResMgr.GetLabel("ortsdefinition einlesen...");

            DialogResult result = fileOpenDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                ReadOrtsdefinitionsFile(fileOpenDialog.FileName);
            }
        }

        private void OrtsdefinitionSpeichernUnterHandler()
        {
            _folderBrowserDialog.Description = ResMgr.GetLabel("ortsdefinition pfad waehlen");
            DialogResult result = _folderBrowserDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The target is always the chosen folder plus the fixed name Orte.pod, e.g.
                // "D:\Daten" becomes "D:\Daten\Orte.pod"; an existing file of that name in the
                // folder is the one addressed.
                OrtsdefinitionSpeichernUnter(_folderBrowserDialog.SelectedPath + "\\Orte.pod");
            }
        }

        /// <summary>
        /// Jumps to a place chosen in a dialog. Three lookups run in a chain: the place by its
        /// selected name, the list position of its centre coordinate, then the coordinate at that
        /// position. The map shows the current position only when all three succeed; if any returns
        /// false, nothing happens and no message is given.
        /// </summary>
        private void GeheZuOrtHandler()
        {
            DlgOrtwahl ortwahl = new DlgOrtwahl(_dataManager.Orte);
            if (ortwahl.ShowDialog() == DialogResult.OK)
            {
                Ortsdefinition ort = null;
                if (_dataManager.GetOrt(ortwahl.Auswahl, out ort))
                {
                    int position = 0;
                    if (_dataManager.GetCoordinatePosition(ort.Zentrum, out position))
                    {
                        if (_dataManager.GetCoordinate(position))
                        {
                            ShowCurrentPosition(true);
                        }
                    }
                }
            }
        }

        private void ShowLast()
        {
            // Each of the two blocks checks IterationsMenge separately, so exactly one of them
            // runs for either scroll set.
            if (_dataManager.IterationsMenge == DataManager.ScrollSet.Koordinaten)
            {
                if (_dataManager.GetLastCoordinate())
                    ShowCurrentPosition(true);
            }

            if (_dataManager.IterationsMenge == DataManager.ScrollSet.Bilder)
            {
                // In filter mode the grid's rows are the set being stepped through, so this branch
                // assumes the filtered grid has at least one row.
                if (_bFilter == true)
                {
                    // Rows.Count - 1 is the zero-based index of the last row, e.g. 5 rows give
                    // index 4.
                    int count = _gridBilder.Rows.Count - 1;
                    // Column 0 holds the image's zero-based position as text, not a file path;
                    // JumpToImage receives it converted to an int.
                    String path = _gridBilder.Rows[count].Cells[0].Value.ToString();
                    _toolbarButtonNext.Enabled = false;
                    _toolBarButtonLast.Enabled = false;
                    // With the filter on, Prev and First stay enabled when more than one row
                    // exists; the index box shows the one-based row number, e.g. row 4 of 5 shows
                    // "5".
                    _toolbarButtonPrev.Enabled = (count > 0);
                    _toolbarButtonFirst.Enabled = (count > 0);
                    _toolBartextBoxAktuellerIndex.Text = (count + 1).ToString();
                    JumpToImage(Convert.ToInt32(path));
                }
                else
                {
                    String path = null;
                    // Without the filter, the data manager picks the last image and returns its
                    // path; nothing is shown if it reports false.
                    if (_dataManager.GetLastImage(out path))
                    {
                        OpenImageFile(path, false);
                    }
                }
            }
        }

        private void ShowNext()
        {
            // Unlike ShowLast, ShowPrev and ShowFirst, this uses else-if, but the result is the
            // same since only one scroll set can be active.
            if (_dataManager.IterationsMenge == DataManager.ScrollSet.Koordinaten)
            {
                if (_dataManager.GetNextCoordinate())
                    ShowCurrentPosition(true);
            }
            else
                if (_dataManager.IterationsMenge == DataManager.ScrollSet.Bilder)
                {
                    if (_bFilter)
                    {
                        int count;
                        // Does nothing when no cell is selected or the selected row is already the
                        // last one.
                        if (_gridBilder.CurrentCell != null && _gridBilder.CurrentCell.RowIndex + 1 < _gridBilder.Rows.Count)
                        {
                            count = _gridBilder.CurrentCell.RowIndex + 1;
                            // Next and Last stay enabled only while a row exists after the new
                            // one: with 5 rows, moving from row 2 to row 3 leaves them enabled (5
                            // > 4), moving from row 3 to row 4 disables them (5 > 5 is false).
                            _toolbarButtonNext.Enabled = (_gridBilder.Rows.Count > count + 1);
                            _toolBarButtonLast.Enabled = (_gridBilder.Rows.Count > count + 1);
                            _toolbarButtonPrev.Enabled = true;
                            _toolbarButtonFirst.Enabled = true;
                            _toolBartextBoxAktuellerIndex.Text = (count + 1).ToString();
                            // Column 0 of the new row holds the image position that JumpToImage
                            // takes, as in ShowFirst and ShowLast.
                            JumpToImage(Convert.ToInt32(_gridBilder.Rows[count].Cells[0].Value));
                        }
                    }
                    else
                    {
                        String path = null;
                        // Unfiltered stepping relies on the data manager's own current image; the
                        // grid selection plays no part.
                        if (_dataManager.GetNextImage(out path))
                        {
                            OpenImageFile(path, false);
                        }
                    }
                }
        }

        /// <summary>
        /// Steps one item back in the current scroll set, mirroring ShowNext.
        /// </summary>
        private void ShowPrev()
        {
            if (_dataManager.IterationsMenge == DataManager.ScrollSet.Koordinaten)
            {
                if (_dataManager.GetPrevCoordinate())
                    ShowCurrentPosition(true);
            }

            if (_dataManager.IterationsMenge == DataManager.ScrollSet.Bilder)
            {
                if (_bFilter)
                {
                    int count;
                    // Moves one row back; Prev and First are enabled only while a row stays before
                    // the new one.
                    if (_gridBilder.CurrentCell != null && _gridBilder.CurrentCell.RowIndex > 0)
                    {
                        // Worked example: from row 1 the new row is 0, so Prev and First are
                        // disabled and the index box shows "1"; when row 0 is already selected,
                        // the condition above fails and nothing changes.
                        count = _gridBilder.CurrentCell.RowIndex - 1;
                        _toolbarButtonNext.Enabled = true;
                        _toolBarButtonLast.Enabled = true;
                        _toolbarButtonPrev.Enabled = (count > 0);
                        _toolbarButtonFirst.Enabled = (count > 0);
                        _toolBartextBoxAktuellerIndex.Text = (count + 1).ToString();
                        JumpToImage(Convert.ToInt32(_gridBilder.Rows[count].Cells[0].Value));
                    }
                }
                else
                {
                    String path = null;
                    if (_dataManager.GetPrevImage(out path))
                    {
                        OpenImageFile(path, false);
                    }
                }
            }
        }

        /// <summary>
        /// Goes to the first item of the current scroll set; in filter mode it reads row 0, so the
        /// filtered grid must have at least one row.
        /// </summary>
        private void ShowFirst()
        {
            if (_dataManager.IterationsMenge == DataManager.ScrollSet.Koordinaten)
            {
                if (_dataManager.GetFirstCoordinate())
                    ShowCurrentPosition(true);
            }

            if (_dataManager.IterationsMenge == DataManager.ScrollSet.Bilder)
            {
                if (_bFilter == true)
                {
                    String path = _gridBilder.Rows[0].Cells[0].Value.ToString();
                    // Next and Last make sense only with a second row; with a single row all four
                    // step buttons end up disabled.
                    _toolbarButtonNext.Enabled = (_gridBilder.Rows.Count > 1);
                    _toolBarButtonLast.Enabled = (_gridBilder.Rows.Count > 1);
                    _toolbarButtonPrev.Enabled = false;
                    _toolbarButtonFirst.Enabled = false;
                    _toolBartextBoxAktuellerIndex.Text = "1";
                    JumpToImage(Convert.ToInt32(path));
                }
                else
                {
                    String path = null;
                    if (_dataManager.GetFirstImage(out path))
                    {
                        OpenImageFile(path, false);
                    }
                }
            }
        }

        #endregion Menu Handling

        #region Sprachsteuerung
        /// <summary>
        /// Each language item sets ResMgr.Language and then re-labels the whole window through
        /// getResources; the German entry is spracheToolStripMenuItem.
        /// </summary>
        private void englischToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResMgr.Language = ISOCode.EN;
            getResources();
        }

        private void französischToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResMgr.Language = ISOCode.FR;
            getResources();
        }

        private void spanischToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResMgr.Language = ISOCode.ES;
            getResources();
        }

        private void italienischToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResMgr.Language = ISOCode.IT;
            getResources();
        }

        private void spracheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResMgr.Language = ISOCode.DE;
            getResources();
        }

        /// <summary>
        /// Re-reads every visible text from ResMgr for the current language: menus, context menus,
        /// toolbar labels and tooltips, tab captions, grid headers and status-bar items. Grid
        /// headers are set by fixed column index, so the column order in the designer must match.
        /// An exception at any step stops the remaining assignments and shows a message box,
        /// leaving the window partly relabelled.
        /// </summary>
        private void getResources()
        {
            try
            {
                //////////////////////////////////////////////////////////
                // Toolbar
                //////////////////////////////////////////////////////////

                _mnuDatei.Text = ResMgr.GetLabel("datei");

                _mnuDateiOeffnen.Text = ResMgr.GetLabel("bild oeffnen...");
                _mnuDateiGPSDateiImportieren.Text = ResMgr.GetLabel("gps-datei importieren...");
                _mnuDateiOrtsdefinitionEinlesen.Text = ResMgr.GetLabel("ortsdefinition einlesen...");
                _mnuDateiBildverzeichnisEinlesen.Text = ResMgr.GetLabel("bildverzeichnis einlesen...");
                _mnuDateiOrtsdefinitionSpeichernUnter.Text = ResMgr.GetLabel("ortsdefinition speichern unter...");
                _mnuDateiOrtsdefinitionSpeichern.Text = ResMgr.GetLabel("ortsdefinition speichern");
                _mnuDateiBeenden.Text = ResMgr.GetLabel("beenden");

                _mnuBearbeiten.Text = ResMgr.GetLabel("bearbeiten");
                _mnuBearbeitenBildLoeschen.Text = ResMgr.GetLabel("bild loeschen");
                _mnuBearbeitenKoordinatenlisteLeeren.Text = ResMgr.GetLabel("koordinatenliste leeren");
                _mnuBearbeitenBildlisteLeeren.Text = ResMgr.GetLabel("bildliste leeren");
                _mnuBearbeitenOrtDefinieren.Text = ResMgr.GetLabel("ort definieren...");
                _mnuBearbeitenOrtBearbeiten.Text = ResMgr.GetLabel("ort bearbeiten...");
                _mnuBearbeitenOrtLoeschen.Text = ResMgr.GetLabel("ort loeschen");
                _mnuBearbeitenOrtUmbenennen.Text = ResMgr.GetLabel("ort umbenennen");
                _mnuBearbeiteneXIFUndIPTCSchreiben.Text = ResMgr.GetLabel("exif und iptc schreiben...");
                _mnuBearbeitenortsnamenBeziehen.Text = ResMgr.GetLabel("ortsnamen ermitteln");
                _mnuBearbeitenbilderUndKoordinatenSynchronisieren.Text = ResMgr.GetLabel("bilder und koordinaten verknuepfen");
                _mnuBearbeitenkamerazeitEichen.Text = ResMgr.GetLabel("kamerazeit eichen...");

                _mnuAnsicht.Text = ResMgr.GetLabel("ansicht");
                _mnuAnsichtNurKoordinatenMitBildern.Text = ResMgr.GetLabel("nur koordinaten mit bildern");
                _mnuAnsichtNurBilderMitKoordinaten.Text = ResMgr.GetLabel("nur bilder mit koordinaten");
                _mnuAnsichtbilderZuOrt.Text = ResMgr.GetLabel("bilder zu ort...");
                _mnuAnsichtbilderZuDatum.Text = ResMgr.GetLabel("bilder zu datum...");
                _mnuAnsichtzeigeTrack.Text = ResMgr.GetLabel("zeige track...");

                _mnuNavigation.Text = ResMgr.GetLabel("navigation");
                _mnuNavigationKoordinaten.Text = ResMgr.GetLabel("koordinaten");
                _mnuNavigationKoordinatenErste.Text = ResMgr.GetLabel("erste");
                _mnuNavigationKoordinatenVorige.Text = ResMgr.GetLabel("vorige");
                _mnuNavigationKoordinatenNaechste.Text = ResMgr.GetLabel("naechste");
                _mnuNavigationKoordinatenLetzte.Text = ResMgr.GetLabel("letzte");
                _mnuNavigationKoordinatenAusgewaehlte.Text = ResMgr.GetLabel("ausgewaehlte");
                _mnuNavigationBilder.Text = ResMgr.GetLabel("bilder");
                _mnuNavigationBilderErstes.Text = ResMgr.GetLabel("erstes");
                _mnuNavigationBilderVoriges.Text = ResMgr.GetLabel("voriges");
                _mnuNavigationBilderNaechstes.Text = ResMgr.GetLabel("naechstes");
                _mnuNavigationBilderLetztes.Text = ResMgr.GetLabel("letztes");
                _mnuNavigationBilderAusgewaehltes.Text = ResMgr.GetLabel("ausgewaehltes");
                _mnuNavigationGeheZuOrt.Text = ResMgr.GetLabel("gehe zu ort...");

                _mnuSprache.Text = ResMgr.GetLabel("sprache");
                _mnuSpracheDeutsch.Text = ResMgr.GetLabel("deutsch");
                _mnuSpracheEnglisch.Text = ResMgr.GetLabel("englisch");
                _mnuSpracheFranzoesisch.Text = ResMgr.GetLabel("franzoesisch");
                _mnuSpracheSpanisch.Text = ResMgr.GetLabel("spanisch");
                _mnuSpracheItalienisch.Text = ResMgr.GetLabel("italienisch");

                _mnuHilfe.Text = ResMgr.GetLabel("hilfe");

                _mnuHilfeUeber.Text = ResMgr.GetLabel("ueber mivenia...");
                _mnuHilfeInhalt.Text = ResMgr.GetLabel("inhalt...");
                _mnuHilfeSuchen.Text = ResMgr.GetLabel("suchen...");

                koordinateInKarteZeigenToolStripMenuItem.Text = ResMgr.GetLabel("koordinate auf der karte zeigen");
                ortDefinierenToolStripMenuItem1.Text = ResMgr.GetLabel("ort definieren...");
                bildZeigenToolStripMenuItem.Text = ResMgr.GetLabel("bild zeigen");
                koordinateVervielfältigenToolStripMenuItem.Text = ResMgr.GetLabel("koordinate vervielfaeltigen");
                ortLöschenToolStripMenuItem1.Text = ResMgr.GetLabel("ort loeschen");
                ortBearbeitenToolStripMenuItem.Text = ResMgr.GetLabel("ort bearbeiten...");

                ortInKarteZeigenToolStripMenuItem.Text = ResMgr.GetLabel("ort zeigen");
                _ctxmnuBearbeitenOrtUmbenennen.Text = ResMgr.GetLabel("ort umbenennen");
                ortLöschenToolStripMenuItem2.Text = ResMgr.GetLabel("ort loeschen");
                ortDefinierenToolStripMenuItem2.Text = ResMgr.GetLabel("ort definieren...");
                ortBearbeitenToolStripMenuItem1.Text = ResMgr.GetLabel("ort bearbeiten...");

                bildInDerKarteZeigenToolStripMenuItem.Text = ResMgr.GetLabel("bild zeigen");
                bildLöschenToolStripMenuItem.Text = ResMgr.GetLabel("bild loeschen");

                zeigerToolStripMenuItem.Text = ResMgr.GetLabel("zeiger");
                panToolStripMenuItem.Text = ResMgr.GetLabel("verschieben");
                magnifierToolStripMenuItem.Text = ResMgr.GetLabel("lupe");
                fitToolStripMenuItem1.Text = ResMgr.GetLabel("bild einpassen");
                fullImageToolStripMenuItem.Text = ResMgr.GetLabel("originalgroesse");
                areaToolStripMenuItem.Text = ResMgr.GetLabel("bereich zoomen");
                rotierenImUZSToolStripMenuItem.Text = ResMgr.GetLabel("rotieren im uhrzeigersinn");
                rotierenGegenUZSToolStripMenuItem.Text = ResMgr.GetLabel("rotieren gegen uhrzeigersinn");
                gPSDatenÜbertragenToolStripMenuItem.Text = ResMgr.GetLabel("gpsdaten uebertragen");
                ortsnameErmittelnToolStripMenuItem.Text = ResMgr.GetLabel("ortsname ermitteln");

                _toolBarLabelEntfernung.Text = ResMgr.GetLabel("entfernung[m]");
                _toolBarLabelZoomstufe.Text = ResMgr.GetLabel("zoomstufe");
                _toolbarLabelUnschaerfe.Text = ResMgr.GetLabel("unschaerfe [s]");
                _toolBarLabelKartentyp.Text = ResMgr.GetLabel("kartentyp");
                // Passes the current scroll set, so the toolbar tooltips it sets can depend on
                // whether coordinates or images are being browsed.
                SetzeToolbarTooltips(_dataManager.IterationsMenge);

                _toolBartextBoxStepDistance.ToolTipText = ResMgr.GetLabel("schrittweite in metern");
                _toolBarTextboxUnschaerfe.ToolTipText = ResMgr.GetLabel("abweichung in sekunden zwischen bild und gps-daten");
                _toolbarButtonFit.ToolTipText = ResMgr.GetLabel("bild einpassen");
                _toolbarButtonFullImage.ToolTipText = ResMgr.GetLabel("originalgroesse");
                _toolbarButtonMagnifier.ToolTipText = ResMgr.GetLabel("lupe");
                _toolbarButtonPan.ToolTipText = ResMgr.GetLabel("verschieben");
                _toolbarButtonPointer.ToolTipText = ResMgr.GetLabel("zeiger");
                _toolbarButtonRotateCCW.ToolTipText = ResMgr.GetLabel("rotieren gegen uhrzeigersinn");
                _toolbarButtonRotateCW.ToolTipText = ResMgr.GetLabel("rotieren im uhrzeigersinn");
                _toolbarButtonZoomArea.ToolTipText = ResMgr.GetLabel("bereich zoomen");
                _toolbarButtonDeleteImage.ToolTipText = ResMgr.GetLabel("bild loeschen");
                //////////////////////////////////////////////////////////
                // TabControl
                //////////////////////////////////////////////////////////
                _tabImage.Text = ResMgr.GetLabel("bild");
                _tabMap.Text = ResMgr.GetLabel("karte");
                _tabImages.Text = ResMgr.GetLabel("bilder");
                _tabLocations.Text = ResMgr.GetLabel("orte");
                _tabGPSPositions.Text = ResMgr.GetLabel("koordinaten");
                _tabMetadata.Text = ResMgr.GetLabel("metadaten");

                //////////////////////////////////////////////////////////
                // Grids
                //////////////////////////////////////////////////////////
                _gridCoordinates.Columns[0].HeaderText = ResMgr.GetLabel("position");
                // The coordinate grid needs at least seven columns in this order; columns 4, 5 and
                // 6 are also written by the _ThreadSafe helpers below.
                _gridCoordinates.Columns[1].HeaderText = ResMgr.GetLabel("zeitpunkt");
                _gridCoordinates.Columns[2].HeaderText = ResMgr.GetLabel("breitengrad");
                _gridCoordinates.Columns[3].HeaderText = ResMgr.GetLabel("laengengrad");
                _gridCoordinates.Columns[4].HeaderText = ResMgr.GetLabel("geografischer ort");
                _gridCoordinates.Columns[5].HeaderText = ResMgr.GetLabel("individuelle orte");
                _gridCoordinates.Columns[6].HeaderText = ResMgr.GetLabel("bild");

                // Columns 0, 3 and 4 of the image grid (position, link flag, full path) get no
                // header text here; their order matches the RowImage constructor used during
                // import.
                _gridBilder.Columns[1].HeaderText = ResMgr.GetLabel("dateiname");
                _gridBilder.Columns[2].HeaderText = ResMgr.GetLabel("zeitpunkt");

                _gridOrte.Columns[0].HeaderText = ResMgr.GetLabel("ortsname");
                // The places grid lists longitude before latitude, the reverse of the coordinate
                // grid, where latitude is column 2 and longitude column 3.
                _gridOrte.Columns[1].HeaderText = ResMgr.GetLabel("laengengrad");
                _gridOrte.Columns[2].HeaderText = ResMgr.GetLabel("breitengrad");
                _gridOrte.Columns[3].HeaderText = ResMgr.GetLabel("umkreis [m]");

                //////////////////////////////////////////////////////////
                // Statusleiste
                //////////////////////////////////////////////////////////
                _statusbarIconLANDisconnected.Text = ResMgr.GetLabel("kein netzwerk");
                _statusbarIconConnected.Text = ResMgr.GetLabel("netz verbunden");
                _statusBarIconGeoNames.Text = ResMgr.GetLabel("ortsnamen ermitteln");

                // Wegen der Sprache ist evtl. die Groesse der Buttonbeschriftung
                // veraendert worden. Das wird jetzt entsprechend korrigiert.
                BlaetterButtonsAktivieren();

                // Called directly here because this method already runs on the UI thread from a
                // menu click.
                _dataManager_CountItemsChangedEvent_ThreadSafe();//Titelzeile aktualisieren!
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Resourefehler " + ex.Message);
            }
        }

        #endregion Sprachsteuerung

        #region ExifDatenSchreiben

        /// <summary>
        /// Writes GPS data into the images of a chosen folder in the background, with a modal
        /// progress dialog. It does nothing while a previous run is busy. The worker is started
        /// before ShowDialog, since ShowDialog blocks this method until the dialog closes.
        /// </summary>
        private void ExifDatenSchreibenService(string SelectedPath)
        {
            if (!_exifDatenSchreibenService.IsBusy)
            {
                _exifDatenSchreibenServiceSelectedPath = SelectedPath;

                // Hier erzeugt der Fortschrittsdialog
                int count = _dataManager.Bildpfade.Count;

                _fortschrittsDialog = new DlgFortschritt(count, ResMgr.GetLabel("gps-daten schreiben..."), ResMgr.GetLabel("uebertrage gps-daten"));
                // A new dialog is created for each run, so the cancel handler is attached to that
                // run's dialog only.
                _fortschrittsDialog.CancelEvent += new DlgFortschritt.CancelEventHandler(fort_CancelEvent);
                _exifDatenSchreibenService.RunWorkerAsync();
                _fortschrittsDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Übertragung der GPS-Koordinaten ins ausgewählte Verzeichnis unterbrechen
        /// </summary>
        private void fort_CancelEvent()
        {
            // CancelAsync only requests a stop; the worker ends when it next checks for
            // cancellation, so the dialog can close while the worker is still finishing.
            _exifDatenSchreibenService.CancelAsync();
            _fortschrittsDialog.Close();
        }

        #endregion ExifDatenSchreiben

        #region GeoNames

        /// <summary>
        /// Restarts the place-name lookup. Because Application.DoEvents runs inside the wait, other
        /// UI events, including user input, can be handled before this method returns.
        /// </summary>
        private void GeonamesBesorgenService()
        {
            // Waits on the UI thread until the previous lookup has stopped, sleeping 100 ms per
            // loop; the worker is marked finished by a message to this thread, so the messages
            // are processed while waiting.
            while (_geoNamesService.IsBusy)
            {
                _geoNamesService.CancelAsync();
                Thread.Sleep(100);
                Application.DoEvents();
            }
            // The status icon is shown before the worker starts; its image is then driven by
            // UpdateGeonamesFortschrittsmelder.
            _statusBarIconGeoNames.Visible = true;
            _geoNamesService.RunWorkerAsync();
        }



        /// <summary>
        /// Shows lookup progress as one of nine icons. Called from another thread, it posts itself
        /// to the UI thread and returns at once without waiting. Examples: 0 gives Radius_0, 12
        /// gives Radius_12_5, 30 gives Radius_37_5, 50 gives Radius_62_5, 100 gives Radius_100.
        /// Negative values match no band and leave the icon unchanged.
        /// </summary>
        private void UpdateGeonamesFortschrittsmelder(int fortschritt)
        {
            if (_statusBar.InvokeRequired)
            {
                _statusBar.BeginInvoke(new UpdateGeonamesFortschrittsmelder_Delegate(UpdateGeonamesFortschrittsmelder), new object[] { fortschritt });
            }
            else
            {
                if (fortschritt == 0)
                {
                    _statusBarIconGeoNames.Image = global::velbeRex.Properties.Resources.Radius_0;
                }

                // The bands do not meet: exactly 12.5, 37.5, 62.5 and 87.5 are never matched and
                // keep the previous icon. Since fortschritt is an int those values never arrive
                // anyway.
                if (fortschritt > 0 && fortschritt < 12.5)
                {
                    _statusBarIconGeoNames.Image = global::velbeRex.Properties.Resources.Radius_12_5;
                }

                if (fortschritt > 12.5 && fortschritt < 25)
                {
                    _statusBarIconGeoNames.Image = global::velbeRex.Properties.Resources.Radius_25;
                }

                // 25, 50 and 75 belong to the higher band, so 25 already shows Radius_37_5; each
                // icon names the upper edge of its band.
                if (fortschritt >= 25 && fortschritt < 37.5)
                {
                    _statusBarIconGeoNames.Image = global::velbeRex.Properties.Resources.Radius_37_5;
                }

                if (fortschritt > 37.5 && fortschritt < 50)
                {
                    _statusBarIconGeoNames.Image = global::velbeRex.Properties.Resources.Radius_50;
                }

                if (fortschritt >= 50 && fortschritt < 62.5)
                {
                    _statusBarIconGeoNames.Image = global::velbeRex.Properties.Resources.Radius_62_5;
                }

                if (fortschritt > 62.5 && fortschritt < 75)
                {
                    _statusBarIconGeoNames.Image = global::velbeRex.Properties.Resources.Radius_75;
                }

                if (fortschritt >= 75 && fortschritt < 87.5)
                {
                    _statusBarIconGeoNames.Image = global::velbeRex.Properties.Resources.Radius_87_5;
                }

                if (fortschritt > 87.5)
                {
                    _statusBarIconGeoNames.Image = global::velbeRex.Properties.Resources.Radius_100;
                }

                // Refresh repaints the status bar at once instead of waiting for the next paint
                // cycle.
                _statusBar.Refresh();
            }
        }

        /// <summary>
        /// Clears the geographic and individual place names (columns 4 and 5) on every row of the
        /// coordinate grid; link flags and colours stay as they are.
        /// </summary>
        private void GeoNamenLoeschen()
        {
            foreach (DataGridViewRow row in _gridCoordinates.Rows)
            {
                GridKoordinatenOrtLoeschen_ThreadSafe(row);
            }
        }

        #endregion GeoNames

        #region Synchronisation

        /// <summary>
        /// Links images to coordinates in the background. It starts only when both lists are
        /// non-empty, no folder import, GPS import or link run is busy, and no dropped files are
        /// waiting; otherwise it returns silently. A running place-name lookup is asked to stop but
        /// not waited for.
        /// </summary>
        private void KoordinatenVerknuepfenAsynch(Boolean bOrtsnamenbeziehen)
        {
            if (_dataManager.CountCoordinates > 0 && _dataManager.CountImages > 0 && !_koordinatenVerknuepfenServiceIsRunning && !_bildverzeichnisEinlesenService.IsBusy && !_gpsImportService.IsBusy && !_koordinatenVerknuepfenService.IsBusy && _dragDropFileList.Count == 0)
            {
                if (_geoNamesService.IsBusy)
                {
                    _geoNamesService.CancelAsync();
                }

                // This flag is checked alongside the worker's IsBusy in the start condition above.
                _koordinatenVerknuepfenServiceIsRunning = true;
                _statusBarIconSynch.Visible = true;

                _mnuDateiBildverzeichnisEinlesen.Enabled = false;
                _mnuDateiGPSDateiImportieren.Enabled = false;
                _statusBarIconSynch.Text = ResMgr.GetLabel("verknuepfe koordinaten...");

                // The grid stays hidden and the position-changed handler detached while the worker
                // runs; this method does not restore them.
                DetachPositionChangedEvent();
                _gridCoordinates.Hide();

                // Stored for the worker before it starts; callers pass true to have place names
                // looked up as well.
                _bOrtsnamenbeziehen = bOrtsnamenbeziehen;
                _koordinatenVerknuepfenService.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Marks every image and coordinate row as not linked ("nein") with white background, a
        /// neutral colour distinct from the Bisque used once a row has been checked.
        /// </summary>
        private void ResetGrids()
        {
            foreach (DataGridViewRow row in _gridBilder.Rows)
            {
                row.Cells[3].Value = "nein";
                row.DefaultCellStyle.BackColor = Color.White;
            }

            foreach (DataGridViewRow row in _gridCoordinates.Rows)
            {
                row.Cells[6].Value = "nein";
                row.DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Sets the image row's link flag in column 3 and its colour: "ja" with Aquamarine when a
        /// coordinate is linked, "nein" with Bisque when not. From another thread the same call is
        /// posted to the UI thread.
        /// </summary>
        private void GridBilderEditieren_ThreadSafe(DataGridViewRow row, Boolean bVorhanden)
        {
            if (_gridBilder.InvokeRequired)
            {
                _gridBilder.BeginInvoke(new InsertBilderGridTSDelegate(GridBilderEditieren_ThreadSafe), new object[] { row, bVorhanden });
            }
            else
            {
                if (bVorhanden)
                {
                    row.Cells[3].Value = "ja";
                    row.DefaultCellStyle.BackColor = Color.Aquamarine;
                }
                else
                {
                    row.Cells[3].Value = "nein";
                    row.DefaultCellStyle.BackColor = Color.Bisque;
                }
            }
        }

        private void GridBilderEinfaerben()
        {
            GridBilderEinfaerben(false);
        }

        private void GridBilderEinfaerben(Boolean bForce)
        {
            // Does nothing while _koordinatenVerknuepfungen is zero, unless bForce is true.
            if (_koordinatenVerknuepfungen != 0 || bForce)
            {

                if (_gridBilder.InvokeRequired)
                {
                    _gridBilder.BeginInvoke(new MethodInvoker(GridBilderEinfaerben));
                }
                else
                {
                    foreach (DataGridViewRow row in _gridBilder.Rows)
                    {
                        // Column 4 holds the image's full path; only the true/false answer of the
                        // lookup is used, the returned coordinate is discarded.
                        DataGridViewCell cell = row.Cells[4];

                        Coordinates.Coordinate coordOut = null;
                        Boolean bVorhanden = _dataManager.GetCoord2Path(cell.Value.ToString(), out coordOut);
                        GridBilderEditieren_ThreadSafe(row, bVorhanden);
                    }
                }
            }
        }
        /// <summary>
        /// Updates a coordinate row's link flag and colour like GridBilderEditieren_ThreadSafe,
        /// using column 6. A null place name leaves its cell unchanged, while an empty string
        /// clears it.
        /// </summary>
        private void GridKoordinatenEditieren_ThreadSafe(DataGridViewRow row, string IndividualOrt, string GeoOrt, Boolean bVorhanden)
        {
            if (_gridCoordinates.InvokeRequired)
            {
                _gridCoordinates.BeginInvoke(new InsertKoordinatenGridTSDelegate(GridKoordinatenEditieren_ThreadSafe), new object[] { row, IndividualOrt, GeoOrt, bVorhanden });
            }
            else
            {
                if (bVorhanden)
                {
                    row.Cells[6].Value = "ja";
                    row.DefaultCellStyle.BackColor = Color.Aquamarine;
                }
                else
                {
                    row.Cells[6].Value = "nein";
                    row.DefaultCellStyle.BackColor = Color.Bisque;
                }
                if (GeoOrt != null) row.Cells[4].Value = GeoOrt;
                if (IndividualOrt != null) row.Cells[5].Value = IndividualOrt;
            }
        }

        private void GridKoordinatenOrtLoeschen_ThreadSafe(DataGridViewRow row)
        {
            if (_gridCoordinates.InvokeRequired)
            {
                _gridCoordinates.BeginInvoke(new GridKoordinatenOrtLoeschen_Delegate(GridKoordinatenOrtLoeschen_ThreadSafe), new object[] { row });
            }
            else
            {
                // Writes empty strings rather than null, so the cells read as empty text
                // afterwards.
                row.Cells[4].Value = "";
                row.Cells[5].Value = "";
            }
        }

        /// <summary>
        /// Recolours the coordinate grid from the current links, skipped while
        /// _koordinatenVerknuepfungen is zero.
        /// </summary>
        private void GridKoordinatenEinfaerben()
        {
            if (_koordinatenVerknuepfungen != 0)
            {
                Coordinates.Coordinate coordOut = null;
                String path = null;
                Boolean bVorhanden = false;

                foreach (DataGridViewRow row in _gridCoordinates.Rows)
                {
                    // Grid rows are zero-based and data-manager positions one-based: row 0 reads
                    // coordinate 1. Rows whose coordinate is not found are left as they are.
                    if (_dataManager.GetCoordinate(row.Index + 1, out coordOut, false))
                    {
                        bVorhanden = _dataManager.GetPath2Coordinate(coordOut.LongitudeAsString, coordOut.LatitudeAsString, out path);
                        // Passes null for both place names, so only the flag and colour change and
                        // existing names remain.
                        GridKoordinatenEditieren_ThreadSafe(row, null, null, bVorhanden);
                    }
                }
            }
        }

        #endregion Synchronisation

        #region Bildverzeichnis

        /// <summary>
        /// Starts the folder import worker, ignored while one is already running. The folder path
        /// is stored in _storeImagePath before the start, filtering is switched off, the menu item
        /// disabled and the count-changed handler detached; the image grid and thumbnail view stay
        /// hidden until the import ends or is cancelled.
        /// </summary>
        private void BildverzeichnisEinlesenAsynch(string path)
        {
            if (!_bildverzeichnisEinlesenService.IsBusy)
            {
                Filterausschalten();
                _storeImagePath = path;
                _mnuDateiBildverzeichnisEinlesen.Enabled = false;
                DetachCountChangedEvent();

                // Toolbarprogress-Control sichtbar machen
                _toolbarProgress.Value = 0;
                ProgressControlVisible = true;
                _toolbarProgressMessage.Text = ResMgr.GetLabel("bildverzeichnis importieren...");


                this._gridBilder.Hide();
                _thumbView.Hide();
                _bildverzeichnisEinlesenService.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Stopp des asynchronen Imports von Verzeichnisinhalten
        /// </summary>
        private void CancelBildverzeichnisImportierenAsynch()
        {
            // CancelAsync does not make IsBusy false at once; while the worker is still finishing,
            // the KoordinatenVerknuepfenAsynch call below finds it busy and returns without
            // linking.
            _bildverzeichnisEinlesenService.CancelAsync();
            AttachCountChangedEvent();
            _dataManager.RefreshCount();

            _mnuDateiBildverzeichnisEinlesen.Enabled = true;

            ProgressControlVisible = false;

            // An empty string is passed as the position to mark.
            PositionImImageGridMarkieren("");

            KoordinatenVerknuepfenAsynch(true);

            this._gridBilder.Show();
            _thumbView.Show();
        }

        /// <summary>
        /// Adds each imported image from _lstBilderliste to the thumbnail view and the image grid.
        /// The selection handlers of both views are detached while rows are added and attached
        /// again at the end. An exception for one entry skips that entry only.
        /// </summary>
        private void BilderNachPfadEinlesenHinzufuegen()
        {
            Detach_GridBilderSelectionChange();
            Detach_ThumbviewSelectedIndexChange();
            // Hier aufbauen, was nach erfolgreichem Import geschehen soll
            foreach (ImagePosition imagePos in _lstBilderliste)
            {

                try
                {
                    // The thumbnail label is one-based while grid column 0 keeps the zero-based
                    // position, e.g. position 0 shows "1" on the thumbnail and "0" in the grid.
                    _thumbView.Items.Add(imagePos.Path, 0, (imagePos.Position + 1).ToString());

                    FileInfo f = new FileInfo(imagePos.Path);
                    // _rowImage is replaced on each pass; the row starts as not linked ("nein")
                    // and carries the full path in its last cell.
                    _rowImage = new RowImage(imagePos.Position.ToString(), f.Name, imagePos.DateString, "nein", imagePos.Path);
                    _gridBilder.Rows.Add(_rowImage.Row);
                }
                catch (Exception)
                {
                    //Sollte nicht passieren, wird nur zur Laufzeit debuggt
                }

            }
            Attach_GridBilderSelectionChange();
            Attach_ThumbviewSelectedIndexChange();
        }

        private void AddFiles(string path, ref List<string> list, string type)
        {
            // Directory.GetFiles searches only the given folder, not its subfolders, with one
            // wildcard pattern such as "*.jpg"; a missing folder raises an exception.
            String[] sImageFilesListe = Directory.GetFiles(path, type);
            foreach (String sFile in sImageFilesListe)
            {
                list.Add(sFile);
            }
        }

        private List<string> GetImageFiles(string path)
        {
            List<string> imageList = new List<string>();
            // Makes one folder scan per pattern, e.g. "*.jpg;*.tif" gives two scans; results are
            // grouped by pattern, and a file matched by two patterns is listed twice.
            foreach (string sExt in _IMAGE_EXTENSIONS.Split(';'))
            {
                AddFiles(path, ref imageList, sExt);
            }
            return imageList;
        }
        #endregion Bildverzeichnis
        #endregion public member
    }
}
