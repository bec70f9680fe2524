/*
 * Holds the track half of DataManager. Coordinates are appended with a track name and an optional
 * date string and receive 1-based positions. They are found again by position, by cord.ToString(),
 * or by a timestamp inside the Unschaerfe window. The coordinate cursor _idxArrCoordsCurrent is
 * moved by the GetCoordinate overloads and by the next, previous, first and last steps, which skip
 * points closer than Distance to the current one. Cursor moves are announced through
 * FireEventForCoordinates, and ZuordnungErstellen relies on the timestamp lookup here to tie
 * images to the track.
 */
using System;
using System.Linq;

namespace velbeRex
{
    public partial class DataManager
    {
        /// <summary>
        /// Accepts a point unless its date string was already used, so the first point for a
        /// timestamp wins. An undated point ("") is instead rejected when an equal coordinate is
        /// already in the list.
        /// </summary>
        public Boolean AddCoordinate(string Track, Coordinates.Coordinate cord, string dateString)
        {
            if (!this._mapCoord2Date.ContainsKey(dateString) || dateString.Length == 0)
            {
                // ohne Datum: Doppelte Koordinaten ignorieren
                if (dateString.Length == 0 && this._lstCoordinates.Contains(cord))
                    return false;

                if (dateString.Length > 0)
                    this._mapCoord2Date[dateString] = cord;
                // normaler weise sollten Tracks immer hintereinander kommen
                this.AddCoordinate(Track, cord);
                // Overwritten for each dated point, so a track ends up with the date string of its
                // last dated point.
                if(dateString.Length > 0)
                    this._mapDate2Track[Track] = dateString;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends the point and gives it position Count after the add, so the first point is 1 and
        /// the third is 3; _idxArrCoordsCurrent and ActiveCoordinate use the same numbering. A
        /// later point with the same ToString() text overwrites the position lookup for that text.
        /// The count event fires once per point unless _fireEvents is off.
        /// </summary>
        private void AddCoordinate(string Track, Coordinates.Coordinate cord)
        {
            this._lstCoordinates.Add(cord);
            this._mapPosition2Coord[cord.ToString()] = this._lstCoordinates.Count;
            this._mapCoord2Position[this._lstCoordinates.Count] = cord;
            // Keyed by the coordinate itself; for an equal key, the later track wins.
            this._mapTrack2Coordinate[cord] = Track;
            if (!this._lstTracks.Contains(Track))
                this._lstTracks.Add(Track);
            this.FireEventForCountChange();
        }

        public Boolean GetTrack(Coordinates.Coordinate cord, out string track)
        {
            Boolean bRueckgabe = false;
            track = "";
            if (this._mapTrack2Coordinate.ContainsKey(cord))
            {
                track = this._mapTrack2Coordinate[cord];
                bRueckgabe = true;
            }

            return bRueckgabe;
        }

        /// <summary>
        /// Empties every track structure, and also _mapCoord2Path, since image assignments point at
        /// the cleared coordinates. The cursor goes back to -1.
        /// </summary>
        public void ClearCoordinates()
        {
            this._lstCoordinates.Clear();
            this._mapCoord2Path.Clear();
            this._mapCoord2Date.Clear();
            this._mapCoord2Position.Clear();
            this._mapPosition2Coord.Clear();
            this._mapIndividualLocation2Coordinate.Clear();
            this._mapGeoLocation2Coordinate.Clear();
            this._mapTrack2Coordinate.Clear();
            this._mapDate2Track.Clear();
            this._lstTracks.Clear();
            this._idxArrCoordsCurrent = -1;
            this.FireEventForCountChange();
        }

        /*
         * Versucht zu einem Datum die passende Koordinate zu finden.
         * Falls die innerhalb des _unschaerfeSekunden (Default :30s) statt findet.
         * wird die Koordinate herausgegeben.
         **/
        public Boolean GetCoordinate(DateTime date, out Coordinates.Coordinate cordReturn, Boolean bEvents)
        {
            // Switches events to bEvents for this one lookup, then restores the earlier setting,
            // whatever it was.
            Boolean fireEventsBefore = this._fireEvents;
            this._fireEvents = bEvents;
            Boolean bRueck = this.GetCoordinate(date, out cordReturn);
            this._fireEvents = fireEventsBefore;
            return bRueck;
        }
        public Boolean GetCoordinate(DateTime date, out Coordinates.Coordinate cordReturn)
        {
            Boolean bRueckgabe = false;
            cordReturn = null;

            DateTime dateNew = date;
            // This is a half-window in seconds. With 30: 30/2 = 15, 15 % 2 = 1, and (30 - 1) / 2 =
            // 14. The loop tries the exact time first, then -1 s, +1 s, -2 s, ... out to -14 s
            // and +13 s, so the nearest point in the window wins.
            int nRandWert = (_unschaerfeSekunden - (_unschaerfeSekunden / 2) % 2) / 2;
            // With an Unschaerfe of 0, 1 or 2, the half-window is 0 and the loop runs no times.
            // Not even the exact time is tried, and false is returned.
            for (int n = 1; n <= 2 * nRandWert; n++)
            {
                // The key is built with DateTime.ToString(), so it only matches date strings that
                // AddCoordinate received in the same current-culture format.
                string dateString = dateNew.ToString();
                if (this._mapCoord2Date.ContainsKey(dateString))
                {
                    cordReturn = this._mapCoord2Date[dateString];
                    if (cordReturn != null)
                    {
                        // A hit moves the coordinate cursor to the found point and fires a
                        // coordinate event, which stays silent while _fireEvents is off.
                        this._idxArrCoordsCurrent = this._mapPosition2Coord[cordReturn.ToString()];
                        bRueckgabe = true;
                        this.FireEventForCoordinates(true);
                        break;
                    }
                }
                dateNew = date.AddSeconds(n % 2 == 1 ? -(n + 1) / 2 : n / 2);
            }


            return bRueckgabe;
        }


        /* keine Rueckgabe einer Koordinate  */
        public Boolean GetCoordinate(DateTime date)
        {

            Coordinates.Coordinate cordReturn = null;
            return this.GetCoordinate(date, out cordReturn);
        }

        /// <summary>
        /// Position by cord.ToString(); 0 on a miss, which is never a valid position since they
        /// start at 1.
        /// </summary>
        public Boolean GetCoordinatePosition(Coordinates.Coordinate cordIn, out int position)
        {
            if (this._mapPosition2Coord.ContainsKey(cordIn.ToString()))
            {
                position = this._mapPosition2Coord[cordIn.ToString()];
                return true;
            }
            position = 0;
            return false;
        }

        /// <summary>
        /// Position of the coordinate assigned to an image path, going from path to coordinate to
        /// position.
        /// </summary>
        public Boolean GetCoordinatePosition(string path, out int position)
        {
            Boolean bRueckgabe = false;
            position = 0;
            if (this._mapCoord2Path.ContainsKey(path))
            {
                Coordinates.Coordinate cordIn = this._mapCoord2Path[path];
                if (this._mapPosition2Coord.ContainsKey(cordIn.ToString()))
                {
                    position = this._mapPosition2Coord[cordIn.ToString()];
                    bRueckgabe = true;
                }
            }
            return bRueckgabe;
        }
        /*
     * Gibt zu einer Position die passende Koordinate
     -  wird eine Koordinate gefunden  wird true ausgegeben  andernfalls false 
     */
        public Boolean GetCoordinate(int idxPosition, out Coordinates.Coordinate cordReturn, Boolean bEvents)
        {
            Boolean bReturn = false;
            cordReturn = null;
            // Valid positions are 1 to Count. Zero, negative or larger values return false and
            // leave the cursor.
            if (idxPosition > 0 && idxPosition <= this._lstCoordinates.Count)
            {
                this._idxArrCoordsCurrent = idxPosition;
                cordReturn = this._mapCoord2Position[idxPosition];
                bReturn = true;
                if (bEvents)
                    this.FireEventForCoordinates(true);
            }
            return bReturn;
        }

        public Boolean GetCoordinate(int idxPosition, out Coordinates.Coordinate cordReturn)
        {
            return this.GetCoordinate(idxPosition, out cordReturn, true);
        }
        public Boolean GetCoordinate(int idxPosition)
        {
            Coordinates.Coordinate cordReturn = null;
            return this.GetCoordinate(idxPosition, out cordReturn);
        }
        /// <summary>
        /// Moves the cursor and fires an event. The result is discarded, so an invalid position is
        /// ignored without notice.
        /// </summary>
        public void GotoCoordinate(int idxNewCoordinate)
        {

            this.GetCoordinate(idxNewCoordinate);
        }
        /// <summary>
        /// Runs only when HasNextCoordinate has found a point at least Distance away further on, so
        /// the loop reaches that point before leaving the track. Distance is measured from the
        /// starting point, not from the previous step: with Distance 50 and later points 20 m and
        /// 60 m away, the cursor passes the 20 m one and stops at 60 m.
        /// </summary>
        public Boolean GetNextCoordinate(out Coordinates.Coordinate cordNext)
        {
            Boolean bRueckgabe = false;
            cordNext = null;
            if (this.HasNextCoordinate)
            {
                Coordinates.Coordinate cordCurrent = this.ActiveCoordinate;
                while (_idxArrCoordsCurrent <= this._lstCoordinates.Count)
                {
                    this._idxArrCoordsCurrent++;
                    cordNext = this._mapCoord2Position[this._idxArrCoordsCurrent];
                    if (cordCurrent.Distance(cordNext) >= this._distanceForNext)
                    {

                        bRueckgabe = true;
                        this.FireEventForCoordinates(true);
                        break;
                    }
                }
            }

            return bRueckgabe;
        }
        /// <summary>
        /// Requires at least one coordinate: with none, the lookup at position 0 throws
        /// KeyNotFoundException. The parameterless overload checks this first.
        /// </summary>
        public Boolean GetLastCoordinate(out Coordinates.Coordinate cordLast)
        {
            this._idxArrCoordsCurrent = this._lstCoordinates.Count;
            cordLast = this._mapCoord2Position[this._idxArrCoordsCurrent];
            this.FireEventForCoordinates(true);
            return true;
        }

        public Boolean GetNextCoordinate()
        {
            Coordinates.Coordinate cordReturn = null;
            return this.GetNextCoordinate(out cordReturn);
        }

        public Boolean GetLastCoordinate()
        {
            Coordinates.Coordinate cordReturn = null;
            if (this._mapCoord2Position.Count == 0)
                return false;
            return this.GetLastCoordinate(out cordReturn);
        }

        /// <summary>
        /// Mirror of GetNextCoordinate toward position 1, guarded by HasPrevCoordinate.
        /// </summary>
        public Boolean GetPrevCoordinate(out Coordinates.Coordinate cordPrev)
        {
            Boolean bRueckgabe = false;
            cordPrev = null;
            if (this.HasPrevCoordinate)
            {
                Coordinates.Coordinate cordCurrent = this.ActiveCoordinate;
                while (_idxArrCoordsCurrent > 0)
                {
                    this._idxArrCoordsCurrent--;
                    cordPrev = this._mapCoord2Position[this._idxArrCoordsCurrent];
                    if (cordCurrent.Distance(cordPrev) >= this._distanceForNext)
                    {
                        bRueckgabe = true;
                        this.FireEventForCoordinates(true);
                        break;
                    }
                }
            }

            return bRueckgabe;
        }
        /// <summary>
        /// Same precondition as GetLastCoordinate: position 1 must exist.
        /// </summary>
        public Boolean GetFirstCoordinate(out Coordinates.Coordinate cordFirst)
        {
            this._idxArrCoordsCurrent = 1;
            cordFirst = this._mapCoord2Position[this._idxArrCoordsCurrent];
            this.FireEventForCoordinates(true);
            return true;
        }


        public Boolean GetPrevCoordinate()
        {
            Coordinates.Coordinate cordReturn = null;
            return this.GetPrevCoordinate(out cordReturn);
        }

        public Boolean GetFirstCoordinate()
        {
            Coordinates.Coordinate cordReturn = null;
            if (this._mapCoord2Position.Count == 0)
                return false;
            return this.GetFirstCoordinate(out cordReturn);
        }
    }
}
