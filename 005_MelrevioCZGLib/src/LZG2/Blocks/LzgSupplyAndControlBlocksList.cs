using System;
using System.Linq;


namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgSupplyAndControlBlocksList : LzgBlockListBase<LzgSupplyAndControlBlock>
    {
        public LzgSupplyAndControlBlocksList(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_Control)
        {
        }

        protected override void LoadBlock(ETAL.IETALElementReader elementReader, LzgSupplyAndControlBlock block)
        {
            base.LoadBlock(elementReader, block);
            LoadBlockName(elementReader, block, 0, 7);

            // TestRelayCount is read first because it decides whether parameters 13 and 6 are read
            // below.
            block.TestRelayCount = elementReader.Parameter(5).AsInt(0);
            // Битовая маска входов - с версий 4.1.0
            if (LzgConfig2Extension.SupportCustomDigitalInputsForSupplyControlUnit(Owner))
                block.InputsBitMask = Convert.ToInt32(elementReader.Parameter(4).AsString(), 16);

            // Выходное реле КРС
            if (block.TestRelayCount != 0) {
                var intArr = elementReader.Parameter(13).AsString().Split(',');
                // Parameter 13 holds "input,output"; any other number of parts leaves both fields
                // unchanged, and an unparsable part becomes 0.
                if (intArr.Length == 2) {
                    int inputIdx;
                    block.TestReleInput = int.TryParse(intArr[0], out inputIdx) ? inputIdx : 0;
                    int outputIdx;
                    block.TestReleOutput = int.TryParse(intArr[1], out outputIdx) ? outputIdx : 0;
                }
                block.TestRelayBitMask = Convert.ToInt32(elementReader.Parameter(6).AsString(), 16);
            }

            // The same value sets both the circuit count and the service bit count.
            block.CircuitsCount = block.ServiceBitsCount = elementReader.Parameter(1).AsInt(0);
            
            // Шаблоны ПДВ и пользовательские дискретные входы
            if (LzgConfig2Extension.SupportProgrammableDITemplates(Owner)) {
                // Parameter 17 is the template count, and the parameters that follow are shifted
                // by it: with 3 templates the DI number is read at index 22.
                int templatesCount = elementReader.Parameter(17).AsInt(0); // первые параметры не меняли
                
                // ПДВ из параметров дискретного входа выбранного пользователем в параметрах шаблонов ПДВ
                int diNum = elementReader.Parameter(17 + templatesCount + 2).AsInt(0);
                
                // diNum is a 1-based index into ProgrammableDITemplates; 0 or out of range leaves
                // DITemplate and ProgrammedInputSupport unchanged.
                if (diNum > 0 && diNum <= Owner.ProgrammableDITemplates.Count)
                {
                    string templateSectionName = Owner.ProgrammableDITemplates[diNum - 1].TemplateSectionName;
                    LzgProgrammableValueList programmableValueTemplate;
                    // A template section name with no loaded value list gives a null DITemplate
                    // while ProgrammedInputSupport is still set.
                    block.DITemplate = Owner.ProgrammableValueTemplatesList.TryGetValue(templateSectionName, out programmableValueTemplate)
                                   ? programmableValueTemplate
                                   : null;
                    block.ProgrammedInputSupport = true;
                }
                
                // возможность выбора задержки (параметры пользовательских ДВ)
                if (LzgConfig2Extension.SupportCustomDiscreteInputs(Owner))
                {
                    block.FPControlModeTerminal = elementReader.Parameter(17 + templatesCount + 5).AsBool(false); // для версий ниже 4.1.1.2 параметр был пуст.
                    // добавлен способ задания задержки с фиксированным временем срабатывания. - с версий 4.1.2.1
                    block.TimeDelayType = (TimeDelayType)elementReader.Parameter(17 + templatesCount + 7).AsInt(0);
                }
                
                // загрузка кодов описания расшифровки подробной диагностики с версий 5.0.0.2
                if (LzgConfig2Extension.SpecificExtStateBits(Owner))
                {
                    string deviceSpecSectionNumber = elementReader.Parameter(17 + templatesCount + 8).AsString();
                    // Both an empty value and "0" mean there is no device-specific error code
                    // section.
                    if (!string.IsNullOrEmpty(deviceSpecSectionNumber) && deviceSpecSectionNumber != "0") // пустая или "0"
                    {
                        // The section name is the block type's base name with the number appended,
                        // and extended state bits are then loaded from that section.
                        block.ErrorCodesSectionName = block.BlockTypeDescription.ErrorCodesSectionName + deviceSpecSectionNumber;
                        var errorCodesSectionReader = elementReader.DocumentReader.Section(block.ErrorCodesSectionName);
                        LzgBlockTypeDescriptionListLoadAlgorithm.LoadSpecificExtStateBits(block.Owner.Owner, errorCodesSectionReader, block.BlockTypeDescription);
                    }
                }
            }
        }
    }

    [Serializable]
    public class LzgSupplyAndControlBlock : LzgDigitalBlock
    {
        public LzgSupplyAndControlBlock()
            : base(LzgBlockType2.Module_Control)
        {
        }

        public new LzgSupplyAndControlBlocksList Owner
        {
            get { return (LzgSupplyAndControlBlocksList) base.Owner; }
            set { base.Owner = value; }
        }

        /// <summary>
        /// Количество сигналов 
        /// (0 .. 32)
        /// </summary>
        public int ServiceBitsCount { get; set; }

        /// <summary>
        /// Битовая маска входов
        /// </summary>
        public int InputsBitMask { get; set; }

        /// <summary>
        /// Сигнальных реле (с 1/0 - норма/норма)
        /// </summary>
        public int TestRelayCount { get; set; }
        public int TestRelayBitMask { get; set; }

        /// <summary>
        /// Релейная контрольная проверка
        /// </summary>
        public int TestReleInput { get; set; }

        public int TestReleOutput { get; set; }
        
        /// <summary>
        /// Шаблон ПДВ для КССВ
        /// </summary>
        public LzgProgrammableValueList DITemplate { get; set; }

        public bool ProgrammedInputSupport { get; internal set; }

        /// <summary>
        /// Режим управления функциональной группой выходов в режиме пользовательского терминала
        /// (в случае триггерного режима) - "0" - работа по ПДВ, "1" - работа по дискретному входу
        /// </summary>
        public bool FPControlModeTerminal { get; internal set; }

        public TimeDelayType TimeDelayType { get; internal set; }
        
        /// <summary>
        /// Тип и номер пользовательского типа регистратора события для сработавшего ДВ
        /// (показывать в сообщениях журнала событий)
        /// </summary>
        public string LimitOperDt => TimeDelayType == TimeDelayType.UserType_2 ? "Module_BinaryInput_12" : "Module_BinaryInput_2";

        /// <summary>
        /// Тип и номер пользовательского типа регистратора события для отпущенного ДВ
        /// (показывать в сообщениях журнала событий)
        /// </summary>
        public string LimitReturnDt => TimeDelayType == TimeDelayType.UserType_2 ? "Module_BinaryInput_13" : "Module_BinaryInput_3";
    }
}
