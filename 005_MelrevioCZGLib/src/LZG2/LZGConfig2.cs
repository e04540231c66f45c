/*
 * Loads several kinds of LZG2 configuration components and reports which features a configuration
 * version supports. The linear filter and power amplifier block lists override LoadBlock to read
 * names and extra fields after the base block loading. Small ILZGComponentLoadAlgorithm classes
 * cast the generic component to the concrete list and pass it to that list's loader. Each
 * version-specific config loader calls the previous version's Load first and then reads the
 * components added in its own version, in a fixed order. Other algorithms fill signal lists keyed
 * "1".."n" from the reader, or add fields to elements that a base loader has already created.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// List of linear filter blocks, registered under the block type Module_LinearFilter.
    /// </summary>
    public class LzgLinearFilterBlocksList : LzgBlockListBase<LzgLinearFilterBlock>
    {
        public LzgLinearFilterBlocksList(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_LinearFilter)

        {
        }
        /// <summary>
        /// Runs the base block loading first, then reads the Russian and English names from
        /// parameters 0 and 1 and the threshold delay from parameter 7, defaulting to 0.
        /// </summary>
        protected override void LoadBlock(IETALElementReader elementReader, LzgLinearFilterBlock block)
        {
            base.LoadBlock(elementReader, block);

            block.Name_Param.Ru = elementReader.Parameter(0).AsString();
            block.Name_Param.En = elementReader.Parameter(1).AsString();

            block.TimeDelayThresholdSignal = elementReader.Parameter(7).AsInt(0);
        }
    }

    [Serializable]
    public class LzgLinearFilterBlock : LzgDigitalBlock
    {
        public int TimeDelayThresholdSignal { get; set; }

        public LzgLinearFilterBlock()
            : base(LzgBlockType2.Module_LinearFilter)
        {
        }
    }

     /// <summary>
     /// Uses a direct cast, so a component of another type throws InvalidCastException instead of
     /// being skipped.
     /// </summary>
     public class LzgLinearFilterLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, Melrevio.CZGLib.LZG.LzgComponent component)
        {
            this.Load(lzgReader, (LzgLinearFilterBlocksList)component);
        }

        protected void Load(IETALReader lzgReader, LzgLinearFilterBlocksList linearFilterBlocksList)
        {
            linearFilterBlocksList.Load(lzgReader);
        }
    }

    /// <summary>
    /// Power amplifier blocks, registered under Module_PowerAmplifier.
    /// </summary>
    public class LzgPowerAmplifierBlocksList : LzgBlockListBase<LzgPowerAmplifierBlock>
    {
        public LzgPowerAmplifierBlocksList(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_PowerAmplifier)

        {
        }
        /// <summary>
        /// Same pattern as the linear filter list but with no extra field: only the two names are
        /// read after base loading.
        /// </summary>
        protected override void LoadBlock(IETALElementReader elementReader, LzgPowerAmplifierBlock block)
        {
            base.LoadBlock(elementReader, block);

            block.Name_Param.Ru = elementReader.Parameter(0).AsString();
            block.Name_Param.En = elementReader.Parameter(1).AsString();
        }
    }

    [Serializable]
    public class LzgPowerAmplifierBlock : LzgDigitalBlock
    {
        public LzgPowerAmplifierBlock()
            : base(LzgBlockType2.Module_PowerAmplifier)
        {
        }
    }

    public class LzgPowerAmplifierLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, Melrevio.CZGLib.LZG.LzgComponent component)
        {
            this.Load(lzgReader, (LzgPowerAmplifierBlocksList)component);
        }

        protected void Load(IETALReader lzgReader, LzgPowerAmplifierBlocksList PowerAmplifierBlocksList)
        {
            PowerAmplifierBlocksList.Load(lzgReader);
        }
    }

    /// <summary>
    /// Feature checks that compare LZGVersion with version strings through CZGVersion's operators;
    /// several of them stop below 5.0.0.0.
    /// </summary>
    public static class LzgConfig2Extension
    {
        /// <summary>
        /// Функция, определяющая возможность параметра BinaryOutputModuleVariant - настройка варианта выходных дискретных сигналов для
        /// шаблона блока "Блок выходных дискретных сигнало [версия 2018 г.]"
        /// </summary>
        public static Boolean SupportProgrammableDITemplates(this LzgConfig2 lzgConfig)
        {
            // SupportProgrammableDITemplates
            return lzgConfig.LZGVersion >= "4.1.1.0" && lzgConfig.LZGVersion != "5.0.0.0" && lzgConfig.LZGVersion != "5.0.0.1";
        }

        /// <summary>
        /// Функция, определяющая поддержку кастомных дискретных сигналов
        /// </summary>
        public static Boolean SupportCustomDiscreteInputs(this LzgConfig2 lzgConfig)
        {
            // SupportCustomDiscreteInputs
            return lzgConfig.LZGVersion >= "4.1.1.1" && lzgConfig.LZGVersion < "5.0.0.0";
        }

        /// <summary>
        /// Функция, определяющая поддержку передачи данных в ОЗУ по цепочке Comtrade->DIP->90XX
        /// </summary>
        public static Boolean SupportReservedDiscreteInputsBuffer(this LzgConfig2 lzgConfig)
        {
            // SupportReservedDiscreteInputsBuffer
            return lzgConfig.LZGVersion >= "4.1.1.1" && lzgConfig.LZGVersion < "5.0.0.0";
        }

        public static Boolean SupportIec104Server(this LzgConfig2 lzgConfig)
        {
            // SupportIec104Server
            return lzgConfig.LZGVersion >= "4.1.1.3";
        }

        public static Boolean SpecificExtStateBits(this LzgConfig2 lzgConfig)
        {
            // SpecificExtStateBits
            return lzgConfig.LZGVersion >= "4.1.1.2" && lzgConfig.LZGVersion < "5.0.0.0";
        }

        public static Boolean LocalizationResourcesAvailable(this LzgConfig2 lzgConfig)
        {
            // LocalizationResourcesAvailable
            return lzgConfig.LZGVersion >= "4.1.0.9";
        }

        public static Boolean IsBlockDiagnosticsRegistrationSupported(this LzgConfig2 lzgConfig)
        {
            // IsBlockDiagnosticsRegistrationSupported
            return lzgConfig.LZGVersion >= "4.1.1.2" && lzgConfig.LZGVersion < "5.0.0.0";
        }

        public static Boolean ServiceSignalsChanged(this LzgConfig2 lzgConfig)
        {
            // ServiceSignalsChanged
            return lzgConfig.LZGVersion >= "4.1.1.1";
        }

        public static Boolean SupportInternalDspCommands(this LzgConfig2 lzgConfig)
        {
            // SupportInternalDspCommands
            return (lzgConfig.LZGVersion >= "4.1.1.1" && lzgConfig.LZGVersion < "5.0.0.0") || lzgConfig.LZGVersion >= "5.0.0.3";
        }

        public static Boolean SupportCustomDigitalInputsForSupplyControlUnit(this LzgConfig2 lzgConfig)
        {
            return lzgConfig.LZGVersion > "4.1.0.9" && lzgConfig.LZGVersion < "5.0.0.0";
        }
    }

    internal class LZGConfigLoadAlgorithm_4_1_1_3 : LZGConfigLoadAlgorithm_4_1_1_2
    {
        public static Boolean LZGVersionSupported(CZGVersion lzgVersion)
        {
            return lzgVersion == "4.1.1.3";
        }

        /// <summary>
        /// Загрузка файла конфигурации АСДТУ (SADT) версии 4.1.1.3
        /// </summary>
        public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
        {
            base.Load(lzgReader, lzgConfig);

            GetPowerAmpliferSignalLoadAlgorithm().Load(lzgReader, lzgConfig.PowerAmpliferSignalList);

            lzgConfig.DigitalProcessBlock.Load(lzgReader);
            lzgConfig.LineInterfaceBlock.Load(lzgReader);
        }

        /// <summary>
        /// Lets a subclass supply a different loader for the power amplifier signal list without
        /// overriding Load.
        /// </summary>
        protected virtual ILZGComponentLoadAlgorithm GetPowerAmpliferSignalLoadAlgorithm()
        {
            return new LzgPowerAmpliferSignalLoadAlgorithm();
        }
    }

    internal class LZGConfigLoadAlgorithm_4_1_1_4 : LZGConfigLoadAlgorithm_4_1_1_3
    {
        /// <summary>
        /// Загрузка файла конфигурации АСДТУ (SADT) версии 4.1.1.4
        /// </summary>
        public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
        {
            base.Load(lzgReader, lzgConfig);

            // Загрузка параметров сз дискретным связям
            lzgConfig.SmvBlocksSignalStates.Load(lzgReader);
            lzgConfig.SmvBlocksSignalStates.SmvSignalGroupValueList.Load(lzgReader);
        }

        public new static Boolean LZGVersionSupported(CZGVersion lzgVersion)
        {
            return lzgVersion == "4.1.1.4";
        }
    }

    /// <summary>
    /// Алгоритм загрузки выходных дискретных сигналов для версии 4.1.1.2, 4.1.1.3
    /// </summary>
    public class LzgDigitalOutputsBlocksLoadAlgorithm_4_1_1_2 : ILZGComponentLoadAlgorithm
    {
        /// <summary>
        /// Uses as with a null check, so a component of another type is ignored instead of
        /// throwing.
        /// </summary>
        public void Load(IETALReader lzgReader, Melrevio.CZGLib.LZG.LzgComponent component)
        {
            var inpOutBlocksList = component as LzgDigitalOutputsBlocksList;
            if (inpOutBlocksList != null) Load(lzgReader, inpOutBlocksList);
        }

        /// <summary>
        /// Загрузка шаблонов "Блока выходного дискретного сигнала"
        /// </summary>
        protected void Load(IETALReader lzgReader, LzgDigitalOutputsBlocksList InpOutBlockList)
        {
            String componentName = InpOutBlockList.ComponentName;
            foreach (var descrete_Signal_Block in InpOutBlockList)
            {
                // Parameter 13 counts extra file entries that come before the block count in the
                // row; with 2 such entries AddedBlockCount is read from parameter 16, with none
                // from parameter 14, and it defaults to 1.
                int countFilesExt = lzgReader.ReadElementParameterAsInt(componentName, descrete_Signal_Block.Id, 13, 0);
                descrete_Signal_Block.AddedBlockCount = lzgReader.ReadElementParameterAsInt(componentName, descrete_Signal_Block.Id, 14 + countFilesExt, 1);
            }
        }
    }

    internal class LzgEthernetInterfaceListLoadAlgorithm_4_1_1_2 : LzgEthernetInterfaceListLoadAlgorithm_4_1_1_1
    {
        protected override void Load(IETALReader lzgReader, LzgEthernetInterfaceList ethernetInterfaceList)
        {
            base.Load(lzgReader, ethernetInterfaceList);

            // 13.05.2021
            // В LZG Ethernet Интерфейса №4 и №5 добавлены радиокнопки, которые указывают, в какой порт положить gateWay адрес
            var countRadioButton = ethernetInterfaceList.Owner.LimitsList.Count(x => x.LimitType == LzgLimitType.RadioButton);

            // The flags are set only when at least as many interfaces were loaded as there are
            // radio-button limits; indices 3 and 4 are the fourth and fifth interfaces, and each
            // is set only if it exists.
            if (ethernetInterfaceList.Count >= countRadioButton)
            {
                // A missing limit falls back to "0", so the flag is true only when the limit's
                // default value is exactly "1".
                if (ethernetInterfaceList.Count > 3)
                    ethernetInterfaceList[3].IsActiveGateWay = (ethernetInterfaceList.Owner.LimitsList["EthernetInterface4_3"]?.DefaultValue ?? "0").Equals("1");
                if (ethernetInterfaceList.Count > 4)
                    ethernetInterfaceList[4].IsActiveGateWay = (ethernetInterfaceList.Owner.LimitsList["EthernetInterface5_3"]?.DefaultValue ?? "0").Equals("1");
            }
        }
    }

    /// <summary>
    /// Power amplifier signal templates, stored under the component "PowerAmpliferSignals".
    /// </summary>
    [Serializable]
    public class LzgPowerAmpliferSignalList : LzgElementListComponent2<LzgPowerAmpliferSignal>
    {
        private const String _componentName = "PowerAmpliferSignals";

        public override String ComponentName
        {
            get { return _componentName; }
        }

        public LzgPowerAmpliferSignalList(LzgConfig2 owner)
            : base(owner)
        {
        }
    }

    [Serializable]
    public class LzgPowerAmpliferSignal : Melrevio.CZGLib.LZG.LzgElement<LzgPowerAmpliferSignalList>
    {
    }

    internal class LzgPowerAmpliferSignalLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, Melrevio.CZGLib.LZG.LzgComponent component)
        {
            Load(lzgReader, (LzgPowerAmpliferSignalList)component);
        }

        /// <summary>
        /// Keys run 1..n from Enumerable.Range, so a count of 0 loads nothing, and a negative count
        /// makes Range throw ArgumentOutOfRangeException.
        /// </summary>
        protected virtual void Load(IETALReader lzgLoader, LzgPowerAmpliferSignalList powerAmpliferSignalList)
        {
            // Загрузка шаблонов "Блок Сигналы усилителя мощности"
            String componentName = powerAmpliferSignalList.ComponentName;
            int templatesCount = lzgLoader.GetElementsCount(componentName);
            foreach (int groupKey in Enumerable.Range(1, templatesCount))
            {
                LzgPowerAmpliferSignal powerAmpliferSignal = new LzgPowerAmpliferSignal();

                // Parameters 0 and 1 give the Russian and English names, with empty text when a
                // value is absent.
                powerAmpliferSignal.Name_Param.Ru = lzgLoader.ReadElementParameterAsString(componentName, groupKey, 0, String.Empty);
                powerAmpliferSignal.Name_Param.En = lzgLoader.ReadElementParameterAsString(componentName, groupKey, 1, String.Empty);

                // The signal is added to the list before the resource read below, which receives
                // the same Name_Param object.
                powerAmpliferSignalList.Add(powerAmpliferSignal);

                lzgLoader.ReadElementNamedParameterFromResource(componentName, groupKey, 0, string.Empty, powerAmpliferSignal.Name_Param);
            }
        }
    }

    internal class LzgWaveFaultDiscreteOutputsSignalLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, Melrevio.CZGLib.LZG.LzgComponent component)
        {
            this.Load(lzgReader, (LzgWaveFaultDiscreteOutputsSignalList)component);
        }

        /// <summary>
        /// The loop counter starts at 0 while reader keys are 1-based, hence groupKey + 1; the
        /// element count is read once into i.
        /// </summary>
        protected void Load(IETALReader lzgReader, LzgWaveFaultDiscreteOutputsSignalList manufactureInformationList)
        {
            String componentName = manufactureInformationList.ComponentName;
            for (int i = lzgReader.GetElementsCount(componentName), groupKey = 0; groupKey < i; groupKey++)
            {
                var additionalInformation = new LzgWaveFaultDiscreteOutputsSignal()
                {
                    Data_Param = new LZGLangStringParameter(lzgReader.ReadElementParameterAsString(componentName, groupKey + 1, 0, string.Empty), "", "")
                };
                manufactureInformationList.Add(additionalInformation);

                // Addresses the element by list position groupKey, which is the element just added
                // only if the list was empty when loading began.
                lzgReader.ReadElementNamedParameterFromResource(componentName, groupKey + 1, 0, string.Empty,
                   manufactureInformationList[groupKey].Data_Param);
            }
        }
    }

    internal class LzgWaveFaultDiscreteInputsSignalLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, Melrevio.CZGLib.LZG.LzgComponent component)
        {
            this.Load(lzgReader, (LzgWaveFaultDiscreteInputsSignalList)component);
        }

        /// <summary>
        /// Same steps as the output signal loader, but for the "Signals_BinaryInputTwfl" component,
        /// and it has the same reliance on the list starting empty.
        /// </summary>
        protected void Load(IETALReader lzgReader, LzgWaveFaultDiscreteInputsSignalList manufactureInformationList)
        {
            String componentName = manufactureInformationList.ComponentName;
            for (int i = lzgReader.GetElementsCount(componentName), groupKey = 0; groupKey < i; groupKey++)
            {
                var additionalInformation = new LzgWaveFaultDiscreteInputsSignal()
                {
                    Data_Param = new LZGLangStringParameter(lzgReader.ReadElementParameterAsString(componentName, groupKey + 1, 0, string.Empty), "", "")
                };
                manufactureInformationList.Add(additionalInformation);

                lzgReader.ReadElementNamedParameterFromResource(componentName, groupKey + 1, 0, string.Empty,
                   manufactureInformationList[groupKey].Data_Param);
            }
        }
    }

    [Serializable]
    public class LzgWaveFaultDiscreteOutputsSignalList : LzgElementListComponent2<LzgWaveFaultDiscreteOutputsSignal>
    {
        public LzgWaveFaultDiscreteOutputsSignalList(LzgConfig2 owner)
              : base(owner)
        {
        }
        public override String ComponentName
        {
            get { return "Signals_BinaryOutputTwfl"; }
        }
    }

    /// <summary>
    /// Each output signal carries one localized text, Data, stored in Data_Param.
    /// </summary>
    [Serializable]
    public class LzgWaveFaultDiscreteOutputsSignal : Melrevio.CZGLib.LZG.LzgElement<LzgWaveFaultDiscreteOutputsSignalList>
    {
        public String Data
        {
            get { return Melrevio.CZGLib.LZG.LzgObject.GetLzgLangStringParameterValue(Data_Param); }
            set { Melrevio.CZGLib.LZG.LzgObject.SetLzgLangStringParameterValue(Data_Param, value); }
        }

        public LZGLangStringParameter Data_Param = new LZGLangStringParameter("", "", "");
    }


    [Serializable]
    public class LzgWaveFaultDiscreteInputsSignalList : LzgElementListComponent2<LzgWaveFaultDiscreteInputsSignal>
    {
        public LzgWaveFaultDiscreteInputsSignalList(LzgConfig2 owner)
              : base(owner)
        {
        }
        public override String ComponentName
        {
            get { return "Signals_BinaryInputTwfl"; }
        }
    }

    [Serializable]
    public class LzgWaveFaultDiscreteInputsSignal : Melrevio.CZGLib.LZG.LzgElement<LzgWaveFaultDiscreteInputsSignalList>
    {
        public String Data
        {
            get { return Melrevio.CZGLib.LZG.LzgObject.GetLzgLangStringParameterValue(Data_Param); }
            set { Melrevio.CZGLib.LZG.LzgObject.SetLzgLangStringParameterValue(Data_Param, value); }
        }

        public LZGLangStringParameter Data_Param = new LZGLangStringParameter("", "", "");
    }

    /// <summary>
    /// Adds five export flags to the internal DSP commands that the base loader created.
    /// </summary>
    internal class LzgInternalDspCommandLoadAlgorithm_4_1_1_2 : LzgInternalDspCommandLoadAlgorithm
    {
        protected override void Load(IETALReader lzgReader, LzgInternalDspCommandList internalDspList)
        {
            base.Load(lzgReader, internalDspList);

            String componentName = internalDspList.ComponentName;
            // Pairs list position i with reader key i + 1, so it relies on the base having loaded
            // the commands in key order into an empty list.
            for (int i = 0; i < internalDspList.Count; i++)
            {
                int groupKey = i + 1;

                LzgInternalDspCommand internalDspCommand = internalDspList[i];
                // Parameters 13 to 17 map to the RPA export, BC export, Ski, WaveDLL and DIO
                // flags, each defaulting to false.
                internalDspCommand.SignalRPAExport = lzgReader.ReadElementParameterAsBool(componentName, groupKey, 13, false);
                internalDspCommand.SignalBCExport = lzgReader.ReadElementParameterAsBool(componentName, groupKey, 14, false);
                internalDspCommand.SignalSki = lzgReader.ReadElementParameterAsBool(componentName, groupKey, 15, false);
                internalDspCommand.SignalWaveDLL = lzgReader.ReadElementParameterAsBool(componentName, groupKey, 16, false);
                internalDspCommand.SignalDIO = lzgReader.ReadElementParameterAsBool(componentName, groupKey, 17, false);
            }
        }
    }
}
