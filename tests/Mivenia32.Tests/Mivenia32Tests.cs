/*
 * Checks five mivenia32 libraries, each bound through its own extern alias, in two ways. First it
 * calls them directly: password checks, a session around a temporary file (created, connected,
 * used, deleted), backup export, extra files and attributes of an image, query markings and
 * thesaurus trees. Then it copies each library into its own folder and loads it into a separate
 * AppDomain with its own host configuration and Mono registry folder, to see where GetMiveniaPath
 * finds picdb.dll. Folders made by NeuerOrdner are deleted and MONO_REGISTRY_PATH is cleared in
 * Dispose, which xUnit runs after each test on a fresh instance.
 */
extern alias ppt2db;
extern alias backup;
extern alias dbcheck;
extern alias query;
extern alias thesaurus;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;
using PPT2DB = ppt2db::mivenia.mivenia32;
using Backup = backup::mivenia.mivenia32;
using DBCheck = dbcheck::mivenia.mivenia32;
using Query = query::mivenia.mivenia32;
using Thesaurus = thesaurus::mivenia.mivenia32;

namespace Mivenia32.Tests
{
    // Die Bibliotheken liegen mit dem Stand-in picdb.dll im Testordner; alle Tests teilen ihn, darum eine Klasse.
    public class Mivenia32Tests : IDisposable
    {
        /// <summary>
        /// Every folder from NeuerOrdner is recorded here so Dispose can delete it recursively;
        /// since each test gets its own instance, the list holds only that test's folders.
        /// </summary>
        private readonly List<string> ordnerListe = new List<string>();

        public void Dispose()
        {
            // Clearing the variable keeps the registry folder set by the GetMiveniaPath theory
            // from reaching tests that run later in the same process.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
            ordnerListe.ForEach(o => Directory.Delete(o, true));
        }

        private string NeuerOrdner()
        {
            // The GUID in "N" format (32 hex digits, no hyphens) gives each folder a unique name
            // under the temp path.
            string ordner = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ordner);
            ordnerListe.Add(ordner);
            return ordner;
        }

        // Temporäre Datei setzen, verbinden, aufrufe, Datei löschen; gibt den Inhalt der Datei zurück.
        private string Sitzung(Action<string> setzen, Func<string, string, int> verbinden, Action loeschen, Action aufrufe)
        {
            // A fresh folder per session keeps names from colliding between tests and puts the
            // file under the cleanup in Dispose.
            string tmp = Path.Combine(NeuerOrdner(), "sitzung.tmp");
            setzen(tmp);
            // setzen must create the file itself; merely naming it fails here.
            Assert.True(File.Exists(tmp));
            // Each library must accept the password "geheim" with 0 and reject any other with -1.
            Assert.Equal(0, verbinden("anna", "geheim"));
            Assert.Equal(-1, verbinden("anna", "falsch"));
            // aufrufe runs while connected and while the file still exists; the text is read
            // before loeschen, which must remove the file, as the next assert demands.
            aufrufe();
            string inhalt = File.ReadAllText(tmp);
            loeschen();
            Assert.False(File.Exists(tmp));
            return inhalt;
        }

        [Fact]
        public void PPT2DB_ConnectToDB()
        {
            // PPT2DB is only checked for connecting; no session file is set up for it.
            Assert.Equal(0, PPT2DB.ConnectToDB("bert", "geheim"));
            Assert.Equal(-1, PPT2DB.ConnectToDB("bert", "falsch"));
        }

        [Fact]
        public void MiveniaBackup_InitUndDBExport()
        {
            Backup.Init();
            // SetTmpFileName is an instance method in this library, hence new Backup(), while the
            // other members are static; DBExport must succeed inside the session.
            Sitzung(t => new Backup().SetTmpFileName(t), Backup.ConnectToDB, Backup.DeleteTmpFile, () => Assert.True(Backup.DBExport()));
            // Once the session has ended and its file is deleted, DBExport is expected to return
            // false.
            Assert.False(Backup.DBExport());
        }

