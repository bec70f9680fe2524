/*
 * Event handlers wired up in the designer for the main window's menus, toolbar, context menus,
 * grids and keys. Nearly all of them forward to MainWindow methods, and several menu items,
 * toolbar buttons and context items share one target. They work on state shared across the window:
 * _dataManager holds the data, while _gridCoordinates, _gridBilder and _thumbView show it.
 * Navigation sets DataManager.IterationsMenge before stepping, so the same Show methods browse
 * either coordinates or images.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Atalasoft.Imaging.WinControls;

namespace velbeRex
{
    /// <summary>
    /// Das Hauptfenster: die im Designer verdrahteten Handler
    /// </summary>
    public partial class MainWindow : Form
    {
        #region Datei

        private void MainMenuDateiOeffnenClick(object sender, EventArgs e)
        {
            ImageFileOpenHandler();
        }

        private void NMeaImportierenToolStripMenuItemClick(object sender, EventArgs e)
        {
            ImportGPSFileHandler();
        }

        private void ortsdefinitionEinlesenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OrtsdefinitionEinlesenHandler();
        }

        private void BildverzeichnisEinlesenToolStripMenuItemClick(object sender, EventArgs e)
        {
            ImportImageDirectoryFileHandler();
        }

        /// <summary>
        /// The item whose name ends in "1" saves with OrtsdefinitionSpeichern; the item without the
        /// suffix goes to the save-as handler.
        /// </summary>
        private void OrtsdefinitionSpeichernToolStripMenuItem1Click(object sender, EventArgs e)
        {
            OrtsdefinitionSpeichern();
        }

        private void OrtsdefinitionSpeichernToolStripMenuItemClick(object sender, EventArgs e)
        {
            OrtsdefinitionSpeichernUnterHandler();
        }

        /// <summary>
        /// Closing the main window asks once (OnClosing) and ends Application.Run; Application.Exit
        /// would ask a second time under Mono, which runs OnClosing for it too.
        /// </summary>
        private void ToolBarDateiBeendenClick(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Bearbeiten

        private void KoordinatenLeerenToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The data is cleared first, then the grid, and then the marker is set to -1, as the
            // grid has no rows left.
            _dataManager.ClearCoordinates();
            _gridCoordinates.Rows.Clear();
            PositionImCoordGridMarkieren(-1);
        }

        private void BildlisteLeerenToolStripMenuItemClick(object sender, EventArgs e)
        {
            _dataManager.ClearImages();
            // The selection handler is detached while the rows are removed, so clearing the grid
            // does not run it, and it is attached again afterwards.
            Detach_GridBilderSelectionChange();
            _gridBilder.Rows.Clear();
            Attach_GridBilderSelectionChange();
            _thumbView.Items.Clear();
            ClearImage();
        }

        private void OrtDefinierenToolStripMenuItemClick(object sender, EventArgs e)
        {
            NeuenOrtDefinieren();
        }

        private void OrtUmbenennenToolStripMenuItemClick(object sender, EventArgs e)
        {
            AktuellenOrtUmbenennen();
        }

        private void AktuellenOrtBearbeitenToolStripMenuItemClick(object sender, EventArgs e)
        {
            AktuellenOrtBearbeiten();
        }

        private void OrtLöschenToolStripMenuItemClick(object sender, EventArgs e)
        {
            DeleteCurrentOrtRow();
        }

        private void ortsnamenBeziehenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The flag is set before the service is called. The context menu's ortsname ermitteln
            // goes through this handler too.
            _hasGeoNamesService = true;
            GeonamesBesorgenService();
        }

        private void BilderUndKoordinatenSynchronisierenToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The same call with true also runs after a camera calibration.
            KoordinatenVerknuepfenAsynch(true);
        }

        /// <summary>
        /// The new camera offset changes every image time, so the links are made again.
        /// </summary>
        private void KamerazeitEichenToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (new DlgEichung().ShowDialog() == DialogResult.OK)
            {
                KoordinatenVerknuepfenAsynch(true);
            }
        }

        #endregion

        #region Kontextmenues

        private void koordinateInKarteZeigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            JumpToCurrentCoordinate(true);
        }

        /// <summary>
        /// Writes a GPS log that repeats the selected coordinate from its time on.
        /// </summary>
        private void KoordinateVervielfältigenToolStripMenuItemClick(object sender, EventArgs e)
        {
            Coordinates.Coordinate cord;
            // Without a current cell there is no row to copy from.
            if (_gridCoordinates.CurrentCell == null)
                return;
            DataGridViewRow row = _gridCoordinates.Rows[_gridCoordinates.CurrentCell.RowIndex];
            // Column 0 holds the coordinate number and column 1 its date. For example, row number
            // 17 suggests the file name "Koordinate17.log".
            if (_dataManager.GetCoordinate(Convert.ToInt32(row.Cells[0].Value), out cord, false))
            {
                DlgKoordinatenDuplikat dlg = new DlgKoordinatenDuplikat();
                dlg.Coord = cord;
                dlg.Breitengrad = cord.LatitudeAsString;
                dlg.Laengengrad = cord.LongitudeAsString;
                dlg.StartDatum = row.Cells[1].Value.ToString();
                dlg.Dateiname = "Koordinate" + row.Cells[0].Value + ".log";
                dlg.ShowDialog();
            }
        }

        private void ortDefinierenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            NeuenOrtDefinieren();
        }

        private void ortDefinierenToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            NeuenOrtDefinieren();
        }

        private void ortsnameErmittelnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forwards to the main menu handler, so the flag is set here too.
            ortsnamenBeziehenToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Opens the selected image; a linked one leaves its position for the map, which is shown.
        /// </summary>
        private void bildInDerKarteZeigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            JumpToCurrentImage();
            // An empty _latitudeForMap means the image has no position, so the current tab stays.
            if (_latitudeForMap.Length > 0)
                AktuellerReiter = Tabpages.Karte;
        }

        private void ortLöschenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            DeleteCurrentOrtRow();
        }

        private void ortLöschenToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            DeleteCurrentOrtRow();
        }

        private void ortBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AktuellenOrtBearbeiten();
        }

        private void ortBearbeitenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AktuellenOrtBearbeiten();
        }

        private void ortInKarteZeigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GeheZuAktuellemOrt();
        }

        #endregion

        #region Ansicht

        /// <summary>
        /// Shows only the coordinates that have a linked image, or all again.
        /// </summary>
        private void _mnuAnsichtNurKoordinatenMitBildern_Click(object sender, EventArgs e)
        {
            // The check mark is toggled first, and the loop below reads it. Column 6 holds "ja"
            // for coordinates with a linked image.
            _mnuAnsichtNurKoordinatenMitBildern.Checked = !_mnuAnsichtNurKoordinatenMitBildern.Checked;
            // The selection handler stays detached while the current cell is cleared and rows are
            // hidden, so neither step runs it.
            Detach_GridCoordinatesSelectionChange();
            _gridCoordinates.CurrentCell = null;
            foreach (DataGridViewRow row in _gridCoordinates.Rows)
            {
                row.Visible = !_mnuAnsichtNurKoordinatenMitBildern.Checked || "ja".Equals(row.Cells[6].Value);
            }
            Attach_GridCoordinatesSelectionChange();
        }

        /// <summary>
        /// Shows only the images that have a linked coordinate; a second click shows all again.
        /// </summary>
        private void _mnuAnsichtNurBilderMitKoordinaten_Click(object sender, EventArgs e)
        {
            // Both image views are rebuilt from scratch in either branch.
            _gridBilder.Rows.Clear();
            _thumbView.Items.Clear();
            // The filter is on: removing it returns all images to show again, and the
            // position-changed handler is attached again.
            if (_dataManager.FilterNurBilderMitKoordinaten)
            {
                _bFilter = false;
                IEnumerator<ImagePosition> ie = _dataManager.EntferneFilter();
                while (ie.MoveNext())
                {
                    AddFileToImageGrid(ie.Current.Path, ie.Current.Position, ie.Current.DateString);
                }
                AttachPositionChangedEvent();
            }
            else
            {
                // The filter is off: the position-changed handler is detached before filtering,
                // and the grid is refilled from Bildpfade, each path with its position and date
                // from the data manager.
                DetachPositionChangedEvent();
                _dataManager.SetzeFilterNurBilderMitKoordinaten();
                _bFilter = true;
                foreach (string pfad in _dataManager.Bildpfade)
                {
                    int position;
                    string datum;
                    _dataManager.GetImagePosition2Path(pfad, out position);
                    _dataManager.GetImageDate(pfad, out datum);
                    AddFileToImageGrid(pfad, position, datum);
                }
            }
            // The check mark mirrors the data manager's flag. While filtered, the menu entries for
            // images by place and by date are disabled.
            _mnuAnsichtNurBilderMitKoordinaten.Checked = _dataManager.FilterNurBilderMitKoordinaten;
            _mnuAnsichtbilderZuOrt.Enabled = _mnuAnsichtbilderZuDatum.Enabled = !_bFilter;
            AktuellerReiter = Tabpages.Bild;
            ShowFirst();
            GridBilderEinfaerben(true);
        }

        #endregion

        #region Navigation

        /// <summary>
        /// The set is chosen before the step, so ShowFirst, ShowPrev, ShowNext and ShowLast move
        /// through coordinates or images. The toolbar buttons below call these methods without
        /// choosing a set, so they step through whichever set was chosen last.
        /// </summary>
        private void Blaettern(DataManager.ScrollSet menge, MethodInvoker schritt)
        {
            _dataManager.IterationsMenge = menge;
            schritt();
        }

        private void ErsteKoordinateToolStripMenuItemClick(object sender, EventArgs e)
        {
            Blaettern(DataManager.ScrollSet.Koordinaten, ShowFirst);
        }

        private void VorigeKoordinateToolStripMenuItemClick(object sender, EventArgs e)
        {
            Blaettern(DataManager.ScrollSet.Koordinaten, ShowPrev);
        }

        private void NächsteKoordinateToolStripMenuItemClick(object sender, EventArgs e)
        {
            Blaettern(DataManager.ScrollSet.Koordinaten, ShowNext);
        }

        private void letzteKoordinateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Blaettern(DataManager.ScrollSet.Koordinaten, ShowLast);
        }

        private void ZeigeKoordinateToolStripMenuItemClick(object sender, EventArgs e)
        {
            JumpToCurrentCoordinate(true);
        }

        private void ErstesBildToolStripMenuItemClick(object sender, EventArgs e)
        {
            Blaettern(DataManager.ScrollSet.Bilder, ShowFirst);
        }

        private void VorigesBildToolStripMenuItemClick(object sender, EventArgs e)
        {
            Blaettern(DataManager.ScrollSet.Bilder, ShowPrev);
        }

        private void NächstesBildToolStripMenuItemClick(object sender, EventArgs e)
        {
            Blaettern(DataManager.ScrollSet.Bilder, ShowNext);
        }

        private void LetztesBildToolStripMenuItemClick(object sender, EventArgs e)
        {
            Blaettern(DataManager.ScrollSet.Bilder, ShowLast);
        }

        private void AusgewaehltesBildToolStripMenuItemClick(object sender, EventArgs e)
        {
            JumpToCurrentImage();
        }

        private void OrteToolStripMenuItemClick(object sender, EventArgs e)
        {
            GeheZuOrtHandler();
        }

        #endregion

        #region Toolbar

        private void _toolbarButtonFirst_Click(object sender, EventArgs e)
        {
            ShowFirst();
        }

        private void _toolbarButtonPrev_Click(object sender, EventArgs e)
        {
            ShowPrev();
        }

        private void _toolbarButtonNext_Click(object sender, EventArgs e)
        {
            ShowNext();
        }

        private void _toolBarButtonLast_Click(object sender, EventArgs e)
        {
            ShowLast();
        }

        private void _toolBartextBoxAktuellerIndex_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter and leaving the box both run the same jump to the typed index.
            if (e.KeyCode == Keys.Enter)
                JumpToManualEnteredItem();
        }

        private void _toolBartextBoxAktuellerIndex_LostFocus(object sender, EventArgs e)
        {
            JumpToManualEnteredItem();
        }

        private void _toolbartextBoxStepDistance_LostFocus(object sender, EventArgs e)
        {
            SetzeSchrittweiteKoordinaten();
        }

        private void _comboZoom_TextChanged(object sender, EventArgs e)
        {
            ZoomAusText(_comboZoom.Text);
        }

        private void _toolBarComboZoom_TextChanged(object sender, EventArgs e)
        {
            ZoomAusText(_toolBarComboZoom.Text);
        }

        /// <summary>
        /// Both zoom combos share this method. Text that is not an integer, such as "12a", leaves
        /// the map zoom unchanged.
        /// </summary>
        private void ZoomAusText(string text)
        {
            int zoom;
            if (int.TryParse(text, out zoom))
                SetzeZoomwertKarte(zoom);
        }

        private void _toolBarTextboxUnschaerfe_LostFocus(object sender, EventArgs e)
        {
            try
            {
                AenderungUnschaerfe();
            }
            catch (FormatException)
            {
                // Text that cannot be read puts the current number of seconds back into the box.
                _toolBarTextboxUnschaerfe.Text = _unschaerfeSekunden.ToString();
            }
        }

        private void _toolbarButtonBrowserForward_Click(object sender, EventArgs e)
        {
            // Forward navigation is tried only when online.
            if (IsOnline)
                _Browser.GoForward();
        }

        #endregion

        #region Bildanzeige

        private void zeigerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _imageViewer.MouseTool = MouseToolType.None;
        }

        private void panToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _imageViewer.MouseTool = MouseToolType.Pan;
        }

        private void magnifierToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _imageViewer.MouseTool = MouseToolType.Magnifier;
        }

        private void areaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _imageViewer.MouseTool = MouseToolType.ZoomArea;
        }

        private void fitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            _imageViewer.AutoZoom = AutoZoomMode.BestFit;
        }

        private void fullImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Best-fit is turned off first so that it does not replace the fixed zoom; zoom 1 then
            // shows the image at full size.
            _imageViewer.AutoZoom = AutoZoomMode.None;
            _imageViewer.Zoom = 1;
        }

        private void rotierenImUZSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RotierenCW();
        }

        private void rotierenGegenUZSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RotierenCCW();
        }

        /// <summary>
        /// The toolbar buttons forward to the menu handlers, so menu and toolbar share one
        /// behaviour.
        /// </summary>
        private void _toolBarButtonPointer_Click(object sender, EventArgs e)
        {
            zeigerToolStripMenuItem_Click(sender, e);
        }

        private void _toolbarButtonPan_Click(object sender, EventArgs e)
        {
            panToolStripMenuItem_Click(sender, e);
        }

        private void _toolbarButtonZoomArea_Click(object sender, EventArgs e)
        {
            areaToolStripMenuItem_Click(sender, e);
        }

        private void _toolbarButtonMagnifier_Click(object sender, EventArgs e)
        {
            magnifierToolStripMenuItem_Click(sender, e);
        }

        private void _toolbarButtonFit_Click(object sender, EventArgs e)
        {
            fitToolStripMenuItem1_Click(sender, e);
        }

        private void _toolbarButtonFullImage_Click(object sender, EventArgs e)
        {
            fullImageToolStripMenuItem_Click(sender, e);
        }

        private void _toolBarButtonRotateCW_Click(object sender, EventArgs e)
        {
            RotierenCW();
        }

        private void _toolBarButtonRotateCCW_Click(object sender, EventArgs e)
        {
            RotierenCCW();
        }

        /// <summary>
        /// A double-click fits a zoomed image back into the viewer.
        /// </summary>
        private void _imageViewer_DoubleClick(object sender, EventArgs e)
        {
            fitToolStripMenuItem1_Click(sender, e);
        }

        #endregion

        #region Tastatur

        private void MainWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                Util.ShowOnlineHelpContext();
        }

        private void _gridCoordinates_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Marking the key as handled stops the grid's own Enter handling, which would move
                // to the next row.
                JumpToCurrentCoordinate(true);
                e.Handled = true;
            }
        }

        private void _gridOrte_KeyDown(object sender, KeyEventArgs e)
        {
            // The keys are checked separately: Delete deletes, F2 renames and Enter goes to the
            // place. Only Enter is marked as handled.
            if (e.KeyCode == Keys.Delete)
                DeleteCurrentOrtRow();
            if (e.KeyCode == Keys.F2)
                AktuellenOrtUmbenennen();
            if (e.KeyCode == Keys.Enter)
            {
                GeheZuAktuellemOrt();
                e.Handled = true;
            }
        }

        #endregion

        #region Hilfe

        private void _mnuHilfeInhalt_Click(object sender, EventArgs e)
        {
            Util.ShowOnlineHelpContext();
        }

        private void _mnuHilfeSuchen_Click(object sender, EventArgs e)
        {
            Util.ShowOnlineHelp();
        }

        private void _mainMenu_HilfeUeber_Click(object sender, EventArgs e)
        {
            // The caption is the menu item's text without its trailing dots.
            MessageBox.Show(ResMgr.GetLabel("programmbeschreibung"), _mnuHilfeUeber.Text.TrimEnd('.'));
        }

        #endregion
    }
}
