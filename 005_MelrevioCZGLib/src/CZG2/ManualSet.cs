/*
 * Stores, saves and loads a configuration's ManufacterInformation list, in which each entry holds
 * one language-string text. The save algorithm writes every entry under a one-based element key,
 * with its text at parameter 0 and its language resource at parameter 1. The load algorithm counts
 * the elements in the section and reads them back in the same layout, appending each entry to the
 * list.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgManufacturInformationSaveAlgorithm : CzgComponentSaveAlgorithm<CzgManufacterInformationList>
    {

        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgManufacterInformationList manufacturInformationList)
        {
            var writer = componentWriter.DocumentWriter;
            var componentName = componentWriter.SectionName;
            // Keys start at 1, so the entry at list position 0 is saved as element "1". An empty
            // list writes no elements.
            for (int i = 1; i <= manufacturInformationList.Count; i++)
            {
                var item = manufacturInformationList[i - 1];
                writer.WriteElementParameter(componentName, i.ToString(), 0, item.Data);
                writer.WriteElementNamedParameterToResource(componentName, @i, 1, item.Data_Param);
            }
        }
    }

    internal class CzgManufactureInformationLoadAlgorithm : CzgComponentLoadAlgorithm2<CzgManufacterInformationList>
    {
        /// <summary>
        /// Entries are appended to whatever the list already holds, because the list is not cleared
        /// first.
        /// </summary>
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgManufacterInformationList manufactureInformationList)
        {
            var counter = czgLoader.GetElementsCount(componentName);
            for (int i = 1; i <= counter; i++)
            {
                var item = new CzgManufacterInformation();
                // The plain text is read first because the resource read below receives it
                // together with the parameter it fills.
                item.Data = czgLoader.ReadElementParameterAsString(componentName, i, 0, string.Empty);
                czgLoader.ReadElementNamedParameterFromResource(componentName, i, 1, item.Data, item.Data_Param);
                manufactureInformationList.Add(item);
            }
        }
    }

    [System.Serializable]
    public class CzgManufacterInformationList : CzgElementListComponent2<CzgManufacterInformation>
    {
        public const string _componentName = "ManufacterInformation";

        public override string ComponentName => _componentName;
        public CzgManufacterInformationList(CzgConfig2 owner) : base(owner)
        {
        }

        public void Clear()
        {
            base.Clear();
        }

        public void Add(CzgManufacterInformation item)
        {
            base.Add(item);
        }

        public void AddRange(List<string> manufacterInformationList)
        {
            foreach (var manufacterInformation in manufacterInformationList)
            {
                Add(new CzgManufacterInformation
                {
                    Data = manufacterInformation
                });
            }
        }
    }

    [System.Serializable]
    public class CzgManufacterInformation : CZGElement<CzgManufacterInformationList>
    {
        public LangStringParameter Data_Param { get; set; }
        public string Data
        {
            get { return GetCzgParameterValue(Data_Param); }
            set { SetCzgParameterValue(Data_Param, value); }
        }

        /// <summary>
        /// Returns the same name as the list's component name constant.
        /// </summary>
        public string ComponentName => "ManufacterInformation";
        public CzgManufacterInformation()
        {
            // The parameter starts with empty texts, so Data can be assigned right after
            // construction, as AddRange and the loader do.
            Data_Param = CreateLangStringParameter("", "", "");
        }
    }
}