        [Fact]
        public void DBCheck_ZusatzdateienUndBildattribute()
        {
            Sitzung(DBCheck.SetTmpFileName, DBCheck.ConnectToDB, DBCheck.DeleteTmpFile, () => { });
            string ordner = NeuerOrdner(), bild = Path.Combine(ordner, "foto.jpg");
            // Five bytes of text, not a real image; the length 5 comes back in n[3] below.
            File.WriteAllText(bild, "12345");
            File.WriteAllText(Path.Combine(ordner, "foto.xmp"), "");
            // "fotos.txt" starts like the image but has another base name and must not count:
            // anzahl stays 1 and z1 names the .xmp file.
            File.WriteAllText(Path.Combine(ordner, "fotos.txt"), "");
            int anzahl = 0;
            string z1 = null, z2 = null;
            Assert.True(DBCheck.GetZusatzdateien(bild, ref anzahl, ref z1, ref z2));
            Assert.Equal(1, anzahl);
            Assert.Equal(Path.Combine(ordner, "foto.xmp"), z1);

            // The three arrays collect getImgAttr's 35 string, 9 int and 4 long results; the call
            // interleaves them, so for instance s[11] is the 14th argument after s[0..10], n[0]
            // and n[1].
            var s = new string[35];
            var n = new int[9];
            var l = new long[4];
            Assert.Equal(0, DBCheck.getImgAttr(bild, ref s[0], ref s[1], ref s[2], ref s[3], ref s[4], ref s[5], ref s[6], ref s[7], ref s[8], ref s[9], ref s[10],
                ref n[0], ref n[1], ref s[11], ref s[12], ref s[13], ref s[14], ref s[15], ref s[16], ref s[17], ref s[18], ref s[19],
                ref s[20], ref s[21], ref s[22], ref s[23], ref s[24], ref s[25], ref s[26], ref s[27], ref s[28], ref s[29], ref s[30], ref s[31], ref s[32],
                ref s[33], ref s[34], ref n[2], ref n[3], ref l[0], ref n[4], ref n[5], ref n[6], ref n[7], ref n[8], ref l[1], ref l[2], ref l[3]));
            // Only five slots are asserted: s[4] the local last-write time as "yyyy-MM-dd
            // HH:mm:ss", s[18] the extension without dot, s[33] the file name, n[3] the byte
            // length and l[0] a positive value.
            Assert.Equal(File.GetLastWriteTime(bild).ToString("yyyy-MM-dd HH:mm:ss"), s[4]);
            Assert.Equal("jpg", s[18]);
            Assert.Equal("foto.jpg", s[33]);
            Assert.Equal(5, n[3]);
            Assert.True(l[0] > 0);
        }

        [Fact]
        public void MiveniaQuery_QueryMarkiertUndMarkierungenEntfernen()
        {
            Sitzung(Query.SetTmpFileName, Query.ConnectToDB, Query.DeleteTmpFile, () => { });
            // These thesaurus calls run outside any Thesaurus session; with them in place, the
            // query for "Amsel" must report 2 hits and mark as many.
            Thesaurus.WortBaum("Amsel", "Vogel");
            Thesaurus.OrtBaum("Amselfeld", "Balkan");
            long gefunden = 0;
            Assert.True(Query.Query("Amsel", ref gefunden));
            Assert.Equal(2, gefunden);
            // The marking count is read as a string, and removing the markings must bring it back
            // to "0".
            Assert.Equal("2", Query.AnzahlMakierung);
            Assert.True(Query.MarkierungenEntfernen());
            Assert.Equal("0", Query.AnzahlMakierung);
        }

