using System;
using System.Globalization;

namespace Coordinates {
	/// <summary>
	/// Fasst mehrere Koordinaten einer Breitengrad-Laengengrad-Angabe in
	/// einem Objekt zusammen.
	/// </summary>
	public class Coordinate {

		/// <summary>
		/// Kreiszahl PI.
		/// </summary>
		private const double PI = 3.14159265;

		/// <summary>
		/// Grad ins Bogenmass.
		/// </summary>
		private const double Deg2Rad = (PI/180.0);

		/// <summary>
		/// Der Breitengrad der Position.
		/// </summary>
		private double _latitude;

		/// <summary>
		/// Der Laengengrad der Position.
		/// </summary>
		private double _longitude;

		/// <summary>
		/// Eine lokale Hilfsvariable um fuerh 1/3600 einer Bogensekunde zu erkennen.
		/// </summary>
		private bool _bNormal;

		/// <summary>
		/// Die X-Koordinate der Position.
		/// </summary>
		private int _X;

		/// <summary>
		/// Die Y-Koordinate der Position
		/// </summary>
		private int _Y;



		/// <summary>
		/// Das aktuell zu verwendende Ellipsoid.
		/// </summary>
		private Ellipsoid [] _Ellipsoid = new Ellipsoid[] {
			new Ellipsoid (-1, "Placeholder",       0.0,      0.0),
			new Ellipsoid( 1, "Airy",               6377563, 0.00667054),
			new Ellipsoid( 2, "Australian National",6378160, 0.006694542),
			new Ellipsoid( 3, "Bessel 1841",        6377397, 0.006674372),
			new Ellipsoid( 4, "Bessel 1841 (Nambia) ", 6377484, 0.006674372),
			new Ellipsoid( 5, "Clarke 1866",        6378206, 0.006768658),
			new Ellipsoid( 6, "Clarke 1880",        6378249, 0.006803511),
			new Ellipsoid( 7, "Everest",            6377276, 0.006637847),
			new Ellipsoid( 8, "Fischer 1960 (Mercury) ", 6378166, 0.006693422),
			new Ellipsoid( 9, "Fischer 1968",       6378150, 0.006693422),
			new Ellipsoid(10, "GRS 1967",           6378160, 0.006694605),
			new Ellipsoid(11, "GRS 1980",           6378137, 0.00669438),
			new Ellipsoid(12, "Helmert 1906",       6378200, 0.006693422),
			new Ellipsoid(13, "Hough",              6378270, 0.00672267),
			new Ellipsoid(14, "International",      6378388, 0.00672267),
			new Ellipsoid(15, "Krassovsky",         6378245, 0.006693422),
			new Ellipsoid(16, "Modified Airy",      6377340, 0.00667054),
			new Ellipsoid(17, "Modified Everest",   6377304, 0.006637847),
			new Ellipsoid(18, "Modified Fischer 1960",  6378155, 0.006693422),
			new Ellipsoid(19, "South American 1969",6378160, 0.006694542),
			new Ellipsoid(20, "WGS 60",             6378165, 0.006693422),
			new Ellipsoid(21, "WGS 66",             6378145, 0.006694542),
			new Ellipsoid(22, "WGS-72",             6378135, 0.006694318),
			new Ellipsoid(23, "WGS-84",             6378137, 0.00669438)
		};


		/// <summary>
		/// Gibt das zu verwendende Ellipsoid zurueck.
		/// </summary>
		private static int _RefEllipsoid = 3;

		/// <summary>
		/// Der Zoomlevel auf der Karte.
		/// </summary>
		private static double _Zoom = 1.0;

		/// <summary>
		/// Ein Offset auf die X-Koordinate der Position.
		/// </summary>
		private static int _OffsetX = 0;

		/// <summary>
		/// Ein Offset auf die Y-Koordinate der Position.
		/// </summary>
		private static int _OffsetY = 0;



		/// <summary>
		/// Erstellt eine neue Instanz dieser Klasse. Koordinaten werden dabei auf
		/// die Werte Null gesetzt.
		/// </summary>
		public Coordinate() {
			// Loeschen der beiden Koordinatenwerte.
			Latitude = 0.0;
			Longitude = 0.0;
		}

