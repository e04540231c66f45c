namespace Melrevio.CZGLib.CZG2 {
    /// <summary>
    /// No explicit values, so RPA is 0 and ACS is 1.
    /// </summary>
    public enum Belonging : int {
        RPA, ACS,
        General // named by 031's LogicElementsEditor2
    }
}
