namespace Arm4.View
{
    /// <summary>
    /// Тип сигнализации состояния ЦСП (CzgDspStateSignal.Type): 2 - авария, 1 - предупреждение,
    /// прочие - информация (as BlockDiagnosticsViewModel reads the defaults).
    /// </summary>
    static class CzgStateType
    {
        public const int Info = 0;
        public const int Warning = 1;
        public const int Error = 2;
    }

    /// <summary>
    /// Тип входа состояний блока SV (LzgCpuSvStates.Type): 0 - аналоговые (общие), 1 - дискретные по группам ASDU.
    /// </summary>
    static class LzgCpuSvTypeInputs
    {
        public const int Analog = 0;
        public const int Binary = 1;
    }

    /// <summary>Индексы суббуферов медленной логики (MemoryMap.*SlowLogicSubBuffers), по SubBufferType.</summary>
    static class SignalType
    {
        public const int State = (int)SubBufferType.OpControlState;
    }

    /// <summary>Значение программной накладки (ProgramLining.Value, сохраняется как 0 или 1).</summary>
    static class Discretnost
    {
        public const double negative = 0;
        public const double positive = 1;
    }
}
