/*
 * Declares the supporting types of the MainWindow form: a public enumeration of file kinds,
 * private delegate types taking grid rows, image data and flags, enumerations for tab pages and
 * mode, and two nested row classes. Each row class holds readonly strings fixed by its constructor
 * and hands them out as a fresh array in a set column order.
 */
using System.Web;
using System.Windows.Forms;
using System.Xml.XPath;
using System.IO;
using System.Xml.Serialization;
using StringReader = System.IO.StringReader;
using System.Data.OleDb;

namespace velbeRex
{
	public partial class MainWindow : System.Windows.Forms.Form
	{

		#region Public members

		#region Public enumerations

		/// <summary>
		/// Values are implicit and follow declaration order, so Bild is 0 and Ungueltig is 6;
		/// inserting or reordering members changes every later integer value.
		/// </summary>
		public enum FileType : int
		{
			Bild,
			//: NMEA-Daten
			NmeaGPS,
			//: XML-based GPS Exchange Format
			GPXDaten,
			//: Ortsdefinition
			Ortsdefinition,
			//: Bildverzeichnis
			Bildverzeichnis,
			//: Busy
			Busy,
			//: Ungültig
			Ungueltig
		}
		#endregion			

		#endregion

		#region Delegaten

		private delegate void CancelProgress();
		private delegate void StoreImage_Delegate(string ImageFile, int Position, string date);
		/// <summary>
		/// This and GridKoordinatenShowRowDelegate share a signature but are distinct delegate
		/// types, so an instance of one cannot be assigned to the other.
		/// </summary>
		private delegate void GridBilderShowRowDelegate(DataGridViewRow row, bool bShow);
		private delegate void GridKoordinatenShowRowDelegate(DataGridViewRow row, bool bShow);
		private delegate void GridKoordinatenOrtLoeschen_Delegate(DataGridViewRow row);
		private delegate void GridKoordinatenShowAllRowsDelegate(bool bShow);
		private delegate void InsertRowIntoCoordGridDelegate(RowCoords row);
		private delegate void AddThumbThreadSafe_Delegate(string pfad, string caption);
		private delegate void EnableBlaetterButtonsDelegate(bool bEnable);
		private delegate void EnableGeonamesGetMenu_Delegate(bool bEnabled);
		private delegate void UpdateGeonamesFortschrittsmelder_Delegate(int fortschritt);
		private delegate void InsertKoordinatenGridTSDelegate(DataGridViewRow row, string IndividualOrt, string GeoOrt, bool bVorhanden);
		private delegate void InsertBilderGridTSDelegate(DataGridViewRow row, bool bVorhanden);

		#endregion

		#region private members

		/// <summary>
		/// Numbered from 0 upward, so Bild is 0 and Metadaten is 5.
		/// </summary>
		private enum Tabpages:int
		{
			Bild = 0,
			Karte,
			GPSPositionen,
			Pfade,
			Orte,
			Metadaten
		}
		private enum Modus : int
		{
			WindowModus = 0,
			ApplicationModus = 1
		}
		#region nested class RowImage
		//: Stellt Bildinformationen für die Ausgabe DataGridView dar
		private class RowImage
		{
			private readonly string _position;
			private readonly string _fileName;
			private readonly string _date;
			private readonly string _coord;
			private readonly string _path;
			/// <summary>
			/// Builds a new array on every get, in the order position, file name, date, coordinate,
			/// path, so changing the returned array leaves the instance untouched.
			/// </summary>
			public string[] Row
			{
				get
				{
					string[] erg = { _position, _fileName, _date, _coord, _path };
					return erg;
				}
			}
			/// <summary>
			/// Stores the arguments unchecked; null is kept as null. Being readonly, the fields
			/// cannot change after this.
			/// </summary>
			public RowImage(string position, string filename, string date, string coord, string path)
			{
				_position = position;
				_fileName = filename;
				_date = date;
				_coord = coord;
				_path = path;
			}
		}
		#endregion nested class RowImage

		#region nested class RowCoords
		//: Stellt Koordinateninformationen für die Ausgabe DataGridView dar
		private class RowCoords
		{
			#region private members

			private readonly string _count;
			private readonly string _date;
			private readonly string _lat;
			private readonly string _lon;
			private readonly string _geoName;
			private readonly string _individualNames;
			private readonly string _bild;

			#endregion

			/// <summary>
			/// Declared as object[] but returns a string[]; through array covariance, storing a
			/// non-string element into the result throws ArrayTypeMismatchException.
			/// </summary>
			public object[] Row
			{
				get
				{
					// Column order is count, date, latitude, longitude, geo name, individual
					// names, image.
					string[] erg = { _count, _date, _lat, _lon, _geoName, _individualNames, _bild };
					return erg;
				}
			}

			#region Constructor

			public RowCoords(string count, string date, string lat, string lon, string geoname, string individualNames, string bild)
			{

				_count = count;
				_date = date;
				_lat = lat;
				_lon = lon;
				_geoName = geoname;
				_individualNames = individualNames;
				_bild = bild;
			}

			#endregion
		}
		#endregion nested class RowCoords

		#endregion
	}
}
