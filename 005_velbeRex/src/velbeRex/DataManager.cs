/*
 * Declares the shared state of DataManager and its public surface: three events, the scroll-set
 * switch, the settings and the counters the other parts read. Coordinates and images each have a
 * list, lookup maps in both directions, and a cursor where -1 means none. Coordinates number from
 * 1; images use the positions given to AddImagepath. The Has* properties derive the navigation
 * flags from those cursors and feed each PositionChangedEvent, and _fireEvents lets bulk work
 * silence the events.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace velbeRex
{
    public partial class DataManager
    {
        /// <summary>
        /// The arguments replace the field defaults of 50 for Distance and 30 seconds for
        /// Unschaerfe.
        /// </summary>
        public DataManager(double distance, int unschaerfe)
        {
            this._distanceForNext = distance;
            this._unschaerfeSekunden = unschaerfe;
        }

        public delegate void CountItemsChangesEventHandler(int countImages, int countCoordinates, int countOrte);
        public event CountItemsChangesEventHandler CountItemsChangedEvent;

        /// <summary>
        /// The flags are the values of HasPrevImage, HasNextImage, HasPrevCoordinate and
        /// HasNextCoordinate at the time of firing.
        /// </summary>
        public delegate void PositionChangedEventHandler(Boolean bPrevImage, Boolean bNextImage, Boolean bPrevCoord, Boolean bNextCoord);
        public event PositionChangedEventHandler PositionChangedEvent;

        /// <summary>
        /// Selects which cursor RefreshPosition reports: Bilder for images, Koordinaten for the
        /// track.
        /// </summary>
        public enum ScrollSet
        {
            Bilder,
            Koordinaten
        }

        public delegate void ScrollsetChangedEventHandler(ScrollSet currentSet);
        public event ScrollsetChangedEventHandler ScrollsetChangedEvent;

        /* Zuordnungen Datum - Koordinate - Track*/
        Dictionary<string, Coordinates.Coordinate> _mapCoord2Date = new Dictionary<string, Coordinates.Coordinate>();
        /// <summary>
        /// Maps each coordinate to the name of the track it was added under.
        /// </summary>
        Dictionary<Coordinates.Coordinate, string> _mapTrack2Coordinate = new Dictionary<Coordinates.Coordinate, string>();
        /// <summary>
        /// Track name to the date string of its last dated point, read by GetTrackDate.
        /// </summary>
        Dictionary<string, string> _mapDate2Track = new Dictionary<string, string>();
        /// <summary>
        /// Track names in order of first appearance.
        /// </summary>
        List<string> _lstTracks = new List<string>();

        /// <summary>
        /// Returns the track's points in insertion order and sets ZoomChanged on each one it
        /// returns, which changes the shared coordinate objects.
        /// </summary>
        public List<Coordinates.Coordinate> GetTrack(string Track)
        {
            List<Coordinates.Coordinate> coordinaten = new List<Coordinates.Coordinate>();
            foreach (Coordinates.Coordinate c in this._lstCoordinates)
            {
                if (this._mapTrack2Coordinate[c].Equals(Track))
                {
                    c.ZoomChanged = true;
                    coordinaten.Add(c);
                }
            }
            return coordinaten;
        }

        /// <summary>
        /// Returns "" for an unknown track or one without dated points.
        /// </summary>
        public string GetTrackDate(string Track)
        {
            if (_mapDate2Track.ContainsKey(Track))
                return _mapDate2Track[Track];
            return "";
        }
        /* Zuordnungen Postion - Koordinate -Track */
        Dictionary<int, Coordinates.Coordinate> _mapCoord2Position = new Dictionary<int, Coordinates.Coordinate>();
        /// <summary>
        /// Reverse of _mapCoord2Position, keyed by cord.ToString(), with positions starting at 1.
        /// </summary>
        Dictionary<string, int> _mapPosition2Coord = new Dictionary<string, int>();
        /// <summary>
        /// The list index is the position minus 1.
        /// </summary>
        List<Coordinates.Coordinate> _lstCoordinates = new List<Coordinates.Coordinate>();
        /// <summary>
        /// -1 means no current coordinate; valid values run from 1 to CountCoordinates.
        /// </summary>
        int _idxArrCoordsCurrent = -1;

        /*** Zuordnungen Position - Bilder - Datum - Track * {*/
        Dictionary<int, String> _mapImagePath2Position = new Dictionary<int, String>();
        /// <summary>
        /// Image path to the date string it was registered with.
        /// </summary>
        Dictionary<string, string> _mapImageDate2ImagePath = new Dictionary<string, string>();
        /// <summary>
        /// Image path to position.
        /// </summary>
        Dictionary<string, int> _mapPosition2ImagePath = new Dictionary<string, int>();
        /// <summary>
        /// The visible images; this list shrinks while a filter is set.
        /// </summary>
        List<ImagePosition> _lstImagePathes = new List<ImagePosition>();
        /// <summary>
        /// The list as it was before the last filter, restored by EntferneFilter.
        /// </summary>
        List<ImagePosition> _lstImagePathesCopy = new List<ImagePosition>();
        /// <summary>
        /// Positions kept by the last filter, each mapped to its rank in the filtered list.
        /// </summary>
        Dictionary<int, int> _mapPositionOrig2Copy = new Dictionary<int, int>();
        /// <summary>
        /// Current image position, -1 for none.
        /// </summary>
        int _idxArrImagesCurrent = -1;
        /// <summary>
        /// Number of RemoveImage calls, added to the list count to bound image positions.
        /// </summary>
        int _nDeleted = 0;
        /// <summary>
        /// Switches IndexMapper from passing positions through to checking them against
        /// _mapPositionOrig2Copy.
        /// </summary>
        bool _bFilter = false;
        bool _bFilterNurBilderMitKoordinaten = false;

        /*** Zuordnungen Datum - Bilder */
        List<string> _lstBilddatum = new List<string>();

        /*** Zuordnungen Path - Bild - Koordinate {*/
        Dictionary<string, string> _mapIndividualLocation2Coordinate = new Dictionary<string, string>();
        /// <summary>
        /// cord.ToString() to geo name.
        /// </summary>
        Dictionary<string, string> _mapGeoLocation2Coordinate = new Dictionary<string, string>();
        /// <summary>
        /// "longitude,latitude" text to image path.
        /// </summary>
        Dictionary<string, string> _mapPath2Coord = new Dictionary<string, string>();
        /// <summary>
        /// Image path to its assigned coordinate.
        /// </summary>
        Dictionary<string, Coordinates.Coordinate> _mapCoord2Path = new Dictionary<string, Coordinates.Coordinate>();

        /* Zuordnung Orte  */
        Dictionary<string, Ortsdefinition> _mapOrt2Name = new Dictionary<string, Ortsdefinition>();
        /// <summary>
        /// Places in insertion order; _mapOrt2Name indexes them by name.
        /// </summary>
        List<Ortsdefinition> _lstOrte = new List<Ortsdefinition>();

        // Standardwerte für die Ansicht
        private int _zoomFactorMaps = Einstellungen.Instanz.ZoomLevel;

        /* Definition des Radius für die Zuordnung zu einem Ort, und des min Abstands für die Bilder im Track. */
        private double _distanceForNext = 50;
        private int _unschaerfeSekunden = 30;
        /// <summary>
        /// Gate for position and count events. ZuordnungErstellen and GetCoordinate with bEvents
        /// switch it temporarily.
        /// </summary>
        private bool _fireEvents = true;

        /* Was wird iteriert? Bilder oder Koordinaten? */
        private ScrollSet _scrollSet = ScrollSet.Koordinaten;


        /* Zugriff auf die Ortsdefinitionen */
        public IEnumerator<Ortsdefinition> Ortsdefinitionen
        {
            get
            {
                // Enumerates the live list, so adding or removing places while enumerating throws
                // InvalidOperationException on the next step.
                return this._lstOrte.GetEnumerator();
            }
        }

        /* Liste der Bildpfade */
        public List<string> Bildpfade
        {
            get
            {
                // Only the visible images are included, in list order.
                List<string> lstPfade = new List<string>();
                foreach (ImagePosition c in _lstImagePathes)
                {
                    lstPfade.Add(c.Path);
                }
                return lstPfade;
            }
        }

        public ScrollSet IterationsMenge
        {
            set 
            { 
                // ScrollsetChangedEvent fires only on an actual change, and before the new value
                // is stored, so a handler reading IterationsMenge still sees the old set.
                if(this._scrollSet != value && ScrollsetChangedEvent != null)
                    ScrollsetChangedEvent(value); 
                this._scrollSet = value; 
            }
            get { return this._scrollSet; }
        }

        public double Distance
        {
            get { return this._distanceForNext; }
            set { this._distanceForNext = value; }
        }

        public int ZoomFactorMap
        {
            get { return this._zoomFactorMaps; }
            set { this._zoomFactorMaps = value; }
        }

        public int Unschaerfe
        {
            get { return this._unschaerfeSekunden; }
            // Takes effect on the next GetCoordinate by date; existing image assignments stay
            // until ZuordnungErstellen runs again.
            set { this._unschaerfeSekunden = value; }
        }

        public Coordinates.Coordinate ActiveCoordinate
        {
            get
            {
                Coordinates.Coordinate cord = null;
                // Position p maps to list index p - 1; outside 1 to Count, the result is null.
                if (_idxArrCoordsCurrent > 0
                    &&
                    _idxArrCoordsCurrent <= _lstCoordinates.Count)
                    cord = _lstCoordinates[_idxArrCoordsCurrent - 1];
                return cord;
            }
        }

        public int CountCoordinates
        {
            get { return this._lstCoordinates.Count; }
        }

        public int CountImages
        {
            get { return this._lstImagePathes.Count; }
        }

        public int CountOrte
        {
            get { return this._lstOrte.Count; }
        }

        public int ActiveIndexCoordinates
        {
            get { return this._idxArrCoordsCurrent; }
        }

        /// <summary>
        /// Sets the cursor to 0 without an event, unlike ResetImagePosition, which sets -1 and
        /// fires.
        /// </summary>
        public void ResetIndexImages()
        {
            _idxArrImagesCurrent = 0;
        }
        public int ActiveIndexImages
        {
            get { return this._idxArrImagesCurrent; }
        }

        private Boolean HasNextImage
        {
            // Uses the same upper bound as GetNextImage: with 4 images and 1 removal, it is true
            // for positions 0 to 3.
            get { return (_idxArrImagesCurrent >= 0 && _idxArrImagesCurrent < this._lstImagePathes.Count - 1 + _nDeleted); }
        }

        private Boolean HasPrevImage
        {
            get { return _idxArrImagesCurrent > 0; }
        }

        /// <summary>
        /// True when some later point lies at least Distance from the current one. This is the same
        /// test GetNextCoordinate applies, so that method succeeds exactly when this is true. The
        /// scan is linear and runs on every position event.
        /// </summary>
        private Boolean HasNextCoordinate
        {
            get
            {
                Boolean bRueckgabe = false;

                if (_idxArrCoordsCurrent > 0)
                {

                    Coordinates.Coordinate c = this.ActiveCoordinate;
                    if (c != null)
                    {
                        Coordinates.Coordinate c2 = null;
                        for (int i = _idxArrCoordsCurrent + 1; i <= this._lstCoordinates.Count; i++)
                        {
                            c2 = this._mapCoord2Position[i];
                            if (c.Distance(c2) >= this._distanceForNext)
                            {
                                bRueckgabe = true;
                                break;
                            }
                        }
                    }
                }
                return bRueckgabe;
            }
        }

        /// <summary>
        /// Backward counterpart, scanning down to position 1.
        /// </summary>
        private Boolean HasPrevCoordinate
        {
            get
            {
                Boolean bRueckgabe = false;

                if (_idxArrCoordsCurrent > 0)
                {

                    Coordinates.Coordinate c = this.ActiveCoordinate;
                    if (c != null)
                    {
                        Coordinates.Coordinate c2 = null;
                        for (int i = _idxArrCoordsCurrent - 1; i > 0; i--)
                        {
                            c2 = this._mapCoord2Position[i];
                            if (c.Distance(c2) >= this._distanceForNext)
                            {
                                bRueckgabe = true;
                                break;
                            }
                        }
                    }
                }

                return bRueckgabe;
            }
        }


        /// <summary>
        /// Passes false so the scroll set does not switch to Koordinaten while the cursor is
        /// cleared.
        /// </summary>
        public void ResetCoordinatesPosition()
        {
            _idxArrCoordsCurrent = -1;
            this.FireEventForCoordinates(false);
        }

        public void ResetImagePosition()
        {
            _idxArrImagesCurrent = -1;
            this.FireEventForImages(false);
        }

        /// <summary>
        /// Re-announces the cursor of the active scroll set without moving it or switching sets.
        /// </summary>
        public void RefreshPosition()
        {
            switch (this.IterationsMenge)
            {
                case ScrollSet.Bilder : this.FireEventForImages(false);
                    break;
                case ScrollSet.Koordinaten: this.FireEventForCoordinates(false);
                    break;
            }
        }

        /// <summary>
        /// Fires regardless of _fireEvents, so it can report the counts after a silenced bulk
        /// operation.
        /// </summary>
        public void RefreshCount()
        {
            if (this.CountItemsChangedEvent != null)
                CountItemsChangedEvent(this.CountImages, this.CountCoordinates, this.CountOrte);
        }
    }
}
