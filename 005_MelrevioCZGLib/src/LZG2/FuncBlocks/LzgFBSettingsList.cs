using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.FuncBlocks
{
    [Serializable]
    public class LzgFBSettingsList : LzgElementListComponent2<LzgFBSetting>
    {
        /// <summary>
        /// Section name for this block's settings; when it is null or empty, Load returns without
        /// adding anything.
        /// </summary>
        private string _component;

        public override string ComponentName
        {
            get { return _component; }
        }

        public LzgFBSettingsList(LzgConfig2 owner, string component)
            : base(owner)
        {
            _component = component;
        }

        internal void Load(IETALReader lzgLoader)
        {
            if (string.IsNullOrEmpty(ComponentName))
                return;

            IETALSectionReader section = lzgLoader.Section(ComponentName);
            bool loadLangStringsFromResources = Owner.LZGVersion >= "4.1.0.9" &&
                                                Owner.LZGVersion != "5.0.0.0" && Owner.LZGVersion != "5.0.0.1";

            // Element keys are 1-based, so indexes 1 through the element count are turned into
            // element readers.
            foreach (IETALElementReader element in Enumerable.Range(1, section.GetElementsCount())
                .Select(section.Element))
            {
                var item = new LzgFBSetting();
                // The item joins the list before its fields are read, so a read that throws leaves
                // a partly filled item in the list.
                Add(item);

                item.ElementType = (LogicalElementType)element.Parameter(0).AsInt();
                item.Name_Param.Ru = element.Parameter(1).AsString();
                item.Name_Param.En = element.Parameter(2).AsString();
                if (loadLangStringsFromResources)
                    lzgLoader.ReadElementNamedParameterFromResource(ComponentName,
                        element.ElementKey, 1,string.Empty,
                        item.Name_Param);
                item.IsEditable = element.Parameter(3).AsBool();

                // Parameter 6 gives how many numeric parameters follow; zero gives an empty
                // Parameters list.
                int parametersCount = element.Parameter(6).AsInt();
                for (int parameterIndex = 0; parameterIndex < parametersCount; parameterIndex++)
                {
                    // Each parameter takes four slots from slot 7: value, 1-based unit index, Ru
                    // name, En name. The third parameter (index 2) uses slots 15 to 18.
                    int index = 7 + (parameterIndex << 2);
                    item.Parameters.Add(new LzgFBSettingParameter
                    {
                        Value = element.Parameter(index).AsDouble(),
                        Unit = Owner.UnitList[element.Parameter(index + 1).AsInt() - 1],
                        Name_Param = new LZGLangStringParameter(element.Parameter(index + 2).AsString(),
                            element.Parameter(index + 3).AsString(), "")
                    });
                }
                // The description slot is 7 plus twice the parameter count; with two parameters,
                // Ru comes from slot 11 and En from slot 12.
                item.Description_Param.Ru = element.Parameter((parametersCount << 1) + 7).AsString();
                item.Description_Param.En = element.Parameter((parametersCount << 1) + 8).AsString();
                // The resource lookup for the description uses parameter number 9, whatever the
                // parameter count.
                if (loadLangStringsFromResources)
                    lzgLoader.ReadElementNamedParameterFromResource(ComponentName,
                        element.ElementKey, 9,string.Empty,
                        item.Description_Param);
            }
        }

        /// <summary>
        /// Размер буфера слов разделяемой памяти блоков для хранения настроек функциональных элементов
        /// Суммируется размер всех настроек функциональных элементов, а не только тех, которые используются в схеме.
        /// </summary>
        public int LogicBufferSize
        {
            get
            {
                return CalculateSettingsSize();
            }
        }

        /// <summary>
        /// расчет размера настроек, необходимых при расчете LogicBufferSize
        /// </summary>
        private int CalculateSettingsSize()
        {
            // Each setting takes the first Owner description element whose LogicElements contain
            // its type and adds the sum of that element's CountDspWords. A setting with no match,
            // or a null Owner, adds 0. Two settings of the same type each add the full sum.
            int buferSize = 0;
            foreach (LzgFBSetting setting in this)
            {
                if (Owner != null)
                {
                    LzgDescriptionUstElement ustElement =
                        Owner.DescriptionUstLE.FirstOrDefault(
                            descLE => descLE.LogicElements.Contains(setting.ElementType));
                    if (ustElement != null)
                        buferSize += ustElement.Parameters.Select(parameter => parameter.CountDspWords).Sum();
                }
            }
            return buferSize;
        }
    }
}
