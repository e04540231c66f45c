/*
 * Writes configuration elements for one save-format revision by overriding inherited save steps.
 * SV blocks are handled entirely here. Each gets seven header parameters and a short description.
 * A component part named after the block is then opened and typed "BlockBits2", and its rows are
 * written by SaveSVSensorBlock for analog SV blocks or by the SaveCpuSvBlock hook for CPU SV
 * blocks. Every other block goes to the base class unchanged. Three circuit writers let the base
 * write its registers first and then append the output-inversion register, so the inherited layout
 * is extended, not replaced.
 */
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgBlocksSaveAlgorithm_4_5_0_2 : CzgBlocksSaveAlgorithm_4_5_0_1
    {
        /// <summary>
        /// The SV branch never calls the base method, so none of the inherited element parameters
        /// are written for SV blocks; parameters 0 to 6 here are their whole header.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgBlock2 element)
        {
            var documentWriter = elementWriter.DocumentWriter;
            var curSectionName = elementWriter.SectionName;
            var curElementKey = elementWriter.ElementKey;

            if (element is CzgSvBlock svBlock)
            {
                var name = svBlock.Name;
                var czgBlock = (CzgBlock2)svBlock;
                documentWriter.WriteElementParameter(curSectionName, curElementKey, 0, name);
                // A block with no cassette gets an empty cassette name here and bus address 0 at
                // parameter 4, so the header still fills all seven positions.
                documentWriter.WriteElementParameter(curSectionName, curElementKey, 1, czgBlock.Cassette != null ? czgBlock.Cassette.Name : string.Empty);
                documentWriter.WriteElementParameter(curSectionName, curElementKey, 2, (int)czgBlock.LzgBlock.BlockType);
                documentWriter.WriteElementParameter(curSectionName, curElementKey, 3, czgBlock.LzgBlock.Id);
                documentWriter.WriteElementParameter(curSectionName, curElementKey, 4, czgBlock.Cassette != null ? czgBlock.Cassette.BusAddress : 0);
                documentWriter.WriteElementParameter(curSectionName, curElementKey, 5, czgBlock.BlockAddress);
                documentWriter.WriteElementParameter(curSectionName, curElementKey, 6, czgBlock.CheckEnabled);
                documentWriter.SetElementShortDescription(curSectionName, curElementKey, czgBlock.LzgBlock.BlockTypeDescription.Title);

                // The CPU SV test must come first. The else branch casts LzgBlock directly to
                // LzgSensorSmv2 to choose between the "SmvBlockCP" and "SmvBlock" part names, so
                // any other SV block must carry an LzgSensorSmv2 or the cast throws
                // InvalidCastException.
                var cpuSvBlock = element as CzgCpuSvBlock;
                if (cpuSvBlock != null)
                {
                    //Блок модуля обработки SMV

                    documentWriter.NewComponentPart(name, "CpuSvBlock");
                    documentWriter.SetComponentType(name, "BlockBits2");
                    // The component part is keyed by the block name, the same value written as
                    // parameter 0, and the row writers receive that name as their section.
                    SaveCpuSvBlock(documentWriter, name, cpuSvBlock);
                }
                else
                {
                    //Блок аналоговых каналов SMV

                    documentWriter.NewComponentPart(name, ((LzgSensorSmv2)svBlock.LzgBlock).IsSoftwareCompatibility ? "SmvBlockCP" : "SmvBlock");
                    documentWriter.SetComponentType(name, "BlockBits2");
                    SaveSVSensorBlock(documentWriter, name, svBlock);
                }
            }
            else
                base.SaveElementData(elementWriter, element);
        }

        /// <summary>
        /// Сохраняет блок аналоговых каналов
        /// </summary>
        protected virtual void SaveSVSensorBlock(IETALWriter czgSaver, string sectionName, CzgSvBlock sensorBlockSMVModified)
        {
            var count = 1; //Индекс начинается с 1
            // Each ASDU becomes one row keyed 1, 2, 3 and so on in enumeration order. An ASDU
            // without SVID stores connection number 0, otherwise SVID.Index + 1, so an SVID at
            // index 2 is written as 3.
            foreach (var smvChannel in sensorBlockSMVModified.ASDUs)
            {
                czgSaver.WriteElementParameter(sectionName, count, 0, smvChannel.SVID != null ? smvChannel.SVID.Index + 1 : 0); //Номер подключения SMV (должен начинаться с 1)
                // Positions not taken from the model are filled with the literal "r", so every row
                // keeps thirteen parameters, 0 to 12.
                czgSaver.WriteElementParameter(sectionName, count, 1, "r"); //IP6-адрес группы multicast
                czgSaver.WriteElementParameter(sectionName, count, 2, "r"); //Мультикаст MAC-адрес группы канала
                czgSaver.WriteElementParameter(sectionName, count, 3, "r"); //Значение QVLAN поля, прикладываемого к МАС-адресу. Если 0 - в кадр QVLAN поле не вкладывается
                czgSaver.WriteElementParameter(sectionName, count, 4, (int)smvChannel.DataSetType); //Набор данных (событийный, постоянный)
                czgSaver.WriteElementParameter(sectionName, count, 5, (int)smvChannel.CurrentMask); //Маска аналоговых величин тока
                czgSaver.WriteElementParameter(sectionName, count, 6, "r"); //Интервал дискретизации данных в микросекундах (если 0, качество снизилось)
                czgSaver.WriteElementParameter(sectionName, count, 7, "r"); //Частота дискретизации данных в герцах
                czgSaver.WriteElementParameter(sectionName, count, 8, "r"); //Код формата данных
                czgSaver.WriteElementParameter(sectionName, count, 9, (int)smvChannel.VoltageMask); //Маска аналоговых величин напряжения
                czgSaver.WriteElementParameter(sectionName, count, 10, "r"); //номер диапазона для первого аналогового канала (0..11)
                czgSaver.WriteElementParameter(sectionName, count, 11, "r"); //Номер диапазона для последнего аналогового канала (0..11)
                czgSaver.WriteElementParameter(sectionName, count, 12, "r"); //количество аналоговых каналов
                count++;
            }
        }
        /// <summary>
        /// Empty in this revision, so CPU SV blocks get only their part and type here;
        /// CzgBlocksSaveAlgorithm_4_5_0_7 overrides it to write rows.
        /// </summary>
        protected virtual void SaveCpuSvBlock(IETALWriter czgSaver, string sectionName, CzgCpuSvBlock cpuSvBlock)
        {
        }

        protected override void SaveReceptBlockCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            // Calling base first keeps the inherited registers in place, and the inversion flag is
            // appended after them.
            base.SaveReceptBlockCircuit(elementWriter, receptCircuit);

            //Регистр 16 - Инверсия выхода (1 - включить инверсию, 0 - не включать)
            elementWriter.WriteParameter(16, receptCircuit.EnableInverse);
        }

        protected override void SaveVirtualInputBlockCircuit(IETALWriter etalSaver, string sectionName, int circuitKey, CzgReceptBlockCircuit2 circuit)
        {
            base.SaveVirtualInputBlockCircuit(etalSaver, sectionName, circuitKey, circuit);

            //Регистр 16 - Инверсия выхода (1 - включить инверсию, 0 - не включать)
            etalSaver.WriteElementParameter(sectionName, circuitKey, 16, circuit.EnableInverse);
        }

        protected override void SaveInOutBlockReceptCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            // In/out block receptor circuits take the inversion flag at register 20 instead of 16;
            // the next revision appends the circuit Id at 21 right after it.
            base.SaveInOutBlockReceptCircuit(elementWriter, receptCircuit);

            //Регистр 20 - Инверсия выхода (1 - включить инверсию, 0 - не включать)
            elementWriter.WriteParameter(20, receptCircuit.EnableInverse);
        }
    }
}
