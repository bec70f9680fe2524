/*
 * Builds each dialog directly and checks, through controls found by name, when its OK button is
 * enabled and what it returns; the progress dialog is also fed from other threads.
 */
using System.Threading;
using System.Windows.Forms;
using velbeRex;
using Xunit;

public class DialogTests
{
    private static T Find<T>(Form dlg, string name) where T : Control
    {
        // Controls.Find with true also searches nested containers; a name that matches nothing
        // makes [0] throw and fails the test.
        return (T)dlg.Controls.Find(name, true)[0];
    }

    [Theory]
    [InlineData("Hof", "47,5", "8.25", "500", true)]
    [InlineData("Hof", "47.5", "8.25", "5OO", false)]
    [InlineData("Hof", "95", "8.25", "500", false)]
    [InlineData("Hof", "47.5", "8.25", "0", false)]
    [InlineData("Hof|Nord", "47.5", "8.25", "500", false)]
    [InlineData(" ", "47.5", "8.25", "500", false)]
    public void Ortsangaben_OkNurBeiGueltigenAngaben(string ort, string breite, string laenge, string umkreis, bool ok)
    {
        using (DlgOrtsangaben dlg = new DlgOrtsangaben(ort, breite, laenge, umkreis))
        {
            Assert.Equal(ok, Find<Button>(dlg, "_btnOK").Enabled);
            if (ok)
            {
                Assert.Equal(47.5, dlg.Zentrum.Latitude, 5);
                Assert.Equal(8.25, dlg.Zentrum.Longitude, 5);
                Assert.Equal(500.0, dlg.UmkreisAsdouble);
            }
        }
    }

    [Fact]
    public void Ortsangaben_ModusBeschraenktAenderbareFelder()
    {
        using (DlgOrtsangaben dlg = new DlgOrtsangaben("Hof", "47.5", "8.25", "x"))
        {
            // Namensaenderung leaves only the place name editable.
            dlg.Modus = DlgOrtsangaben.EingabeModus.Namensaenderung;
            Assert.False(Find<TextBox>(dlg, "_txtOrt").ReadOnly);
            Assert.True(Find<TextBox>(dlg, "_txtUmkreis").ReadOnly);
            // Only the changeable name is checked, so a stored radius that doesn't parse doesn't block it.
            Assert.True(Find<Button>(dlg, "_btnOK").Enabled);

            dlg.Modus = DlgOrtsangaben.EingabeModus.Attributaenderung;
            Assert.True(Find<TextBox>(dlg, "_txtOrt").ReadOnly);
            Assert.False(Find<TextBox>(dlg, "_txtBreitengrad").ReadOnly);
            // Attributaenderung checks the radius as well, so the unparsable "x" now keeps OK
            // disabled.
            Assert.False(Find<Button>(dlg, "_btnOK").Enabled);
        }
    }

    [Fact]
    public void Ortwahl_OkErstMitAuswahl()
    {
        using (DlgOrtwahl dlg = new DlgOrtwahl(new[] { "Hof", "Mühle" }))
        {
            // OK stays disabled until a list entry is selected; Auswahl then returns that entry's
            // text.
            Assert.False(Find<Button>(dlg, "_btnOK").Enabled);
            Find<ListBox>(dlg, "_lstAuswahl").SelectedIndex = 1;
            Assert.True(Find<Button>(dlg, "_btnOK").Enabled);
            Assert.Equal("Mühle", dlg.Auswahl);
        }
    }

    [Fact]
    public void TrackWahl_OfflineKeineWebkarte()
    {
        using (DlgTrackWahl dlg = new DlgTrackWahl(new[] { "track.log" }, false))
        {
            // Built with false as second argument, the dialog offers no map and disables both
            // checkboxes.
            Assert.False(dlg.Kartendarstellung);
            Assert.False(Find<CheckBox>(dlg, "_chkKartendarstellung").Enabled);
            Assert.False(Find<CheckBox>(dlg, "_chkSuchfunktion").Enabled);
        }
    }

    [Fact]
    public void Fortschritt_SchritteAusWorkerThreadUndAbbruch()
    {
        using (DlgFortschritt dlg = new DlgFortschritt(3, "GPS", "schreibe"))
        {
            // The worker starts before the window exists, as in ExifDatenSchreibenService.
            Thread worker = new Thread(() => dlg.NextStep("a.jpg"));
            worker.Start();
            worker.Join();
            // Show comes between the two steps, so the first update reaches the dialog before its
            // window handle exists.
            dlg.Show();
            worker = new Thread(() => dlg.NextStep("b.jpg"));
            worker.Start();
            worker.Join();
            // DoEvents runs the queued messages so the controls show the second step before they
            // are read; the bar counts both steps.
            Application.DoEvents();
            Assert.Equal(2, Find<ProgressBar>(dlg, "_progressBar").Value);
            Assert.Equal("b.jpg", Find<Label>(dlg, "_lblSchritt").Text);

            bool abgebrochen = false;
            dlg.CancelEvent += () => abgebrochen = true;
            // PerformClick on Cancel must raise CancelEvent to its subscribers.
            Find<Button>(dlg, "_btnCancel").PerformClick();
            Assert.True(abgebrochen);
        }
    }
}
