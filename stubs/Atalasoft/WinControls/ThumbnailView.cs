// Stand-in for Atalasoft DotImage: ThumbnailView, a scrolling single-select grid of image thumbnails
// with captions, loaded in the background through the registered decoders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Atalasoft.Imaging.Codec;

namespace Atalasoft.Imaging.WinControls
{
    public enum ThumbViewAttribute
    {
        Caption
    }

    public enum SelectedItemRenderStyle
    {
        Border
    }

    public enum ThumbnailSelectionMode
    {
        SingleSelect
    }

    /// <summary>
    /// Inner margins of the grid.
    /// </summary>
    public struct Margin
    {
        public Margin(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }

    public class Thumbnail
    {
        private readonly ThumbnailView _view;
        private AtalaImage _image;
        // Image set by the program: the file is not (re)loaded.
        private bool _gesetzt;
        internal bool Angefordert, Fehler;

        internal Thumbnail(ThumbnailView view, string filePath, string caption)
        {
            _view = view;
            FilePath = filePath;
            Caption = caption;
        }

        public string FilePath { get; }

        internal string Caption { get; }

        /// <summary>
        /// Setting it selects this item (the only one) or clears its selection; no SelectedIndexChanged.
        /// </summary>
        public bool Selected
        {
            get { return _view.Ausgewaehlt == this; }
            set
            {
                if (value || Selected)
                {
                    _view.Ausgewaehlt = value ? this : null;
                }
                _view.Invalidate();
            }
        }

        /// <summary>
        /// The image shown, scaled down to the thumbnail size.
        /// </summary>
        public AtalaImage Image
        {
            get { return _image; }
            set
            {
                _gesetzt = Angefordert = true;
                _image = value;
                _view.Invalidate();
            }
        }

        /// <summary>
        /// Decodes the file (worker thread) and keeps a copy fitted into the size; the file is closed afterwards.
        /// </summary>
        internal void Laden(Size groesse)
        {
            try
            {
                using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (AtalaImage bild = RegisteredDecoders.GetDecoder(fs).Read(fs, null))
                {
                    Rectangle ziel = ThumbnailView.Einpassen(bild.Width, bild.Height, new Rectangle(Point.Empty, groesse));
                    Bitmap klein = new Bitmap(ziel.Width, ziel.Height);
                    using (Graphics g = Graphics.FromImage(klein))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(bild.Bitmap, 0, 0, ziel.Width, ziel.Height);
                    }
                    if (!_gesetzt)
                    {
                        _image = new AtalaImage(klein);
                    }
                }
            }
            catch (Exception)
            {
                Fehler = true;
            }
        }
    }

    public class ThumbnailCollection : IEnumerable<Thumbnail>
    {
        private readonly List<Thumbnail> _liste = new List<Thumbnail>();
        private readonly ThumbnailView _view;

        internal ThumbnailCollection(ThumbnailView view)
        {
            _view = view;
        }

        public int Count
        {
            get { return _liste.Count; }
        }

        public Thumbnail this[int index]
        {
            get { return _liste[index]; }
        }

        /// <summary>
        /// Appends an item; its file is loaded once it comes into view.
        /// </summary>
        public void Add(string filePath, int frameIndex, string caption)
        {
            // frameIndex is ignored in this stub, so Laden always decodes the first image of the
            // file, whereas DotImage shows the frame of a multi-page file that this index names.
            _liste.Add(new Thumbnail(_view, filePath, caption));
            _view.Anpassen();
        }

        internal int IndexOf(Thumbnail thumbnail)
        {
            return _liste.IndexOf(thumbnail);
        }

        public void Clear()
        {
            _liste.Clear();
            _view.Leeren();
        }

