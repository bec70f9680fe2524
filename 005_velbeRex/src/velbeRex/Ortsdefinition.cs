using Coordinates;

namespace velbeRex {
	/// <summary>
	/// Diese Klasse repraesentiert einen Ort auf der Karte. Es wird zum einen der Name
	/// des Orts gespeichert, als auch das Zentrum und der Umkreis um den Ort.
	/// </summary>
	public class Ortsdefinition {
		private string _name;
		private double _umkreis;
		private Coordinate _center;

		/// <summary>
		/// Initialisieren dieser Instanz. Bestehende Werte werden ueberschrieben.
		/// </summary>
		/// <param name="name">Der Name diesen Ort.</param>
		/// <param name="umkreis">
		/// Welcher Umkreis um den Ort wird gewuenscht.
		/// </param>
		/// <param name="center">Das Zentrum dieses Ortes.</param>
		private void Init(string name, double umkreis, Coordinate center) {
			_name = name;
			_umkreis = umkreis;
			_center = center;
		}

		/// <summary>
		/// Erzeugt eine neue Instanz dieser Klasse, mit den beiden uebergebenen
		/// Parametern.
		/// </summary>
		/// <param name="name">Der Name des Ortes.</param>
		/// <param name="umkreis">
		/// Der Umkreis in welchem gesucht wird.
		/// </param>
		/// <param name="center">Das Zentrum des Ortes.</param>
		public Ortsdefinition(string name, double umkreis, Coordinate center) {
			// Both constructors funnel through Init so every field is assigned on each path.
			Init(name, umkreis, center);
		}

		/// <summary>
		/// Erzeugt eine neue Instanz dieser Klasse, mit den drei zusaetzlichen
		/// uebergebenen Parametern.
		/// </summary>
		/// <param name="name">Der Name des Ortes.</param>
		/// <param name="laengengrad">
		/// Die Laengengrand des Ortes als Zeichenfolge.
		/// </param>
		/// <param name="breitengrad">
		/// Die Breitengrad des Ortes als Zeichenfolge.
		/// </param>
		/// <param name="umkreis">
		/// Der Umkreis in welchem gesucht wird, als Zeichenfolge.
		/// </param>
		public Ortsdefinition(string name, 
							  string laengengrad, 
							  string breitengrad, 
							  string umkreis) {

			// The radius and both degree values go through Util.String2Double, so their accepted
			// number format is decided there.
			Coordinate ctr;
			// Coordinate takes latitude first, so breitengrad is passed before laengengrad even
			// though the parameters arrive the other way round.
			ctr = new Coordinate(Util.String2Double(breitengrad),
								 Util.String2Double(laengengrad));

			Init(name, Util.String2Double(umkreis), ctr);
		}

		/// <summary>
		/// Der Name des Ortes
		/// </summary>
		public string Name {
			set {
				_name = value;
			}
			get {
				return _name;
			}
		}

		/// <summary>
		/// Der Umkreis um den Ort
		/// </summary>
		public double Umkreis {
			set {
				_umkreis = value;
			}
			get {
				return _umkreis;
			}
		}

		/// <summary>
		/// Das Zentrum des Ortes.
		/// </summary>
		public Coordinate Zentrum {
			set {
				_center = value;
			}
			get {
				return _center;
			}
		}
	} // Ortsdefinition
}
