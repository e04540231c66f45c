using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>Глобальные параметры среды конфигурации (индексы EnvironmentParam).</summary>
    public enum GlobalMeasuringType
    {
        /// <summary>Номер набора (папки набора) уставок.</summary>
        SET_NUMBER
    }

    public partial class CzgConfig2
    {
        /// <summary>Параметры среды конфигурации, по GlobalMeasuringType.</summary>
        public CzgEnvironments Environments { get; } = new CzgEnvironments();
    }

    public class CzgEnvironments
    {
        public EnvironmentData Environment { get; } = new EnvironmentData();

        public class EnvironmentData
        {
            public EnvironmentParamsData EvironmentParams { get; } = new EnvironmentParamsData();
        }

        public class EnvironmentParamsData
        {
            public EnvironmentParamList EnvironmentParam { get; } = new EnvironmentParamList();
        }

        /// <summary>Параметры по индексу; параметр, который не задан, читается со значением 0.</summary>
        public class EnvironmentParamList : Dictionary<uint, EnvironmentParamData>
        {
            public new EnvironmentParamData this[uint index]
            {
                get
                {
                    EnvironmentParamData param;
                    if (!TryGetValue(index, out param))
                        Add(index, param = new EnvironmentParamData());
                    return param;
                }
                set { base[index] = value; }
            }
        }

        public class EnvironmentParamData
        {
            public EnvironmentValue Current { get; } = new EnvironmentValue();
        }

        public class EnvironmentValue
        {
            public double Value { get; set; }
        }
    }
}
