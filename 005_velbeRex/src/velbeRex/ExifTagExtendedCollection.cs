using System.Collections.Generic;
using Atalasoft.Imaging.Metadata;

namespace velbeRex {
	/// <summary>
	/// Die Exif-Tags einer ExifCollection als ExifTagExtended, in der Reihenfolge der Datei.
	/// </summary>
	public class ExifTagExtendedCollection : List<ExifTagExtended> {

		public ExifTagExtendedCollection(ExifCollection tags) {
			foreach (ExifTag tag in tags) {
				Add(new ExifTagExtended(tag));
			}
		}
	} // ExifTagExtendedCollection
}
