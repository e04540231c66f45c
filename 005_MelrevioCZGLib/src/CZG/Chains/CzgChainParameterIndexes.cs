namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Номера параметров элемента цепи в файле ЦЗГ (общие данные и реальная цепь).
    /// </summary>
    internal enum RealChainParameter
    {
        Name = 0,
        ChainType = 1,
        Oscillography = 2,
        Unknown = 3,
        Unknown2 = 4,
        SensorIndex = 5,
        OutputIndex = 6,
        ADCBlock = 7,
        PreciseADCChannel = 8,
        RoughADCChannel = 9
    }

    /// <summary>
    /// Номера параметров рассчитываемой цепи (после общих данных).
    /// </summary>
    internal enum CalculatedChainParameter
    {
        Function = 5,
        Operands = 6
    }

    /// <summary>
    /// Номера параметров квинтерной цепи (после общих данных).
    /// </summary>
    internal enum DecimationChainParameter
    {
        DecimationChain = 5,
        DecimationValue = 6
    }

    /// <summary>
    /// Номера параметров элемента вектора в файле ЦЗГ (общие данные и реальный вектор).
    /// </summary>
    internal enum RealVectorParameter
    {
        Name = 0,
        VectorType = 1,
        Nominal = 2,
        Transformation = 3,
        NominalGroup = 4,
        ArmVisible = 5,
        Unknown = 6,
        Unknown2 = 7,
        ChainIndex = 8,
        HarmonicNumber = 9,
        IncludeInSubset = 10,
        CyclicVector = 11,
        SamplesCount = 12
    }

    /// <summary>
    /// Номера параметров рассчитываемого вектора.
    /// </summary>
    internal enum CalculatedVectorParameter
    {
        IncludeInSubset = 8,
        CyclicVector = 9,
        Function = 10,
        Operands = 11
    }

    /// <summary>
    /// Номера параметров вектора защиты.
    /// </summary>
    internal enum ProtectVectorParameter
    {
        SensorInputValue = 8,
        SensorOutputValue = 9,
        SensorType = 10,
        IndicationCoeff = 11,
        DecimationCount = 12,
        Harmonic = 13,
        SensorMinValue = 14,
        SensorMaxValue = 15
    }

    /// <summary>
    /// Номер параметра виртуального вектора.
    /// </summary>
    internal enum VirtualVectorParameter
    {
        SourceSectorVector = 8
    }

    /// <summary>
    /// Номер параметра усредненного вектора.
    /// </summary>
    internal enum AverageVectorParameter
    {
        SourceVector = 8
    }
}
