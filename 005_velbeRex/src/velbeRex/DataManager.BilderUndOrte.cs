/*
 * Holds the image half of DataManager together with the named places (Orte). Images are registered
 * with a position and a date string. Each is kept in _lstImagePathes and in maps from position to
 * path, path to position, and path to date. The Get*Image methods step the cursor
 * _idxArrImagesCurrent through positions. ZuordnungErstellen ties images to track coordinates by
 * EXIF time, using GetCoordinate from the Koordinaten part. Filters shrink _lstImagePathes to a
 * subset and save the prior list in _lstImagePathesCopy for EntferneFilter; IndexMapper then hides
 * positions outside the subset during navigation. Changes are announced through the count and
 * position events, which _fireEvents can silence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EXIFLib;

namespace velbeRex
{
    public partial class DataManager
    {
        /// <summary>
        /// Rebuilds both image-coordinate maps from scratch and returns how many images got a
        /// coordinate. Each image's EXIF time goes to GetCoordinate, which searches the track
        /// within the Unschaerfe window. GPS values stored in the file are not read here. The two
        /// branches differ only in that the branch for files without GPS values also requires an
        /// EXIF date. Events are off during the loop, so hits in GetCoordinate fire no position
        /// event. The coordinate cursor is still moved, and afterwards it rests on the last match.
        /// </summary>
        public int ZuordnungErstellen()
        {
            this._mapCoord2Path.Clear();
            this._mapPath2Coord.Clear();

            this._fireEvents = false;
            int anzahlZuordnungen = 0;

            foreach (ImagePosition ip in this._lstImagePathes)
            {
                EXIFData ed = new EXIFData(ip.Path);
                if (!ed.HasGPSValues)
                {
                    Coordinates.Coordinate cord;
                    if (ed.HasEXIFDate && this.GetCoordinate(ed.EXIFDate, out cord))
                    {
                        this._mapCoord2Path[ip.Path] = cord;
                        // The reverse key is "longitude,latitude" text. If two images match the
                        // same coordinate, the later image overwrites the earlier one, so a
                        // coordinate leads back to one path only.
                        this._mapPath2Coord[this.MakeKey(cord.LongitudeAsString, cord.LatitudeAsString)] = ip.Path;
                        anzahlZuordnungen++;
                    }
                }
                else
                {

                    Coordinates.Coordinate cord;
                    if (this.GetCoordinate(ed.EXIFDate, out cord))
                    {
                        this._mapCoord2Path[ip.Path] = cord;
                        this._mapPath2Coord[this.MakeKey(cord.LongitudeAsString, cord.LatitudeAsString)] = ip.Path;
                        anzahlZuordnungen++;
                    }
                }
            }

            this._fireEvents = true;

            return anzahlZuordnungen;
        }

        /// <summary>
        /// Builds the lookup key for _mapPath2Coord: longitude "7.1" and latitude "51.2" give
        /// "7.1,51.2". Callers must pass the same string forms as LongitudeAsString and
        /// LatitudeAsString, or the lookup misses.
        /// </summary>
        private string MakeKey(string longitude, string latitude)
        {
            return longitude + "," + latitude;
        }

        /// <summary>
        /// Finds the image assigned to a coordinate given as text and moves the image cursor to
        /// that image's position, without firing an event. pathImage stays "" when no image is
        /// assigned.
        /// </summary>
        public Boolean GetPath2Coordinate(string longitude, string latitude, out string pathImage)
        {
            string key = MakeKey(longitude, latitude);
            Boolean bRueckgabe = false;
            pathImage = "";
            if (this._mapPath2Coord.ContainsKey(key))
            {
                pathImage = this._mapPath2Coord[key];
                // _mapPosition2ImagePath is keyed by path and holds the position, so the cursor
                // ends on the image just found.
                this._idxArrImagesCurrent = this._mapPosition2ImagePath[pathImage];
                bRueckgabe = true;
            }

            return bRueckgabe;
        }

        public Boolean HasPath2Coordinate(string longitude, string latitude)
        {
            string key = MakeKey(longitude, latitude);
            return this._mapPath2Coord.ContainsKey(key);
        }
        
        public Boolean HasCoordinate2Path(string path)
        {
            return this._mapCoord2Path.ContainsKey(path);
        }

        /// <summary>
        /// Returns the coordinate ZuordnungErstellen assigned to an image path; cord is null when
        /// the image has none.
        /// </summary>
        public Boolean GetCoord2Path(string path, out Coordinates.Coordinate cord)
        {
            Boolean bRueckgabe = false;
            cord = null;
            if (this._mapCoord2Path.ContainsKey(path))
            {
                cord = this._mapCoord2Path[path];
                bRueckgabe = true;
            }

            return bRueckgabe;
        }

        /// <summary>
        /// Announces the coordinate cursor to PositionChangedEvent, but only when a handler is
        /// subscribed and _fireEvents is on. With bSetIterationsMenge true, the scroll set switches
        /// to Koordinaten first, which can raise ScrollsetChangedEvent before the position event.
        /// The four flags come from the Has* properties, two of which scan the track.
        /// </summary>
        private void FireEventForCoordinates(Boolean bSetIterationsMenge)
        {
            if (PositionChangedEvent != null && this._fireEvents)
            {
                if (bSetIterationsMenge)
                    this.IterationsMenge = ScrollSet.Koordinaten;

                PositionChangedEvent(this.HasPrevImage, this.HasNextImage, this.HasPrevCoordinate, this.HasNextCoordinate);
            }
        }

        /// <summary>
        /// Announces the image cursor after first pulling the coordinate cursor along. If the image
        /// at list index _idxArrImagesCurrent has an assigned coordinate, the coordinate cursor
        /// moves to that coordinate's position; otherwise it becomes -1, so both coordinate flags
        /// read false. An index outside the list leaves the coordinate cursor as it was.
        /// </summary>
        private void FireEventForImages(Boolean bSetIterationsMenge)
        {
            if (PositionChangedEvent != null && this._fireEvents)
            { 
                if(bSetIterationsMenge)
                    this.IterationsMenge = ScrollSet.Bilder;

                // Position aktualisieren
                if (this._idxArrImagesCurrent >= 0 && this._idxArrImagesCurrent < this._lstImagePathes.Count)
                {
                    // Position aktualisieren
                    string path = _lstImagePathes[this._idxArrImagesCurrent].Path;
                    if (this._mapCoord2Path.ContainsKey(path))
                    {
                        Coordinates.Coordinate cord = this._mapCoord2Path[path];
                        // The position is looked up by cord.ToString(), the same key AddCoordinate
                        // stored it under.
                        this._idxArrCoordsCurrent = this._mapPosition2Coord[cord.ToString()];
                    }
                    else
                        this._idxArrCoordsCurrent = -1;
                }
                PositionChangedEvent(this.HasPrevImage, this.HasNextImage, this.HasPrevCoordinate, this.HasNextCoordinate);
            }
        }

        /// <summary>
        /// Sends the current image, coordinate and Orte counts. Like the position events, it is
        /// silenced by _fireEvents, unlike RefreshCount.
        /// </summary>
        private void FireEventForCountChange()
        {
            if (CountItemsChangedEvent != null&& this._fireEvents)
                CountItemsChangedEvent(this.CountImages, this.CountCoordinates, this.CountOrte);
        }

        /// <summary>
        /// Gives the position an image path was registered with. index is 0 on a miss, so the
        /// return value, not index, tells whether the path was found.
        /// </summary>
        public Boolean GetImagePosition2Path(string path, out int index)
        {
            index = 0;
            if (this._mapPosition2ImagePath.ContainsKey(path))
            {
                index = this._mapPosition2ImagePath[path];
                return true;
            }
            return false;
        }

        /// <summary>
        /// ContainsValue scans every registered position, so the cost grows with the number of
        /// images.
        /// </summary>
        public Boolean HasImage(string ImagePath)
        {
            return this._mapImagePath2Position.ContainsValue(ImagePath);
        }
        /// <summary>
        /// Registers an image once; a path already present returns false and changes nothing. date
        /// is either "?" for unknown or a string of at least 10 characters whose first 10 form the
        /// day put into _lstBilddatum. A shorter date other than "?" makes Substring throw.
        /// </summary>
        public Boolean AddImagepath(string ImagePath, int position, string date)
        {
            if (!this._mapImagePath2Position.ContainsValue(ImagePath))
            {
                ImagePosition ip = new ImagePosition(ImagePath, position, date);
                this._lstImagePathes.Add(ip);
                this._mapImagePath2Position[position] = ImagePath;
                this._mapPosition2ImagePath[ImagePath] = position;
                this._mapImageDate2ImagePath[ImagePath] = date;
                this.FireEventForCountChange();
                // The cursor is set to Count + _nDeleted, the same upper bound the navigation
                // uses: with 3 images after this add and 1 earlier removal, it becomes 4.
                // FireEventForImages then announces that value and switches the scroll set to
                // Bilder.
                this._idxArrImagesCurrent = this._lstImagePathes.Count + this._nDeleted;

                if (!date.Equals("?"))
                {
                    string dateString = date.Substring(0, 10);
                    if (!this._lstBilddatum.Contains(dateString))
                        this._lstBilddatum.Add(dateString);
                }
                this.FireEventForImages(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes an image from the list and the three image maps, then counts the removal in
        /// _nDeleted. The day in _lstBilddatum and any coordinate assignment in _mapCoord2Path stay
        /// as they are.
        /// </summary>
        public void RemoveImage(string path)
        {
            foreach (ImagePosition ip in this._lstImagePathes)
            {
                if (ip.Path.Equals(path))
                {
                    // Breaking right after Remove matters: advancing a foreach over a List after
                    // changing it throws InvalidOperationException.
                    this._lstImagePathes.Remove(ip);
                    break;
                }
            }

            if (this._mapImagePath2Position.ContainsValue(path))
            {
                foreach (int posKey in this._mapImagePath2Position.Keys)
                {
                    if (this._mapImagePath2Position[posKey].Equals(path))
                    {
                        this._mapImagePath2Position.Remove(posKey);
                        break;
                    }
                }
            }
            if (this._mapPosition2ImagePath.ContainsKey(path))
                this._mapPosition2ImagePath.Remove(path);
            if (this._mapImageDate2ImagePath.ContainsKey(path))
            {
                foreach (string pfad in this._mapImageDate2ImagePath.Keys)
                {
                    if (pfad.Equals(path))
                    {
                        this._mapImageDate2ImagePath.Remove(pfad);
                        break;
                    }
                }
            }

            // _nDeleted rises on every call, whether the path was found or not. Navigation bounds
            // use Count + _nDeleted, so the highest registered position can still be reached after
            // the list got shorter.
            this._nDeleted++;

            this.FireEventForCountChange();
        }

        /// <summary>
        /// Empties the image list, the day list and the three image maps, then fires the count
        /// event. _nDeleted, the cursor, the filter copy and the image-coordinate maps are left as
        /// they are.
        /// </summary>
        public void ClearImages()
        {
            this._lstImagePathes.Clear();
            this._lstBilddatum.Clear();
            this._mapImagePath2Position.Clear();
            this._mapPosition2ImagePath.Clear();
            this._mapImageDate2ImagePath.Clear();
            this.FireEventForCountChange();
        }

        /// <summary>
        /// Without a filter, positions pass through unchanged. With a filter, positions in the
        /// filtered list pass through, and the others become -1, which no image has.
        /// </summary>
        private int IndexMapper(int idxIn)
        {
            if (!_bFilter)
                return idxIn;
            int idxUm = -1;
            if (this._mapPositionOrig2Copy.ContainsKey(idxIn))
                idxUm = idxIn;
            return idxUm;
        }

        /// <summary>
        /// Fetches the path at a raw position, bypassing IndexMapper. InternalGetImage already
        /// fires once with the old cursor; the cursor is then set, and a second event reports the
        /// new position.
        /// </summary>
        public Boolean GetImage(int idxPosition, out string pathImage)
        {
            Boolean bRueckgabe = this.InternalGetImage(idxPosition, out pathImage);
            if (bRueckgabe)
            {
                this._idxArrImagesCurrent = idxPosition;
                this.FireEventForImages(true);
            }
            return bRueckgabe;
        }

        /// <summary>
        /// Returns the date string stored at registration, which may be "?".
        /// </summary>
        public Boolean GetImageDate(string path, out string DateString)
        {
            DateString = "";
            if (this._mapImageDate2ImagePath.ContainsKey(path))
            {
                DateString = this._mapImageDate2ImagePath[path];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves the image cursor to a registered path's position without firing an event. An
        /// unknown path returns false and leaves the cursor.
        /// </summary>
        public Boolean SetImage(string path)
        {
            Boolean bRueckgabe = false;
            if (this._mapPosition2ImagePath.ContainsKey(path))
            {
                this._idxArrImagesCurrent = this._mapPosition2ImagePath[path];
                bRueckgabe = true;
            }

            return bRueckgabe;
        }
        /// <summary>
        /// The shared lookup for all image navigation: maps a position to its path and fires an
        /// image event on a hit, using whatever the cursor is at that moment. On a miss, pathImage
        /// stays "" and no event fires.
        /// </summary>
        private Boolean InternalGetImage(int idxPosition, out string pathImage)
        {
            Boolean bRueckgabe = false;
            pathImage = "";
            if (this._mapImagePath2Position.ContainsKey(idxPosition))
            {
                pathImage = this._mapImagePath2Position[idxPosition];
                bRueckgabe = true;
                this.FireEventForImages(true);
            }
            return bRueckgabe;

        }

        /// <summary>
        /// Steps the cursor up one position at a time until a position both passes IndexMapper and
        /// has an image; with 5 images and 2 removals, the last position tried is 6. On failure the
        /// old cursor is put back and its path fetched again. So imagePath can be non-empty even
        /// though false is returned, and the event shows the unchanged position.
        /// </summary>
        public Boolean GetNextImage(out string imagePath)
        {
            imagePath = "";
            int idxActMapped = 0;
            Boolean bRueckgabe = false;
            int idxArrCurrentImages = this._idxArrImagesCurrent;
            while (!bRueckgabe && this._idxArrImagesCurrent < (this._lstImagePathes.Count + _nDeleted - 1))
            {
                this._idxArrImagesCurrent++;
                idxActMapped = this.IndexMapper(this._idxArrImagesCurrent);

                bRueckgabe = this.InternalGetImage(idxActMapped, out imagePath);
            }
            if (!bRueckgabe)
            { 
                this._idxArrImagesCurrent = idxArrCurrentImages;
                this.InternalGetImage(this._idxArrImagesCurrent, out imagePath);
            }

            return bRueckgabe;
        }

        /// <summary>
        /// Finds the highest visible position by walking down from the top. On failure it restores
        /// the cursor the same way GetNextImage does.
        /// </summary>
        public Boolean GetLastImage(out string imagePath)
        {
            imagePath = "";
            int idxActMapped = 0;
            Boolean bRueckgabe = false;
            int idxArrCurrentImages = this._idxArrImagesCurrent;

            // The search starts one past the highest possible position, then steps down. It stops
            // before going below 0.
            this._idxArrImagesCurrent = this._lstImagePathes.Count + this._nDeleted;

            while (!bRueckgabe && this._idxArrImagesCurrent > 0)
            {
                this._idxArrImagesCurrent--;
                idxActMapped = this.IndexMapper(this._idxArrImagesCurrent);

                bRueckgabe = this.InternalGetImage(idxActMapped, out imagePath);
            }
            if (!bRueckgabe)
            {
                this._idxArrImagesCurrent = idxArrCurrentImages;
                this.InternalGetImage(this._idxArrImagesCurrent, out imagePath);
            }
            return bRueckgabe;
        }

        /// <summary>
        /// Mirror of GetNextImage, stepping down. Because IndexMapper hides filtered-out positions,
        /// one call may pass several positions before it lands.
        /// </summary>
        public Boolean GetPrevImage(out string imagePath)
        {
            imagePath = "";
            int idxActMapped = 0;
            Boolean bRueckgabe = false;

            // Falls einmal kein Bild gefunden wurde!
            int idxArrCurrentImages = this._idxArrImagesCurrent;
            // Steps down while the index is above 0, so the lowest position tried is 0.
            while (!bRueckgabe && this._idxArrImagesCurrent > 0)
            {
                this._idxArrImagesCurrent--;
                idxActMapped = this.IndexMapper(this._idxArrImagesCurrent);

                bRueckgabe = this.InternalGetImage(idxActMapped, out imagePath);
            }

            if (!bRueckgabe)
            { 
                this._idxArrImagesCurrent = idxArrCurrentImages;
                this.InternalGetImage(this._idxArrImagesCurrent, out imagePath);
            }

            return bRueckgabe;
        }

        /// <summary>
        /// Starts at -1 so the first position tried is 0, then walks up exactly like GetNextImage.
        /// The saved cursor is the -1 just set, so on failure the cursor stays -1 rather than
        /// returning to where it was.
        /// </summary>
        public Boolean GetFirstImage(out string imagePath)
        {
            imagePath = "";
            int idxActMapped = 0;
            Boolean bRueckgabe = false;
            this._idxArrImagesCurrent = idxActMapped = -1;

            int idxArrCurrentImages = this._idxArrImagesCurrent;
            while (!bRueckgabe && this._idxArrImagesCurrent < (this._lstImagePathes.Count + _nDeleted - 1))
            {
                this._idxArrImagesCurrent++;
                idxActMapped = this.IndexMapper(this._idxArrImagesCurrent);

                bRueckgabe = this.InternalGetImage(idxActMapped, out imagePath);
            }

            if (!bRueckgabe)
            { 
                this._idxArrImagesCurrent = idxArrCurrentImages;
                this.InternalGetImage(this._idxArrImagesCurrent, out imagePath);
            }
            return bRueckgabe;
        }

        /// <summary>
        /// Jumps straight to a position without IndexMapper, so under a filter it can land on an
        /// image outside the filtered list. An unknown position returns false and leaves the
        /// cursor.
        /// </summary>
        public Boolean GotoImage(int idxNewImage, out string imagePath)
        {
            imagePath = "";
            if (this._mapImagePath2Position.ContainsKey(idxNewImage))
            {
                _idxArrImagesCurrent = idxNewImage;
                return this.InternalGetImage(this._idxArrImagesCurrent, out imagePath);
            }
            return false;
        }

        /* Orte */
        public Boolean AddOrt(Ortsdefinition ort)
        {
            // Names are unique: a second place with an existing name is rejected with false.
            if (!this._mapOrt2Name.ContainsKey(ort.Name))
            {
                this._lstOrte.Add(ort);
                this._mapOrt2Name[ort.Name] = ort;
                this.FireEventForCountChange();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes a place by name; an unknown name does nothing and fires no event.
        /// </summary>
        public void RemoveOrt(string Name)
        {
            if (this._mapOrt2Name.ContainsKey(Name))
            {
                Ortsdefinition ort = this._mapOrt2Name[Name];
                this._mapOrt2Name.Remove(Name);
                this._lstOrte.Remove(ort);
                this.FireEventForCountChange();
            }
        }

        public Boolean RenameOrt(string AlterName, string NeuerName)
        {
            // The entry in _lstOrte stays the same object and takes the new name with the key.
            if(!AlterName.Equals(NeuerName) && 
            _mapOrt2Name.ContainsKey(AlterName) && !_mapOrt2Name.ContainsKey(NeuerName) )
            {
                Ortsdefinition ort = this._mapOrt2Name[AlterName];
                this._mapOrt2Name.Remove(AlterName);
                this._mapOrt2Name[NeuerName] = ort;
                ort.Name = NeuerName;
                return true;
            }
            
            return false;

        }

        public Boolean GetOrt(string Name, out Ortsdefinition ort)
        {
            Boolean bRueckgabe = false;
            ort = null;
            if (this._mapOrt2Name.ContainsKey(Name))
            {
                ort = this._mapOrt2Name[Name];
                bRueckgabe = true;
            }
            return bRueckgabe;
        }

        /// <summary>
        /// Returns a new list of place names sorted with the default string comparer, so callers
        /// can change it without touching _lstOrte.
        /// </summary>
        public IList<string> Orte
        {
            get 
            { 
                List<string> orte = new List<string>();
                foreach (Ortsdefinition ort in _lstOrte)
                {
                    orte.Add(ort.Name);
                }

                orte.Sort();
                return orte; 
            }
        }

        public int CountDatum
        {
            get { return this._lstBilddatum.Count; }
        }

        /// <summary>
        /// A sorted copy of the track names, in first-seen order before sorting.
        /// </summary>
        public IList<string> ListeTracks
        {
            get
            {
                List<string> tracks = new List<string>();
                foreach (string track in this._lstTracks)
                {
                    tracks.Add(track);
                }
                tracks.Sort();
                return tracks;
            }
        }
        /// <summary>
        /// A sorted copy of the days; being 10-character strings, they sort in text order.
        /// </summary>
        public IList<string> ListeBilddatum
        {
            get
            {
                List<string> daten = new List<string>();
                foreach (string datum in this._lstBilddatum)
                {
                    daten.Add(datum);
                }

                daten.Sort();
                return daten;
            }
        }

        /// <summary>
        /// Collects every place whose circle contains cord (distance up to and including Umkreis),
        /// then the geo name stored for cord, joined by commas. With places "A" and "B" matching
        /// and geo name "C", lstOrte becomes "A,B,C". Texts from AddIndividualLocations are not
        /// included. The trailing comma is cut only when something matched, so an empty result
        /// stays "".
        /// </summary>
        public Boolean OrteZuKoordinate(Coordinates.Coordinate cord, out string lstOrte)
        {
            lstOrte = "";
            Boolean bRueckgabe = false;
            foreach (Ortsdefinition ort in this._lstOrte)
            {
                if (cord.Distance(ort.Zentrum) <= ort.Umkreis)
                {
                    bRueckgabe = true;
                    lstOrte += ort.Name + ",";
                }
            }
            if (this._mapGeoLocation2Coordinate.ContainsKey(cord.ToString()))
            {
                bRueckgabe = true;
                lstOrte += this._mapGeoLocation2Coordinate[cord.ToString()] + ",";
            }

            if(bRueckgabe)
                lstOrte = lstOrte.Substring(0, lstOrte.Length - 1);
            return bRueckgabe;
        }

        /// <summary>
        /// Stores one text per coordinate, keyed by cord.ToString(); a later call for the same key
        /// replaces the earlier text.
        /// </summary>
        public void AddIndividualLocations(Coordinates.Coordinate cord, string Locations)
        {
            this._mapIndividualLocation2Coordinate[cord.ToString()] = Locations;
        }
        /// <summary>
        /// Uses the same keying for the geo name that OrteZuKoordinate and GeoName2Coordinate read.
        /// </summary>
        public void AddGeoLocation(Coordinates.Coordinate cord, string Location)
        {
            this._mapGeoLocation2Coordinate[cord.ToString()] = Location;
        }
        public string GeoName2Coordinate(Coordinates.Coordinate cord)
        {
            if (this._mapGeoLocation2Coordinate.ContainsKey(cord.ToString()))
                return this._mapGeoLocation2Coordinate[cord.ToString()];
            return "";
        }

        public string IndividualLocations2Coordinate(Coordinates.Coordinate cord)
        {
            if (this._mapIndividualLocation2Coordinate.ContainsKey(cord.ToString()))
                return this._mapIndividualLocation2Coordinate[cord.ToString()];
            return "";
        }
        /// <summary>
        /// Narrows the visible images to those with an assigned coordinate inside the place's
        /// circle. The current list is copied to _lstImagePathesCopy first, so after two filters in
        /// a row EntferneFilter restores only the state before the second one. Removal runs in a
        /// second loop because the first loop is enumerating the list being changed.
        /// </summary>
        public IEnumerator<ImagePosition> SetzeOrtFilter(Ortsdefinition ort)
        {
            List<ImagePosition> deleteImagePosition = new List<ImagePosition>();
            this._lstImagePathesCopy.Clear();
            /* Alle entfernen die indie Distance nicht reinpassen. */
            foreach (ImagePosition ip in this._lstImagePathes)
            {
                this._lstImagePathesCopy.Add(ip);
                Boolean bAdd = false;
                if (this._mapCoord2Path.ContainsKey(ip.Path))
                {
                    Coordinates.Coordinate cord = this._mapCoord2Path[ip.Path];
                    if (ort.Zentrum.Distance(cord) <= ort.Umkreis)
                    {
                        bAdd = true;
                    }
                }
                if(!bAdd)
                    deleteImagePosition.Add(ip);


            }
            foreach (ImagePosition ip in deleteImagePosition)
            {
                this._lstImagePathes.Remove(ip);
                this._lstBilddatum.Remove(ip.DateString);
            }
            this._bFilter = true;
            this._mapPositionOrig2Copy.Clear();
            int nI = 0;
            // _mapPositionOrig2Copy maps each remaining position to its rank in the filtered list:
            // if positions 2, 5 and 9 remain, it holds {2:0, 5:1, 9:2}. IndexMapper only checks
            // whether a position is a key.
            foreach (ImagePosition ip in this._lstImagePathes)
            {

                this._mapPositionOrig2Copy[ip.Position] = nI;
                nI++;
            }
            this.FireEventForCountChange();
            // The enumerator runs over the live _lstImagePathes, so any later change to that list
            // invalidates it.
            return this._lstImagePathes.GetEnumerator();
        }

        public Boolean FilterNurBilderMitKoordinaten
        {
            get { return this._bFilterNurBilderMitKoordinaten; }
        }
        /// <summary>
        /// Uses the same filtering scheme as SetzeOrtFilter, keeping every image that has a
        /// coordinate. It also raises FilterNurBilderMitKoordinaten, which EntferneFilter clears.
        /// </summary>
        public void SetzeFilterNurBilderMitKoordinaten()
        {
            List<ImagePosition> deleteImagePosition = new List<ImagePosition>();
            this._lstImagePathesCopy.Clear();
            /* Alle entfernen, die keine Koordinate haben. */
            foreach (ImagePosition ip in this._lstImagePathes)
            {
                this._lstImagePathesCopy.Add(ip);
                if (!this._mapCoord2Path.ContainsKey(ip.Path))
                {
                    deleteImagePosition.Add(ip);
                }
            }

            foreach (ImagePosition ip in deleteImagePosition)
            {
                this._lstImagePathes.Remove(ip);
                this._lstBilddatum.Remove(ip.DateString);
            }
            this._bFilter = true;
            this._mapPositionOrig2Copy.Clear();
            int nI = 0;
            foreach (ImagePosition ip in this._lstImagePathes)
            {
                this._mapPositionOrig2Copy[ip.Position] = nI;
                nI++;
            }
            this._bFilterNurBilderMitKoordinaten = true;
       }


        /// <summary>
        /// datum must be a 10-character day as produced by AddImagepath; an image with the unknown
        /// date "?" never matches it.
        /// </summary>
        public IEnumerator<ImagePosition> SetzeDatumFilter(string datum)
        {
            List<ImagePosition> deleteImagePosition = new List<ImagePosition>();
            this._lstImagePathesCopy.Clear();
            /* Alle entfernen, die nicht zum Datum passen. */
            foreach (ImagePosition ip in this._lstImagePathes)
            {
                this._lstImagePathesCopy.Add(ip);
                // An ordinal prefix test: with a 10-character datum, an image matches when its
                // date string begins with that day.
                if( !ip.DateString.StartsWith(datum, StringComparison.Ordinal))
                {
                    deleteImagePosition.Add(ip);
                }
            }

            foreach (ImagePosition ip in deleteImagePosition)
            {
                this._lstImagePathes.Remove(ip);
                this._lstBilddatum.Remove(ip.DateString);
            }
            this._bFilter = true;
            this._mapPositionOrig2Copy.Clear();
            int nI = 0;
            foreach (ImagePosition ip in this._lstImagePathes)
            {

                this._mapPositionOrig2Copy[ip.Position] = nI;
                nI++;
            }
            this.FireEventForCountChange();
            return this._lstImagePathes.GetEnumerator();
        }

        /// <summary>
        /// Puts back the list saved by the last filter and re-adds its days to _lstBilddatum,
        /// skipping days already present. The copy is kept, so a repeated call restores the same
        /// list again.
        /// </summary>
        public IEnumerator<ImagePosition> EntferneFilter()
        {
            this._lstImagePathes.Clear();
            foreach (ImagePosition ip in this._lstImagePathesCopy)
            {
                this._lstImagePathes.Add(ip);
                // The day list is rebuilt from the restored images; "?" marks an unknown date and
                // has no day.
                if (ip.DateString.Equals("?"))
                    continue;
                string tag = ip.DateString.Substring(0, 10);
                if (!this._lstBilddatum.Contains(tag))
                    this._lstBilddatum.Add(tag);
            }
            this._bFilterNurBilderMitKoordinaten = false;
            this.FireEventForCountChange();
            IEnumerator<ImagePosition> ie = this._lstImagePathes.GetEnumerator();
            this._bFilter = false;
            return ie;
        }
    }
}
