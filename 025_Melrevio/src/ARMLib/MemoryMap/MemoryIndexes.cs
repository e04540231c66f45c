// Block numbers of the terminal's memory map as the files of 025 name them. MemMapManager counts
// blocks from 0 (block n of the AdrDSPSys.ini list is index n - 1, as Arm4's MemoryMapBuffers
// numbers them from 1: e.g. the switch registrator's events are 48 there and 47 here). A block
// whose number no file shows is NotShown: the indexer reports it as absent (null).
namespace Melrevio.ARMLib.MemoryMap
{
    internal static class MemMapIndex
    {
        /// <summary>Past any map: MemMapManager[NotShown] is null (block not present).</summary>
        public const int NotShown = int.MaxValue;
    }

    public enum BlockKind
    {
        AllConfigurationWriting = 3,    // команды управления страницей памяти настроек
        ResetServeIndication = 39,      // сброс БМРС (сброс индикации)
        ServerService = 85              // выходы наладки ПК (слово состояния), блок 86
    }

    public static class MemoryIndexes
    {
        public const int INPUT_TestRelay = 83;          // команды тестирования реле, блок 84
        public const int INPUT_TestRelay_DSP2191 = 83;
        public const int UI_NaladkaPCOut_86 = 85;
    }

    public static class ARMMemAdress
    {
        public const int WriteCommand = 110;  // идентификатор АРМ, Arm4's ArmIdentificator 111
        public const int Measures = MemMapIndex.NotShown;
    }

    public static class MemoryMapE3
    {
        public static class MemMapE3
        {
            public enum Device
            {
                ConfigDesc = 69,        // Arm4's ConfigDescription 70
                AnalogInputs = 70,      // the analogue inputs' description, Arm4's AnalogDescription 71 (their values are 71, LZGMemoryBlock.RG_AnalogInp_Values)
                ProtectsDescription = 73
            }
        }
    }

    public static class LZGBlockType
    {
        public const int TermInfo = 57;     // версии терминала, блок 58
        public const int Tranciever = 143;  // блок приёмопередатчика, блок 144
    }

    public static class MemMapRegisterType
    {
        public const int ACLBuffer = 105;
    }
}

namespace Melrevio.ARM
{
    public enum StartupMemInitClient
    {
        MinRmsValues = 43,
        DspTimeLabels = 86,
        DspNintDiagnostics = 87
    }
}
