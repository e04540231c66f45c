using System;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>
    /// Raised by the wait objects (config files, mail maker, file reader/writer) when all their files are done.
    /// </summary>
    public delegate void WaitComplete(object sender);

    /// <summary>
    /// Raised by GarbageCollectorObject when it collects the terminal's old files.
    /// </summary>
    public delegate void GarbageCollectorEventHandler(object sender, GarbageCollectorParamsEventArgs e);

    /// <summary>
    /// Raised by a terminal when the day of its DSP clock changes.
    /// </summary>
    public delegate void DayDspTimeChangeEventHandler(object sender);

    /// <summary>
    /// The program a terminal object runs in; some terminal functions depend on it.
    /// </summary>
    public enum TerminalHostApp
    {
        ARM,
        ARMCommon,
        ARMLAPNU,
        ARMUPASK,
        EventsCollector,
        JSClient,
        Melrevio,
        OpcDriver,
        Sybenor5,
        Sybenor8,
        TestSuiteDriver
    }

    /// <summary>
    /// Files a wait object or a form waits for; flags, so several can be awaited at once.
    /// </summary>
    [Flags]
    public enum WaitFiles : long
    {
        None = 0,
        CzgFile = 1L << 0,
        LzgFile = 1L << 1,
        DzgFile = 1L << 2,
        LzgXmlFile = 1L << 3,
        RsxXmlFile = 1L << 4,
        ShIniFile = 1L << 5,
        TreeDirFile = 1L << 6,
        RegFile = 1L << 7,
        RegDatFile = 1L << 8,
        OscillFile = 1L << 9,
        ArhFile = 1L << 10,
        BakConfFile = 1L << 11,
        BlockProgrammConfFile = 1L << 12,
        CidFile = 1L << 13,
        IcdFile = 1L << 14,
        DcfFile = 1L << 15,
        GateLogFile = 1L << 16,
        Line1LogFile = 1L << 17,
        LogFile = 1L << 18,
        LsfFile = 1L << 19,
        RswFile = 1L << 20,
        ServerConfFile = 1L << 21,
        TConfPrmFile = 1L << 22,
        TcontPrmFile = 1L << 23,
        TdBufWFile = 1L << 24,
        TdConfMlFile = 1L << 25,
        TdspNowFile = 1L << 26,
        UstDspFile = 1L << 27,
        XmlFile = 1L << 28,
        Xml = 1L << 29,
        ReadIcd = 1L << 30,
        SingleConfigFile = 1L << 31,
        TwoSoftwareFiles = 1L << 32,
        Unsorted = 1L << 33,
        WAIT_TXT_FILE = 1L << 34,
        WaitReg = 1L << 35,
        WaitRegDat = 1L << 36,
        WaitAll = WaitReg | WaitRegDat
    }
}
