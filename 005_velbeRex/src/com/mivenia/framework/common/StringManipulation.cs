/*
 * Static text helpers: an e-mail shape check, a date-time filter string, a file-name sanitiser and
 * umlaut, ß and newline replacement. Every method runs inside a tracer scope taken from LogManager
 * with the shared static Logger. The e-mail check logs a warning for each failed test it reaches,
 * and the string converters log an info entry with input and output.
 * EntferneUmlauteUndSonderzeichenUndNewlines replaces newlines, then calls EntferneUmlaute, then
 * EntferneSonderzeichen, so each nested call writes its own info entry as well. For null input the
 * Entferne methods return an empty string.
 */
using System;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    public class StringManipulation
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(StringManipulation));


        public static bool CheckEmailAddress(String address)
        {
            // The tracer is disposed when the using block ends, including on each early return
            // true.
            using (LogManager.GetTracer(Logger))
            {

                if (!String.IsNullOrEmpty(address))
                {
                    if (address.Contains("@"))
                    {
                        string[] strArrayBetweenAtAndDot = address.Split('@');
                        if (strArrayBetweenAtAndDot[0].Length > 0 && strArrayBetweenAtAndDot[1].Length > 0)
                        {
                            string sendomain = strArrayBetweenAtAndDot[1];
                            if (sendomain.Contains("."))
                            {
                                string[] strArrAfterAtBeforeAndAfterDot = sendomain.Split('.');
                                if (strArrAfterAtBeforeAndAfterDot[0].Length > 1 && strArrAfterAtBeforeAndAfterDot[1].Length > 1)
                                {
                                    if (strArrAfterAtBeforeAndAfterDot[strArrAfterAtBeforeAndAfterDot.Length - 1].Length <= 4)
                                        return true;

                                    Logger.Warn("Emailaddress check failed: top level domain length needs to be <=3");
                                }
                                else
                                {
                                    Logger.Warn("Emailaddress check failed: domain is wrong");
                                }
                            }
                            else
                            {
                                Logger.Warn("Emailaddress check failed: address does not conatain '.'");
                            }
                        }
                        else
                        {
                            Logger.Warn("Emailaddress check failed: '@' at wrong position");
                        }

                    }
                    else
                    {
                        Logger.Warn("Emailaddress check failed: address does not contain '@'");
                    }
                }
                // Null or empty input reaches this line without any warning logged.
                return false;
            }
        }

        public static string ToFilterDateTimeString(DateTime dt)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Hour and minute are not zero-padded, so 9:05 becomes "9:5". The date part
                // follows the current culture's short date format.
                return dt.ToShortDateString() + " " + dt.Hour + ":" + dt.Minute;
            }
        }

        public static string UmwandlungFuerDateisystem(string filename)
        {
            using (LogManager.GetTracer(Logger))
            {
                // A null filename throws NullReferenceException on the first Replace.
                string originalFilename = filename;
                filename = filename.Replace(' ', '_');
                filename = filename.Replace('!', '_');
                filename = filename.Replace(':', '_');
                filename = filename.Replace('\\', '_');
                filename = filename.Replace('/', '_');
                filename = filename.Replace('?', '_');
                filename = filename.Replace('~', '_');
                filename = filename.Replace('+', '_');
                filename = filename.Replace('>', '_');
                filename = filename.Replace('<', '_');
                filename = filename.Replace('|', '_');
                // Dots are replaced too, so an extension is merged into the name: "a.txt" becomes
                // "a_txt".
                filename = filename.Replace('.', '_');
                filename = filename.Replace('-', '_');
                filename = filename.Replace("\"", "_");
                filename = filename.Replace("\r", "_");
                filename = filename.Replace("\n", "_");
                filename = filename.Replace('´', '_');
                filename = filename.Replace('`', '_');
                filename = filename.Replace('\'', '_');
                // This is a single non-overlapping pass, so "a - b" becomes "a___b" and then
                // "a__b". Runs of three or more underscores are not fully collapsed.
                filename = filename.Replace("__", "_"); //doppelten Unterstrich entfernen
                Logger.InfoFormat("Filename {0} was converted to {1}", originalFilename, filename);
                return filename;
            }
        }

        public static string EntferneUmlauteUndSonderzeichenUndNewlines(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string neueZeichenkette = "";
                if (msg != null)
                {
                    //newlines denen string
                    neueZeichenkette = msg.Replace(Environment.NewLine, "\\n");
                    //umlaute entfernen
                    neueZeichenkette = StringManipulation.EntferneUmlaute(neueZeichenkette);
                    //sonderzeichen entfernen
                    neueZeichenkette = StringManipulation.EntferneSonderzeichen(neueZeichenkette);
                }
                // The info entry is written even for null input, and then shows the empty result.
                Logger.InfoFormat("String {0} was converted to {1}", msg, neueZeichenkette);
                return neueZeichenkette;
            }

        }

        public static string EntferneSonderzeichenUndNewlines(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string neueZeichenkette = "";
                if (msg != null)
                {
                    //newlines denen string
                    neueZeichenkette = msg.Replace(Environment.NewLine, "\\n");
                    //sonderzeichen entfernen
                    neueZeichenkette = StringManipulation.EntferneSonderzeichen(neueZeichenkette);
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, neueZeichenkette);
                return neueZeichenkette;
            }

        }

        public static string EntferneUmlaute(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string neueZeichenkette = "";
                if (msg != null)
                {
                    // Non-breaking spaces (U+00A0) are removed without replacement.
                    neueZeichenkette = msg.Replace("\u00A0", "");
                    neueZeichenkette = neueZeichenkette.Replace("\u00A0", "");
                    // Only ä, ö and ü in both cases are transliterated. ß is handled in
                    // EntferneSonderzeichen.
                    neueZeichenkette = neueZeichenkette.Replace("ä", "ae");
                    neueZeichenkette = neueZeichenkette.Replace("Ä", "Ae");
                    neueZeichenkette = neueZeichenkette.Replace("ö", "oe");
                    neueZeichenkette = neueZeichenkette.Replace("Ö", "Oe");
                    neueZeichenkette = neueZeichenkette.Replace("Ü", "Ue");
                    neueZeichenkette = neueZeichenkette.Replace("ü", "ue");
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, neueZeichenkette);
                return neueZeichenkette;
            }
        }

        public static string EntferneSonderzeichen(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string neueZeichenkette = "";
                if (msg != null)
                {
                    neueZeichenkette = msg.Replace("\u00A0", "");
                    neueZeichenkette = neueZeichenkette.Replace("\u00A0", "");
                    neueZeichenkette = neueZeichenkette.Replace("ß", "ss");
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, neueZeichenkette);
                return neueZeichenkette;
            }

        }
    }
}
