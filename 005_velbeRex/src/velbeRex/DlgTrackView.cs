/*
 * Draws a recorded track either as a bitmap in a zoomable viewer or as a generated Google Maps
 * page opened in Internet Explorer. For the bitmap, showing the form raises Load, which starts a
 * BackgroundWorker; its DoWork marshals ShowTrack onto the UI thread with Invoke. ShowTrack fills
 * the length, coordinate and image counters and the canvas, and ShowTrackAsynchReady then writes
 * those counters to the status bar and re-enables the toolbar. Both renderers thin the track the
 * same way: a point is used only when it is farther than DataManager.Distance from the last point
 * used. The toolbar handlers and the mouse wheel only change the viewer's zoom mode and mouse
 * tool.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

using System.Windows.Forms;

using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Drawing;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Shared;

using com.mivenia.resource;
using System.ComponentModel;
using Coordinates;


namespace velbeRex
{
    public partial class DlgTrackView : Form
    {
        private DataManager _dataManager;

        private string _track;
        /// <summary>
        /// Summed distance along the full, unthinned track; ShowTrackAsynchReady shows it as metres
        /// or kilometres.
        /// </summary>
        private double _wegLaenge = 0;
        private int _anzahlKoordinaten = 0;
        /// <summary>
        /// Counts the points for which MarkPoint finds an image path; it is only incremented while
        /// drawing.
        /// </summary>
        private int _anzahlBilder = 0;

        private bool _bIsOnline;
        private bool _bKartentypWaehlbar;
        private bool _bSuchfunktion;
        private bool _bPositionenMarkieren;

        private IResourceManager resMgr { get { return Einstellungen.Instanz.ResourceManager; } }
        private BackgroundWorker _threadShowTrack = new BackgroundWorker();

        /// <summary>
        /// Place names already written on the canvas, so each name is labelled only once even when
        /// several points map to it.
        /// </summary>
        private Dictionary<string, bool> _mapLabelShown = new Dictionary<string, bool>(); 

        /// <summary>
        /// The four flags decide whether the web map is used and which of its optional parts are
        /// written; the bitmap view ignores all but the first.
        /// </summary>
        public DlgTrackView(DataManager dataManager, string track, bool bIsOnline, bool bKartentypWaehlbar,
                                bool bSuchfunktion, bool bPositionenMarkieren)
        {
            this.InitializeComponent();

            getResources();

            _dataManager = dataManager;
            
            _track = track;

            _bIsOnline = bIsOnline;
            _bKartentypWaehlbar = bKartentypWaehlbar;
            _bSuchfunktion = bSuchfunktion;
            _bPositionenMarkieren = bPositionenMarkieren;
            
            _sbDatei.Text = track;

            // Only the first ten characters of the track date are shown; a null or shorter string
            // leaves the designer's single-space text.
            string datum = _dataManager.GetTrackDate(_track);
            if (datum != null && datum.Length >= 10)
            {
                _sbDatum.Text = datum.Substring(0, 10);
            }

            // Drawing is not started here; it starts in Form_Load, so it only runs when the form
            // is actually shown.
            _threadShowTrack.DoWork += new DoWorkEventHandler(_threadShowTrack_Implementation);
            _threadShowTrack.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_threadShowTrack_RunWorkerCompleted);
            _imageViewer.MouseWheel += new MouseEventHandler(_imageViewer_MouseWheel);
            // The designer sets KeyPreview, so Escape and F1 reach this handler even when the
            // viewer has focus.
            KeyDown += new KeyEventHandler(DlgTrackView_KeyDown);
            Load += new EventHandler(Form_Load);
        }

        /// <summary>
        /// Online mode writes and opens the web map and never shows this form, so the bitmap is
        /// never drawn in that mode.
        /// </summary>
        public void Anzeigen()
        {
            if (_bIsOnline)
            {
                ShowWebTrack();
            }
            else
            {
                Show();
            }
        }

        private void DlgTrackView_KeyDown(object sender,KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            if (e.KeyCode == Keys.F1)
            {
                Util.ShowOnlineHelp();
            }

        }

        private void _imageViewer_MouseWheel(object sender, MouseEventArgs e)
        {
            // AutoZoom is switched off first; otherwise BestFit would keep overriding the manual
            // zoom.
            _imageViewer.AutoZoom = AutoZoomMode.None;
            _imageViewer.MouseTool = MouseToolType.Pan;
           
            // Turning the wheel toward the user (negative Delta) zooms in by 10 percent, e.g. 1.0
            // to 1.1; the other direction scales by 0.9, e.g. 1.0 to 0.9.
            if (e.Delta < 0)
            {
                _imageViewer.Zoom *= 1.1;
            }
            else
            {
                _imageViewer.Zoom *= 0.9;
            }
        }

        //. der Thread zum Anzeigen der Track-Daten ist fertig mit seiner Arbeit
        void _threadShowTrack_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ShowTrackAsynchReady();
        }

        private void ShowTrackAsynchReady()
        {
            // RunWorkerCompleted may arrive off the UI thread, so the call is re-dispatched to the
            // toolbar's thread before touching controls.
            if (_toolBar.InvokeRequired)
            {
                _toolBar.Invoke(new MethodInvoker(ShowTrackAsynchReady));
                return;
            }
            // _wegLaenge is treated as metres and truncated: 2750 gives "2 km", while exactly 1000
            // stays "1000 m".
            if (_wegLaenge > 1000)
            {
                int wegInKm = (int)(_wegLaenge / 1000.0);
                _sbKilometer.Text = wegInKm.ToString() + " km";
            }
            else
            {
                int wegInMeter = (int)_wegLaenge;
                _sbKilometer.Text = wegInMeter.ToString() + " m";
            }
            _sbAnzahl.Text = _anzahlKoordinaten.ToString() + " " + resMgr.GetLabel("koordinaten");
            _sbAnzahlBilder.Text = _anzahlBilder.ToString() + " " + resMgr.GetLabel("bilder");

            _tbbPan.Enabled = true;
            _tbbZoom.Enabled = true;
            _tbbFitImage.Enabled = true;
        }

        //. asynchrone Anzeige der Trackdaten 
        private void ShowTrackAsynch()
        {
            // Called from DoWork on the worker thread, so this branch normally runs; Invoke blocks
            // until ShowTrack finishes on the UI thread, so the worker completes only after
            // drawing is done.
            if (_toolBar.InvokeRequired)
            {
                _toolBar.Invoke(new MethodInvoker(ShowTrackAsynch));
                return;
            }
            // The view buttons are disabled while drawing and re-enabled in ShowTrackAsynchReady.
            _tbbPan.Enabled = false;
            _tbbZoom.Enabled= false;
            _tbbFitImage.Enabled = false;
            ShowTrack(_track);
        }

        void getResources()
        {
            Text = resMgr.GetLabel("trackanzeige");
            _tbbFitImage.ToolTipText = resMgr.GetLabel("bild einpassen");
            _tbbOriginalgroesse.ToolTipText = resMgr.GetLabel("originalgroesse");
            _tbbMagnifier.ToolTipText = resMgr.GetLabel("lupe");
            _tbbPan.ToolTipText = resMgr.GetLabel("verschieben");
            _tbbZoom.ToolTipText = resMgr.GetLabel("bereich zoomen");
            _tbbPointer.ToolTipText = resMgr.GetLabel("zeiger");
        }

        //. Wrapper, damit der Aufruf klassisch erfolgen kann. Alternativ könnte man auch direkt eine Prozedur-Instanz im Event-Argument übergeben
        //. also: e.DoWord = <proc>
        private void _threadShowTrack_Implementation(object sender, DoWorkEventArgs e)
        {
            ShowTrackAsynch();
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Load is raised once per form instance, so the counters filled by ShowTrack are not
            // reset between runs.
            _threadShowTrack.RunWorkerAsync();
        }

        private void ShowTrack(string track)
        {
            // An empty track leaves the viewer empty and all counters at zero.
            List<Coordinate> coords = _dataManager.GetTrack(track);
            if (coords.Count > 0)
            {
                // Coordinate's projection settings are static and shared by all instances; Zoom is
                // reset to 1 so the first bounding box is measured unscaled.
                Coordinate.Elipsoid = 1;
                Coordinate.Zoom = 1;
                
                Coordinate cord0 = coords[0];
                Point p0 = new Point(cord0.X, cord0.Y);

                int xMin = cord0.X;
                int xMax = cord0.X;
                int yMin = cord0.Y;
                int yMax = cord0.Y;

                _anzahlKoordinaten = coords.Count;
                Coordinate c = cord0;
                // The previous point starts as the first point, so the first step adds its
                // distance to itself; for points A, B, C the sum is A-A plus A-B plus B-C.
                foreach (Coordinate cord in coords)
                {
                    _wegLaenge += c.Distance(cord);
                    c = cord;
                    if (c.X < xMin)
                    {
                        xMin = c.X;
                    }
                    if (c.Y < yMin)
                    {
                        yMin = c.Y;
                    }
                    if (c.X > xMax)
                    {
                        xMax = c.X;
                    }
                    if (c.Y > yMax)
                    {
                        yMax = c.Y;
                    }
                }

                // The image is three units wide per unit of X span and two high per unit of Y
                // span.
                int width = 3 * (xMax - xMin);
                int height = 2 * (yMax - yMin);

                // Picks the scale that fits the larger side into about 1000 pixels: spans of 500
                // and 200 give 1500 by 400, so zoom is min(0.667, 2.5) = 0.667. A zero span
                // divides to infinity and the other side decides.
                double zoom = Math.Min(1000.0 / width, 1000.0 / height);
                Coordinate.Zoom = zoom;

                // The static Zoom just changed, so every coordinate is flagged before its X and Y
                // are read again.
                foreach (Coordinate cord in coords)
                {
                    cord.ZoomChanged = true;
                }

                cord0 = coords[0];
                p0 = new Point(cord0.X, cord0.Y);

                xMin = cord0.X;
                xMax = cord0.X;
                yMin = cord0.Y;
                yMax = cord0.Y;

                // The bounds are recomputed over the thinned points only, in the new scale; a
                // point counts only if it is farther than Distance from the last kept point,
                // starting from the first coordinate.
                foreach (Coordinate cord in coords)
                {
                    if (cord0.Distance(cord) > _dataManager.Distance)
                    {
                        c = cord;
                        if (c.X < xMin)
                        {
                            xMin = c.X;
                        }
                        if (c.Y < yMin)
                        {
                            yMin = c.Y;
                        }
                        if (c.X > xMax)
                        {
                            xMax = c.X;
                        }
                        if (c.Y > yMax)
                        {
                            yMax = c.Y;
                        }
                        cord0 = c;
                    }
                }

                
                width = 3 * (xMax - xMin);
                height = 2 * (yMax - yMin);

                // A track whose thinned points share an X or a Y value has a zero side, and
                // nothing is drawn.
                if (height > 0 && width > 0)
                {
                    AtalaImage image = new AtalaImage(width, height, PixelFormat.Pixel24bppBgr, Color.White);
                    _imageViewer.Image = image;
                    Canvas canvas = new Canvas(_imageViewer.Image);
                    canvas.SmoothingLevel = 10;

                    cord0 = coords[0];
                    // Centres the projection on the first point for this image size before any X
                    // or Y is read for drawing.
                    Coordinate.SetCenter(cord0, width, height);
                    p0 = new Point(cord0.X, cord0.Y);

                    AtalaPen pen1 = new AtalaPen(Color.Black, 1);
                    AtalaPen pen2 = new AtalaPen(Color.Green, 3);

                    // Each kept point draws a line from the previous kept point and marks that
                    // previous point; the last kept point is marked after the loop, so every kept
                    // point, including the first, is marked once.
                    foreach (Coordinate cord in coords)
                    {
                        if (cord0.Distance(cord) > _dataManager.Distance)
                        {
                            c = cord;
                            Point p = new Point(c.X, c.Y);
                            MarkPoint(cord0, canvas, p0);
                            canvas.DrawLine(p0, p, pen1);
                            canvas.DrawEllipse(new Rectangle(p0, new Size(2, 2)), pen2);
                            p0 = p;
                            cord0 = c;
                        }
                    }
                    MarkPoint(cord0, canvas, p0);
                    canvas.DrawEllipse(new Rectangle(p0, new Size(2, 2)), pen2);
                    // Refresh is needed because the canvas draws straight into the viewer's image.
                    _imageViewer.Refresh();
                }
            }
        }

        /// <summary>
        /// Adds up to two annotations at a point: a red 8-pixel circle centred on it plus a
        /// one-time place label when DataManager knows a place there, and a blue 12-pixel square
        /// with the image's file name when an image path exists.
        /// </summary>
        private void MarkPoint(Coordinate cord, Canvas myCanvas, Point pt)
        {
            string ort = null;
            if (_dataManager.OrteZuKoordinate(cord, out ort))
            {
                AtalaPen pen = new AtalaPen(Color.Red, 1);
                // Offsetting by half the 8-pixel size centres the circle on the point.
                Point p2 = new Point(pt.X - 4, pt.Y - 4);
                myCanvas.DrawEllipse(new Rectangle(p2, new Size(8,8)), pen);
                if (!_mapLabelShown.ContainsKey(ort))
                {
                    using (Font font = new Font(FontFamily.GenericSansSerif, 10))
                        myCanvas.DrawText(ort, pt, font, new SolidFill(Color.Black));
                    _mapLabelShown[ort] = true;
                }
            }

            string path = null;
            if (_dataManager.GetPath2Coordinate(cord.LongitudeAsString, cord.LatitudeAsString, out path))
            {
                // This is the only place where the image count shown in the status bar grows.
                _anzahlBilder++;
                AtalaPen pen = new AtalaPen(Color.Blue, 2 );
                // Offset by 6 so the 12-pixel square is centred on the point.
                Point p1 = new Point(pt.X - 6, pt.Y - 6);
                string fileName = Path.GetFileName(path);
                using (Font font = new Font(FontFamily.GenericSansSerif, 8))
                    myCanvas.DrawText(fileName, pt, font, new SolidFill(Color.Blue));
                myCanvas.DrawRectangle(new Rectangle(p1, new Size(12,12)), pen);
            }
        }

        private void _tbbZoom_Click(object sender, EventArgs e)
        {
            // AutoZoom must be off, or BestFit would undo the area zoom after each drag.
            _imageViewer.AutoZoom = AutoZoomMode.None;
            _imageViewer.MouseTool = MouseToolType.ZoomArea;
        }

        private void _tbbFitImage_Click(object sender, EventArgs e)
        {
            _imageViewer.AutoZoom = AutoZoomMode.BestFit;
            // Clears the mouse tool so dragging no longer pans or zooms while BestFit keeps the
            // whole image in view.
            _imageViewer.MouseTool = MouseToolType.None;
        }

        private void _tbbPan_Click(object sender, EventArgs e)
        {
            _imageViewer.MouseTool = MouseToolType.Pan;
        }

        private void _tbbMagnifier_Click(object sender, EventArgs e)
        {
            _imageViewer.MouseTool = MouseToolType.Magnifier;
        }

        /// <summary>
        /// Shows the image at 100 percent; AutoZoom is switched off first so BestFit does not
        /// override it.
        /// </summary>
        private void _tbbOriginalgroesse_Click(object sender, EventArgs e)
        {
            _imageViewer.AutoZoom = AutoZoomMode.None;
            _imageViewer.Zoom = 1;
            
        }

        /// <summary>
        /// Writes a standalone Google Maps API page next to the executing assembly and opens it in
        /// Internet Explorer; an existing map.html there is overwritten.
        /// </summary>
        private void ShowWebTrack()
        {
            List<Coordinate> coords = _dataManager.GetTrack(_track);
            if (coords.Count > 0)
            {
                Coordinate cord0 = coords[0];
                
                string mapPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                mapPath = Path.Combine(mapPath, "map.html");
                using (StreamWriter sw = new StreamWriter(mapPath))
                {
                    
                    sw.WriteLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">");
                    sw.WriteLine("<html xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:v=\"urn:schemas-microsoft-com:vml\">");
                    sw.WriteLine("<head><meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\"/>");
                    // The search stylesheets and scripts are included only when the search control
                    // is enabled, since the page uses them only then.
                    if (_bSuchfunktion)
                    {
                        sw.WriteLine(" <style type=\"text/css\">");
                        sw.WriteLine("   @import url(\"http://www.google.com/uds/css/gsearch.css\");");
                        sw.WriteLine("   @import url(\"http://www.google.com/uds/solutions/localsearch/gmlocalsearch.css\");");
                        sw.WriteLine("   }");
                        sw.WriteLine(" </style>");
                    }
                    sw.WriteLine("<script src=\"http://maps.google.com/maps?file=api&amp;v=2&amp; type=\"text/javascript\"></script>");
                    if (_bSuchfunktion)
                    {
                        sw.WriteLine("<script src=\"http://www.google.com/uds/solutions/localsearch/gmlocalsearch.js\" type=\"text/javascript\"></script>");
                        sw.WriteLine("<script src=\"http://www.google.com/uds/api?file=uds.js&amp;v=1.0\" type=\"text/javascript\"></script>");
                    }
                    sw.WriteLine("<script type=\"text/javascript\">");
                    sw.WriteLine("function initialize(){if(GBrowserIsCompatible()){");
                    sw.WriteLine("var map=new GMap2(document.getElementById(\"map\"));");
                    // The map is centred on the first coordinate at the zoom level given by
                    // DataManager.ZoomFactorMap.
                    sw.WriteLine("map.setCenter(new GLatLng(" + cord0.LatitudeAsString + "," + cord0.LongitudeAsString + "), " + _dataManager.ZoomFactorMap + ");");
                    sw.WriteLine("var polyline = new GPolyline([");

                    // Marker statements are collected here and written after the polyline's array
                    // literal is closed, because they cannot appear inside it.
                    List<string> markierungen = new List<string>();
                    bool first = true;
                    foreach (Coordinate cord in coords)
                    {
                        if (cord0.Distance(cord) > _dataManager.Distance)
                        {
                            Coordinate c = cord;
                            // A comma is written before every point except the first, keeping the
                            // JavaScript array valid.
                            if (!first)
                            {
                                sw.Write(",");
                            }
                            else
                            {
                                first = false;
                            }
                            sw.WriteLine("new GLatLng(" + c.LatitudeAsString + "," + c.LongitudeAsString + ")");
                            // Markers are collected for every thinned point that has an image, but
                            // written only when _bPositionenMarkieren is set.
                            if (_dataManager.HasPath2Coordinate(cord.LongitudeAsString, cord.LatitudeAsString))
                            {
                                markierungen.Add("map.addOverlay(new GMarker(new GLatLng(" + cord.LatitudeAsString + "," + cord.LongitudeAsString + ")));");
                            }
                            cord0 = c;
                        }
                    }
                    // Closes the point array and adds the line in red with weight 8.
                    sw.WriteLine("],\"#ff0000\",8);map.addOverlay(polyline);");
                    if (_bPositionenMarkieren)
                    {
                        foreach (string markierung in markierungen)
                        {
                            sw.WriteLine(markierung);
                        }
                    }
                    if (_bKartentypWaehlbar)
                    {
                        sw.WriteLine("map.addControl(new GMapTypeControl());");
                    }
                    if (_bSuchfunktion)
                    {
                        sw.WriteLine("map.addControl(new google.maps.LocalSearch(), new GControlPosition(G_ANCHOR_BOTTOM_RIGHT, new GSize(10, 20)));");
                    }
                    sw.WriteLine("map.addControl(new GSmallMapControl());");
                    sw.WriteLine("}}");
                    if (_bSuchfunktion)
                    {
                        // With search enabled, initialize is also registered as the search
                        // loader's callback, in addition to the body's onload.
                        sw.WriteLine("GSearch.setOnLoadCallback(initialize);");
                    }
                    sw.WriteLine("</script></head>");
                    sw.WriteLine("<body onload=\"initialize()\" onunload=\"GUnload()\"><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                    sw.WriteLine("<tr align=\"center\" valign=\"middle\"><td valign=\"middle\"><div id=\"map\" style=\"width: 800px; height:800px\"></div>");
                    sw.WriteLine("</td></tr></table></body></html>");                    
                }
                // The browser is launched only after the using block has flushed and closed the
                // file.
                System.Diagnostics.Process.Start("IExplore.exe", mapPath);
            }
        }


        private void _tbbPointer_Click(object sender, EventArgs e)
        {
            // None clears any pan, zoom-area or magnifier tool so mouse drags do nothing.
            _imageViewer.MouseTool = MouseToolType.None;
        }
    }
}
