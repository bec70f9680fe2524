/*
 * Drives the main window end to end through Fenster: private methods and handlers are called by
 * name, controls and fields read by name, and dialogs answered in advance. A track and a folder of
 * tagged photos are loaded, then the tests check import, linking by time, place names, the map
 * page, navigation, filters, image tools and keys. OrtsdienstStandIn runs a local place-name
 * service once for the whole class and points the settings at it; tests that point the settings
 * elsewhere for a while must set them back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Atalasoft.Imaging.WinControls;
using velbeRex;
using Xunit;

/// <summary>
/// The place-name stand-in (stubs/geonames) for the tests of a class: linking asks it for the
/// names of the linked coordinates whenever the window runs as the application and is online.
/// </summary>
public sealed class OrtsdienstStandIn : IDisposable
{
    /// <summary>
    /// Found once when the class is first used; ZeigeTrack also takes the browser folder from it.
    /// </summary>
    public static readonly string Stubs = StubsOrdner();
    /// <summary>
    /// The settings object's private address field, written through reflection in Setze.
    /// </summary>
    private static readonly FieldInfo Adresse = typeof(velbeRex.Einstellungen).GetField("_sGeoNamesService", BindingFlags.Instance | BindingFlags.NonPublic);
    private readonly Process _dienst;
    /// <summary>
    /// A field initializer, so the address is read before the constructor body replaces it and
    /// Dispose can put it back.
    /// </summary>
    private readonly string _alt = velbeRex.Einstellungen.Instanz.GeoNamesService;
    public readonly string Url;

    public OrtsdienstStandIn()
    {
        // Starts geonames.py with python3; its first output line is taken as the base address and
        // the lookup path is appended. ReadLine blocks until the script prints that line.
        _dienst = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Stubs, "geonames", "geonames.py") + "\" 0")
            { UseShellExecute = false, RedirectStandardOutput = true });
        Url = _dienst.StandardOutput.ReadLine() + "/findNearbyPlaceName";
        Setze(Url);
    }

    public static void Setze(string url)
    {
        // Changes the shared Einstellungen.Instanz, so the address holds for every later window
        // until it is set again.
        Adresse.SetValue(velbeRex.Einstellungen.Instanz, url);
    }

    public void Dispose()
    {
        Setze(_alt);
        // The script is killed and waited for only after the old address is restored.
        _dienst.Kill();
        _dienst.WaitForExit();
    }

    private static string StubsOrdner()
    {
        string d = Path.GetDirectoryName(typeof(OrtsdienstStandIn).Assembly.Location);
        // Walks up from the test assembly's folder to the first ancestor that contains a stubs
        // folder.
        while (!Directory.Exists(Path.Combine(d, "stubs")))
            d = Path.GetDirectoryName(d);
        return Path.Combine(d, "stubs");
    }
}

/// <summary>
/// As a class fixture, one OrtsdienstStandIn is made for all tests here and disposed after the last
/// one.
/// </summary>
public class MainWindowAblaufTests : IClassFixture<OrtsdienstStandIn>
{
    private readonly OrtsdienstStandIn _dienst;

    public MainWindowAblaufTests(OrtsdienstStandIn dienst)
    {
        _dienst = dienst;
    }

    // Track points near Zürich, Bern and Basel, 20 s apart, and one point that does not parse.
    private static string Gpx(string ordner)
    {
        string pfad = Path.Combine(ordner, "track.gpx");
        // Three points parse: 10:00:00 at 47.37/8.54, 10:00:20 at 46.95/7.45 and 10:00:40 at
        // 47.56/7.59; the 10:00:10 point with lon "kaputt" is dropped.
        File.WriteAllText(pfad, "<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><trk><trkseg>"
            + "<trkpt lat=\"47.37\" lon=\"8.54\"><time>2012-05-01T10:00:00Z</time></trkpt>"
            + "<trkpt lat=\"47.1\" lon=\"kaputt\"><time>2012-05-01T10:00:10Z</time></trkpt>"
            + "<trkpt lat=\"46.95\" lon=\"7.45\"><time>2012-05-01T10:00:20Z</time></trkpt>"
            + "<trkpt lat=\"47.56\" lon=\"7.59\"><time>2012-05-01T10:00:40Z</time></trkpt>"
            + "</trkseg></trk></gpx>");
        return pfad;
    }

    private static void Fertig(Fenster f)
    {
        // Work counts as done when both menu items are enabled again and neither BackgroundWorker
        // is busy.
        Fenster.Warte(() => f.Feld<ToolStripMenuItem>("_mnuDateiGPSDateiImportieren").Enabled
            && f.Feld<ToolStripMenuItem>("_mnuDateiBildverzeichnisEinlesen").Enabled
            && new[] { "_gpsImportService", "_geoNamesService" }.All(d => !f.Feld<BackgroundWorker>(d).IsBusy));
    }

    /// <summary>
    /// The track, then a folder of three photos: a.jpg 13 s after the first point and 7 s before
    /// the second, b.jpg 1 s after the third, c.jpg half an hour away from any point.
    /// </summary>
    private static Fenster Geladen()
    {
        string ordner = Fenster.NeuerOrdner();
        Fenster.Foto(ordner, "a.jpg", "-DateTimeOriginal=\"2012:05:01 10:00:13\"");
        Fenster.Foto(ordner, "b.jpg", "-DateTimeOriginal=\"2012:05:01 10:00:41\"");
        Fenster.Foto(ordner, "c.jpg", "-DateTimeOriginal=\"2012:05:01 10:30:00\"");
        Fenster f = new Fenster();
        // Each load runs in the background, so Fertig follows each; the photos are read after the
        // track and linked against it.
        f.Rufe("ReadGpsFile", Gpx(ordner));
        Fertig(f);
        f.Rufe("BildverzeichnisEinlesenAsynch", ordner);
        Fertig(f);
        return f;
    }

    private static string[] Spalte(DataGridView grid, int spalte)
    {
        // Value + "" turns a null cell into "" instead of throwing.
        return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[spalte].Value + "").ToArray();
    }

    [Fact]
    public void GpsImport_GpxUndNmea_FuellenKoordinatenInZeitfolge()
    {
        string ordner = Fenster.NeuerOrdner();
        string nmea = Path.Combine(ordner, "track.nmea");
        // Date 010512 is 1 May 2012, so these points come after the GPX points; 4723.100 N is 47 +
        // 23.1/60 = 47.385, and the "47x3.200" line is skipped.
        File.WriteAllText(nmea, "$GPRMC,100100,A,4723.100,N,00833.100,E,0.0,0.0,010512,,,*00\r\n"
            + "$GPRMC,100110,A,47x3.200,N,00833.200,E,0.0,0.0,010512,,,*00\r\n"
            + "$GPRMC,100120,A,4723.300,N,00833.300,E,0.0,0.0,010512,,,*00\r\n");
        using (Fenster f = new Fenster())
        {
            f.Rufe("ReadGpsFile", Gpx(ordner));
            Fertig(f);
            f.Rufe("ReadGpsFile", nmea);
            Fertig(f);
            DataGridView grid = f.Grid("_gridCoordinates");
            // Three GPX and two NMEA points, numbered from 1 in column 0 and ordered by time.
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Spalte(grid, 0));
            Assert.Equal(new[] { "10:00:00", "10:00:20", "10:00:40", "10:01:00", "10:01:20" },
                Spalte(grid, 1).Select(s => DateTime.Parse(s).ToString("HH:mm:ss")).ToArray());
            // The latitude of the second GPX point, shown with a decimal point.
            Assert.Equal("46.95", grid.Rows[1].Cells[2].Value);
            Assert.False(f.Feld<ToolStripProgressBar>("_toolbarProgress").Visible);
        }
    }

    [Fact]
    public void GpsImport_Abbrechen_HaeltAn()
    {
        string datei = Path.Combine(Fenster.NeuerOrdner(), "lang.nmea");
        // 20000 RMC lines one second apart; the cancel click comes right after the import starts,
        // so fewer rows are expected.
        File.WriteAllLines(datei, Enumerable.Range(0, 20000).Select(i =>
            "$GPRMC," + TimeSpan.FromSeconds(i).ToString("hhmmss") + ",A,4723.100,N,00833.100,E,0.0,0.0,010512,,,*00"));
        using (Fenster f = new Fenster())
        {
            f.Rufe("ReadGpsFile", datei);
            f.Klick("_toolbarProgressCancel");
            Fertig(f);
            Assert.True(f.Grid("_gridCoordinates").Rows.Count < 20000);
            Assert.False(f.Feld<ToolStripProgressBar>("_toolbarProgress").Visible);
        }
    }

    [Fact]
    public void Bildverzeichnis_FuelltBilderUndVerknuepftMitNaechsterKoordinate()
    {
        using (Fenster f = Geladen())
        {
            DataGridView bilder = f.Grid("_gridBilder");
            Assert.Equal(new[] { "a.jpg ja", "b.jpg ja", "c.jpg nein" },
                bilder.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + " " + r.Cells[3].Value).OrderBy(s => s));
            Assert.Equal(3, f.Feld<ThumbnailView>("_thumbView").Items.Count);
            // a.jpg is nearer to the second point than to the first.
            Assert.Equal(new[] { "nein", "ja", "ja" }, Spalte(f.Grid("_gridCoordinates"), 6));
        }
    }

    [Fact]
    public void Ortsnamen_OhneDienstEinmalMeldung_DannNaechsterOrtDesDienstes()
    {
        // The lookup is pointed at an address where it fails while the photos load and link.
        OrtsdienstStandIn.Setze("http://127.0.0.1:9/findNearbyPlaceName");
        var gesehen = Fenster.AntworteMeldung(DialogResult.OK);
        Fenster f;
        try
        {
            f = Geladen();
        }
        finally
        {
            // Set back in finally so a failed load cannot leave the fixture's address replaced for
            // later tests.
            OrtsdienstStandIn.Setze(_dienst.Url);
        }
        using (f)
        {
            // One message box: the time-out message (other failures show none).
            Assert.Equal(2, gesehen.Count);
            // After the failure the window marks the service unavailable but keeps the menu item
            // for another try; no point got a name.
            Assert.False(f.Feld<bool>("_hasGeoNamesService"));
            Assert.True(f.Feld<ToolStripMenuItem>("_mnuBearbeitenortsnamenBeziehen").Enabled);
            Assert.Equal(new[] { "", "", "" }, Spalte(f.Grid("_gridCoordinates"), 4));

            // The rows after a failed lookup still get their own places.
            string orte = Path.Combine(Fenster.NeuerOrdner(), "orte.pod");
            // Place lines are name|longitude|latitude|radius: the Basel point at 47.56/7.59 lies
            // by this centre.
            File.WriteAllText(orte, "Rhein|7.5901|47.5601|500");
            f.Rufe("ReadOrtsdefinitionsFile", orte);
            OrtsdienstStandIn.Setze("http://127.0.0.1:9/findNearbyPlaceName");
            Fenster.AntworteMeldung(DialogResult.OK);
            f.Klick("_mnuBearbeitenortsnamenBeziehen");
            Fertig(f);
            OrtsdienstStandIn.Setze(_dienst.Url);
            DataManager dm = f.Feld<DataManager>("_dataManager");
            // The index counts from 1: 3 is the third row, the Basel point.
            dm.GetCoordinate(3, out Coordinates.Coordinate basel, false);
            Assert.Equal("Rhein", dm.IndividualLocations2Coordinate(basel));

            // A second request while the first runs waits for it.
            f.Rufe("ortsnamenBeziehenToolStripMenuItem_Click", null, EventArgs.Empty);
            f.Klick("_mnuBearbeitenortsnamenBeziehen");
            Fertig(f);
            // With the service reachable again the second and third points get its names; the
            // first point and the fourth row, added by the place file, get none.
            Assert.Equal(new[] { "", "Bern", "Basel", "" }, Spalte(f.Grid("_gridCoordinates"), 4));

            // No place near: an empty name, and the service stays on.
            object[] args = { new Coordinates.Coordinate(0.0, 0.0), null };
            // Rufe returns the method's result; the out name comes back in args[1].
            Assert.True((bool)f.Rufe("GetLocationWebservice", args));
            Assert.Equal("", args[1]);
            Assert.True(f.Feld<bool>("_hasGeoNamesService"));
        }
    }

    [Fact]
    public void ZeigeTrack_Online_SchreibtKarteUndRuftBrowser()
    {
        string log = Path.Combine(Fenster.NeuerOrdner(), "IExplore.log");
        // IEXPLORE_LOG names the log file and the iexplore folder under stubs goes first on PATH;
        // the test takes that log's appearance as the sign that the browser was called.
        Environment.SetEnvironmentVariable("IEXPLORE_LOG", log);
        Environment.SetEnvironmentVariable("PATH", Path.Combine(OrtsdienstStandIn.Stubs, "iexplore") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        string karte = Path.Combine(Path.GetDirectoryName(typeof(MainWindow).Assembly.Location), "map.html");
        // Deleted first so the page read below is the one this click writes.
        File.Delete(karte);
        using (Fenster f = Geladen())
        {
            // The handler answers the next dialog: the first track in the list, then OK.
            Fenster.Antworte(d =>
            {
                ListBox liste = (ListBox)d.Controls["_lstAuswahl"];
                liste.SelectedIndex = 0;
                d.DialogResult = DialogResult.OK;
                return true;
            });
            f.Klick("_mnuAnsichtzeigeTrack");
            Fenster.Warte(() => File.Exists(log));
            DataGridView grid = f.Grid("_gridCoordinates");
            string html = File.ReadAllText(karte);
            foreach (DataGridViewRow r in grid.Rows)
                Assert.Contains("new GLatLng(" + r.Cells[2].Value + "," + r.Cells[3].Value + ")", html);
            Assert.Contains(karte, File.ReadAllText(log));

            // A track that comes back near its start keeps the point that returns.
            string rueck = Path.Combine(Fenster.NeuerOrdner(), "rueck.gpx");
            // 47.5002 lies 0.0002 × 111120 ≈ 22 m from the start, under the default step of 50 m,
            // but about 11 km from the 47.6 point before it.
            File.WriteAllText(rueck, "<gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><trk><trkseg>"
                + "<trkpt lat=\"47.5\" lon=\"8.25\"><time>2013-05-01T10:00:00Z</time></trkpt>"
                + "<trkpt lat=\"47.6\" lon=\"8.25\"><time>2013-05-01T10:00:20Z</time></trkpt>"
                + "<trkpt lat=\"47.5002\" lon=\"8.25\"><time>2013-05-01T10:00:40Z</time></trkpt></trkseg></trk></gpx>");
            f.Rufe("ReadGpsFile", rueck);
            Fertig(f);
            // Deleting the log lets the wait below see the second browser call rather than the
            // first.
            File.Delete(log);
            Fenster.Antworte(d =>
            {
                ((ListBox)d.Controls["_lstAuswahl"]).SelectedItem = "rueck.gpx";
                d.DialogResult = DialogResult.OK;
                return true;
            });
            f.Klick("_mnuAnsichtzeigeTrack");
            Fenster.Warte(() => File.Exists(log));
            Assert.Contains("new GLatLng(47.5002,8.25)", File.ReadAllText(karte));
        }
    }

    [Fact]
    public void Navigation_MenueUndToolbar_WaehlenZeileUndZeigen()
    {
        using (Fenster f = Geladen())
        {
            DataGridView koord = f.Grid("_gridCoordinates"), bilder = f.Grid("_gridBilder");
            ToolStripStatusLabel datei = f.Feld<ToolStripStatusLabel>("_statusBarLabelDatei");
            Action<int, string> koordinate = (zeile, foto) =>
            {
                Assert.Equal(zeile, koord.CurrentCell.RowIndex);
                Assert.Equal(koord.Rows[zeile].Cells[1].Value, f.Feld<ToolStripStatusLabel>("_statusBarLabelZeitpunkt").Text);
                Assert.Equal(foto, datei.Text);
            };
            f.Klick("_mnuNavigationKoordinatenLetzte");
            koordinate(2, "b.jpg");
            // At the last row Next stays there.
            f.Klick("_mnuNavigationKoordinatenNaechste");
            koordinate(2, "b.jpg");
            f.Klick("_mnuNavigationKoordinatenVorige");
            koordinate(1, "a.jpg");
            // The first point has no photo, so the file label is empty.
            f.Klick("_mnuNavigationKoordinatenErste");
            koordinate(0, "");
            // At the first row the Prev button is disabled; the toolbar buttons then move through
            // the coordinates.
            Assert.False(f.Feld<ToolStripButton>("_toolbarButtonPrev").Enabled);
            f.Klick("_toolbarButtonNext");
            koordinate(1, "a.jpg");
            f.Klick("_toolBarButtonLast");
            koordinate(2, "b.jpg");

            Action<int> bild = zeile =>
            {
                Assert.Equal(zeile, bilder.CurrentCell.RowIndex);
                Assert.Equal(zeile, f.Feld<ThumbnailView>("_thumbView").SelectedIndex);
                Assert.Equal(bilder.Rows[zeile].Cells[1].Value, datei.Text);
            };
            f.Klick("_mnuNavigationBilderErstes");
            bild(0);
            // Previous at the first image stays on row 0.
            f.Klick("_mnuNavigationBilderVoriges");
            bild(0);
            f.Klick("_mnuNavigationBilderNaechstes");
            bild(1);
            f.Klick("_mnuNavigationBilderLetztes");
            bild(2);
            // At the last image the Next button is disabled.
            Assert.False(f.Feld<ToolStripButton>("_toolbarButtonNext").Enabled);
            f.Klick("_toolbarButtonPrev");
            bild(1);
            f.Klick("_toolbarButtonFirst");
            bild(0);
            f.Klick("_toolbarButtonNext");
            f.Klick("_toolbarButtonPrev");
            bild(0);
        }
    }

    [Fact]
    public void Indexfeld_SpringtNurZuGueltigemIndex()
    {
        using (Fenster f = Geladen())
        {
            ToolStripTextBox index = f.Feld<ToolStripTextBox>("_toolBartextBoxAktuellerIndex");
            DataGridView koord = f.Grid("_gridCoordinates"), bilder = f.Grid("_gridBilder");
            // After an image navigation the box refers to images, counting from 1: "2" selects row
            // 1.
            f.Klick("_mnuNavigationBilderErstes");
            index.Text = "2";
            f.Rufe("_toolBartextBoxAktuellerIndex_KeyDown", index, new KeyEventArgs(Keys.Enter));
            Assert.Equal(1, bilder.CurrentCell.RowIndex);
            foreach (string falsch in new[] { "9", "zwei" })
            {
                index.Text = falsch;
                // "9", beyond the three images, and the non-number "zwei" are refused on leaving
                // the box: the text returns to "2" and the shown file stays.
                f.Rufe("_toolBartextBoxAktuellerIndex_LostFocus", index, EventArgs.Empty);
                Assert.Equal("2", index.Text);
                Assert.Equal(bilder.Rows[1].Cells[1].Value, f.Feld<ToolStripStatusLabel>("_statusBarLabelDatei").Text);
            }

            // On the map tab the box holds the coordinate's number.
            f.Klick("_mnuNavigationKoordinatenErste");
            index.Text = "3";
            f.Rufe("_toolBartextBoxAktuellerIndex_KeyDown", index, new KeyEventArgs(Keys.Enter));
            Assert.Equal(2, koord.CurrentCell.RowIndex);
            index.Text = "9";
            f.Rufe("_toolBartextBoxAktuellerIndex_LostFocus", index, EventArgs.Empty);
            // 9 exceeds the three coordinates, so the selection stays on row 2.
            Assert.Equal(2, koord.CurrentCell.RowIndex);
        }
    }

    [Fact]
    public void SchrittweiteUndUnschaerfe_UngueltigeEingabeFaelltZurueck()
    {
        using (Fenster f = Geladen())
        {
            DataGridView koord = f.Grid("_gridCoordinates");
            ToolStripTextBox schritt = f.Feld<ToolStripTextBox>("_toolBartextBoxStepDistance");
            // The other points are 74 and 95 km away from the first.
            schritt.Text = "100000";
            // With a step of 100000 m, beyond both distances, Next stays on row 0.
            f.Rufe("_toolbartextBoxStepDistance_LostFocus", schritt, EventArgs.Empty);
            f.Klick("_mnuNavigationKoordinatenErste");
            f.Klick("_mnuNavigationKoordinatenNaechste");
            Assert.Equal(0, koord.CurrentCell.RowIndex);
            schritt.Text = "weit";
            f.Rufe("_toolbartextBoxStepDistance_LostFocus", schritt, EventArgs.Empty);
            // The invalid text resets to 50, not to the 100000 entered before, and Next then
            // reaches row 1.
            Assert.Equal("50", schritt.Text);
            f.Klick("_mnuNavigationKoordinatenNaechste");
            Assert.Equal(1, koord.CurrentCell.RowIndex);

            ToolStripTextBox unschaerfe = f.Feld<ToolStripTextBox>("_toolBarTextboxUnschaerfe");
            unschaerfe.Text = "lang";
            f.Rufe("_toolBarTextboxUnschaerfe_LostFocus", unschaerfe, EventArgs.Empty);
            // Likewise an invalid blur resets to 30.
            Assert.Equal("30", unschaerfe.Text);
            // 5 s: a.jpg, 7 s from its point, is no longer linked; b.jpg, 1 s, still is.
            unschaerfe.Text = "5";
            f.Rufe("_toolBarTextboxUnschaerfe_LostFocus", unschaerfe, EventArgs.Empty);
            Fertig(f);
            Assert.Equal(new[] { "a.jpg nein", "b.jpg ja", "c.jpg nein" }, f.Grid("_gridBilder").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[1].Value + " " + r.Cells[3].Value).OrderBy(s => s));
        }
    }

    [Fact]
    public void Ansichtfilter_BlendenNurUnverknuepfteZeilenAus()
    {
        using (Fenster f = Geladen())
        {
            DataGridView koord = f.Grid("_gridCoordinates"), bilder = f.Grid("_gridBilder");
            Func<bool[]> sichtbar = () => koord.Rows.Cast<DataGridViewRow>().Select(r => r.Visible).ToArray();
            // This filter hides coordinate rows through Visible and keeps them in the grid; the
            // first point has no photo.
            f.Klick("_mnuAnsichtNurKoordinatenMitBildern");
            Assert.Equal(new[] { false, true, true }, sichtbar());
            f.Klick("_mnuAnsichtNurKoordinatenMitBildern");
            Assert.Equal(new[] { true, true, true }, sichtbar());

            f.Klick("_mnuAnsichtNurBilderMitKoordinaten");
            // The photo filter instead leaves only the linked rows, a.jpg and b.jpg, and the
            // thumbnails follow; toggling back restores three rows.
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, Spalte(bilder, 1).OrderBy(s => s));
            Assert.Equal(2, f.Feld<ThumbnailView>("_thumbView").Items.Count);
            f.Klick("_mnuAnsichtNurBilderMitKoordinaten");
            Assert.Equal(3, bilder.Rows.Count);
        }
    }

    [Fact]
    public void Bildwerkzeuge_AendernDieBildanzeige()
    {
        // A red corner shows which way the image was turned.
        string foto = Path.Combine(Fenster.NeuerOrdner(), "ecke.png");
        using (Bitmap b = new Bitmap(64, 48))
        {
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.Blue);
                g.FillRectangle(Brushes.Red, 0, 0, 8, 8);
            }
            b.Save(foto, ImageFormat.Png);
        }
        using (Fenster f = new Fenster(foto))
        {
            WorkspaceViewer v = f.Feld<WorkspaceViewer>("_imageViewer");
            f.Klick("_toolbarButtonPan");
            Assert.Equal(MouseToolType.Pan, v.MouseTool);
            f.Klick("magnifierToolStripMenuItem");
            Assert.Equal(MouseToolType.Magnifier, v.MouseTool);
            f.Klick("_toolbarButtonZoomArea");
            Assert.Equal(MouseToolType.ZoomArea, v.MouseTool);
            f.Klick("zeigerToolStripMenuItem");
            Assert.Equal(MouseToolType.None, v.MouseTool);
            f.Klick("_toolbarButtonFullImage");
            // Full image turns auto zoom off at scale 1; double-clicking the viewer returns to
            // best fit.
            Assert.Equal(AutoZoomMode.None, v.AutoZoom);
            Assert.Equal(1, v.Zoom);
            f.Rufe("_imageViewer_DoubleClick", v, EventArgs.Empty);
            Assert.Equal(AutoZoomMode.BestFit, v.AutoZoom);

            f.Klick("_toolbarButtonRotateCW");
            // Turning clockwise maps (x, y) to (47 − y, x) in a 48×64 image, so the 8×8 red square
            // moves to x 40–47, y 0–7, which holds (44, 3).
            Assert.Equal(new Size(48, 64), new Size(v.Image.Width, v.Image.Height));
            Assert.Equal(Color.Red.ToArgb(), v.Image.ToBitmap().GetPixel(44, 3).ToArgb());
            f.Klick("rotierenGegenUZSToolStripMenuItem");
            Assert.Equal(new Size(64, 48), new Size(v.Image.Width, v.Image.Height));
            // Turning back counterclockwise restores the size and the square at the top left.
            Assert.Equal(Color.Red.ToArgb(), v.Image.ToBitmap().GetPixel(3, 3).ToArgb());
        }
    }

    [Fact]
    public void Tastatur_EnterZeigtKoordinateUndOrt_EntfLoeschtOrt()
    {
        string ordner = Fenster.NeuerOrdner();
        string orte = Path.Combine(ordner, "Orte.pod");
        File.WriteAllText(orte, "Luzern|8.31|47.05|500\r\n");
        using (Fenster f = new Fenster())
        {
            f.Rufe("ReadGpsFile", Gpx(ordner));
            Fertig(f);
            f.Rufe("ReadOrtsdefinitionsFile", orte);
            DataGridView koord = f.Grid("_gridCoordinates"), ortGrid = f.Grid("_gridOrte");
            TabControl tabs = f.Feld<TabControl>("_tabControl");

            tabs.SelectedIndex = 2;
            koord.CurrentCell = koord.Rows[2].Cells[1];
            // Enter on a coordinate row switches to tab 1 and makes the row active;
            // ActiveIndexCoordinates counts from 1, so row 2 gives 3.
            f.Rufe("_gridCoordinates_KeyDown", koord, new KeyEventArgs(Keys.Enter));
            Assert.Equal(1, tabs.SelectedIndex);
            Assert.Equal(3, f.Feld<DataManager>("_dataManager").ActiveIndexCoordinates);

            // The place's centre is the fourth coordinate.
            tabs.SelectedIndex = 4;
            ortGrid.CurrentCell = ortGrid.Rows[0].Cells[0];
            f.Rufe("_gridOrte_KeyDown", ortGrid, new KeyEventArgs(Keys.Enter));
            Assert.Equal(1, tabs.SelectedIndex);
            Assert.Equal(3, koord.CurrentCell.RowIndex);

            var gesehen = Fenster.AntworteMeldung(DialogResult.Yes);
            // Delete asks for confirmation, answered Yes in advance; the place then leaves both
            // the grid and the DataManager's Orte.
            f.Rufe("_gridOrte_KeyDown", ortGrid, new KeyEventArgs(Keys.Delete));
            Assert.Equal(2, gesehen.Count);
            Assert.Equal(0, ortGrid.Rows.Count);
            Assert.Empty(f.Feld<DataManager>("_dataManager").Orte);
        }
    }

    [Fact]
    public void HilfeUeber_ZeigtMeldung()
    {
        using (Fenster f = new Fenster())
        {
            string text = null;
            Fenster.Antworte(m =>
            {
                // The message text is read from the box's private msgbox_text field through
                // reflection and joined to the caption with |.
                text = m.Text + "|" + m.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m);
                m.DialogResult = DialogResult.OK;
                return true;
            });
            f.Klick("_mnuHilfeUeber");
            // Expected: the about caption and the resource label programmbeschreibung.
            Assert.Equal("Über mivenia|" + velbeRex.Einstellungen.Instanz.ResourceManager.GetLabel("programmbeschreibung"), text);
        }
    }
}
