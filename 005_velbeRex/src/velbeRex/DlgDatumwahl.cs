namespace velbeRex {
    using System.Collections.Generic;

    /// <summary>
    /// Picks one photo date from the list (Bilder zu Datum).
    /// </summary>
    public class DlgDatumwahl : DlgListenwahl {
        public DlgDatumwahl(IList<string> daten) : base(daten, "bilder zu datum...") {
        }
    }
}
