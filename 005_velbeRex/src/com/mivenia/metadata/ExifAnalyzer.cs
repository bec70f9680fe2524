#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using com.mivenia.framework.common.logging;

#endregion

namespace com.mivenia.metadata
{
    /// <summary>
    /// Wrapper class for access to the embedded exif tool.
    /// </summary>
    public class ExifAnalyzer : List<ExifTagItem>
    {
        #region Fields

        private static readonly ILog Logger = LogManager.GetLogger(typeof(ExifAnalyzer));
        private const string ToolName = "et.exe";
        private string _stdOut;
        private string _stdErr;
        private ProcessStartInfo _processStartInfo;
        private Process _activeProcess;
        private string _filename;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the exif tool with an already analyzed image.
        /// The class will validate the file name and check if the
        /// file really exists.
        /// </summary>
        /// <param name="fileName">The file to analyze.</param>
        public ExifAnalyzer(string fileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                Filename = fileName;
                Analyze(true);
            }
        }

        /// <summary>
        /// Creates the exif tool without an already analyzed file.
        /// </summary>
        public ExifAnalyzer()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Setting Filename to an empty string starts the tool as well.
                Clear();
                Filename = string.Empty;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This is the core method of the class which calls the exif tool
        /// in a new process.
        /// </summary>
        /// <param name="removeWhitespaceInTagNames">true for no whitespaces in tag names</param>
        private void Analyze(bool removeWhitespaceInTagNames)
        {
            using (LogManager.GetTracer(Logger))
            {
                var toolDirectory = EmbeddedToolPath;
                var toolFile = Path.Combine(toolDirectory, ToolName);
                if (!File.Exists(toolFile))
                {
                    Logger.Error("Embedded tool nicht gefunden: " + toolFile);
                    return;
                }
                // compose command
                var args = "";
                if (removeWhitespaceInTagNames)
                {
                    args += "-s ";
                }
                Logger.Info("Analysiere Datei: " + Filename);
                // "-G" puts the group name in front of each tag and "-t" separates group, name and
                // value with tabs, which is the three-field layout the parser below depends on.
                args += "-fast -G -t -m -q -q ";
                // The file name is wrapped in quotes so paths with spaces reach the tool as one
                // argument; a name that itself contains a quote would still split.
                args += "\"" + Filename + "\"";

                var exifResult = ReadToolResults(toolFile, args);

                // The list is emptied only after the tool has run, so it holds the old tags until
                // new ones arrive; if the tool is missing, the return above leaves the previous
                // tags in place.
                Clear();
                // Splits the tool output on '\r', so it expects Windows line ends; with only '\n'
                // line ends the whole output becomes one line and at most one tag is parsed.
                while (exifResult.Length > 0)
                {
                    var endPos = exifResult.IndexOf('\r');
                    if (endPos < 0)
                    {
                        endPos = exifResult.Length;
                    }
                    string current = exifResult.Substring(0, endPos);
                    // parse
                    var tabPos1 = current.IndexOf('\t');
                    var tabPos2 = current.IndexOf('\t', tabPos1 + 1);
                    // A line needs a non-empty group before the first tab and a second tab after
                    // it; anything else, such as stderr text appended to stdout, is silently
                    // dropped. Tabs inside the value stay in the value, since only the first two
                    // are used as separators.
                    if (tabPos1 > 0 && tabPos2 > 0)
                    {
                        // add item
                        var group = current.Substring(0, tabPos1);
                        tabPos1++;
                        var name = current.Substring(tabPos1, tabPos2 - tabPos1);
                        tabPos2++;
                        var value = current.Substring(tabPos2, current.Length - tabPos2);
                        tabPos1 = value.IndexOf(", use -b option to extract", StringComparison.Ordinal);
                        if (tabPos1 >= 0)
                        {
                            // 26 is the length of the marker text searched for above, so only that
                            // suffix is cut and the rest of the value is kept.
                            value = value.Remove(tabPos1, 26);
                        }
                        ExifTagItem item;
                        item.Name = name;
                        item.Value = value;
                        item.Group = group;
                        Add(item);
                    }
                    if (endPos < exifResult.Length)
                    {
                        // A lone '\r' at the very end of the output would make this index read
                        // past the string and throw; the check above only guarantees endPos itself
                        // is in range. "\r\n" skips two characters, a bare "\r" skips one.
                        endPos += exifResult[endPos + 1] == '\n' ? 2 : 1;
                    }
                    exifResult = exifResult.Substring(endPos, exifResult.Length - endPos);
                }
            }
        }

