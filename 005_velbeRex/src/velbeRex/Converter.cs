/*
 * Converts between ISOCode values and two-letter lowercase language strings in both directions,
 * with a fallback for unmatched input that differs per direction: "de" one way, EN the other.
 */
namespace velbeRex {
    using com.mivenia.resource;
    using System;

    public class Converter {
        public static string ISOCode2String(ISOCode code) {
            switch (code) {
                case ISOCode.DE:
                    return "de";

                case ISOCode.EN:
                    return "en";

                case ISOCode.ES:
                    return "es";

                case ISOCode.IT:
                    return "it";

                case ISOCode.FR:
                    return "fr";
            }
            // Any enum value outside the five cases yields "de", so converting it back gives DE
            // rather than its own value.
            return "de";
        }

        public static ISOCode String2ISOCode(string languageCode) {
            string shortCode;
            // A code shorter than two characters has no prefix to compare and yields EN.
            if ((shortCode = languageCode.Length < 2 ? null : languageCode.Substring(0, 2)) != null) {
                switch (shortCode) {
                    case "de":
                        return ISOCode.DE;

                    case "en":
                        return ISOCode.EN;

                    case "es":
                        return ISOCode.ES;

                    case "it":
                        return ISOCode.IT;

                    case "fr":
                        return ISOCode.FR;
                }
            }
            return ISOCode.EN;
        }
    }
}
