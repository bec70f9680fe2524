/*
 * Converts between the language enum and two-letter lowercase codes; the two directions fall back
 * differently, since an unknown enum value gives "de" and an unknown code gives EN.
 */
using System;

namespace Einstellungen {
	public class Converter {
		public static string IsoCode2String(com.mivenia.resource.ISOCode code) {
			switch (code) {
				case com.mivenia.resource.ISOCode.DE:
					return "de";
				case com.mivenia.resource.ISOCode.EN:
					return "en";
				case com.mivenia.resource.ISOCode.ES:
					return "es";
				case com.mivenia.resource.ISOCode.IT:
					return "it";
				case com.mivenia.resource.ISOCode.FR:
					return "fr";
				default:
					return "de";
			}
		}

		/// <summary>
		/// Only the first two characters count, so "fr-CH" gives FR; a string shorter than two
		/// characters makes Substring throw.
		/// </summary>
		public static com.mivenia.resource.ISOCode String2IsoCode(string languageCode) {
			string shortCode = languageCode.Substring(0, 2);
				switch (shortCode) {
					case "de":
						return com.mivenia.resource.ISOCode.DE;
					case "en":
						return com.mivenia.resource.ISOCode.EN;
					case "es":
						return com.mivenia.resource.ISOCode.ES;
					case "it":
						return com.mivenia.resource.ISOCode.IT;
					case "fr":
						return com.mivenia.resource.ISOCode.FR;
					default:
						return com.mivenia.resource.ISOCode.EN;
				}
			}
	}
}
