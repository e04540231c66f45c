using System.Collections.Generic;
using System.Linq;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Graph.LogicElements.OperationalControl;
using Melrevio.CZGLib.CZG2.Matrix;

namespace LogicEditor
{
    // Link rules that panelCanvas_MouseUp names and no file held. Manageable elements are the
    // elements of the operational control scheme (OcsLogicalElement); a link between two ordinary
    // elements passes every rule. The List<bool> argument is the callers' result slot: it gets
    // whether the rule let the link through.
    public partial class LogicSchemeEditor
    {
        private static bool IsManageable(LogicSchemePrimitive primitive)
        {
            return primitive?.Parent is OcsLogicalElement;
        }

        /// <summary>
        /// Неуправляемый источник: управляемый элемент может быть источником только для управляемых элементов.
        /// </summary>
        private bool CheckPossibilityLinkOnlySourceNotManageableElements(PrimConnector source, LogicSchemePrimitive destination, List<bool> result, bool showMessage)
        {
            return SetLinkCheckResult(result, source == null || !IsManageable(source) || IsManageable(destination));
        }

        /// <summary>
        /// К входу управляемого элемента может вести только одна связь (одна метка источника).
        /// </summary>
        private bool CheckPossibilityLinkOnlyOneLinkToDestinationManageableElements(PrimConnector source, LogicSchemePrimitive destination, List<bool> result, bool showMessage)
        {
            var destinationConnector = destination as PrimConnector;
            return SetLinkCheckResult(result, source == null || destinationConnector == null || !IsManageable(destinationConnector)
                || destinationConnector.Parent.Primitives.OfType<PrimConnector>().Count(c => c != destinationConnector && c.ConnectorType == ConnectorType.In && c.Label == source.Label && !string.IsNullOrEmpty(c.Label)) == 0);
        }

        /// <summary>
        /// Группирующий элемент (матрица управляемой схемы) может быть только приёмником, но не источником.
        /// </summary>
        private bool CheckPossibilityLinkOnlyGroupingSourcesOnlyDestination(PrimConnector source, LogicSchemePrimitive destination, List<bool> result, bool showMessage)
        {
            return SetLinkCheckResult(result, source == null || !(source.Parent is OpMatrixElement) || destination?.Parent is OpMatrixElement);
        }

        /// <summary>
        /// Управляемый приёмник принимает сигнал только от управляемого источника.
        /// </summary>
        private bool CheckPossibilityLinkOnlySourceManageableElements(PrimConnector source, LogicSchemePrimitive destination, List<bool> result, bool showMessage)
        {
            return SetLinkCheckResult(result, source == null || !IsManageable(destination) || IsManageable(source));
        }

        /// <summary>
        /// Связь только между источником и приёмником: выход не соединяется с выходом.
        /// </summary>
        private bool CheckPossibilityLinkOnlyIfElementSourcesOnly(PrimConnector source, LogicSchemePrimitive destination, List<bool> result, bool showMessage)
        {
            var destinationConnector = destination as PrimConnector;
            return SetLinkCheckResult(result, source == null || destinationConnector == null
                || !(IsManageable(source) || IsManageable(destinationConnector)) || source.ConnectorType != destinationConnector.ConnectorType);
        }

        private static bool SetLinkCheckResult(List<bool> result, bool linkPossible)
        {
            if (result != null && result.Count > 0)
                result[0] = linkPossible;
            return linkPossible;
        }
    }

    internal static class CzgImos2LinkExtension
    {
        /// <summary>
        /// Сигнал матрицы уже связан с выходом: выход несёт этот сигнал конфигурации.
        /// </summary>
        public static bool CanBeConnected(this CzgImos2 imos, PrimConnector output)
        {
            return output != null && ReferenceEquals(output.CzgTag, imos);
        }
    }
}