		/// <summary>
		/// Initialisiert diese Instanz mit den zwei uebergebenen Dezimalgraden.
		/// </summary>
		/// <param name="lat">Der Breitengrand.</param>
		/// <param name="lon">Der Laengengrand.</param>
		public Coordinate(double lat, double lon) {
			Latitude = lat;
			Longitude = lon;
		}

		/// <summary>
		/// Initialisiert diese Instanz mit den zwei uebergebenen Dezimalgraden.
		/// </summary>
		/// <param name="lat">Der Breitengrand.</param>
		/// <param name="lon">Der Laengengrand.</param>
		public Coordinate(decimal lat, decimal lon) {
			Latitude = decimal.ToDouble(lat);
			Longitude = decimal.ToDouble(lon);
		}

        /// <summary>
        /// Der Breitengrad der Position als korrekte Zeichenkette, die immer einen
        /// Punkt als Dezimaltrennzeichen verwendet.
        /// </summary>
        public string LatitudeAsString {
            get {
                // !! Sollte nicht immer funktionieren, da die Technik der
                // Dezimaldarstellung nicht mit der aktuellen Kultur, sondern immer
                // mit der Landkultur der Systems arbeitet.
                return this.Latitude.ToString().Replace(',','.');
            }
        }

        /// <summary>
        /// Der Laengengrad der Position als korrekte Zeichenkette, die immer einen
        /// Punkt als Dezimaltrennzeichen verwendet.
        /// </summary>
        public string LongitudeAsString {
            get {
                // !! Sollte nicht immer funktionieren, da die Technik der
                // Dezimaldarstellung nicht mit der aktuellen Kultur, sondern immer
                // mit der Landkultur der Systems arbeitet.
                return this.Longitude.ToString().Replace(',','.');
            }
        }

        /// <summary>
        /// Gibt den aktuellen Breitengrad so zurueck, wie er im Logfile ausgegeben
        /// werden soll. Sollte im Fall eines Fehlers "??" zurueckgeben werden.
        /// </summary>
        public string LatitudeForLog {
            get {
                try {
                    double latAbs = Math.Abs(_latitude);		// Betrag des Breitengrads
                    // Splits arcseconds into whole degrees and decimal minutes, e.g. 47.5 degrees
                    // gives 47 and 30.0 minutes.
                    double latDeg = Math.Truncate(latAbs/3600.0);	// Abgerundeter Breitengrad
                    double latMin = (latAbs - latDeg*3600.0)/60.0;

                    // Degrees and minutes are padded to two digits each so they join as DDMM.mmmm,
                    // always with a point as decimal separator, whatever the culture.
                    return latDeg.ToString("00", CultureInfo.InvariantCulture) +
                        latMin.ToString("00.0#########", CultureInfo.InvariantCulture);
                }
                catch (Exception) {
                    return "??";
                }
            }// get
        }

        /// <summary>
        /// Gibt den aktuellen Laengengrad so zurueck, wie er im Logfile ausgegeben
        /// werden soll. Sollte im Fall eines Fehlers "??" zurueckgeben werden.
        /// </summary>
        public string LongitudeForLog {
            get {
                try {
                    double lonAbs = Math.Abs(_longitude);		// Betrag des Laengengrads
                    double lonDeg = Math.Truncate(lonAbs/3600.0);	// Abgerundeter ganzzahliger Laengengrad
                    double lonMin = (lonAbs - lonDeg*3600.0)/60.0;  // restliche Bogenminuten

                    // Degrees padded to three and minutes to two digits give DDDMM.mmmm, always with
                    // a point as decimal separator, whatever the culture.
                    return lonDeg.ToString("000", CultureInfo.InvariantCulture) +
                        lonMin.ToString("00.0#########", CultureInfo.InvariantCulture);
                }
                catch (Exception) {
                    return "??";
                }
            }// get
        }



		/// <summary>
		/// Der Breitengrad der Position als Dezimalgrad.
		/// </summary>
		public double Latitude {
			set {
				// Positions are stored internally in arcseconds, so 47.5 degrees is held as
				// 171000; the getters divide by 3600 again.
				_latitude = value * 3600;
				_bNormal = false;
			}
			get {
				return _latitude / 3600;
			}
		}

