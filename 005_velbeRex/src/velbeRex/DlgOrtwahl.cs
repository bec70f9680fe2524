/*
 * Two list dialogs. DlgListenwahl shows a list of strings in a ListBox and returns the chosen one
 * through Auswahl. It keeps OK disabled until an entry is selected, and a double-click on a
 * selected entry closes the dialog with OK. DlgOrtwahl only passes it place names and a title key.
 */
namespace velbeRex {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using com.mivenia.resource;

    /// <summary>
    /// Picks one place name from the list (Gehe zu Ort, Bilder zu Ort).
    /// </summary>
    public class DlgOrtwahl : DlgListenwahl {
        public DlgOrtwahl(IList<string> orte) : base(orte, "orte") {
        }
    }

    /// <summary>
    /// Picks one entry of a list; OK (or a double-click) needs a selected entry.
    /// </summary>
    public class DlgListenwahl : Form {

        protected ListBox _lstAuswahl;
        private Button _btnOK;
        private Button _btnCancel;

        private void InitializeComponent() {
            this._lstAuswahl = new ListBox();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this.SuspendLayout();
            // 
            // _lstAuswahl
            // 
            this._lstAuswahl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._lstAuswahl.Location = new System.Drawing.Point(12, 12);
            this._lstAuswahl.Name = "_lstAuswahl";
            this._lstAuswahl.Size = new System.Drawing.Size(226, 199);
            this._lstAuswahl.TabIndex = 0;
            this._lstAuswahl.SelectedIndexChanged += new EventHandler(this._lstAuswahl_SelectedIndexChanged);
            this._lstAuswahl.DoubleClick += new EventHandler(this._lstAuswahl_DoubleClick);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Enabled = false;
            this._btnOK.Location = new System.Drawing.Point(82, 222);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(163, 222);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Abbrechen";
            // 
            // DlgListenwahl
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(250, 257);
            this.Controls.Add(this._lstAuswahl);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgListenwahl";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private IResourceManager resMgr {
            get {
                return Einstellungen.Instanz.ResourceManager;
            }
        }

        private void getResources(string titel) {
            this.Text = resMgr.GetLabel(titel).TrimEnd('.');
            this._btnOK.Text = resMgr.GetLabel("ok");
            this._btnCancel.Text = resMgr.GetLabel("abbrechen");
        }

        /// <summary>
        /// Entries are shown in the order given, with no sorting. The title is the label for titel,
        /// with trailing dots removed.
        /// </summary>
        protected DlgListenwahl(IList<string> eintraege, string titel) {
            InitializeComponent();
            foreach (string eintrag in eintraege) {
                this._lstAuswahl.Items.Add(eintrag);
            }
            getResources(titel);
        }

        /// <summary>
        /// null while nothing is selected, because SelectedItem is then null.
        /// </summary>
        public string Auswahl {
            get { return (string)_lstAuswahl.SelectedItem; }
        }

        private void _lstAuswahl_SelectedIndexChanged(object sender, EventArgs e) {
            _btnOK.Enabled = _lstAuswahl.SelectedIndex >= 0;
        }

        private void _lstAuswahl_DoubleClick(object sender, EventArgs e) {
            // A double-click with no selection does nothing. Setting DialogResult closes the modal
            // dialog with OK.
            if (_lstAuswahl.SelectedIndex >= 0) {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
