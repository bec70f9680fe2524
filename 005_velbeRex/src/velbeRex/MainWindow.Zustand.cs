/*
 * Builds and runs the main window: it holds the designer controls, the working state, and six
 * BackgroundWorker jobs for GPS import, folder import, coordinate linking, EXIF writing,
 * place-name lookup and map loading. The constructor initializes these in a fixed order: controls,
 * then the data manager from the settings, grids and decoders, workers, toolbar values, event
 * subscriptions, and finally the photo passed on the command line. Paging follows the active tab.
 * ToolbarZumScrollModusEinstellen picks images or coordinates as the data manager's scroll set,
 * and BlaetterButtonsAktivieren enables the buttons from the stored prev/next flags. The image
 * grid and the thumbnail view mirror each other's selection, and handlers are detached while code
 * marks a row so the two don't loop. The GPS and folder imports feed one shared progress bar and
 * cancel button, and their completion handlers restore the UI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using EXIFLib;

namespace velbeRex
{
    /// <summary>
    /// Das Hauptfenster: Felder, Konstruktor und Zustand
    /// </summary>
    public partial class MainWindow : Form
    {
        #region Steuerelemente (InitializeComponent)

        private IContainer components;
        private Button _btnClose;
        private OpenFileDialog openFileDialog;
        private Panel _panelTab;
        private Label _lblZoom;
        private ComboBox _comboZoom;
        private Label _lblKartentyp;
        private ComboBox _comboKartentyp;
        private TabControl _tabControl;
        private TabPage _tabImage;
        private Atalasoft.Imaging.WinControls.WorkspaceViewer _imageViewer;
        private ContextMenuStrip ctxImage;
        private ToolStripMenuItem zeigerToolStripMenuItem;
        private ToolStripMenuItem panToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem12;
        private ToolStripMenuItem magnifierToolStripMenuItem;
        private ToolStripMenuItem zoomToolStripMenuItem;
        private ToolStripMenuItem fitToolStripMenuItem1;
        private ToolStripMenuItem fullImageToolStripMenuItem;
        private ToolStripMenuItem areaToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem11;
        private ToolStripMenuItem rotierenImUZSToolStripMenuItem;
        private ToolStripMenuItem rotierenGegenUZSToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem15;
        private TabPage _tabMap;
        private WebBrowser _Browser;
        private TabPage _tabGPSPositions;
        private DataGridView _gridCoordinates;
        private ContextMenuStrip ctxMnuKoordinatengrid;
        private ToolStripMenuItem koordinateInKarteZeigenToolStripMenuItem;
        private ToolStripMenuItem bildZeigenToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem13;
        private ToolStripMenuItem ortDefinierenToolStripMenuItem1;
        private ToolStripMenuItem ortsnameErmittelnToolStripMenuItem;
        private TabPage _tabImages;
        private SplitContainer splitContainer1;
        private Atalasoft.Imaging.WinControls.ThumbnailView _thumbView;
        private DataGridView _gridBilder;
        private ContextMenuStrip ctxMnuBildergrid;
        private ToolStripMenuItem bildInDerKarteZeigenToolStripMenuItem;
        private TabPage _tabLocations;
        private DataGridView _gridOrte;
        private ContextMenuStrip ctxMnuOrtGrid;
        private ToolStripMenuItem ortBearbeitenToolStripMenuItem;
        private ToolStripMenuItem _ctxmnuBearbeitenOrtUmbenennen;
        private ToolStripSeparator toolStripMenuItem14;
        private ToolStripMenuItem ortInKarteZeigenToolStripMenuItem;
        private TabPage _tabMetadata;
        private SplitContainer splitContainer2;
        private DataGridView _gridExif;
        private DataGridView _gridIPTC;
        private FolderBrowserDialog _folderBrowserDialog;
        private MenuStrip _mainMenu;
        private ToolStripMenuItem _mnuDatei;
        private ToolStripMenuItem _mnuDateiOeffnen;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem _mnuDateiGPSDateiImportieren;
        private ToolStripMenuItem _mnuDateiOrtsdefinitionEinlesen;
        private ToolStripMenuItem _mnuDateiBildverzeichnisEinlesen;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem _mnuDateiOrtsdefinitionSpeichern;
        private ToolStripMenuItem _mnuDateiOrtsdefinitionSpeichernUnter;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem _mnuDateiBeenden;
        private ToolStripMenuItem _mnuBearbeiten;
        private ToolStripMenuItem _mnuBearbeitenBildLoeschen;
        private ToolStripSeparator toolStripMenuItem16;
        private ToolStripMenuItem _mnuBearbeitenKoordinatenlisteLeeren;
        private ToolStripMenuItem _mnuBearbeitenBildlisteLeeren;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem _mnuBearbeitenOrtDefinieren;
        private ToolStripMenuItem _mnuBearbeitenOrtUmbenennen;
        private ToolStripMenuItem _mnuBearbeitenOrtBearbeiten;
        private ToolStripMenuItem _mnuBearbeitenOrtLoeschen;
        private ToolStripSeparator toolStripMenuItem10;
        private ToolStripMenuItem _mnuBearbeiteneXIFUndIPTCSchreiben;
        private ToolStripSeparator toolStripMenuItem17;
        private ToolStripMenuItem _mnuBearbeitenortsnamenBeziehen;
        private ToolStripMenuItem _mnuBearbeitenbilderUndKoordinatenSynchronisieren;
        private ToolStripSeparator toolStripMenuItem18;
        private ToolStripMenuItem _mnuBearbeitenkamerazeitEichen;
        private ToolStripMenuItem _mnuAnsicht;
        private ToolStripMenuItem _mnuAnsichtNurKoordinatenMitBildern;
        private ToolStripMenuItem _mnuAnsichtNurBilderMitKoordinaten;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem _mnuAnsichtbilderZuOrt;
        private ToolStripMenuItem _mnuAnsichtbilderZuDatum;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem _mnuAnsichtzeigeTrack;
        private ToolStripMenuItem _mnuNavigation;
        private ToolStripMenuItem _mnuNavigationKoordinaten;
        private ToolStripMenuItem _mnuNavigationKoordinatenErste;
        private ToolStripMenuItem _mnuNavigationKoordinatenVorige;
        private ToolStripMenuItem _mnuNavigationKoordinatenNaechste;
        private ToolStripMenuItem _mnuNavigationKoordinatenLetzte;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem _mnuNavigationKoordinatenAusgewaehlte;
        private ToolStripMenuItem _mnuNavigationBilder;
        private ToolStripMenuItem _mnuNavigationBilderErstes;
        private ToolStripMenuItem _mnuNavigationBilderVoriges;
        private ToolStripMenuItem _mnuNavigationBilderNaechstes;
        private ToolStripMenuItem _mnuNavigationBilderLetztes;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem _mnuNavigationBilderAusgewaehltes;
        private ToolStripMenuItem _mnuNavigationGeheZuOrt;
        private ToolStripMenuItem _mnuSprache;
        private ToolStripMenuItem _mnuSpracheDeutsch;
        private ToolStripMenuItem _mnuSpracheEnglisch;
        private ToolStripMenuItem _mnuSpracheFranzoesisch;
        private ToolStripMenuItem _mnuSpracheSpanisch;
        private ToolStripMenuItem _mnuSpracheItalienisch;
        private ToolStripMenuItem _mnuHilfe;
        private ToolStripMenuItem _mnuHilfeUeber;
        private ToolStripSeparator toolStripMenuItem9;
        private ToolStripMenuItem _mnuHilfeInhalt;
        private ToolStripMenuItem _mnuHilfeSuchen;
        private StatusStrip _statusBar;
        private ToolStripStatusLabel _statusbarIconLANDisconnected;
        private ToolStripStatusLabel _statusbarIconConnected;
        private ToolStripStatusLabel _statusBarIconGeoNames;
        private ToolStripStatusLabel _statusBarIconSynch;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel _statusBarLabelDatei;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel _statusBarLabelOrte;
        private ToolStripStatusLabel _statusBarLabelLaengengrad;
        private ToolStripStatusLabel _statusBarLabelBreitengrad;
        private ToolStripStatusLabel _statusBarLabelZeitpunkt;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel _statusBarLabelAnzahlGPS;
        private ToolStripStatusLabel _statusBarLabelWeglaenge;
        private ToolStripStatusLabel _statusBarLabelAnzahlOrte;
        private ToolStripStatusLabel _statusBarLabelAnzahlBilder;
        private ToolStripStatusLabel _statusBarLabelInfo;
        private ToolStripStatusLabel _toolbarProgressCancel;
        private ToolStripStatusLabel _toolbarProgressMessage;
        private ToolStripProgressBar _toolbarProgress;
        private ToolStrip _toolBar;
        private ToolStripButton _toolbarButtonBrowserBack;
        private ToolStripButton _toolbarButtonBrowserForward;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripLabel _toolBarLabelEntfernung;
        private ToolStripTextBox _toolBartextBoxStepDistance;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripLabel _tbbBildKoordinate;
        private ToolStripButton _toolbarButtonFirst;
        private ToolStripButton _toolbarButtonPrev;
        private ToolStripTextBox _toolBartextBoxAktuellerIndex;
        private ToolStripButton _toolbarButtonNext;
        private ToolStripButton _toolBarButtonLast;
        private ToolStripSeparator _toolbarSeparator1;
        private ToolStripLabel _toolBarLabelZoomstufe;
        private ToolStripComboBox _toolBarComboZoom;
        private ToolStripLabel _toolBarLabelKartentyp;
        private ToolStripComboBox _toolBarComboTyp;
        private ToolStripSeparator _toolbarSeparator2;
        private ToolStripLabel _toolbarLabelUnschaerfe;
        private ToolStripTextBox _toolBarTextboxUnschaerfe;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton _toolbarButtonPointer;
        private ToolStripButton _toolbarButtonPan;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton _toolbarButtonZoomArea;
        private ToolStripButton _toolbarButtonMagnifier;
        private ToolStripButton _toolbarButtonFit;
        private ToolStripButton _toolbarButtonFullImage;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton _toolbarButtonRotateCW;
        private ToolStripButton _toolbarButtonRotateCCW;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton _toolbarButtonDeleteImage;
        private ContextMenuStrip ctxMnuKarte;
        private ToolStripMenuItem ortDefinierenToolStripMenuItem2;
        private ToolStripMenuItem ortBearbeitenToolStripMenuItem1;
        private ToolStripMenuItem koordinateVervielfältigenToolStripMenuItem;
        private ToolStripMenuItem ortLöschenToolStripMenuItem1;
        private ToolStripMenuItem ortLöschenToolStripMenuItem2;
        private ToolStripMenuItem bildLöschenToolStripMenuItem;
        private ToolStripMenuItem gPSDatenÜbertragenToolStripMenuItem;

        #endregion

        #region Felder

        /// <summary>
        /// Patterns for the open dialog and the folder import, separated by ';'.
        /// </summary>
        private const string _IMAGE_EXTENSIONS = "*.jpg;*.jpeg;*.tif;*.tiff;*.png;*.bmp;*.gif;*.cr2;*.nef;*.dng";

        /// <summary>
        /// Holds images, coordinates and places, raises the count and position events handled
        /// below, and its IterationsMenge decides which set the paging buttons move through.
        /// </summary>
        private DataManager _dataManager;
        private RawDecoder _rawDecoder;
        /// <summary>
        /// Set once in the constructor from whether a file path was passed, and read through
        /// Anwendungsmodus.
        /// </summary>
        private Modus _anwendungsModus;
        /// <summary>
        /// The tab recorded by the last call to ToolbarZumScrollModusEinstellen.
        /// </summary>
        private Tabpages _aktuellerReiter;
        private Tabpages _alterReiter;

        private bool _GridBilderSelectionChangeAttached;
        private bool _ThumbViewSelectionChangeAttached;
        private bool _GridCoordinatesSelectionChangeAttached;
        private bool _hasGeoNamesService = true;
        private bool _bKoordinatenGridPositionAendernErlaubt = true;
        private bool _bFilter;
        private bool _koordinatenVerknuepfenServiceIsRunning;
        private bool _bOrtsnamenbeziehen = true;
        /// <summary>
        /// Read by BlaetterButtonsAktivieren: the image pair when the scroll set is Bilder, the
        /// coordinate pair otherwise.
        /// </summary>
        private bool _bPrevImage, _bNextImage, _bPrevCoord, _bNextCoord;

        private string _aktuellerPfad = "";
        private string _latitudeForMap = "";
        private string _longitudeForMap = "";
        private string _textForMap = "";
        /// <summary>
        /// The GPS import worker reads this field directly, so it has to be set before the worker
        /// starts.
        /// </summary>
        private string _gpsFilenameToRead = "";
        private string _trackFile = "";
        /// <summary>
        /// The folder the folder-import worker scans for files matching _IMAGE_EXTENSIONS.
        /// </summary>
        private string _storeImagePath = "";
        private string _exifDatenSchreibenServiceSelectedPath = "";
        private string _ortsDefinitionenPfad = "";

        private RowImage _rowImage;
        /// <summary>
        /// Filled by the folder import, cleared when a scan starts and again after its completion
        /// handler has added the images; its count numbers the new positions.
        /// </summary>
        private List<ImagePosition> _lstBilderliste = new List<ImagePosition>();
        private List<RowCoords> _lstListeKoordinaten = new List<RowCoords>();
        private List<string> _dragDropFileList = new List<string>();
        private DlgFortschritt _fortschrittsDialog;

        private BackgroundWorker _gpsImportService;
        private BackgroundWorker _bildverzeichnisEinlesenService;
        private BackgroundWorker _koordinatenVerknuepfenService;
        private BackgroundWorker _exifDatenSchreibenService;
        private BackgroundWorker _geoNamesService;
        private BackgroundWorker _googleMapService;

        /// <summary>
        /// Progress is reported only when the integer percentage changes, so these keep the last
        /// percentage sent and the number of points inserted so far.
        /// </summary>
        private int _percentageReachedReadGps, _nCurrentStepGpsFileRead;
        /// <summary>
        /// Reset at the start of each folder scan, together with the step count taken from the
        /// number of files found.
        /// </summary>
        private int _nCurrentStepBildverzeichnisImportieren, _nCountStepsBildverzeichnisImportieren, _percentageReachedBildverzeichnisImportieren;
        private int _koordinatenVerknuepfungen;
        private int _kartentyp;
        private int _unschaerfeSekunden;
        /// <summary>
        /// Copied from the data manager's count event so the parameterless thread-safe update can
        /// read them.
        /// </summary>
        private int _countImages, _countCoordinates, _countOrte;
        /// <summary>
        /// Copied from the Schrittweite setting and shown in metres in the coordinate tooltips.
        /// </summary>
        private float _stepDistance;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Without a file the window runs as the whole application; with one it shows that photo.
        /// </summary>
        public MainWindow(string sFile)
        {
            // Runs first because every later step touches the designer's controls.
            InitializeComponent();
            // An empty path gives ApplicationModus and any non-empty path gives WindowModus; sFile
            // must not be null, since its Length is read directly.
            _anwendungsModus = sFile.Length > 0 ? Modus.WindowModus : Modus.ApplicationModus;
            // The data manager gets step distance and tolerance from the settings singleton, the
            // same values the toolbar shows further down.
            _dataManager = new DataManager(Einstellungen.Instanz.Schrittweite, Einstellungen.Instanz.Unschaerfe);

            SetUpKoordinatenGrid();
            SetUpImageGrid();
            SetUpOrtGrid();
            SetUpMetadataGrid();
            RegisterDecoders();

            // Only the GPS import and folder import share ImportProgressChanged; the place-name
            // worker has its own progress handler, and the remaining workers get none here.
            _gpsImportService = NeuerDienst(GpsImportServiceImplementation, GpsImportServiceReady);
            _gpsImportService.ProgressChanged += ImportProgressChanged;
            _bildverzeichnisEinlesenService = NeuerDienst(BildverzeichnisEinlesenServiceImplementation, BildverzeichnisEinlesenServiceReady);
            _bildverzeichnisEinlesenService.ProgressChanged += ImportProgressChanged;
            _koordinatenVerknuepfenService = NeuerDienst(KoordinatenVerknuepfenServiceImplementation, KoordinatenVerknuepfenServiceReady);
            _exifDatenSchreibenService = NeuerDienst(ExifDatenSchreibenServiceImplementation, ExifDatenSchreibenServiceReady);
            _geoNamesService = NeuerDienst(GeoNamesServiceImplementation, GeoNamesServiceReady);
            _geoNamesService.ProgressChanged += GeoNamesServiceProgressChanged;
            _googleMapService = NeuerDienst(GoogleMapServiceImplementation, GoogleMapServiceReady);
            // The cancel label in the status bar is wired here and stops whichever import is
            // running.
            _toolbarProgressCancel.Click += new EventHandler(_toolbarProgressCancel_Click);

            // Settings: zoom, map type, step distance and tolerance as the toolbar shows them.
            _toolBarComboZoom.Text = _dataManager.ZoomFactorMap.ToString();
            // Both zoom controls, the toolbar one and the one on the panel, start from the data
            // manager's zoom factor.
            _comboZoom.Text = _dataManager.ZoomFactorMap.ToString();
            // The stored map type counts from 1 while combo indexes count from 0, so Kartentyp 1
            // selects the first entry and 0 clears the selection.
            _toolBarComboTyp.SelectedIndex = Einstellungen.Instanz.Kartentyp - 1;
            _comboKartentyp.SelectedIndex = Einstellungen.Instanz.Kartentyp - 1;
            // The window keeps its own copies of step distance and tolerance, and the toolbar
            // boxes show the same numbers.
            _stepDistance = Einstellungen.Instanz.Schrittweite;
            _toolBartextBoxStepDistance.Text = Einstellungen.Instanz.Schrittweite.ToString();
            _unschaerfeSekunden = Einstellungen.Instanz.Unschaerfe;
            _toolBarTextboxUnschaerfe.Text = _unschaerfeSekunden.ToString();

            // Both attach methods remove the handler before adding it, so repeated calls never
            // raise an event twice.
            AttachCountChangedEvent();
            AttachPositionChangedEvent();
            _tabControl.SelectedIndexChanged += new EventHandler(_tabControl_SelectedIndexChanged);
            getResources();
            SetOnline();
            // Sets the scroll set for the tab selected at start and fills the paging tooltips,
            // which read labels through ResMgr.
            ToolbarZumScrollModusEinstellen();

            // In window mode the photo is opened last, once grids, workers and toolbar are set up.
            if (sFile.Length > 0)
            {
                OpenImageFile(sFile, true);
            }
        }

        /// <summary>
        /// Creates a worker that reports progress and accepts cancellation, with the given work and
        /// completion handlers; callers add a ProgressChanged handler where they need one.
        /// </summary>
        private BackgroundWorker NeuerDienst(DoWorkEventHandler arbeit, RunWorkerCompletedEventHandler fertig)
        {
            // RunWorkerCompleted and ProgressChanged are raised on the UI thread when the worker
            // is started from it, which is why the completion handlers below touch controls.
            BackgroundWorker dienst = new BackgroundWorker();
            dienst.WorkerReportsProgress = true;
            dienst.WorkerSupportsCancellation = true;
            dienst.DoWork += arbeit;
            dienst.RunWorkerCompleted += fertig;
            return dienst;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Read from the settings singleton on every access, so a manager replaced there is used at
        /// the next label lookup.
        /// </summary>
        private com.mivenia.resource.IResourceManager ResMgr
        {
            get { return Einstellungen.Instanz.ResourceManager; }
        }

        /// <summary>
        /// Set only by SetOnline, which the constructor calls once.
        /// </summary>
        private bool IsOnline { get; set; }

        private Modus Anwendungsmodus
        {
            get { return _anwendungsModus; }
        }

        /// <summary>
        /// Casts between the tab index and Tabpages, so the enum values must follow the order of
        /// the tab pages; SelectedIndex -1 would cast to a value outside the enum.
        /// </summary>
        private Tabpages AktuellerReiter
        {
            get { return (Tabpages)_tabControl.SelectedIndex; }
            set { _tabControl.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// The map page is stale and is loaded again on the next visit of the map tab.
        /// </summary>
        private bool ReloadNeeded { get; set; }

        /// <summary>
        /// The place definitions were changed and not saved.
        /// </summary>
        private bool Dirty { get; set; }

        /// <summary>
        /// Write-only; the bar, the message and the cancel label always show or hide together.
        /// </summary>
        private bool ProgressControlVisible
        {
            set
            {
                _toolbarProgress.Visible = value;
                _toolbarProgressMessage.Visible = value;
                _toolbarProgressCancel.Visible = value;
            }
        }

        /// <summary>
        /// These status setters all go through StatusAnzeige, so an empty string hides the matching
        /// label.
        /// </summary>
        private string UhrzeitAnzeige
        {
            set { StatusAnzeige(_statusBarLabelZeitpunkt, value); }
        }

        private string OrtsAnzeige
        {
            set { StatusAnzeige(_statusBarLabelOrte, value); }
        }

        private string LaengengradAnzeige
        {
            set { StatusAnzeige(_statusBarLabelLaengengrad, value); }
        }

        private string BreitengradAnzeige
        {
            set { StatusAnzeige(_statusBarLabelBreitengrad, value); }
        }

        /// <summary>
        /// Empty text hides the label, and null text would throw when Length is read.
        /// </summary>
        private void StatusAnzeige(ToolStripStatusLabel label, string text)
        {
            label.Text = text;
            label.Visible = text.Length > 0;
        }

        #endregion

        #region Ereignisse des Datenmanagers

        private void AttachCountChangedEvent()
        {
            // Removing first keeps a second attach from doubling the subscription.
            _dataManager.CountItemsChangedEvent -= _dataManager_CountItemsChangedEvent;
            _dataManager.CountItemsChangedEvent += _dataManager_CountItemsChangedEvent;
        }

        private void DetachCountChangedEvent()
        {
            _dataManager.CountItemsChangedEvent -= _dataManager_CountItemsChangedEvent;
        }

        /// <summary>
        /// Same remove-then-add pattern as the count event, so calling it again is harmless.
        /// </summary>
        private void AttachPositionChangedEvent()
        {
            _dataManager.PositionChangedEvent -= _dataManager_PositionChangedEvent;
            _dataManager.PositionChangedEvent += _dataManager_PositionChangedEvent;
        }

        private void DetachPositionChangedEvent()
        {
            _dataManager.PositionChangedEvent -= _dataManager_PositionChangedEvent;
        }

        /// <summary>
        /// Stores the counts before the UI update so that method can work from fields instead of
        /// parameters.
        /// </summary>
        private void _dataManager_CountItemsChangedEvent(int countImages, int countCoordinates, int countOrte)
        {
            _countImages = countImages;
            _countCoordinates = countCoordinates;
            _countOrte = countOrte;
            _dataManager_CountItemsChangedEvent_ThreadSafe();
        }

        #endregion

        #region Blaettern

        /// <summary>
        /// Enables first/prev/next/last from the flags of the last position change, for the set
        /// being iterated. A filtered image list sets the buttons itself.
        /// </summary>
        private void BlaetterButtonsAktivieren()
        {
            // The filter case is decided for images only; the coordinate buttons are always set
            // here.
            bool bilder = _dataManager.IterationsMenge == DataManager.ScrollSet.Bilder;
            if (bilder && _bFilter)
                return;
            bool prev = bilder ? _bPrevImage : _bPrevCoord;
            bool next = bilder ? _bNextImage : _bNextCoord;
            // First and previous share one flag and next and last share the other, so going
            // backward or forward is enabled as a pair.
            _toolbarButtonFirst.Enabled = _toolbarButtonPrev.Enabled = prev;
            _toolbarButtonNext.Enabled = _toolBarButtonLast.Enabled = next;
            // The image index is shown plus one, so ActiveIndexImages 0 shows "1", while the
            // coordinate index is shown unchanged.
            _toolBartextBoxAktuellerIndex.Text = bilder ? (_dataManager.ActiveIndexImages + 1).ToString() : _dataManager.ActiveIndexCoordinates.ToString();
        }

        /// <summary>
        /// May be called off the UI thread; BeginInvoke then queues the same call on the toolbar's
        /// thread and returns before the buttons change.
        /// </summary>
        private void EnableBlaetterButtons(bool bEnable)
        {
            if (_toolBar.InvokeRequired)
            {
                _toolBar.BeginInvoke(new EnableBlaetterButtonsDelegate(EnableBlaetterButtons), bEnable);
                return;
            }
            // Enabling recomputes the state from the stored flags instead of simply turning all
            // four on; disabling leaves the index text as it is.
            if (bEnable)
            {
                BlaetterButtonsAktivieren();
            }
            else
            {
                _toolbarButtonFirst.Enabled = _toolbarButtonPrev.Enabled = false;
                _toolbarButtonNext.Enabled = _toolBarButtonLast.Enabled = false;
            }
        }

        /// <summary>
        /// Uses the scroll set currently held by the data manager.
        /// </summary>
        private void BlaetterButtonsTooltipsSetzen()
        {
            SetzeToolbarTooltips(_dataManager.IterationsMenge);
        }

        /// <summary>
        /// Coordinate steps skip points closer than the step distance, so their tooltips name it.
        /// </summary>
        private void SetzeToolbarTooltips(DataManager.ScrollSet menge)
        {
            if (menge == DataManager.ScrollSet.Koordinaten)
            {
                // The invariant culture keeps a decimal point in every UI language, so a step of
                // 12.5 always gives " (12.5 m)".
                string schritt = " (" + _stepDistance.ToString(CultureInfo.InvariantCulture) + " m)";
                _toolbarButtonFirst.ToolTipText = ResMgr.GetLabel("koordinaten") + ": " + ResMgr.GetLabel("erste");
                _toolbarButtonPrev.ToolTipText = ResMgr.GetLabel("koordinaten") + ": " + ResMgr.GetLabel("vorige") + schritt;
                _toolbarButtonNext.ToolTipText = ResMgr.GetLabel("koordinaten") + ": " + ResMgr.GetLabel("naechste") + schritt;
                _toolBarButtonLast.ToolTipText = ResMgr.GetLabel("koordinaten") + ": " + ResMgr.GetLabel("letzte");
            }
            else
            {
                _toolbarButtonFirst.ToolTipText = ResMgr.GetLabel("bilder") + ": " + ResMgr.GetLabel("erstes");
                _toolbarButtonPrev.ToolTipText = ResMgr.GetLabel("bilder") + ": " + ResMgr.GetLabel("voriges");
                _toolbarButtonNext.ToolTipText = ResMgr.GetLabel("bilder") + ": " + ResMgr.GetLabel("naechstes");
                _toolBarButtonLast.ToolTipText = ResMgr.GetLabel("bilder") + ": " + ResMgr.GetLabel("letztes");
            }
        }

        /// <summary>
        /// The image tabs page through the images, the others through the coordinates; the viewer
        /// tools show on the image tab only.
        /// </summary>
        private void ToolbarZumScrollModusEinstellen()
        {
            _aktuellerReiter = AktuellerReiter;
            // Bild, Pfade and Metadaten page through images; every other tab pages through
            // coordinates.
            bool bilder = _aktuellerReiter == Tabpages.Bild || _aktuellerReiter == Tabpages.Pfade || _aktuellerReiter == Tabpages.Metadaten;
            _dataManager.IterationsMenge = bilder ? DataManager.ScrollSet.Bilder : DataManager.ScrollSet.Koordinaten;
            // The viewer tools are shown only when Tabpages.Bild is active and hidden on every
            // other tab.
            foreach (ToolStripItem item in new ToolStripItem[] { _toolbarButtonPointer, _toolbarButtonPan, _toolbarButtonZoomArea, _toolbarButtonMagnifier,
                _toolbarButtonFit, _toolbarButtonFullImage, _toolbarButtonRotateCW, _toolbarButtonRotateCCW })
            {
                item.Visible = _aktuellerReiter == Tabpages.Bild;
            }
            // Tooltips and button states are refreshed immediately so they match the newly chosen
            // set.
            SetzeToolbarTooltips(_dataManager.IterationsMenge);
            BlaetterButtonsAktivieren();
        }

        #endregion

        #region Netzwerk

        private void SetOnline()
        {
            // This only says whether some network interface is up, not whether a given map or
            // lookup service answers.
            IsOnline = NetworkInterface.GetIsNetworkAvailable();
            _statusbarIconConnected.Visible = IsOnline;
            _statusbarIconLANDisconnected.Visible = !IsOnline;
        }

        #endregion

        #region Markierungen in Grids und Thumbnails

        /// <summary>
        /// Programmatic marks do not fire the selection handlers.
        /// </summary>
        private void GridBilderMarkRow(int rowIndex)
        {
            // Setting CurrentCell raises SelectionChanged, which would mark a thumbnail and come
            // back through _thumbView_SelectedIndexChanged, so the handler is off for this step.
            Detach_GridBilderSelectionChange();
            // The cell in column 1 becomes current, so every row needs at least two cells, and
            // rowIndex must be a valid row or this throws.
            _gridBilder.CurrentCell = _gridBilder.Rows[rowIndex].Cells[1];
            Attach_GridBilderSelectionChange();
        }

        private void GridCoordinatesMarkRow(int rowIndex)
        {
            Detach_GridCoordinatesSelectionChange();
            _gridCoordinates.CurrentCell = _gridCoordinates.Rows[rowIndex].Cells[1];
            // Once a row has been marked, the menu entry for going to the selected coordinate
            // becomes usable.
            _mnuNavigationKoordinatenAusgewaehlte.Enabled = true;
            Attach_GridCoordinatesSelectionChange();
        }

        /// <summary>
        /// Thumbnails are added in the order of the image grid's rows, so both share the index.
        /// </summary>
        private void MarkThumbnail(int index, bool select)
        {
            // -1 or an index past the last thumbnail is ignored, so a grid row without a matching
            // thumbnail changes nothing.
            if (index < 0 || index >= _thumbView.Items.Count)
                return;
            _thumbView.Items[index].Selected = select;
            _thumbView.EnsureVisible(index);
        }

        private void _thumbView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no thumbnail is selected and may exceed the grid rows, and
            // both cases are skipped.
            if (_thumbView.SelectedIndex >= 0 && _thumbView.SelectedIndex < _gridBilder.Rows.Count)
            {
                GridBilderMarkRow(_thumbView.SelectedIndex);
            }
        }

        private void _gridBilder_SelectionChanged(object sender, EventArgs e)
        {
            // CurrentCell is null in an empty grid. The row index goes to the thumbnail view,
            // whose handler marks the grid row with the grid handler detached, so the round trip
            // ends there.
            if (_gridBilder.CurrentCell != null)
            {
                MarkThumbnail(_gridBilder.CurrentCell.RowIndex, true);
            }
        }

        private void _gridCoordinates_SelectionChanged(object sender, EventArgs e)
        {
            JumpToCurrentCoordinate(false);
        }

        private void _gridOrte_SelectionChanged(object sender, EventArgs e)
        {
            if (_gridOrte.CurrentCell != null)
            {
                // Appending "" turns a null cell value into an empty string, which hides the place
                // label instead of throwing.
                OrtsAnzeige = _gridOrte.Rows[_gridOrte.CurrentCell.RowIndex].Cells[0].Value + "";
            }
        }

        private void _gridBilder_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a double click on the column header, and that is ignored; the
            // other two grids check the same way.
            if (e.RowIndex >= 0)
                DoubleClick_Imagegrid(e.RowIndex);
        }

        private void _gridCoordinates_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                JumpToCoordinate(e.RowIndex, true);
        }

        private void _gridOrte_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                GeheZuAktuellemOrt();
        }

        /// <summary>
        /// Column 0 holds the image's position in the data manager.
        /// </summary>
        private void DoubleClick_Imagegrid(int rowIndex)
        {
            // The jump uses the stored value, not rowIndex, so the cell must hold something
            // Convert.ToInt32 accepts.
            JumpToImage(Convert.ToInt32(_gridBilder.Rows[rowIndex].Cells[0].Value));
        }

        #endregion

        #region Bild drehen

        private void RotierenCW()
        {
            // Rotate90FlipNone turns the image a quarter turn clockwise.
            Rotieren(RotateFlipType.Rotate90FlipNone);
        }

        private void RotierenCCW()
        {
            // Rotate270FlipNone is three quarter turns clockwise, which is one quarter turn
            // counter-clockwise.
            Rotieren(RotateFlipType.Rotate270FlipNone);
        }

        private void Rotieren(RotateFlipType drehung)
        {
            // Without a loaded image both rotations do nothing.
            if (_imageViewer.Image == null)
                return;
            // The image goes through a GDI+ bitmap for RotateFlip and is wrapped back into an
            // AtalaImage; the bitmap is disposed only after the new image has been made from it.
            Bitmap bild = _imageViewer.Image.ToBitmap();
            bild.RotateFlip(drehung);
            _imageViewer.Image = AtalaImage.FromBitmap(bild);
            bild.Dispose();
        }

        #endregion

        #region Hintergrunddienste: GPS-Import, Bildverzeichnis, Karte

        /// <summary>
        /// Reads the positions of _gpsFilenameToRead; rows reach the grid through the UI thread.
        /// </summary>
        private void GpsImportServiceImplementation(object sender, DoWorkEventArgs e)
        {
            // The whole file is read before any point is inserted, so cancellation is checked
            // between points, not during parsing.
            List<KeyValuePair<DateTime, Coordinates.Coordinate>> punkte = GpsDateiLeser.Lesen(_gpsFilenameToRead);
            foreach (KeyValuePair<DateTime, Coordinates.Coordinate> punkt in punkte)
            {
                if (_gpsImportService.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                InsertGPSPositionIntoGrid(punkt.Key, punkt.Value.LatitudeAsString, punkt.Value.LongitudeAsString, punkt.Value);
                _nCurrentStepGpsFileRead++;
                // With 250 points, the third gives 300 / 250 = 1 percent, so at most about 100
                // reports are sent; an empty list skips the loop and never divides.
                int prozent = _nCurrentStepGpsFileRead * 100 / punkte.Count;
                if (prozent != _percentageReachedReadGps)
                {
                    _percentageReachedReadGps = prozent;
                    _gpsImportService.ReportProgress(prozent);
                }
            }
        }

        /// <summary>
        /// A finished import undoes what ReadGpsFile suspended, as a cancel does.
        /// </summary>
        private void GpsImportServiceReady(object sender, RunWorkerCompletedEventArgs e)
        {
            // A worker exception is shown as a message, and the grid is restored afterwards
            // anyway.
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);
            // Row and column auto-sizing and visibility are restored on every outcome, cancel
            // included.
            _gridCoordinates.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            _gridCoordinates.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _gridCoordinates.Show();
            // The cancel click already calls CancelReadGPSAsynch, so it runs here only after a
            // normal finish or an error.
            if (!e.Cancelled)
                CancelReadGPSAsynch();
        }

        private void BildverzeichnisEinlesenServiceImplementation(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the list is emptied before the scan, so positions count
            // only images from this run.
            List<string> dateien = GetImageFiles(_storeImagePath);
            _lstBilderliste.Clear();
            _nCurrentStepBildverzeichnisImportieren = 0;
            _nCountStepsBildverzeichnisImportieren = dateien.Count;
            // With 10 rows in the grid and 3 images already taken, the next image gets position
            // 13.
            int position = _gridBilder.Rows.Count;
            foreach (string datei in dateien)
            {
                EXIFData exif = new EXIFData(datei);
                // Images without an EXIF date get "?" instead of a date; dates are written in the
                // invariant culture.
                string datum = exif.HasEXIFDate ? exif.EXIFDate.ToString(CultureInfo.InvariantCulture) : "?";
                // Positions follow on from the grid and count only the images taken.
                if (!BildverzeichnisLesenStep(datei, position + _lstBilderliste.Count, datum))
                {
                    // Marks the run as cancelled so the completion handler skips the cancel path,
                    // which the cancel click has already run.
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// The images read so far join grid and thumbnails; a finished import then undoes what
        /// BildverzeichnisEinlesenAsynch suspended, as a cancel does.
        /// </summary>
        private void BildverzeichnisEinlesenServiceReady(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);
            // Images are added to grid and thumbnails on the UI thread, even after a cancel or an
            // error.
            BilderNachPfadEinlesenHinzufuegen();
            // Cleared after adding so a later import cannot add the same images again.
            _lstBilderliste.Clear();
            if (!e.Cancelled)
                CancelBildverzeichnisImportierenAsynch();
        }

        private void ImportProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The value is capped at 100 because a ProgressBar throws when Value exceeds its
            // Maximum.
            _toolbarProgress.Value = Math.Min(e.ProgressPercentage, 100);
        }

        private void _toolbarProgressCancel_Click(object sender, EventArgs e)
        {
            // Each import is checked on its own, so the click cancels whichever one is running, or
            // both.
            if (_gpsImportService.IsBusy)
                CancelReadGPSAsynch();
            if (_bildverzeichnisEinlesenService.IsBusy)
                CancelBildverzeichnisImportierenAsynch();
        }

        private void GoogleMapServiceImplementation(object sender, DoWorkEventArgs e)
        {
            // The flag is cleared before the reload starts, so a change made during the reload
            // sets it again and isn't lost.
            ReloadNeeded = false;
            ReloadMap();
        }

        private void GoogleMapServiceReady(object sender, RunWorkerCompletedEventArgs e)
        {
            // The status info text is cleared once the map job ends, whatever its result.
            _statusBarLabelInfo.Text = "";
        }

        #endregion
    }
}
