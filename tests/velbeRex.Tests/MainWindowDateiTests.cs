/*
 * Tests that drive a MainWindow through a Fenster wrapper. Each test writes its inputs (photos,
 * GPX tracks, .pod place files) into a fresh folder, calls private methods or clicks menu items,
 * and answers the dialogs those calls open. It then checks grids, status labels, DataManager state
 * and the files written to disk. Dialog answers are registered before the call that opens the
 * dialog. Imports and linking run in the background, so every test that imports waits through
 * Importiere or Verknuepft before asserting. Tests that change process-wide state (thread culture,
 * the camera hour offset) restore it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using velbeRex;
using Xunit;

/// <summary>
/// The jobs of the Datei and Bearbeiten menus, the places, the context menus and the dialogs, run
/// through MainWindow. Windows that link photos open with a photo as their file (WindowModus), so
/// no place names are looked up on the web.
/// </summary>
public class MainWindowDateiTests
{
    /// <summary>
    /// Reaches MainWindow's non-public Dirty property and DlgTrackView's private fields by
    /// reflection; a renamed member makes GetProperty or GetField return null and the test fails
    /// with a NullReferenceException.
    /// </summary>
    private const BindingFlags Privat = BindingFlags.Instance | BindingFlags.NonPublic;

    private static T Ctl<T>(Control c, string name) where T : Control
    {
        // Find with true searches the whole control tree, and [0] takes the first match, so a
        // missing name throws IndexOutOfRangeException at the lookup. A control of another type
        // throws InvalidCastException.
        return (T)c.Controls.Find(name, true)[0];
    }

    private static string Datei(string ordner, string name, params string[] zeilen)
    {
        // Writes one line per entry and overwrites any file of that name; the full path is
        // returned so it can go straight to the read methods.
        string pfad = Path.Combine(ordner, name);
        File.WriteAllLines(pfad, zeilen);
        return pfad;
    }

    // A GPX track; each point is "lat lon time".
    private static string Gpx(string ordner, params string[] punkte)
    {
        // Each point is split on spaces, so its parts must not contain spaces, and a point with
        // fewer than three parts throws. For example "47.5 8.25 2014-05-01T10:00:00Z" becomes
        // <trkpt lat="47.5" lon="8.25"><time>2014-05-01T10:00:00Z</time></trkpt>. The name is
        // always track.gpx, so a second track in the same folder replaces the first.
        return Datei(ordner, "track.gpx", "<gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><trk><trkseg>"
            + string.Concat(punkte.Select(p => p.Split(' ')).Select(p => "<trkpt lat=\"" + p[0] + "\" lon=\"" + p[1] + "\"><time>" + p[2] + "</time></trkpt>"))
            + "</trkseg></trk></gpx>");
    }

    // Reads the GPS file as the import does and waits for the import and the linking after it.
    private static void Importiere(Fenster f, string datei)
    {
        // Calling the private reader directly skips the file dialog; the import itself goes on in
        // the background, so results are read only after Verknuepft.
        f.Rufe("ReadGpsFile", datei);
        Verknuepft(f);
    }

    private static void Verknuepft(Fenster f)
    {
        // Both conditions must hold: an idle import worker alone would still let assertions run
        // while the linking flag is set.
        Fenster.Warte(() => !f.Feld<BackgroundWorker>("_gpsImportService").IsBusy && !f.Feld<bool>("_koordinatenVerknuepfenServiceIsRunning"));
    }

    // a.jpg (1 May, 10:00) opened as the window's file, b.jpg (2 May, 11:00) opened after it; with
    // the track each is linked to a point of its own.
    private static Fenster MitFotos(string ordner, bool track)
    {
        // a.jpg is passed to the constructor, so the window starts with it as its file; b.jpg is
        // then added to the list.
        Fenster f = new Fenster(Fenster.Foto(ordner, "a.jpg", "-DateTimeOriginal=\"2014:05:01 10:00:00\""));
        f.Rufe("OpenImageFile", Fenster.Foto(ordner, "b.jpg", "-DateTimeOriginal=\"2014:05:02 11:00:00\""), true);
        if (track)
            Importiere(f, Gpx(ordner, "47.5 8.25 2014-05-01T10:00:00Z", "48.5 9.25 2014-05-02T11:00:00Z"));
        return f;
    }

    private static Fenster MitOrten()
    {
        Fenster f = new Fenster();
        // Each line is name|longitude|latitude|radius: Hof has its centre at latitude 47.5,
        // longitude 8.25 with a radius of 500, as the grid assertions below show.
        f.Rufe("ReadOrtsdefinitionsFile", Datei(Fenster.NeuerOrdner(), "orte.pod", "Hof|8.25|47.5|500", "Mühle|9|48|200"));
        return f;
    }

    private static object[] Zeile(DataGridView grid, int zeile)
    {
        // Returns the raw cell values in column order, so assertions compare them with object
        // arrays of strings.
        return grid.Rows[zeile].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
    }

    private static string[] Bilder(Fenster f)
    {
        // Only visible rows are taken, so the result follows any view filter that hides rows;
        // column 1 holds the file name.
        return f.Grid("_gridBilder").Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => (string)r.Cells[1].Value).ToArray();
    }

    private static string Status(Fenster f, string label)
    {
        return f.Feld<ToolStripStatusLabel>(label).Text;
    }

    private static bool Dirty(Fenster f)
    {
        // Dirty has no public accessor, so it is read by reflection on the window that Fenster
        // holds.
        return (bool)typeof(MainWindow).GetProperty("Dirty", Privat).GetValue(f.Mw);
    }

    // Selects a row as a click does (-1: none).
    private static void Markiere(DataGridView grid, int zeile)
    {
        // Setting CurrentCell in column 1 selects the row as a click would; null clears the
        // selection, and menu actions then see no row.
        grid.CurrentCell = zeile < 0 ? null : grid.Rows[zeile].Cells[1];
    }

    // Sets text boxes (name, text, ...) of a dialog.
    private static void Setze(Form d, params string[] nameText)
    {
        // The array alternates control name and text, so an odd length throws at i + 1.
        for (int i = 0; i < nameText.Length; i += 2)
            Ctl<Control>(d, nameText[i]).Text = nameText[i + 1];
    }

    // Answers the project's dialog T: fills it and presses OK (a disabled OK cancels); with meldung
    // also the message box after it.
    private static List<string> Antworte<T>(Action<T> ausfuellen, bool meldung = false) where T : Form
    {
        // Dialogs other than T get OK and count as answered. Returning !meldung keeps the answer
        // active after T when meldung is set, so the message box that follows goes through the
        // non-T branch and also gets OK.
        return Fenster.Antworte(f =>
        {
            if (!(f is T))
            {
                f.DialogResult = DialogResult.OK;
                return true;
            }
            ausfuellen((T)f);
            Ctl<Button>(f, "_btnOK").PerformClick();
            // If OK's handler did not set OK, the result is forced to Cancel so that the modal
            // dialog closes and the test does not hang.
            if (f.DialogResult != DialogResult.OK)
                f.DialogResult = DialogResult.Cancel;
            return !meldung;
        });
    }

    // Position and place name that exiftool reads from a photo ("-" for a tag that is missing).
    private static string Exiftool(string datei)
    {
        // Needs exiftool on the PATH. -n prints numbers rather than formatted degrees, and -s3
        // prints bare values one per line; joining them gives, for example, "47.5 8.25 Hof".
        using (Process p = Process.Start(new ProcessStartInfo("exiftool", "-n -s3 -f -GPSLatitude -GPSLongitude -City \"" + datei + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            // Standard output is read to the end before WaitForExit, so a full output pipe cannot
            // block the child process.
            string s = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return string.Join(" ", s.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }

    [Fact]
    public void BildOeffnen_FotoMitPosition_ZeigtBildKoordinateUndMetadaten_UnlesbaresAendertNichts()
    {
        string ordner = Fenster.NeuerOrdner();
        // GPSLongitudeRef=W makes the longitude west, which is why the coordinate grid shows
        // -8.25.
        string foto = Fenster.Foto(ordner, "gps.jpg", "-DateTimeOriginal=\"2014:05:01 10:00:00\"", "-GPSLatitude=47.5", "-GPSLatitudeRef=N",
            "-GPSLongitude=8.25", "-GPSLongitudeRef=W", "-Make=Testkamera", "-Keywords=Urlaub");
        using (Fenster f = new Fenster(Fenster.Foto(ordner, "start.jpg")))
        {
            f.Rufe("OpenImageFile", foto, true);
            Verknuepft(f);
            Assert.Equal("gps.jpg", Status(f, "_statusBarLabelDatei"));
            object[] koordinate = Zeile(f.Grid("_gridCoordinates"), 0);
            Assert.Equal(new object[] { "47.5", "-8.25", "ja" }, new[] { koordinate[2], koordinate[3], koordinate[6] });
            // Row 1 is gps.jpg, because start.jpg took row 0.
            Assert.Equal("ja", f.Grid("_gridBilder").Rows[1].Cells[3].Value);
            // The Metadaten tab lists the photo's EXIF and IPTC tags.
            Assert.Contains(f.Grid("_gridExif").Rows.Cast<DataGridViewRow>(), r => "Make".Equals(r.Cells[0].Value) && "Testkamera".Equals(r.Cells[1].Value));
            Assert.Contains(f.Grid("_gridIPTC").Rows.Cast<DataGridViewRow>(), r => "Urlaub".Equals(r.Cells[1].Value));

            // Every single answered message box in this file yields two entries in the returned
            // list, and a dialog followed by a message box yields four.
            List<string> meldung = Fenster.AntworteMeldung(DialogResult.OK);
            // A text file with a .jpg name: after the error message the list still holds only the
            // two real photos, and the viewer still shows an image.
            f.Rufe("OpenImageFile", Datei(ordner, "kaputt.jpg", "kein Bild"), true);
            Assert.Equal(2, meldung.Count);
            Assert.Equal(new[] { "start.jpg", "gps.jpg" }, Bilder(f));
            Assert.NotNull(f.Feld<Atalasoft.Imaging.WinControls.WorkspaceViewer>("_imageViewer").Image);
        }
    }

    [Fact]
    public void Ortsdefinition_EinlesenUndSpeichern_SchreibtDieselbenOrte()
    {
        // The malformed line "kaputt" and the empty line are skipped, so only two places are read.
        string pod = Datei(Fenster.NeuerOrdner(), "orte.pod", "Hof|8.25|47.5|500", "kaputt", "", "Mühle|9|48|200");
        string ziel = Fenster.NeuerOrdner();
        string[] orte = { "Hof|8.25|47.5|500", "Mühle|9|48|200" };
        using (Fenster f = new Fenster())
        {
            f.Rufe("ReadOrtsdefinitionsFile", pod);
            Assert.Equal(new[] { "Hof", "Mühle" }, f.Feld<DataManager>("_dataManager").Orte);
            Assert.Equal(new object[] { "Mühle", "9", "48", "200" }, Zeile(f.Grid("_gridOrte"), 1));
            // Each centre becomes a coordinate.
            Assert.Equal(new object[] { "2", "", "48", "9" }, Zeile(f.Grid("_gridCoordinates"), 1).Take(4));
            // Reading the place file switches the tab control to index 4.
            Assert.Equal(4, f.Feld<TabControl>("_tabControl").SelectedIndex);

            f.Klick("_mnuDateiOrtsdefinitionSpeichern");
            // Saving writes back to the file that was read, now without the skipped lines.
            Assert.Equal(orte, File.ReadAllLines(pod));
            // The folder is set before the click, and the dialog is answered OK; Speichern unter
            // writes a fixed file name, Orte.pod, into that folder.
            f.Feld<FolderBrowserDialog>("_folderBrowserDialog").SelectedPath = ziel;
            Fenster.AntworteMeldung(DialogResult.OK);
            f.Klick("_mnuDateiOrtsdefinitionSpeichernUnter");
            Assert.Equal(orte, File.ReadAllLines(Path.Combine(ziel, "Orte.pod")));
        }
    }

    [Fact]
    public void Dateiwahl_Abgebrochen_AendertNichts()
    {
        using (Fenster f = new Fenster())
        {
            // Both menus open a file dialog; answering Cancel must load nothing and leave the
            // first tab selected.
            foreach (string menue in new[] { "_mnuDateiOeffnen", "_mnuDateiOrtsdefinitionEinlesen" })
            {
                List<string> gesehen = Fenster.AntworteMeldung(DialogResult.Cancel);
                f.Klick(menue);
                Assert.Equal(2, gesehen.Count);
            }
            Assert.Equal(0, f.Grid("_gridBilder").Rows.Count + f.Grid("_gridOrte").Rows.Count);
            Assert.Equal(0, f.Feld<TabControl>("_tabControl").SelectedIndex);
        }
    }

    [Fact]
    public void Beenden_MitGeaendertenOrten_FragtVorDemEnde()
    {
        using (Fenster f = MitOrten())
        {
            // Dirty is set by reflection so the question before closing appears without editing
            // any place.
            typeof(MainWindow).GetProperty("Dirty", Privat).SetValue(f.Mw, true);
            List<string> frage = Fenster.AntworteMeldung(DialogResult.Cancel);
            f.Klick("_mnuDateiBeenden");
            // Cancel aborts the exit, so the window stays visible; No then closes it without
            // saving, and the form ends up disposed.
            Assert.Equal(2, frage.Count);
            Assert.True(f.Mw.Visible);

            frage = Fenster.AntworteMeldung(DialogResult.No);
            f.Klick("_mnuDateiBeenden");
            Assert.Equal(2, frage.Count);
            Assert.True(f.Mw.IsDisposed);
        }
    }

    [Fact]
    public void ListenLeeren_LeertGridsUndDatenmanager()
    {
        using (Fenster f = MitFotos(Fenster.NeuerOrdner(), true))
        {
            DataManager dm = f.Feld<DataManager>("_dataManager");
            f.Klick("_mnuBearbeitenKoordinatenlisteLeeren");
            // Clearing the coordinate list also drops the tracks and empties the GPS count label.
            Assert.Equal(0, f.Grid("_gridCoordinates").Rows.Count + dm.CountCoordinates);
            Assert.Empty(dm.ListeTracks);
            Assert.Equal("", Status(f, "_statusBarLabelAnzahlGPS"));

            f.Klick("_mnuBearbeitenBildlisteLeeren");
            // Clearing the image list empties the grid, the thumbnails and the DataManager's image
            // count, and removes the viewer's image.
            Assert.Equal(0, f.Grid("_gridBilder").Rows.Count + f.Feld<Atalasoft.Imaging.WinControls.ThumbnailView>("_thumbView").Items.Count + dm.CountImages);
            Assert.Null(f.Feld<Atalasoft.Imaging.WinControls.WorkspaceViewer>("_imageViewer").Image);
        }
    }

    [Fact]
    public void OrtDefinieren_AnGewaehlterKoordinate_VorhandenerNameKommtNichtDoppelt()
    {
        using (Fenster f = new Fenster())
        {
            Importiere(f, Gpx(Fenster.NeuerOrdner(), "47.5 8.25 2014-05-01T10:00:00Z"));
            Markiere(f.Grid("_gridCoordinates"), 0);
            // The same name is entered twice; the second time must add neither a row nor a name.
            for (int i = 0; i < 2; i++)
            {
                Antworte<DlgOrtsangaben>(d => Setze(d, "_txtOrt", "Hof", "_txtUmkreis", "500"));
                f.Klick("_mnuBearbeitenOrtDefinieren");
            }
            Assert.Equal(1, f.Grid("_gridOrte").Rows.Count);
            // The place's centre is taken from the selected coordinate, the imported point at
            // longitude 8.25 and latitude 47.5.
            Assert.Equal(new object[] { "Hof", "8.25", "47.5", "500" }, Zeile(f.Grid("_gridOrte"), 0));
            Assert.Equal(new[] { "Hof" }, f.Feld<DataManager>("_dataManager").Orte);
            Assert.True(Dirty(f));
        }
    }

    [Fact]
    public void OrtUmbenennen_NeuerName_VorhandenerNameWirdAbgelehnt()
    {
        using (Fenster f = MitOrten())
        {
            Markiere(f.Grid("_gridOrte"), 0);
            Antworte<DlgOrtsangaben>(d => Setze(d, "_txtOrt", "Alm"));
            f.Klick("_mnuBearbeitenOrtUmbenennen");
            // Renaming to an existing name shows a message box after the dialog; meldung answers
            // it as well, which gives four entries.
            List<string> gesehen = Antworte<DlgOrtsangaben>(d => Setze(d, "_txtOrt", "Mühle"), true);
            f.Klick("_mnuBearbeitenOrtUmbenennen");
            Assert.Equal(4, gesehen.Count);
            Assert.Equal("Alm", f.Grid("_gridOrte").Rows[0].Cells[0].Value);
            Assert.Equal(new[] { "Alm", "Mühle" }, f.Feld<DataManager>("_dataManager").Orte);
            Assert.True(Dirty(f));
        }
    }

    [Fact]
    public void OrtBearbeiten_NeuesZentrum_OrtInKarteZeigtEs()
    {
        using (Fenster f = MitOrten())
        {
            // With no place selected, editing shows only a message box and opens no dialog.
            Markiere(f.Grid("_gridOrte"), -1);
            List<string> gesehen = Fenster.AntworteMeldung(DialogResult.OK);
            f.Klick("_mnuBearbeitenOrtBearbeiten");
            Assert.Equal(2, gesehen.Count);

            Markiere(f.Grid("_gridOrte"), 0);
            // Only the centre and radius change; the name field keeps Hof.
            Antworte<DlgOrtsangaben>(d => Setze(d, "_txtBreitengrad", "47.6", "_txtLaengengrad", "8.3", "_txtUmkreis", "800"));
            f.Klick("_mnuBearbeitenOrtBearbeiten");
            Assert.Equal(new object[] { "Hof", "8.3", "47.6", "800" }, Zeile(f.Grid("_gridOrte"), 0));
            Ortsdefinition hof;
            DataManager dm = f.Feld<DataManager>("_dataManager");
            Assert.True(dm.GetOrt("Hof", out hof));
            Assert.Equal(800.0, hof.Umkreis);

            // Showing the place on the map selects tab 1 and makes its new centre the active
            // coordinate, compared to four decimals.
            f.Klick("ortInKarteZeigenToolStripMenuItem");
            Assert.Equal(1, f.Feld<TabControl>("_tabControl").SelectedIndex);
            Assert.Equal(47.6, dm.ActiveCoordinate.Latitude, 4);
            Assert.Equal(8.3, dm.ActiveCoordinate.Longitude, 4);
        }
    }

    [Fact]
    public void OrtLoeschen_NurNachJa()
    {
        using (Fenster f = MitOrten())
        {
            Markiere(f.Grid("_gridOrte"), 0);
            // No must leave both rows in place; only Yes removes the selected Hof.
            Fenster.AntworteMeldung(DialogResult.No);
            f.Klick("_mnuBearbeitenOrtLoeschen");
            Assert.Equal(2, f.Grid("_gridOrte").Rows.Count);
            Fenster.AntworteMeldung(DialogResult.Yes);
            f.Klick("_mnuBearbeitenOrtLoeschen");
            Assert.Equal(new object[] { "Mühle", "9", "48", "200" }, Zeile(f.Grid("_gridOrte"), 0));
            Assert.Equal(new[] { "Mühle" }, f.Feld<DataManager>("_dataManager").Orte);
            Assert.True(Dirty(f));
        }
    }

    [Fact]
    public void KamerazeitEichen_VersatzVerknuepftNeu()
    {
        string ordner = Fenster.NeuerOrdner();
        using (Fenster f = new Fenster(Fenster.Foto(ordner, "a.jpg", "-DateTimeOriginal=\"2014:05:01 10:00:00\"")))
        {
            try
            {
                // The photo says 10:00 and the only point is at 12:00, so they do not link and the
                // image grid shows "nein".
                Importiere(f, Gpx(ordner, "47.5 8.25 2014-05-01T12:00:00Z"));
                Assert.Equal("nein", f.Grid("_gridBilder").Rows[0].Cells[3].Value);
                // An offset of 2 hours moves the photo to 10:00 + 2 = 12:00, which matches the
                // point, so both grids then show "ja".
                Antworte<DlgEichung>(d => Ctl<NumericUpDown>(d, "_upStunden").Value = 2);
                f.Klick("_mnuBearbeitenkamerazeitEichen");
                Verknuepft(f);
                Assert.Equal("ja", f.Grid("_gridBilder").Rows[0].Cells[3].Value);
                Assert.Equal("ja", f.Grid("_gridCoordinates").Rows[0].Cells[6].Value);
            }
            finally
            {
                // IncrementHours belongs to a shared settings instance and would otherwise carry
                // over into other tests.
                velbeRex.Einstellungen.Instanz.IncrementHours = 0;
            }
        }
    }

    [Fact]
    public void BildLoeschen_NachJaDateiWegUndNaechstesBild()
    {
        string ordner = Fenster.NeuerOrdner();
        using (Fenster f = MitFotos(ordner, false))
        {
            string a = Path.Combine(ordner, "a.jpg");
            f.Rufe("OpenImageFile", a, false);
            Fenster.AntworteMeldung(DialogResult.No);
            f.Klick("_mnuBearbeitenBildLoeschen");
            Assert.True(File.Exists(a));

            Fenster.AntworteMeldung(DialogResult.Yes);
            f.Klick("_mnuBearbeitenBildLoeschen");
            Assert.False(File.Exists(a));
            Assert.Equal("b.jpg", Status(f, "_statusBarLabelDatei"));
            Assert.Equal(new[] { "b.jpg" }, Bilder(f));
            Assert.Equal(1, f.Feld<DataManager>("_dataManager").CountImages);
        }
    }

    [Fact]
    public void KoordinateVervielfaeltigen_LogLiestSichAlsDieselbeKoordinateZurueck()
    {
        CultureInfo kultur = Thread.CurrentThread.CurrentCulture;
        // A comma as decimal separator must not reach the log.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        string ordner = Fenster.NeuerOrdner(), log = Path.Combine(ordner, "kopie.log");
        try
        {
            using (Fenster f = new Fenster())
            {
                Importiere(f, Gpx(ordner, "-33.8568 8.05 2014-05-01T10:00:00Z"));
                Markiere(f.Grid("_gridCoordinates"), 0);
                // A file that cannot be written is reported, and OK does not close the dialog.
                bool gemeldet = false;
                DialogResult ergebnis = DialogResult.OK;
                // The outer answer handles the duplicate dialog. The inner answer returns false
                // for that dialog itself and answers only the error box that the write to the
                // missing folder "fehlt" raises.
                Fenster.Antworte(d =>
                {
                    Setze(d, "_txtDateiname", Path.Combine(ordner, "fehlt", "kopie.log"), "_txtZielDatum", new DateTime(2014, 5, 1, 10, 0, 30).ToString());
                    Fenster.Antworte(m =>
                    {
                        if (m == d)
                            return false;
                        gemeldet = true;
                        m.DialogResult = DialogResult.OK;
                        return true;
                    });
                    Ctl<Button>(d, "_btnOK").PerformClick();
                    ergebnis = d.DialogResult;
                    // DialogResult None after OK shows that the dialog stayed open; it is then set
                    // to Cancel so that it closes.
                    d.DialogResult = DialogResult.Cancel;
                    return true;
                });
                f.Klick("koordinateVervielfältigenToolStripMenuItem");
                Assert.True(gemeldet);
                Assert.Equal(DialogResult.None, ergebnis);
                Antworte<DlgKoordinatenDuplikat>(d =>
                {
                    // The target time is 30 s after the point's time, with copies every 10 s.
                    Setze(d, "_txtDateiname", log, "_txtZielDatum", new DateTime(2014, 5, 1, 10, 0, 30).ToString());
                    Ctl<NumericUpDown>(d, "_txtIntervall").Value = 10;
                });
                f.Klick("koordinateVervielfältigenToolStripMenuItem");
                // The written log is imported like a GPS file. Every row, the original point and
                // those read back, must keep the same position text.
                Importiere(f, log);
                DataGridView grid = f.Grid("_gridCoordinates");
                Assert.Equal(4, grid.Rows.Count);
                foreach (DataGridViewRow r in grid.Rows)
                    Assert.Equal(new object[] { "-33.8568", "8.05" }, new[] { r.Cells[2].Value, r.Cells[3].Value });
            }
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = kultur;
        }
    }

    [Fact]
    public void BildInDerKarteZeigen_ZeigtFotoUndSeinePosition()
    {
        using (Fenster f = MitFotos(Fenster.NeuerOrdner(), true))
        {
            // Row 1 is b.jpg; the map view shows it, puts its latitude 48.5 in the status bar and
            // selects its coordinate row.
            Markiere(f.Grid("_gridBilder"), 1);
            f.Klick("bildInDerKarteZeigenToolStripMenuItem");
            Assert.Equal("b.jpg", Status(f, "_statusBarLabelDatei"));
            Assert.Equal("48.5", Status(f, "_statusBarLabelBreitengrad"));
            Assert.Equal(1, f.Grid("_gridCoordinates").CurrentCell.RowIndex);
            Assert.Equal(1, f.Feld<TabControl>("_tabControl").SelectedIndex);
        }
    }

    [Fact]
    public void BilderZuOrtUndZuDatum_ZeigenGenauDieGewaehltenFotos()
    {
        string ordner = Fenster.NeuerOrdner();
        using (Fenster f = MitFotos(ordner, true))
        {
            // x.jpg has no date.
            f.Rufe("OpenImageFile", Fenster.Foto(ordner, "x.jpg"), true);
            Verknuepft(f);
            f.Rufe("ReadOrtsdefinitionsFile", Datei(ordner, "orte.pod", "Hof|8.25|47.5|500"));
            Antworte<DlgOrtwahl>(d => Ctl<ListBox>(d, "_lstAuswahl").SelectedItem = "Hof");
            // Hof lies at a.jpg's position with a 500 radius; b.jpg lies a degree away, so the
            // filter shows only a.jpg. The same menu clicked again shows all three photos.
            f.Klick("_mnuAnsichtbilderZuOrt");
            Assert.Equal(new[] { "a.jpg" }, Bilder(f));
            f.Klick("_mnuAnsichtbilderZuOrt");
            Assert.Equal(new[] { "a.jpg", "b.jpg", "x.jpg" }, Bilder(f));

            // Index 1 of the date list picks b.jpg's day, 2 May; a second click of the menu clears
            // the filter.
            Antworte<DlgDatumwahl>(d => Ctl<ListBox>(d, "_lstAuswahl").SelectedIndex = 1);
            f.Klick("_mnuAnsichtbilderZuDatum");
            Assert.Equal(new[] { "b.jpg" }, Bilder(f));
            f.Klick("_mnuAnsichtbilderZuDatum");
            Assert.Equal(new[] { "a.jpg", "b.jpg", "x.jpg" }, Bilder(f));
        }
    }

    [Fact]
    public void NurBilderMitKoordinaten_BlaetternUndLoeschenBleibenImFilter()
    {
        string ordner = Fenster.NeuerOrdner();
        using (Fenster f = new Fenster(Fenster.Foto(ordner, "a.jpg", "-DateTimeOriginal=\"2014:05:01 10:00:00\"")))
        {
            // x.jpg, between the two linked photos, is not linked.
            f.Rufe("OpenImageFile", Fenster.Foto(ordner, "x.jpg"), true);
            f.Rufe("OpenImageFile", Fenster.Foto(ordner, "b.jpg", "-DateTimeOriginal=\"2014:05:02 11:00:00\""), true);
            Importiere(f, Gpx(ordner, "47.5 8.25 2014-05-01T10:00:00Z", "48.5 9.25 2014-05-02T11:00:00Z"));
            // The filter hides the unlinked x.jpg, so Next from a.jpg goes straight to b.jpg.
            f.Klick("_mnuAnsichtNurBilderMitKoordinaten");
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, Bilder(f));
            f.Klick("_mnuNavigationBilderErstes");
            f.Klick("_mnuNavigationBilderNaechstes");
            Assert.Equal("b.jpg", Status(f, "_statusBarLabelDatei"));
            f.Klick("_mnuNavigationBilderVoriges");
            Assert.Equal("a.jpg", Status(f, "_statusBarLabelDatei"));
            f.Klick("_mnuNavigationBilderLetztes");
            // After Last, the Previous button stays enabled because a.jpg is still before it in
            // the filter.
            Assert.True(f.Feld<ToolStripButton>("_toolbarButtonPrev").Enabled);

            Fenster.AntworteMeldung(DialogResult.Yes);
            // Deleting b.jpg, the last photo, moves to a.jpg, not to the hidden x.jpg.
            f.Klick("_mnuBearbeitenBildLoeschen");
            Assert.Equal("a.jpg", Status(f, "_statusBarLabelDatei"));
        }
    }

    [Fact]
    public void ZeigeTrack_OfflineDarstellungDesGewaehltenTracks()
    {
        using (Fenster f = new Fenster())
        {
            string ordner = Fenster.NeuerOrdner();
            // A place at a point that the track also holds stays in its own track.
            f.Rufe("ReadOrtsdefinitionsFile", Datei(ordner, "orte.pod", "Hof|8.25|47.5|500"));
            // The two points differ by 0.01° of latitude, about 1.1 km, which the view shows as "1
            // km".
            Importiere(f, Gpx(ordner, "47.5 8.25 2014-05-01T10:00:00Z", "47.51 8.25 2014-05-01T10:01:00Z"));
            foreach (string[] erwartet in new[] { new[] { "track.gpx", "2 Koordinaten", "1 km" }, new[] { "Ortsdefinitionen", "1 Koordinaten", "0 m" } })
            {
                Antworte<DlgTrackWahl>(d =>
                {
                    Ctl<ListBox>(d, "_lstAuswahl").SelectedItem = erwartet[0];
                    // With the map option cleared, the track opens in the offline view.
                    Ctl<CheckBox>(d, "_chkKartendarstellung").Checked = false;
                });
                f.Klick("_mnuAnsichtzeigeTrack");
                DlgTrackView view = Application.OpenForms.OfType<DlgTrackView>().Single();
                try
                {
                    Func<string, string> text = n => ((ToolStripItem)typeof(DlgTrackView).GetField(n, Privat).GetValue(view)).Text;
                    // The length label is filled later than the others, so the test waits for it
                    // before it compares all three labels.
                    Fenster.Warte(() => text("_sbKilometer") == erwartet[2]);
                    Assert.Equal(erwartet, new[] { text("_sbDatei"), text("_sbAnzahl"), text("_sbKilometer") });
                }
                finally
                {
                    // The view is closed in each pass, so that Single() finds exactly one view in
                    // the next pass.
                    view.Close();
                }
            }
        }
    }

    [Fact]
    public void ExifUndIptcSchreiben_KopienTragenPositionUndOrt()
    {
        string ordner = Fenster.NeuerOrdner(), ziel = Fenster.NeuerOrdner();
        using (Fenster f = MitFotos(ordner, true))
        {
            f.Rufe("ReadOrtsdefinitionsFile", Datei(ordner, "orte.pod", "Hof|8.25|47.5|500"));
            f.Rufe("ExifDatenSchreibenService", ziel);
            // a.jpg's copy lies at Hof's centre and so gets the place name as City; b.jpg is
            // outside the radius and gets only its position.
            Assert.Equal("47.5 8.25 Hof", Exiftool(Path.Combine(ziel, "a.jpg")));
            Assert.Equal("48.5 9.25", Exiftool(Path.Combine(ziel, "b.jpg")));

            // A target that cannot be written is reported.
            List<string> gesehen = Fenster.Antworte(d =>
            {
                // The progress dialog is left alone, and any other box is answered OK.
                if (d is DlgFortschritt)
                    return false;
                d.DialogResult = DialogResult.OK;
                return true;
            });
            f.Rufe("ExifDatenSchreibenService", Path.Combine(ziel, "fehlt"));
            Assert.Contains("|OK", gesehen);
        }
    }

    [Fact]
    public void ExifUndIptcSchreiben_ZeigtFortschrittUndHaeltBeiAbbruch()
    {
        string ordner = Fenster.NeuerOrdner(), ziel = Fenster.NeuerOrdner();
        using (Fenster f = MitFotos(ordner, true))
        {
            // Enough images (as a folder import leaves them) that the job still runs when the dialog shows.
            DataManager dm = f.Feld<DataManager>("_dataManager");
            // The copies are added straight to the DataManager at rows 2 and up, after a.jpg and
            // b.jpg.
            for (int i = 0; i < 1000; i++)
            {
                string kopie = Path.Combine(ordner, "c" + i + ".jpg");
                File.Copy(Path.Combine(ordner, "a.jpg"), kopie);
                dm.AddImagepath(kopie, i + 2, "?");
            }
            List<string> gesehen = Fenster.Antworte(d =>
            {
                if (!(d is DlgFortschritt))
                    return false;
                // Cancel in the progress dialog asks the writing worker to stop, and the test then
                // waits until it is idle.
                Ctl<Button>(d, "_btnCancel").PerformClick();
                return true;
            });
            f.Rufe("ExifDatenSchreibenService", ziel);
            Fenster.Warte(() => !f.Feld<BackgroundWorker>("_exifDatenSchreibenService").IsBusy);
            Assert.Equal(2, gesehen.Count);
            // The job stopped after the file it was at (a few dozen get written before the first answer).
            Assert.InRange(Directory.GetFiles(ziel).Length, 1, 500);
        }
        // The thousand copies are removed, since they take up far more space than the other tests'
        // folders.
        Directory.Delete(ordner, true);
        Directory.Delete(ziel, true);
    }

    [Fact]
    public void GpsDatenUebertragen_KopieDesGewaehltenBildesTraegtSeinePosition()
    {
        string ordner = Fenster.NeuerOrdner(), ziel = Fenster.NeuerOrdner();
        using (Fenster f = MitFotos(ordner, true))
        {
            // Only the selected row, b.jpg, is transferred, so the target folder gets exactly one
            // file with b's position.
            Markiere(f.Grid("_gridBilder"), 1);
            f.Feld<FolderBrowserDialog>("_folderBrowserDialog").SelectedPath = ziel;
            Fenster.AntworteMeldung(DialogResult.OK);
            f.Klick("gPSDatenÜbertragenToolStripMenuItem");
            Assert.Equal(new[] { Path.Combine(ziel, "b.jpg") }, Directory.GetFiles(ziel));
            Assert.Equal("48.5 9.25", Exiftool(Path.Combine(ziel, "b.jpg")));
        }
    }
}
