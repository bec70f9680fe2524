/*
 * Dialog for choosing a date on a calendar and a time in hour, minute and second fields, with the
 * combined result read afterwards through Value. The constructor fills every control from the
 * given date. OK rebuilds the result from the selected day and the three fields. Cancel and Escape
 * close the dialog without touching it, so Value then returns the date passed in.
 */
using System;
using System.Windows.Forms;
using com.mivenia.resource;

namespace velbeRex
{
    public partial class DateAndTimePicker : Form
    {
        private DateTime _result = new DateTime();
        private MonthCalendar _Calendar;
        private Label _lblZeitpunkt;
        private NumericUpDown _txtUhr;
        private Button _btnCancel;
        private Label _lblUhr;
        private NumericUpDown _txtMinuten;
        private Label _lblMinuten;
        private Button _btnOK;
        private Label _lblSekunden;
        private NumericUpDown _txtSekunden;
        private Panel panel1;
        private Button _btnHelp;

        public DateAndTimePicker(DateTime date)
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates the labels and buttons it
            // retitles.
            getResources();
            _result = date;
            _txtUhr.Value = _result.Hour;
            _txtMinuten.Value = _result.Minute;
            _txtSekunden.Value = _result.Second;
            this._Calendar.ShowToday = false;
            // TodayDate is set to the given date, so the calendar marks that date rather than the
            // current day.
            this._Calendar.TodayDate = this._result;
            this._Calendar.SetDate(this._result);
        }

        private IResourceManager resMgr => Einstellungen.Instanz.ResourceManager;

        private void getResources()
        {
            Text = resMgr.GetLabel("datum/zeitpunkt waehlen");
            _lblUhr.Text = resMgr.GetLabel("uhr");
            _lblMinuten.Text = resMgr.GetLabel("minuten");
            _lblSekunden.Text = resMgr.GetLabel("sekunden");
            _btnCancel.Text = resMgr.GetLabel("abbrechen");
            _btnOK.Text = resMgr.GetLabel("ok");
        }

        public DateTime Value
        {
            get { return _result; }
        }

        private void DateAndTimePicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Closing here leaves _result unchanged, so Value still holds the constructor's date.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            if (e.KeyCode == Keys.F1)
            {
                Util.ShowOnlineHelp();
            }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // .Date drops any time on the selection, so the fields set the time alone. For
            // example, 14, 30 and 15 give 14:30:15 on the chosen day.
            _result = _Calendar.SelectionStart.Date
                .AddHours((double)_txtUhr.Value)
                .AddMinutes((double)_txtMinuten.Value)
                .AddSeconds((double)_txtSekunden.Value);
            Close();
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            Util.ShowOnlineHelp("KoordinateDuplizieren.htm");
        }
    }
}
