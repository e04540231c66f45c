using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Уставки логических элементов управляющей части (LogicViewCP): функциональные блоки и логические
    /// элементы медленной логики конфигурации; изменения отмечаются в схеме управляющей части.
    /// </summary>
    public class LogicElementsEditorCP : LogicElementsEditor2
    {
        public LogicElementsEditorCP()
        {
            Text = TabText = Resources.LogicElementsEditorCP_Title;
        }

        public override CzgFunctionalBlockList FunctionalBlocks => CZGConfig.FunctionalBlocksSL;

        public override CzgLogicElementsList2 LogicElements => CZGConfig?.LogicElementsCP;

        protected override void SetLogicSchemeChanged()
        {
            CzgDocument.LogicViewCP.SchemeChanged = true;
        }
    }
}
