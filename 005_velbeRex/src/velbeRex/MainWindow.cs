/*
 * Builds and wires the main window's grids (coordinates, images, places, EXIF and IPTC) and the
 * thumbnail view, and keeps their selections in step with the data manager, the image viewer and
 * the map. Opening an image decodes it, fills the metadata grids and then marks the matching
 * coordinate and image rows, requesting a map only when the image has a coordinate. Selecting a
 * coordinate works the other way: the map and status fields are updated and the image stored for
 * that coordinate is shown, or the image side is cleared. Coordinate positions are 1-based, so
 * position n lives in grid row n - 1. Selection handlers of the image grid and thumbnail view are
 * detached while rows are added, through flag-guarded attach/detach pairs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.IO;
using com.mivenia.resource;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Metadata;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.WinControls;
using System.Xml;
using EXIFLib;
using System.Threading;

namespace velbeRex
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Initialize the grid for the coordinates
        /// </summary>
        private void SetUpKoordinatenGrid()
        {
            // allocate columns
            _gridCoordinates.ColumnCount = 7;
            // set the grid's Color
            DataGridViewCellStyle columnHeaderStyle = _gridCoordinates.ColumnHeadersDefaultCellStyle;
            // The same navy header with white bold text is applied to every grid set up below;
            // ColumnCount must be set first because the Columns indexer only reaches columns that
            // exist.
            columnHeaderStyle.BackColor = Color.Navy;
            columnHeaderStyle.ForeColor = Color.White;
            columnHeaderStyle.Font = new Font(_gridCoordinates.Font, FontStyle.Bold);
            _gridCoordinates.EditMode = DataGridViewEditMode.EditOnEnter;
            // set the names
            _gridCoordinates.Name = "_gridCoordinates";
            _gridCoordinates.Location = new Point(8, 8);
            // automatic height adjustment if needed
            _gridCoordinates.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // set borders
            _gridCoordinates.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            _gridCoordinates.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            _gridCoordinates.GridColor = SystemColors.ActiveBorder;
            // no row header
            _gridCoordinates.RowHeadersVisible = false; 
            // column names
            _gridCoordinates.Columns[0].Name = "Position";
            // Column indices are used positionally elsewhere: hidden column 0 holds the position
            // read by NeuenOrtDefinieren, and column 1 holds the time read by ShowCurrentPosition
            // and tested for visibility by PositionImCoordGridMarkieren.
            _gridCoordinates.Columns[1].Name = "Zeitpunkt";
            _gridCoordinates.Columns[2].Name = "Breitengrad";
            _gridCoordinates.Columns[3].Name = "Längengrad";
            _gridCoordinates.Columns[4].Name = "Ortsname";
            _gridCoordinates.Columns[5].Name = "Individuelle Orte";
            _gridCoordinates.Columns[6].Name = "Bild";

            _gridCoordinates.Columns[0].Visible = false;
            _gridCoordinates.Columns[6].Visible = false;

            // One whole row at a time can be selected, which matches the code below that treats
            // CurrentCell.RowIndex as the single selected entry.
            _gridCoordinates.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _gridCoordinates.MultiSelect = false;
            // set backcolor
            _gridCoordinates.BackgroundColor = Color.Honeydew;
            // no docking
            _gridCoordinates.Dock = DockStyle.None;
            _gridCoordinates.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // register methods
            Attach_GridCoordinatesSelectionChange();
            // The selection handler goes through the guarded attach method so it can later be
            // detached and reattached without double subscription; the double-click handler is
            // added directly and stays attached.
            _gridCoordinates.CellDoubleClick += new DataGridViewCellEventHandler(_gridCoordinates_CellDoubleClick);
        } // SetUpKoordinatenGrid

        /// <summary>
        /// Sets up the image list grid and then the thumbnail view beside it; column 4 holds the
        /// full path that PositionImImageGridMarkieren compares against, and column 0 the position.
        /// </summary>
        private void SetUpImageGrid()
        {
            _gridBilder.ColumnCount = 5;
            // set the grid's colorscheme
            DataGridViewCellStyle columnHeaderStyle = _gridBilder.ColumnHeadersDefaultCellStyle;
            columnHeaderStyle.BackColor = Color.Navy;
            columnHeaderStyle.ForeColor = Color.White;
            columnHeaderStyle.Font = new Font(_gridBilder.Font, FontStyle.Bold);
            // even though user will never enter/edit data in this table, set to this property
            _gridBilder.EditMode = DataGridViewEditMode.EditOnEnter;
            // set the names
            _gridBilder.Name = "_gridBilder";
            _gridBilder.Location = new Point(8, 8);
            // automatic height adjustment if needed
            _gridBilder.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // set borders
            _gridBilder.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            _gridBilder.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            _gridBilder.GridColor = SystemColors.ActiveBorder;
            // no row header
            _gridBilder.RowHeadersVisible = false;
            // column names
            _gridBilder.Columns[0].Name = "Position";
            _gridBilder.Columns[1].Name = "Dateiname";
            _gridBilder.Columns[2].Name = "Zeitpunkt";
            _gridBilder.Columns[3].Name = "Koordinaten vorhanden";
            _gridBilder.Columns[4].Name = "Pfad";
            // Only the file name and time columns are visible; position, coordinate flag and path
            // stay in the row as hidden data.
            _gridBilder.Columns[0].Visible = false; 
            _gridBilder.Columns[3].Visible = false;
            _gridBilder.Columns[4].Visible = false; 

            _gridBilder.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _gridBilder.MultiSelect = false;
            // set backcolor
            _gridBilder.BackgroundColor = Color.Honeydew;
            // no docking
            _gridBilder.Dock = DockStyle.None;
            _gridBilder.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // The selection handler is wired through the guarded attach method because
            // AddFileToImageGrid detaches and reattaches it around every added row.
            Attach_GridBilderSelectionChange();
            _gridBilder.CellDoubleClick += new DataGridViewCellEventHandler(_gridBilder_CellDoubleClick);
            // Thumbview erzeugen
            CreateShadowBackground(_thumbView.ThumbnailSize.Width);
            // Text aktivieren
            _thumbView.DisplayText = ThumbViewAttribute.Caption;
            Attach_ThumbviewSelectedIndexChange();
        } // SetUpImageGrid

        /// <summary>
        /// Subscribes the image grid's current-cell handler once; the flag turns a second call into
        /// a no-op, so the handler never runs twice per change.
        /// </summary>
        private void Attach_GridBilderSelectionChange()
        {
            if (!_GridBilderSelectionChangeAttached)
            {
                _gridBilder.CurrentCellChanged += new EventHandler(_gridBilder_SelectionChanged);
                _GridBilderSelectionChangeAttached = true;
            }
        } // Attach_GridBilderSelectionChange

        private void Detach_GridBilderSelectionChange()
        {
            if (_GridBilderSelectionChangeAttached)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method; the flag keeps a detach without a prior attach from doing
                // anything.
                _gridBilder.CurrentCellChanged -= new EventHandler(_gridBilder_SelectionChanged);
                _GridBilderSelectionChangeAttached = false;
            }
        } // Detach_GridBilderSelectionChange

        /// <summary>
        /// Same guarded subscription as for the image grid, here for the thumbnail view's
        /// selected-index event.
        /// </summary>
        private void Attach_ThumbviewSelectedIndexChange()
        {
            if (!_ThumbViewSelectionChangeAttached)
            {
                _thumbView.SelectedIndexChanged += new EventHandler(_thumbView_SelectedIndexChanged);
                _ThumbViewSelectionChangeAttached = true;
            }
        } // Attach_ThumbviewSelectedIndexChange

        private void Detach_ThumbviewSelectedIndexChange()
        {
            if (_ThumbViewSelectionChangeAttached)
            {
                _thumbView.SelectedIndexChanged -= new EventHandler(_thumbView_SelectedIndexChanged);
                _ThumbViewSelectionChangeAttached = false;
            }
        } // Detach_ThumbviewSelectedIndexChange

        /// <summary>
        /// Guarded subscription for the coordinate grid, used by SetUpKoordinatenGrid.
        /// </summary>
        private void Attach_GridCoordinatesSelectionChange()
        {
            if (!_GridCoordinatesSelectionChangeAttached)
            {
                _gridCoordinates.CurrentCellChanged += new EventHandler(_gridCoordinates_SelectionChanged);
                _GridCoordinatesSelectionChangeAttached = true;
            }
        }

        private void Detach_GridCoordinatesSelectionChange()
        {
            if (_GridCoordinatesSelectionChangeAttached)
            {
                _gridCoordinates.CurrentCellChanged -= new EventHandler(_gridCoordinates_SelectionChanged);
                _GridCoordinatesSelectionChangeAttached = false;
            }
        }

        /// <summary>
        /// Draws a white card with a black outline on a transparent canvas, drops a soft shadow
        /// under it and installs the result as the thumbnail background. For thumbnailSize 100 the
        /// canvas is 110 x 110 and the card 104 x 104, which leaves the right and bottom edge for
        /// the shadow that is offset by 3 pixels.
        /// </summary>
        private void CreateShadowBackground(int thumbnailSize)
        {
            AtalaImage shadow =new AtalaImage(
                                        thumbnailSize + 10, // we add a little for the shadow effect
                                        thumbnailSize + 10,
                                        PixelFormat.Pixel32bppBgra,
                                        Color.FromArgb(0, Color.Fuchsia));
     
            // create a white page
            Atalasoft.Imaging.Drawing.Canvas canvas = new Atalasoft.Imaging.Drawing.Canvas(shadow);
            // The rectangle is 6 pixels smaller than the canvas so the offset shadow falls inside
            // the transparent margin.
            canvas.DrawRectangle(new Rectangle(0,0, shadow.Width - 6, shadow.Height - 6),
                                    new Atalasoft.Imaging.Drawing.AtalaPen(Color.Black), 
                                    new Atalasoft.Imaging.Drawing.SolidFill(Color.White));
     
            // now drop a shadow under it - we specify no vignette and a softness of 2 
            Atalasoft.Imaging.ImageProcessing.Effects.DropShadowCommand command = new Atalasoft.Imaging.ImageProcessing.Effects.DropShadowCommand(
                                                            new Point(3, 3),
                                                            Color.FromArgb(120, 0, 0, 0), // 120 transparency
                                                            2,
                                                            false); // no vignette
            // Apply returns a new image, so the source can be disposed right after.
            AtalaImage finalImage = command.Apply(shadow).Image;
            shadow.Dispose();  // get rid of the original
            // Layout is suspended so the thumbnail settings below take effect together in one
            // relayout.
            _thumbView.SuspendLayout();
            _thumbView.ThumbnailOffset = new Point(2, 2);
            _thumbView.CaptionSpacing = 12;
            _thumbView.Spacing = 14;
            _thumbView.SelectedItemStyle = SelectedItemRenderStyle.Border;
            // The background is converted to a Bitmap before the Atalasoft image is disposed.
            _thumbView.ThumbnailBackground = finalImage.ToBitmap();
            finalImage.Dispose();
            // The thumbnail size is reset to the square size the background was built for.
            _thumbView.ThumbnailSize = new Size(thumbnailSize, thumbnailSize);
            _thumbView.ResumeLayout(true);
        } // CreateShadowBackgrpund

        /// <summary>
        /// Sets up the grid of user-defined places; NeuenOrtDefinieren adds rows as name,
        /// longitude, latitude, radius, matching these four columns.
        /// </summary>
        private void SetUpOrtGrid()
        {
            // allocate columns
            _gridOrte.ColumnCount = 4;
            // set the grid's Color
            DataGridViewCellStyle columnHeaderStyle = _gridOrte.ColumnHeadersDefaultCellStyle;
            columnHeaderStyle.BackColor = Color.Navy;
            columnHeaderStyle.ForeColor = Color.White;
            columnHeaderStyle.Font = new Font(_gridBilder.Font, FontStyle.Bold);
            _gridOrte.EditMode = DataGridViewEditMode.EditOnEnter;
            // set the names
            _gridOrte.Name = "_gridOrte";
            _gridOrte.Location = new Point(8, 8);
            // automatic height adjustment if needed
            _gridOrte.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // set borders
            _gridOrte.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            _gridOrte.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            _gridOrte.GridColor = SystemColors.ActiveBorder;
            // no row header
            _gridOrte.RowHeadersVisible = false;
            // column names
            _gridOrte.Columns[0].Name = "Ortsname";
            _gridOrte.Columns[1].Name = "Längengrad";
            _gridOrte.Columns[2].Name = "Breitengrad";
            _gridOrte.Columns[3].Name = "Umkreis [m]"; 
            
            _gridOrte.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _gridOrte.MultiSelect = false;
            // set backcolor
            _gridOrte.BackgroundColor = Color.Honeydew;
            // no docking
            _gridOrte.Dock = DockStyle.None;
            _gridOrte.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Unlike the other grids, the handlers here are added directly and never detached.
            _gridOrte.CurrentCellChanged += new EventHandler(_gridOrte_SelectionChanged);
            _gridOrte.CellDoubleClick += new DataGridViewCellEventHandler(_gridOrte_CellDoubleClick);
        }

        /// <summary>
        /// Prepares the two read-only metadata grids as name/value pairs with localized headers;
        /// ShowImageInMainwindow clears and refills both for each opened image.
        /// </summary>
        private void SetUpMetadataGrid()
        {
            _gridExif.ColumnCount = 2;
            DataGridViewCellStyle columnHeaderStyle = _gridExif.ColumnHeadersDefaultCellStyle;
            columnHeaderStyle.BackColor = Color.Navy;
            columnHeaderStyle.ForeColor = Color.White;
            columnHeaderStyle.Font = new Font(_gridBilder.Font, FontStyle.Bold);

            _gridExif.Name = "_gridMetadata";
            _gridExif.Location = new Point(8, 8);
            // automatic height adjustment if needed
            _gridExif.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // set borders
            _gridExif.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            _gridExif.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            _gridExif.GridColor = SystemColors.ActiveBorder;
            // no row header
            _gridExif.RowHeadersVisible = false;
            // column names
            _gridExif.Columns[0].Name = ResMgr.GetLabel("exif-feld");
            // The header texts come from the resource labels, so they follow the chosen language.
            _gridExif.Columns[1].Name = ResMgr.GetLabel("wert");

            // set backcolor
            _gridExif.BackgroundColor = Color.Honeydew;
            // no docking
            _gridExif.Dock = DockStyle.None;
            _gridExif.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // The IPTC grid is configured the same way as the EXIF grid.
            _gridIPTC.ColumnCount = 2;
            DataGridViewCellStyle columnHeaderStyleIPTC = _gridIPTC.ColumnHeadersDefaultCellStyle;
            columnHeaderStyleIPTC.BackColor = Color.Navy;
            columnHeaderStyleIPTC.ForeColor = Color.White;
            columnHeaderStyleIPTC.Font = new Font(_gridBilder.Font, FontStyle.Bold);

            _gridIPTC.Name = "_gridMetadata";
            _gridIPTC.Location = new Point(8, 8);
            // automatic height adjustment if needed
            _gridIPTC.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // set borders
            _gridIPTC.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            _gridIPTC.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            _gridIPTC.GridColor = SystemColors.ActiveBorder;
            // no row header
            _gridIPTC.RowHeadersVisible = false;
            // column names
            _gridIPTC.Columns[0].Name = ResMgr.GetLabel("iptc-feld");
            _gridIPTC.Columns[1].Name = ResMgr.GetLabel("wert");

            // set backcolor
            _gridIPTC.BackgroundColor = Color.Honeydew;
            // no docking
            _gridIPTC.Dock = DockStyle.None;
            _gridIPTC.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }
        
        /// <summary>
        /// Moves the current cell to the clicked cell. A click on the column header gives row index
        /// -1, whose lookup throws; the empty catch then leaves the selection unchanged.
        /// </summary>
        private void _gridOrte_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                _gridOrte.CurrentCell = _gridOrte.Rows[e.RowIndex].Cells[e.ColumnIndex];
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Same as the places grid: header clicks throw on the row lookup and are ignored.
        /// </summary>
        private void _gridCoordinates_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                _gridCoordinates.CurrentCell = _gridCoordinates.Rows[e.RowIndex].Cells[e.ColumnIndex];
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Selection goes through GridBilderMarkRow; any exception, such as one from a header click
        /// with row -1, is swallowed.
        /// </summary>
        private void _gridBilder_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                GridBilderMarkRow(e.RowIndex);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Walks every place definition and inserts its centre into the coordinate grid, passing
        /// latitude and longitude strings plus the coordinate itself.
        /// </summary>
        private void KoordinatenOrteAbgleich()
        {
            IEnumerator<Ortsdefinition> eOrtsdefinitionen = _dataManager.Ortsdefinitionen;
            while (eOrtsdefinitionen.MoveNext())
            {
                Ortsdefinition ort = eOrtsdefinitionen.Current;
                InsertGPSPositionIntoGrid(ort.Zentrum.LatitudeAsString, ort.Zentrum.LongitudeAsString, ort.Zentrum);
            }
        }

        /// <summary>
        /// Looks up a place name for a coordinate through the configured GeoNames service. It runs
        /// only when online, the service is still marked available and the window is in application
        /// mode; otherwise it returns false with an empty name. True means a response was read and
        /// parsed, even if it held no name.
        /// </summary>
        public bool GetLocationWebservice(Coordinates.Coordinate center, out string ortsName)
        {
            bool bRet = false;
            ortsName = "";
            if (this.IsOnline && _hasGeoNamesService && this._anwendungsModus == MainWindow.Modus.ApplicationModus)
            {
                // The request URL is the configured service address with lat and lng query
                // parameters taken from the coordinate's string forms.
                HttpWebResponse WebResp = null;
                // URL für Aufrag erstellen 
                Uri uriService = new Uri(Einstellungen.Instanz.GeoNamesService + "?lat=" + center.LatitudeAsString + "&lng=" + center.LongitudeAsString);
                try
                {
                    // Request erstellen und auf Antwort warten
                    HttpWebRequest webReq = WebRequest.Create(uriService) as HttpWebRequest;
                    webReq.UserAgent = "MSIE 6.0";
                    webReq.KeepAlive = false;
                    // The setting is in seconds and the request timeout in milliseconds: a setting
                    // of 5 gives 5000 ms.
                    webReq.Timeout = Einstellungen.Instanz.TimeOutGeoNameService * 1000;
                    WebResp = webReq.GetResponse() as HttpWebResponse;

                    if (webReq.HaveResponse && WebResp != null)
                    {
                        // Antwort auslesen
                        StreamReader responseStreamReader = new StreamReader(WebResp.GetResponseStream());
                        string strResp = responseStreamReader.ReadToEnd();
                        // enthaltenden Ortsnamen 
                        XmlDocument doc = new XmlDocument();
                        // Malformed XML throws here and lands in the general catch, so the result
                        // stays false.
                        doc.Load(new StringReader(strResp));
                        // Only the first geoname element in the response is used. If the response
                        // has none, no place is near and the name stays empty.
                        XmlNode node = doc.SelectSingleNode("//geonames/geoname/name");
                        if (node != null)
                            ortsName = node.InnerText;
                        bRet = true;
                    }
                }
                catch (WebException)
                {
                    // A network failure or timeout tells the user, marks the service unavailable
                    // so later calls skip the request, and re-enables the menu entry for fetching
                    // names.
                    MessageBox.Show(ResMgr.GetLabel("timeoutgeonameservice"));
                    _hasGeoNamesService = false;
                    EnableGeonamesGetMenu(true);
                }
                catch (Exception)
                {
                    // Any other failure also marks the service unavailable, but without a message.
                    _hasGeoNamesService = false;
                    EnableGeonamesGetMenu(true);
                }
                finally
                {
                    if (WebResp != null)
                    {
                        // The response is closed on every path, including failures after it was
                        // received.
                        WebResp.Close();
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Creates the RAW decoder and puts it first in the registered decoder list so it is asked
        /// before the others; ShowImageInMainwindow needs _rawDecoder set, so this must run before
        /// any image is opened.
        /// </summary>
        private void RegisterDecoders()
        {
            _rawDecoder = new RawDecoder();
            RegisteredDecoders.Decoders.Insert(0, _rawDecoder);
        }

        /// <summary>
        /// Changes the menu entry's Enabled state on the UI thread. When called from another thread
        /// it queues itself through the browser control's BeginInvoke, so the change happens later
        /// rather than before returning.
        /// </summary>
        private void EnableGeonamesGetMenu(bool bEnabled)
        {
            if (_Browser.InvokeRequired)
            { 
                _Browser.BeginInvoke(new EnableGeonamesGetMenu_Delegate(EnableGeonamesGetMenu), bEnabled);
            }
            else
            {
                _mnuBearbeitenortsnamenBeziehen.Enabled = bEnabled;
            }
        }

        /// <summary>
        /// Opens the place dialog and adds the new place. With a current coordinate row the dialog
        /// is pre-filled from that coordinate, found by the position in hidden column 0; without
        /// one it opens empty.
        /// </summary>
        private void NeuenOrtDefinieren()
        {
            Coordinates.Coordinate coordinate = null;
            if (_gridCoordinates.CurrentCell != null)
            {
                int idxRow = _gridCoordinates.CurrentCell.RowIndex;
                // The position cell must hold an integer string; Convert.ToInt32 throws on
                // anything else.
                string sPos = _gridCoordinates.Rows[idxRow].Cells[0].Value.ToString();
                int position = Convert.ToInt32(sPos);
                // When the data manager knows no coordinate for this position, no dialog is shown.
                if (_dataManager.GetCoordinate(position, out coordinate))
                {
                    DlgOrtsangaben dlgOrte = null;
                    if (coordinate != null)
                    {
                        dlgOrte = new DlgOrtsangaben(coordinate);
                    }
                    else
                    {
                        dlgOrte = new DlgOrtsangaben();
                    }

                    // Both branches add a new place to the data manager and then to the grid, then
                    // refresh the coordinates and the map; a name that exists already adds nothing.
                    if (dlgOrte.ShowDialog() == DialogResult.OK && _dataManager.AddOrt(new Ortsdefinition(dlgOrte.Ort, dlgOrte.UmkreisAsdouble, dlgOrte.Zentrum)))
                    {
                        string[] zeile = { dlgOrte.Ort, dlgOrte.Laengengrad, dlgOrte.Breitengrad, dlgOrte.Umkreis };
                        _gridOrte.Rows.Add(zeile);
                        // The coordinate grid gets the new place's centre and the current position
                        // is shown again with a switch to the map tab.
                        KoordinatenOrteAbgleich();
                        ShowCurrentPosition(true);
                        this.Dirty = true;
                    }
                }
            }
            else
            {
                DlgOrtsangaben dlgOrte = new DlgOrtsangaben();
                if (dlgOrte.ShowDialog() == DialogResult.OK && _dataManager.AddOrt(new Ortsdefinition(dlgOrte.Ort, dlgOrte.UmkreisAsdouble, dlgOrte.Zentrum)))
                {
                    string[] zeile = { dlgOrte.Ort, dlgOrte.Laengengrad, dlgOrte.Breitengrad, dlgOrte.Umkreis };
                    _gridOrte.Rows.Add(zeile);
                    KoordinatenOrteAbgleich();
                    ShowCurrentPosition(true);
                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Empties both metadata grids; ShowImageInMainwindow calls it before filling them with a
        /// new image's tags.
        /// </summary>
        private void ClearExifView()
        {
            _gridExif.Rows.Clear();
            _gridIPTC.Rows.Clear();
        }

        /// <summary>
        /// Resets the image side: viewer, metadata grids and status text, then calls
        /// EnableBlaetterButtons with true.
        /// </summary>
        private void ClearImage()
        {
            _imageViewer.Image = null;
            ClearExifView();
            _statusBarLabelDatei.Text = "";
            this.EnableBlaetterButtons(true);
        }

        /// <summary>
        /// Decodes and shows the image, applies its EXIF rotation, fills the EXIF and IPTC grids
        /// and tells the data manager which image is current. Returns false after showing an error
        /// message if any step throws; steps done before the failure, such as a new viewer image,
        /// stay in effect.
        /// </summary>
        private bool ShowImageInMainwindow(string path)
        {
            // The path is stored before loading, so it changes even when loading fails.
            bool resultCode = true;
            // Aktuellen Pfad merken
            _aktuellerPfad = path;

            try
            {
                // Bild anzeigen
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The RAW decoder is tried explicitly first; every other format is resolved
                    // through the registered decoders. The stream is closed by the using block
                    // once the image is read.
                    ImageDecoder decoder = _rawDecoder.IsValidFormat(fs) ? _rawDecoder : RegisteredDecoders.GetDecoder(fs);
                    _imageViewer.Image = decoder.Read(fs, null);
                }
                EXIFData exifData = new EXIFData(path);
                {
                    // In application mode the metadata tab is removed when the image has little
                    // EXIF data.
                    if (!exifData.HasManyExifData && Anwendungsmodus == MainWindow.Modus.ApplicationModus)
                    {
                        _tabControl.TabPages.Remove(_tabMetadata);
                    }
                    // A left rotation tag rotates counter-clockwise and a right one clockwise;
                    // images without a rotation tag are shown as read.
                    if (exifData.Drehung != EXIFData.RotateDirection.Keine)
                    {
                        if (exifData.Drehung == EXIFData.RotateDirection.Links)
                        {
                            this.RotierenCCW();
                        }
                        if (exifData.Drehung == EXIFData.RotateDirection.Rechts)
                        {
                            this.RotierenCW();
                        }
                    }

                    // The grids are cleared only after decoding and rotation succeeded.
                    this.ClearExifView();

                    // Exif auslesen
                    ExifParser exif = new ExifParser();
                    {
                        ExifCollection exifList = exif.ParseFromImage(path);
                        if (exifList != null && exifList.Count > 0)
                        {
                            ExifTagExtendedCollection exifExtList = new ExifTagExtendedCollection(exifList);

                            foreach (ExifTagExtended ele in exifExtList)
                            {
                                // Tags whose text is empty or starts with "Unknown" are left out.
                                if ((ele.ToString().Trim().Length > 0) && !ele.ToString().StartsWith("Unknown"))
                                {
                                    // The first column keeps only the text before the first colon
                                    // of the tag's string form, for example "Model" from "Model:
                                    // X", and the second holds the tag's value text.
                                    string[] s = { ele.ToString().Split(':')[0], ele.DataString };
                                    _gridExif.Rows.Add(s);
                                }
                            }
                        }
                        // Iptc auslesen
                        IptcParser iptc = new IptcParser();
                        {
                            IptcCollection iptcList = iptc.ParseFromImage(path);
                            if (iptcList != null && iptcList.Count > 0)
                            {
                                foreach (IptcTag ele in iptcList)
                                {
                                    if (ele.ToString().Trim().Length > 0)
                                    {
                                        // IPTC tags are listed by numeric ID, for example "ID:5",
                                        // with their data as value.
                                        string[] s = { "ID:" + ele.ID.ToString(), ele.Data };
                                        _gridIPTC.Rows.Add(s);
                                    }
                                }
                            }
                            // Status text and the data manager are updated only after both
                            // metadata parses finished without an exception.
                            _statusBarLabelDatei.Visible = true;
                            _statusBarLabelDatei.Text = Path.GetFileName(path);
                            _dataManager.SetImage(path);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(ResMgr.GetLabel("fehlermeldung bildlesen") + ": " + e.Message);
                resultCode = false;
            }

            return resultCode;
        }

        /// <summary>
        /// Opens an image and brings every view to it. With bNew any active filter is switched off
        /// first, and once coordinates and images both exist the coordinates are linked
        /// asynchronously and the map is reloaded.
        /// </summary>
        private void OpenImageFile(string pathImage, bool bNew)
        {
            AktuellerReiter = MainWindow.Tabpages.Bild;
            if (bNew)
            {
                this.Filterausschalten();
            }
            // When the image can't be shown, no selection, map or button state is changed.
            if(!ShowImageInMainwindow(pathImage)) 
                return;
            
            // A map is requested only when the image has a coordinate.
            if (PositionImCoordinateGridMarkieren(pathImage))
            {
                GetGoogleMapAsynch();
            }
            PositionImImageGridMarkieren(pathImage);             
            ReloadNeeded = true;
            // The navigation buttons are updated after the image grid selection has moved to the
            // opened image.
            this.BlaetterButtonsAktivieren();
            if (bNew && _dataManager.CountCoordinates > 0 && _dataManager.CountImages > 0)
            {
                this.KoordinatenVerknuepfenAsynch(true);
                ReloadMap();
            }
        }

        /// <summary>
        /// Stores the coordinate strings and caption for the map and shows the place names for that
        /// coordinate.
        /// </summary>
        private void GeoPositionInStatusbarAnzeigen(string latitude, string longitude, string message)
        {
            _latitudeForMap = latitude;
            _longitudeForMap = longitude;
            // Spaces in the caption become hyphens, so "a b c" is stored as "a-b-c".
            _textForMap = message.Replace(' ', '-');
            // The strings are parsed back to numbers to look the coordinate up in the data
            // manager.
            OrteZuKoordinateAnzeigen(new Coordinates.Coordinate(Util.String2Double(latitude), Util.String2Double(longitude)));
        }

        /// <summary>
        /// Selects the coordinate's grid row if the data manager knows its position, then shows
        /// either its place names or, when it has none, its raw latitude and longitude.
        /// </summary>
        private void OrteZuKoordinateAnzeigen(Coordinates.Coordinate cord)
        {
            int position = 0;

            if (_dataManager.GetCoordinatePosition(cord, out position))
            {
                PositionImCoordGridMarkieren(position);
            }
            
            string geoNameOrt = _dataManager.GeoName2Coordinate(cord);
            string indiOrt = _dataManager.IndividualLocations2Coordinate(cord);
            
            string ortsName;
            // Both names are joined with a comma, so GeoNames "X" and individual place "Y" show
            // "X,Y"; with only one, that one is shown.
            if (geoNameOrt.Length > 0 && indiOrt.Length > 0)
            {
                ortsName = geoNameOrt + "," + indiOrt;
            }
            else if (geoNameOrt.Length > 0)
            {
                ortsName = geoNameOrt;
            }
            else
            {
                ortsName = indiOrt;
            }

            // The display shows either a name or the numbers, never both: with a name the
            // coordinate fields are cleared, and without one the name field is.
            if (ortsName.Length > 0)
            {
                LaengengradAnzeige = "";
                BreitengradAnzeige = "";
                OrtsAnzeige = ortsName;
            }
            else
            {
                LaengengradAnzeige = cord.LongitudeAsString;
                BreitengradAnzeige = cord.LatitudeAsString;
                OrtsAnzeige = "";                
            }
        }

        /// <summary>
        /// Renames the place in the given places grid row. The dialog constructor takes latitude
        /// before longitude, while the grid stores longitude in column 1 and latitude in column 2.
        /// </summary>
        private void OrtUmbenennen(int idxZeile)
        {
            string ortsname = _gridOrte.Rows[idxZeile].Cells[0].Value.ToString();
            string laengengrad = _gridOrte.Rows[idxZeile].Cells[1].Value.ToString();
            string breitengrad = _gridOrte.Rows[idxZeile].Cells[2].Value.ToString();
            string umkreis = _gridOrte.Rows[idxZeile].Cells[3].Value.ToString();
            DlgOrtsangaben dlgOrte = new DlgOrtsangaben(ortsname, breitengrad, laengengrad, umkreis);
            dlgOrte.Modus = DlgOrtsangaben.EingabeModus.Namensaenderung;
            if (dlgOrte.ShowDialog() == DialogResult.OK)
            {
                // The grid and the dirty flag change only when the data manager accepts the
                // rename; otherwise a message is shown and the row keeps its old name.
                if (!_dataManager.RenameOrt(ortsname, dlgOrte.Ort))
                {
                    MessageBox.Show(ResMgr.GetLabel("ort konnte nicht umbenannt werden"));
                }
                else
                {
                    _gridOrte.Rows[idxZeile].Cells[0].Value = dlgOrte.Ort;
                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Stores the image, shows its time and, when a coordinate belongs to the image path,
        /// prepares the map fields and selects the coordinate; without one the coordinate selection
        /// is cleared.
        /// </summary>
        private bool PositionImCoordinateGridMarkieren(string filenameImage)
        {
            StoreImage(filenameImage);

            string imageDate;
            _dataManager.GetImageDate(filenameImage, out imageDate);
            
            UhrzeitAnzeige = imageDate;

            Coordinates.Coordinate cord;
            if (_dataManager.GetCoord2Path(filenameImage, out cord))
            {
                _latitudeForMap = cord.LatitudeAsString;
                _longitudeForMap = cord.LongitudeAsString;
                // As in GeoPositionInStatusbarAnzeigen, spaces in the caption become hyphens.
                _textForMap = imageDate.Replace(' ', '-');
                OrteZuKoordinateAnzeigen(cord);
            }
            else
            {
                PositionImCoordGridMarkieren(-1);
            }
            // The result is whether the out coordinate is set, which OpenImageFile uses to decide
            // on a map request.
            return cord != null;
        }

        /// <summary>
        /// Finds the image grid row whose hidden path column equals the path exactly and marks it
        /// together with its thumbnail; an empty path clears both the coordinate and the image
        /// selection.
        /// </summary>
        private void PositionImImageGridMarkieren(string path)
        {
            if (path.Length > 0)
            {
                // Ausgewähltes Bild im Grid suchen und Markierung setzen
                string tmpPath = "";
                foreach (DataGridViewRow row in _gridBilder.Rows)
                {
                    // The comparison is case-sensitive and ordinal, and only the first matching
                    // row is marked.
                    tmpPath = row.Cells[4].Value.ToString();
                    if (tmpPath.Equals(path))
                    {
                        GridBilderMarkRow(row.Index);
                        // The thumbnail index is read back from the grid's current cell after
                        // marking the row.
                        MarkThumbnail(_gridBilder.CurrentCell.RowIndex, true);
                        break;
                    }
                }
            }
            else
            {
                PositionImCoordGridMarkieren(-1);
                _gridBilder.CurrentCell = null;
            }
        }

        /// <summary>
        /// Moves the coordinate grid's selection to a 1-based position, or clears it for a negative
        /// index. Nothing happens while _bKoordinatenGridPositionAendernErlaubt is false.
        /// </summary>
        private void PositionImCoordGridMarkieren(int index)
        {
            if (_bKoordinatenGridPositionAendernErlaubt)
            {
                if (index < 0)
                {
                    // Clearing also empties the map coordinates and place name, disables the menu
                    // entry for the selected coordinate and reloads the map.
                    _longitudeForMap = _latitudeForMap = "";
                    OrtsAnzeige = "";
                    _gridCoordinates.CurrentCell = null;
                    _mnuNavigationKoordinatenAusgewaehlte.Enabled = false;
                    ReloadMap();
                }
                else
                {
                    // Position 5 is row 4. A cell's Visible is true only when both its row and its
                    // column are visible, so a hidden row is not selected.
                    if (_gridCoordinates.Rows[index - 1].Cells[1].Visible)
                    {
                        GridCoordinatesMarkRow(index - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the data manager's active coordinate: time, status bar and a map request, then the
        /// image stored for it. When no image belongs to the coordinate the image side is cleared
        /// and the coordinate stays selected. Does nothing without an active coordinate.
        /// </summary>
        private void ShowCurrentPosition(bool bReiterwechsel)
        {
            Coordinates.Coordinate cord = _dataManager.ActiveCoordinate;
            if (cord != null)
            {
                string lat = cord.LatitudeAsString;
                string lon = cord.LongitudeAsString;
                
                // The active index is 1-based, hence the minus one for the grid row; column 1
                // holds the time.
                UhrzeitAnzeige = _gridCoordinates.Rows[_dataManager.ActiveIndexCoordinates - 1].Cells[1].Value.ToString();
                // The caption is "[P:n]" with n written in invariant culture.
                GeoPositionInStatusbarAnzeigen(lat, lon, "[P:" + _dataManager.ActiveIndexCoordinates.ToString(System.Globalization.CultureInfo.InvariantCulture).Trim() + "]");
                GetGoogleMapAsynch();

                if (bReiterwechsel)
                {
                    AktuellerReiter = MainWindow.Tabpages.Karte;
                }

                string fileName;
                // The lookup takes longitude first, then latitude.
                if (_dataManager.GetPath2Coordinate(lon, lat, out fileName))
                {
                    if (ShowImageInMainwindow(fileName))
                    {
                        PositionImImageGridMarkieren(fileName);
                    }
                }
                else
                {
                    // we stay selected at the coordinate in the tabpage coordinate 
                    _dataManager.ResetImagePosition();
                    // The data manager's image position is reset before the viewer and image
                    // selection are cleared.
                    ClearImage();
                    _gridBilder.CurrentCell = null;
                }
            }
        }


        /// <summary>
        /// Makes the given position active and shows it, but only when the data manager accepts the
        /// position.
        /// </summary>
        private void ShowMap2Position(int nPosition, bool bReiterwechsel)
        {
            if(_dataManager.GetCoordinate(nPosition))
            {
                ShowCurrentPosition(bReiterwechsel);
            }
        }

        /// <summary>
        /// Clears the image grid and thumbnails; when a place or date filter is checked, the filter
        /// is removed and the rows returned by EntferneFilter are added back, then both menu
        /// entries are unchecked and get their default texts. Afterwards the image tab is shown and
        /// the first image selected.
        /// </summary>
        private void ShowAllImages()
        {
            _gridBilder.Rows.Clear();
            _thumbView.Items.Clear();
            if (_mnuAnsichtbilderZuOrt.Checked || _mnuAnsichtbilderZuDatum.Checked)
            {
                IEnumerator<ImagePosition> ie = _dataManager.EntferneFilter();
                while (ie.MoveNext())
                {
                    AddFileToImageGrid(ie.Current.Path, ie.Current.Position, ie.Current.DateString);
                }
                _mnuAnsichtbilderZuOrt.Checked = false;
                _mnuAnsichtbilderZuOrt.Text = ResMgr.GetLabel("bilder zu ort...");
                _mnuAnsichtbilderZuDatum.Checked = false;
                _mnuAnsichtbilderZuDatum.Text = ResMgr.GetLabel("bilder zu datum...");
            }
            AktuellerReiter = MainWindow.Tabpages.Bild;
            ShowFirst();
        }

        /// <summary>
        /// Adds one image row and its thumbnail. The selection handlers are detached during the add
        /// so the new row doesn't trigger image selection logic, and reattached afterwards.
        /// </summary>
        private void AddFileToImageGrid(string pfad, int position, string date)
        {
            Detach_GridBilderSelectionChange();
            Detach_ThumbviewSelectedIndexChange();

            FileInfo fi = new FileInfo(pfad);
            // The five values line up with the grid's columns in order; the coordinate flag starts
            // as "nein".
            _rowImage = new RowImage(position.ToString(), fi.Name, date, "nein", pfad);
            _gridBilder.Rows.Add(_rowImage.Row);

            // Thumbview erstellen
            AddThumbThreadSafe(pfad, (position + 1).ToString());
            Attach_GridBilderSelectionChange();
            Attach_ThumbviewSelectedIndexChange();
        }

        /// <summary>
        /// Adds a thumbnail on the UI thread. Called from another thread it queues itself with
        /// BeginInvoke, so the add happens later, after AddFileToImageGrid has already reattached
        /// the handlers.
        /// </summary>
        private void AddThumbThreadSafe(string pfad, string caption)
        {
            if (_thumbView.InvokeRequired)
            {
                // We can't call DisplayImages from this thread, so create a new delegate for updating the list and invoke it on the GUI thread
                _thumbView.BeginInvoke(new AddThumbThreadSafe_Delegate(AddThumbThreadSafe), pfad, caption);
            }
            else
            {
                _thumbView.Items.Add(pfad, 0, caption);
            }
        }
    }
}