        /// <summary>
        /// This method returns the path to the embedded tool installation.
        /// </summary>
        private static string EmbeddedToolPath
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {

                    // The tool is looked up in the directory of this assembly, not the working
                    // directory, so it has to be copied next to the DLL.
                    var execLocation = Assembly.GetExecutingAssembly().Location;

                    var path = Path.GetDirectoryName(execLocation);
                    Logger.Info("Embedded Tool in " + path);
                    return path;
                }
            }
        }

        /// <summary>
        /// Error receiving thread method.
        /// </summary>
        private void CheckErrorsOfToolThread()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_activeProcess != null)
                {
                    _stdErr = _activeProcess.StandardError.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Receiving thread method.
        /// </summary>
        private void CheckOutputOfToolThread()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_activeProcess != null)
                {
                    _stdOut = _activeProcess.StandardOutput.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Starts the new process, creates the receiving threads and returns the results
        /// of the exif tool.
        /// </summary>
        /// <param name="cmd">The command to execute.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>Returns the results.</returns>
        private string ReadToolResults(string cmd, string args)
        {
            using (LogManager.GetTracer(Logger))
            {
                // build process args
                _processStartInfo = new ProcessStartInfo(cmd, args);
                _processStartInfo.CreateNoWindow = true;
                _processStartInfo.UseShellExecute = false;
                _processStartInfo.RedirectStandardOutput = true;
                _processStartInfo.RedirectStandardError = true;

                // create threads to check tool output
                var threadChkErr = new Thread(CheckErrorsOfToolThread);
                var threadChkOut = new Thread(CheckOutputOfToolThread);
                // Both readers are started before WaitForExit because the tool writes to two
                // redirected pipes; waiting first could block once a pipe buffer fills, and
                // reading one stream to its end before the other could block on the second.
                _activeProcess = Process.Start(_processStartInfo);
                if (_processStartInfo.RedirectStandardError)
                    threadChkErr.Start();
                if (_processStartInfo.RedirectStandardOutput)
                    threadChkOut.Start();
                // wait for completion
                _activeProcess.WaitForExit();
                // The joins make sure _stdOut and _stdErr are fully assigned before they are
                // combined; WaitForExit alone does not wait for the reader threads.
                threadChkErr.Join();
                threadChkOut.Join();
                _activeProcess.Dispose();
                // copy results
                return _stdOut + _stdErr;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Gets a tag value by its names (ignores casing).
        /// </summary>
        /// <param name="exifTagName">Name of the EXIF tag.</param>
        /// <returns>The value.</returns>
        public string GetTagByNameIgnoreCase(string exifTagName)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (HasMetaData)
                {
                    // Starts with the first item so that a list whose first tag already matches
                    // needs no loop. The final check repeats the comparison because itm stays the
                    // first item when nothing matches.
                    var itm = this[0];
                    if (!itm.Name.Equals(exifTagName, StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var item in this)
                        {
                            if (item.Name.Equals(exifTagName, StringComparison.OrdinalIgnoreCase))
                            {
                                itm = item;
                                break;
                            }
                        }
                    }
                    if (itm.Name.Equals(exifTagName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Only the first tag with this name is returned, whatever its group, since
                        // the tool can report the same name under several groups.
                        return itm.Value.Trim();
                    }
                }
                return string.Empty;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets a value whether the instance has metadata.
        /// </summary>
        public bool HasMetaData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return Count > 0;
                }
            }
        }

        /// <summary>
        /// Gets a value whether the instance has any File tags.
        /// </summary>
        public bool HasFileData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Each Has check starts a new filtered pass over the list and stops at the
                    // first match.
                    return FileData.GetEnumerator().MoveNext();
                }
            }
        }

        /// <summary>
        /// Gets a value whether the instance has any EXIF tags.
        /// </summary>
        public bool HasExifData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return ExifData.GetEnumerator().MoveNext();
                }
            }
        }

        /// <summary>
        /// Gets a value wheter the instance has gps data.
        /// </summary>
        public bool HasGpsData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // GPS counts as present only when both coordinates parse and both reference
                    // tags are non-empty; a file with coordinates but no reference gives false.
                    return GPSLatitude != null && !string.IsNullOrEmpty(GPSLatitudeRef) && GPSLongitude != null
                           && !string.IsNullOrEmpty(GPSLongitudeRef);
                }
            }
        }

        /// <summary>
        /// Gets a value whether the instance has any Xmp tags.
        /// </summary>
        public bool HasXmpData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return XmpData.GetEnumerator().MoveNext();
                }
            }
        }

        /// <summary>
        /// Gets a value whether the instance has any Maker Notes tags.
        /// </summary>
        public bool HasMakerNotesData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return MakerNotesData.GetEnumerator().MoveNext();
                }
            }
        }

        /// <summary>
        /// Gets a value whether the instance has any Composite tags.
        /// </summary>
        public bool HasCompositeData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return CompositeData.GetEnumerator().MoveNext();
                }
            }
        }

        /// <summary>
        /// Gets a collection of File tags.
        /// </summary>
        public IEnumerable<ExifTagItem> FileData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    foreach (var item in this)
                    {
                        if (item.Group.Equals("File", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a collection of Exif tags.
        /// </summary>
        public IEnumerable<ExifTagItem> ExifData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    foreach (var item in this)
                    {
                        if (item.Group.Equals("Exif", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a collection of Gps tags.
        /// </summary>
        public IEnumerable<ExifTagItem> GpsData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    foreach (var item in this)
                    {
                        // Unlike the other groups, GPS tags are chosen by name prefix, so they can
                        // come from any group.
                        if (item.Name.StartsWith("GPS", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a collection of Xmp tags.
        /// </summary>
        public IEnumerable<ExifTagItem> XmpData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    foreach (var item in this)
                    {
                        if (item.Group.Equals("Xmp", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a collection of MakerNotes tags.
        /// </summary>
        public IEnumerable<ExifTagItem> MakerNotesData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    foreach (var item in this)
                    {
                        if (item.Group.Equals("MakerNotes", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return item;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets a collection of Composite tags.
        /// </summary>
        public IEnumerable<ExifTagItem> CompositeData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    foreach (var item in this)
                    {
                        if (item.Group.Equals("Composite", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the 3 elements GpsLatLong value as an array of double.
        /// </summary>
        public object GPSLatitude
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    var latTag = GetTagByNameIgnoreCase("GPSLatitude");
                    if (!string.IsNullOrEmpty(latTag))
                    {
                        try
                        {
                            var values = latTag.Split(' ');
                            // Expects the tool's degree text split on spaces, for example "52 deg
                            // 31' 12.34\"" gives the parts "52", "deg", "31'" and "12.34\"", read
                            // as {52, 31, 12.34} after the last character of the third and fourth
                            // parts is dropped. Any other layout throws, which is logged, and null
                            // is returned. The tool writes a decimal point whatever the user's culture.
                            double[] result = { double.Parse(values[0], CultureInfo.InvariantCulture), double.Parse(values[2].Remove((values[2].Length - 1)), CultureInfo.InvariantCulture), double.Parse(values[3].Remove((values[3].Length - 1)), CultureInfo.InvariantCulture) };
                            return result;
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Fehler beim Zugriff auf GPSLatitude: " + e.Message);
                        }
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the GPSLatitudeRef tag.
        /// </summary>
        public string GPSLatitudeRef
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return GetTagByNameIgnoreCase("GPSLatitudeRef");
                }
            }
        }

        /// <summary>
        /// Gets the 3 elements GpsLatLong value as an array of double.
        /// </summary>
        public object GPSLongitude
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    var lonTag = GetTagByNameIgnoreCase("GPSLongitude");
                    if (!string.IsNullOrEmpty(lonTag))
                    {
                        try
                        {
                            var values = lonTag.Split(' ');
                            // Same layout and parsing rules as GPSLatitude: degrees, a unit word,
                            // minutes and seconds, each with a trailing mark.
                            double[] result = { double.Parse(values[0], CultureInfo.InvariantCulture), double.Parse(values[2].Remove((values[2].Length - 1)), CultureInfo.InvariantCulture), double.Parse(values[3].Remove((values[3].Length - 1)), CultureInfo.InvariantCulture) };
                            return result;
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Fehler beim Zugriff auf GPSLongitude: " + e.Message);
                        }
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the GPSLongitudeRef tag.
        /// </summary>
        public string GPSLongitudeRef
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return GetTagByNameIgnoreCase("GPSLongitudeRef");
                }
            }
        }

        /// <summary>
        /// Gets the DateTimeOriginal tag.
        /// </summary>
        public string DateTimeOriginal
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return GetTagByNameIgnoreCase("DateTimeOriginal");
                }
            }
        }

        /// <summary>
        /// Sets a value, which determines the file to analyze.
        /// </summary>
        public string Filename
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _filename;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    // A non-empty name of a missing file is only logged and the previous file and
                    // tags are kept. An empty or null name is accepted and still runs the tool on
                    // an empty quoted argument.
                    if (!string.IsNullOrEmpty(value) && !File.Exists(value))
                    {
                        Logger.Error("Ungültige Datei: " + value);
                    }
                    else
                    {
                        _filename = value;
                        Clear();
                        // Setting the name always re-runs the tool, so the constructor taking a
                        // file name runs it twice: once here and once more afterwards.
                        Analyze(true);
                    }
                }
            }
        }
        #endregion
    }
}