		/// <summary>
		/// Der Laengengrad der Position als Dezimalgrad.
		/// </summary>
		public double Longitude {
			set {
				_longitude = value * 3600;
				_bNormal = false;
			}
			get {
				return _longitude / 3600;
			}
		}

		/// <summary>
		/// Eine Hilfsvariable,die gesetzt werden muss wenn der Zoom geaendert wird.
		/// </summary>
		public bool ZoomChanged {
			set {
				// Setting true clears the cached projection so the next X or Y read recomputes it
				// with the current zoom and offsets.
				_bNormal = (value == false);
			}
		}

		/// <summary>
		/// Das zu verwendende Ellipsoid.
		/// </summary>
		public static int Elipsoid {
			set {
				_RefEllipsoid = value;
			}
			get {
				return _RefEllipsoid;
			}
		}

		/// <summary>
		/// Der Zoomlevel wird gesetzt.
		/// </summary>
		public static double Zoom {
			set {
				_Zoom = value;
			}
			get {
				return _Zoom;
			}
		}
                
		/// <summary>
		/// Die aktuelle X-Koordinate.
		/// </summary>
		public int X {
			get {
				normalize();
				// normalize() runs first so a stale projection is never returned; the static
				// offset is added on every read.
				return _X + _OffsetX;
			}
		}

		/// <summary>
		/// Die aktuelle Y-Koordinate.
		/// </summary>
		public int Y {
			get {
				normalize();
				return _Y + _OffsetY;
			}
		}

		/// <summary>
		/// Die Position wird anhand der uebergebenen Dezimalgrade gesetzt.
		/// </summary>
		/// <param name="latDeg">Der Breitengrad.</param>
		/// <param name="lonDeg">Der Laengengrad.</param>
		public void  SetD(double latDeg, double lonDeg)  {
			_latitude = latDeg*3600;
			_longitude = lonDeg*3600;
			_bNormal = false;
		}

		/// <summary>
		/// Die Position wird anhand der uebergebenen Grad und Minuten und der jeweils
		/// angegebenen Halbkugel gesetzt.
		/// </summary>
		/// <param name="latDeg">Der Breitengrad in Grad.</param>
		/// <param name="latMin">Der Breitengrad in Minuten.</param>
		/// <param name="north">Nord (wahr) oder Sued (falsch).</param>
		/// <param name="lonDeg">Der Laengengrad in Grad.</param>
		/// <param name="lonMin">Der Laengengrad in Minuten.</param>
		/// <param name="east">Ost (wahr) oder West (falsch).</param>
		public void  SetDM(double latDeg, double latMin, bool north,
						  double lonDeg, double lonMin, bool east) {
			_latitude = (latDeg*3600 + latMin*60) * (north?1:-1);
			_longitude = (lonDeg*3600 + lonMin*60) * (east?1:-1);
			_bNormal = false;
		}

		/// <summary>
		/// Die Position wird anhand der uebergebenen Grad, Minuten und Sekunden und der
		/// jeweils angegebenen Halbkugel gesetzt.
		/// </summary>
		/// <param name="latDeg">Der Breitengrad in Grad.</param>
		/// <param name="latMin">Der Breitengrad in Minuten.</param>
		/// <param name="latSec">Der Breitengrad in Sekunden.</param>
		/// <param name="north">Nord (wahr) oder Sued (falsch).</param>
		/// <param name="lonDeg">Der Laengengrad in Grad.</param>
		/// <param name="lonMin">Der Laengengrad in Minuten.</param>
		/// <param name="lonSec">Der Laengengrad in Sekunden.</param>
		/// <param name="east">Ost (wahr) oder West (falsch).</param>
		public void  SetDMS(double latDeg, double latMin, double latSec, bool north,
						  double lonDeg, double lonMin, double lonSec, bool east) {
			_latitude = (latDeg*3600 + latMin*60 + latSec) * (north?1:-1);
			_longitude = (lonDeg*3600 + lonMin*60 + lonSec) * (east?1:-1);
			_bNormal = false;
		}

		private static double ConvertTodouble(string numericStr, IFormatProvider provider) {
			double value = 0.0;
			try {
				// Unparsable text becomes 0 silently.
				value = Convert.ToDouble(numericStr, provider);
			}
			catch (Exception) {

			}

			return value;
		}

