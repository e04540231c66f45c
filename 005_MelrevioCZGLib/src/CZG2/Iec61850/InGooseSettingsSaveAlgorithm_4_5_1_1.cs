using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsSaveAlgorithm_4_5_1_1 : InGooseSettingsSaveAlgorithm_4_5_0_9
    {
        /// <summary>
        /// Prefix for the per-entry element names in the input description sections, giving keys
        /// such as Input1 and Input2.
        /// </summary>
        private const string input = "Input";

        protected override void SaveComponentData(IETALSectionWriter componentWriter, 
            InGooseSettings czgComponent)
        {
            // The inherited content is written before the extra sections, so the extra sections
            // follow it in the output.
            base.SaveComponentData(componentWriter, czgComponent);

            // Запись описания экстернал-референсов входов.
            foreach (var inGoose in czgComponent.PacketSettings)
            {
                WriteInputsExtRefs(componentWriter, inGoose);
            }

            // Сохранение параметров ДУ-сигналов.
            const string diagSignalsSectionName = "GooseInDiagSignals";
            componentWriter.DocumentWriter.NewComponentPart(diagSignalsSectionName);
            var sectionWriter = componentWriter.DocumentWriter.WriteSection(diagSignalsSectionName);
            // Elements of this section are keyed by each packet's position in PacketSettings,
            // starting at 1.
            SaveGooseInDiagSignals(sectionWriter, czgComponent.PacketSettings);
        }

        protected virtual void SaveGooseInDiagSignals(IETALSectionWriter sectionWriter, PacketSettingsList settingsList)
        {
            for (int i = 0; i < settingsList.Count; i++)
            {
                InGoosePacketSettings inGoosePS = settingsList[i];
                // Element keys are 1-based, so the first packet in the list goes under element 1.
                IETALElementWriter elementWriter = sectionWriter.WriteElement(i + 1);
                SaveGooseInDiagSignal(elementWriter, inGoosePS);
            }
        }

        protected virtual void SaveGooseInDiagSignal(IETALElementWriter elementWriter, InGoosePacketSettings inGoose)
        {
            elementWriter.WriteParameter(0, inGoose.Name);
            // Parameter 1 is always written as zero here.
            elementWriter.WriteParameter(1, 0);

            elementWriter.WriteParameter(2, inGoose.Index + 1);
            CzgConfig2 czgConfig = OwnerHelper.GetOwner<CzgConfig2>(inGoose);

            // Without an owning config only parameters 0 to 2 are written, and the IMOS-based and
            // validity-block parameters are omitted.
            if (czgConfig == null)
                return;

            // Определение индекса сигнала в МИОС.
            // Если он есть.
            CzgImos2 imos = czgConfig.Matrix.ImosList.FirstOrDefault(x =>
                {
                    CzgInGooseValiditySignal inValGoose = x.DiscreteSignal as CzgInGooseValiditySignal;
                    return inValGoose != null && inValGoose.Signal == inGoose;
                });

            // Parameter 3 is written only when a validity IMOS exists. Its value is the 1-based
            // position of the matching slow logic input among the bool-typed inputs. For example,
            // the third bool input gives 3. The value is 0 when no input uses that IMOS, and also
            // when the input is not bool-typed, because IndexOf then returns -1.
            if (imos != null)
            {
                var input = czgConfig.SlowLogicInputs.FirstOrDefault(x => x.Imos == imos);
                elementWriter.WriteParameter(3, input == null ? 0 
                    : czgConfig.SlowLogicInputs.
                        Where(x => x.SignalType == LogicSignalType.@bool).
                        ToList().
                        IndexOf(input) + 1);
            }

            // Индекскы блоков, к которым привязан сигнал достоверности.
            elementWriter.WriteParameter(4, inGoose.ValiditySignal.Block1 == null ? 0
                : inGoose.ValiditySignal.Block1.Index + 1);
            // Parameter 4 above is the 1-based index of the validity signal's first block, or 0
            // when it is unset; parameter 5 is its bit index as stored.
            elementWriter.WriteParameter(5, inGoose.ValiditySignal.BitIndex1);
        }

        protected override void SaveInGoosePacketDataSettings(IETALSectionWriter componentWriter, 
            InGoosePacketSettings inGoosePacketSettings)
        {
            // The inherited data-entry parameters are written first; this override then writes its
            // own element for each data entry.
            base.SaveInGoosePacketDataSettings(componentWriter, inGoosePacketSettings);

            // Element keys start at 1 and advance once per data entry, including entries that are
            // later skipped.
            int entryIndex = 1;

            // Получение политов ввода.
            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(inGoosePacketSettings);

            if (config == null)
                return;

            // Список МИОС сигналов GOOSE
            List<CzgImos2> inGooseImos = config.Matrix.ImosList.Where(x => 
                x.DiscreteSignal is CzgInGooseSignal).ToList();

            foreach (var dataEntry in inGoosePacketSettings.DataEntries)
            {
                var entryWriter = componentWriter.
                    WriteElement((entryIndex++).ToString(System.Threading.Thread.CurrentThread.CurrentCulture)).
                    WriteParameter(0, (int)dataEntry.DataType);

                // Получение миоса.
                CzgImos2 imos = inGooseImos.FirstOrDefault(x =>
                    (x.DiscreteSignal as CzgInGooseSignal).Signal == dataEntry);
                // The imos != null check stops a null IMOS from matching inputs whose Imos is also
                // null. Entries without a GOOSE IMOS therefore get no logic input and are skipped
                // after parameter 0.
                CzgSlowLogicInputItem logicInput = config.SlowLogicInputs
                    .FirstOrDefault(inp => inp.Imos == imos && imos != null);

                if (logicInput == null)
                    continue;

                string type = string.Empty;
                switch (dataEntry.DataType)
                {
                    case InGoosePacketDataEntryType.@bool:
                    case InGoosePacketDataEntryType.sps:
                        type = "000";
                        break;
                    case InGoosePacketDataEntryType.bitstring2:
                    case InGoosePacketDataEntryType.dps:
                        type = "001";
                        break;
                    case InGoosePacketDataEntryType.@float:
                        type = "002";
                        break;
                    // Entries of other types, such as int, leave through continue, so they also
                    // get only parameter 0.
                    default:
                        continue;
                }

                entryWriter.WriteParameter(23, type);
                // Parameter 24 is the 0-based position of the logic input among the inputs of the
                // same signal type, unlike the 1-based index in the diagnostic section; the first
                // input of its type gives 0.
                int logicIndex = config.SlowLogicInputs.
                    Where(x => x.SignalType == logicInput.SignalType).
                    ToList().
                    IndexOf(logicInput);
                entryWriter.WriteParameter(24, logicIndex);
            }
        }
        
        #region Работа с описанием входов.

        /// <summary>
        /// Opens a section named after the packet and registers it as an InputDescription component
        /// part. It then adds one element for each data entry that has an external reference.
        /// </summary>
        private void WriteInputsExtRefs(IETALSectionWriter componentWriter, 
            InGoosePacketSettings inGoosePacketSettings)
        {
            string sectionName = inGoosePacketSettings.Name;
            var elementWriter = componentWriter.DocumentWriter.WriteSection(sectionName);
            elementWriter.DocumentWriter.NewComponentPart(sectionName, "InputDescription");

            foreach (var dataEntry in inGoosePacketSettings.DataEntries)
            {
                WriteInputsExtRef(elementWriter, dataEntry);
            }
        }

        protected virtual void WriteInputsExtRef(IETALSectionWriter elementWriter,
            InGoosePacketDataEntry dataEntry)
        {
            var extRef = dataEntry.ExternalReference;

            // Entries without an external reference produce no element.
            if (extRef == null)
                return;
            
            // Names follow the entry's 0-based Index, so Index 0 gives Input1.
            string elementName = input + (dataEntry.Index + 1);
            elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
                elementName, 0, extRef.PLn);
            elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
                elementName, 1, extRef.PDo);
            elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
                elementName, 2, extRef.PDa);
            elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
                elementName, 3, extRef.PServT);
            // Parameter 4 holds the reference count, and the paths follow from parameter 5; a
            // count of 3 fills parameters 5, 6 and 7.
            elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
                elementName, 4, extRef.Count);

            for (int i = 0; i < extRef.Count; i++)
            {
                elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName,
                    elementName, i + 5, extRef[i].Path);
            }
        }

        #endregion Работа с описанием входов.
    }
}
