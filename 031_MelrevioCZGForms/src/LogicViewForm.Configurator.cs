using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Вызовы представлений логики, которые делает главное окно конфигуратора (CZGGenerator).
    /// </summary>
    public static class LogicViewConfiguratorExtensions
    {
        /// <summary>
        /// Показать в библиотеке гибкой логики текущее число R- и F-триггеров схемы (как после синхронизации в LogicView2).
        /// </summary>
        public static void UpdateFlexTriggers(this LogicViewForm view)
        {
            view.CzgDocument?.HostApplication?.FlexLogicLibraryForm?.UpdateView(view.GetFlexRTriggersCount(), view.GetFlexFTriggersCount());
        }

        /// <summary>
        /// Перенести элементы стартового листа в скрываемый контейнер (false) или обратно на лист (true),
        /// так же, как при смене кода функциональности: выходы скрытого элемента не участвуют в компиляции.
        /// </summary>
        public static void SetElementsVisibility(this LogicViewFP view, IEnumerable<Tuple<LogicSchemeElement, bool>> elements)
        {
            var hiddenContainer = view.Elements.OfType<HiddenContainer>().FirstOrDefault();
            if (hiddenContainer == null)
            {
                view.SyncHiddenElements();
                hiddenContainer = view.Elements.OfType<HiddenContainer>().First();
            }

            foreach (var element in elements)
            {
                bool visible = element.Item2;
                if (visible && hiddenContainer.Subscheme.Elements.Contains(element.Item1))
                {
                    hiddenContainer.Subscheme.DeleteElement(element.Item1);
                    (element.Item1 as LogicalElement)?.Outputs.Each(p => p.NotUsedInCompile = false);
                    view.AddElement(element.Item1, true);
                }
                else if (!visible && view.Elements.Contains(element.Item1))
                {
                    view.DeleteElement(element.Item1);
                    (element.Item1 as LogicalElement)?.Outputs.Each(p => p.NotUsedInCompile = true);
                    hiddenContainer.Subscheme.Elements.Add(element.Item1);
                }
            }
        }
    }
}
