/*
 * Extends the list dialog with four check boxes below the track list: map display, plus three
 * sub-options that only make sense on the map. The map option can be used only when online. Its
 * CheckedChanged handler enables or disables the sub-options, and the constructor runs that
 * handler once itself. Callers read the choices through the four bool properties after OK.
 */
namespace velbeRex {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Picks a track and how DlgTrackView shows it: on the web map (only online; then map type
    /// control, local search and photo markers may be chosen) or drawn offline.
    /// </summary>
    public class DlgTrackWahl : DlgListenwahl {

        private CheckBox _chkKartendarstellung = new CheckBox();
        private CheckBox _chkKartentyp = new CheckBox();
        private CheckBox _chkSuchfunktion = new CheckBox();
        private CheckBox _chkPositionenMarkieren = new CheckBox();

        public DlgTrackWahl(IList<string> tracks, bool isOnline) : base(tracks, "zeige track...") {
            CheckBox[] optionen = { _chkKartendarstellung, _chkKartentyp, _chkSuchfunktion, _chkPositionenMarkieren };
            string[] labels = { "karte", "kartentyp", "suchen...", "bildpositionen markieren" };
            string[] namen = { "Kartendarstellung", "Kartentyp", "Suchfunktion", "PositionenMarkieren" };
            // The list gives up the room for the options; the buttons stay at the bottom.
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height + 23 * optionen.Length);
            this._lstAuswahl.Height -= 23 * optionen.Length;
            for (int i = 0; i < optionen.Length; i++) {
                optionen[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                optionen[i].AutoSize = true;
                optionen[i].Name = "_chk" + namen[i];
                // The first box sits at x = 12 and the sub-options are indented to x = 30. Rows
                // start 6 px below the list and are 23 px apart.
                optionen[i].Location = new System.Drawing.Point(i == 0 ? 12 : 30, this._lstAuswahl.Bottom + 6 + 23 * i);
                optionen[i].Text = Einstellungen.Instanz.ResourceManager.GetLabel(labels[i]).TrimEnd('.');
                this.Controls.Add(optionen[i]);
            }
            // The handler is attached before Checked is set, so setting it to true runs the
            // handler.
            _chkKartendarstellung.CheckedChanged += new EventHandler(this._chkKartendarstellung_CheckedChanged);
            _chkKartentyp.Checked = true;
            _chkPositionenMarkieren.Checked = true;
            _chkKartendarstellung.Enabled = isOnline;
            _chkKartendarstellung.Checked = isOnline;
            // Setting Checked to false when it is already false raises no event. The explicit call
            // therefore disables the sub-options when offline.
            _chkKartendarstellung_CheckedChanged(this, EventArgs.Empty);
        }

        public bool Kartendarstellung {
            get { return _chkKartendarstellung.Checked; }
        }

        public bool KartentypWaehlbar {
            get { return _chkKartentyp.Checked; }
        }

        public bool Suchfunktion {
            get { return _chkSuchfunktion.Checked; }
        }

        /// <summary>
        /// The property returns Checked even while the box is disabled, so it stays true by default
        /// when the map is off.
        /// </summary>
        public bool PositionenMarkieren {
            get { return _chkPositionenMarkieren.Checked; }
        }

        /// <summary>
        /// The sub-options are enabled only while map display is checked; their checked state is
        /// kept.
        /// </summary>
        private void _chkKartendarstellung_CheckedChanged(object sender, EventArgs e) {
            _chkKartentyp.Enabled = _chkSuchfunktion.Enabled = _chkPositionenMarkieren.Enabled = _chkKartendarstellung.Checked;
        }
    }
}
