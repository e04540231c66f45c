using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// Алгоритм загрузки описаний блоков ЛЗГ из 2-х систем, введён для версий 4.1
    /// </summary>
    internal class LzgBlockTypeDescriptionListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            // The cast throws InvalidCastException if the component is any other type.
            Load(lzgReader, (LzgBlockTypeDescriptionList)component);
        }

        protected virtual void Load(IETALReader lzgReader, LzgBlockTypeDescriptionList blockTypeDescriptionList)
        {
            var listComponentName = blockTypeDescriptionList.ComponentName;
            IETALSectionReader section = lzgReader.Section(listComponentName);
            var elementsCount = section.GetElementsCount();
            for (var i = 0; i < elementsCount; i++)
            {
                // Elements are addressed by 1-based id, so loop index 0 reads element 1.
                IETALElementReader element = section.Element(i + 1);
                // Parameter 0 is the type name, 5 and 7 are the Russian and English titles, and 11
                // is the error indication type, read with 4 as the second argument.
                var blockTypeDescription = new LzgBlockTypeDescription
                {
                    Owner = blockTypeDescriptionList,
                    Name = element.Parameter(0).AsString(),                    
                    Title_Param =
                    {
                        Ru = element.Parameter(5).AsString(),
                        En = element.Parameter(7).AsString()
                    },
                    ErrorIndicationType = (LzgBlockErrorIndicationType)element.ParameterAsInt(11, 4)
                };
                blockTypeDescription.ErrorCodesCountWords = element.Parameter(9).AsInt();
                blockTypeDescription.ErrorCodesSectionName = element.Parameter(10).AsString();
                // Parameter 10 names another section that holds the bit definitions; when it is
                // empty, ErrorCodes is not assigned here.
                if (!string.IsNullOrEmpty(blockTypeDescription.ErrorCodesSectionName))
                {
                    IETALSectionReader ecSection = lzgReader.Section(blockTypeDescription.ErrorCodesSectionName);
                    blockTypeDescription.ErrorCodes = new List<LzgBlockErrorCode>();
                    LoadExtStateBits(blockTypeDescriptionList.Owner, ecSection, blockTypeDescription.ErrorCodes);
                }
                blockTypeDescriptionList.Add(blockTypeDescription);
            }
        }

        /// <summary>
        /// Загрузить параметры состояний
        /// </summary>
        /// <param name="lzgConfig"></param>
        /// <param name="ecSection"></param>
        /// <param name="errorCodes"></param>
        public static void LoadExtStateBits(LzgConfig2 lzgConfig, IETALSectionReader ecSection, List<LzgBlockErrorCode> errorCodes)
        {
            // Each element key yields one error code. The key itself is parsed as the numeric code
            // with the invariant culture, so a non-numeric key throws FormatException.
            List<string> keys = ecSection.GetElementsKeys();
            // The section named "ControllerErrorBits" uses a different column layout from block
            // bit sections; the branch below and the Visible index both follow that layout.
            bool controllerErrorBits = ecSection.SectionName == "ControllerErrorBits";
            foreach (string key in keys)
            {
                var element = ecSection.Element(key);
                var bit = new LzgBlockErrorCode
                {
                    Code = int.Parse(element.ElementKey, CultureInfo.InvariantCulture),
                    MessageParam =
                    {
                        Ru = element.Parameter(0).AsString(),
                        En = element.Parameter(2).AsString()
                    },
                    IsWarning = element.Parameter(5).AsBool(),
                    IsError = element.Parameter(4).AsBool()
                };
                // Controller bits carry a section key at parameter 6 and a register state key at
                // 7. Other sections carry register flags at 7, 8 and 9 instead.
                if (controllerErrorBits)
                {
                    bit.SectionKey = element.Parameter(6).AsString();
                    bit.RegStateKey = element.Parameter(7).AsInt();
                }
                else
                {
                    bit.RegisterDefault = element.Parameter(9).AsBool();
                    bit.AllowChangeRegister = element.Parameter(7).AsBool();
                    bit.AllowRegister = element.Parameter(8).AsBool();
                }
                // The resource lookup runs after Ru and En are filled and targets parameter 0 of
                // the same key.
                if (lzgConfig.LocalizationResourcesAvailable())
                    ecSection.DocumentReader.ReadElementNamedParameterFromResource(ecSection.SectionName, key, 0, "", bit.MessageParam);
                if (lzgConfig.SpecificExtStateBits())
                    bit.Visible = element.Parameter(ecSection.SectionName == "ControllerErrorBits" ? 8 : 6).AsBool();
                errorCodes.Add(bit);
            }
        }

        /// <summary>
        /// Загрузить специфические параметры состояний из системы описания разделов.
        /// </summary>
        /// <param name="lzgConfig2"></param>
        /// <param name="ecSection"></param>
        /// <param name="blockBlockTypeDescription"></param>
        public static void LoadSpecificExtStateBits(LzgConfig2 lzgConfig2, IETALSectionReader ecSection, LzgBlockTypeDescription blockBlockTypeDescription)
        {
            // Each section name is loaded at most once per description; a later call with the same
            // section name does nothing.
            if (!blockBlockTypeDescription.SpecificErrorCodes.ContainsKey(ecSection.SectionName))
            {
                var bits = new List<LzgBlockErrorCode>();
                blockBlockTypeDescription.SpecificErrorCodes.Add(ecSection.SectionName, bits);
                LoadExtStateBits(lzgConfig2, ecSection, bits);
                // A non-empty result replaces the contents of ErrorCodes in place, so ErrorCodes
                // must already be a list. An empty result leaves ErrorCodes untouched but is still
                // cached under the section name.
                if (bits.Any())
                {
                    blockBlockTypeDescription.ErrorCodes.Clear();
                    blockBlockTypeDescription.ErrorCodes.AddRange(bits);
                }
            }
        }
    }

    /// <summary>
    /// Алгоритм загрузки описаний блоков ЛЗГ из 2-х систем, введён для версий 4.1.0.9
    /// </summary>
    internal class LzgBlockTypeDescriptionListLoadAlgorithm_4_1_0_9 : LzgBlockTypeDescriptionListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgReader, LzgBlockTypeDescriptionList blockTypeDescriptionList)
        {
            // The second pass indexes blockTypeDescriptionList by position. That position matches
            // element i+1 only if the list was empty before base.Load appended its entries.
            base.Load(lzgReader, blockTypeDescriptionList);
            var listComponentName = blockTypeDescriptionList.ComponentName;
            IETALSectionReader section = lzgReader.Section(listComponentName);
            var elementsCount = section.GetElementsCount();
            for (var i = 0; i < elementsCount; i++)
            {
                LzgBlockTypeDescription blockTypeDescription = blockTypeDescriptionList[i];
                //Обновляем название типа блока для многоязычных ресурсов.
                lzgReader.ReadElementNamedParameterFromResource(listComponentName, i + 1, 5, "", blockTypeDescription.Title_Param);                
            }
        }
    }

    /// <summary>
    /// Алгоритм загрузки описаний блоков ЛЗГ из 2-х систем, введён для версий 5.0.0.2
    /// </summary>
    internal class LzgBlockTypeDescriptionListLoadAlgorithm_5_0_0_2 : LzgBlockTypeDescriptionListLoadAlgorithm_4_1_0_9
    {
    }
}
