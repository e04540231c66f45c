/*
 * Represents one serial protocol entry tied to a program protocol from the LZG configuration. It
 * carries enabled, write-enabled and time-sync flags, a protocol index, and one
 * additional-parameter wrapper per LZG additional parameter. The constructor registers the
 * wrappers as child entities owned by this entry and names the entry. It then fills each parameter
 * that has a limit with that limit's default, converted to the form the limit type uses: a bool
 * for flags, an entry name for enum-with-value, and a text form of the mask for flag sets.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public class CzgSerialProtocol : CZG.CZGElement<CzgSerialProtocolList>
    {
        /// <summary>
        /// This is the LZG protocol the entry is built from; the list filters and names entries by
        /// its flags.
        /// </summary>
        public LzgProgramProtocol LzgProgramProtocol { get; private set; }

        public CZG.ICzgParameter<bool> Enabled_Param { get; private set; }

        /// <summary>
        /// Включен ли данный протокол как "включен" в CzgConfig
        /// </summary>
        public bool Enabled
        {
            get { return GetCzgParameterValue<bool>(Enabled_Param); }
            set { SetCzgParameterValue(Enabled_Param, value); }
        }

        public CZG.ICzgParameter<int> ProtocolIndex_Param { get; private set; }

        /// <summary>
        /// Индекс, на который ссылается конкретный порт через параметр Interface.
        /// Задается вручную при модификации
        /// </summary>
        public int ProtocolIndex
        {
            get { return GetCzgParameterValue<int>(ProtocolIndex_Param); }
            set { SetCzgParameterValue(ProtocolIndex_Param, value); }

        }

        public CZG.ICzgParameter<bool> WriteEnabled_Param { get; private set; }

        /// <summary>
        /// Включен ли данный протокол как "Write enabled" в CzgConfig (отвечает за возможность записи в Регистр назначения)
        /// </summary>
        public bool WriteEnabled
        {
            get { return GetCzgParameterValue<bool>(WriteEnabled_Param); }
            set { SetCzgParameterValue(WriteEnabled_Param, value); }
        }

        public CZG.ICzgParameter<bool> ProgramSyncEnabled_Param { get; private set; }

        /// <summary>
        /// Включен ли данный протокол как "программная синхронизация времени" в CzgConfig
        /// </summary>
        public bool ProgramSyncEnabled
        {
            get { return GetCzgParameterValue<bool>(ProgramSyncEnabled_Param); }
            set { SetCzgParameterValue(ProgramSyncEnabled_Param, value); }
        }

        /// <summary>
        /// Дополнительные параметры
        /// </summary>
        public ReadOnlyCollection<CzgSerialProtocolAdditionalParameter> AdditionalParameters { get; private set; }

        public CzgSerialProtocol(LzgProgramProtocol lzgProgramProtocol, int count)
        {
            LzgProgramProtocol = lzgProgramProtocol;

            // The defaults are: enabled, protocol index 1, writing off and time sync on.
            Enabled_Param = CreateCzgParameter<bool>(true);
            ProtocolIndex_Param = CreateCzgParameter<int>(1);
            WriteEnabled_Param = CreateCzgParameter<bool>(false);
            ProgramSyncEnabled_Param = CreateCzgParameter(true);
            AdditionalParameters = LzgProgramProtocol.AdditionalParameters.Select(item => new CzgSerialProtocolAdditionalParameter(item)).ToList().AsReadOnly();

            foreach (var additionalParameter in AdditionalParameters)
            {
                // Registering each wrapper and setting its Owner ties it to this entry before any
                // default is assigned to it.
                this.RegisterChildEntity(additionalParameter);
                additionalParameter.Owner = this;
            }

            Name = lzgProgramProtocol.Name_Display;
            //если протокол поддерживает множественные клиенты, самостоятельно проставляем ему порядковый номер
            if (lzgProgramProtocol.IsModbusRTUClient) Name = Name + " " + (count + 1);

            foreach (var parameter in AdditionalParameters.Where(parameter => parameter.Limit != null))
            {
                parameter.Value = parameter.Limit.DefaultValue;

                // Limit types not listed here keep the raw default value.
                switch (parameter.Limit.LimitType)
                {
                    case LzgLimitType.Flag:
                        // Any default other than "0" becomes true; the value must be a string for
                        // the cast to succeed.
                        parameter.Value = !((string)parameter.Value).Equals("0");
                        break;
                    case LzgLimitType.EnumWithValue:
                        if (parameter.Limit is LzgLimitEnumWithValue)
                        {
                            var temp = parameter.Value;
                            // Takes the name of the first entry whose Value equals the default;
                            // without a match the raw default stays.
                            foreach (var enumWithValue in ((LzgLimitEnumWithValue)parameter.Limit).Values.Where(enumWithValue => temp.Equals(enumWithValue.Value)))
                            {
                                parameter.Value = enumWithValue.Name;
                                break;
                            }
                        }
                        break;
                    case LzgLimitType.FlagsSet:
                        var limitTemp = parameter.Limit as LzgLimitFlagsSet;
                        var strVal = string.Empty;
                        if (limitTemp != null && !string.IsNullOrEmpty((string)parameter.Value))
                        {
                            // The default is parsed as a decimal ulong mask, and ulong.Parse
                            // throws on other text; the limit then turns the mask into text. An
                            // empty default, or a limit of another class, leaves an empty string.
                            var mask = ulong.Parse((string)parameter.Value);
                            strVal = limitTemp.GetStringValueByMask(mask);
                        }
                        parameter.Value = strVal;
                        break;
                }

            }

            AcceptChanges();
        }

    }
}