        /// <summary>
        /// Die Position wird anhand der uebergebenen Grad und Minuten als
        /// Zeichenfolgen und der jeweils angegebenen Halbkugel gesetzt.
        /// </summary>
        /// <param name="latDeg">Der Breitengrad in Grad.</param>
        /// <param name="latMin">Der Breitengrad in Minuten.</param>
        /// <param name="north">Nord ("N") oder Sued.</param>
        /// <param name="lonDeg">Der Laengengrad in Grad.</param>
        /// <param name="lonMin">Der Laengengrad in Minuten.</param>
        /// <param name="east">Ost ("E") oder West.</param>
        public void  SetDM_FromString(string latDeg, string latMin, string north,
		                              string lonDeg, string lonMin, string east) {
			NumberFormatInfo provider = new NumberFormatInfo();
			provider.NumberDecimalSeparator = ".";
			double latDeg_d = ConvertTodouble(latDeg, provider);
			double latMin_d = ConvertTodouble(latMin, provider);
			// Hemisphere matching is exact and case-sensitive: only "N" and "E" count as positive,
			// anything else, including "n", gives south or west.
			bool n_d = north.Equals("N");

			double lonDeg_d = ConvertTodouble(lonDeg, provider);
			double lonMin_d = ConvertTodouble(lonMin, provider);
			bool e_d = east.Equals("E");
			SetDM(latDeg_d, latMin_d, n_d, lonDeg_d, lonMin_d, e_d);
		}

		/// <summary>
		/// The hash stays the base identity hash, although Equals compares rounded values: each
		/// point keeps its own entry in the track map, and so its own track.
		/// </summary>
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Prueft ob eine Koordinate einer anderen entspricht.
		/// </summary>
		/// <param name="obj">Eine Koordinate.</param>
		/// <returns>Falls die Koordinaten gleich sind, dann wird wahr
		/// zurückgegeben, ansonsten wird falsch zurückgegeben.</returns>
		public override bool Equals(Object obj) {

			if (obj == null)
				return false;

			if (GetType() != obj.GetType())
				return false;

			// .NET - Rundung falsch ? ?!
			// Deshalb matematische Rundung.
			Coordinate cmp = (Coordinate) obj;

			// Compared in arcseconds rounded to 4 places, so points closer than about 0.00005
			// arcseconds on both axes are treated as equal.
			decimal my_lat = decimal.Round(Convert.ToDecimal(this._latitude), 4);
			decimal his_lat = decimal.Round(Convert.ToDecimal(cmp._latitude), 4);
			
			if (my_lat.CompareTo(his_lat) != 0)
				return false;

			decimal my_lng = decimal.Round(Convert.ToDecimal(this._longitude), 4);
			decimal his_lng = decimal.Round(Convert.ToDecimal(cmp._longitude), 4);

			return my_lng.CompareTo(his_lng) == 0;
		}

		/// <summary>
		/// Ermittelt die momentane Position als Dezimalgrad.
		/// </summary>
		/// <param name="latDeg">Der zurueck zu gebende Breitengrad.</param>
		/// <param name="lonDeg">Der zurueck zu gebende Laengengrad.</param>
		public void  GetD(out double latDeg, out double lonDeg) {
			latDeg = _latitude / 3600;
			lonDeg = _longitude / 3600;
		}

		/// <summary>
		/// Ermittelt die momentane Position anhand der uebergebenen Grad
		/// und Minuten und of der Halbkugel.
		/// </summary>
		/// <param name="latDeg">Der Breitengrad in Grad.</param>
		/// <param name="latMin">Der Breitengrad in Minuten.</param>
		/// <param name="north">Nord (wahr) oder Sued (falsch).</param>
		/// <param name="lonDeg">Der Laengengrad in Grad.</param>
		/// <param name="lonMin">Der Laengengrad in Minuten.</param>
		/// <param name="east">Ost (wahr) oder West (falsch).</param>
		public void GetDM(out double latDeg, out double latMin, out bool north,
						  out double lonDeg, out double lonMin, out bool east) { 
			// Hemisphere comes from the sign of the stored value; zero counts as north or east.
			north = (_latitude >= 0 );
			double val = Math.Abs(_latitude);
			latDeg = Math.Truncate(val / 3600);
			latMin = (val - latDeg*3600) / 60;

			east = (_longitude >= 0);
			val = Math.Abs(_longitude);
			lonDeg = Math.Truncate(val / 3600);
			lonMin = (val - lonDeg*3600) / 60;
		}

