/*
 * Reads the GPS position, original capture time and orientation of one image file into a read-only
 * object, and writes a given coordinate plus location keywords into a copy of an image. The
 * constructor does all reading once through ExifAnalyzer. Any failure there only clears the flags,
 * and the GPS getters check HasGPSValues and throw when it is false. TransferGPSData is static and
 * independent of instances: it reads the source's EXIF and IPTC data, appends GPS tags and
 * keywords, and writes the result to an already existing destination, either by copying JPEG
 * markers or by re-encoding as JPEG. Translation maps numeric tag IDs to display names, and
 * Rational holds an integer fraction reduced by its greatest common divisor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Metadata;

using Coordinates;
using velbeRex;

namespace EXIFLib
{
    /// <summary>
    /// Enthält wichtige Informationen aus den EXIF-Daten.
    /// Die Klasse bietet Vererbungsmöglichkeiten, falls zukünftig weitere
    /// Daten zu verarbeiten sind (Kapselung).
    /// </summary>
    public class EXIFData
    {
        /// <summary>
        /// Assigned only when all four GPS values were found and converted; reads go through
        /// Center, which throws before it could hand out an unset value.
        /// </summary>
        private readonly Coordinate _center;
        /// <summary>
        /// Capture time exactly as stored in the file, without the configured offsets; stays
        /// default(DateTime) when no date was parsed.
        /// </summary>
        private readonly DateTime _dateTimeOriginal;
        private readonly bool _hasExifDate;
        private readonly bool _hasGPSValues;
        /// <summary>
        /// Decimal-degree copies taken from _center after SetDMS, so they always match it.
        /// </summary>
        private readonly double _latitude;
        private readonly bool _hasManyExifData;
        private readonly double _longitude;
        /// <summary>
        /// Starts as Keine and is changed only by the Orientation check in the constructor.
        /// </summary>
        private readonly RotateDirection _rotateDirection;
        /// <summary>
        /// Rotation needed for display, derived from the EXIF Orientation tag: Keine for none,
        /// Links or Rechts for the two quarter turns the constructor recognises.
        /// </summary>
        public enum RotateDirection
    {
        Keine = 0,
        Links,
        Rechts
    }

        /// <summary>
        /// Also Keine when the file has no EXIF data, an orientation other than the four recognised
        /// values, or when reading threw before the orientation step.
        /// </summary>
        public RotateDirection Drehung
        {
            get
            {
                return _rotateDirection;
            }
        }
        /// <summary>
        /// Callers must test this before reading Center, Latitude, Longitude or their string forms,
        /// since all of those throw a plain Exception when it is false.
        /// </summary>
        public bool HasGPSValues
        {
            get
            {
                return _hasGPSValues;
            }
        }
        /// <summary>
        /// Datum aus den EXIF-Daten extrahiert ?
        /// </summary>
        public bool HasEXIFDate
        {
            // False both when no date tag exists and when parsing it threw; EXIFDate still returns
            // a value then, built from default(DateTime).
            get
            {
                return _hasExifDate;
            }
        }
        public Coordinate Center
        {
            // Guard shared with the other GPS getters, so no default or unset coordinate ever
            // escapes.
            get
            {
                if (!_hasGPSValues)
                {
                    throw new Exception("Keine GPS-Daten verfügbar");
                }
                return _center;
            }
        }

        /// <summary>
        /// Die Latitude aus den GPS-Daten.
        /// </summary>
        public double Latitude
        {
            // Sign and hemisphere handling come from Coordinate, filled by SetDMS in the
            // constructor.
            get
            {
                if (!_hasGPSValues)
                {
                    throw new Exception("Keine GPS-Daten verfügbar");
                }
                return _latitude;
            }
        }

        /// <summary>
        /// Die Longitude aus den GPS-Daten.
        /// </summary>
        public double Longitude
        {
            get
            {
                if (!_hasGPSValues)
                {
                    throw new Exception("Keine GPS-Daten verfügbar");
                }
                return _longitude;
            }
        }

        public string LatitudeAsString
        {
            // Invariant culture fixes the decimal separator to '.', e.g. 48.5 gives "48.5" even
            // where the current culture would format it as "48,5".
            get
            {
                if (!_hasGPSValues)
                {
                    throw new Exception("Keine GPS-Daten verfügbar");
                }
                string retVal = _latitude.ToString(CultureInfo.InvariantCulture);
                retVal = retVal.Replace(',', '.');
                return retVal;
            }
        }

        public string LongitudeAsString
        {
            // Same formatting as LatitudeAsString, applied to the longitude.
            get
            {
                if (!_hasGPSValues)
                {
                    throw new Exception("Keine GPS-Daten verfügbar");
                }
                string retVal = _longitude.ToString(CultureInfo.InvariantCulture);
                retVal = retVal.Replace(',', '.');
                return retVal;
            }
        }

        /// <summary>
        /// Datum aus den EXIF-Daten
        /// </summary>
        public DateTime EXIFDate
        {
            // The offsets are read from the settings on every call, so changing them affects the
            // next read. Example: stored 12:00:00 with +1 hour, -30 minutes, 0 seconds gives
            // 13:00:00, then 12:30:00. Negative offsets applied to default(DateTime) when no date
            // exists make AddHours throw ArgumentOutOfRangeException.
            get
            {
                DateTime retVal = _dateTimeOriginal;
                retVal = retVal.AddHours(velbeRex.Einstellungen.Instanz.IncrementHours);
                retVal = retVal.AddMinutes(velbeRex.Einstellungen.Instanz.IncrementMinutes);
                retVal = retVal.AddSeconds(velbeRex.Einstellungen.Instanz.IncrementSeconds);
                return retVal;
            }
        }

        public bool HasManyExifData
        {
            get
            {
                return _hasManyExifData;
            }
        }

        /// <summary>
        /// Never throws for unreadable files: everything inside the try ends in the catch, which
        /// leaves both flags false while keeping whatever rotation or date field was set before the
        /// failure.
        /// </summary>
        public EXIFData(string fileName)
        {
            _hasGPSValues = false;
            _hasExifDate = false;
            _rotateDirection = RotateDirection.Keine;
            string latref = String.Empty;
            string longref = String.Empty;
            Object longitude = null;
            Object latitude = null;
            try
            {
                this._hasManyExifData = false;
                // All tag values come from this analyzer; without EXIF data the locals stay empty
                // or null, so the GPS block below is skipped.
                com.mivenia.metadata.ExifAnalyzer ea = new com.mivenia.metadata.ExifAnalyzer(fileName);

                if (ea.HasExifData)
                {
                    latref = ea.GPSLatitudeRef;
                    longref = ea.GPSLongitudeRef;
                    longitude = ea.GPSLongitude;
                    latitude = ea.GPSLatitude;
                    string datum = ea.DateTimeOriginal;
                    // Parsing uses fixed character positions of the EXIF form "YYYY:MM:DD
                    // HH:MM:SS": year 0-3, month 5-6, day 8-9, hour 11-12, minute 14-15, second
                    // 17-18. The separators at 4, 7, 10, 13 and 16 are never checked. A shorter
                    // string or non-digits throw, and the catch then clears the flags.
                    if (!String.IsNullOrEmpty(datum))
                    {
                        this._dateTimeOriginal = new DateTime(Convert.ToInt32(datum.Substring(0, 4)),
                            Convert.ToInt32(datum.Substring(5, 2)),
                            Convert.ToInt32(datum.Substring(8, 2)),
                            Convert.ToInt32(datum.Substring(11, 2)),
                            Convert.ToInt32(datum.Substring(14, 2)),
                            Convert.ToInt32(datum.Substring(17, 2)));
                        this._hasExifDate = true;
                    }
                    else
                    {
                        this._hasExifDate = false;
                    }

                    // The tag may come as a number or as text, so each direction accepts both
                    // forms; the date step above runs first, so a bad date means the orientation
                    // is never read.
                    string orientation = ea.GetTagByNameIgnoreCase("Orientation");
                    if (orientation.Equals("8") || 
                        orientation.Equals("Rotate 270 CW"))
                    {
                        this._rotateDirection = RotateDirection.Links;
                    }
                    // The two checks are independent; a value matching neither leaves the
                    // direction at Keine.
                    if (orientation.Equals("6") ||
                        orientation.Equals("Rotate 90 CW"))
                    {
                        this._rotateDirection = RotateDirection.Rechts;
                    }
                }
                // the results won't be null if we have gps data
                if (!string.IsNullOrEmpty(latref) && !string.IsNullOrEmpty(longref) && (longitude != null) && (latitude != null))
                {
                    // Three slots for degrees, minutes and seconds, in that order, as SetDMS
                    // expects them.
                    double[] longituderational = new double[3];
                    double[] latituderational = new double[3];
                    // Rational here resolves through the using directives; the Rational class in
                    // EXIFLib.xmp.exif is not imported into this namespace. Latitude is assumed to
                    // have the same type as longitude, and if it hasn't, the cast throws into the
                    // catch. Example: 48/1, 7/1, 1234/100 become 48, 7 and 12.34. Because the
                    // numerator is cast to double first, a zero denominator gives Infinity or NaN
                    // instead of an exception.
                    if (longitude is Rational[])
                    {
                        Rational[] lonr = (Rational[])longitude;
                        Rational[] latr = (Rational[])latitude;
                        longituderational[0] = (double)lonr[0].Numerator / lonr[0].Denominator;
                        longituderational[1] = (double)lonr[1].Numerator / lonr[1].Denominator;
                        longituderational[2] = (double)lonr[2].Numerator / lonr[2].Denominator;
                        latituderational[0] = (double)latr[0].Numerator / latr[0].Denominator;
                        latituderational[1] = (double)latr[1].Numerator / latr[1].Denominator;
                        latituderational[2] = (double)latr[2].Numerator / latr[2].Denominator;
                    }
                    else
                    {
                        // Any value that is neither Rational[] nor double[] throws
                        // InvalidCastException here, and arrays shorter than three entries throw
                        // on indexing; both end in the catch with no GPS values.
                        longituderational = (double[])longitude;
                        latituderational = (double[])latitude;
                    }
                    _center = new Coordinate();
                    // Only a reference starting with an uppercase "N" counts as north and only "E"
                    // as east; every other reference, including lowercase letters, counts as south
                    // or west.
                    _center.SetDMS(latituderational[0],
                    latituderational[1],
                    latituderational[2],
                    latref.StartsWith("N"),
                    longituderational[0],
                    longituderational[1],
                    longituderational[2],
                    longref.StartsWith("E"));
                    // Read back from Coordinate so the stored decimals follow its conversion and
                    // sign rules.
                    this._latitude = _center.Latitude;
                    this._longitude = _center.Longitude;
                    _hasGPSValues = true;
                }
            }
            catch (Exception)
            {
                // Both flags are cleared even if the date or GPS step had already succeeded before
                // the exception.
                _hasGPSValues = false;
                _hasExifDate = false;
            }
        }

        /// <summary>
        /// Überträgt alle Metadaten (exif, iptc)
        /// vom "Quellbild" auf das Zielbild.
        /// Vorgesehen für Zielbild = als Kopie umbenannte Quelldatei, d.h. es müssen Daten
        /// ergänzt werden, keine Massenkonvertierung
        /// Dadurch bleiben alle nicht ExifGps-Daten erhalten
        /// </summary>
        /// <param name="fileNameSrc">Quelldatei</param>
        /// <param name="fileNameDst">Zieldatei</param>
        /// <param name="cord">Koordinate, die geschrieben wird</param>
        /// <param name="locations">Kommagetrennte Orte, die als IPTC-Schlüsselwörter ergänzt werden</param>
        public static void TransferGPSData(string fileNameSrc, string fileNameDst,
            Coordinate cord, string locations)
        {
            // Both files must already exist; the destination is overwritten, never created, so
            // callers copy the source beforehand.
            if (!File.Exists(fileNameSrc))
            {
                throw new Exception("Quelldatei: " + fileNameSrc + " existiert nicht");
            }
            if (!File.Exists(fileNameDst))
            {
                throw new Exception("Zieldatei: " + fileNameDst + " existiert nicht");
            }

            // Ordinal string comparison of the paths as passed; it keeps the method from writing
            // onto the file it reads.
            if (fileNameSrc.Equals(fileNameDst))
            {
                throw new Exception("Zieldatei: " + fileNameDst + " entspricht der Quelldatei");
            }

            // Extrahiere GPS-Koordinaten in die entsprechenden Parameter, die EXIF benötigt
            double latDeg, latMin, latSec;		// Breitengrad
            bool north;
            double lonDeg, lonMin, lonSec;		// Längengrad
            bool east;

            // bei den Methoden handelt es sich um 'out'-Parameter
            // bei denen der Werte durch den Methodenaufruf besetzt wird
            cord.GetDMS(out latDeg, out latMin, out latSec, out north,
                        out lonDeg, out lonMin, out lonSec, out east);

            // Hier wird die Kodierung der Koordinaten-Daten gemäß EXIF-Standard vorgenommen
            // gps tags are in the gps IFD. note that the data
            // types need to be EXACTLY as they are in the table in the spec, so we can't
            // just use strings for everything.
            ExifTag latRefTag = new ExifTag(ExifTagID.GpsLatitudeRef, ExifTagIfd.Gps, (north ? "N" : "S"), TiffTagDataType.Ascii);
            ExifTag lonRefTag = new ExifTag(ExifTagID.GpsLongitudeRef, ExifTagIfd.Gps, (east ? "E" : "W"), TiffTagDataType.Ascii);

            // latitude has to be unsigned rational, we have to pass in an array of them for dms
            Bruch latDegBruch = new Bruch(latDeg);
            Bruch latMinBruch = new Bruch(latMin);
            Bruch latSecBruch = new Bruch(latSec);
            Rational[] latitude = {new Rational(latDegBruch.Numerator, latDegBruch.Denominator),
					      new Rational(latMinBruch.Numerator, latMinBruch.Denominator),
					      new Rational(latSecBruch.Numerator, latSecBruch.Denominator)};
            ExifTag latitudeTag = new ExifTag(ExifTagID.GpsLatitude, ExifTagIfd.Gps, latitude, TiffTagDataType.Rational);

          
            Bruch lonDegBruch = new Bruch(lonDeg);
            Bruch lonMinBruch = new Bruch(lonMin);
            Bruch lonSecBruch = new Bruch(lonSec);
 
            Rational[] longitude = {new Rational(lonDegBruch.Numerator, lonDegBruch.Denominator),
					       new Rational(lonMinBruch.Numerator, lonMinBruch.Denominator),
					       new Rational(lonSecBruch.Numerator, lonSecBruch.Denominator)};
            ExifTag lonTag = new ExifTag(ExifTagID.GpsLongitude, ExifTagIfd.Gps, longitude, TiffTagDataType.Rational);

            // Lese originale EXIF-Daten aus der Quelldatei
            ExifParser exparser = new ExifParser();
            IptcParser ipparser = new IptcParser();

            // Die Quelldatei bleibt während der Übertragung zum Lesen geöffnet
            using (FileStream srcStream = new FileStream(fileNameSrc, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Liest die vorhandenen EXIF-Daten der Quelldatei
                ExifCollection ec = exparser.ParseFromImage(fileNameSrc);

                // Liest die vorhandenen IPTC-Daten der Quelldatei
                IptcCollection ic = ipparser.ParseFromImage(fileNameSrc);

                // sollte EXIF nicht vorhanden sein, ergänze eine leere ExifCollection
                if (ec == null)
                {
                    ec = new ExifCollection();
                }
                if (ic == null)
                {
                    ic = new IptcCollection();
                }
                // Ergänzt die originalen EXIF-Daten um die eigenen Koordinaten-Daten
                ec.Add(latRefTag);
                ec.Add(lonRefTag);
                ec.Add(latitudeTag);
                ec.Add(lonTag);

                JpegMarkerCollection jpm = null;

                // Only the extension decides the path: ".jpg" in any case takes the marker-copy
                // route, while ".jpeg" and every other extension are decoded and re-encoded.
                string extension = Path.GetExtension(fileNameSrc);

                // Im Fall der Extension 'jpg' werden die vorhandenen Marker gesammelt
                // und später mit dem neuen EXIF-Marker in die Zieldatei kopiert
                if ((extension != null) && (extension.ToLower() == ".jpg"))
                {
                    // Collects the source's existing JPEG markers so they can be written again
                    // alongside the new EXIF marker.
                    jpm = new JpegMarkerCollection(fileNameSrc);
                }

                // Einstellen des Standard-Kompressors auf eine JPEG-Kompression
                JpegEncoder je = new JpegEncoder();

                // Each comma-separated piece, trimmed, becomes its own IPTC tag; e.g. "Berlin,
                // Mitte" gives "Berlin" and "Mitte". "a,,b" adds an empty tag, and a null string
                // throws before anything is written.
                foreach (String location in locations.Split(','))
                    ic.Add(new IptcTag(2, 90, 0, location.Trim()));

                // The collection holds the source's original IPTC tags plus the new ones.
                je.IptcTags = ic;

                // Falls das Quellbild als JPEG-Datei vorliegt (Fall extension == .jpg),
                // wird der alte EXIF-Marker entfernt
                if (jpm != null)
                {
                    // Die Marker müssen mit Hilfe einer Schleife vorher auf den Typ geprüft werden 
                    foreach (JpegMarker jpoldHead in jpm)
                    {
                        // Only the first EXIF marker is removed, and the loop stops right after
                        // it, so enumeration does not continue over the changed collection; the
                        // rebuilt EXIF block replaces it.
                        if (jpoldHead.Type == JpegMarkerTypes.Exif)
                        {
                            jpm.Remove(jpoldHead);
                            break;
                        }
                    }
                }

                // For non-JPEG sources the marker list starts empty. The JPEG branch that follows
                // copies the image data with the new markers, while the other branch decodes the
                // source and saves it through the JPEG encoder, so the destination then holds JPEG
                // data whatever its extension.
                je.AppMarkers = jpm ?? new JpegMarkerCollection();
                 
                // The new EXIF marker holds the complete merged collection, original tags plus GPS
                // tags, serialized to bytes.
                je.AppMarkers.Add(new JpegMarker(JpegMarkerTypes.Exif, ec.ToByteArray()));

                // Im Fall einer JPEG werden nur die Marker in die Zieldatei übernommen
                if (jpm != null)
                {
                    // first param is source, second is dest
                    je.CopyJpegWithNewMarkers(fileNameSrc, fileNameDst);
                }
                else
                {
                    // Encode source image to the dest file
                    using (AtalaImage img = new AtalaImage(fileNameSrc))
                        img.Save(fileNameDst, je, null);
                }
            }
        }
    }
}

namespace EXIFLib.xmp.exif
{
    #region "Tabellenkonvertierung von EXIF-Daten XML-Konformität"
    /// <summary>
    /// Lookup table from numeric tag ID to a readable name; keys are boxed int values, so a lookup
    /// with another integer type such as ushort does not find them.
    /// </summary>
    public sealed class Translation : Hashtable
    {
        public Translation()
        {
            // Hashtable.Add throws ArgumentException on a repeated key, so adding an ID already
            // present would make the constructor fail.
            this.Add(34665, "Exif IFD");
            this.Add(34853, "Gps IFD");
            this.Add(254, "New Subfile Type");
            this.Add(255, "Subfile Type");
            this.Add(256, "Image Width");
            this.Add(257, "Image Height");
            this.Add(258, "Bits Per Sample");
            this.Add(259, "Compression");
            this.Add(262, "Photometric Interp");
            this.Add(263, "Thresh Holding");
            this.Add(264, "Cell Width");
            this.Add(265, "Cell Height");
            this.Add(266, "Fill Order");
            this.Add(269, "Document Name");
            this.Add(270, "Image Description");
            this.Add(271, "Equip Make");
            this.Add(272, "Equip Model");
            this.Add(273, "Strip Offsets");
            this.Add(274, "Orientation");
            this.Add(277, "Samples PerPixel");
            this.Add(278, "Rows Per Strip");
            this.Add(279, "Strip Bytes Count");
            this.Add(280, "Min Sample Value");
            this.Add(281, "Max Sample Value");
            this.Add(282, "X Resolution");
            this.Add(283, "Y Resolution");
            this.Add(284, "Planar Config");
            this.Add(285, "Page Name");
            this.Add(286, "X Position");
            this.Add(287, "Y Position");
            this.Add(288, "Free Offset");
            this.Add(289, "Free Byte Counts");
            this.Add(290, "Gray Response Unit");
            this.Add(291, "Gray Response Curve");
            this.Add(292, "T4 Option");
            this.Add(293, "T6 Option");
            this.Add(296, "Resolution Unit");
            this.Add(297, "Page Number");
            this.Add(301, "Transfer Funcition");
            this.Add(305, "Software Used");
            this.Add(306, "Date Time");
            this.Add(315, "Artist");
            this.Add(316, "Host Computer");
            this.Add(317, "Predictor");
            this.Add(318, "White Point");
            this.Add(319, "Primary Chromaticities");
            this.Add(320, "ColorMap");
            this.Add(321, "Halftone Hints");
            this.Add(322, "Tile Width");
            this.Add(323, "Tile Length");
            this.Add(324, "Tile Offset");
            this.Add(325, "Tile ByteCounts");
            this.Add(332, "InkSet");
            this.Add(333, "Ink Names");
            this.Add(334, "Number Of Inks");
            this.Add(336, "Dot Range");
            this.Add(337, "Target Printer");
            this.Add(338, "Extra Samples");
            this.Add(339, "Sample Format");
            this.Add(340, "S Min Sample Value");
            this.Add(341, "S Max Sample Value");
            this.Add(342, "Transfer Range");
            this.Add(512, "JPEG Proc");
            this.Add(513, "JPEG InterFormat");
            this.Add(514, "JPEG InterLength");
            this.Add(515, "JPEG RestartInterval");
            this.Add(517, "JPEG LosslessPredictors");
            this.Add(518, "JPEG PointTransforms");
            this.Add(519, "JPEG QTables");
            this.Add(520, "JPEG DCTables");
            this.Add(521, "JPEG ACTables");
            this.Add(529, "YCbCr Coefficients");
            this.Add(530, "YCbCr Subsampling");
            this.Add(531, "YCbCr Positioning");
            this.Add(532, "REF Black White");
            this.Add(34675, "ICC Profile");
            this.Add(769, "Gamma");
            this.Add(770, "ICC Profile Descriptor");
            this.Add(771, "SRGB RenderingIntent");
            this.Add(800, "Image Title");
            this.Add(33432, "Copyright");
            this.Add(20481, "Resolution X Unit");
            this.Add(20482, "Resolution Y Unit");
            this.Add(20483, "Resolution X LengthUnit");
            this.Add(20484, "Resolution Y LengthUnit");
            this.Add(20485, "Print Flags");
            this.Add(20486, "Print Flags Version");
            this.Add(20487, "Print Flags Crop");
            this.Add(20488, "Print Flags Bleed Width");
            this.Add(20489, "Print Flags Bleed Width Scale");
            this.Add(20490, "Halftone LPI");
            this.Add(20491, "Halftone LPIUnit");
            this.Add(20492, "Halftone Degree");
            this.Add(20493, "Halftone Shape");
            this.Add(20494, "Halftone Misc");
            this.Add(20495, "Halftone Screen");
            this.Add(20496, "JPEG Quality");
            this.Add(20497, "Grid Size");
            this.Add(20498, "Thumbnail Format");
            this.Add(20499, "Thumbnail Width");
            this.Add(20500, "Thumbnail Height");
            this.Add(20501, "Thumbnail ColorDepth");
            this.Add(20502, "Thumbnail Planes");
            this.Add(20503, "Thumbnail RawBytes");
            this.Add(20504, "Thumbnail Size");
            this.Add(20505, "Thumbnail CompressedSize");
            this.Add(20506, "Color Transfer Function");
            this.Add(20507, "Thumbnail Data");
            this.Add(20512, "Thumbnail ImageWidth");
            this.Add(20513, "Thumbnail ImageHeight");
            this.Add(20514, "Thumbnail BitsPerSample");
            this.Add(20515, "Thumbnail Compression");
            this.Add(20516, "Thumbnail PhotometricInterp");
            this.Add(20517, "Thumbnail ImageDescription");
            this.Add(20518, "Thumbnail EquipMake");
            this.Add(20519, "Thumbnail EquipModel");
            this.Add(20520, "Thumbnail StripOffsets");
            this.Add(20521, "Thumbnail Orientation");
            this.Add(20522, "Thumbnail SamplesPerPixel");
            this.Add(20523, "Thumbnail RowsPerStrip");
            this.Add(20524, "Thumbnail StripBytesCount");
            this.Add(20525, "Thumbnail ResolutionX");
            this.Add(20526, "Thumbnail ResolutionY");
            this.Add(20527, "Thumbnail PlanarConfig");
            this.Add(20528, "Thumbnail ResolutionUnit");
            this.Add(20529, "Thumbnail TransferFunction");
            this.Add(20530, "Thumbnail SoftwareUsed");
            this.Add(20531, "Thumbnail DateTime");
            this.Add(20532, "Thumbnail Artist");
            this.Add(20533, "Thumbnail WhitePoint");
            this.Add(20534, "Thumbnail PrimaryChromaticities");
            this.Add(20535, "Thumbnail YCbCrCoefficients");
            this.Add(20536, "Thumbnail YCbCrSubsampling");
            this.Add(20537, "Thumbnail YCbCrPositioning");
            this.Add(20538, "Thumbnail RefBlackWhite");
            this.Add(20539, "Thumbnail CopyRight");
            this.Add(20624, "Luminance Table");
            this.Add(20625, "Chrominance Table");
            this.Add(20736, "Frame Delay");
            this.Add(20737, "Loop Count");
            this.Add(20752, "Pixel Unit");
            this.Add(20753, "Pixel PerUnit X");
            this.Add(20754, "Pixel PerUnit Y");
            this.Add(20755, "Palette Histogram");
            this.Add(33434, "Exposure Time");
            this.Add(33437, "F-Number");
            this.Add(34850, "Exposure Prog");
            this.Add(34852, "Spectral Sense");
            this.Add(34855, "ISO Speed");
            this.Add(34856, "OECF");
            this.Add(36864, "Ver");
            this.Add(36867, "DTOrig");
            this.Add(36868, "DTDigitized");
            this.Add(37121, "CompConfig");
            this.Add(37122, "CompBPP");
            this.Add(37377, "Shutter Speed");
            this.Add(37378, "Aperture");
            this.Add(37379, "Brightness");
            this.Add(37380, "Exposure Bias");
            this.Add(37381, "MaxAperture");
            this.Add(37382, "SubjectDist");
            this.Add(37383, "Metering Mode");
            this.Add(37384, "LightSource");
            this.Add(37385, "Flash");
            this.Add(37386, "FocalLength");
            this.Add(37500, "Maker Note");
            this.Add(37510, "User Comment");
            this.Add(37520, "DTSubsec");
            this.Add(37521, "DTOrigSS");
            this.Add(37522, "DTDigSS");
            this.Add(40960, "FPXVer");
            this.Add(40961, "ColorSpace");
            this.Add(40962, "PixXDim");
            this.Add(40963, "PixYDim");
            this.Add(40964, "RelatedWav");
            this.Add(40965, "Interop");
            this.Add(41483, "FlashEnergy");
            this.Add(41484, "SpatialFR");
            this.Add(41486, "FocalXRes");
            this.Add(41487, "FocalYRes");
            this.Add(41488, "FocalResUnit");
            this.Add(41492, "Subject Loc");
            this.Add(41493, "Exposure Index");
            this.Add(41495, "Sensing Method");
            this.Add(41728, "FileSource");
            this.Add(41729, "SceneType");
            this.Add(41730, "CfaPattern");

            // GPS IFD tags use the small IDs 0 to 26, which no other key in this table uses, so
            // they can share the table.
            this.Add(0, "Gps Ver");
            this.Add(1, "Gps LatitudeRef");
            this.Add(2, "Gps Latitude");
            this.Add(3, "Gps LongitudeRef");
            this.Add(4, "Gps Longitude");
            this.Add(5, "Gps AltitudeRef");
            this.Add(6, "Gps Altitude");
            this.Add(7, "Gps GpsTime");
            this.Add(8, "Gps GpsSatellites");
            this.Add(9, "Gps GpsStatus");
            this.Add(10, "Gps GpsMeasureMode");
            this.Add(11, "Gps GpsDop");
            this.Add(12, "Gps SpeedRef");
            this.Add(13, "Gps Speed");
            this.Add(14, "Gps TrackRef");
            this.Add(15, "Gps Track");
            this.Add(16, "Gps ImgDirRef");
            this.Add(17, "Gps ImgDir");
            this.Add(18, "Gps MapDatum");
            this.Add(19, "Gps DestLatRef");
            this.Add(20, "Gps DestLat");
            this.Add(21, "Gps DestLongRef");
            this.Add(22, "Gps DestLong");
            this.Add(23, "Gps DestBearRef");
            this.Add(24, "Gps DestBear");
            this.Add(25, "Gps DestDistRef");
            this.Add(26, "Gps DestDist");
        }
    }
    #endregion

    /// <summary>
    /// Integer fraction reduced once at construction; the fields never change afterwards.
    /// </summary>
    class Rational
    {
        private readonly int _n;
        private readonly int _d;

        /// <summary>
        /// Example: 6 and 8 reduce to 3/4. With a negative denominator the sign moves to the
        /// numerator: 4 and -6 give a divisor of -2, so the result is -2/3.
        /// </summary>
        public Rational(int n, int d)
        {
            _n = n;
            _d = d;
            Simplify(ref _n, ref _d);
        }

        /// <summary>
        /// Convert.ToInt32 throws OverflowException for values above int.MaxValue, so such inputs
        /// never reach Simplify.
        /// </summary>
        public Rational(uint n, uint d)
        {
            _n = Convert.ToInt32(n);
            _d = Convert.ToInt32(d);
            Simplify(ref _n, ref _d);
        }

        public Rational()
        {
            _n = _d = 0;
        }

        /// <summary>
        /// An overload, not an override: the parameterless ToString keeps its default behavior. A
        /// null separator falls back to "/", e.g. 3/4 gives "3/4", and with " : " gives "3 : 4".
        /// </summary>
        public string ToString(String sp)
        {
            if (sp==null) sp = "/";
            return _n.ToString(CultureInfo.InvariantCulture) + sp + _d.ToString(CultureInfo.InvariantCulture);
        }

        public double ToDouble()
        {
            // Rounded to two decimals, e.g. 1/3 gives 0.33.
            if (_d != 0)
                return Math.Round(Convert.ToDouble(_n) / Convert.ToDouble(_d), 2);
            return 0.0;
        }

        /// <summary>
        /// Skipped when either part is zero: Euclid would return the other value, so 0/5 stays 0/5
        /// and no division by zero can occur.
        /// </summary>
        private static void Simplify(ref int a, ref int b)
        {
            if ((a == 0) || (b == 0))
                return;

            // Euclid's result carries the sign of the last nonzero remainder, which can be
            // negative; dividing both parts by it keeps the ratio unchanged.
            int n = Euclid(a, b);
            a = a / n;
            b = b / n;
        }

        private static int Euclid(int a, int b)
        {
            // Recursive Euclidean algorithm on a % b, e.g. (6,8) to (8,6) to (6,2) to (2,0)
            // returns 2; depth grows only logarithmically with the inputs.
            if (b != 0)
                return (Euclid(b, a % b));
            return a;
        }
    }
}
