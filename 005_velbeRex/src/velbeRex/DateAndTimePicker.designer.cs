namespace velbeRex
{
    partial class DateAndTimePicker
    {
        /// <summary>
        /// Die Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateAndTimePicker));
            this._Calendar = new System.Windows.Forms.MonthCalendar();
            this._lblZeitpunkt = new System.Windows.Forms.Label();
            this._txtUhr = new System.Windows.Forms.NumericUpDown();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblUhr = new System.Windows.Forms.Label();
            this._txtMinuten = new System.Windows.Forms.NumericUpDown();
            this._lblMinuten = new System.Windows.Forms.Label();
            this._btnOK = new System.Windows.Forms.Button();
            this._lblSekunden = new System.Windows.Forms.Label();
            this._txtSekunden = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this._btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._txtUhr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtMinuten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSekunden)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Calendar
            // 
            this._Calendar.Location = new System.Drawing.Point(18, 18);
            this._Calendar.Name = "_Calendar";
            this._Calendar.TabIndex = 1;
            // 
            // _lblZeitpunkt
            // 
            this._lblZeitpunkt.AutoSize = true;
            this._lblZeitpunkt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblZeitpunkt.Location = new System.Drawing.Point(194, 75);
            this._lblZeitpunkt.Name = "_lblZeitpunkt";
            this._lblZeitpunkt.Size = new System.Drawing.Size(61, 13);
            this._lblZeitpunkt.TabIndex = 3;
            this._lblZeitpunkt.Text = "Zeitpunkt";
            // 
            // _txtUhr
            // 
            this._txtUhr.Location = new System.Drawing.Point(194, 101);
            this._txtUhr.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this._txtUhr.Name = "_txtUhr";
            this._txtUhr.Size = new System.Drawing.Size(58, 20);
            this._txtUhr.TabIndex = 5;
            this._txtUhr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(237, 203);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Abbrechen";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblUhr
            // 
            this._lblUhr.AutoSize = true;
            this._lblUhr.Location = new System.Drawing.Point(258, 103);
            this._lblUhr.Name = "_lblUhr";
            this._lblUhr.Size = new System.Drawing.Size(24, 13);
            this._lblUhr.TabIndex = 8;
            this._lblUhr.Text = "Uhr";
            // 
            // _txtMinuten
            // 
            this._txtMinuten.Location = new System.Drawing.Point(194, 127);
            this._txtMinuten.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this._txtMinuten.Name = "_txtMinuten";
            this._txtMinuten.Size = new System.Drawing.Size(58, 20);
            this._txtMinuten.TabIndex = 9;
            this._txtMinuten.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _lblMinuten
            // 
            this._lblMinuten.AutoSize = true;
            this._lblMinuten.Location = new System.Drawing.Point(258, 129);
            this._lblMinuten.Name = "_lblMinuten";
            this._lblMinuten.Size = new System.Drawing.Size(45, 13);
            this._lblMinuten.TabIndex = 10;
            this._lblMinuten.Text = "Minuten";
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(157, 9);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 11;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _lblSekunden
            // 
            this._lblSekunden.AutoSize = true;
            this._lblSekunden.Location = new System.Drawing.Point(258, 155);
            this._lblSekunden.Name = "_lblSekunden";
            this._lblSekunden.Size = new System.Drawing.Size(56, 13);
            this._lblSekunden.TabIndex = 13;
            this._lblSekunden.Text = "Sekunden";
            // 
            // _txtSekunden
            // 
            this._txtSekunden.Location = new System.Drawing.Point(194, 153);
            this._txtSekunden.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this._txtSekunden.Name = "_txtSekunden";
            this._txtSekunden.Size = new System.Drawing.Size(58, 20);
            this._txtSekunden.TabIndex = 12;
            this._txtSekunden.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Silver;
            this.panel1.Controls.Add(this._btnHelp);
            this.panel1.Controls.Add(this._btnOK);
            this.panel1.Location = new System.Drawing.Point(-1, 194);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(327, 41);
            this.panel1.TabIndex = 23;
            // 
            // _btnHelp
            // 
            this._btnHelp.AutoSize = true;
            this._btnHelp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._btnHelp.Image = global::velbeRex.Properties.Resources.Help;
            this._btnHelp.Location = new System.Drawing.Point(19, 9);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(22, 22);
            this._btnHelp.TabIndex = 12;
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // DateAndTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 234);
            this.Controls.Add(this._lblSekunden);
            this.Controls.Add(this._txtSekunden);
            this.Controls.Add(this._lblMinuten);
            this.Controls.Add(this._txtMinuten);
            this.Controls.Add(this._lblUhr);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._txtUhr);
            this.Controls.Add(this._lblZeitpunkt);
            this.Controls.Add(this._Calendar);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DateAndTimePicker";
            this.Text = "Datum / Zeitpunkt wählen";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DateAndTimePicker_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this._txtUhr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtMinuten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSekunden)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
