namespace Melrevio.Gate
{
    /// <summary>
    /// Folder kinds a client names (as a ushort) in file requests; GatePathes.GetFolderByDirType
    /// maps them to the Gate's folders, the IEC 103 file manager handles the WORK_GATE_TERM kinds.
    /// </summary>
    public enum DIR : ushort
    {
        Base = 0,
        Arc,
        ArcReg,
        Bin,
        Etc,
        Log,
        Net,
        Osc,
        Tmp,
        DalbeZa,
        DALBEZA_TMP,
        Cz0FactoryFile,
        Cz0TermFile,
        WORK_GATE_TERM,
        WORK_GATE_TERM_LOCAL
    }
}