        public IEnumerator<Thumbnail> GetEnumerator()
        {
            return _liste.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ThumbnailView : Control
    {
        private readonly VScrollBar _vScroll = new VScrollBar();
        private readonly Queue<Thumbnail> _warteschlange = new Queue<Thumbnail>();
        private int _arbeiter;
        internal Thumbnail Ausgewaehlt;
        private Image _hintergrund;

        public ThumbnailView()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            Items = new ThumbnailCollection(this);
            _vScroll.Dock = DockStyle.Right;
            _vScroll.Scroll += (s, e) => Invalidate();
            Controls.Add(_vScroll);
        }

        public ThumbnailCollection Items { get; }

        // Cosmetic settings of the designer without an effect here (there is no drag selection).
        public Color DragSelectionColor { get; set; }
        public Color SelectionRectangleBackColor { get; set; }
        public DashStyle SelectionRectangleDashStyle { get; set; }
        public Color SelectionRectangleLineColor { get; set; }
        public ThumbnailSelectionMode SelectionMode { get; set; }
        public SelectedItemRenderStyle SelectedItemStyle { get; set; }
        public ThumbViewAttribute DisplayText { get; set; }

        public Color HighlightBackgroundColor { get; set; } = SystemColors.Highlight;
        public Color HighlightTextColor { get; set; } = SystemColors.HighlightText;
        public string LoadErrorMessage { get; set; } = "";
        public Margin Margins { get; set; } = new Margin(5, 5, 5, 5);
        public int MaxWorkerThreads { get; set; } = 2;
        public Point ThumbnailOffset { get; set; }
        public Size ThumbnailSize { get; set; } = new Size(100, 100);
        public int CaptionSpacing { get; set; }
        public int Spacing { get; set; }

        /// <summary>
        /// Drawn behind every thumbnail; the image sits at ThumbnailOffset on it.
        /// </summary>
        public Image ThumbnailBackground
        {
            get { return _hintergrund; }
            set
            {
                _hintergrund = value;
                Anpassen();
            }
        }

        /// <summary>
        /// Raised when the user selects another item by click or arrow key.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// The selected item or -1.
        /// </summary>
        public int SelectedIndex
        {
            get { return Items.IndexOf(Ausgewaehlt); }
        }

        public void EnsureVisible(int index)
        {
            Rectangle zelle = Zellrechteck(index);
            if (zelle.Top < 0)
            {
                Scrollen(_vScroll.Value + zelle.Top - Margins.Top);
            }
            else if (zelle.Bottom > ClientSize.Height)
            {
                Scrollen(_vScroll.Value + zelle.Bottom - ClientSize.Height + Margins.Bottom);
            }
        }

        /// <summary>
        /// A cell: background or thumbnail box, the spacing and the caption line.
        /// </summary>
        private Size Zelle
        {
            get
            {
                Size bild = _hintergrund == null ? ThumbnailSize : _hintergrund.Size;
                return new Size(Math.Max(ThumbnailSize.Width, bild.Width),
                                Math.Max(ThumbnailSize.Height, bild.Height) + CaptionSpacing + Font.Height);
            }
        }

        private int Spalten
        {
            get { return Math.Max(1, (ClientSize.Width - _vScroll.Width - Margins.Left - Margins.Right + Spacing) / (Zelle.Width + Spacing)); }
        }

        private Rectangle Zellrechteck(int index)
        {
            Size zelle = Zelle;
            return new Rectangle(Margins.Left + index % Spalten * (zelle.Width + Spacing),
                                 Margins.Top + index / Spalten * (zelle.Height + Spacing) - _vScroll.Value, zelle.Width, zelle.Height);
        }

        internal static Rectangle Einpassen(int breite, int hoehe, Rectangle box)
        {
            double f = Math.Min(1, Math.Min((double)box.Width / breite, (double)box.Height / hoehe));
            int w = Math.Max(1, (int)(breite * f)), h = Math.Max(1, (int)(hoehe * f));
            return new Rectangle(box.X + (box.Width - w) / 2, box.Y + (box.Height - h) / 2, w, h);
        }

        /// <summary>
        /// Scrollbar for the number of rows.
        /// </summary>
        internal void Anpassen()
        {
            int zeilen = (Items.Count + Spalten - 1) / Spalten;
            int hoehe = Margins.Top + zeilen * (Zelle.Height + Spacing) + Margins.Bottom;
            _vScroll.Maximum = Math.Max(0, hoehe - 1);
            _vScroll.LargeChange = Math.Max(1, ClientSize.Height);
            _vScroll.SmallChange = Zelle.Height / 4 + 1;
            _vScroll.Enabled = hoehe > ClientSize.Height;
            Scrollen(_vScroll.Value);
        }

        internal void Leeren()
        {
            lock (_warteschlange)
            {
                _warteschlange.Clear();
            }
            Ausgewaehlt = null;
            Anpassen();
        }

        private void Scrollen(int wert)
        {
            _vScroll.Value = Math.Max(0, Math.Min(wert, _vScroll.Maximum - _vScroll.LargeChange + 1));
            Invalidate();
        }

        /// <summary>
        /// Queues the item; up to MaxWorkerThreads threads load the queue.
        /// </summary>
        private void Laden(Thumbnail thumbnail)
        {
            thumbnail.Angefordert = true;
            lock (_warteschlange)
            {
                _warteschlange.Enqueue(thumbnail);
                if (_arbeiter >= MaxWorkerThreads)
                {
                    return;
                }
                _arbeiter++;
            }
            new Thread(Arbeiten) { IsBackground = true }.Start();
        }

        private void Arbeiten()
        {
            while (true)
            {
                Thumbnail thumbnail;
                lock (_warteschlange)
                {
                    if (_warteschlange.Count == 0)
                    {
                        _arbeiter--;
                        return;
                    }
                    thumbnail = _warteschlange.Dequeue();
                }
                thumbnail.Laden(ThumbnailSize);
                try
                {
                    BeginInvoke(new MethodInvoker(Invalidate));
                }
                catch (InvalidOperationException)
                {
                    // no window (yet or any more)
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Anpassen();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            StringFormat mittig = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            for (int i = 0; i < Items.Count; i++)
            {
                Rectangle zelle = Zellrechteck(i);
                if (!zelle.IntersectsWith(e.ClipRectangle))
                {
                    continue;
                }
                Thumbnail thumbnail = Items[i];
                if (_hintergrund != null)
                {
                    g.DrawImage(_hintergrund, zelle.X, zelle.Y, _hintergrund.Width, _hintergrund.Height);
                }
                Rectangle box = new Rectangle(zelle.Location + (Size)ThumbnailOffset, ThumbnailSize);
                AtalaImage bild = thumbnail.Image;
                if (bild != null && bild.Bitmap != null)
                {
                    g.DrawImage(bild.Bitmap, Einpassen(bild.Width, bild.Height, box));
                }
                else if (thumbnail.Fehler)
                {
                    g.DrawString(LoadErrorMessage, Font, Brushes.Red, box, mittig);
                }
                else if (!thumbnail.Angefordert)
                {
                    Laden(thumbnail);
                }
                Rectangle text = new Rectangle(zelle.X, zelle.Bottom - Font.Height, zelle.Width, Font.Height);
                Color textfarbe = ForeColor;
                if (thumbnail == Ausgewaehlt)
                {
                    using (Pen rand = new Pen(HighlightBackgroundColor, 2))
                    using (Brush pinsel = new SolidBrush(HighlightBackgroundColor))
                    {
                        g.DrawRectangle(rand, Rectangle.Inflate(zelle, 2, 2));
                        g.FillRectangle(pinsel, text);
                    }
                    textfarbe = HighlightTextColor;
                }
                using (Brush pinsel = new SolidBrush(textfarbe))
                {
                    g.DrawString(thumbnail.Caption, Font, pinsel, text, mittig);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            for (int i = 0; i < Items.Count; i++)
            {
                if (Zellrechteck(i).Contains(e.Location))
                {
                    Auswaehlen(i);
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Scrollen(_vScroll.Value - e.Delta / 120 * _vScroll.SmallChange * 3);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            int schritt = e.KeyCode == Keys.Down ? Spalten : e.KeyCode == Keys.Up ? -Spalten
                        : e.KeyCode == Keys.Right ? 1 : e.KeyCode == Keys.Left ? -1 : 0;
            int index = SelectedIndex + schritt;
            if (schritt != 0 && index >= 0 && index < Items.Count)
            {
                Auswaehlen(index);
            }
        }

        /// <summary>
        /// Selection by the user.
        /// </summary>
        private void Auswaehlen(int index)
        {
            if (Items[index] != Ausgewaehlt)
            {
                Items[index].Selected = true;
                EnsureVisible(index);
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
