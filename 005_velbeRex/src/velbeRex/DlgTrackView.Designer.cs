namespace velbeRex {
    partial class DlgTrackView {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTrackView));
            this._imageViewer = new Atalasoft.Imaging.WinControls.ImageViewer();
            this._toolBar = new System.Windows.Forms.ToolStrip();
            this._tbbPointer = new System.Windows.Forms.ToolStripButton();
            this._tbbPan = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._tbbFitImage = new System.Windows.Forms.ToolStripButton();
            this._tbbOriginalgroesse = new System.Windows.Forms.ToolStripButton();
            this._tbbZoom = new System.Windows.Forms.ToolStripButton();
            this._tbbMagnifier = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this._sbDatum = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this._sbKilometer = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this._sbAnzahl = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this._sbAnzahlBilder = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this._sbDatei = new System.Windows.Forms.ToolStripStatusLabel();
            this._toolBar.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _imageViewer
            // 
            this._imageViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._imageViewer.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.BestFit;
            this._imageViewer.Centered = true;
            this._imageViewer.DisplayProfile = null;
            this._imageViewer.Location = new System.Drawing.Point(12, 28);
            this._imageViewer.Magnifier.BackColor = System.Drawing.Color.White;
            this._imageViewer.Magnifier.BorderColor = System.Drawing.Color.Black;
            this._imageViewer.Magnifier.Size = new System.Drawing.Size(100, 100);
            this._imageViewer.Name = "_imageViewer";
            this._imageViewer.OutputProfile = null;
            this._imageViewer.Selection = null;
            this._imageViewer.Size = new System.Drawing.Size(383, 290);
            this._imageViewer.TabIndex = 0;
            this._imageViewer.Text = "imageViewer1";
            // 
            // _toolBar
            // 
            this._toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tbbPointer,
            this._tbbPan,
            this.toolStripSeparator1,
            this._tbbFitImage,
            this._tbbOriginalgroesse,
            this._tbbZoom,
            this._tbbMagnifier});
            this._toolBar.Location = new System.Drawing.Point(0, 0);
            this._toolBar.Name = "_toolBar";
            this._toolBar.Size = new System.Drawing.Size(407, 25);
            this._toolBar.TabIndex = 1;
            this._toolBar.Text = "toolStrip1";
            // 
            // _tbbPointer
            // 
            this._tbbPointer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tbbPointer.Image = ((System.Drawing.Image)(resources.GetObject("_tbbPointer.Image")));
            this._tbbPointer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tbbPointer.Name = "_tbbPointer";
            this._tbbPointer.Size = new System.Drawing.Size(23, 22);
            this._tbbPointer.Text = "toolStripButton1";
            this._tbbPointer.Click += new System.EventHandler(this._tbbPointer_Click);
            // 
            // _tbbPan
            // 
            this._tbbPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tbbPan.Image = ((System.Drawing.Image)(resources.GetObject("_tbbPan.Image")));
            this._tbbPan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tbbPan.Name = "_tbbPan";
            this._tbbPan.Size = new System.Drawing.Size(23, 22);
            this._tbbPan.Text = "toolStripButton3";
            this._tbbPan.Click += new System.EventHandler(this._tbbPan_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _tbbFitImage
            // 
            this._tbbFitImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tbbFitImage.Image = global::velbeRex.Properties.Resources.CanvasScaleHS3;
            this._tbbFitImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tbbFitImage.Name = "_tbbFitImage";
            this._tbbFitImage.Size = new System.Drawing.Size(23, 22);
            this._tbbFitImage.Text = "toolStripButton2";
            this._tbbFitImage.Click += new System.EventHandler(this._tbbFitImage_Click);
            // 
            // _tbbOriginalgroesse
            // 
            this._tbbOriginalgroesse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tbbOriginalgroesse.Image = ((System.Drawing.Image)(resources.GetObject("_tbbOriginalgroesse.Image")));
            this._tbbOriginalgroesse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tbbOriginalgroesse.Name = "_tbbOriginalgroesse";
            this._tbbOriginalgroesse.Size = new System.Drawing.Size(23, 22);
            this._tbbOriginalgroesse.Text = "toolStripButton1";
            this._tbbOriginalgroesse.Click += new System.EventHandler(this._tbbOriginalgroesse_Click);
            // 
            // _tbbZoom
            // 
            this._tbbZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tbbZoom.Image = global::velbeRex.Properties.Resources.ZoomArea;
            this._tbbZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tbbZoom.Name = "_tbbZoom";
            this._tbbZoom.Size = new System.Drawing.Size(23, 22);
            this._tbbZoom.Text = "toolStripButton1";
            this._tbbZoom.Click += new System.EventHandler(this._tbbZoom_Click);
            // 
            // _tbbMagnifier
            // 
            this._tbbMagnifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tbbMagnifier.Image = ((System.Drawing.Image)(resources.GetObject("_tbbMagnifier.Image")));
            this._tbbMagnifier.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tbbMagnifier.Name = "_tbbMagnifier";
            this._tbbMagnifier.Size = new System.Drawing.Size(23, 22);
            this._tbbMagnifier.Text = "toolStripButton1";
            this._tbbMagnifier.Click += new System.EventHandler(this._tbbMagnifier_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._sbDatum,
            this.toolStripStatusLabel1,
            this._sbKilometer,
            this.toolStripStatusLabel2,
            this._sbAnzahl,
            this.toolStripStatusLabel3,
            this._sbAnzahlBilder,
            this.toolStripStatusLabel4,
            this._sbDatei});
            this.statusStrip1.Location = new System.Drawing.Point(0, 321);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(407, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // _sbDatum
            // 
            this._sbDatum.BackColor = System.Drawing.SystemColors.MenuBar;
            this._sbDatum.Name = "_sbDatum";
            this._sbDatum.Size = new System.Drawing.Size(10, 17);
            this._sbDatum.Text = " ";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(85, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = " ";
            // 
            // _sbKilometer
            // 
            this._sbKilometer.BackColor = System.Drawing.SystemColors.MenuBar;
            this._sbKilometer.Name = "_sbKilometer";
            this._sbKilometer.Size = new System.Drawing.Size(10, 17);
            this._sbKilometer.Text = " ";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(85, 17);
            this.toolStripStatusLabel2.Spring = true;
            this.toolStripStatusLabel2.Text = " ";
            // 
            // _sbAnzahl
            // 
            this._sbAnzahl.BackColor = System.Drawing.SystemColors.MenuBar;
            this._sbAnzahl.Name = "_sbAnzahl";
            this._sbAnzahl.Size = new System.Drawing.Size(10, 17);
            this._sbAnzahl.Text = " ";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(85, 17);
            this.toolStripStatusLabel3.Spring = true;
            this.toolStripStatusLabel3.Text = " ";
            // 
            // _sbAnzahlBilder
            // 
            this._sbAnzahlBilder.BackColor = System.Drawing.SystemColors.MenuBar;
            this._sbAnzahlBilder.Name = "_sbAnzahlBilder";
            this._sbAnzahlBilder.Size = new System.Drawing.Size(10, 17);
            this._sbAnzahlBilder.Text = " ";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(85, 17);
            this.toolStripStatusLabel4.Spring = true;
            this.toolStripStatusLabel4.Text = " ";
            // 
            // _sbDatei
            // 
            this._sbDatei.BackColor = System.Drawing.SystemColors.MenuBar;
            this._sbDatei.Name = "_sbDatei";
            this._sbDatei.Size = new System.Drawing.Size(10, 17);
            this._sbDatei.Text = " ";
            // 
            // DlgTrackView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 343);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this._toolBar);
            this.Controls.Add(this._imageViewer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "DlgTrackView";
            this.Text = "Trackanzeige";
            this._toolBar.ResumeLayout(false);
            this._toolBar.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Atalasoft.Imaging.WinControls.ImageViewer _imageViewer;
        private System.Windows.Forms.ToolStrip _toolBar;
        private System.Windows.Forms.ToolStripButton _tbbZoom;
        private System.Windows.Forms.ToolStripButton _tbbFitImage;
        private System.Windows.Forms.ToolStripButton _tbbPan;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel _sbDatei;
        private System.Windows.Forms.ToolStripStatusLabel _sbDatum;
        private System.Windows.Forms.ToolStripStatusLabel _sbKilometer;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripButton _tbbMagnifier;
        private System.Windows.Forms.ToolStripStatusLabel _sbAnzahl;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel _sbAnzahlBilder;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripButton _tbbOriginalgroesse;
        private System.Windows.Forms.ToolStripButton _tbbPointer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
