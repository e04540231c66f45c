using System;
using System.Xml.Serialization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public class CzgUserFunctions : CzgElementListComponent2<CzgUserFunction>
    {
        public const string _ComponentName = "UserFunctions";
        /// <summary>
        /// Excluded from XML serialization; the name is the fixed constant above.
        /// </summary>
        [XmlIgnore]
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public CzgUserFunctions(CzgConfig2 owner)
            : base(owner)
        {
        }

        public void Add(CzgUserFunction element)
        {
            base.Add(element as CzgUserFunction);
        }

        public void Clear()
        {
            base.Clear();
        }
    }

    [Serializable]
    public class CzgUserFunction : CZGElement<CzgUserFunctions>
    {
        /// <summary>
        /// Holds both language variants of the designation. The constructor gives it default texts,
        /// which loading replaces.
        /// </summary>
        public LangStringParameter Function_Param;

        /// <summary>
        /// Обозначение пользовательской функции.
        /// </summary>
        public string FunctionName
        {
            get { return GetCzgParameterValue(Function_Param); }
            set { SetCzgParameterValue(Function_Param, value); }
        }

        public CzgUserFunction()
        {
            Function_Param = CreateLangStringParameter(@"Пользовательская функция", "User function");
        }
    }

    internal class CzgUserFunctionsLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgUserFunctions, CzgUserFunction>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgUserFunctions component)
        {
            // Creates only default elements here; their names are set afterwards by
            // LoadElementData.
            componentReader.GetElementsCount().Times(() => component.Add(new CzgUserFunction()));
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgUserFunction element)
        {
            // Обозначение пользовательской функции
            element.Function_Param.Ru = elementReader.ParameterAsString(0);
            // Parameter 0 holds the Russian text and parameter 1 the English text; the save
            // algorithm uses the same order.
            element.Function_Param.En = elementReader.ParameterAsString(1);
        }
    }

    internal class CzgUserFunctionsLoadAlgorithm_4_5_0_9 : CzgUserFunctionsLoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgUserFunction element)
        {
            base.LoadElementData(elementReader, element);
            // Runs after the base reads both strings, so the resource-based read acts on the
            // already loaded parameter.
            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.Function_Param);
        }
    }


    internal class CzgUserFunctionsSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgUserFunctions, CzgUserFunction>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgUserFunction element)
        {
            var documentSaver = elementWriter.DocumentWriter;
            var componentName = elementWriter.SectionName;
            var key = elementWriter.ElementKey;

            documentSaver.WriteElementParameter(componentName, key, 0, element.Function_Param.Ru);
            documentSaver.WriteElementParameter(componentName, key, 1, element.Function_Param.En);
        }
    }

    internal class CzgUserFunctionsSaveAlgorithm_4_5_0_9 : CzgUserFunctionsSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgUserFunction element)
        {
            base.SaveElementData(elementWriter, element);
            // Runs after the base writes both strings, on the same parameter 0.
            elementWriter.WriteNamedParameterToResource(0, element.Function_Param);
        }
    }
}
