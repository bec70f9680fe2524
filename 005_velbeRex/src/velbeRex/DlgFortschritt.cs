namespace velbeRex {
    using System;
    using System.Windows.Forms;
    using com.mivenia.resource;

    /// <summary>
    /// Progress of a long job. The job calls NextStep from its worker thread; Abbrechen raises
    /// CancelEvent and the subscriber stops the job and closes the dialog. There is no close box,
    /// so the dialog cannot be closed without cancelling the job.
    /// </summary>
    public class DlgFortschritt : Form {

        public delegate void CancelEventHandler();
        public event CancelEventHandler CancelEvent;

        private Label _lblMeldung;
        private Label _lblSchritt;
        private ProgressBar _progressBar;
        private Button _btnCancel;

        private int _schritt;
        private string _schrittText = "";

        private void InitializeComponent() {
            this._lblMeldung = new Label();
            this._lblSchritt = new Label();
            this._progressBar = new ProgressBar();
            this._btnCancel = new Button();
            this.SuspendLayout();
            // 
            // _lblMeldung
            // 
            this._lblMeldung.AutoSize = true;
            this._lblMeldung.Location = new System.Drawing.Point(12, 12);
            this._lblMeldung.Name = "_lblMeldung";
            // 
            // _lblSchritt
            // 
            this._lblSchritt.AutoEllipsis = true;
            this._lblSchritt.Location = new System.Drawing.Point(12, 34);
            this._lblSchritt.Name = "_lblSchritt";
            this._lblSchritt.Size = new System.Drawing.Size(296, 18);
            // 
            // _progressBar
            // 
            this._progressBar.Location = new System.Drawing.Point(12, 56);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(296, 20);
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(233, 86);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.Text = "Abbrechen";
            this._btnCancel.Click += new EventHandler(this._btnCancel_Click);
            // 
            // DlgFortschritt
            // 
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 120);
            this.ControlBox = false;
            this.Controls.Add(this._lblMeldung);
            this.Controls.Add(this._lblSchritt);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DlgFortschritt";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IResourceManager resMgr {
            get {
                return Einstellungen.Instanz.ResourceManager;
            }
        }

        private void getResources() {
            this._btnCancel.Text = resMgr.GetLabel("abbrechen");
        }

        public DlgFortschritt(int max, string title, string message) {
            InitializeComponent();
            this._progressBar.Maximum = max;
            this.Text = title;
            this._lblMeldung.Text = message;
            getResources();
        }

        /// <summary>
        /// Called from the worker thread, possibly before ShowDialog has created the window (the
        /// worker starts first) or after the dialog has closed. The step is recorded under a lock;
        /// the display follows on the UI thread, or in OnLoad when the window does not exist yet.
        /// </summary>
        public void NextStep(string text) {
            lock (this) {
                _schritt++;
                _schrittText = text;
            }
            if (IsHandleCreated) {
                try {
                    BeginInvoke(new MethodInvoker(this.Anzeigen));
                } catch (InvalidOperationException) {
                    // The window was destroyed meanwhile; there is nothing left to update.
                }
            }
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            Anzeigen();
        }

        private void Anzeigen() {
            lock (this) {
                _progressBar.Value = Math.Min(_schritt, _progressBar.Maximum);
                _lblSchritt.Text = _schrittText;
            }
        }

        private void _btnCancel_Click(object sender, EventArgs e) {
            if (CancelEvent != null) {
                CancelEvent();
            }
        }
    }
}
