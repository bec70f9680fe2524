/*
 * Lets the user edit a camera time offset as separate hour, minute and second values kept in the
 * Einstellungen.Instanz settings. The constructor builds the controls, loads the stored values
 * into the spinners and then swaps in localized captions. OK writes the values back, while Cancel
 * and Escape close without saving.
 */
namespace velbeRex {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using com.mivenia.resource;

    public class DlgEichung : Form {

        private IContainer components;
        private Button _btnOK;
        private Button _btnCancel;
        private NumericUpDown _upStunden;
        private Label _lblStunden;
        private Label _lblMinuten;
        private NumericUpDown _upMinuten;
        private Label _lblSekunden;
        private NumericUpDown _upSekunden;
        private Panel panel1;
        private Button _btnHelp;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The spinner limits come from the decimal constructor's sign flag: hours run from -100 to
        /// the default maximum of 100, and minutes and seconds run from -59 to 59, so negative
        /// offsets are allowed.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgEichung));
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this._upStunden = new NumericUpDown();
            this._lblStunden = new Label();
            this._lblMinuten = new Label();
            this._upMinuten = new NumericUpDown();
            this._lblSekunden = new Label();
            this._upSekunden = new NumericUpDown();
            this.panel1 = new Panel();
            this._btnHelp = new Button();
            ((ISupportInitialize)this._upStunden).BeginInit();
            ((ISupportInitialize)this._upMinuten).BeginInit();
            ((ISupportInitialize)this._upSekunden).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(82, 8);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(163, 8);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Abbrechen";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _upStunden
            // 
            this._upStunden.Location = new System.Drawing.Point(82, 16);
            this._upStunden.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this._upStunden.Name = "_upStunden";
            this._upStunden.Size = new System.Drawing.Size(51, 20);
            this._upStunden.TabIndex = 2;
            // 
            // _lblStunden
            // 
            this._lblStunden.AutoSize = true;
            this._lblStunden.Location = new System.Drawing.Point(13, 18);
            this._lblStunden.Name = "_lblStunden";
            this._lblStunden.Size = new System.Drawing.Size(47, 13);
            this._lblStunden.TabIndex = 3;
            this._lblStunden.Text = "Stunden";
            // 
            // _lblMinuten
            // 
            this._lblMinuten.AutoSize = true;
            this._lblMinuten.Location = new System.Drawing.Point(13, 49);
            this._lblMinuten.Name = "_lblMinuten";
            this._lblMinuten.Size = new System.Drawing.Size(45, 13);
            this._lblMinuten.TabIndex = 5;
            this._lblMinuten.Text = "Minuten";
            // 
            // _upMinuten
            // 
            this._upMinuten.Location = new System.Drawing.Point(82, 47);
            this._upMinuten.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this._upMinuten.Minimum = new decimal(new int[] {
            59,
            0,
            0,
            -2147483648});
            this._upMinuten.Name = "_upMinuten";
            this._upMinuten.Size = new System.Drawing.Size(51, 20);
            this._upMinuten.TabIndex = 4;
            // 
            // _lblSekunden
            // 
            this._lblSekunden.AutoSize = true;
            this._lblSekunden.Location = new System.Drawing.Point(13, 79);
            this._lblSekunden.Name = "_lblSekunden";
            this._lblSekunden.Size = new System.Drawing.Size(56, 13);
            this._lblSekunden.TabIndex = 7;
            this._lblSekunden.Text = "Sekunden";
            // 
            // _upSekunden
            // 
            this._upSekunden.Location = new System.Drawing.Point(82, 77);
            this._upSekunden.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this._upSekunden.Minimum = new decimal(new int[] {
            59,
            0,
            0,
            -2147483648});
            this._upSekunden.Name = "_upSekunden";
            this._upSekunden.Size = new System.Drawing.Size(51, 20);
            this._upSekunden.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Silver;
            this.panel1.Controls.Add(this._btnHelp);
            this.panel1.Controls.Add(this._btnCancel);
            this.panel1.Controls.Add(this._btnOK);
            this.panel1.Location = new System.Drawing.Point(0, 122);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(253, 41);
            this.panel1.TabIndex = 24;
            // 
            // _btnHelp
            // 
            this._btnHelp.AutoSize = true;
            this._btnHelp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._btnHelp.Image = velbeRex.Properties.Resources.Help;
            this._btnHelp.Location = new System.Drawing.Point(16, 8);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(22, 22);
            this._btnHelp.TabIndex = 14;
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // DlgEichung
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 161);
            this.Controls.Add(this._lblSekunden);
            this.Controls.Add(this._upSekunden);
            this.Controls.Add(this._lblMinuten);
            this.Controls.Add(this._upMinuten);
            this.Controls.Add(this._lblStunden);
            this.Controls.Add(this._upStunden);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgEichung";
            this.Text = "Kamerazeit eichen";
            this.KeyDown += new KeyEventHandler(this.DlgEichung_KeyDown);
            ((ISupportInitialize)this._upStunden).EndInit();
            ((ISupportInitialize)this._upMinuten).EndInit();
            ((ISupportInitialize)this._upSekunden).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IResourceManager resMgr {
            get {
                return Einstellungen.Instanz.ResourceManager;
            }
        }

        /// <summary>
        /// If a lookup throws, the captions set before it stay localized and the rest keep the
        /// designer's German text.
        /// </summary>
        private void getResources() {
            try {

                this.Text = resMgr.GetLabel("kamerazeit eichen");
                this._btnCancel.Text = resMgr.GetLabel("abbrechen");
                this._btnOK.Text = resMgr.GetLabel("ok");
                this._lblMinuten.Text = resMgr.GetLabel("minuten");
                this._lblStunden.Text = resMgr.GetLabel("stunden");
                this._lblSekunden.Text = resMgr.GetLabel("sekunden");

            } catch (Exception ex) {
                MessageBox.Show("Resourefehler " + ex.Message);
            }
        }
        public DlgEichung() {
            InitializeComponent();
            // This must follow InitializeComponent so the ranges are set, because a stored value
            // outside them makes the Value setter throw.
            this._upMinuten.Value = Einstellungen.Instanz.IncrementMinutes;
            this._upStunden.Value = Einstellungen.Instanz.IncrementHours;
            this._upSekunden.Value = Einstellungen.Instanz.IncrementSeconds;
            this.getResources(); 
        }

        /// <summary>
        /// KeyPreview lets the form see these keys before the focused spinner does.
        /// </summary>
        private void DlgEichung_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                this.Close();
            }
            if (e.KeyCode == Keys.F1) {
                Util.ShowOnlineHelp();
            }
        }

        private void _btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// This is the only path that saves, and it casts each decimal value to int.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e) {
            Einstellungen.Instanz.IncrementHours = (int)this._upStunden.Value;
            Einstellungen.Instanz.IncrementMinutes = (int)this._upMinuten.Value;
            Einstellungen.Instanz.IncrementSeconds = (int)this._upSekunden.Value;
            this.Close();
        }

        private void _btnHelp_Click(object sender, EventArgs e) {
            Util.ShowOnlineHelp("kamerazeit.htm");
        }

    }
}