		/// <summary>
		/// Ermittelt die momentane Position anhand der uebergebenen Grad
		/// Minuten und Sekunden und of der Halbkugel.
		/// </summary>
		/// <param name="latDeg">Der Breitengrad in Grad.</param>
		/// <param name="latMin">Der Breitengrad in Minuten.</param>
		/// <param name="latSec">Der Breitengrad in Sekunden.</param>
		/// <param name="north">Nord (wahr) oder Sued (falsch).</param>
		/// <param name="lonDeg">Der Laengengrad in Grad.</param>
		/// <param name="lonMin">Der Laengengrad in Minuten.</param>
		/// <param name="lonSec">Der Laengengrad in Sekunden.</param>
		/// <param name="east">Ost (wahr) oder West (falsch).</param>
		public void GetDMS(out double latDeg, out double latMin, out double latSec, out bool north,
		                   out double lonDeg, out double lonMin, out double lonSec, out bool east) {

			north = (_latitude >= 0 );
			double val = Math.Abs(_latitude);
			latDeg = Math.Truncate(val / 3600);
			val -= latDeg*3600;
			latMin = Math.Truncate(val / 60);
			// Seconds keep the fractional remainder, e.g. 171030.5 arcseconds gives 47 degrees 30
			// minutes 30.5 seconds.
			latSec = val - latMin*60;

			east = (_longitude >= 0);
			val = Math.Abs(_longitude);
			lonDeg = Math.Truncate(val / 3600);
			val -= lonDeg*3600;
			lonMin = Math.Truncate(val / 60);
			lonSec = val - lonMin*60;
		}

		public double Distance  (Coordinate other) {
			// Both longitudes are negated; the difference is unchanged, so the haversine result is
			// not affected.
			double lambda1 = (Math.PI/180.0) * -Longitude;	// !! Achtung die longitude wird mit
			double phi1 = (Math.PI/180.0) * Latitude;		// -von der this-Instanz genommen.

			double lambda2 = (Math.PI/180.0) * -other.Longitude;	// !! Achtung siehe oben.
			double phi2 = (Math.PI/180.0) * other.Latitude;

			double vd = 2 * Math.Asin (Math.Sqrt (Math.Pow((Math.Sin((phi1-phi2) / 2.0)), 2.0) +
				Math.Cos(phi1) * Math.Cos(phi2) * Math.Pow((Math.Sin((lambda1-lambda2) / 2.0)), 2.0)));

			// Central angle in radians is turned into degrees and then multiplied by 111120 m per
			// degree (60 nautical miles of 1852 m), giving metres.
			return 111120.0 * vd / (Math.PI/180);

		}

		public override string ToString() {
			return "Breitengrad:" + this.LatitudeAsString + " - Längengrad: " + this.LongitudeAsString;
		}


		/// <summary>
		/// Stellt den uebergebenen Punkt in die Mitte der Karte, die die
		/// uebergebenen Ausdehnungen hat.
		/// </summary>
		/// <param name="center">Der Ort der in die Mitte kommen soll.</param>
		/// <param name="dimensionX">Die Breite der Karte.</param>
		/// <param name="dimensionY">Die Hoehe der Karte.</param>
		public static void SetCenter (Coordinate center, int dimensionX, int dimensionY) {

			// Alte Verschiebung wieder entfernen !
			//
			_OffsetX = 0;
			_OffsetY = 0;

			// Ab hier werden die neuen Koordinaten bestimmt.
			//
			_OffsetX = dimensionX / 2 - center.X;
			_OffsetY = dimensionY / 2 - center.Y;
		}