        [Fact]
        public void Thesaurus_BaeumeUndSynonyme()
        {
            // Backup.Init precedes the Backup.DBExport made inside the Thesaurus session; that
            // export lands in the session's temp file, whose text Sitzung returns.
            Backup.Init();
            string inhalt = Sitzung(Thesaurus.SetTmpFileName, Thesaurus.ConnectToDB, Thesaurus.DeleteTmpFile, () =>
            {
                // The blanks around " Dackel " must be trimmed, since the export holds
                // "W\tDackel\tHund".
                Assert.True(Thesaurus.WortBaum(" Dackel ", "Hund"));
                // Reversing a link that already exists must be refused.
                Assert.False(Thesaurus.WortBaum("Hund", "Dackel"));
                Assert.True(Thesaurus.WortConnect("Hund", "Köter"));
                Assert.True(Thesaurus.KategorieBaum("Haustier", "Tier"));
                Assert.True(Thesaurus.KategorieConnect("Tier", "Lebewesen"));
                Assert.True(Thesaurus.OrtBaum("Ulm", "Schwaben"));
                Assert.True(Thesaurus.OrtConnect("Ulm", "Ulma"));
                Assert.True(Backup.DBExport());
            });
            // Lines are tab-separated: W, K or O for the word, category and place calls, then
            // child and parent; a synonym gives a line under "Synonyme" plus a line of the main
            // term with "=" before the synonym. Contains checks substrings, so order does not
            // matter.
            foreach (string zeile in new[] { "W\tDackel\tHund", "W\tKöter\tSynonyme", "W\tHund\t=Köter", "K\tHaustier\tTier",
                "K\tLebewesen\tSynonyme", "K\tTier\t=Lebewesen", "O\tUlm\tSchwaben", "O\tUlma\tSynonyme", "O\tUlm\t=Ulma" })
                Assert.Contains(zeile + "\n", inhalt);
        }

