/*
 * Brings the logic scheme's protect elements in line with the configuration's protect list, which
 * decides what should exist. SyncProtects first links unlinked elements to configuration protects,
 * then deletes elements that have no matching protect and adds elements for protects that are
 * missing. Each remaining element then gets its name, input text and outputs refreshed by
 * UpdateProtectElementFromCzgProtect, and its connectors are tagged and relabelled inside any user
 * element that encloses it. Changes set the shared SchemeChanged flag and, while IsLogging is on,
 * add entries to LogList.
 */
namespace Melrevio.CZGForms
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using Syrotec.AltFXtension;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Protects;
    using Melrevio.CZGLib.CZG2.Chains;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CZGLib.CZGConceptModel.Matrix;
    using static Melrevio.CZGLib.Features;
    using Melrevio.CZGLib.LZG.Protects;
    using Melrevio.CZGForms.Properties;
    using LogicEditor.Graph;
    using LogicEditor.Graph.LogicElements;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Обертка с проверками на несоответствие старых схем в формате с новыми размерностями  (точки входа в графику).
    /// </summary>
    public partial class LogicView2 : LogicViewForm
    {
        /// <summary>
        /// Синхронизировать элементы Защит логической схемы с Защитами конфигурации
        /// </summary>
        public override void SyncProtects()
        {
            var czgProtectList = CZGConfig.ProtectList;
            var editedProtects = new List<ProtectElement>();
            // Linking runs only when the first protect element has no CzgProtect, because
            // ProtectsElementsLinkedWithCzg checks that element alone; later unlinked elements are
            // not looked at here.
            if (!ProtectsElementsLinkedWithCzg)
            {
                var protects = GetProtects();
                foreach (var protect in protects)
                {
                    // An index outside the list, for example 5 when there are three protects,
                    // leaves the element unlinked so the label-based search below can try it.
                    if (protect.CzgProtectIndex >= czgProtectList.Count || protect.CzgProtectIndex < 0)
                        continue;
                    protect.CzgProtect = czgProtectList[protect.CzgProtectIndex];
                }


                // Повторная попытка поиска по номеру БИС (номер перед точкой в метке первого выхода Блока Защита)
                var regex = new Regex(@"(?<ProtectNumber>\d+)[.](?<OutputNumber>\d+)");
                var protectElemWithEmptyCzgIem = protects.Where(item => item.CzgProtect == null);
                foreach (var protectElement in protectElemWithEmptyCzgIem)
                {
                    if (protectElement.Outputs.Count <= 0)
                    {
                        continue;
                    }

                    // Match finds the first "digits.digits" pair anywhere in the label; for label
                    // "12.3" the number compared with FSLabel is "12".
                    var regexMatch = regex.Match(protectElement.Outputs[0].Label);
                    var protectLibNumber = regexMatch.Success ? regexMatch.Groups["ProtectNumber"].Value : null;
                    if (string.IsNullOrEmpty(protectLibNumber))
                    {
                        continue;
                    }

                    // If several protects share the same FSLabel, the first one in list order is
                    // used.
                    var protect = czgProtectList.FirstOrDefault(item => item.FSLabel == protectLibNumber);
                    if (protect != null)
                        protectElement.CzgProtect = protect;
                }
            }

    

            // This step has to run after the linking above, or every unlinked element would be
            // deleted. ToList takes a copy first because DeleteElement changes the scheme being
            // queried.
            var inListProtectElements = GetProtects().Where(item => (item.CzgProtect == null || !czgProtectList.Contains(item.CzgProtect))).ToList();
            foreach (var inListProtect in inListProtectElements)
            {
                DeleteElement(inListProtect);
            }

            // After the deletion, every remaining element points to a protect that is in the
            // configuration list.
            var inSchemaCzgProtects = GetProtects().Select(item => item.CzgProtect).Cast<CzgProtect2>();
        
            // Except gives the configuration protects that have no element in the scheme; each of
            // these gets a new element below.
            var inListCzgProtects = CZGConfig.ProtectList.Except(inSchemaCzgProtects).ToList();

            // Добавить защиты если кол-во не равно числу элементов из провайдера списка
            foreach (var protect in inListCzgProtects)
            {
                // The height is 20 per used output, with 20 as the minimum, so three used outputs
                // give 60 and none gives 20. The element starts at (50,50) and is moved
                // afterwards.
                var protectElement = new ProtectElement(new Point(50,50), new Size(200, Math.Max(20, 20 * protect.Outputs.UsedOutputs.Count)));
                // The outputs are cleared so that UpdateProtectElementFromCzgProtect rebuilds them
                // from the protect's used outputs.
                protectElement.RemoveAllOutputs();
                protectElement.CzgProtect = protect;
                AddElement(protectElement, false);
                // The new element is pushed down until it no longer overlaps non-flex elements.
                MoveElementDownToFreePosition(protectElement, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                editedProtects.Add(protectElement);
            }

            // Синхронизация элементов схемы
            foreach (var protectElement in GetProtects())
            {
                // The cast expects every linked protect to be a CzgProtect2.
                var czgProtect = (CzgProtect2)protectElement.CzgProtect;
                UpdateProtectElementFromCzgProtect(protectElement, czgProtect);
                var userElement = LogicScheme.FindUserElementContainsElement(protectElement);
                if (userElement != null)
                {
                    // Connector ProtectIndex values are 1-based, so protect index 0 matches
                    // ProtectIndex 1.
                    var index = protectElement.CzgProtectIndex + 1; //логические блоки приведены к нумерации с 1
                    // Candidates are the user element's outputs plus the connectors of inner
                    // output InOut elements that are still untagged and belong to this protect.
                    // OutputProtectIndex is 1-based, so 2 selects Outputs[1].
                    var outsToProtect = userElement.Outputs.ToList().Union(
                        userElement.Subscheme.Elements.OfType<InOutElement>()
                        .Where(conn => conn.IsOut)
                        .Select(inOut => inOut.Connector)).Where(conn => conn.CzgTag == null && conn.ProtectIndex == index);
                    outsToProtect.Each(connOut => connOut.CzgTag = czgProtect.Outputs[connOut.OutputProtectIndex - 1]);
                    UpdateProtectElementUserLogicalElement(userElement, czgProtect);
                }
            }
        }

        /// <summary>
        /// True when the scheme has no protect elements, or when its first one already points to a
        /// configuration protect.
        /// </summary>
        private bool ProtectsElementsLinkedWithCzg
        {
            get
            {
                var firstProt = GetProtects().FirstOrDefault();
                return firstProt == null || firstProt.CzgProtect != null;
            }
        }

        /// <summary>
        /// Relabels each output of the user element that belongs to this protect with the address
        /// of its tagged protect output, and does the same for the matching inner connector and the
        /// subscheme links. The nth outer output is paired with the nth inner connector, so the two
        /// lists must be in the same order and the inner list must be at least as long.
        /// </summary>
        private void UpdateProtectElementUserLogicalElement(UserLogicalElement userElement, CzgProtect2 protect)
        {
            if (userElement == null)
                return;

            var outputs = userElement.Outputs
                .ToList()
                .Where(conn => conn.ProtectIndex == protect.Index + 1);

            var inner = userElement.Subscheme.Elements.OfType<InOutElement>()
                .Where(conn => conn.IsOut && conn.Connector != null && conn.Connector.ProtectIndex == protect.Index + 1)
                .Select(inOut => inOut.Connector)
                .ToList();

            var index = 0;
            foreach (var output in outputs)
            {
                // Null when the tag is not a CzgProtectOutput2; the label is then set to null.
                var protectOutputAdress = (output.CzgTag as CzgProtectOutput2)?.FSAddress;
                var inOutElement = inner[index++];
                // Every subscheme connector that carries the inner connector's old label gets the
                // new address and is relinked, so links by label survive the rename.
                var links = userElement.Subscheme.Elements.OfType<LogicalElement>()
                    .SelectMany(elem => elem.Outputs.Union(elem.Inputs))
                    .Where(conn => String.CompareOrdinal(conn.Label, inOutElement.Label) == 0).ToArray();

                links.Each(conn =>
                {
                    conn.Label = protectOutputAdress;
                    userElement.Subscheme.LinkConnectorsOfElementByLabels(conn.Parent);
                });
                output.Label = protectOutputAdress;
                LogicScheme.LinkElementConnectorByLabel(inOutElement, userElement.Subscheme.Elements);
                LogicScheme.LinkElementConnectorByLabel(output);
            }
        }

        /// <summary>
        /// Copies the protect's name, library name, input bindings and used outputs onto the
        /// element. The element's own properties are changed only where they differ, and only then
        /// is SchemeChanged set.
        /// </summary>
        private void UpdateProtectElementFromCzgProtect(ProtectElement protectElement, CzgProtect2 czgProtect)
        {
            if (protectElement == null) throw new ArgumentNullException("protectElement");
            if (czgProtect == null) throw new ArgumentNullException("czgProtect");

            // Обновление имени Защиты
            if (String.CompareOrdinal(protectElement.ProtectNickNameText, czgProtect.Name) != 0)
            {
                protectElement.ProtectNickNameText = czgProtect.Name;
                SchemeChanged = true;
            }

            // Обновление имени библиотечного элемента Защита (Обратная синхронизация)
            if (string.CompareOrdinal(protectElement.Name, czgProtect.LzgProtect.Name) != 0)
            {
                protectElement.Name = czgProtect.LzgProtect.Name;
                SchemeChanged = true;
            }

            // Обновление вводных сигналов
            var inParams = string.Empty;
            // Bindings are joined with ";". A single-phase input adds the binding's full name, any
            // other adds the chain group name, for example "X;GroupA".
            foreach (var inputItem in czgProtect.Inputs.Where(inputItem => inputItem.Binding != null))
            {
                if (!String.IsNullOrEmpty(inParams)) inParams += ";";
                var binding = inputItem.Binding;
                inParams += inputItem.PhaseUsing == ProtectInputPhaseUsingType.One
                    ? binding.FullName
                    : binding.ChainGroup.Name;
            }
            if (string.CompareOrdinal(protectElement.InParamNamesText, inParams) != 0)
            {
                protectElement.InParamNamesText = inParams;
                SchemeChanged = true;
            }

            // Обновление выводов
            var linkedLogicOutputs = protectElement.Outputs.Count > 0 && protectElement.Outputs[0].CzgTag != null;

            if (!linkedLogicOutputs)
            {
                // Привязка адреса выхода к выходам защиты
                if (protectElement.Word != 0)
                {
                    var rack = protectElement.Word;
                    protectElement.Word = 0;
                    if (rack > 0)
                    {
                        foreach (var protectOutput in protectElement.Outputs)
                        {
                            protectOutput.BitNumber += rack << 4;
                        }
                    }
                }
                foreach (var logicOutput in protectElement.Outputs)
                {
                    // An output matches a protect output whose English or Russian address equals
                    // its label, or whose Spanish address does.
                    var protectOutput = czgProtect.Outputs.Where(
                        item => !(String.CompareOrdinal(item.FSAddressEn, logicOutput.Label) != 0 &&
                            String.CompareOrdinal(item.FSAddressRu, logicOutput.Label) != 0) || String.CompareOrdinal(item.FSAddressEs, logicOutput.Label) == 0).FirstOrDefault();
                    if (protectOutput != null)
                    {
                        logicOutput.CzgTag = protectOutput;
                    }
                }

                // Outputs that could not be matched are removed; ToList is needed because
                // RemoveConnector changes Outputs.
                foreach (var logicOutput in protectElement.Outputs.Where(item => item.CzgTag == null).ToList())
                {
                    protectElement.RemoveConnector(logicOutput);
                }
            }


            // СИНХРОНИЗАЦИЯ
            var usedOutputs = czgProtect.Outputs.UsedOutputs;
            // Outputs whose tag is not among the used outputs are dropped.
            var deleteOutputs = protectElement.Outputs.Where(
                item => !usedOutputs.Contains((CzgProtectOutput2)item.CzgTag)).ToList();

            foreach (var deleteOutput in deleteOutputs)
            {
                protectElement.RemoveConnector(deleteOutput);
            }

            // Добавить недостающие выходы
            var extraProtectOutputs = usedOutputs.Except(protectElement.Outputs.Select(item => item.CzgTag).Cast<CzgProtectOutput2>()).ToList();
            foreach (var newOutput in extraProtectOutputs)
            {
                protectElement.AddOutput("", -1, "", -1).CzgTag = newOutput;
            }

            // Проапдейтить логические выходы с параметрами выходов библиотечного Протекта
            foreach (var logicOutput in protectElement.Outputs)
            {
                var czgProtectOutput = (CzgProtectOutput2)logicOutput.CzgTag;
                // The position in the used-output list becomes InOutNumber, so the third used
                // output gets 2.
                var index = usedOutputs.IndexOf(czgProtectOutput);
                if (String.CompareOrdinal(logicOutput.Label, czgProtectOutput.FSAddress) != 0 ||
                    String.CompareOrdinal(logicOutput.InOutName, czgProtectOutput.Name) != 0 ||
                    logicOutput.BitNumber != czgProtectOutput.SrabBit ||
                    logicOutput.InOutNumber != index)
                {
                    // При ИЗМЕНЕНИИ метки перепривязать Logical Связи на эту метку
                    var isLabelChanged = String.CompareOrdinal(logicOutput.Label, czgProtectOutput.FSAddress) != 0;

                    logicOutput.UpdateProperties(czgProtectOutput.FSAddress, czgProtectOutput.SrabBit, czgProtectOutput.Name, index, null, true);
                    var protectUserElementContainer = LogicScheme.FindUserElementContainsElement(protectElement);
                    var protectUserElementContainerSubSchemeElements = protectUserElementContainer?.Subscheme.Elements;
                    
                    // Relinking is done only on a label change. The search is limited to the
                    // enclosing user element's subscheme, or is null when there is no enclosing
                    // element.
                    if(isLabelChanged) LogicScheme.LinkElementConnectorByLabel(logicOutput, protectUserElementContainerSubSchemeElements);
                   
                    SchemeChanged = true;
                    if (IsLogging) LogList.Add(String.Format(CultureInfo.CurrentCulture, Resources.LogicView2_UpdateProtectElementFromCzgProtect_В_логике_изменилась_свойства_выхода__0__защиты__1_, czgProtectOutput.Name, czgProtect.Name));
                }
            }

            // Connectors are laid out again because outputs may have been added or removed.
            protectElement.RelocateConnectors();
        }

        /// <summary>
        /// Writes the protect's label and name onto one in/out connector, and sets both its bit
        /// number and its InOut number to the protect index; the log messages show that index plus
        /// one.
        /// </summary>
        protected override void UpdateLogicProtectInOutFromCzgProtect(BlockConnector logicProtctInOut, ICzgProtect czgProtect)
        {
            var protectIndex = czgProtect.Index;

            var changedLabel = String.CompareOrdinal(logicProtctInOut.Label, czgProtect.FSLabel) != 0;
            if (IsLogging)
            {
                if(changedLabel) LogList.Add(String.Format(CultureInfo.CurrentCulture, Resources.LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_метки_выхода_элемента__Ввод_вывод_ио, protectIndex + 1, logicProtctInOut.Label, czgProtect.FSLabel));
                if (String.CompareOrdinal(logicProtctInOut.InOutName, czgProtect.Name) != 0) LogList.Add(String.Format(CultureInfo.CurrentCulture, Resources.LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_имени_выхода_элемента__Ввод_вывод_ио, protectIndex + 1, logicProtctInOut.InOutName, czgProtect.Name));
                if (logicProtctInOut.InOutNumber != protectIndex) LogList.Add(String.Format(CultureInfo.CurrentCulture, Resources.LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_номера_выхода_элемента__Ввод_вывод_ио, protectIndex + 1, logicProtctInOut.InOutNumber, protectIndex));
                if (logicProtctInOut.BitNumber != protectIndex) LogList.Add(String.Format(CultureInfo.CurrentCulture, Resources.LogicView2_UpdateLogicProtectInOutFromCzgProtect_Изменение_номера_бита_выхода_элемента__Ввод_вывод_ио, protectIndex + 1, logicProtctInOut.BitNumber, protectIndex));
            }

            logicProtctInOut.UpdateProperties(czgProtect.FSLabel, protectIndex, czgProtect.Name, protectIndex, null, true);

            if (changedLabel)
            {
                // The connector is relinked by label only when the label actually changed.
                LogicScheme.LinkElementConnectorByLabel(logicProtctInOut);
            }
        }

        public void SyncReceptCircuitsElementOutputs()
        {
            // Unconnected outputs of the receipt circuits element get empty labels before
            // SyncPrcList(true) runs; when there is no such element, only SyncPrcList runs.
            var receptCircuitsElement = GetReceptCircuitsElement();
            if (receptCircuitsElement != null)
                receptCircuitsElement.Outputs.Where(x => !x.Connected).Each(output => output.Label = string.Empty);

            SyncPrcList(true);
        }
    }
}
