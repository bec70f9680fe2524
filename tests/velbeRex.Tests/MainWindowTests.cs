/*
 * Tests the main window through the Fenster helper. Each test builds a window in a using block so
 * it is disposed even when an assertion fails. It then looks up controls by their name strings and
 * checks captions, column counts and loaded content, or clicks menu items by name.
 */
using System.Windows.Forms;
using Xunit;

public class MainWindowTests
{
    [Fact]
    public void Fenster_OeffnetMitReiternUndSpalten()
    {
        using (Fenster f = new Fenster())
        {
            TabControl tabs = f.Feld<TabControl>("_tabControl");
            // Compares all six tab captions as one array, so a renamed tab or a change in tab
            // order fails here.
            Assert.Equal(new[] { "Bild", "Karte", "Koordinaten", "Bilder", "Orte", "Metadaten" },
                new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text, tabs.TabPages[2].Text, tabs.TabPages[3].Text, tabs.TabPages[4].Text, tabs.TabPages[5].Text });
            Assert.Equal(7, f.Grid("_gridCoordinates").ColumnCount);
            Assert.Equal(5, f.Grid("_gridBilder").ColumnCount);
            Assert.Equal("Breitengrad", f.Grid("_gridCoordinates").Columns[2].HeaderText);
            Assert.Equal("Bild öffnen...", f.Feld<ToolStripMenuItem>("_mnuDateiOeffnen").Text);
        }
    }

    [Fact]
    public void Fenster_OeffnetMitFoto()
    {
        // Builds one image named a.jpg in a new folder with a DateTimeOriginal argument, so the
        // image grid should list exactly one row.
        string foto = Fenster.Foto(Fenster.NeuerOrdner(), "a.jpg", "-DateTimeOriginal=\"2012:05:01 10:00:00\"");
        using (Fenster f = new Fenster(foto))
        {
            Assert.NotNull(f.Feld<Atalasoft.Imaging.WinControls.WorkspaceViewer>("_imageViewer").Image);
            Assert.Equal(1, f.Grid("_gridBilder").Rows.Count);
            Assert.Equal("a.jpg", f.Feld<ToolStripStatusLabel>("_statusBarLabelDatei").Text);
        }
    }

    [Fact]
    public void Sprache_WechseltTexte()
    {
        using (Fenster f = new Fenster())
        {
            // Switching to English and back checks both directions, so the menu text must be
            // refreshed on every change and not only set once.
            f.Klick("_mnuSpracheEnglisch");
            Assert.Equal("Open image...", f.Feld<ToolStripMenuItem>("_mnuDateiOeffnen").Text);
            f.Klick("_mnuSpracheDeutsch");
            Assert.Equal("Bild öffnen...", f.Feld<ToolStripMenuItem>("_mnuDateiOeffnen").Text);
        }
    }
}
