using System;

namespace EXIFLib
{
    /// <summary>
    /// Dezimalbruch eines Werts für die EXIF-Rationals: Zähler über einer Zehnerpotenz, z.B.
    /// 12.34 → 1234/100, 12 → 12/1. Höchstens 7 Nachkommastellen, damit auch 180° noch in einen
    /// int passen; weitere Stellen werden gerundet.
    /// </summary>
    public class Bruch
    {
        private const int MaxNenner = 10000000;

        public int Numerator { get; }
        public int Denominator { get; }

        public Bruch(double wert)
        {
            Denominator = 1;
            // Die relative Schranke schluckt die Darstellungsfehler von double, z.B. 12.34 * 100 = 1234.0000000000002.
            while (Denominator < MaxNenner && Math.Abs(wert * Denominator - Math.Round(wert * Denominator)) > Math.Abs(wert * Denominator) * 1e-12)
            {
                Denominator *= 10;
            }
            Numerator = (int)Math.Round(wert * Denominator);
        }
    }
}
