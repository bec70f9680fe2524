/*
 * Collects a place as text: name, centre latitude and longitude, and radius in metres. Every
 * TextChanged of the four boxes runs EnableOK, which enables OK only while each changeable field
 * holds a valid value; the Modus setter sets which fields are read-only and then runs the same
 * check. The constructors only prefill boxes. After the dialog closes, callers read the trimmed
 * texts, or Zentrum and UmkreisAsdouble, which convert them with Util.String2Double.
 */
namespace velbeRex {
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using com.mivenia.resource;

    /// <summary>
    /// Dialog for a place: name, centre (latitude, longitude) and radius in metres. The mode
    /// decides which fields may be changed; OK stays disabled while a changeable field is invalid.
    /// </summary>
    public class DlgOrtsangaben : Form {

        /// <summary>
        /// Neuanlage: everything; Namensaenderung: only the name; Attributaenderung: only centre
        /// and radius (the name is the key of the place).
        /// </summary>
        public enum EingabeModus { Neuanlage, Namensaenderung, Attributaenderung }

        private Label _lblOrt;
        private Label _lblBreitengrad;
        private Label _lblLaengengrad;
        private Label _lblUmkreis;
        private TextBox _txtOrt;
        private TextBox _txtBreitengrad;
        private TextBox _txtLaengengrad;
        private TextBox _txtUmkreis;
        private Button _btnOK;
        private Button _btnCancel;