        // Ruft in einer eigenen AppDomain das Mitglied "mitglied" einer Kopie der Bibliothek im Ordner "ordner" auf;
        // pixafepath kommt in die Konfigurationsdatei des Wirts; LoadLibraryEx (kernel32, unter Windows immer da) kommt aus dem
        // Stand-in im Testordner. Ergebnis: der Rückgabewert oder die Meldung des Fehlers.
        private static string InEigenerDomain(string bibliothek, string ordner, string pixafepath, string mitglied = "GetMiveniaPath")
        {
            Directory.CreateDirectory(ordner);
            // Copying puts the library into ordner, so that folder is its load location; the test
            // expects a picdb.dll there to be found first.
            string quelle = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, bibliothek + ".dll"), ziel = Path.Combine(ordner, bibliothek + ".dll");
            File.Copy(quelle, ziel);
            // The picdb.dll entry in the library's config is rewritten to the full path of the
            // file in the test base directory.
            File.WriteAllText(ziel + ".config", File.ReadAllText(quelle + ".config")
                .Replace("dll=\"picdb.dll\"", "dll=\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "picdb.dll") + "\""));
            string config = Path.Combine(ordner, "wirt.config");
            // A null pixafepath writes no key, while "" writes the key with an empty value; the
            // theory uses both.
            File.WriteAllText(config, "<configuration><appSettings>" + (pixafepath == null ? "" : "<add key=\"pixafepath\" value=\"" + pixafepath + "\"/>") + "</appSettings></configuration>");
            // ApplicationBase stays the test directory so the new domain can resolve this test
            // assembly, where Aufruf lives, and the aliased libraries; only the host config
            // differs.
            var domain = AppDomain.CreateDomain(ordner, null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // DoCallBack takes a static delegate without arguments, so path, member and result
                // pass through the domain's named data slots.
                domain.SetData("bibliothek", ziel);
                domain.SetData("mitglied", mitglied);
                domain.DoCallBack(Aufruf);
                // The result is cast to string, so the invoked member must return a string or
                // null; the domain is unloaded in every case.
                return (string)domain.GetData("ergebnis");
            }
            finally { AppDomain.Unload(domain); }
        }

        private static void Aufruf()
        {
            var d = AppDomain.CurrentDomain;
            try
            {
                // Assembly.LoadFile loads from this exact path, so the copy in ordner runs, not
                // the file in the base directory.
                var typ = Assembly.LoadFile((string)d.GetData("bibliothek")).GetType("mivenia.mivenia32");
                // Invoke(null, null) needs a static member without parameters; a property is
                // reached through its getter name, as "get_AnzahlMakierung" below.
                d.SetData("ergebnis", typ.GetMethod((string)d.GetData("mitglied")).Invoke(null, null));
            }
            catch (TargetInvocationException e) { d.SetData("ergebnis", e.GetBaseException().Message); }
        }

        [Theory]
        [InlineData("mivenia32.PPT2DB")]
        [InlineData("mivenia32.miveniaBackup")]
        [InlineData("mivenia32.DBCheck")]
        [InlineData("mivenia32.miveniaQuery")]
        [InlineData("mivenia32.Thesaurus")]
        public void GetMiveniaPath_Ordner_Pixafepath_Darueber_Registry_SonstFehler(string bibliothek)
        {
            // Q holds an empty picdb.dll and is handed in as pixafepath; the files only need to
            // exist.
            string t = NeuerOrdner(), q = Path.Combine(t, "Q");
            Directory.CreateDirectory(q);
            File.WriteAllText(Path.Combine(q, "picdb.dll"), "");
            // Mono reads the registry from this folder, which stays empty until the last step.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(t, "registry"));

            string p = Path.Combine(t, "1", "P");
            Directory.CreateDirectory(p);
            File.WriteAllText(Path.Combine(p, "picdb.dll"), "");
            // Case 1: picdb.dll lies beside the library, so that folder wins over pixafepath.
            Assert.Equal(p + "\\picdb.dll", InEigenerDomain(bibliothek, p, q));
            // Case 2: nothing beside the library, so pixafepath is used; the expected text appends
            // "/" and turns it into two backslashes, e.g. q = C:\t\Q gives C:\t\Q\\picdb.dll.
            Assert.Equal((q + "/").Replace("/", "\\\\") + "picdb.dll", InEigenerDomain(bibliothek, Path.Combine(t, "2", "P"), q));
            Directory.CreateDirectory(Path.Combine(t, "3"));
            File.WriteAllText(Path.Combine(t, "3", "picdb.dll"), "");
            // Case 3: pixafepath t has no picdb.dll, but t\3, the folder above the library, has
            // one, and that is expected.
            Assert.Equal(Path.Combine(t, "3") + "\\picdb.dll", InEigenerDomain(bibliothek, Path.Combine(t, "3", "P"), t));
            // Case 4: no file anywhere, no pixafepath and an empty registry, so the error message
            // must come back.
            Assert.StartsWith("Die erforderliche Programmdatei picdb.dll konnte nicht geladen werden.", InEigenerDomain(bibliothek, Path.Combine(t, "4", "P"), null));
            Directory.CreateDirectory(Path.Combine(t, "6"));
            File.WriteAllText(Path.Combine(t, "6", "picdb.dll"), "");
            // Case 6: the folder above is found without a pixafepath key, and next with an empty
            // value, here for a library folder named L.
            Assert.Equal(Path.Combine(t, "6") + "\\picdb.dll", InEigenerDomain(bibliothek, Path.Combine(t, "6", "P"), null));
            Assert.Equal(Path.Combine(t, "6") + "\\picdb.dll", InEigenerDomain(bibliothek, Path.Combine(t, "6", "L"), ""));

            string schluessel = Path.Combine(t, "registry", "LocalMachine", "software", "mivenia");
            Directory.CreateDirectory(schluessel);
            File.WriteAllText(Path.Combine(schluessel, "values.xml"), "<values><value name=\"Programmverzeichnis\" type=\"string\">" + q + "</value></values>");
            // Case 5: with a Programmverzeichnis value pointing at Q under
            // LocalMachine\software\mivenia, and no picdb.dll beside or above the library, the
            // registry path is used.
            Assert.Equal(q + "\\picdb.dll", InEigenerDomain(bibliothek, Path.Combine(t, "5", "P"), null));
        }

        [Fact]
        public void AnzahlMakierung_FehlgeschlagenerAufruf_MeldetFragezeichen()
        {
            string p = Path.Combine(NeuerOrdner(), "P");
            Directory.CreateDirectory(p);
            File.WriteAllText(Path.Combine(p, "picdb.dll"), "");
            // The getter is called instead of GetMiveniaPath; with an empty picdb.dll beside the
            // library it must return "??" rather than a count.
            Assert.Equal("??", InEigenerDomain("mivenia32.miveniaQuery", p, null, "get_AnzahlMakierung"));
        }
    }
}
