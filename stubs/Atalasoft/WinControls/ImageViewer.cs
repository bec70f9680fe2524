// Stand-in for Atalasoft DotImage: ImageViewer and WorkspaceViewer, WinForms controls that show an
// AtalaImage fitted or zoomed, with scrollbars and the mouse tools pan, zoom area and magnifier.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Atalasoft.Imaging.WinControls
{
    public enum AutoZoomMode
    {
        None,
        BestFit
    }

    public enum MouseToolType
    {
        None,
        Pan,
        ZoomArea,
        Magnifier
    }

    /// <summary>
    /// The lens of MouseToolType.Magnifier.
    /// </summary>
    public class Magnifier
    {
        public Color BackColor { get; set; } = Color.White;
        public Color BorderColor { get; set; } = Color.Black;
        public Size Size { get; set; } = new Size(100, 100);
    }

    /// <summary>
    /// Type of the designer-set DisplayProfile and OutputProfile; colour management is not done.
    /// </summary>
    public class ColorProfile
    {
    }

    /// <summary>
    /// Type of the designer-set Selection; the viewer keeps no selection.
    /// </summary>
    public class RubberbandSelection
    {
    }

    public class ImageViewer : Control
    {
        private readonly HScrollBar _hScroll = new HScrollBar();
        private readonly VScrollBar _vScroll = new VScrollBar();
        private AtalaImage _image;
        private AutoZoomMode _autoZoom = AutoZoomMode.BestFit;
        private double _zoom = 1;
        private bool _centered;
        private MouseToolType _mouseTool;
        // While the left button is held: where it went down, where the mouse is, the scroll position at the start.
        private Point? _start;
        private Point _aktuell, _scrollStart;

        public ImageViewer()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            Magnifier = new Magnifier();
            _hScroll.Dock = DockStyle.Bottom;
            _vScroll.Dock = DockStyle.Right;
            _hScroll.Visible = _vScroll.Visible = false;
            _hScroll.Scroll += (s, e) => Invalidate();
            _vScroll.Scroll += (s, e) => Invalidate();
            Controls.Add(_hScroll);
            Controls.Add(_vScroll);
        }

        public Magnifier Magnifier { get; }
        public ColorProfile DisplayProfile { get; set; }
        public ColorProfile OutputProfile { get; set; }
        public RubberbandSelection Selection { get; set; }

        public MouseToolType MouseTool
        {
            get { return _mouseTool; }
            set
            {
                _mouseTool = value;
                Cursor = value == MouseToolType.None ? Cursors.Default : (value == MouseToolType.Pan ? Cursors.Hand : Cursors.Cross);
            }
        }

        /// <summary>
        /// Centres an image smaller than the view.
        /// </summary>
        public bool Centered
        {
            get { return _centered; }
            set
            {
                _centered = value;
                Invalidate();
            }
        }

        /// <summary>
        /// BestFit scales the whole image into the view; leaving it keeps the scale shown.
        /// </summary>
        public AutoZoomMode AutoZoom
        {
            get { return _autoZoom; }
            set
            {
                _zoom = Zoom > 0 ? Zoom : _zoom;
                _autoZoom = value;
                Anpassen();
            }
        }

        /// <summary>
        /// The scale; while AutoZoom is BestFit the fitting one. Setting it ends BestFit and keeps the
        /// centre of the view.
        /// </summary>
        public double Zoom
        {
            get
            {
                return _autoZoom == AutoZoomMode.BestFit && _image != null
                    ? Math.Min((double)ClientSize.Width / _image.Width, (double)ClientSize.Height / _image.Height)
                    : _zoom;
            }
            set
            {
                PointF mitte = _image == null ? PointF.Empty : Bildpunkt(new Point(Sicht.Width / 2, Sicht.Height / 2));
                _zoom = value;
                _autoZoom = AutoZoomMode.None;
                Anpassen();
                Zentrieren(mitte);
            }
        }

        /// <summary>
        /// The image shown; painting reads its pixels every time. A replaced image is disposed.
        /// </summary>
        public AtalaImage Image
        {
            get { return _image; }
            set
            {
                if (_image != null && _image != value)
                {
                    _image.Dispose();
                }
                _image = value;
                _hScroll.Value = _vScroll.Value = 0;
                Anpassen();
            }
        }

        /// <summary>
        /// The client area less the visible scrollbars.
        /// </summary>
        private Size Sicht
        {
            get
            {
                return new Size(ClientSize.Width - (_vScroll.Visible ? _vScroll.Width : 0),
                                ClientSize.Height - (_hScroll.Visible ? _hScroll.Height : 0));
            }
        }

        /// <summary>
        /// Where the image is drawn, in client coordinates.
        /// </summary>
        private Rectangle Bildrechteck()
        {
            double z = Zoom;
            int w = (int)(_image.Width * z), h = (int)(_image.Height * z);
            int x = w <= Sicht.Width ? (_centered ? (Sicht.Width - w) / 2 : 0) : -_hScroll.Value;
            int y = h <= Sicht.Height ? (_centered ? (Sicht.Height - h) / 2 : 0) : -_vScroll.Value;
            return new Rectangle(x, y, w, h);
        }

        private PointF Bildpunkt(Point p)
        {
            Rectangle r = Bildrechteck();
            return new PointF((float)((p.X - r.X) / Zoom), (float)((p.Y - r.Y) / Zoom));
        }

        /// <summary>
        /// Scrollbars for the zoomed image size.
        /// </summary>
        private void Anpassen()
        {
            bool h = false, v = false;
            if (_image != null && _autoZoom == AutoZoomMode.None)
            {
                int breite = (int)(_image.Width * _zoom), hoehe = (int)(_image.Height * _zoom);
                v = hoehe > ClientSize.Height;
                h = breite > ClientSize.Width - (v ? _vScroll.Width : 0);
                v = hoehe > ClientSize.Height - (h ? _hScroll.Height : 0);
                Einstellen(_hScroll, breite, ClientSize.Width - (v ? _vScroll.Width : 0));
                Einstellen(_vScroll, hoehe, ClientSize.Height - (h ? _hScroll.Height : 0));
            }
            _hScroll.Visible = h;
            _vScroll.Visible = v;
            Invalidate();
        }

        private static void Einstellen(ScrollBar leiste, int inhalt, int sicht)
        {
            leiste.Maximum = Math.Max(0, inhalt - 1);
            leiste.LargeChange = Math.Max(1, sicht);
            leiste.SmallChange = 20;
            leiste.Value = Math.Max(0, Math.Min(leiste.Value, inhalt - sicht));
        }

        private void Verschieben(int x, int y)
        {
            _hScroll.Value = Math.Max(0, Math.Min(x, _hScroll.Maximum - _hScroll.LargeChange + 1));
            _vScroll.Value = Math.Max(0, Math.Min(y, _vScroll.Maximum - _vScroll.LargeChange + 1));
            Invalidate();
        }

        /// <summary>
        /// Scrolls the image point to the middle of the view.
        /// </summary>
        private void Zentrieren(PointF bildpunkt)
        {
            Verschieben((int)(bildpunkt.X * _zoom) - Sicht.Width / 2, (int)(bildpunkt.Y * _zoom) - Sicht.Height / 2);
        }

        private Rectangle Aufziehrechteck()
        {
            return Rectangle.FromLTRB(Math.Min(_start.Value.X, _aktuell.X), Math.Min(_start.Value.Y, _aktuell.Y),
                                      Math.Max(_start.Value.X, _aktuell.X), Math.Max(_start.Value.Y, _aktuell.Y));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Anpassen();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_image == null || _image.Bitmap == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            // Only the visible part is drawn, from the matching part of the bitmap.
            Rectangle r = Bildrechteck();
            Rectangle sichtbar = Rectangle.Intersect(r, new Rectangle(Point.Empty, Sicht));
            float z = (float)Zoom;
            if (!sichtbar.IsEmpty)
            {
                g.DrawImage(_image.Bitmap, sichtbar, new RectangleF((sichtbar.X - r.X) / z, (sichtbar.Y - r.Y) / z,
                            sichtbar.Width / z, sichtbar.Height / z), GraphicsUnit.Pixel);
            }
            if (_start.HasValue && _mouseTool == MouseToolType.ZoomArea)
            {
                using (Pen stift = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
                {
                    g.DrawRectangle(stift, Aufziehrechteck());
                }
            }
            if (_start.HasValue && _mouseTool == MouseToolType.Magnifier)
            {
                // The lens shows the image around the cursor at twice the current scale.
                Size groesse = Magnifier.Size;
                Rectangle linse = new Rectangle(_aktuell.X - groesse.Width / 2, _aktuell.Y - groesse.Height / 2, groesse.Width, groesse.Height);
                float faktor = (float)Zoom * 2;
                PointF p = Bildpunkt(_aktuell);
                RectangleF quelle = new RectangleF(p.X - groesse.Width / 2 / faktor, p.Y - groesse.Height / 2 / faktor,
                                                   groesse.Width / faktor, groesse.Height / faktor);
                using (Brush pinsel = new SolidBrush(Magnifier.BackColor))
                using (Pen rand = new Pen(Magnifier.BorderColor))
                {
                    g.FillRectangle(pinsel, linse);
                    g.DrawImage(_image.Bitmap, linse, quelle, GraphicsUnit.Pixel);
                    g.DrawRectangle(rand, linse);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button == MouseButtons.Left && _image != null && _mouseTool != MouseToolType.None)
            {
                _start = _aktuell = e.Location;
                _scrollStart = new Point(_hScroll.Value, _vScroll.Value);
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_start.HasValue)
            {
                _aktuell = e.Location;
                if (_mouseTool == MouseToolType.Pan)
                {
                    Verschieben(_scrollStart.X - e.X + _start.Value.X, _scrollStart.Y - e.Y + _start.Value.Y);
                }
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_start.HasValue && _mouseTool == MouseToolType.ZoomArea)
            {
                // Zooms so the dragged rectangle fills the view.
                Rectangle r = Aufziehrechteck();
                if (r.Width > 3 && r.Height > 3)
                {
                    PointF mitte = Bildpunkt(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
                    Zoom = Zoom * Math.Min((double)Sicht.Width / r.Width, (double)Sicht.Height / r.Height);
                    Zentrieren(mitte);
                }
            }
            _start = null;
            Invalidate();
        }
    }

    public class WorkspaceViewer : ImageViewer
    {
    }
}