        /// <summary>
        /// The four label/box rows come from one loop and sit 30 px apart; for example, row 2
        /// (Laengengrad) puts its label at y = 76 and its box at y = 73. TabIndex runs 0 to 3 down
        /// the boxes, then 4 for OK and 5 for Cancel. Each box is wired to EnableOK, so OK starts
        /// disabled and follows every edit.
        /// </summary>
        private void InitializeComponent() {
            this._lblOrt = new Label();
            this._lblBreitengrad = new Label();
            this._lblLaengengrad = new Label();
            this._lblUmkreis = new Label();
            this._txtOrt = new TextBox();
            this._txtBreitengrad = new TextBox();
            this._txtLaengengrad = new TextBox();
            this._txtUmkreis = new TextBox();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this.SuspendLayout();
            Label[] labels = { _lblOrt, _lblBreitengrad, _lblLaengengrad, _lblUmkreis };
            TextBox[] felder = { _txtOrt, _txtBreitengrad, _txtLaengengrad, _txtUmkreis };
            string[] namen = { "Ort", "Breitengrad", "Laengengrad", "Umkreis" };
            for (int i = 0; i < felder.Length; i++) {
                labels[i].AutoSize = true;
                labels[i].Location = new System.Drawing.Point(13, 16 + 30 * i);
                labels[i].Name = "_lbl" + namen[i];
                labels[i].Text = namen[i];
                felder[i].Location = new System.Drawing.Point(110, 13 + 30 * i);
                felder[i].Name = "_txt" + namen[i];
                felder[i].Size = new System.Drawing.Size(160, 20);
                felder[i].TabIndex = i;
                felder[i].TextChanged += new EventHandler(this.EnableOK);
                this.Controls.Add(labels[i]);
                this.Controls.Add(felder[i]);
            }
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Enabled = false;
            this._btnOK.Location = new System.Drawing.Point(114, 135);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 4;
            this._btnOK.Text = "OK";
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(195, 135);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = "Abbrechen";
            // 
            // DlgOrtsangaben
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(285, 170);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgOrtsangaben";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ort definieren";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IResourceManager resMgr {
            get {
                return Einstellungen.Instanz.ResourceManager;
            }
        }

        private void getResources() {
            // TrimEnd removes the trailing dots of the looked-up menu label, so the label also
            // serves as a window title.
            this.Text = resMgr.GetLabel("ort definieren...").TrimEnd('.');
            this._lblOrt.Text = resMgr.GetLabel("ortsname");
            this._lblBreitengrad.Text = resMgr.GetLabel("breitengrad");
            this._lblLaengengrad.Text = resMgr.GetLabel("laengengrad");
            this._lblUmkreis.Text = resMgr.GetLabel("umkreis [m]");
            this._btnOK.Text = resMgr.GetLabel("ok");
            this._btnCancel.Text = resMgr.GetLabel("abbrechen");
        }

        /// <summary>
        /// Setting Text in the other constructors raises TextChanged and so runs EnableOK. Until
        /// Modus is set, no field is read-only, so all four must be valid for OK to be enabled.
        /// </summary>
        public DlgOrtsangaben() {
            InitializeComponent();
            getResources();
        }

        /// <summary>
        /// Only the centre is filled in, so OK stays disabled until a name and a positive radius
        /// have been typed.
        /// </summary>
        public DlgOrtsangaben(Coordinates.Coordinate zentrum) : this() {
            _txtBreitengrad.Text = zentrum.LatitudeAsString;
            _txtLaengengrad.Text = zentrum.LongitudeAsString;
        }

        public DlgOrtsangaben(string name, string breitengrad, string laengengrad, string umkreis) : this() {
            _txtOrt.Text = name;
            _txtBreitengrad.Text = breitengrad;
            _txtLaengengrad.Text = laengengrad;
            _txtUmkreis.Text = umkreis;
        }

        /// <summary>
        /// Changing ReadOnly raises no TextChanged, so the check is run by hand at the end. For
        /// example, Namensaenderung makes centre and radius read-only, and only the name is
        /// checked.
        /// </summary>
        public EingabeModus Modus {
            set {
                _txtOrt.ReadOnly = value == EingabeModus.Attributaenderung;
                _txtBreitengrad.ReadOnly = _txtLaengengrad.ReadOnly = _txtUmkreis.ReadOnly = value == EingabeModus.Namensaenderung;
                string titel = value == EingabeModus.Namensaenderung ? "ort umbenennen" : value == EingabeModus.Attributaenderung ? "ort bearbeiten..." : "ort definieren...";
                this.Text = resMgr.GetLabel(titel).TrimEnd('.');
                EnableOK(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Trimmed, so a name of only blanks counts as empty and keeps OK disabled.
        /// </summary>
        public string Ort {
            get { return _txtOrt.Text.Trim(); }
        }

        public string Breitengrad {
            get { return _txtBreitengrad.Text.Trim(); }
        }

        public string Laengengrad {
            get { return _txtLaengengrad.Text.Trim(); }
        }

        public string Umkreis {
            get { return _txtUmkreis.Text.Trim(); }
        }

        public double UmkreisAsdouble {
            get { return Util.String2Double(Umkreis); }
        }

        /// <summary>
        /// Builds a new Coordinate on each call from the current texts.
        /// </summary>
        public Coordinates.Coordinate Zentrum {
            get { return new Coordinates.Coordinate(Util.String2Double(Breitengrad), Util.String2Double(Laengengrad)); }
        }

        /// <summary>
        /// Read-only fields are not checked. The name becomes a field of a '|'-separated .pod line,
        /// so it must not contain '|'.
        /// </summary>
        private void EnableOK(object sender, EventArgs e) {
            // && binds tighter than ||, so the radius must parse and also be above 0. "0" parses
            // but fails the check, and so does a latitude of "91" against the bound of 90.
            _btnOK.Enabled = (_txtOrt.ReadOnly || (Ort.Length > 0 && Ort.IndexOf('|') < 0))
                && (_txtBreitengrad.ReadOnly || IstZahl(Breitengrad, 90))
                && (_txtLaengengrad.ReadOnly || IstZahl(Laengengrad, 180))
                && (_txtUmkreis.ReadOnly || IstZahl(Umkreis, double.MaxValue) && UmkreisAsdouble > 0);
        }

        /// <summary>
        /// Util.String2Double turns text it cannot read into 0, so the text is first parsed here
        /// by the same rule (comma as decimal mark only without a period, double precision).
        /// </summary>
        private static bool IstZahl(string text, double betragMax) {
            // A fresh NumberFormatInfo does not depend on the user's culture. Only the decimal
            // mark is switched: "48,137" is read with ',' and gives 48.137, while "48.137" is read
            // with '.'.
            NumberFormatInfo info = new NumberFormatInfo();
            info.NumberDecimalSeparator = text.Contains(",") && !text.Contains(".") ? "," : ".";
            double wert;
            // For the radius the bound is double.MaxValue, so in effect only the parse decides;
            // the > 0 test is in EnableOK.
            return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, info, out wert)
                && Math.Abs(wert) <= betragMax;
        }
    }
}
