/*
 * Opens MainWindow on a file, pumps the WinForms message loop so its work and worker completions
 * run, and reaches private fields and methods by reflection. Tests click menu items with Klick,
 * wait on a condition with Warte, and answer modal windows through Antworte, which has to be
 * started before the call that opens the window because that call blocks inside its own loop. Foto
 * and NeuerOrdner make sample JPEGs in fresh temporary folders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using velbeRex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds MainWindow as Program.Main does behind its start check, and reaches its members the
/// way the menus and dialogs do.
/// </summary>
public sealed class Fenster : IDisposable
{
    public readonly MainWindow Mw;
    private const BindingFlags Alle = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    public Fenster(string datei = "")
    {
        Mw = new MainWindow(datei);
        Mw.Show();
        Pumpe(200);
    }

    public T Feld<T>(string name)
    {
        // GetField returns null for an unknown name, so a wrong name ends in a
        // NullReferenceException here.
        return (T)typeof(MainWindow).GetField(name, Alle).GetValue(Mw);
    }

    public object Rufe(string methode, params object[] args)
    {
        // The first method with that name and parameter count is taken; overloads with the same
        // count are not told apart by type.
        foreach (MethodInfo m in typeof(MainWindow).GetMethods(Alle))
            if (m.Name == methode && m.GetParameters().Length == args.Length)
                return m.Invoke(Mw, args);
        throw new MissingMethodException(methode);
    }

    public void Klick(string menue)
    {
        // PerformClick raises Click as a user selection would; the short pump lets the messages it
        // queues run.
        Feld<ToolStripItem>(menue).PerformClick();
        Pumpe(50);
    }

    public DataGridView Grid(string name)
    {
        return Feld<DataGridView>(name);
    }

    /// <summary>
    /// Runs the message loop until the condition holds, so that worker completions arrive.
    /// </summary>
    public static void Warte(Func<bool> bedingung, int ms = 30000)
    {
        Stopwatch uhr = Stopwatch.StartNew();
        while (!bedingung())
        {
            // Fails the test once the limit passes, 30 seconds by default; the closing pump lets
            // follow-up messages settle.
            Assert.True(uhr.ElapsedMilliseconds < ms, "Zeit abgelaufen");
            Application.DoEvents();
            Thread.Sleep(10);
        }
        Pumpe(100);
    }

    public static void Pumpe(int ms)
    {
        Stopwatch uhr = Stopwatch.StartNew();
        while (uhr.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    /// <summary>
    /// Answers the next modal window (a message box or a dialog) from inside its own loop:
    /// antwort gets the window and returns whether it handled it. Returns the texts it saw.
    /// </summary>
    public static List<string> Antworte(Func<Form, bool> antwort)
    {
        List<string> gesehen = new List<string>();
        // A WinForms timer ticks on the UI thread, so it still fires while ShowDialog runs its
        // modal loop.
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            // Copied first because the answer may close forms and change OpenForms during the
            // loop.
            foreach (Form f in new List<Form>(FormsOffen()))
            {
                if (f.Modal && f.Visible && !gesehen.Contains(f.GetHashCode() + ""))
                {
                    // The hash code marks a window as handled so each one is answered once; the
                    // list holds each window's hash code followed by its texts.
                    gesehen.Add(f.GetHashCode() + "");
                    gesehen.Add(Texte(f));
                    if (antwort(f))
                        t.Stop();
                }
            }
        };
        t.Start();
        return gesehen;
    }

    public static List<string> AntworteMeldung(DialogResult ergebnis)
    {
        return Antworte(f => { f.DialogResult = ergebnis; return true; });
    }

    private static IEnumerable<Form> FormsOffen()
    {
        foreach (Form f in Application.OpenForms)
            yield return f;
    }

    private static string Texte(Control c)
    {
        // The texts of the control and all its descendants, depth first, joined by "|", e.g.
        // "Title|Save?|Yes|No".
        string s = c.Text;
        foreach (Control k in c.Controls)
            s += "|" + Texte(k);
        return s;
    }

    public void Dispose()
    {
        // Dirty is set to false before Close.
        typeof(MainWindow).GetProperty("Dirty", Alle).SetValue(Mw, false);
        Mw.Close();
        Mw.Dispose();
        Pumpe(50);
    }

    /// <summary>
    /// A small JPEG; with exiftool arguments it gets EXIF tags (e.g. -DateTimeOriginal=...).
    /// </summary>
    public static string Foto(string ordner, string name, params string[] exif)
    {
        Directory.CreateDirectory(ordner);
        string pfad = Path.Combine(ordner, name);
        using (Bitmap b = new Bitmap(64, 48))
        {
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(Color.SteelBlue);
            b.Save(pfad, ImageFormat.Jpeg);
        }
        if (exif.Length > 0)
        {
            // Needs exiftool on the PATH; the arguments are joined with spaces, the path is
            // quoted, and the file is rewritten in place.
            Process p = Process.Start(new ProcessStartInfo("exiftool", "-q -overwrite_original " + string.Join(" ", exif) + " \"" + pfad + "\"") { UseShellExecute = false });
            p.WaitForExit();
        }
        return pfad;
    }

    public static string NeuerOrdner()
    {
        // The "N" format gives 32 hex digits without hyphens, so each call names a new folder.
        string ordner = Path.Combine(Path.GetTempPath(), "velbeRexTest_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(ordner);
        return ordner;
    }
}
