/*
 * A modal form that writes one fixed coordinate, repeated over a time range, to a text file as
 * NMEA RMC sentences. The caller sets Coord, StartDatum, the displayed latitude and longitude
 * strings, and a file name. The user then picks a folder, an end date and an interval in seconds.
 * Each change of interval or end date recounts the records by stepping the same way the OK handler
 * later writes them. OK is enabled once the path and end date hold text; it writes a header line
 * and one checksummed sentence per step, then closes the form.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Coordinates;

namespace velbeRex
{
	public class DlgKoordinatenDuplikat : System.Windows.Forms.Form
	{
		#region members

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _lblIntervall;
		private System.Windows.Forms.Label _lblEnd;
		private System.Windows.Forms.TextBox _txtZielDatum;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Label _lblKoordinaten;
		private System.Windows.Forms.Label _lblLaengengrad;
		private System.Windows.Forms.Button _btnSetzeZieldatum;
		private System.Windows.Forms.TextBox _txtLaengengrad;
		private System.Windows.Forms.TextBox _txtBreitengrad;
		private System.Windows.Forms.Label _lblBreitengrad;
		private System.Windows.Forms.TextBox _txtDateiname;
		private System.Windows.Forms.Label _lblDateiname;
		private System.Windows.Forms.NumericUpDown _txtIntervall;
		private System.Windows.Forms.TextBox _txtAnzahlKoordinaten;

		#endregion

		#region properties

		/// <summary>
		/// Write-only and read only by _btnOK_Click, which needs it set before the user presses OK.
		/// </summary>
		public Coordinate Coord
		{
			set { _cord = value; }
		}

		public string Pfad
		{
			get { return _txtDateiname.Text; }
		}

		/// <summary>
		/// Holds the count from the last successful berechneAnzahlKoordinaten run, so it stays 0
		/// until both dates have parsed once.
		/// </summary>
		public int AnzahlKoordinaten
		{
			get { return _anzahlKoordinaten; }
		}

		/// <summary>
		/// Assigning a value outside 1..1000 throws, per the control's range.
		/// </summary>
		public int Interval
		{
			get { return (int)_txtIntervall.Value; }
			set { _txtIntervall.Value = value; }
		}

		/// <summary>
		/// Display only: the written sentences take their position from Coord, not from this text
		/// box.
		/// </summary>
		public string Breitengrad
		{
			get { return _txtBreitengrad.Text; }
			set { _txtBreitengrad.Text = value; }
		}

		public string Laengengrad
		{
			get { return _txtLaengengrad.Text; }
			set { _txtLaengengrad.Text = value; }
		}

		public string Dateiname
		{
			get { return _txtDateiname.Text; }
			// The setter only stores a file name, which _btnSelectPath_Click appends to the chosen
			// folder. The getter returns the full path from the text box.
			set { _dateiname = value; }
		}

		/// <summary>
		/// This must hold a date DateTime.Parse accepts before the end-date button is used, because
		/// that handler does not catch a parse failure.
		/// </summary>
		public string StartDatum
		{
			get { return _txtStartDatum.Text; }
			set { _txtStartDatum.Text = value; }
		}
		#endregion

		#region local members

		/// <summary>
		/// Written only by berechneAnzahlKoordinaten.
		/// </summary>
		private int _anzahlKoordinaten;
		private Coordinate _cord;
		private System.Windows.Forms.TextBox _txtStartDatum;
		private System.Windows.Forms.Label _lblStart;
		private System.Windows.Forms.Button _btnSelectPath;
		private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog;
		/// <summary>
		/// If the caller never sets Dateiname, choosing a folder yields the folder path plus a
		/// trailing backslash and no file name.
		/// </summary>
		private string _dateiname = "";
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _btnHelp; 
		#endregion

		#region properties

		/// <summary>
		/// Read from the shared settings instance on every access, not cached.
		/// </summary>
		private com.mivenia.resource.IResourceManager resMgr
		{
			get { return Einstellungen.Instanz.ResourceManager; }
		}

		#endregion

		#region constructor
		public DlgKoordinatenDuplikat()
		{
			InitializeComponent();
			// Handlers are attached after InitializeComponent, so the designer's initial values
			// raise none of these events.
			_txtIntervall.ValueChanged += new EventHandler(_txtIntervall_ValueChanged);
			_txtZielDatum.TextChanged += new EventHandler(_txtZielDatum_TextChanged);
			_txtDateiname.TextChanged += new EventHandler(_txtDateiname_TextChanged);
			// Replaces the designer's fixed label texts with the resource manager's labels; button
			// texts keep their designer values.
			getResources();
		}
		#endregion

		#region local methods

		private void getResources()
		{
			this.Text = resMgr.GetLabel("koordinate vervielfaeltigen");
			_lblLaengengrad.Text = resMgr.GetLabel("laengengrad");
			_lblBreitengrad.Text = resMgr.GetLabel("breitengrad");
			_lblDateiname.Text = resMgr.GetLabel("dateiname");
			_lblKoordinaten.Text = resMgr.GetLabel("anzahl koordinaten");
			_lblIntervall.Text = resMgr.GetLabel("intervall [sek]");
			_lblStart.Text = resMgr.GetLabel("startdatum");
			_lblEnd.Text = resMgr.GetLabel("enddatum");
		}

		private void EnableOK()
		{
			// The start date is not checked here, so an empty or unparsable start date still
			// enables OK and then fails inside the OK handler's catch.
			_btnOK.Enabled = _txtDateiname.Text.Length > 0 && _txtZielDatum.Text.Length > 0;
		}

		private void _txtDateiname_TextChanged(object sender, EventArgs e)
		{
			EnableOK();
		}

		private void _txtZielDatum_TextChanged(object sender, EventArgs e)
		{
			// Recounts first, so the count shown is current when OK becomes usable.
			berechneAnzahlKoordinaten();
			EnableOK();
		}

		private void _txtIntervall_ValueChanged(object sender, EventArgs e)
		{
			// Only the count depends on the interval; OK's enabled state does not, so EnableOK is
			// not called.
			berechneAnzahlKoordinaten();
		}

		private void berechneAnzahlKoordinaten()
		{
			if (_txtStartDatum.Text.Length > 0 && _txtZielDatum.Text.Length > 0)
			{
				// An unparsable date leaves the previous count displayed.
				try
				{
					DateTime start = System.DateTime.Parse(_txtStartDatum.Text);
					DateTime ziel = System.DateTime.Parse(_txtZielDatum.Text);
					int interval = Interval;
					int cnt = 0;

					// This takes the same steps as the writing loop in _btnOK_Click, so the shown
					// count equals the number of records written. The first point is the start
					// plus one interval, and the last may pass the end by less than one interval.
					// Start 10:00:00, end 10:00:10 and interval 3 give 4. An end at or before the
					// start gives 0. The interval is at least 1, which lets the loop finish.
					while (start < ziel)
					{
						start = start.AddSeconds(interval);
						cnt++;
					}
					_anzahlKoordinaten = cnt;
					_txtAnzahlKoordinaten.Text = _anzahlKoordinaten.ToString();
				}
				catch (Exception) { }
			}
		}

		private void _btnSetzeZieldatum_Click(object sender, EventArgs e)
		{
			// Throws if StartDatum does not parse, since nothing here catches it.
			DateTime start = System.DateTime.Parse(_txtStartDatum.Text);
			DateAndTimePicker dlg = new DateAndTimePicker(start);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// The value is written with the current culture's format, which is the same format
				// DateTime.Parse reads back in berechneAnzahlKoordinaten and _btnOK_Click.
				_txtZielDatum.Text = dlg.Value.ToString();
				// Assigning a changed text already raised TextChanged and recounted; this call
				// counts again with the same inputs.
				berechneAnzahlKoordinaten();
			}
		}
		private void DlgKoordinatenDuplikat_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so these keys reach the form whichever
			// control has focus.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
			if (e.KeyCode == Keys.F1)
			{
				Util.ShowOnlineHelp();
			}
		}
		private void _btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Berechnet den Checksum eines übergebenen NMEA Sentence
		/// </summary>
		/// <param name="sentence"></param>
		/// <returns></returns>
		private string GetChecksum(string sentence)
		{
			// Returns the NMEA checksum: XOR of every character after '$' up to the first '*', as
			// two uppercase hex digits. For example, "$AB*" gives 03. A character above 255 makes
			// Convert.ToByte throw.
			int iSum = 0;
			for (int i = 0; i < sentence.Length; i++)
			{
				switch (sentence[i])
				{
					case '$':
						break;
					case '*':
						return iSum.ToString("X2");
					default:
						// Assigning when iSum is 0 gives the same value as XOR with 0, so both
						// branches compute the same running XOR.
						if (iSum == 0)
						{
							iSum = Convert.ToByte(sentence[i]);
						}
						else
						{
							iSum ^= Convert.ToByte(sentence[i]);
						}
						break;
				}


			}
			// Reached only when there is no '*', in which case every character except '$' is
			// XORed.
			return iSum.ToString("X2");
		}
		private void _btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// The writer replaces any existing file at this path. If a later step throws, the
				// catch swallows it, and the file may already exist partly written.
				using (System.IO.StreamWriter f = new System.IO.StreamWriter(_txtDateiname.Text))
				{
					// The header line is written before the dates are parsed, so a bad date leaves
					// a file holding only this line.
					f.WriteLine("@Sonygps/ver1.0/wgs-84");

					DateTime anfangsdatum = System.DateTime.Parse(_txtStartDatum.Text);
					DateTime enddatum = System.DateTime.Parse(_txtZielDatum.Text);
					int interval = Interval;

					string mySentence = "";
					string cs = "";

					double latDeg;
					double latMin;
					bool isNorden;
					double lonDeg;
					double lonMin;
					bool isOsten;

					// Coord must be set before OK. Otherwise this throws and the catch below
					// reports it.
					_cord.GetDM(out latDeg, out latMin, out isNorden, out lonDeg, out lonMin, out isOsten);

					// Steps exactly as berechneAnzahlKoordinaten does, so the number of sentences
					// written matches the count shown.
					while (anfangsdatum < enddatum)
					{
						anfangsdatum = anfangsdatum.AddSeconds(interval);
						// DateTime.Parse yields an unspecified kind, which ToUniversalTime treats
						// as local time. RMC time and date fields are UTC, so the written date can
						// differ from the local one.
						DateTime tmpdt = anfangsdatum.ToUniversalTime();

						// Pads to two digits, so day 5 becomes "05"; the month, hour, minute and
						// second fields use the same rule.
						string day = tmpdt.Day >= 10 ? tmpdt.Day.ToString() : "0" + tmpdt.Day.ToString();
						string month = tmpdt.Month >= 10 ? tmpdt.Month.ToString() : "0" + tmpdt.Month.ToString();
						// This gives a two-digit year, so 2014 becomes "14". It assumes a
						// four-digit year.
						string year = tmpdt.Year.ToString().Substring(2);

						// Together these form the hhmmss time field, so 9:05:07 UTC is written as
						// "090507".
						string hour = tmpdt.Hour >= 10 ? tmpdt.Hour.ToString() : "0" + tmpdt.Hour.ToString();
						string minute = tmpdt.Minute >= 10 ? tmpdt.Minute.ToString() : "0" + tmpdt.Minute.ToString();
						string second = tmpdt.Second >= 10 ? tmpdt.Second.ToString() : "0" + tmpdt.Second.ToString();

						// Speed, course and magnetic variation stay empty. The hemisphere letters
						// come from the GetDM flags and the numbers from the ForLog properties.
						mySentence = "$GPRMC," + hour + minute + second + ",A," + _cord.LatitudeForLog + "," + (isNorden ? "N" : "S") + "," + _cord.LongitudeForLog + "," + (isOsten ? "E" : "W") + ",,,";
						// Appends the ddmmyy date field, two empty fields and the '*' that
						// GetChecksum stops at.
						mySentence += day + month + year + ",,,*";
						// The sentence ends in '*' at this point, so the checksum covers
						// everything before it and is appended after it.
						cs = GetChecksum(mySentence);
						mySentence += cs;

						f.WriteLine(mySentence);

					}
				}
			}
			catch (Exception ex)
			{
				// The dialog stays open, so the OK button's result does not report a written file.
				MessageBox.Show(ex.Message);
				DialogResult = DialogResult.None;
				return;
			}
			// Reached only on success; the OK button's DialogResult of OK is then the form's
			// result.
			Close();
		}
		private void _btnSelectPath_Click(object sender, EventArgs e)
		{
			// The description is loaded from resources again on each click.
			_folderBrowserDialog.Description = resMgr.GetLabel("gpsdatei pfad waehlen");
			DialogResult res = _folderBrowserDialog.ShowDialog();
			if (res == DialogResult.OK)
			{
				// The text box can also be edited by hand, so Pfad and Dateiname return whatever
				// it holds, not necessarily this combined path.
				_txtDateiname.Text = _folderBrowserDialog.SelectedPath + "\\" + _dateiname;
			}
		}
		private void _btnHelp_Click(object sender, EventArgs e)
		{
			// The F1 key opens general help, while this button opens the page for this dialog.
			Util.ShowOnlineHelp("KoordinateDuplizieren.htm");
		}
		#endregion
		#region win control
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container; the child controls are disposed by
			// base.Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgKoordinatenDuplikat));
            this._lblIntervall = new System.Windows.Forms.Label();
            this._lblEnd = new System.Windows.Forms.Label();
            this._txtZielDatum = new System.Windows.Forms.TextBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._lblKoordinaten = new System.Windows.Forms.Label();
            this._lblLaengengrad = new System.Windows.Forms.Label();
            this._btnSetzeZieldatum = new System.Windows.Forms.Button();
            this._txtLaengengrad = new System.Windows.Forms.TextBox();
            this._txtBreitengrad = new System.Windows.Forms.TextBox();
            this._lblBreitengrad = new System.Windows.Forms.Label();
            this._txtDateiname = new System.Windows.Forms.TextBox();
            this._lblDateiname = new System.Windows.Forms.Label();
            this._txtIntervall = new System.Windows.Forms.NumericUpDown();
            this._txtAnzahlKoordinaten = new System.Windows.Forms.TextBox();
            this._txtStartDatum = new System.Windows.Forms.TextBox();
            this._lblStart = new System.Windows.Forms.Label();
            this._btnSelectPath = new System.Windows.Forms.Button();
            this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this._btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._txtIntervall)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblIntervall
            // 
            this._lblIntervall.AutoSize = true;
            this._lblIntervall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblIntervall.Location = new System.Drawing.Point(12, 83);
            this._lblIntervall.Name = "_lblIntervall";
            this._lblIntervall.Size = new System.Drawing.Size(85, 13);
            this._lblIntervall.TabIndex = 2;
            this._lblIntervall.Text = "Intervall [sek]";
            // 
            // _lblEnd
            // 
            this._lblEnd.AutoSize = true;
            this._lblEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblEnd.Location = new System.Drawing.Point(12, 128);
            this._lblEnd.Name = "_lblEnd";
            this._lblEnd.Size = new System.Drawing.Size(63, 13);
            this._lblEnd.TabIndex = 3;
            this._lblEnd.Text = "Enddatum";
            // 
            // _txtZielDatum
            // 
            this._txtZielDatum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._txtZielDatum.Location = new System.Drawing.Point(160, 128);
            this._txtZielDatum.Name = "_txtZielDatum";
            this._txtZielDatum.ReadOnly = true;
            this._txtZielDatum.Size = new System.Drawing.Size(188, 13);
            this._txtZielDatum.TabIndex = 5;
            this._txtZielDatum.TabStop = false;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(309, 182);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "Abbrechen";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Enabled = false;
            this._btnOK.Location = new System.Drawing.Point(228, 182);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 7;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _lblKoordinaten
            // 
            this._lblKoordinaten.AutoSize = true;
            this._lblKoordinaten.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblKoordinaten.Location = new System.Drawing.Point(12, 149);
            this._lblKoordinaten.Name = "_lblKoordinaten";
            this._lblKoordinaten.Size = new System.Drawing.Size(117, 13);
            this._lblKoordinaten.TabIndex = 8;
            this._lblKoordinaten.Text = "Anzahl Koordinaten";
            // 
            // _lblLaengengrad
            // 
            this._lblLaengengrad.AutoSize = true;
            this._lblLaengengrad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLaengengrad.Location = new System.Drawing.Point(12, 9);
            this._lblLaengengrad.Name = "_lblLaengengrad";
            this._lblLaengengrad.Size = new System.Drawing.Size(74, 13);
            this._lblLaengengrad.TabIndex = 9;
            this._lblLaengengrad.Text = "Längengrad";
            // 
            // _btnSetzeZieldatum
            // 
            this._btnSetzeZieldatum.Location = new System.Drawing.Point(127, 123);
            this._btnSetzeZieldatum.Name = "_btnSetzeZieldatum";
            this._btnSetzeZieldatum.Size = new System.Drawing.Size(25, 23);
            this._btnSetzeZieldatum.TabIndex = 10;
            this._btnSetzeZieldatum.Text = "...";
            this._btnSetzeZieldatum.UseVisualStyleBackColor = true;
            this._btnSetzeZieldatum.Click += new System.EventHandler(this._btnSetzeZieldatum_Click);
            // 
            // _txtLaengengrad
            // 
            this._txtLaengengrad.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._txtLaengengrad.Location = new System.Drawing.Point(160, 9);
            this._txtLaengengrad.Name = "_txtLaengengrad";
            this._txtLaengengrad.ReadOnly = true;
            this._txtLaengengrad.Size = new System.Drawing.Size(188, 13);
            this._txtLaengengrad.TabIndex = 11;
            // 
            // _txtBreitengrad
            // 
            this._txtBreitengrad.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._txtBreitengrad.Location = new System.Drawing.Point(160, 30);
            this._txtBreitengrad.Name = "_txtBreitengrad";
            this._txtBreitengrad.ReadOnly = true;
            this._txtBreitengrad.Size = new System.Drawing.Size(188, 13);
            this._txtBreitengrad.TabIndex = 13;
            // 
            // _lblBreitengrad
            // 
            this._lblBreitengrad.AutoSize = true;
            this._lblBreitengrad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblBreitengrad.Location = new System.Drawing.Point(12, 30);
            this._lblBreitengrad.Name = "_lblBreitengrad";
            this._lblBreitengrad.Size = new System.Drawing.Size(72, 13);
            this._lblBreitengrad.TabIndex = 12;
            this._lblBreitengrad.Text = "Breitengrad";
            // 
            // _txtDateiname
            // 
            this._txtDateiname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._txtDateiname.Location = new System.Drawing.Point(160, 51);
            this._txtDateiname.Name = "_txtDateiname";
            this._txtDateiname.Size = new System.Drawing.Size(224, 20);
            this._txtDateiname.TabIndex = 15;
            // 
            // _lblDateiname
            // 
            this._lblDateiname.AutoSize = true;
            this._lblDateiname.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDateiname.Location = new System.Drawing.Point(12, 55);
            this._lblDateiname.Name = "_lblDateiname";
            this._lblDateiname.Size = new System.Drawing.Size(67, 13);
            this._lblDateiname.TabIndex = 14;
            this._lblDateiname.Text = "Dateiname";
            // 
            // _txtIntervall
            // 
            this._txtIntervall.Location = new System.Drawing.Point(160, 79);
            this._txtIntervall.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._txtIntervall.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._txtIntervall.Name = "_txtIntervall";
            this._txtIntervall.Size = new System.Drawing.Size(72, 20);
            this._txtIntervall.TabIndex = 16;
            this._txtIntervall.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._txtIntervall.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _txtAnzahlKoordinaten
            // 
            this._txtAnzahlKoordinaten.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._txtAnzahlKoordinaten.Location = new System.Drawing.Point(160, 149);
            this._txtAnzahlKoordinaten.Name = "_txtAnzahlKoordinaten";
            this._txtAnzahlKoordinaten.ReadOnly = true;
            this._txtAnzahlKoordinaten.Size = new System.Drawing.Size(72, 13);
            this._txtAnzahlKoordinaten.TabIndex = 17;
            this._txtAnzahlKoordinaten.TabStop = false;
            // 
            // _txtStartDatum
            // 
            this._txtStartDatum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._txtStartDatum.Location = new System.Drawing.Point(160, 107);
            this._txtStartDatum.Name = "_txtStartDatum";
            this._txtStartDatum.ReadOnly = true;
            this._txtStartDatum.Size = new System.Drawing.Size(153, 13);
            this._txtStartDatum.TabIndex = 19;
            this._txtStartDatum.TabStop = false;
            // 
            // _lblStart
            // 
            this._lblStart.AutoSize = true;
            this._lblStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblStart.Location = new System.Drawing.Point(12, 107);
            this._lblStart.Name = "_lblStart";
            this._lblStart.Size = new System.Drawing.Size(68, 13);
            this._lblStart.TabIndex = 18;
            this._lblStart.Text = "Startdatum";
            // 
            // _btnSelectPath
            // 
            this._btnSelectPath.Location = new System.Drawing.Point(127, 50);
            this._btnSelectPath.Name = "_btnSelectPath";
            this._btnSelectPath.Size = new System.Drawing.Size(25, 23);
            this._btnSelectPath.TabIndex = 20;
            this._btnSelectPath.Text = "...";
            this._btnSelectPath.UseVisualStyleBackColor = true;
            this._btnSelectPath.Click += new System.EventHandler(this._btnSelectPath_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Silver;
            this.panel1.Controls.Add(this._btnHelp);
            this.panel1.Location = new System.Drawing.Point(-3, 174);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(402, 41);
            this.panel1.TabIndex = 22;
            // 
            // _btnHelp
            // 
            this._btnHelp.AutoSize = true;
            this._btnHelp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._btnHelp.Image = global::velbeRex.Properties.Resources.Help;
            this._btnHelp.Location = new System.Drawing.Point(18, 8);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(22, 22);
            this._btnHelp.TabIndex = 15;
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // DlgKoordinatenDuplikat
            // 
            this.AcceptButton = this._btnSelectPath;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 213);
            this.Controls.Add(this._btnSelectPath);
            this.Controls.Add(this._txtStartDatum);
            this.Controls.Add(this._lblStart);
            this.Controls.Add(this._txtAnzahlKoordinaten);
            this.Controls.Add(this._txtIntervall);
            this.Controls.Add(this._txtDateiname);
            this.Controls.Add(this._lblDateiname);
            this.Controls.Add(this._txtBreitengrad);
            this.Controls.Add(this._lblBreitengrad);
            this.Controls.Add(this._txtLaengengrad);
            this.Controls.Add(this._btnSetzeZieldatum);
            this.Controls.Add(this._lblLaengengrad);
            this.Controls.Add(this._lblKoordinaten);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._txtZielDatum);
            this.Controls.Add(this._lblEnd);
            this.Controls.Add(this._lblIntervall);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgKoordinatenDuplikat";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Koordinate vervielfältigen";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgKoordinatenDuplikat_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this._txtIntervall)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
