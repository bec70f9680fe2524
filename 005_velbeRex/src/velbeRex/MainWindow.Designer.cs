using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace velbeRex
{
    /// <summary>
    /// Das Hauptfenster (Designer-Teil)
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Erzeugt und ordnet alle Steuerelemente des Hauptfensters an.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainWindow));
            this._btnClose = new Button();
            this.openFileDialog = new OpenFileDialog();
            this._panelTab = new Panel();
            this._lblZoom = new Label();
            this._comboZoom = new ComboBox();
            this._lblKartentyp = new Label();
            this._comboKartentyp = new ComboBox();
            this._tabControl = new TabControl();
            this._tabImage = new TabPage();
            this._imageViewer = new Atalasoft.Imaging.WinControls.WorkspaceViewer();
            this.ctxImage = new ContextMenuStrip(this.components);
            this.zeigerToolStripMenuItem = new ToolStripMenuItem();
            this.panToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem12 = new ToolStripSeparator();
            this.magnifierToolStripMenuItem = new ToolStripMenuItem();
            this.zoomToolStripMenuItem = new ToolStripMenuItem();
            this.fitToolStripMenuItem1 = new ToolStripMenuItem();
            this.fullImageToolStripMenuItem = new ToolStripMenuItem();
            this.areaToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem11 = new ToolStripSeparator();
            this.rotierenImUZSToolStripMenuItem = new ToolStripMenuItem();
            this.rotierenGegenUZSToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem15 = new ToolStripSeparator();
            this.bildLöschenToolStripMenuItem = new ToolStripMenuItem();
            this._tabMap = new TabPage();
            this._Browser = new WebBrowser();
            this._tabGPSPositions = new TabPage();
            this._gridCoordinates = new DataGridView();
            this.ctxMnuKoordinatengrid = new ContextMenuStrip(this.components);
            this.koordinateInKarteZeigenToolStripMenuItem = new ToolStripMenuItem();
            this.bildZeigenToolStripMenuItem = new ToolStripMenuItem();
            this.koordinateVervielfältigenToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem13 = new ToolStripSeparator();
            this.ortDefinierenToolStripMenuItem1 = new ToolStripMenuItem();
            this.ortsnameErmittelnToolStripMenuItem = new ToolStripMenuItem();
            this._tabImages = new TabPage();
            this.splitContainer1 = new SplitContainer();
            this._thumbView = new Atalasoft.Imaging.WinControls.ThumbnailView();
            this._gridBilder = new DataGridView();
            this.ctxMnuBildergrid = new ContextMenuStrip(this.components);
            this.bildInDerKarteZeigenToolStripMenuItem = new ToolStripMenuItem();
            this.gPSDatenÜbertragenToolStripMenuItem = new ToolStripMenuItem();
            this._tabLocations = new TabPage();
            this._gridOrte = new DataGridView();
            this.ctxMnuOrtGrid = new ContextMenuStrip(this.components);
            this.ortLöschenToolStripMenuItem1 = new ToolStripMenuItem();
            this.ortBearbeitenToolStripMenuItem = new ToolStripMenuItem();
            this._ctxmnuBearbeitenOrtUmbenennen = new ToolStripMenuItem();
            this.toolStripMenuItem14 = new ToolStripSeparator();
            this.ortInKarteZeigenToolStripMenuItem = new ToolStripMenuItem();
            this._tabMetadata = new TabPage();
            this.splitContainer2 = new SplitContainer();
            this._gridExif = new DataGridView();
            this._gridIPTC = new DataGridView();
            this._folderBrowserDialog = new FolderBrowserDialog();
            this._mainMenu = new MenuStrip();
            this._mnuDatei = new ToolStripMenuItem();
            this._mnuDateiOeffnen = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this._mnuDateiGPSDateiImportieren = new ToolStripMenuItem();
            this._mnuDateiOrtsdefinitionEinlesen = new ToolStripMenuItem();
            this._mnuDateiBildverzeichnisEinlesen = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripSeparator();
            this._mnuDateiOrtsdefinitionSpeichern = new ToolStripMenuItem();
            this._mnuDateiOrtsdefinitionSpeichernUnter = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this._mnuDateiBeenden = new ToolStripMenuItem();
            this._mnuBearbeiten = new ToolStripMenuItem();
            this._mnuBearbeitenBildLoeschen = new ToolStripMenuItem();
            this.toolStripMenuItem16 = new ToolStripSeparator();
            this._mnuBearbeitenKoordinatenlisteLeeren = new ToolStripMenuItem();
            this._mnuBearbeitenBildlisteLeeren = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this._mnuBearbeitenOrtDefinieren = new ToolStripMenuItem();
            this._mnuBearbeitenOrtUmbenennen = new ToolStripMenuItem();
            this._mnuBearbeitenOrtBearbeiten = new ToolStripMenuItem();
            this._mnuBearbeitenOrtLoeschen = new ToolStripMenuItem();
            this.toolStripMenuItem10 = new ToolStripSeparator();
            this._mnuBearbeiteneXIFUndIPTCSchreiben = new ToolStripMenuItem();
            this.toolStripMenuItem17 = new ToolStripSeparator();
            this._mnuBearbeitenortsnamenBeziehen = new ToolStripMenuItem();
            this._mnuBearbeitenbilderUndKoordinatenSynchronisieren = new ToolStripMenuItem();
            this.toolStripMenuItem18 = new ToolStripSeparator();
            this._mnuBearbeitenkamerazeitEichen = new ToolStripMenuItem();
            this._mnuAnsicht = new ToolStripMenuItem();
            this._mnuAnsichtNurKoordinatenMitBildern = new ToolStripMenuItem();
            this._mnuAnsichtNurBilderMitKoordinaten = new ToolStripMenuItem();
            this.toolStripMenuItem6 = new ToolStripSeparator();
            this._mnuAnsichtbilderZuOrt = new ToolStripMenuItem();
            this._mnuAnsichtbilderZuDatum = new ToolStripMenuItem();
            this.toolStripMenuItem7 = new ToolStripSeparator();
            this._mnuAnsichtzeigeTrack = new ToolStripMenuItem();
            this._mnuNavigation = new ToolStripMenuItem();
            this._mnuNavigationKoordinaten = new ToolStripMenuItem();
            this._mnuNavigationKoordinatenErste = new ToolStripMenuItem();
            this._mnuNavigationKoordinatenVorige = new ToolStripMenuItem();
            this._mnuNavigationKoordinatenNaechste = new ToolStripMenuItem();
            this._mnuNavigationKoordinatenLetzte = new ToolStripMenuItem();
            this.toolStripMenuItem8 = new ToolStripSeparator();
            this._mnuNavigationKoordinatenAusgewaehlte = new ToolStripMenuItem();
            this._mnuNavigationBilder = new ToolStripMenuItem();
            this._mnuNavigationBilderErstes = new ToolStripMenuItem();
            this._mnuNavigationBilderVoriges = new ToolStripMenuItem();
            this._mnuNavigationBilderNaechstes = new ToolStripMenuItem();
            this._mnuNavigationBilderLetztes = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripSeparator();
            this._mnuNavigationBilderAusgewaehltes = new ToolStripMenuItem();
            this._mnuNavigationGeheZuOrt = new ToolStripMenuItem();
            this._mnuSprache = new ToolStripMenuItem();
            this._mnuSpracheDeutsch = new ToolStripMenuItem();
            this._mnuSpracheEnglisch = new ToolStripMenuItem();
            this._mnuSpracheFranzoesisch = new ToolStripMenuItem();
            this._mnuSpracheSpanisch = new ToolStripMenuItem();
            this._mnuSpracheItalienisch = new ToolStripMenuItem();
            this._mnuHilfe = new ToolStripMenuItem();
            this._mnuHilfeUeber = new ToolStripMenuItem();
            this.toolStripMenuItem9 = new ToolStripSeparator();
            this._mnuHilfeInhalt = new ToolStripMenuItem();
            this._mnuHilfeSuchen = new ToolStripMenuItem();
            this._statusBar = new StatusStrip();
            this._statusbarIconLANDisconnected = new ToolStripStatusLabel();
            this._statusbarIconConnected = new ToolStripStatusLabel();
            this._statusBarIconGeoNames = new ToolStripStatusLabel();
            this._statusBarIconSynch = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this._statusBarLabelDatei = new ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new ToolStripStatusLabel();
            this._statusBarLabelOrte = new ToolStripStatusLabel();
            this._statusBarLabelLaengengrad = new ToolStripStatusLabel();
            this._statusBarLabelBreitengrad = new ToolStripStatusLabel();
            this._statusBarLabelZeitpunkt = new ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this._statusBarLabelAnzahlGPS = new ToolStripStatusLabel();
            this._statusBarLabelWeglaenge = new ToolStripStatusLabel();
            this._statusBarLabelAnzahlOrte = new ToolStripStatusLabel();
            this._statusBarLabelAnzahlBilder = new ToolStripStatusLabel();
            this._statusBarLabelInfo = new ToolStripStatusLabel();
            this._toolbarProgressCancel = new ToolStripStatusLabel();
            this._toolbarProgressMessage = new ToolStripStatusLabel();
            this._toolbarProgress = new ToolStripProgressBar();
            this._toolBar = new ToolStrip();
            this._toolbarButtonBrowserBack = new ToolStripButton();
            this._toolbarButtonBrowserForward = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this._toolBarLabelEntfernung = new ToolStripLabel();
            this._toolBartextBoxStepDistance = new ToolStripTextBox();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this._tbbBildKoordinate = new ToolStripLabel();
            this._toolbarButtonFirst = new ToolStripButton();
            this._toolbarButtonPrev = new ToolStripButton();
            this._toolBartextBoxAktuellerIndex = new ToolStripTextBox();
            this._toolbarButtonNext = new ToolStripButton();
            this._toolBarButtonLast = new ToolStripButton();
            this._toolbarSeparator1 = new ToolStripSeparator();
            this._toolBarLabelZoomstufe = new ToolStripLabel();
            this._toolBarComboZoom = new ToolStripComboBox();
            this._toolBarLabelKartentyp = new ToolStripLabel();
            this._toolBarComboTyp = new ToolStripComboBox();
            this._toolbarSeparator2 = new ToolStripSeparator();
            this._toolbarLabelUnschaerfe = new ToolStripLabel();
            this._toolBarTextboxUnschaerfe = new ToolStripTextBox();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this._toolbarButtonPointer = new ToolStripButton();
            this._toolbarButtonPan = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this._toolbarButtonZoomArea = new ToolStripButton();
            this._toolbarButtonMagnifier = new ToolStripButton();
            this._toolbarButtonFit = new ToolStripButton();
            this._toolbarButtonFullImage = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this._toolbarButtonRotateCW = new ToolStripButton();
            this._toolbarButtonRotateCCW = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this._toolbarButtonDeleteImage = new ToolStripButton();
            this.ctxMnuKarte = new ContextMenuStrip(this.components);
            this.ortLöschenToolStripMenuItem2 = new ToolStripMenuItem();
            this.ortDefinierenToolStripMenuItem2 = new ToolStripMenuItem();
            this.ortBearbeitenToolStripMenuItem1 = new ToolStripMenuItem();
            this._panelTab.SuspendLayout();
            this._tabControl.SuspendLayout();
            this._tabImage.SuspendLayout();
            this.ctxImage.SuspendLayout();
            this._tabMap.SuspendLayout();
            this._tabGPSPositions.SuspendLayout();
            ((ISupportInitialize)(this._gridCoordinates)).BeginInit();
            this.ctxMnuKoordinatengrid.SuspendLayout();
            this._tabImages.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this._gridBilder)).BeginInit();
            this.ctxMnuBildergrid.SuspendLayout();
            this._tabLocations.SuspendLayout();
            ((ISupportInitialize)(this._gridOrte)).BeginInit();
            this.ctxMnuOrtGrid.SuspendLayout();
            this._tabMetadata.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((ISupportInitialize)(this._gridExif)).BeginInit();
            ((ISupportInitialize)(this._gridIPTC)).BeginInit();
            this._mainMenu.SuspendLayout();
            this._statusBar.SuspendLayout();
            this._toolBar.SuspendLayout();
            this.ctxMnuKarte.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnClose.Location = new Point(962, 519);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new Size(75, 23);
            this._btnClose.TabIndex = 1;
            this._btnClose.Text = "Schließen";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Visible = false;
            this._btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // _panelTab
            // 
            this._panelTab.Controls.Add(this._lblZoom);
            this._panelTab.Controls.Add(this._comboZoom);
            this._panelTab.Controls.Add(this._lblKartentyp);
            this._panelTab.Controls.Add(this._comboKartentyp);
            this._panelTab.Controls.Add(this._tabControl);
            this._panelTab.Dock = DockStyle.Fill;
            this._panelTab.Location = new Point(0, 24);
            this._panelTab.Name = "_panelTab";
            this._panelTab.Size = new Size(1045, 542);
            this._panelTab.TabIndex = 8;
            // 
            // _lblZoom
            // 
            this._lblZoom.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._lblZoom.AutoSize = true;
            this._lblZoom.Location = new Point(826, 489);
            this._lblZoom.Name = "_lblZoom";
            this._lblZoom.Size = new Size(57, 13);
            this._lblZoom.TabIndex = 9;
            this._lblZoom.Text = "Zoomstufe";
            // 
            // _comboZoom
            // 
            this._comboZoom.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._comboZoom.FormattingEnabled = true;
            this._comboZoom.Items.AddRange(new object[] {
                "1", "2", "3", "4", "5", "6", "7", "8", "9", "10",
                "11", "12", "13", "14", "15", "16", "17", "18", "19", "20"});
            this._comboZoom.Location = new Point(950, 489);
            this._comboZoom.Name = "_comboZoom";
            this._comboZoom.Size = new Size(80, 21);
            this._comboZoom.TabIndex = 8;
            this._comboZoom.Text = "15";
            this._comboZoom.TextChanged += new EventHandler(this._comboZoom_TextChanged);
            // 
            // _lblKartentyp
            // 
            this._lblKartentyp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._lblKartentyp.AutoSize = true;
            this._lblKartentyp.Location = new Point(826, 489);
            this._lblKartentyp.Name = "_lblKartentyp";
            this._lblKartentyp.Size = new Size(52, 13);
            this._lblKartentyp.TabIndex = 7;
            this._lblKartentyp.Text = "Kartentyp";
            // 
            // _comboKartentyp
            // 
            this._comboKartentyp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._comboKartentyp.FormattingEnabled = true;
            this._comboKartentyp.Items.AddRange(new object[] {
                "Normal",
                "Satellit",
                "Hybrid"});
            this._comboKartentyp.Location = new Point(867, 489);
            this._comboKartentyp.Name = "_comboKartentyp";
            this._comboKartentyp.Size = new Size(80, 21);
            this._comboKartentyp.TabIndex = 6;
            this._comboKartentyp.Text = "Hybrid";
            this._comboKartentyp.SelectedIndexChanged += new EventHandler(this._comboKartentyp_SelectedIndexChanged);
            // 
            // _tabControl
            // 
            this._tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._tabControl.Appearance = TabAppearance.FlatButtons;
            this._tabControl.Controls.Add(this._tabImage);
            this._tabControl.Controls.Add(this._tabMap);
            this._tabControl.Controls.Add(this._tabGPSPositions);
            this._tabControl.Controls.Add(this._tabImages);
            this._tabControl.Controls.Add(this._tabLocations);
            this._tabControl.Controls.Add(this._tabMetadata);
            this._tabControl.Location = new Point(12, 14);
            this._tabControl.Name = "_tabControl";
            this._tabControl.Padding = new Point(3, 3);
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new Size(1025, 478);
            this._tabControl.TabIndex = 5;
            // 
            // _tabImage
            // 
            this._tabImage.Controls.Add(this._imageViewer);
            this._tabImage.Location = new Point(4, 25);
            this._tabImage.Name = "_tabImage";
            this._tabImage.Padding = new Padding(3);
            this._tabImage.Size = new Size(1017, 449);
            this._tabImage.TabIndex = 0;
            this._tabImage.Text = "Bild";
            this._tabImage.UseVisualStyleBackColor = true;
            // 
            // _imageViewer
            // 
            this._imageViewer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._imageViewer.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.BestFit;
            this._imageViewer.Centered = true;
            this._imageViewer.ContextMenuStrip = this.ctxImage;
            this._imageViewer.DisplayProfile = null;
            this._imageViewer.Location = new Point(6, 6);
            this._imageViewer.Magnifier.BackColor = Color.White;
            this._imageViewer.Magnifier.BorderColor = Color.Black;
            this._imageViewer.Magnifier.Size = new Size(100, 100);
            this._imageViewer.Name = "_imageViewer";
            this._imageViewer.OutputProfile = null;
            this._imageViewer.Selection = null;
            this._imageViewer.Size = new Size(1005, 437);
            this._imageViewer.TabIndex = 3;
            this._imageViewer.Text = "workspaceViewer1";
            this._imageViewer.DoubleClick += new EventHandler(this._imageViewer_DoubleClick);
            // 
            // ctxImage
            // 
            this.ctxImage.Items.AddRange(new ToolStripItem[] {
                this.zeigerToolStripMenuItem,
                this.panToolStripMenuItem,
                this.toolStripMenuItem12,
                this.magnifierToolStripMenuItem,
                this.zoomToolStripMenuItem,
                this.toolStripMenuItem11,
                this.rotierenImUZSToolStripMenuItem,
                this.rotierenGegenUZSToolStripMenuItem,
                this.toolStripMenuItem15,
                this.bildLöschenToolStripMenuItem});
            this.ctxImage.Name = "ctxImage";
            this.ctxImage.Size = new Size(182, 176);
            // 
            // zeigerToolStripMenuItem
            // 
            this.zeigerToolStripMenuItem.Image = Properties.Resources.PointerHS;
            this.zeigerToolStripMenuItem.Name = "zeigerToolStripMenuItem";
            this.zeigerToolStripMenuItem.Size = new Size(181, 22);
            this.zeigerToolStripMenuItem.Text = "Zeiger";
            this.zeigerToolStripMenuItem.Click += new EventHandler(this.zeigerToolStripMenuItem_Click);
            // 
            // panToolStripMenuItem
            // 
            this.panToolStripMenuItem.Image = Properties.Resources.BreakpointHS;
            this.panToolStripMenuItem.Name = "panToolStripMenuItem";
            this.panToolStripMenuItem.Size = new Size(181, 22);
            this.panToolStripMenuItem.Text = "Pan";
            this.panToolStripMenuItem.Click += new EventHandler(this.panToolStripMenuItem_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new Size(178, 6);
            // 
            // magnifierToolStripMenuItem
            // 
            this.magnifierToolStripMenuItem.Image = Properties.Resources.Magnifier;
            this.magnifierToolStripMenuItem.Name = "magnifierToolStripMenuItem";
            this.magnifierToolStripMenuItem.Size = new Size(181, 22);
            this.magnifierToolStripMenuItem.Text = "Magnifier";
            this.magnifierToolStripMenuItem.Click += new EventHandler(this.magnifierToolStripMenuItem_Click);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.fitToolStripMenuItem1,
                this.fullImageToolStripMenuItem,
                this.areaToolStripMenuItem});
            this.zoomToolStripMenuItem.Image = Properties.Resources.ZoomHS1;
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new Size(181, 22);
            this.zoomToolStripMenuItem.Text = "Zoom";
            // 
            // fitToolStripMenuItem1
            // 
            this.fitToolStripMenuItem1.Image = Properties.Resources.CanvasScaleHS1;
            this.fitToolStripMenuItem1.Name = "fitToolStripMenuItem1";
            this.fitToolStripMenuItem1.Size = new Size(134, 22);
            this.fitToolStripMenuItem1.Text = "Fit";
            this.fitToolStripMenuItem1.Click += new EventHandler(this.fitToolStripMenuItem1_Click);
            // 
            // fullImageToolStripMenuItem
            // 
            this.fullImageToolStripMenuItem.Image = Properties.Resources.InsertPictureHS2;
            this.fullImageToolStripMenuItem.Name = "fullImageToolStripMenuItem";
            this.fullImageToolStripMenuItem.Size = new Size(134, 22);
            this.fullImageToolStripMenuItem.Text = "Full Image";
            this.fullImageToolStripMenuItem.Click += new EventHandler(this.fullImageToolStripMenuItem_Click);
            // 
            // areaToolStripMenuItem
            // 
            this.areaToolStripMenuItem.Image = Properties.Resources.ZoomFK1;
            this.areaToolStripMenuItem.Name = "areaToolStripMenuItem";
            this.areaToolStripMenuItem.Size = new Size(134, 22);
            this.areaToolStripMenuItem.Text = "Area";
            this.areaToolStripMenuItem.Click += new EventHandler(this.areaToolStripMenuItem_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new Size(178, 6);
            // 
            // rotierenImUZSToolStripMenuItem
            // 
            this.rotierenImUZSToolStripMenuItem.Image = Properties.Resources.Edit_RedoHS;
            this.rotierenImUZSToolStripMenuItem.Name = "rotierenImUZSToolStripMenuItem";
            this.rotierenImUZSToolStripMenuItem.Size = new Size(181, 22);
            this.rotierenImUZSToolStripMenuItem.Text = "Rotieren im UZS";
            this.rotierenImUZSToolStripMenuItem.Click += new EventHandler(this.rotierenImUZSToolStripMenuItem_Click);
            // 
            // rotierenGegenUZSToolStripMenuItem
            // 
            this.rotierenGegenUZSToolStripMenuItem.Image = Properties.Resources.Edit_UndoHS;
            this.rotierenGegenUZSToolStripMenuItem.Name = "rotierenGegenUZSToolStripMenuItem";
            this.rotierenGegenUZSToolStripMenuItem.Size = new Size(181, 22);
            this.rotierenGegenUZSToolStripMenuItem.Text = "Rotieren gegen UZS";
            this.rotierenGegenUZSToolStripMenuItem.Click += new EventHandler(this.rotierenGegenUZSToolStripMenuItem_Click);
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new Size(178, 6);
            // 
            // bildLöschenToolStripMenuItem
            // 
            this.bildLöschenToolStripMenuItem.Image = Properties.Resources.DeleteHS;
            this.bildLöschenToolStripMenuItem.Name = "bildLöschenToolStripMenuItem";
            this.bildLöschenToolStripMenuItem.Size = new Size(181, 22);
            this.bildLöschenToolStripMenuItem.Text = "Bild löschen";
            this.bildLöschenToolStripMenuItem.Click += new EventHandler(this.BildLöschenToolStripMenuItemClick);
            // 
            // _tabMap
            // 
            this._tabMap.Controls.Add(this._Browser);
            this._tabMap.Location = new Point(4, 25);
            this._tabMap.Name = "_tabMap";
            this._tabMap.Padding = new Padding(3);
            this._tabMap.Size = new Size(1017, 449);
            this._tabMap.TabIndex = 1;
            this._tabMap.Text = "Karte";
            this._tabMap.UseVisualStyleBackColor = true;
            // 
            // _Browser
            // 
            this._Browser.AllowWebBrowserDrop = false;
            this._Browser.Dock = DockStyle.Fill;
            this._Browser.IsWebBrowserContextMenuEnabled = false;
            this._Browser.Location = new Point(3, 3);
            this._Browser.Margin = new Padding(5);
            this._Browser.MinimumSize = new Size(20, 20);
            this._Browser.Name = "_Browser";
            this._Browser.ScriptErrorsSuppressed = true;
            this._Browser.ScrollBarsEnabled = false;
            this._Browser.Size = new Size(1011, 443);
            this._Browser.TabIndex = 0;
            this._Browser.WebBrowserShortcutsEnabled = false;
            // 
            // _tabGPSPositions
            // 
            this._tabGPSPositions.Controls.Add(this._gridCoordinates);
            this._tabGPSPositions.Location = new Point(4, 25);
            this._tabGPSPositions.Name = "_tabGPSPositions";
            this._tabGPSPositions.Size = new Size(1017, 449);
            this._tabGPSPositions.TabIndex = 2;
            this._tabGPSPositions.Text = "Koordinaten";
            this._tabGPSPositions.UseVisualStyleBackColor = true;
            // 
            // _gridCoordinates
            // 
            this._gridCoordinates.AllowUserToAddRows = false;
            this._gridCoordinates.AllowUserToDeleteRows = false;
            this._gridCoordinates.AllowUserToResizeRows = false;
            this._gridCoordinates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._gridCoordinates.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._gridCoordinates.ContextMenuStrip = this.ctxMnuKoordinatengrid;
            this._gridCoordinates.EditMode = DataGridViewEditMode.EditProgrammatically;
            this._gridCoordinates.Location = new Point(5, 5);
            this._gridCoordinates.Margin = new Padding(5);
            this._gridCoordinates.MultiSelect = false;
            this._gridCoordinates.Name = "_gridCoordinates";
            this._gridCoordinates.ReadOnly = true;
            this._gridCoordinates.Size = new Size(1007, 439);
            this._gridCoordinates.TabIndex = 0;
            this._gridCoordinates.CellMouseDown += new DataGridViewCellMouseEventHandler(this._gridCoordinates_CellMouseDown);
            this._gridCoordinates.KeyDown += new KeyEventHandler(this._gridCoordinates_KeyDown);
            // 
            // ctxMnuKoordinatengrid
            // 
            this.ctxMnuKoordinatengrid.Items.AddRange(new ToolStripItem[] {
                this.koordinateInKarteZeigenToolStripMenuItem,
                this.bildZeigenToolStripMenuItem,
                this.koordinateVervielfältigenToolStripMenuItem,
                this.toolStripMenuItem13,
                this.ortDefinierenToolStripMenuItem1,
                this.ortsnameErmittelnToolStripMenuItem});
            this.ctxMnuKoordinatengrid.Name = "ctxMnuKoordinatengrid";
            this.ctxMnuKoordinatengrid.Size = new Size(239, 120);
            // 
            // koordinateInKarteZeigenToolStripMenuItem
            // 
            this.koordinateInKarteZeigenToolStripMenuItem.Image = Properties.Resources.Koord;
            this.koordinateInKarteZeigenToolStripMenuItem.Name = "koordinateInKarteZeigenToolStripMenuItem";
            this.koordinateInKarteZeigenToolStripMenuItem.Size = new Size(238, 22);
            this.koordinateInKarteZeigenToolStripMenuItem.Text = "Koordinate auf der Karte zeigen";
            this.koordinateInKarteZeigenToolStripMenuItem.Click += new EventHandler(this.koordinateInKarteZeigenToolStripMenuItem_Click);
            // 
            // bildZeigenToolStripMenuItem
            // 
            this.bildZeigenToolStripMenuItem.Image = Properties.Resources.InsertPictureHS;
            this.bildZeigenToolStripMenuItem.Name = "bildZeigenToolStripMenuItem";
            this.bildZeigenToolStripMenuItem.Size = new Size(238, 22);
            this.bildZeigenToolStripMenuItem.Text = "Bild zeigen";
            this.bildZeigenToolStripMenuItem.Click += new EventHandler(this.bildZeigenToolStripMenuItem_Click);
            // 
            // koordinateVervielfältigenToolStripMenuItem
            // 
            this.koordinateVervielfältigenToolStripMenuItem.Name = "koordinateVervielfältigenToolStripMenuItem";
            this.koordinateVervielfältigenToolStripMenuItem.Size = new Size(238, 22);
            this.koordinateVervielfältigenToolStripMenuItem.Text = "Koordinate vervielfältigen...";
            this.koordinateVervielfältigenToolStripMenuItem.Click += new EventHandler(this.KoordinateVervielfältigenToolStripMenuItemClick);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new Size(235, 6);
            // 
            // ortDefinierenToolStripMenuItem1
            // 
            this.ortDefinierenToolStripMenuItem1.Image = Properties.Resources.AlignTableCellMiddleLeftJustHS;
            this.ortDefinierenToolStripMenuItem1.Name = "ortDefinierenToolStripMenuItem1";
            this.ortDefinierenToolStripMenuItem1.Size = new Size(238, 22);
            this.ortDefinierenToolStripMenuItem1.Text = "Ort definieren";
            this.ortDefinierenToolStripMenuItem1.Click += new EventHandler(this.ortDefinierenToolStripMenuItem1_Click);
            // 
            // ortsnameErmittelnToolStripMenuItem
            // 
            this.ortsnameErmittelnToolStripMenuItem.Image = Properties.Resources.SearchWebHS;
            this.ortsnameErmittelnToolStripMenuItem.Name = "ortsnameErmittelnToolStripMenuItem";
            this.ortsnameErmittelnToolStripMenuItem.Size = new Size(238, 22);
            this.ortsnameErmittelnToolStripMenuItem.Text = "Ortsname ermitteln";
            this.ortsnameErmittelnToolStripMenuItem.Click += new EventHandler(this.ortsnameErmittelnToolStripMenuItem_Click);
            // 
            // _tabImages
            // 
            this._tabImages.Controls.Add(this.splitContainer1);
            this._tabImages.Location = new Point(4, 25);
            this._tabImages.Name = "_tabImages";
            this._tabImages.Size = new Size(1017, 449);
            this._tabImages.TabIndex = 3;
            this._tabImages.Text = "Bilder";
            this._tabImages.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.Location = new Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this._thumbView);
            this.splitContainer1.Panel2.Controls.Add(this._gridBilder);
            this.splitContainer1.Panel2.Margin = new Padding(5);
            this.splitContainer1.Panel2.Padding = new Padding(5);
            this.splitContainer1.Size = new Size(1011, 443);
            this.splitContainer1.SplitterDistance = 161;
            this.splitContainer1.TabIndex = 4;
            // 
            // _thumbView
            // 
            this._thumbView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._thumbView.BackColor = SystemColors.ButtonFace;
            this._thumbView.DragSelectionColor = Color.Red;
            this._thumbView.ForeColor = SystemColors.WindowText;
            this._thumbView.HighlightBackgroundColor = SystemColors.Highlight;
            this._thumbView.HighlightTextColor = SystemColors.HighlightText;
            this._thumbView.LoadErrorMessage = "";
            this._thumbView.Location = new Point(5, 10);
            this._thumbView.Margin = new Padding(5);
            this._thumbView.Margins = new Atalasoft.Imaging.WinControls.Margin(5, 5, 5, 5);
            this._thumbView.MaxWorkerThreads = 2;
            this._thumbView.Name = "_thumbView";
            this._thumbView.Padding = new Padding(5);
            this._thumbView.SelectionMode = Atalasoft.Imaging.WinControls.ThumbnailSelectionMode.SingleSelect;
            this._thumbView.SelectionRectangleBackColor = Color.Transparent;
            this._thumbView.SelectionRectangleDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this._thumbView.SelectionRectangleLineColor = Color.Black;
            this._thumbView.Size = new Size(151, 423);
            this._thumbView.TabIndex = 2;
            this._thumbView.Text = "thumbnailView1";
            this._thumbView.ThumbnailBackground = null;
            this._thumbView.ThumbnailOffset = new Point(0, 0);
            this._thumbView.ThumbnailSize = new Size(100, 100);
            this._thumbView.DoubleClick += new EventHandler(this._thumbView_DoubleClick);
            // 
            // _gridBilder
            // 
            this._gridBilder.AllowUserToAddRows = false;
            this._gridBilder.AllowUserToDeleteRows = false;
            this._gridBilder.AllowUserToResizeColumns = false;
            this._gridBilder.AllowUserToResizeRows = false;
            this._gridBilder.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._gridBilder.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._gridBilder.ContextMenuStrip = this.ctxMnuBildergrid;
            this._gridBilder.EditMode = DataGridViewEditMode.EditProgrammatically;
            this._gridBilder.Location = new Point(6, 10);
            this._gridBilder.Margin = new Padding(5);
            this._gridBilder.MultiSelect = false;
            this._gridBilder.Name = "_gridBilder";
            this._gridBilder.ReadOnly = true;
            this._gridBilder.Size = new Size(830, 423);
            this._gridBilder.TabIndex = 2;
            // 
            // ctxMnuBildergrid
            // 
            this.ctxMnuBildergrid.Items.AddRange(new ToolStripItem[] {
                this.bildInDerKarteZeigenToolStripMenuItem,
                this.gPSDatenÜbertragenToolStripMenuItem});
            this.ctxMnuBildergrid.Name = "ctxMnuBildergrid";
            this.ctxMnuBildergrid.Size = new Size(207, 48);
            // 
            // bildInDerKarteZeigenToolStripMenuItem
            // 
            this.bildInDerKarteZeigenToolStripMenuItem.Image = Properties.Resources.InsertPictureHS;
            this.bildInDerKarteZeigenToolStripMenuItem.Name = "bildInDerKarteZeigenToolStripMenuItem";
            this.bildInDerKarteZeigenToolStripMenuItem.Size = new Size(206, 22);
            this.bildInDerKarteZeigenToolStripMenuItem.Text = "Bild zeigen";
            this.bildInDerKarteZeigenToolStripMenuItem.Click += new EventHandler(this.bildInDerKarteZeigenToolStripMenuItem_Click);
            // 
            // gPSDatenÜbertragenToolStripMenuItem
            // 
            this.gPSDatenÜbertragenToolStripMenuItem.Image = Properties.Resources.EditTableHS2;
            this.gPSDatenÜbertragenToolStripMenuItem.Name = "gPSDatenÜbertragenToolStripMenuItem";
            this.gPSDatenÜbertragenToolStripMenuItem.Size = new Size(206, 22);
            this.gPSDatenÜbertragenToolStripMenuItem.Text = "GPS-Daten übertragen...";
            this.gPSDatenÜbertragenToolStripMenuItem.Click += new EventHandler(this.gPSDatenÜbertragenToolStripMenuItem_Click);
            // 
            // _tabLocations
            // 
            this._tabLocations.Controls.Add(this._gridOrte);
            this._tabLocations.Location = new Point(4, 25);
            this._tabLocations.Name = "_tabLocations";
            this._tabLocations.Size = new Size(1017, 449);
            this._tabLocations.TabIndex = 4;
            this._tabLocations.Text = "Orte";
            this._tabLocations.UseVisualStyleBackColor = true;
            // 
            // _gridOrte
            // 
            this._gridOrte.AllowUserToAddRows = false;
            this._gridOrte.AllowUserToDeleteRows = false;
            this._gridOrte.AllowUserToResizeColumns = false;
            this._gridOrte.AllowUserToResizeRows = false;
            this._gridOrte.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._gridOrte.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._gridOrte.ContextMenuStrip = this.ctxMnuOrtGrid;
            this._gridOrte.Location = new Point(5, 5);
            this._gridOrte.Margin = new Padding(5);
            this._gridOrte.MultiSelect = false;
            this._gridOrte.Name = "_gridOrte";
            this._gridOrte.ReadOnly = true;
            this._gridOrte.Size = new Size(1007, 516);
            this._gridOrte.TabIndex = 2;
            this._gridOrte.CellMouseDown += new DataGridViewCellMouseEventHandler(this._gridOrte_CellMouseDown);
            this._gridOrte.KeyDown += new KeyEventHandler(this._gridOrte_KeyDown);
            // 
            // ctxMnuOrtGrid
            // 
            this.ctxMnuOrtGrid.Items.AddRange(new ToolStripItem[] {
                this.ortLöschenToolStripMenuItem1,
                this.ortBearbeitenToolStripMenuItem,
                this._ctxmnuBearbeitenOrtUmbenennen,
                this.toolStripMenuItem14,
                this.ortInKarteZeigenToolStripMenuItem});
            this.ctxMnuOrtGrid.Name = "contextMenuStrip1";
            this.ctxMnuOrtGrid.Size = new Size(167, 98);
            // 
            // ortLöschenToolStripMenuItem1
            // 
            this.ortLöschenToolStripMenuItem1.Image = Properties.Resources.DeleteHS;
            this.ortLöschenToolStripMenuItem1.Name = "ortLöschenToolStripMenuItem1";
            this.ortLöschenToolStripMenuItem1.Size = new Size(166, 22);
            this.ortLöschenToolStripMenuItem1.Text = "Ort löschen";
            this.ortLöschenToolStripMenuItem1.Click += new EventHandler(this.ortLöschenToolStripMenuItem1_Click);
            // 
            // ortBearbeitenToolStripMenuItem
            // 
            this.ortBearbeitenToolStripMenuItem.Image = Properties.Resources.EditTableHS;
            this.ortBearbeitenToolStripMenuItem.Name = "ortBearbeitenToolStripMenuItem";
            this.ortBearbeitenToolStripMenuItem.Size = new Size(166, 22);
            this.ortBearbeitenToolStripMenuItem.Text = "Ort bearbeiten";
            this.ortBearbeitenToolStripMenuItem.Click += new EventHandler(this.ortBearbeitenToolStripMenuItem_Click);
            // 
            // _ctxmnuBearbeitenOrtUmbenennen
            // 
            this._ctxmnuBearbeitenOrtUmbenennen.Name = "_ctxmnuBearbeitenOrtUmbenennen";
            this._ctxmnuBearbeitenOrtUmbenennen.Size = new Size(166, 22);
            this._ctxmnuBearbeitenOrtUmbenennen.Text = "Ort umbenennen";
            this._ctxmnuBearbeitenOrtUmbenennen.Click += new EventHandler(this.OrtUmbenennenToolStripMenuItemClick);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new Size(163, 6);
            // 
            // ortInKarteZeigenToolStripMenuItem
            // 
            this.ortInKarteZeigenToolStripMenuItem.Image = Properties.Resources.PublishToWebHS;
            this.ortInKarteZeigenToolStripMenuItem.Name = "ortInKarteZeigenToolStripMenuItem";
            this.ortInKarteZeigenToolStripMenuItem.Size = new Size(166, 22);
            this.ortInKarteZeigenToolStripMenuItem.Text = "Ort zeigen";
            this.ortInKarteZeigenToolStripMenuItem.Click += new EventHandler(this.ortInKarteZeigenToolStripMenuItem_Click);
            // 
            // _tabMetadata
            // 
            this._tabMetadata.Controls.Add(this.splitContainer2);
            this._tabMetadata.Location = new Point(4, 25);
            this._tabMetadata.Name = "_tabMetadata";
            this._tabMetadata.Padding = new Padding(3);
            this._tabMetadata.Size = new Size(1017, 449);
            this._tabMetadata.TabIndex = 5;
            this._tabMetadata.Text = "Metadaten";
            this._tabMetadata.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer2.Location = new Point(6, 6);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this._gridExif);
            this.splitContainer2.Panel1.Margin = new Padding(3);
            this.splitContainer2.Panel2.Controls.Add(this._gridIPTC);
            this.splitContainer2.Size = new Size(1005, 437);
            this.splitContainer2.SplitterDistance = 505;
            this.splitContainer2.TabIndex = 5;
            // 
            // _gridExif
            // 
            this._gridExif.AllowUserToAddRows = false;
            this._gridExif.AllowUserToDeleteRows = false;
            this._gridExif.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._gridExif.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._gridExif.EditMode = DataGridViewEditMode.EditProgrammatically;
            this._gridExif.Location = new Point(5, 5);
            this._gridExif.Margin = new Padding(5);
            this._gridExif.MultiSelect = false;
            this._gridExif.Name = "_gridExif";
            this._gridExif.ReadOnly = true;
            this._gridExif.RightToLeft = RightToLeft.No;
            this._gridExif.Size = new Size(495, 427);
            this._gridExif.TabIndex = 5;
            // 
            // _gridIPTC
            // 
            this._gridIPTC.AllowUserToAddRows = false;
            this._gridIPTC.AllowUserToDeleteRows = false;
            this._gridIPTC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._gridIPTC.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._gridIPTC.Location = new Point(5, 5);
            this._gridIPTC.Margin = new Padding(5);
            this._gridIPTC.Name = "_gridIPTC";
            this._gridIPTC.ReadOnly = true;
            this._gridIPTC.Size = new Size(486, 427);
            this._gridIPTC.TabIndex = 3;
            // 
            // _folderBrowserDialog
            // 
            this._folderBrowserDialog.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            // 
            // _mainMenu
            // 
            this._mainMenu.Items.AddRange(new ToolStripItem[] {
                this._mnuDatei,
                this._mnuBearbeiten,
                this._mnuAnsicht,
                this._mnuNavigation,
                this._mnuSprache,
                this._mnuHilfe});
            this._mainMenu.Location = new Point(0, 0);
            this._mainMenu.Name = "_mainMenu";
            this._mainMenu.Size = new Size(1045, 24);
            this._mainMenu.TabIndex = 9;
            this._mainMenu.Text = "menuStrip1";
            // 
            // _mnuDatei
            // 
            this._mnuDatei.DropDownItems.AddRange(new ToolStripItem[] {
                this._mnuDateiOeffnen,
                this.toolStripMenuItem1,
                this._mnuDateiGPSDateiImportieren,
                this._mnuDateiOrtsdefinitionEinlesen,
                this._mnuDateiBildverzeichnisEinlesen,
                this.toolStripMenuItem4,
                this._mnuDateiOrtsdefinitionSpeichern,
                this._mnuDateiOrtsdefinitionSpeichernUnter,
                this.toolStripMenuItem2,
                this._mnuDateiBeenden});
            this._mnuDatei.Name = "_mnuDatei";
            this._mnuDatei.Size = new Size(44, 20);
            this._mnuDatei.Text = "&Datei";
            // 
            // _mnuDateiOeffnen
            // 
            this._mnuDateiOeffnen.Image = Properties.Resources.openfolderHS;
            this._mnuDateiOeffnen.Name = "_mnuDateiOeffnen";
            this._mnuDateiOeffnen.ShortcutKeys = Keys.Control | Keys.O;
            this._mnuDateiOeffnen.Size = new Size(247, 22);
            this._mnuDateiOeffnen.Text = "&Bild öffnen...";
            this._mnuDateiOeffnen.Click += new EventHandler(this.MainMenuDateiOeffnenClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(244, 6);
            // 
            // _mnuDateiGPSDateiImportieren
            // 
            this._mnuDateiGPSDateiImportieren.Image = Properties.Resources.SearchWebHS1;
            this._mnuDateiGPSDateiImportieren.Name = "_mnuDateiGPSDateiImportieren";
            this._mnuDateiGPSDateiImportieren.ShortcutKeys = Keys.Control | Keys.D;
            this._mnuDateiGPSDateiImportieren.Size = new Size(247, 22);
            this._mnuDateiGPSDateiImportieren.Text = "&GPS-Datei importieren...";
            this._mnuDateiGPSDateiImportieren.Click += new EventHandler(this.NMeaImportierenToolStripMenuItemClick);
            // 
            // _mnuDateiOrtsdefinitionEinlesen
            // 
            this._mnuDateiOrtsdefinitionEinlesen.Image = Properties.Resources.OpenSelectedItemHS1;
            this._mnuDateiOrtsdefinitionEinlesen.Name = "_mnuDateiOrtsdefinitionEinlesen";
            this._mnuDateiOrtsdefinitionEinlesen.ShortcutKeys = Keys.Control | Keys.R;
            this._mnuDateiOrtsdefinitionEinlesen.Size = new Size(247, 22);
            this._mnuDateiOrtsdefinitionEinlesen.Text = "Ortsdefinition einlesen...";
            this._mnuDateiOrtsdefinitionEinlesen.Click += new EventHandler(this.ortsdefinitionEinlesenToolStripMenuItem_Click);
            // 
            // _mnuDateiBildverzeichnisEinlesen
            // 
            this._mnuDateiBildverzeichnisEinlesen.Image = Properties.Resources.MoveToFolderHS;
            this._mnuDateiBildverzeichnisEinlesen.Name = "_mnuDateiBildverzeichnisEinlesen";
            this._mnuDateiBildverzeichnisEinlesen.ShortcutKeys = Keys.Control | Keys.I;
            this._mnuDateiBildverzeichnisEinlesen.Size = new Size(247, 22);
            this._mnuDateiBildverzeichnisEinlesen.Text = "Bild&verzeichnis einlesen...";
            this._mnuDateiBildverzeichnisEinlesen.Click += new EventHandler(this.BildverzeichnisEinlesenToolStripMenuItemClick);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(244, 6);
            // 
            // _mnuDateiOrtsdefinitionSpeichern
            // 
            this._mnuDateiOrtsdefinitionSpeichern.Image = Properties.Resources.saveHS;
            this._mnuDateiOrtsdefinitionSpeichern.Name = "_mnuDateiOrtsdefinitionSpeichern";
            this._mnuDateiOrtsdefinitionSpeichern.ShortcutKeys = Keys.Control | Keys.S;
            this._mnuDateiOrtsdefinitionSpeichern.Size = new Size(247, 22);
            this._mnuDateiOrtsdefinitionSpeichern.Text = "Ortsdefinition speichern";
            this._mnuDateiOrtsdefinitionSpeichern.Click += new EventHandler(this.OrtsdefinitionSpeichernToolStripMenuItem1Click);
            // 
            // _mnuDateiOrtsdefinitionSpeichernUnter
            // 
            this._mnuDateiOrtsdefinitionSpeichernUnter.Enabled = false;
            this._mnuDateiOrtsdefinitionSpeichernUnter.Name = "_mnuDateiOrtsdefinitionSpeichernUnter";
            this._mnuDateiOrtsdefinitionSpeichernUnter.Size = new Size(247, 22);
            this._mnuDateiOrtsdefinitionSpeichernUnter.Text = "Ortsdefinition speichern unter...";
            this._mnuDateiOrtsdefinitionSpeichernUnter.Click += new EventHandler(this.OrtsdefinitionSpeichernToolStripMenuItemClick);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(244, 6);
            // 
            // _mnuDateiBeenden
            // 
            this._mnuDateiBeenden.Name = "_mnuDateiBeenden";
            this._mnuDateiBeenden.ShortcutKeys = Keys.Control | Keys.X;
            this._mnuDateiBeenden.Size = new Size(247, 22);
            this._mnuDateiBeenden.Text = "B&eenden";
            this._mnuDateiBeenden.Click += new EventHandler(this.ToolBarDateiBeendenClick);
            // 
            // _mnuBearbeiten
            // 
            this._mnuBearbeiten.DropDownItems.AddRange(new ToolStripItem[] {
                this._mnuBearbeitenBildLoeschen,
                this.toolStripMenuItem16,
                this._mnuBearbeitenKoordinatenlisteLeeren,
                this._mnuBearbeitenBildlisteLeeren,
                this.toolStripMenuItem3,
                this._mnuBearbeitenOrtDefinieren,
                this._mnuBearbeitenOrtUmbenennen,
                this._mnuBearbeitenOrtBearbeiten,
                this._mnuBearbeitenOrtLoeschen,
                this.toolStripMenuItem10,
                this._mnuBearbeiteneXIFUndIPTCSchreiben,
                this.toolStripMenuItem17,
                this._mnuBearbeitenortsnamenBeziehen,
                this._mnuBearbeitenbilderUndKoordinatenSynchronisieren,
                this.toolStripMenuItem18,
                this._mnuBearbeitenkamerazeitEichen});
            this._mnuBearbeiten.Name = "_mnuBearbeiten";
            this._mnuBearbeiten.Size = new Size(71, 20);
            this._mnuBearbeiten.Text = "&Bearbeiten";
            // 
            // _mnuBearbeitenBildLoeschen
            // 
            this._mnuBearbeitenBildLoeschen.Image = Properties.Resources.DeleteHS;
            this._mnuBearbeitenBildLoeschen.Name = "_mnuBearbeitenBildLoeschen";
            this._mnuBearbeitenBildLoeschen.Size = new Size(251, 22);
            this._mnuBearbeitenBildLoeschen.Text = "Bild löschen";
            this._mnuBearbeitenBildLoeschen.Click += new EventHandler(this.BildLöschenToolStripMenuItem1Click);
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new Size(248, 6);
            // 
            // _mnuBearbeitenKoordinatenlisteLeeren
            // 
            this._mnuBearbeitenKoordinatenlisteLeeren.Enabled = false;
            this._mnuBearbeitenKoordinatenlisteLeeren.Image = Properties.Resources.DeleteFolderKoord;
            this._mnuBearbeitenKoordinatenlisteLeeren.Name = "_mnuBearbeitenKoordinatenlisteLeeren";
            this._mnuBearbeitenKoordinatenlisteLeeren.Size = new Size(251, 22);
            this._mnuBearbeitenKoordinatenlisteLeeren.Text = "&Koordinatenliste leeren";
            this._mnuBearbeitenKoordinatenlisteLeeren.Click += new EventHandler(this.KoordinatenLeerenToolStripMenuItemClick);
            // 
            // _mnuBearbeitenBildlisteLeeren
            // 
            this._mnuBearbeitenBildlisteLeeren.Enabled = false;
            this._mnuBearbeitenBildlisteLeeren.Image = Properties.Resources.DeleteFolderBild1;
            this._mnuBearbeitenBildlisteLeeren.Name = "_mnuBearbeitenBildlisteLeeren";
            this._mnuBearbeitenBildlisteLeeren.Size = new Size(251, 22);
            this._mnuBearbeitenBildlisteLeeren.Text = "&Bildliste leeren";
            this._mnuBearbeitenBildlisteLeeren.Click += new EventHandler(this.BildlisteLeerenToolStripMenuItemClick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(248, 6);
            // 
            // _mnuBearbeitenOrtDefinieren
            // 
            this._mnuBearbeitenOrtDefinieren.Image = Properties.Resources.AlignTableCellMiddleLeftJustHS;
            this._mnuBearbeitenOrtDefinieren.Name = "_mnuBearbeitenOrtDefinieren";
            this._mnuBearbeitenOrtDefinieren.Size = new Size(251, 22);
            this._mnuBearbeitenOrtDefinieren.Text = "Ort definieren...";
            this._mnuBearbeitenOrtDefinieren.Click += new EventHandler(this.OrtDefinierenToolStripMenuItemClick);
            // 
            // _mnuBearbeitenOrtUmbenennen
            // 
            this._mnuBearbeitenOrtUmbenennen.Name = "_mnuBearbeitenOrtUmbenennen";
            this._mnuBearbeitenOrtUmbenennen.Size = new Size(251, 22);
            this._mnuBearbeitenOrtUmbenennen.Text = "Ort umbenennen...";
            this._mnuBearbeitenOrtUmbenennen.Click += new EventHandler(this.OrtUmbenennenToolStripMenuItemClick);
            // 
            // _mnuBearbeitenOrtBearbeiten
            // 
            this._mnuBearbeitenOrtBearbeiten.Name = "_mnuBearbeitenOrtBearbeiten";
            this._mnuBearbeitenOrtBearbeiten.Size = new Size(251, 22);
            this._mnuBearbeitenOrtBearbeiten.Text = "Ort bearbeiten...";
            this._mnuBearbeitenOrtBearbeiten.Click += new EventHandler(this.AktuellenOrtBearbeitenToolStripMenuItemClick);
            // 
            // _mnuBearbeitenOrtLoeschen
            // 
            this._mnuBearbeitenOrtLoeschen.Image = Properties.Resources.DeleteHS;
            this._mnuBearbeitenOrtLoeschen.Name = "_mnuBearbeitenOrtLoeschen";
            this._mnuBearbeitenOrtLoeschen.Size = new Size(251, 22);
            this._mnuBearbeitenOrtLoeschen.Text = "Ort löschen";
            this._mnuBearbeitenOrtLoeschen.Click += new EventHandler(this.OrtLöschenToolStripMenuItemClick);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new Size(248, 6);
            // 
            // _mnuBearbeiteneXIFUndIPTCSchreiben
            // 
            this._mnuBearbeiteneXIFUndIPTCSchreiben.Enabled = false;
            this._mnuBearbeiteneXIFUndIPTCSchreiben.Image = Properties.Resources.EditTableHS1;
            this._mnuBearbeiteneXIFUndIPTCSchreiben.Name = "_mnuBearbeiteneXIFUndIPTCSchreiben";
            this._mnuBearbeiteneXIFUndIPTCSchreiben.Size = new Size(251, 22);
            this._mnuBearbeiteneXIFUndIPTCSchreiben.Text = "EXIF und IPTC schreiben...";
            this._mnuBearbeiteneXIFUndIPTCSchreiben.Click += new EventHandler(this.eXIFUndIPTCSchreibenToolStripMenuItem_Click);
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new Size(248, 6);
            // 
            // _mnuBearbeitenortsnamenBeziehen
            // 
            this._mnuBearbeitenortsnamenBeziehen.Enabled = false;
            this._mnuBearbeitenortsnamenBeziehen.Image = Properties.Resources.Radius_75;
            this._mnuBearbeitenortsnamenBeziehen.Name = "_mnuBearbeitenortsnamenBeziehen";
            this._mnuBearbeitenortsnamenBeziehen.Size = new Size(251, 22);
            this._mnuBearbeitenortsnamenBeziehen.Text = "Ortsnamen beziehen";
            this._mnuBearbeitenortsnamenBeziehen.Click += new EventHandler(this.ortsnamenBeziehenToolStripMenuItem_Click);
            // 
            // _mnuBearbeitenbilderUndKoordinatenSynchronisieren
            // 
            this._mnuBearbeitenbilderUndKoordinatenSynchronisieren.Enabled = false;
            this._mnuBearbeitenbilderUndKoordinatenSynchronisieren.Image = Properties.Resources.Synch_2;
            this._mnuBearbeitenbilderUndKoordinatenSynchronisieren.Name = "_mnuBearbeitenbilderUndKoordinatenSynchronisieren";
            this._mnuBearbeitenbilderUndKoordinatenSynchronisieren.Size = new Size(251, 22);
            this._mnuBearbeitenbilderUndKoordinatenSynchronisieren.Text = "Bilder und Koordinaten verknüpfen";
            this._mnuBearbeitenbilderUndKoordinatenSynchronisieren.Click += new EventHandler(this.BilderUndKoordinatenSynchronisierenToolStripMenuItemClick);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Size = new Size(248, 6);
            // 
            // _mnuBearbeitenkamerazeitEichen
            // 
            this._mnuBearbeitenkamerazeitEichen.Image = Properties.Resources.ExpirationHS;
            this._mnuBearbeitenkamerazeitEichen.Name = "_mnuBearbeitenkamerazeitEichen";
            this._mnuBearbeitenkamerazeitEichen.Size = new Size(251, 22);
            this._mnuBearbeitenkamerazeitEichen.Text = "Kamerazeit eichen...";
            this._mnuBearbeitenkamerazeitEichen.Click += new EventHandler(this.KamerazeitEichenToolStripMenuItemClick);
            // 
            // _mnuAnsicht
            // 
            this._mnuAnsicht.Checked = true;
            this._mnuAnsicht.CheckState = CheckState.Checked;
            this._mnuAnsicht.DropDownItems.AddRange(new ToolStripItem[] {
                this._mnuAnsichtNurKoordinatenMitBildern,
                this._mnuAnsichtNurBilderMitKoordinaten,
                this.toolStripMenuItem6,
                this._mnuAnsichtbilderZuOrt,
                this._mnuAnsichtbilderZuDatum,
                this.toolStripMenuItem7,
                this._mnuAnsichtzeigeTrack});
            this._mnuAnsicht.Name = "_mnuAnsicht";
            this._mnuAnsicht.Size = new Size(54, 20);
            this._mnuAnsicht.Text = "&Ansicht";
            // 
            // _mnuAnsichtNurKoordinatenMitBildern
            // 
            this._mnuAnsichtNurKoordinatenMitBildern.Enabled = false;
            this._mnuAnsichtNurKoordinatenMitBildern.Name = "_mnuAnsichtNurKoordinatenMitBildern";
            this._mnuAnsichtNurKoordinatenMitBildern.Size = new Size(215, 22);
            this._mnuAnsichtNurKoordinatenMitBildern.Text = "Nur Koordinaten mit Bildern";
            this._mnuAnsichtNurKoordinatenMitBildern.Click += new EventHandler(this._mnuAnsichtNurKoordinatenMitBildern_Click);
            // 
            // _mnuAnsichtNurBilderMitKoordinaten
            // 
            this._mnuAnsichtNurBilderMitKoordinaten.Enabled = false;
            this._mnuAnsichtNurBilderMitKoordinaten.Name = "_mnuAnsichtNurBilderMitKoordinaten";
            this._mnuAnsichtNurBilderMitKoordinaten.Size = new Size(215, 22);
            this._mnuAnsichtNurBilderMitKoordinaten.Text = "Nur Bilder mit Koordinaten";
            this._mnuAnsichtNurBilderMitKoordinaten.Click += new EventHandler(this._mnuAnsichtNurBilderMitKoordinaten_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new Size(212, 6);
            // 
            // _mnuAnsichtbilderZuOrt
            // 
            this._mnuAnsichtbilderZuOrt.Name = "_mnuAnsichtbilderZuOrt";
            this._mnuAnsichtbilderZuOrt.Size = new Size(215, 22);
            this._mnuAnsichtbilderZuOrt.Text = "Bilder zu Ort...";
            this._mnuAnsichtbilderZuOrt.Click += new EventHandler(this.bilderZuOrtToolStripMenuItem_Click);
            // 
            // _mnuAnsichtbilderZuDatum
            // 
            this._mnuAnsichtbilderZuDatum.Name = "_mnuAnsichtbilderZuDatum";
            this._mnuAnsichtbilderZuDatum.Size = new Size(215, 22);
            this._mnuAnsichtbilderZuDatum.Text = "Bilder zu Datum...";
            this._mnuAnsichtbilderZuDatum.Click += new EventHandler(this.bilderZuDatumToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new Size(212, 6);
            // 
            // _mnuAnsichtzeigeTrack
            // 
            this._mnuAnsichtzeigeTrack.Enabled = false;
            this._mnuAnsichtzeigeTrack.Name = "_mnuAnsichtzeigeTrack";
            this._mnuAnsichtzeigeTrack.Size = new Size(215, 22);
            this._mnuAnsichtzeigeTrack.Text = "Zeige Track";
            this._mnuAnsichtzeigeTrack.Click += new EventHandler(this.zeigeTrackToolStripMenuItem_Click);
            // 
            // _mnuNavigation
            // 
            this._mnuNavigation.DropDownItems.AddRange(new ToolStripItem[] {
                this._mnuNavigationKoordinaten,
                this._mnuNavigationBilder,
                this._mnuNavigationGeheZuOrt});
            this._mnuNavigation.Name = "_mnuNavigation";
            this._mnuNavigation.Size = new Size(70, 20);
            this._mnuNavigation.Text = "&Navigation";
            // 
            // _mnuNavigationKoordinaten
            // 
            this._mnuNavigationKoordinaten.DropDownItems.AddRange(new ToolStripItem[] {
                this._mnuNavigationKoordinatenErste,
                this._mnuNavigationKoordinatenVorige,
                this._mnuNavigationKoordinatenNaechste,
                this._mnuNavigationKoordinatenLetzte,
                this.toolStripMenuItem8,
                this._mnuNavigationKoordinatenAusgewaehlte});
            this._mnuNavigationKoordinaten.Image = Properties.Resources.Koord;
            this._mnuNavigationKoordinaten.Name = "_mnuNavigationKoordinaten";
            this._mnuNavigationKoordinaten.Size = new Size(197, 22);
            this._mnuNavigationKoordinaten.Text = "Koordinaten";
            // 
            // _mnuNavigationKoordinatenErste
            // 
            this._mnuNavigationKoordinatenErste.Image = Properties.Resources.DataContainer_MoveFirsHS;
            this._mnuNavigationKoordinatenErste.Name = "_mnuNavigationKoordinatenErste";
            this._mnuNavigationKoordinatenErste.Size = new Size(147, 22);
            this._mnuNavigationKoordinatenErste.Text = "Erste";
            this._mnuNavigationKoordinatenErste.Click += new EventHandler(this.ErsteKoordinateToolStripMenuItemClick);
            // 
            // _mnuNavigationKoordinatenVorige
            // 
            this._mnuNavigationKoordinatenVorige.Image = Properties.Resources.DataContainer_MovePreviousHS;
            this._mnuNavigationKoordinatenVorige.Name = "_mnuNavigationKoordinatenVorige";
            this._mnuNavigationKoordinatenVorige.Size = new Size(147, 22);
            this._mnuNavigationKoordinatenVorige.Text = "Vorige";
            this._mnuNavigationKoordinatenVorige.Click += new EventHandler(this.VorigeKoordinateToolStripMenuItemClick);
            // 
            // _mnuNavigationKoordinatenNaechste
            // 
            this._mnuNavigationKoordinatenNaechste.Image = Properties.Resources.DataContainer_MoveNextHS;
            this._mnuNavigationKoordinatenNaechste.Name = "_mnuNavigationKoordinatenNaechste";
            this._mnuNavigationKoordinatenNaechste.Size = new Size(147, 22);
            this._mnuNavigationKoordinatenNaechste.Text = "Nächste";
            this._mnuNavigationKoordinatenNaechste.Click += new EventHandler(this.NächsteKoordinateToolStripMenuItemClick);
            // 
            // _mnuNavigationKoordinatenLetzte
            // 
            this._mnuNavigationKoordinatenLetzte.Image = Properties.Resources.DataContainer_MoveLastHS;
            this._mnuNavigationKoordinatenLetzte.Name = "_mnuNavigationKoordinatenLetzte";
            this._mnuNavigationKoordinatenLetzte.Size = new Size(147, 22);
            this._mnuNavigationKoordinatenLetzte.Text = "Letzte";
            this._mnuNavigationKoordinatenLetzte.Click += new EventHandler(this.letzteKoordinateToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new Size(144, 6);
            // 
            // _mnuNavigationKoordinatenAusgewaehlte
            // 
            this._mnuNavigationKoordinatenAusgewaehlte.Image = Properties.Resources.Koord1;
            this._mnuNavigationKoordinatenAusgewaehlte.Name = "_mnuNavigationKoordinatenAusgewaehlte";
            this._mnuNavigationKoordinatenAusgewaehlte.Size = new Size(147, 22);
            this._mnuNavigationKoordinatenAusgewaehlte.Text = "Ausgewählte";
            this._mnuNavigationKoordinatenAusgewaehlte.Click += new EventHandler(this.ZeigeKoordinateToolStripMenuItemClick);
            // 
            // _mnuNavigationBilder
            // 
            this._mnuNavigationBilder.DropDownItems.AddRange(new ToolStripItem[] {
                this._mnuNavigationBilderErstes,
                this._mnuNavigationBilderVoriges,
                this._mnuNavigationBilderNaechstes,
                this._mnuNavigationBilderLetztes,
                this.toolStripMenuItem5,
                this._mnuNavigationBilderAusgewaehltes});
            this._mnuNavigationBilder.Image = Properties.Resources.InsertPictureHS;
            this._mnuNavigationBilder.Name = "_mnuNavigationBilder";
            this._mnuNavigationBilder.Size = new Size(197, 22);
            this._mnuNavigationBilder.Text = "Bilder";
            // 
            // _mnuNavigationBilderErstes
            // 
            this._mnuNavigationBilderErstes.Image = Properties.Resources.DataContainer_MoveFirsHS;
            this._mnuNavigationBilderErstes.Name = "_mnuNavigationBilderErstes";
            this._mnuNavigationBilderErstes.Size = new Size(152, 22);
            this._mnuNavigationBilderErstes.Text = "Erstes";
            this._mnuNavigationBilderErstes.Click += new EventHandler(this.ErstesBildToolStripMenuItemClick);
            // 
            // _mnuNavigationBilderVoriges
            // 
            this._mnuNavigationBilderVoriges.Image = Properties.Resources.DataContainer_MovePreviousHS;
            this._mnuNavigationBilderVoriges.Name = "_mnuNavigationBilderVoriges";
            this._mnuNavigationBilderVoriges.Size = new Size(152, 22);
            this._mnuNavigationBilderVoriges.Text = "Voriges";
            this._mnuNavigationBilderVoriges.Click += new EventHandler(this.VorigesBildToolStripMenuItemClick);
            // 
            // _mnuNavigationBilderNaechstes
            // 
            this._mnuNavigationBilderNaechstes.Image = Properties.Resources.DataContainer_MoveNextHS;
            this._mnuNavigationBilderNaechstes.Name = "_mnuNavigationBilderNaechstes";
            this._mnuNavigationBilderNaechstes.Size = new Size(152, 22);
            this._mnuNavigationBilderNaechstes.Text = "Nächstes";
            this._mnuNavigationBilderNaechstes.Click += new EventHandler(this.NächstesBildToolStripMenuItemClick);
            // 
            // _mnuNavigationBilderLetztes
            // 
            this._mnuNavigationBilderLetztes.Image = Properties.Resources.DataContainer_MoveLastHS;
            this._mnuNavigationBilderLetztes.Name = "_mnuNavigationBilderLetztes";
            this._mnuNavigationBilderLetztes.Size = new Size(152, 22);
            this._mnuNavigationBilderLetztes.Text = "Letztes";
            this._mnuNavigationBilderLetztes.Click += new EventHandler(this.LetztesBildToolStripMenuItemClick);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new Size(149, 6);
            // 
            // _mnuNavigationBilderAusgewaehltes
            // 
            this._mnuNavigationBilderAusgewaehltes.Image = Properties.Resources.InsertPictureHS1;
            this._mnuNavigationBilderAusgewaehltes.Name = "_mnuNavigationBilderAusgewaehltes";
            this._mnuNavigationBilderAusgewaehltes.Size = new Size(152, 22);
            this._mnuNavigationBilderAusgewaehltes.Text = "Ausgewähltes";
            this._mnuNavigationBilderAusgewaehltes.Click += new EventHandler(this.AusgewaehltesBildToolStripMenuItemClick);
            // 
            // _mnuNavigationGeheZuOrt
            // 
            this._mnuNavigationGeheZuOrt.Image = Properties.Resources.AlignTableCellMiddleLeftJustHS1;
            this._mnuNavigationGeheZuOrt.Name = "_mnuNavigationGeheZuOrt";
            this._mnuNavigationGeheZuOrt.ShortcutKeys = Keys.Control | Keys.G;
            this._mnuNavigationGeheZuOrt.Size = new Size(197, 22);
            this._mnuNavigationGeheZuOrt.Text = "Gehe zu Ort...";
            this._mnuNavigationGeheZuOrt.Click += new EventHandler(this.OrteToolStripMenuItemClick);
            // 
            // _mnuSprache
            // 
            this._mnuSprache.DropDownItems.AddRange(new ToolStripItem[] {
                this._mnuSpracheDeutsch,
                this._mnuSpracheEnglisch,
                this._mnuSpracheFranzoesisch,
                this._mnuSpracheSpanisch,
                this._mnuSpracheItalienisch});
            this._mnuSprache.Name = "_mnuSprache";
            this._mnuSprache.Size = new Size(58, 20);
            this._mnuSprache.Text = "&Sprache";
            // 
            // _mnuSpracheDeutsch
            // 
            this._mnuSpracheDeutsch.Image = Properties.Resources._57_Language_DE1;
            this._mnuSpracheDeutsch.Name = "_mnuSpracheDeutsch";
            this._mnuSpracheDeutsch.Size = new Size(141, 22);
            this._mnuSpracheDeutsch.Text = "Deutsch";
            this._mnuSpracheDeutsch.Click += new EventHandler(this.spracheToolStripMenuItem_Click);
            // 
            // _mnuSpracheEnglisch
            // 
            this._mnuSpracheEnglisch.Image = Properties.Resources._58_Language_EN;
            this._mnuSpracheEnglisch.Name = "_mnuSpracheEnglisch";
            this._mnuSpracheEnglisch.Size = new Size(141, 22);
            this._mnuSpracheEnglisch.Text = "Englisch";
            this._mnuSpracheEnglisch.Click += new EventHandler(this.englischToolStripMenuItem_Click);
            // 
            // _mnuSpracheFranzoesisch
            // 
            this._mnuSpracheFranzoesisch.Image = Properties.Resources._60_Language_FR;
            this._mnuSpracheFranzoesisch.Name = "_mnuSpracheFranzoesisch";
            this._mnuSpracheFranzoesisch.Size = new Size(141, 22);
            this._mnuSpracheFranzoesisch.Text = "Französisch";
            this._mnuSpracheFranzoesisch.Click += new EventHandler(this.französischToolStripMenuItem_Click);
            // 
            // _mnuSpracheSpanisch
            // 
            this._mnuSpracheSpanisch.Image = Properties.Resources._59_Language_ES;
            this._mnuSpracheSpanisch.Name = "_mnuSpracheSpanisch";
            this._mnuSpracheSpanisch.Size = new Size(141, 22);
            this._mnuSpracheSpanisch.Text = "Spanisch";
            this._mnuSpracheSpanisch.Click += new EventHandler(this.spanischToolStripMenuItem_Click);
            // 
            // _mnuSpracheItalienisch
            // 
            this._mnuSpracheItalienisch.Image = Properties.Resources._56_Language_IT;
            this._mnuSpracheItalienisch.Name = "_mnuSpracheItalienisch";
            this._mnuSpracheItalienisch.Size = new Size(141, 22);
            this._mnuSpracheItalienisch.Text = "Italienisch";
            this._mnuSpracheItalienisch.Click += new EventHandler(this.italienischToolStripMenuItem_Click);
            // 
            // _mnuHilfe
            // 
            this._mnuHilfe.DropDownItems.AddRange(new ToolStripItem[] {
                this._mnuHilfeUeber,
                this.toolStripMenuItem9,
                this._mnuHilfeInhalt,
                this._mnuHilfeSuchen});
            this._mnuHilfe.Name = "_mnuHilfe";
            this._mnuHilfe.Size = new Size(40, 20);
            this._mnuHilfe.Text = "&Hilfe";
            // 
            // _mnuHilfeUeber
            // 
            this._mnuHilfeUeber.Image = Properties.Resources.Help;
            this._mnuHilfeUeber.Name = "_mnuHilfeUeber";
            this._mnuHilfeUeber.Size = new Size(153, 22);
            this._mnuHilfeUeber.Text = "Über mivenia...";
            this._mnuHilfeUeber.Click += new EventHandler(this._mainMenu_HilfeUeber_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new Size(150, 6);
            // 
            // _mnuHilfeInhalt
            // 
            this._mnuHilfeInhalt.Image = Properties.Resources.Book_angleHS;
            this._mnuHilfeInhalt.Name = "_mnuHilfeInhalt";
            this._mnuHilfeInhalt.Size = new Size(153, 22);
            this._mnuHilfeInhalt.Text = "Inhalt...";
            this._mnuHilfeInhalt.Click += new EventHandler(this._mnuHilfeInhalt_Click);
            // 
            // _mnuHilfeSuchen
            // 
            this._mnuHilfeSuchen.Image = Properties.Resources.ZoomHS;
            this._mnuHilfeSuchen.Name = "_mnuHilfeSuchen";
            this._mnuHilfeSuchen.Size = new Size(153, 22);
            this._mnuHilfeSuchen.Text = "Suchen...";
            this._mnuHilfeSuchen.Click += new EventHandler(this._mnuHilfeSuchen_Click);
            // 
            // _statusBar
            // 
            this._statusBar.Items.AddRange(new ToolStripItem[] {
                this._statusbarIconLANDisconnected,
                this._statusbarIconConnected,
                this._statusBarIconGeoNames,
                this._statusBarIconSynch,
                this.toolStripStatusLabel2,
                this._statusBarLabelDatei,
                this.toolStripStatusLabel3,
                this._statusBarLabelOrte,
                this._statusBarLabelLaengengrad,
                this._statusBarLabelBreitengrad,
                this._statusBarLabelZeitpunkt,
                this.toolStripStatusLabel1,
                this._statusBarLabelAnzahlGPS,
                this._statusBarLabelWeglaenge,
                this._statusBarLabelAnzahlOrte,
                this._statusBarLabelAnzahlBilder,
                this._statusBarLabelInfo,
                this._toolbarProgressCancel,
                this._toolbarProgressMessage,
                this._toolbarProgress});
            this._statusBar.Location = new Point(0, 544);
            this._statusBar.Name = "_statusBar";
            this._statusBar.Size = new Size(1045, 22);
            this._statusBar.TabIndex = 11;
            this._statusBar.Text = "statusStrip1";
            // 
            // _statusbarIconLANDisconnected
            // 
            this._statusbarIconLANDisconnected.BackColor = SystemColors.MenuBar;
            this._statusbarIconLANDisconnected.Image = Properties.Resources.Warning;
            this._statusbarIconLANDisconnected.Name = "_statusbarIconLANDisconnected";
            this._statusbarIconLANDisconnected.Size = new Size(91, 17);
            this._statusbarIconLANDisconnected.Text = "Kein Netzwerk";
            this._statusbarIconLANDisconnected.Visible = false;
            // 
            // _statusbarIconConnected
            // 
            this._statusbarIconConnected.BackColor = SystemColors.MenuBar;
            this._statusbarIconConnected.Image = ((Image)(resources.GetObject("_statusbarIconConnected.Image")));
            this._statusbarIconConnected.Name = "_statusbarIconConnected";
            this._statusbarIconConnected.Size = new Size(100, 17);
            this._statusbarIconConnected.Text = "Netz verbunden";
            this._statusbarIconConnected.Visible = false;
            // 
            // _statusBarIconGeoNames
            // 
            this._statusBarIconGeoNames.BackColor = SystemColors.MenuBar;
            this._statusBarIconGeoNames.Name = "_statusBarIconGeoNames";
            this._statusBarIconGeoNames.Size = new Size(63, 17);
            this._statusBarIconGeoNames.Text = " Ortsnamen";
            this._statusBarIconGeoNames.TextAlign = ContentAlignment.MiddleLeft;
            this._statusBarIconGeoNames.Visible = false;
            // 
            // _statusBarIconSynch
            // 
            this._statusBarIconSynch.BackColor = SystemColors.MenuBar;
            this._statusBarIconSynch.Image = Properties.Resources.Synch_21;
            this._statusBarIconSynch.Name = "_statusBarIconSynch";
            this._statusBarIconSynch.Size = new Size(26, 17);
            this._statusBarIconSynch.Text = " ";
            this._statusBarIconSynch.TextAlign = ContentAlignment.MiddleLeft;
            this._statusBarIconSynch.Visible = false;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BackColor = SystemColors.MenuBar;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(475, 17);
            this.toolStripStatusLabel2.Spring = true;
            this.toolStripStatusLabel2.Text = " ";
            // 
            // _statusBarLabelDatei
            // 
            this._statusBarLabelDatei.BackColor = SystemColors.MenuBar;
            this._statusBarLabelDatei.Name = "_statusBarLabelDatei";
            this._statusBarLabelDatei.Size = new Size(10, 17);
            this._statusBarLabelDatei.Text = " ";
            this._statusBarLabelDatei.Visible = false;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.BackColor = SystemColors.MenuBar;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new Size(475, 17);
            this.toolStripStatusLabel3.Spring = true;
            this.toolStripStatusLabel3.Text = " ";
            // 
            // _statusBarLabelOrte
            // 
            this._statusBarLabelOrte.BackColor = SystemColors.MenuBar;
            this._statusBarLabelOrte.Name = "_statusBarLabelOrte";
            this._statusBarLabelOrte.Size = new Size(10, 17);
            this._statusBarLabelOrte.Text = " ";
            this._statusBarLabelOrte.Visible = false;
            // 
            // _statusBarLabelLaengengrad
            // 
            this._statusBarLabelLaengengrad.BackColor = SystemColors.MenuBar;
            this._statusBarLabelLaengengrad.Name = "_statusBarLabelLaengengrad";
            this._statusBarLabelLaengengrad.Size = new Size(10, 17);
            this._statusBarLabelLaengengrad.Text = " ";
            // 
            // _statusBarLabelBreitengrad
            // 
            this._statusBarLabelBreitengrad.BackColor = SystemColors.MenuBar;
            this._statusBarLabelBreitengrad.Name = "_statusBarLabelBreitengrad";
            this._statusBarLabelBreitengrad.Size = new Size(10, 17);
            this._statusBarLabelBreitengrad.Text = " ";
            // 
            // _statusBarLabelZeitpunkt
            // 
            this._statusBarLabelZeitpunkt.BackColor = SystemColors.MenuBar;
            this._statusBarLabelZeitpunkt.Name = "_statusBarLabelZeitpunkt";
            this._statusBarLabelZeitpunkt.Size = new Size(10, 17);
            this._statusBarLabelZeitpunkt.Text = " ";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BackColor = SystemColors.MenuBar;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(274, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = " ";
            this.toolStripStatusLabel1.Visible = false;
            // 
            // _statusBarLabelAnzahlGPS
            // 
            this._statusBarLabelAnzahlGPS.BackColor = SystemColors.MenuBar;
            this._statusBarLabelAnzahlGPS.Name = "_statusBarLabelAnzahlGPS";
            this._statusBarLabelAnzahlGPS.Size = new Size(10, 17);
            this._statusBarLabelAnzahlGPS.Text = " ";
            // 
            // _statusBarLabelWeglaenge
            // 
            this._statusBarLabelWeglaenge.BackColor = SystemColors.MenuBar;
            this._statusBarLabelWeglaenge.Name = "_statusBarLabelWeglaenge";
            this._statusBarLabelWeglaenge.Size = new Size(10, 17);
            this._statusBarLabelWeglaenge.Text = " ";
            // 
            // _statusBarLabelAnzahlOrte
            // 
            this._statusBarLabelAnzahlOrte.BackColor = SystemColors.MenuBar;
            this._statusBarLabelAnzahlOrte.Name = "_statusBarLabelAnzahlOrte";
            this._statusBarLabelAnzahlOrte.Size = new Size(10, 17);
            this._statusBarLabelAnzahlOrte.Text = " ";
            // 
            // _statusBarLabelAnzahlBilder
            // 
            this._statusBarLabelAnzahlBilder.BackColor = SystemColors.MenuBar;
            this._statusBarLabelAnzahlBilder.Name = "_statusBarLabelAnzahlBilder";
            this._statusBarLabelAnzahlBilder.Size = new Size(10, 17);
            this._statusBarLabelAnzahlBilder.Text = " ";
            // 
            // _statusBarLabelInfo
            // 
            this._statusBarLabelInfo.BackColor = SystemColors.MenuBar;
            this._statusBarLabelInfo.Name = "_statusBarLabelInfo";
            this._statusBarLabelInfo.Size = new Size(10, 17);
            this._statusBarLabelInfo.Text = " ";
            // 
            // _toolbarProgressCancel
            // 
            this._toolbarProgressCancel.BackColor = SystemColors.MenuBar;
            this._toolbarProgressCancel.Image = ((Image)(resources.GetObject("_toolbarProgressCancel.Image")));
            this._toolbarProgressCancel.Name = "_toolbarProgressCancel";
            this._toolbarProgressCancel.Size = new Size(16, 17);
            this._toolbarProgressCancel.Visible = false;
            // 
            // _toolbarProgressMessage
            // 
            this._toolbarProgressMessage.BackColor = SystemColors.MenuBar;
            this._toolbarProgressMessage.Name = "_toolbarProgressMessage";
            this._toolbarProgressMessage.Size = new Size(10, 17);
            this._toolbarProgressMessage.Text = " ";
            this._toolbarProgressMessage.Visible = false;
            // 
            // _toolbarProgress
            // 
            this._toolbarProgress.Name = "_toolbarProgress";
            this._toolbarProgress.Size = new Size(100, 16);
            this._toolbarProgress.Visible = false;
            // 
            // _toolBar
            // 
            this._toolBar.Dock = DockStyle.Bottom;
            this._toolBar.Items.AddRange(new ToolStripItem[] {
                this._toolbarButtonBrowserBack,
                this._toolbarButtonBrowserForward,
                this.toolStripSeparator6,
                this._toolBarLabelEntfernung,
                this._toolBartextBoxStepDistance,
                this.toolStripSeparator5,
                this._tbbBildKoordinate,
                this._toolbarButtonFirst,
                this._toolbarButtonPrev,
                this._toolBartextBoxAktuellerIndex,
                this._toolbarButtonNext,
                this._toolBarButtonLast,
                this._toolbarSeparator1,
                this._toolBarLabelZoomstufe,
                this._toolBarComboZoom,
                this._toolBarLabelKartentyp,
                this._toolBarComboTyp,
                this._toolbarSeparator2,
                this._toolbarLabelUnschaerfe,
                this._toolBarTextboxUnschaerfe,
                this.toolStripSeparator1,
                this._toolbarButtonPointer,
                this._toolbarButtonPan,
                this.toolStripSeparator4,
                this._toolbarButtonZoomArea,
                this._toolbarButtonMagnifier,
                this._toolbarButtonFit,
                this._toolbarButtonFullImage,
                this.toolStripSeparator2,
                this._toolbarButtonRotateCW,
                this._toolbarButtonRotateCCW,
                this.toolStripSeparator3,
                this._toolbarButtonDeleteImage});
            this._toolBar.Location = new Point(0, 519);
            this._toolBar.Name = "_toolBar";
            this._toolBar.Size = new Size(1045, 25);
            this._toolBar.TabIndex = 12;
            this._toolBar.Text = "toolStrip1";
            // 
            // _toolbarButtonBrowserBack
            // 
            this._toolbarButtonBrowserBack.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonBrowserBack.Image = ((Image)(resources.GetObject("_toolbarButtonBrowserBack.Image")));
            this._toolbarButtonBrowserBack.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonBrowserBack.Name = "_toolbarButtonBrowserBack";
            this._toolbarButtonBrowserBack.Size = new Size(23, 22);
            this._toolbarButtonBrowserBack.Text = "toolStripButton1";
            this._toolbarButtonBrowserBack.Click += new EventHandler(this._toolbarButtonBrowserBack_Click);
            // 
            // _toolbarButtonBrowserForward
            // 
            this._toolbarButtonBrowserForward.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonBrowserForward.Image = ((Image)(resources.GetObject("_toolbarButtonBrowserForward.Image")));
            this._toolbarButtonBrowserForward.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonBrowserForward.Name = "_toolbarButtonBrowserForward";
            this._toolbarButtonBrowserForward.Size = new Size(23, 22);
            this._toolbarButtonBrowserForward.Text = "toolStripButton1";
            this._toolbarButtonBrowserForward.Click += new EventHandler(this._toolbarButtonBrowserForward_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 25);
            // 
            // _toolBarLabelEntfernung
            // 
            this._toolBarLabelEntfernung.Name = "_toolBarLabelEntfernung";
            this._toolBarLabelEntfernung.Size = new Size(80, 22);
            this._toolBarLabelEntfernung.Text = "Entfernung [m]";
            // 
            // _toolBartextBoxStepDistance
            // 
            this._toolBartextBoxStepDistance.Name = "_toolBartextBoxStepDistance";
            this._toolBartextBoxStepDistance.Size = new Size(50, 25);
            this._toolBartextBoxStepDistance.Text = "50";
            this._toolBartextBoxStepDistance.TextBoxTextAlign = HorizontalAlignment.Center;
            this._toolBartextBoxStepDistance.LostFocus += new EventHandler(this._toolbartextBoxStepDistance_LostFocus);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 25);
            // 
            // _tbbBildKoordinate
            // 
            this._tbbBildKoordinate.BackColor = SystemColors.MenuBar;
            this._tbbBildKoordinate.Name = "_tbbBildKoordinate";
            this._tbbBildKoordinate.Size = new Size(26, 22);
            this._tbbBildKoordinate.Text = " Bild";
            // 
            // _toolbarButtonFirst
            // 
            this._toolbarButtonFirst.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonFirst.Image = ((Image)(resources.GetObject("_toolbarButtonFirst.Image")));
            this._toolbarButtonFirst.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonFirst.Name = "_toolbarButtonFirst";
            this._toolbarButtonFirst.Size = new Size(23, 22);
            this._toolbarButtonFirst.Click += new EventHandler(this._toolbarButtonFirst_Click);
            // 
            // _toolbarButtonPrev
            // 
            this._toolbarButtonPrev.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonPrev.Image = ((Image)(resources.GetObject("_toolbarButtonPrev.Image")));
            this._toolbarButtonPrev.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonPrev.Name = "_toolbarButtonPrev";
            this._toolbarButtonPrev.Size = new Size(23, 22);
            this._toolbarButtonPrev.Click += new EventHandler(this._toolbarButtonPrev_Click);
            // 
            // _toolBartextBoxAktuellerIndex
            // 
            this._toolBartextBoxAktuellerIndex.Name = "_toolBartextBoxAktuellerIndex";
            this._toolBartextBoxAktuellerIndex.Size = new Size(50, 25);
            this._toolBartextBoxAktuellerIndex.TextBoxTextAlign = HorizontalAlignment.Center;
            this._toolBartextBoxAktuellerIndex.KeyDown += new KeyEventHandler(this._toolBartextBoxAktuellerIndex_KeyDown);
            this._toolBartextBoxAktuellerIndex.LostFocus += new EventHandler(this._toolBartextBoxAktuellerIndex_LostFocus);
            // 
            // _toolbarButtonNext
            // 
            this._toolbarButtonNext.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonNext.Image = ((Image)(resources.GetObject("_toolbarButtonNext.Image")));
            this._toolbarButtonNext.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonNext.Name = "_toolbarButtonNext";
            this._toolbarButtonNext.Size = new Size(23, 22);
            this._toolbarButtonNext.Click += new EventHandler(this._toolbarButtonNext_Click);
            // 
            // _toolBarButtonLast
            // 
            this._toolBarButtonLast.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolBarButtonLast.Image = ((Image)(resources.GetObject("_toolBarButtonLast.Image")));
            this._toolBarButtonLast.ImageTransparentColor = Color.Magenta;
            this._toolBarButtonLast.Name = "_toolBarButtonLast";
            this._toolBarButtonLast.Size = new Size(23, 22);
            this._toolBarButtonLast.Text = "toolStripButton1";
            this._toolBarButtonLast.Click += new EventHandler(this._toolBarButtonLast_Click);
            // 
            // _toolbarSeparator1
            // 
            this._toolbarSeparator1.Name = "_toolbarSeparator1";
            this._toolbarSeparator1.Size = new Size(6, 25);
            // 
            // _toolBarLabelZoomstufe
            // 
            this._toolBarLabelZoomstufe.Name = "_toolBarLabelZoomstufe";
            this._toolBarLabelZoomstufe.Size = new Size(58, 22);
            this._toolBarLabelZoomstufe.Text = "Zoomstufe";
            // 
            // _toolBarComboZoom
            // 
            this._toolBarComboZoom.DropDownWidth = 30;
            this._toolBarComboZoom.Items.AddRange(new object[] {
                "1", "2", "3", "4", "5", "6", "7", "8", "9", "10",
                "11", "12", "13", "14", "15", "16", "17", "18", "19", "20"});
            this._toolBarComboZoom.MergeAction = MergeAction.Insert;
            this._toolBarComboZoom.Name = "_toolBarComboZoom";
            this._toolBarComboZoom.Size = new Size(75, 25);
            this._toolBarComboZoom.Text = "15";
            this._toolBarComboZoom.TextChanged += new EventHandler(this._toolBarComboZoom_TextChanged);
            // 
            // _toolBarLabelKartentyp
            // 
            this._toolBarLabelKartentyp.Name = "_toolBarLabelKartentyp";
            this._toolBarLabelKartentyp.Size = new Size(55, 22);
            this._toolBarLabelKartentyp.Text = "Kartentyp";
            // 
            // _toolBarComboTyp
            // 
            this._toolBarComboTyp.Items.AddRange(new object[] {
                "Normal",
                "Satellit",
                "Hybrid"});
            this._toolBarComboTyp.Name = "_toolBarComboTyp";
            this._toolBarComboTyp.Size = new Size(80, 25);
            this._toolBarComboTyp.Text = "Hybrid";
            this._toolBarComboTyp.SelectedIndexChanged += new EventHandler(this._toolBarComboTyp_SelectedIndexChanged);
            // 
            // _toolbarSeparator2
            // 
            this._toolbarSeparator2.Name = "_toolbarSeparator2";
            this._toolbarSeparator2.Size = new Size(6, 25);
            // 
            // _toolbarLabelUnschaerfe
            // 
            this._toolbarLabelUnschaerfe.Name = "_toolbarLabelUnschaerfe";
            this._toolbarLabelUnschaerfe.Size = new Size(72, 22);
            this._toolbarLabelUnschaerfe.Text = "Unschärfe [s]";
            // 
            // _toolBarTextboxUnschaerfe
            // 
            this._toolBarTextboxUnschaerfe.Name = "_toolBarTextboxUnschaerfe";
            this._toolBarTextboxUnschaerfe.Size = new Size(50, 25);
            this._toolBarTextboxUnschaerfe.Text = "30";
            this._toolBarTextboxUnschaerfe.TextBoxTextAlign = HorizontalAlignment.Center;
            this._toolBarTextboxUnschaerfe.LostFocus += new EventHandler(this._toolBarTextboxUnschaerfe_LostFocus);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // _toolbarButtonPointer
            // 
            this._toolbarButtonPointer.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonPointer.Image = ((Image)(resources.GetObject("_toolbarButtonPointer.Image")));
            this._toolbarButtonPointer.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonPointer.Name = "_toolbarButtonPointer";
            this._toolbarButtonPointer.Size = new Size(23, 22);
            this._toolbarButtonPointer.Text = "toolStripButton1";
            this._toolbarButtonPointer.Visible = false;
            this._toolbarButtonPointer.Click += new EventHandler(this._toolBarButtonPointer_Click);
            // 
            // _toolbarButtonPan
            // 
            this._toolbarButtonPan.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonPan.Image = ((Image)(resources.GetObject("_toolbarButtonPan.Image")));
            this._toolbarButtonPan.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonPan.Name = "_toolbarButtonPan";
            this._toolbarButtonPan.Size = new Size(23, 22);
            this._toolbarButtonPan.Text = "toolStripButton1";
            this._toolbarButtonPan.Visible = false;
            this._toolbarButtonPan.Click += new EventHandler(this._toolbarButtonPan_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 25);
            // 
            // _toolbarButtonZoomArea
            // 
            this._toolbarButtonZoomArea.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonZoomArea.Image = ((Image)(resources.GetObject("_toolbarButtonZoomArea.Image")));
            this._toolbarButtonZoomArea.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonZoomArea.Name = "_toolbarButtonZoomArea";
            this._toolbarButtonZoomArea.Size = new Size(23, 22);
            this._toolbarButtonZoomArea.Text = "toolStripButton1";
            this._toolbarButtonZoomArea.Visible = false;
            this._toolbarButtonZoomArea.Click += new EventHandler(this._toolbarButtonZoomArea_Click);
            // 
            // _toolbarButtonMagnifier
            // 
            this._toolbarButtonMagnifier.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonMagnifier.Image = ((Image)(resources.GetObject("_toolbarButtonMagnifier.Image")));
            this._toolbarButtonMagnifier.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonMagnifier.Name = "_toolbarButtonMagnifier";
            this._toolbarButtonMagnifier.Size = new Size(23, 22);
            this._toolbarButtonMagnifier.Text = "toolStripButton1";
            this._toolbarButtonMagnifier.Visible = false;
            this._toolbarButtonMagnifier.Click += new EventHandler(this._toolbarButtonMagnifier_Click);
            // 
            // _toolbarButtonFit
            // 
            this._toolbarButtonFit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonFit.Image = ((Image)(resources.GetObject("_toolbarButtonFit.Image")));
            this._toolbarButtonFit.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonFit.Name = "_toolbarButtonFit";
            this._toolbarButtonFit.Size = new Size(23, 22);
            this._toolbarButtonFit.Text = "toolStripButton1";
            this._toolbarButtonFit.Visible = false;
            this._toolbarButtonFit.Click += new EventHandler(this._toolbarButtonFit_Click);
            // 
            // _toolbarButtonFullImage
            // 
            this._toolbarButtonFullImage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonFullImage.Image = ((Image)(resources.GetObject("_toolbarButtonFullImage.Image")));
            this._toolbarButtonFullImage.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonFullImage.Name = "_toolbarButtonFullImage";
            this._toolbarButtonFullImage.Size = new Size(23, 22);
            this._toolbarButtonFullImage.Text = "toolStripButton1";
            this._toolbarButtonFullImage.Visible = false;
            this._toolbarButtonFullImage.Click += new EventHandler(this._toolbarButtonFullImage_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // _toolbarButtonRotateCW
            // 
            this._toolbarButtonRotateCW.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonRotateCW.Image = ((Image)(resources.GetObject("_toolbarButtonRotateCW.Image")));
            this._toolbarButtonRotateCW.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonRotateCW.Name = "_toolbarButtonRotateCW";
            this._toolbarButtonRotateCW.Size = new Size(23, 22);
            this._toolbarButtonRotateCW.Text = "toolStripButton1";
            this._toolbarButtonRotateCW.Visible = false;
            this._toolbarButtonRotateCW.Click += new EventHandler(this._toolBarButtonRotateCW_Click);
            // 
            // _toolbarButtonRotateCCW
            // 
            this._toolbarButtonRotateCCW.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonRotateCCW.Image = ((Image)(resources.GetObject("_toolbarButtonRotateCCW.Image")));
            this._toolbarButtonRotateCCW.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonRotateCCW.Name = "_toolbarButtonRotateCCW";
            this._toolbarButtonRotateCCW.Size = new Size(23, 22);
            this._toolbarButtonRotateCCW.Text = "toolStripButton1";
            this._toolbarButtonRotateCCW.Visible = false;
            this._toolbarButtonRotateCCW.Click += new EventHandler(this._toolBarButtonRotateCCW_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // _toolbarButtonDeleteImage
            // 
            this._toolbarButtonDeleteImage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toolbarButtonDeleteImage.Image = ((Image)(resources.GetObject("_toolbarButtonDeleteImage.Image")));
            this._toolbarButtonDeleteImage.ImageTransparentColor = Color.Magenta;
            this._toolbarButtonDeleteImage.Name = "_toolbarButtonDeleteImage";
            this._toolbarButtonDeleteImage.Size = new Size(23, 22);
            this._toolbarButtonDeleteImage.Text = "toolStripButton1";
            this._toolbarButtonDeleteImage.Click += new EventHandler(this.ToolbarButtonDeleteImageClick);
            // 
            // ctxMnuKarte
            // 
            this.ctxMnuKarte.Items.AddRange(new ToolStripItem[] {
                this.ortLöschenToolStripMenuItem2,
                this.ortDefinierenToolStripMenuItem2,
                this.ortBearbeitenToolStripMenuItem1});
            this.ctxMnuKarte.Name = "ctxMnuKarte";
            this.ctxMnuKarte.Size = new Size(157, 70);
            // 
            // ortLöschenToolStripMenuItem2
            // 
            this.ortLöschenToolStripMenuItem2.Image = Properties.Resources.DeleteHS;
            this.ortLöschenToolStripMenuItem2.Name = "ortLöschenToolStripMenuItem2";
            this.ortLöschenToolStripMenuItem2.Size = new Size(156, 22);
            this.ortLöschenToolStripMenuItem2.Text = "Ort löschen";
            this.ortLöschenToolStripMenuItem2.Click += new EventHandler(this.ortLöschenToolStripMenuItem2_Click);
            // 
            // ortDefinierenToolStripMenuItem2
            // 
            this.ortDefinierenToolStripMenuItem2.Image = Properties.Resources.AlignTableCellMiddleLeftJustHS;
            this.ortDefinierenToolStripMenuItem2.Name = "ortDefinierenToolStripMenuItem2";
            this.ortDefinierenToolStripMenuItem2.Size = new Size(156, 22);
            this.ortDefinierenToolStripMenuItem2.Text = "Ort definieren";
            this.ortDefinierenToolStripMenuItem2.Click += new EventHandler(this.ortDefinierenToolStripMenuItem2_Click);
            // 
            // ortBearbeitenToolStripMenuItem1
            // 
            this.ortBearbeitenToolStripMenuItem1.Image = Properties.Resources.EditTableHS;
            this.ortBearbeitenToolStripMenuItem1.Name = "ortBearbeitenToolStripMenuItem1";
            this.ortBearbeitenToolStripMenuItem1.Size = new Size(156, 22);
            this.ortBearbeitenToolStripMenuItem1.Text = "Ort bearbeiten";
            this.ortBearbeitenToolStripMenuItem1.Click += new EventHandler(this.ortBearbeitenToolStripMenuItem1_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ButtonFace;
            this.ClientSize = new Size(1045, 566);
            this.Controls.Add(this._toolBar);
            this.Controls.Add(this._statusBar);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._panelTab);
            this.Controls.Add(this._mainMenu);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this._mainMenu;
            this.Name = "MainWindow";
            this.Text = "mivenia Earth";
            this.KeyDown += new KeyEventHandler(this.MainWindowKeyDown);
            this._panelTab.ResumeLayout(false);
            this._panelTab.PerformLayout();
            this._tabControl.ResumeLayout(false);
            this._tabImage.ResumeLayout(false);
            this.ctxImage.ResumeLayout(false);
            this._tabMap.ResumeLayout(false);
            this._tabGPSPositions.ResumeLayout(false);
            ((ISupportInitialize)(this._gridCoordinates)).EndInit();
            this.ctxMnuKoordinatengrid.ResumeLayout(false);
            this._tabImages.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this._gridBilder)).EndInit();
            this.ctxMnuBildergrid.ResumeLayout(false);
            this._tabLocations.ResumeLayout(false);
            ((ISupportInitialize)(this._gridOrte)).EndInit();
            this.ctxMnuOrtGrid.ResumeLayout(false);
            this._tabMetadata.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((ISupportInitialize)(this._gridExif)).EndInit();
            ((ISupportInitialize)(this._gridIPTC)).EndInit();
            this._mainMenu.ResumeLayout(false);
            this._mainMenu.PerformLayout();
            this._statusBar.ResumeLayout(false);
            this._statusBar.PerformLayout();
            this._toolBar.ResumeLayout(false);
            this._toolBar.PerformLayout();
            this.ctxMnuKarte.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
