using System;
using Atalasoft.Imaging.Metadata;

namespace velbeRex {
	/// <summary>
	/// Ein Hilfsklasse, die dabei hilft Exif-Metadaten, wie Daten und
	/// Zeichenfolgen auf eine entsprechende Weise anzuzeigen.
	/// </summary>
	public class ExifTagExtended : ExifTag {

		public ExifTagExtended(ExifTag tag) : base(tag.ID, tag.Ifd, tag.Data, tag.Type) {}
		/// <summary>
		/// Data, fromatted as a string suitable for display if the Data field itself
		/// is not appropriate.
		/// </summary>
		public string DataString {
			get {
				string ds = "";
				if (Data.GetType().IsArray) {
					// if the data is an array, use commas to separate items
					System.Array dataArray = (System.Array)Data;
					// Only the first 8 array items are shown; for 12 items the text is the first 8
					// joined by ", " plus "...".
					int n = Math.Min(dataArray.Length, 8);    // limit display length
					for (int i = 0; i < n; i++) {
						ds += dataArray.GetValue(i).ToString();
						if (i != (n - 1)) ds += ", ";
					}
					if (dataArray.Length > 8) ds += "...";
				} else {
					// take priniting from the default ToString method
					string s = this.ToString();
					// Keeps the text after the first ": " of ToString(); the +2 skips the colon
					// and the following space.
					ds = s.Substring(s.IndexOf(":", 0) + 2);
				}
				return ds;
			}
			set {     // some arrays shouldn't be editable   
				// Array data can only be displayed, so setting it throws; scalar data takes the
				// string value directly.
				if (Data.GetType().IsArray) {
					throw new NotImplementedException("This demo does not implement editing of array tag items.");
				}
				Data = value;
			}
		}
    } // ExifTagExtended
}
