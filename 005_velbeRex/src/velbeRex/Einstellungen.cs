/*
 * Holds the program settings in one lazily created shared instance whose constructor reads the
 * application configuration once. Each setting is read in its own try block, so a missing or
 * unreadable key leaves only that field at its initial value. A value that is read but lies out of
 * range gets a separate fallback. The resource manager gets its language here too, and the
 * increment fields start at zero and change only through their setters.
 */
using System;
using System.Configuration;
using System.Globalization;
using com.mivenia.resource;

namespace velbeRex {
  public class Einstellungen {

	  private com.mivenia.resource.IResourceManager _ResourceManager;
    private static Einstellungen _Instance;
    private int _nTimeOutGeoNameService = 10;
    private int _nZoomLevel = 12;
    private int _nUnschaerfe = 30;
    private int _nKartentyp = 2;
    private int _nStepDistance = 50;
    private string _sGeoNamesService = "http://ws.geonames.org/findNearbyPlaceName";

    private int _nIncrementHours;
    private int _nIncrementMinutes;
    private int _nIncrementSeconds;

    /// <summary>
    /// The first access creates the instance, so the configuration is read at that moment and later
    /// edits to it are not seen by this instance.
    /// </summary>
    public static Einstellungen Instanz {
      get {
        if (_Instance == null) {
          _Instance = new Einstellungen();
        }
        return _Instance;
      }
    }
	  public com.mivenia.resource.IResourceManager ResourceManager {
		  get {
			  return _ResourceManager;
		  }
	  }

    public int TimeOutGeoNameService {
      get {
        return _nTimeOutGeoNameService;
      }
    }

    public int ZoomLevel {
      get {
        return _nZoomLevel;
      }
    }

    public int Unschaerfe {
      get {
        return _nUnschaerfe;
      }
    }

    public int Kartentyp {
      get {
        return _nKartentyp;
      }
    }

    public int Schrittweite {
      get {
        return _nStepDistance;
      }
    }

    /// <summary>
    /// Address of the findNearbyPlaceName service; the public service when the setting is absent.
    /// </summary>
    public string GeoNamesService {
      get {
        return _sGeoNamesService;
      }
    }

    public int IncrementHours {
      get {
        return _nIncrementHours;
      }
      set {
        _nIncrementHours = value;
      }
    }
    public int IncrementMinutes {
      get {
        return _nIncrementMinutes;
      }
      set {
        _nIncrementMinutes = value;
      }
    }
    public int IncrementSeconds {
      get {
        return _nIncrementSeconds;
      }
      set {
        _nIncrementSeconds = value;
      }
    }
    protected Einstellungen() {
      AppSettingsReader reader = new AppSettingsReader();
			_ResourceManager = new ResourceManager();
	    try {
		    string code = (string)reader.GetValue("Language", typeof(string));
		    // A code outside the five supported ones is replaced by the current culture name, for
		    // example "de-AT", before conversion.
		    if (!code.Equals("en") && !code.Equals("de") && !code.Equals("fr") && !code.Equals("it") && !code.Equals("es")) {
			    code = CultureInfo.CurrentCulture.Name;
		    }
		    _ResourceManager.Language = Converter.String2ISOCode(code);
	    }
	    catch (Exception) {
		    _ResourceManager.Language = com.mivenia.resource.ISOCode.DE;
	    }
	    try {
        _nTimeOutGeoNameService = (int)reader.GetValue("TimeOutGeoNameService", typeof(int));
        // A value outside 1..120 falls back to 20, not to the initial 10 that is kept when the key
        // is missing.
        if (_nTimeOutGeoNameService < 1 || _nTimeOutGeoNameService > 120) {
          _nTimeOutGeoNameService = 20;
        }
      }
      catch (Exception) {

      }
      try {
        _nZoomLevel = (int)reader.GetValue("Zoomlevel", typeof(int));
        // Out of range gives 15, while a missing key keeps 12.
        if (_nZoomLevel < 1 || _nZoomLevel > 20) {
          _nZoomLevel = 15;
        }
      }
      catch (Exception) {

      }
      try {
        _nUnschaerfe = (int)reader.GetValue("MatchPeriod", typeof(int));
        if (_nUnschaerfe < 1 || _nUnschaerfe > 240) {
          _nUnschaerfe = 30;
        }
      }
      catch (Exception) {
      }
      try {
        _nKartentyp = (int)reader.GetValue("Maptype", typeof(int));
        // Only map types 1, 2 and 3 are accepted; anything else becomes 2.
        if (_nKartentyp != 1 && _nKartentyp != 2 && _nKartentyp != 3) {
          _nKartentyp = 2;
        }
      }
      catch (Exception) {
      }
      try {
        _nStepDistance = (int)reader.GetValue("StepDistance", typeof(int));
        if (_nStepDistance < 1 || _nStepDistance > 5000) {
          _nStepDistance = 50;
        }
      }
      catch (Exception) {
      }
      try {
        // Unlike the numeric settings, this value is taken without any check.
        _sGeoNamesService = (string)reader.GetValue("GeoNamesService", typeof(string));
      }
      catch (Exception) {
      }
    }
  }
}
