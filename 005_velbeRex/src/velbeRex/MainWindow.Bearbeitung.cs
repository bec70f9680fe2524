/*
 * Adds images, GPS coordinates and place definitions to _dataManager and shows them in the form's
 * grids, then drives navigation, the map browser, image deletion, GPS transfer into image copies,
 * and filtering of the image grid by place or date. Each item goes to the data manager first, and
 * a grid row is created only when that add succeeds. Methods that a background thread may call
 * check InvokeRequired and repost themselves with BeginInvoke, so grids are only touched on the UI
 * thread. Edits to place definitions set Dirty, which closing the window checks. The filters
 * detach the position-changed event while they rebuild the image grid and attach it again when the
 * full list returns.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Resources;
using System.ComponentModel;
using System.Drawing;

using EXIFLib;
using System.Threading;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Imaging;

namespace velbeRex
{
    public partial class MainWindow : Form
    {
        #region Hilfsmethoden für schlanke Threadübergabe
        /* einlesen der Bilder */
        // persistieren eines Pfades mit fortschreiben nach den hintersten datengrid
        private bool BildverzeichnisLesenStep(string file, int position, string DateString)
        {
            // pruefen ob Abbruch
            if(_bildverzeichnisEinlesenService.CancellationPending)
            {
                // Returning false reports a cancelled import; this file is then neither counted
                // for progress nor stored.
                return false;	// falls abbruch, dann raus hier
            }

            // Fortschrittsanzeige
            _nCurrentStepBildverzeichnisImportieren++;
            // Prozentanteil holen
            _percentageReachedBildverzeichnisImportieren 
                = (int)(((double)_nCurrentStepBildverzeichnisImportieren / _nCountStepsBildverzeichnisImportieren) * 100);
            // Anzeige aktualisieren
            _bildverzeichnisEinlesenService.ReportProgress(_percentageReachedBildverzeichnisImportieren);

            // Bilddateien mit dem gemoppelten Index in die Datenbank einstellen.
            if ( _dataManager.AddImagepath(file, position, DateString) )
                _lstBilderliste.Add(new ImagePosition(file, position, DateString));
            // This returns true even when AddImagepath rejects the path, so only cancellation
            // yields false, and _lstBilderliste gets the entry only for accepted paths. The
            // progress value above is the share of steps done, for example step 10 of 40 gives
            // (10/40)*100 = 25.
            return true;
        }

        #endregion
        #region GPS-Import anhalten
        // Abbruch des GPS-Imports
        void CancelReadGPSAsynch()
        {
            // CancelAsync only requests that the worker stop, and this method does not wait for
            // it. The UI is restored right away with the import menu enabled again and the
            // progress display hidden.
            _gpsImportService.CancelAsync();
            // Menueeintrag -> aktiv
            this._mnuDateiGPSDateiImportieren.Enabled = true;
            // Fortschrittsanzeige ausblenden
            ProgressControlVisible = false;
            // Oberfläche wieder bereit stellen
            this._gridCoordinates.ResumeLayout();
            PositionImCoordGridMarkieren(-1);
            // Linking and the event handlers are restored only after the grid layout resumes.
            // RefreshCount comes last so the count handler that was just attached sees the current
            // counts.
            KoordinatenVerknuepfenAsynch(true);
            // Event für die Merkmalsänderung des Daten Manager aktivieren
            AttachCountChangedEvent();
            // Selektionsevent im Koordinatengrid aktivieren
            Attach_GridCoordinatesSelectionChange();
            // Events holen, die noch die alte Selektion refreshen
            _dataManager.RefreshCount();
        }
        #endregion


        #region GPS Koordinaten und zugehoerige Flags in das Datengrid packen
        // persistieren einer Zeile mit Fortschreiben ins interne Grid
        private void InsertRowIntoCoordGrid(RowCoords row)
        {
            // When called off the UI thread, the row is posted back to this same method and the
            // call returns at once without waiting; the posted call then takes the else branch.
            if (_gridCoordinates.InvokeRequired)
                _gridCoordinates.BeginInvoke(new InsertRowIntoCoordGridDelegate(InsertRowIntoCoordGrid), row);
            else
            {
                // The selection handler is off while the row is added, because adding a row (the
                // first one in particular) can move the current cell and fire a selection change.
                Detach_GridCoordinatesSelectionChange();
                _gridCoordinates.Rows.Add(row.Row);
                Attach_GridCoordinatesSelectionChange();
            }
        }
        #endregion
        #region Bilder in das Datengrid packen
        private void StoreImage_ThreadSafe(string ImageFile, int Position, string date)
        {
            // Same marshalling as for the coordinate grid: a call from another thread is posted to
            // the image grid's thread, and only the UI thread adds the row.
            if (_gridBilder.InvokeRequired)
                _gridBilder.BeginInvoke(new StoreImage_Delegate(StoreImage_ThreadSafe), ImageFile, Position, date);
            else
                AddFileToImageGrid(ImageFile, Position, date);
        }
        #endregion
        #region GPS Koordinaten an das Datengrid anhaengen
        // Methode fügt eine Zeile in die Liste der GPS-Koordinaten ein.
        private bool InsertGPSPositionIntoGrid_NoThread(DateTime dateTime, 
            string latitude, string longitude, 
            Coordinates.Coordinate cord)
        {

            // The coordinate is stored under the current _trackFile. The row number is the data
            // manager's count after the add, so with 4 coordinates already stored the new row is
            // labelled "5".
            if (_dataManager.AddCoordinate(_trackFile, cord, dateTime.ToString()))
            {
                int cnt = _dataManager.CountCoordinates;
                // The last three columns start as two empty strings and "nein". The date text
                // comes from DateTime.ToString, so it follows the current culture.
                RowCoords rc = new RowCoords(cnt.ToString(), dateTime.ToString(), latitude, longitude, "", "", "nein");
                // Rows are collected in _lstListeKoordinaten rather than in the grid, so this
                // version does no UI work and needs no marshalling.
                _lstListeKoordinaten.Add(rc);
                return true;
            }
            return false;
        }

        private bool InsertGPSPositionIntoGrid(DateTime dateTime,
            string latitude, string longitude,
            Coordinates.Coordinate cord)
        {

            // This overload differs from the _NoThread one only in how the row is delivered:
            // InsertRowIntoCoordGrid marshals it to the UI thread, so a worker thread may call it.
            if (_dataManager.AddCoordinate(_trackFile, cord, dateTime.ToString()) )
            {
                int cnt = _dataManager.CountCoordinates;
                RowCoords rc = new RowCoords(cnt.ToString(), dateTime.ToString(), latitude, longitude, "", "", "nein");
                InsertRowIntoCoordGrid(rc);
                return true;
            }
            return false;
        }

        // Methode fügt eine Zeile ohne Zeitangabe in das Grid der GPS-Koordinaten ein.
        private void InsertGPSPositionIntoGrid(string latitude, string longitude, Coordinates.Coordinate cord)
        {

            // Coordinates without a time are stored with an empty date string, and the row's time
            // column is also left empty.
            if (_dataManager.AddCoordinate(_trackFile, cord, ""))
            {
                int cnt = _dataManager.CountCoordinates;
                RowCoords rc = new RowCoords(cnt.ToString(), "", latitude, longitude, "", "", "nein");
                InsertRowIntoCoordGrid(rc);
            }
        }
        #endregion

        #region Grafik des aktuellen Abschnitts Asynch holen

        // Kartendarstellung starten
        void GetGoogleMapAsynch()
        {
            // Map fetches run only while the map tab is shown; on any other tab this call does
            // nothing.
            if ( AktuellerReiter != Tabpages.Karte )
                return;
            // falls Abruf läuft zunächst abbrechen
            if ( _googleMapService.IsBusy )
                CancelGetGoogleMap();
            // starte einen neuen Abruf
            if ( !_googleMapService.IsBusy )
            {
                // The second IsBusy check starts a fetch only once the worker is idle. A worker
                // that is still finishing after the cancel request is left alone, and no new fetch
                // starts in this call.
                _googleMapService.RunWorkerAsync();
                _statusBarLabelInfo.Text = ResMgr.GetLabel("rufe webdienst...");
            }            
        }

        // Kündigung der Kartendarstellung, falls sie noch lädt
        void CancelGetGoogleMap()
        {
            // Only requests cancellation and clears the status text; the worker itself decides
            // when to stop.
            _googleMapService.CancelAsync();
            _statusBarLabelInfo.Text = "";
        }
        #endregion


        #region Steuerung Browser
        // Neuladen der Karte
        private void ReloadMap()
        {
            // The browser must be driven from its own thread, so a call from another thread is
            // posted back and returns.
            if (_Browser.InvokeRequired)
            {
                _Browser.BeginInvoke(new MethodInvoker(ReloadMap));
                return;
            }
            try
            {
                // The map is shown only when both map coordinates are non-empty and the
                // application is online; otherwise the browser is hidden instead of navigated.
                if
                (
                    _latitudeForMap.Length > 0
                        &&
                    _longitudeForMap.Length > 0
                        &&
                    IsOnline
                )
                {
                    // The query is zoom, map type, latitude, longitude and label joined by '|'.
                    // For example, zoom 12, type 0, "48.1", "11.5" and "Start" give
                    // "?12|0|48.1|11.5|Start".
                    String urlString = "http://gpsmap.example/gps/gps.html?"
                                        + _dataManager.ZoomFactorMap.ToString()
                                        + "|" + _kartentyp.ToString()
                                        + "|" + _latitudeForMap
                                        + "|" + _longitudeForMap
                                        + "|" + _textForMap
                            ;
                    _Browser.Visible = true;
                    _Browser.Navigate(urlString);
                }
                else
                {
                    _Browser.Visible = false;
                }
            }
            catch (Exception)
            {
                // On any exception the reload is posted again to the browser's thread rather than
                // reported.
                _Browser.BeginInvoke(new MethodInvoker(ReloadMap));
            }
        }

        #endregion


        #region Handler

        #region in-out
        private void inToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // AutoZoom is switched off first so the viewer keeps the manual zoom. Each click
            // multiplies the zoom by 1.1, so 1.0 becomes 1.1.
            _imageViewer.AutoZoom = AutoZoomMode.None;
            _imageViewer.Zoom = _imageViewer.Zoom * 1.1;
        }

        private void outToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _imageViewer.AutoZoom = AutoZoomMode.None;
            // Zooming out multiplies by 0.9, so one step in and one step out gives 1.0 × 1.1 × 0.9
            // = 0.99, not the starting zoom.
            _imageViewer.Zoom = _imageViewer.Zoom * 0.9;
        }
        #endregion

        #region Koordinaten
        #region Trackwahl und anzeige
        private void zeigeTrackToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The dialog picks a track from the data manager's list, and the online flag is passed
            // in. Only on OK is a track view built from the chosen display options.
            DlgTrackWahl dlg = new DlgTrackWahl(_dataManager.ListeTracks, IsOnline);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                DlgTrackView view = new DlgTrackView(_dataManager, dlg.Auswahl, dlg.Kartendarstellung, dlg.KartentypWaehlbar, dlg.Suchfunktion, dlg.PositionenMarkieren);
                view.Anzeigen();
            }
        }
        #endregion
        #endregion

        #region Bilder
        #region Datei löschen
        // Löscht das aktuelle Bild aus Grid und Datei
        private void DeleteImage()
        {
            // Deletion happens only after a Yes. The grid row is hidden and the thumbnail is
            // marked, another image is opened, and then the file is deleted and removed from the
            // data manager.
            if (MessageBox.Show(
                  ResMgr.GetLabel("bild loeschen frage"),
                  ResMgr.GetLabel("bild loeschen"),
                  MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The path is captured before another image is opened, so the file removed below
                // is the one the user confirmed.
                string aktpath = _aktuellerPfad;
                // aktuelle Zeile im Bildergrid disablen
                if (_gridBilder.CurrentCell != null)
                {
                    // Hiding the row instead of removing it leaves the row indices of all other
                    // grid rows unchanged.
                    _gridBilder.Rows[_gridBilder.CurrentCell.RowIndex].Visible = false;
                    foreach (Thumbnail th in _thumbView.Items)
                    {
                        if (th.FilePath.Equals(aktpath))
                        {
                            // Only the first thumbnail whose path matches gets the delete icon,
                            // because of the break below.
                            th.Image = null;
                            th.Image = AtalaImage.FromBitmap(Properties.Resources.DeleteHS);
                            PositionImImageGridMarkieren("");
                            break;
                        }
                    }
                }

                string next;
                // The next image is preferred, then the previous one. With neither left, the
                // viewer is cleared.
                if (_dataManager.GetNextImage(out next))
                {
                    OpenImageFile(next, false);
                }
                else
                    if (_dataManager.GetPrevImage(out next))
                    {
                        OpenImageFile(next, false);
                    }
                    else
                    {
                        ClearImage();
                    }

                // The file is deleted only after the viewer has moved to another image. If
                // File.Delete throws, RemoveImage is not reached and the data manager keeps the
                // path.
                File.Delete(aktpath);
                // löschen im Datenmanager stoesst auch aenderung des Merkmals an
                _dataManager.RemoveImage(aktpath);
            }
        }
        #endregion

        #region Exif-Bearbeitung
        #region Bulk Exif-Daten schreiben

        private void eXIFUndIPTCSchreibenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _folderBrowserDialog.Description = ResMgr.GetLabel("zielverzeichnis waehlen");
            // Cancelling the folder dialog writes nothing; on OK the chosen folder is passed to
            // ExifDatenSchreibenService.
            DialogResult res = _folderBrowserDialog.ShowDialog(); // benutzer wählt ein Verzeichnis aus!
            if (res == DialogResult.OK)
            {
                // Daten schreiben
                ExifDatenSchreibenService(_folderBrowserDialog.SelectedPath);
            }
        }
        #endregion

        #region ToolbarButton Löschen Bild

        private void ToolbarButtonDeleteImageClick(object sender, EventArgs e)
        {
            // The toolbar button and both menu entries below share DeleteImage, so they confirm
            // and delete in the same way.
            DeleteImage();
        }

        #endregion

        #region Datei die im Imagegrid markiert ist löschen
        // aktuell selektiertes Dokument löschen
        private void BildLöschenToolStripMenuItemClick(object sender, EventArgs e)
        {
            DeleteImage();
        }

        // aktuell selektiertes Dokument löschen
        private void BildLöschenToolStripMenuItem1Click(object sender, EventArgs e)
        {
            DeleteImage();
        }
        #endregion
        #endregion

        #region Von Koordinatengrid auf ein Bild springen
        /// <summary>
        /// Column 0 of a coordinate row holds the data manager's index and column 1 holds the time.
        /// The coordinate is shown in the status bar and on the map, and the image linked to it is
        /// opened and marked.
        /// </summary>
        private void ShowImage2CurrentCoordinate(bool bSwitch2Bild)
        {
            if (_gridCoordinates.CurrentCell == null)
                return;
            int iRow = _gridCoordinates.CurrentCell.RowIndex;
            // Guards against a current cell whose row index is outside the grid's rows.
            if (iRow < 0 || iRow >= _gridCoordinates.Rows.Count)
                return;
            DataGridViewRow row = _gridCoordinates.Rows[iRow];
            int index = Convert.ToInt32(row.Cells[0].Value);
            UhrzeitAnzeige = row.Cells[1].Value.ToString();
            SetOnline();
            Coordinates.Coordinate cord;
            if (_dataManager.GetCoordinate(index, out cord, false))
            {
                // The time is read again from grid row ActiveIndexCoordinates - 1, so an active
                // index of 7 reads row 6.
                string latitude = cord.LatitudeAsString;
                string longitude = cord.LongitudeAsString;
                // trotz der internen erfassung der Uhrzeit im Datenmanager wird hier zur Erhaltung der GUI-Performanz 
                // wieder auf die Anzeige im Datengrid zurückgegriffen
                UhrzeitAnzeige = _gridCoordinates.Rows[_dataManager.ActiveIndexCoordinates - 1].Cells[1].Value.ToString();
                // The tag is formatted with the invariant culture, so active index 7 appears as
                // "[P:7]".
                GeoPositionInStatusbarAnzeigen(latitude, longitude, "[P:" + _dataManager.ActiveIndexCoordinates.ToString(CultureInfo.InvariantCulture).Trim() + "]");
                // Karte holen
                GetGoogleMapAsynch();
                string aktpath = null;
                // The lookup takes longitude before latitude. The tab switch happens only when the
                // image was shown.
                if (_dataManager.GetPath2Coordinate(longitude, latitude, out aktpath))
                {
                    if (ShowImageInMainwindow(aktpath))
                    {
                        PositionImImageGridMarkieren(aktpath);
                        if (bSwitch2Bild)
                            AktuellerReiter = Tabpages.Bild;
                    }
                }
            }
        }
        #endregion
        #region zu einem Bild die Koordinaten im Grid mit Koordinaten anzeigen-eintaeigen
        private void bildZeigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // true makes ShowImage2CurrentCoordinate switch to the image tab once the linked image
            // is shown.
            ShowImage2CurrentCoordinate(true);
        }
        #endregion

        #region GPS- Daten aus der Koordinatentabelle auf die Datei des Bildes des aktuellen Grids übertragen
        private void GPSDatenUebertragen_AktuelleZeile()
        {

            if (_gridBilder.CurrentCell != null)
            {
                // Only rows whose column 3 reads "ja" are processed; any other value ends the
                // method without a dialog.
                string hasgps = _gridBilder.Rows[_gridBilder.CurrentCell.RowIndex].Cells[3].Value.ToString();
                if (hasgps.Equals("ja"))
                {
                    _folderBrowserDialog.Description = ResMgr.GetLabel("zielverzeichnis waehlen");
                    var res = _folderBrowserDialog.ShowDialog(); // benutzer wählt ein Verzeichnis aus!
                    if (res == DialogResult.OK)
                    {
                        string picpath = _gridBilder.Rows[_gridBilder.CurrentCell.RowIndex].Cells[4].Value.ToString();
                        string filename = Path.GetFileName(picpath);
                        // The target is the chosen folder plus a backslash plus the file name, so
                        // "D:\out" and "a.jpg" give "D:\out\a.jpg". Copy overwrites a file of that
                        // name.
                        string pathtarget = _folderBrowserDialog.SelectedPath + "\\" + filename;
                        File.Copy(picpath, pathtarget, true);
                        Coordinates.Coordinate cord;
                        if (_dataManager.GetCoord2Path(picpath, out cord))
                        {
                            string ortsname = "";
                            // The place name starts empty and is filled by OrteZuKoordinate. Its
                            // return value is not checked, so an empty name may be written.
                            // Without a coordinate for the path, the copy is left without GPS
                            // data.
                            _dataManager.OrteZuKoordinate(cord, out ortsname);
                            EXIFLib.EXIFData.TransferGPSData(picpath, pathtarget, cord, ortsname);
                        }
                    }
                }
            }
        }

        private void gPSDatenÜbertragenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GPSDatenUebertragen_AktuelleZeile();
        }
        #endregion

        #region wechsel von thumbnailview in das datengrid

        void _thumbView_DoubleClick(object sender, EventArgs e)
        {
            if (this._gridBilder.CurrentCell != null)
            {
                // A thumbnail double-click acts on the image grid's current row, not on the
                // thumbnail that was clicked.
                DoubleClick_Imagegrid(this._gridBilder.CurrentCell.RowIndex);
            }
        }

        #endregion
        #endregion
        #region Orte
        #region zur Ortsmitte springen
        private void GeheZuAktuellemOrt()
        {
            if (_gridOrte.CurrentCell != null)
            {
                int iIndex = this._gridOrte.CurrentCell.RowIndex;
                // Places are identified by the name in column 0. Both the position of the place's
                // centre and the move to that coordinate must succeed before the position is
                // shown.
                string strName = this._gridOrte.Rows[iIndex].Cells[0].Value.ToString();
                Ortsdefinition ort;
                if (_dataManager.GetOrt(strName, out ort))
                {// Wenn es ein Zentrum gibt 
                    int index;
                    if (_dataManager.GetCoordinatePosition(ort.Zentrum, out index) && _dataManager.GetCoordinate(index))
                    {
                        ShowCurrentPosition(true);
                    }
                }
            }
            else
                MessageBox.Show(ResMgr.GetLabel("kein ort gewaehlt warning"));
        }
        #endregion
        #endregion
        #region Navigation
        #region die zum aktuellen Koordinatenindex gehörenden Werte auf der Karte anzeigen
        private void JumpToCoordinate(int iRow, bool bReiterwechsel)
        {
            // Rows outside the grid are ignored. Column 0 gives the index passed to
            // ShowMap2Position, and column 1 gives the time to display.
            if (iRow < 0 || iRow >= _gridCoordinates.Rows.Count)
                return;
            DataGridViewRow row = _gridCoordinates.Rows[iRow];
            int runindex = Convert.ToInt32(row.Cells[0].Value);
            string Uhrzeit = row.Cells[1].Value.ToString();
            UhrzeitAnzeige = Uhrzeit;
            SetOnline();
            ShowMap2Position(runindex, bReiterwechsel);
        }

        private void JumpToCurrentCoordinate(bool bReiterwechsel)
        {
            if (null != _gridCoordinates.CurrentCell)
            {
                int iRow = _gridCoordinates.CurrentCell.RowIndex;
                JumpToCoordinate(iRow, bReiterwechsel);
            }
        }
        #endregion
        #region zu einem Image im Image-Datengrid springen
        // aktuell selektiertes Dokument anzeigen
        private void JumpToImage(int iRow)
        {
            string aktpath = null;
            // The argument is passed straight to GetImage; callers pass the index stored in column
            // 0 of the image grid.
            if (_dataManager.GetImage(iRow, out aktpath))
            {
                OpenImageFile(aktpath, false);
            }
        }
        #endregion
        #region das aktuelle Bild anzeigen
        // Das angezeigte Bild im Grid anzeigen
        private bool PositionOfCurrentImage(out int idx)
        {
            // Without a current cell, idx is 0 and the result is false; otherwise idx is column 0
            // of the current row.
            idx = 0;
            bool bRet = false;
            if (null != _gridBilder.CurrentCell)
            {
                string val = _gridBilder.Rows[_gridBilder.CurrentCell.RowIndex].Cells[0].Value.ToString();
                idx = Convert.ToInt32(val);
                bRet = true;
            }
            return bRet;
        }

        private void JumpToCurrentImage()
        {
            int idx;
            if (PositionOfCurrentImage(out idx))
                JumpToImage(idx);
        }
        #endregion

        #region Springen zu einem Index im Img-Grid
        /// <summary>
        /// The toolbar box shows 1-based numbers. Its meaning depends on the tab and on whether a
        /// filter is active.
        /// </summary>
        private void JumpToManualEnteredItem()
        {
            int iIndexAlt = 0, iIndexNeu = 0;
            try
            {
                if (AktuellerReiter == Tabpages.Bild)
                {
                    if (_bFilter)
                    {
                        iIndexAlt = this._gridBilder.CurrentCell.RowIndex;
                        // Volatile Tabellen benutzen jetzt den Grid-Index
                        // (ab V1.0.2 - Mitteilung 07/07)
                        iIndexNeu = Convert.ToInt32(_toolBartextBoxAktuellerIndex.Text) - 1;
                        // With a filter, the entered number is a grid row: entering 3 selects row
                        // 2, and column 0 of that row gives the image's index. For a grid of 5
                        // rows, entering 5 gives row 4, which disables Next/Last and enables
                        // Prev/First.
                        if (iIndexNeu >= 0 && iIndexNeu < _gridBilder.Rows.Count)
                        {
                            string iDbIndex = _gridBilder.Rows[iIndexNeu].Cells[0].Value.ToString();
                            this._toolbarButtonNext.Enabled = this._gridBilder.Rows.Count > (iIndexNeu + 1);
                            this._toolBarButtonLast.Enabled = this._gridBilder.Rows.Count > (iIndexNeu + 1);
                            this._toolbarButtonPrev.Enabled = (iIndexNeu) > 0;
                            this._toolbarButtonFirst.Enabled = (iIndexNeu) > 0;
                            this._toolBartextBoxAktuellerIndex.Text = iIndexNeu.ToString();
                            this.JumpToImage(Convert.ToInt32(iDbIndex));
                            this._toolBartextBoxAktuellerIndex.Text = (iIndexNeu + 1).ToString();
                        }
                        else
                        {
                            // An out-of-range number puts back the row that was current before.
                            this._toolBartextBoxAktuellerIndex.Text = (iIndexAlt + 1).ToString();

                        }
                    }
                    else
                    {
                        // Without a filter, the entry is compared with the data manager's 0-based
                        // active index, so entering 4 moves to index 3. If GotoImage fails, the
                        // previous number (active index + 1) is restored.
                        iIndexAlt = _dataManager.ActiveIndexImages + 1;
                        iIndexNeu = Convert.ToInt32(_toolBartextBoxAktuellerIndex.Text) - 1;
                        if (iIndexNeu != _dataManager.ActiveIndexImages)
                        {
                            string next;
                            if (_dataManager.GotoImage(iIndexNeu, out next))
                            {
                                OpenImageFile(next, false);
                            }
                            else
                            {
                                this._toolBartextBoxAktuellerIndex.Text = iIndexAlt.ToString();
                            }
                        }
                    }
                }
                if (AktuellerReiter == Tabpages.Karte)
                {
                    iIndexAlt = _dataManager.ActiveIndexCoordinates;
                    // On the map tab the number is not decremented and is compared directly with
                    // ActiveIndexCoordinates.
                    iIndexNeu = Convert.ToInt32(_toolBartextBoxAktuellerIndex.Text);
                    if (iIndexNeu != _dataManager.ActiveIndexCoordinates)
                    {
                        _dataManager.GotoCoordinate(iIndexNeu);
                        ShowCurrentPosition(true);
                    }
                    else
                    {
                        // Entering the current position again only rewrites the text, so "07"
                        // becomes "7".
                        this._toolBartextBoxAktuellerIndex.Text = iIndexAlt.ToString();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, such as non-numeric text, puts back whatever iIndexAlt held at that
                // point. If the failure came before it was set, that is 0.
                this._toolBartextBoxAktuellerIndex.Text = iIndexAlt.ToString();
            }
        }
        #endregion

        #region Abstand zweier Bilder im Toolbar parametrieren
        // Die Schrittweite der Navigation wird geändert
        private void SetzeSchrittweiteKoordinaten()
        {
            // Forcing "." as the decimal separator makes "12.5" parse as 12.5 in every culture.
            NumberFormatInfo provider = new NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";
            string s = _toolBartextBoxStepDistance.Text;
            try
            {
                this._stepDistance = Convert.ToSingle(s, provider);
                _dataManager.Distance = this._stepDistance;
                BlaetterButtonsTooltipsSetzen();
            }
            catch (Exception)
            {
                // On unparsable text, both the field and the data manager fall back to 50. The
                // button tooltips are updated only after a successful parse.
                this._stepDistance = 50;
                this._toolBartextBoxStepDistance.Text = "50";
                _dataManager.Distance = this._stepDistance;
            }
        }
        #endregion
        #endregion

        #region Steuerung der Kartendarstellung
        // ein neuer Zoomwert wurde gewählt, der kommt aus dem Freitextfeld oder der Combobox. Bei Falscheingabe wird der alte Wert restituiert

        private void SetzeZoomwertKarte(int iNewValue)
        {
            try
            {
                // Only values listed in the combo are accepted; anything else puts back the
                // current zoom. An accepted value that equals the current zoom triggers no reload.
                if (!_toolBarComboZoom.Items.Contains(iNewValue.ToString()))
                {
                    _toolBarComboZoom.Text = _dataManager.ZoomFactorMap.ToString();
                }
                else
                    if (iNewValue != _dataManager.ZoomFactorMap)
                    {
                        _dataManager.ZoomFactorMap = iNewValue;
                        ReloadMap();
                    }
            }
            catch (Exception)
            {
                _toolBarComboZoom.Text = _dataManager.ZoomFactorMap.ToString();
            }
        }

        private void _toolBarComboTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both map type combos route through SetzeKartentyp, so either one changes the shared
            // _kartentyp.
            SetzeKartentyp(_toolBarComboTyp.SelectedIndex);
        }

        private void _comboKartentyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetzeKartentyp(_comboKartentyp.SelectedIndex);
        }

        void SetzeKartentyp(int iNewValue)
        {
            // The map reloads only when the type actually changes. A SelectedIndex of -1 (no
            // selection) is stored like any other value.
            if (iNewValue != _kartentyp)
            {
                _kartentyp = iNewValue;
                ReloadMap();
            }
        }
        #endregion

        #region Unschaerfefaktor in Sekunden 
        // verändern des Unschaerfefaktor (Field Min/Max Value ToolStripTextBox und Reset jeweils auch ein changed, daher die Wertabfrage, bevor die Aktualisierung gestartet wird.
        private void AenderungUnschaerfe()
        {
            // Non-numeric text throws here; the LostFocus handler catches it and restores the value.
            int iNeuerUnschaerfeWert = Convert.ToInt32(_toolBarTextboxUnschaerfe.Text);
            // Repeated change events with the same text neither restart linking nor touch the data
            // manager. A new value reaches the data manager before linking is restarted.
            if (iNeuerUnschaerfeWert != _unschaerfeSekunden)
            {
                _unschaerfeSekunden = iNeuerUnschaerfeWert;
                _dataManager.Unschaerfe = _unschaerfeSekunden;
                KoordinatenVerknuepfenAsynch(true);
            }
        }
        #endregion

        #region Bilder in das System holen
        private void StoreImage(string file)
        {
            // Files the data manager already knows are skipped entirely, including their GPS data.
            if (_dataManager.HasImage(file))
                return;

            // Anzahl der Listeneinträge vorher holen, sie dient als Position des neuen Bildes.
            int iCountOldImagesInList = _gridBilder.Rows.Count;

            EXIFLib.EXIFData exif = new EXIFLib.EXIFData(file);

            // Without an EXIF date the image is stored with the date "?". Otherwise the date is
            // formatted with the invariant culture.
            string Datum = "?";
            if (exif.HasEXIFDate)
                Datum = exif.EXIFDate.ToString(CultureInfo.InvariantCulture);

            // A GPS position found in the image also goes into the coordinate list, with its EXIF
            // time when there is one and without a time otherwise.
            if (exif.HasGPSValues)
            {
                if (exif.HasEXIFDate)
                    InsertGPSPositionIntoGrid(exif.EXIFDate, exif.Center.LatitudeAsString, exif.Center.LongitudeAsString, exif.Center);
                else
                    InsertGPSPositionIntoGrid(exif.Center.LatitudeAsString, exif.Center.LongitudeAsString, exif.Center);
            }
            // Bilddateien mit dem gemoppelten Index in die Datenbank einstellen.
            if (_dataManager.AddImagepath(file, iCountOldImagesInList, Datum))
                AddFileToImageGrid(file, _gridBilder.Rows.Count, Datum);
        }
        #endregion
        #region Ortsdaten aus dem File generieren - lesen, schreiben

        // Ortsdefinitionsdatei einlesen
        private void ReadOrtsdefinitionsFile(string path)
        {
            // Each line holds name|longitude|latitude|radius, for example "Markt|11.57|48.13|500".
            // Centres are added to the coordinate list under the track name "Ortsdefinitionen" set
            // below.
            using (System.IO.StreamReader file = new StreamReader(path))
            {

                // Es wird ein neuer Track mit Name Orte angelegt
                _trackFile = "Ortsdefinitionen";
                string line = "";
                // zaehler counts every line read, including skipped ones. A non-empty file
                // therefore switches to the places tab and is remembered as the save path even
                // when no line was accepted.
                int zaehler = 0;
                while ((line = file.ReadLine()) != null)
                {
                    // Zeile zerlegen
                    string[] split = line.Split('|');
                    // und als Tadellieferung ins ds Grid stellen
                    // (a line without the four fields is skipped)
                    if (split.Length == 4 && _dataManager.AddOrt(new Ortsdefinition(split[0], split[1], split[2], split[3])))
                    {
                        _gridOrte.Rows.Add(split);
                        Ortsdefinition ret;
                        if (_dataManager.GetOrt(split[0], out ret))
                        {
                            Coordinates.Coordinate center = ret.Zentrum;
                            // Fields 2 and 1 are passed as latitude and longitude; the centre
                            // comes from the stored definition rather than being parsed again.
                            InsertGPSPositionIntoGrid(split[2], split[1], center);
                        }
                    }
                    zaehler++;
                }
                if (zaehler > 0)
                {
                    AktuellerReiter = Tabpages.Orte;
                    _ortsDefinitionenPfad = path;
                }
            }
            // Dirty is cleared because the grid now matches the file just read.
            Dirty = false;
        }
        #region Ortsdefinition in das aktuelle Verzeichnis Schreiben

        private void OrtsdefinitionSpeichern()
        {
            // Without a remembered path, saving goes through the save-as handler; otherwise the
            // file is overwritten in place.
            if (_ortsDefinitionenPfad.Length == 0)
                OrtsdefinitionSpeichernUnterHandler();
            else
                OrtsdefinitionSpeichernUnter(_ortsDefinitionenPfad);
        }

        private void OrtsdefinitionSpeichernUnter(string path)
        {
            // Each row's cells are joined with '|', the same format the reader splits on, so a row
            // with cells Markt, 11.57, 48.13 and 500 writes "Markt|11.57|48.13|500". The separator
            // depends on line.Length, so an empty cell at the front of a row adds no separator.
            using (System.IO.StreamWriter file = new StreamWriter(path))
            {
                // Datei überschreiben
                // Alle Zellen der Reihe vereinen zu einem string und durch Zeilenumbruch getrennt 
                // herausschreiben in den StreamWriter
                int count = 0;
                foreach (DataGridViewRow row in _gridOrte.Rows)
                {
                    string line = "";
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (line.Length > 0)
                            line = line + @"|" + cell.Value.ToString();
                        else
                            line = cell.Value.ToString();
                    }
                    file.WriteLine(line);
                    count++;
                }
                // Dirty is cleared only after every row has been written.
                Dirty = false;
            }
        }
        #endregion
        #endregion
        #region Eintrag im Ortgrid ebnearbeiten und umbenennen
        private void AktuellenOrtBearbeiten()
        {
            // Without a selected row, only a warning is shown.
            if (_gridOrte.CurrentCell != null)
            {
                int iRow = this._gridOrte.CurrentCell.RowIndex;
                OrtBearbeiten(iRow);
            }
            else
                MessageBox.Show(ResMgr.GetLabel("kein ort gewaehlt warning"));
        }

        private void AktuellenOrtUmbenennen()
        {
            if (_gridOrte.CurrentCell != null)
            {
                // Same rule as editing: the current row is renamed, and a warning is shown when
                // nothing is selected.
                int iRow = this._gridOrte.CurrentCell.RowIndex;
                OrtUmbenennen(iRow);
            }
            else
                MessageBox.Show(ResMgr.GetLabel("kein ort gewaehlt warning"));
        }

        private void OrtBearbeiten(int idxZeile)
        {
            // Column 1 holds the longitude and column 2 the latitude. The dialog takes them in the
            // opposite order: name, latitude, longitude, radius.
            string laengengrad = this._gridOrte.Rows[idxZeile].Cells[1].Value.ToString();
            string breitengrad = this._gridOrte.Rows[idxZeile].Cells[2].Value.ToString();
            string name = this._gridOrte.Rows[idxZeile].Cells[0].Value.ToString();

            string umkreis = this._gridOrte.Rows[idxZeile].Cells[3].Value.ToString();

            DlgOrtsangaben orte = new DlgOrtsangaben(name, breitengrad, laengengrad, umkreis);
            orte.Modus = DlgOrtsangaben.EingabeModus.Attributaenderung;
            if (orte.ShowDialog() == DialogResult.OK)
            {
                Ortsdefinition ret;
                if (_dataManager.GetOrt(name, out ret))
                {
                    // A new centre object: the old one may be a coordinate of the list (ReadOrtsdefinitionsFile
                    // adds it), which must keep its position and key.
                    ret.Zentrum = new Coordinates.Coordinate(Util.String2Double(orte.Breitengrad), Util.String2Double(orte.Laengengrad));
                    // The definition gets the radius as a number, while the grid cells keep the
                    // dialog's text. KoordinatenOrteAbgleich runs only after both are updated.
                    ret.Umkreis = orte.UmkreisAsdouble;
                    _gridOrte.Rows[idxZeile].Cells[1].Value = orte.Laengengrad;
                    _gridOrte.Rows[idxZeile].Cells[2].Value = orte.Breitengrad;
                    _gridOrte.Rows[idxZeile].Cells[3].Value = orte.Umkreis;
                    KoordinatenOrteAbgleich();
                }
                // Dirty is set on every OK, even when the name is no longer found.
                Dirty = true;
            }
        }

        #region Ortsdefinitionsgrid
        private void DeleteCurrentOrtRow()
        {
            if (_gridOrte.CurrentCell != null)
            {
                // The place is removed by its name from column 0, first from the data manager and
                // then from the grid row.
                if (MessageBox.Show(ResMgr.GetLabel("soll der folgende ort geloescht werden: ") + _gridOrte.Rows[_gridOrte.CurrentCell.RowIndex].Cells[0].Value.ToString(), ResMgr.GetLabel("ort loeschen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    _dataManager.RemoveOrt(_gridOrte.Rows[_gridOrte.CurrentCell.RowIndex].Cells[0].Value.ToString());
                    _gridOrte.Rows.RemoveAt(_gridOrte.CurrentCell.RowIndex);
                    Dirty = true;
                }
            }
        }
        #endregion

        #endregion
        #endregion
        #region MainWindow - Abbruch
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Closing continues only when ApplicationExit agrees; otherwise the close is
            // cancelled.
            if (ApplicationExit())
                base.OnClosing(e);
            else
                e.Cancel = true;
        }

        // Ortsdefinitionen sichern ? -> ggf. sichern
        private bool ApplicationExit()
        {
            // Yes saves and closes, No closes without saving, and Cancel keeps the window open.
            if (Dirty)
            {
                var res = MessageBox.Show(ResMgr.GetLabel("ortsdefinitionen speichern?"), ResMgr.GetLabel("ortsdefinitionen geaendert"),
                               MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Yes)
                    OrtsdefinitionSpeichern();
                if (res == DialogResult.Cancel)
                    return false;
            }
            return true;
        }
        #endregion
        #region Filterung
        /*-----------------------------------------------------------------------
  		--	Einsprung Filterungsfunktion beendet die Sonderanzeige
        -----------------------------------------------------------------------*/
        private void Filterausschalten()
        {
            // This acts only when a place or date filter menu is checked; it then clears _bFilter
            // and shows all images again.
            if (this._mnuAnsichtbilderZuOrt.Checked || this._mnuAnsichtbilderZuDatum.Checked)
            {
                _bFilter = false;
                ShowAllImages();
            }
        }


        // Tabumschaltung: Toolbar einstellen und ggf. Karte neu laden
        private void _tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The current tab is remembered first, then the toolbar and position are refreshed.
            // The map is fetched only when a position change has flagged ReloadNeeded.
            _alterReiter = _aktuellerReiter;
            ToolbarZumScrollModusEinstellen();
            _dataManager.RefreshPosition();
            if (AktuellerReiter == Tabpages.Karte)
            {
                if (ReloadNeeded)
                {
                    GetGoogleMapAsynch();
                }
            }
        }

        // Ortsfilter einsaetzen
        private void OrtFilterHandler()
        {
            // The menu's checked state means the place filter is on, so a click either removes the
            // filter or asks for a place and applies it.
            if (this._mnuAnsichtbilderZuOrt.Checked)
            {// Cancel Filter
                _bFilter = false;
                ShowAllImages();
                _mnuAnsichtbilderZuDatum.Enabled = true;
                _mnuAnsichtbilderZuOrt.Enabled = true;
                AttachPositionChangedEvent();
                GridBilderEinfaerben(true);
            }
            else
            {// Filter einsaetzen
                DlgOrtwahl select = new DlgOrtwahl(_dataManager.Orte);
                if (select.ShowDialog() == DialogResult.OK)
                {
                    Ortsdefinition ret;
                    if (_dataManager.GetOrt(select.Auswahl, out ret))
                    {
                        // The position event stays detached while the grid is rebuilt from the
                        // filtered list. Each row keeps its original position and date.
                        DetachPositionChangedEvent();
                        _bFilter = true;
                        _gridBilder.Rows.Clear();
                        _thumbView.Items.Clear();
                        var list = _dataManager.SetzeOrtFilter(ret);
                        bool bFound = false;
                        while (list.MoveNext())
                        {
                            AddFileToImageGrid(list.Current.Path, list.Current.Position, list.Current.DateString);
                            bFound = true;
                        }
                        // When nothing matches, the full list and the position event are restored,
                        // and the filter is not applied.
                        if (!bFound)
                        {
                            MessageBox.Show(ResMgr.GetLabel("es gibt keine Bilder, die dem sekektionskriterium entsprechen"));
                            _mnuAnsichtbilderZuOrt.Checked = true;
                            _bFilter = false;
                            ShowAllImages();
                            _mnuAnsichtbilderZuDatum.Enabled = true;
                            _mnuAnsichtbilderZuOrt.Enabled = true;
                            AttachPositionChangedEvent();
                            GridBilderEinfaerben(true);
                            return;
                        }
                        // The place name is appended to the menu text. The date filter menu is
                        // disabled so that only one filter is active at a time.
                        _mnuAnsichtbilderZuOrt.Checked = true;
                        _mnuAnsichtbilderZuOrt.Text += "(" + ret.Name + ")";
                        AktuellerReiter = Tabpages.Bild;
                        ShowFirst();
                        _mnuAnsichtbilderZuDatum.Enabled = false;
                        GridBilderEinfaerben(true);
                    }
                }
            }
        }

        // Filter einsaetzen
        private void DatumFilterHandler()
        {
            // Mirrors the place filter, but selects images by a date chosen from the data
            // manager's list of image dates.
            if (this._mnuAnsichtbilderZuDatum.Checked)
            {// Cancel Filter
                _bFilter = false;
                ShowAllImages();
                _mnuAnsichtbilderZuOrt.Enabled = true;
                AttachPositionChangedEvent();
                GridBilderEinfaerben(true);
            }
            else
            {// Filter einsaetzen
                DlgDatumwahl select = new DlgDatumwahl(_dataManager.ListeBilddatum);
                if (select.ShowDialog() == DialogResult.OK)
                {
                    DetachPositionChangedEvent();
                    _bFilter = true;
                    _gridBilder.Rows.Clear();
                    _thumbView.Items.Clear();
                    var list = _dataManager.SetzeDatumFilter(select.Auswahl);
                    bool bFound = false;
                    while (list.MoveNext())
                    {
                        AddFileToImageGrid(list.Current.Path, list.Current.Position, list.Current.DateString);
                        bFound = true;
                    }
                    if (!bFound)
                    {
                        MessageBox.Show(ResMgr.GetLabel("es gibt keine Bilder, die dem sekektionskriterium entsprechen"));
                        _bFilter = false;
                        ShowAllImages();
                        _mnuAnsichtbilderZuOrt.Enabled = true;
                        AttachPositionChangedEvent();
                        GridBilderEinfaerben(true);
                        return;
                    }
                    // The chosen date is appended to the menu text, and the place filter menu is
                    // disabled while this filter is active.
                    _mnuAnsichtbilderZuDatum.Checked = true;
                    _mnuAnsichtbilderZuDatum.Text += "(" + select.Auswahl + ")";
                    AktuellerReiter = Tabpages.Bild;
                    ShowFirst();
                    _mnuAnsichtbilderZuOrt.Enabled = false;
                    GridBilderEinfaerben(true);
                }
            }
        }

        // Umschaltung Filter im Menü "Bilder zu Ort"
        private void bilderZuOrtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OrtFilterHandler();
        }
        #endregion
        #region Zusatzevents auf externen Dateien
        void _dataManager_CountItemsChangedEvent_ThreadSafe()
        {
            // vom eigenen Thread aufgerufen
            if (this.MainMenuStrip.InvokeRequired)
            {
                this.MainMenuStrip.BeginInvoke(new MethodInvoker(_dataManager_CountItemsChangedEvent_ThreadSafe));
                return;
            }
            // A count of 0 clears its status label instead of showing "0".
            if (_countImages > 0)
                _statusBarLabelAnzahlBilder.Text = _countImages.ToString() + " " + ResMgr.GetLabel("bilder");
            else
                _statusBarLabelAnzahlBilder.Text = "";
            if (_countCoordinates > 0)
            {
                _statusBarLabelAnzahlGPS.Text = _countCoordinates.ToString() + " " + ResMgr.GetLabel("koordinaten");
                _mnuBearbeitenKoordinatenlisteLeeren.Enabled = true;
            }
            else
            {
                _statusBarLabelAnzahlGPS.Text = "";
                _mnuBearbeitenKoordinatenlisteLeeren.Enabled = false;
            }
            if (_countOrte > 0)
                _statusBarLabelAnzahlOrte.Text = _countOrte.ToString() + " " + ResMgr.GetLabel("orte");
            else
                _statusBarLabelAnzahlOrte.Text = "";
            // The jobs that need images, coordinates or places are offered once these exist.
            _mnuBearbeitenBildlisteLeeren.Enabled = _countImages > 0;
            // For example, with 3 images and 0 coordinates, clearing the image list is enabled,
            // while EXIF writing, synchronising, both view filters and the track view stay
            // disabled.
            _mnuBearbeiteneXIFUndIPTCSchreiben.Enabled = _countImages > 0 && _countCoordinates > 0;
            _mnuBearbeitenbilderUndKoordinatenSynchronisieren.Enabled = _countImages > 0 && _countCoordinates > 0;
            _mnuAnsichtNurKoordinatenMitBildern.Enabled = _countImages > 0 && _countCoordinates > 0;
            _mnuAnsichtNurBilderMitKoordinaten.Enabled = _countImages > 0 && _countCoordinates > 0;
            _mnuAnsichtzeigeTrack.Enabled = _countCoordinates > 0;
            _mnuDateiOrtsdefinitionSpeichernUnter.Enabled = _countOrte > 0;
        }
        #endregion

        #region Galery der Handler

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing asks through OnClosing; Application.Exit would ask a second time.
            Close();
        }
        #endregion

        #region Navigationsbearbeitung

        // Merkmalsänderung der Index-/Position-Einstellung
        private void _dataManager_PositionChangedEvent(bool bPrevImage, bool bNextImage, bool bPrevCoord, bool bNextCoord)
        {
            // The four flags are stored for BlaetterButtonsAktivieren. ReloadNeeded makes the next
            // switch to the map tab fetch the map again.
            _bPrevImage = bPrevImage;
            _bNextImage = bNextImage;
            _bPrevCoord = bPrevCoord;
            _bNextCoord = bNextCoord;
            ReloadNeeded = true;
            BlaetterButtonsAktivieren();
        }
        #endregion

        private void bilderZuDatumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DatumFilterHandler();
        }

        private void _toolbarButtonBrowserBack_Click(object sender, EventArgs e)
        {
            // Browser history is used only while online.
            if (IsOnline)
                _Browser.GoBack();
        }





    }
}