		/// <summary>
		/// Errechnet aus dem Zoomfaktor und den Koordinaten die aktuelle X und Y
		/// Koordinaten.
		/// </summary>
		private void normalize() {
			// The projection is cached; SetD, SetDM, SetDMS, the Latitude and Longitude setters
			// and ZoomChanged trigger a recompute.
			if (!_bNormal) {
				// _RefEllipsoid indexes the table directly; index 0 is a zero-radius placeholder
				// and values outside 0..23 throw.
				double a = _Ellipsoid[_RefEllipsoid].EquatorialRadius;
				double b = _Ellipsoid[_RefEllipsoid].Ecc;

				double k0 = 0.9996;
				// Wraps longitude into -180..180 before choosing the UTM zone.
				double lon = Longitude + 180 - (int)((Longitude + 180)/360) * 360 - 180; // -180.00 .. 179.9
				double latRad = Latitude*Deg2Rad;
				double lonRad = lon*Deg2Rad;

				// Standard 6-degree UTM zones, e.g. longitude 8.5 gives zone 32.
				int ZoneNumber  = (int)((lon + 180)/6) + 1;

				// Zone 32 is widened over southern Norway between 56 and 64 degrees north.
				if (Latitude >= 56.0 && Latitude < 64.0 && lon >= 3.0 && lon < 12.0)
					ZoneNumber = 32;

				// Special zones for Svalbard
				if (Latitude >= 72.0 && Latitude < 84.0) 
				{
					if      (lon >= 0.0  && lon <  9.0) ZoneNumber = 31;
					else if (lon >= 9.0  && lon < 21.0) ZoneNumber = 33;
					else if (lon >= 21.0 && lon < 33.0) ZoneNumber = 35;
					else if (lon >= 33.0 && lon < 42.0) ZoneNumber = 37;
				}
				double lonOrigin = (ZoneNumber - 1) * 6 - 180 + 3;  //+3 puts origin in middle of zone
				double lonOriginRad = lonOrigin * Deg2Rad;

				// Ecc holds the squared eccentricity, so this gives the second eccentricity
				// squared.
				double eccPrimeSquared = (b)/(1 - b);

				double n = a/Math.Sqrt(1-b * Math.Sin(latRad) * Math.Sin(latRad));
				double t = Math.Tan(latRad) * Math.Tan(latRad);
				double c = eccPrimeSquared * Math.Cos(latRad) * Math.Cos(latRad);
				double aa = Math.Cos(latRad) * (lonRad-lonOriginRad);

				double m = a * ((1 - b/4 - 3 * b * b/64 - 5 * b * b * b/256) * latRad
						- (3 * b/8 + 3 * b * b/32 + 45 * b * b * b/1024) * Math.Sin(2 * latRad)
						+ (15 * b * b/256 + 45 * b * b * b/1024) * Math.Sin(4 * latRad)
						- (35 * b * b *b/3072) * Math.Sin(6 * latRad));

				double UTMEasting = (k0 * n *
						(aa + (1- t + c) * aa * aa * aa/6 +
						(5 - 18 * t + t * t + 72 * c - 58 * eccPrimeSquared) * aa * aa * aa * aa * aa/120)
						+ 500000.0);

				double UTMNorthing = (k0 * (m + n * Math.Tan(latRad) *
						(aa * aa/2 + (5 - t + 9 * c + 4 * c *c) * aa * aa * aa * aa/24 +
						(61 - 58 * t + t * t + 600 * c - 330 * eccPrimeSquared) * aa * aa * aa * aa * aa * aa/720)));

				// Southern latitudes get the 10,000,000 m false northing so northing stays
				// positive.
				if (Latitude < 0)
					UTMNorthing += 10000000.0;

				_bNormal = true;

				// Projected metres are scaled by the shared static zoom and truncated to whole
				// pixels.
				_X = (int) (UTMEasting * _Zoom);
				_Y = (int) (UTMNorthing * _Zoom);
			}
		}

		/// <summary>
		/// Hilfsklasse fuer die Ellipsoiden, die fuer die Umrechnung benoetigt
		/// werden.
		/// </summary>
		private class Ellipsoid {
			private readonly int _id;
			private readonly string _name;
			private readonly double _radius;
			private readonly double _ecc;

			public Ellipsoid(int id, string name, double radius, double ecc) {
				_id = id;
				_name = name;
				_radius = radius;
				_ecc = ecc;
			}

			public int Id {
				get {
					return _id;
				}
			}

			public string Name {
				get {
					return _name;
				}
			}

			public double EquatorialRadius {
				get {
					return _radius;
				}
			}

			public double Ecc {
				get {
					return _ecc;
				}
			}
		}
	}
}
