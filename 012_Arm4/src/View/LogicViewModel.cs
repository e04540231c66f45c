/*
 * Builds the zoomable view model for a logic diagram from a LogicScheme, turning each visible
 * scheme element into a PrimitiveViewModel subtype through AddElement. Five constructors choose
 * which elements go in, how their positions are shifted and how big the canvas is: a whole scheme,
 * one protection group, the subscheme of a drop-down element, a single-element test and a channel
 * test. Scheme-style constructors finish with PackageLoaded, which parks every element in
 * FreeElements; UpdateWindow then moves those that overlap the visible, scaled viewport into
 * ActiveElements, while test constructors make all elements active at once. Zoom is an index into
 * a fixed table, and UpdateState refreshes live values from device memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;
using Arm4.View.Logic;
using Arm4.View.Logic.LogicElements;
using Telerik.Windows.Controls;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Arm4.View
{
    /// <summary>
    /// Zoom is held only as _scaleIndex, and every method that changes it raises change
    /// notifications for both Scale and ScaleText so bindings stay in step.
    /// </summary>
    internal class LogicViewModel : ViewModelBase
    {
        /// <summary>
        /// Zoom factors in ascending order, which ScaleOptimizedRectangle depends on; index 9 holds
        /// 1, i.e. 100%, and the steps widen above 1.3.
        /// </summary>
        private readonly double[] _scaleItems = { 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1, 1.1, 1.2, 1.3, 1.5, 1.75, 2, 2.5, 3 };
        /// <summary>
        /// Starts at index 9, so a new view model shows the scheme at factor 1.
        /// </summary>
        private int _scaleIndex = 9;
        private const int ScaleOriginalIndex = 9;

        /// <summary>
        /// Optional second view model whose Elements are read and notified together with this one's
        /// in UpdateState; null means only this scheme is refreshed.
        /// </summary>
        public LogicViewModel UserElementWindowLogic;

        /// <summary>
        /// Handed to the DT, monostable, counter, ChRom, functional block and program lining view
        /// models; only the whole-scheme constructor sets it, so the other constructors keep false.
        /// </summary>
        public bool IsSlowLogic { get; set; }= false;
        public Typeface Typeface = new Typeface("Segoe UI");
        public Pen DefaultPen = new Pen(Brushes.Black, 1); // Ручки может оказаться лучше создавать каждый раз
        /// <summary>
        /// Every created view model in the order AddElement produced it; some view models are
        /// handed this list itself, so the order of scheme.Elements affects what they can find in
        /// it.
        /// </summary>
        public List<PrimitiveViewModel> Elements { get; } = new List<PrimitiveViewModel>();
        /// <summary>
        /// Elements not yet shown; UpdateWindow moves them out of this list once they overlap the
        /// viewport.
        /// </summary>
        public List<PrimitiveViewModel> FreeElements { get; } = new List<PrimitiveViewModel>();
        /// <summary>
        /// Observable so the view draws an element as soon as it is added here.
        /// </summary>
        public ObservableCollection<PrimitiveViewModel> ActiveElements { get; } = new ObservableCollection<PrimitiveViewModel>();
        /// <summary>
        /// Width and Height are set only by the constructors, in unscaled scheme units.
        /// </summary>
        public double Width { get; }
        public double Height { get; }
        public bool HasElements => Elements.Any();
        public double Scale => _scaleItems[_scaleIndex];
        public int ScaleIndex => _scaleIndex;
        /// <summary>
        /// The product is truncated toward zero, so 1.75 gives "175%" and 0.3, whose product is
        /// slightly above 30, still gives "30%".
        /// </summary>
        public string ScaleText => ((int) (Scale * 100)) + "%";
        /// <summary>
        /// True only for the whole-scheme constructor.
        /// </summary>
        public bool IsScheme { get; }
        public bool IsScaleOriginal => _scaleIndex == ScaleOriginalIndex;

        //Схема
        public LogicViewModel(LogicScheme scheme,bool isSlowLogic)
        {
            // IsSlowLogic must be set before the AddElement loop, because AddElement passes it
            // into the element view models it creates.
            IsScheme = true;
            IsSlowLogic = isSlowLogic;
            // Добавляем все элементы
            foreach (var element in scheme.Elements)
                AddElement(element, scheme);

            // Сдвигаем к 0 планировающие элементы
            var flexContainer = scheme.Elements.FirstOrDefault(e => e.Type == "FlexLogicContainer");
            // When a FlexLogicContainer exists, every element moves by the container's position so
            // the container's corner becomes the origin; with the container at (300,120), an
            // element at (350,200) ends up at (50,80).
            if (flexContainer != null)
            {
                foreach (var elem in Elements)
                    elem.Pos -= new Vector(flexContainer.PosX, flexContainer.PosY);
            }

            // Вычисляем размер
            var arr = Elements.Where(e => e.SchemeElement.Type != "ComplexLine").ToArray();
            // Size is the farthest right and bottom edge of all non-ComplexLine elements plus a
            // margin of 200 by 100; with no such elements the canvas is just 200 by 100.
            Width = (arr.Any() ? arr.Max(e => e.Pos.X + e.Size.Width) : 0) + 200;
            Height = (arr.Any() ? arr.Max(e => e.Pos.Y + e.Size.Height) : 0) + 100;

            // All elements start out hidden in FreeElements until UpdateWindow reports a viewport.
            PackageLoaded();
        }

        //Шим (группа в логике защитной ступени)
        public LogicViewModel(LogicScheme scheme, string groupName)
        {
            #region Оригинал

            // Находим основной включающий в себя элемент
            var group = scheme.Elements.FirstOrDefault(e => e.Name == groupName && e.Type == "ProtectLogicBlock");
            // With no matching ProtectLogicBlock the constructor returns before PackageLoaded,
            // leaving Width and Height at 0 and every list empty.
            if (group == null)
                return;

            // Размер
            Width = group.Width;
            // The group's own size is the starting canvas; the query that follows skips the first
            // scheme element, keeps elements with no grandparent that overlap the group's
            // rectangle, and the loop adds each one after its children that are not themselves
            // selected, skipping the group itself.
            Height = group.Height;

            // Находим все элементы логики и их подсхемы
            var groupElements = scheme.Elements.Skip(1) // Исключаем основной 0 элемент, который Frame
                .Where(e => 
                e.Parent?.Parent == null // Нам нужны только элементы в которых есть подсхема
                && Rect.Intersect(group.Rect, e.Rect) != Rect.Empty // И которые попадают в основной элемент
            ).ToArray();

            // Добавляем все элементы
            foreach (var schemeElement in groupElements)
            {
                // Должен быть в списке, чтобы потом был сдвиг
                if (schemeElement == group)
                    continue;
                // Добавляем подсхему
                foreach (var element in scheme.Elements.Where(e => e.Parent == schemeElement && !groupElements.Contains(e)))
                    AddElement(element, scheme);

                // Добавляем сам элемент
                AddElement(schemeElement, scheme);
            }

            // Пересчитываем размеры с оглядкой на элементы логики, которые вылезли за рамки основного элемента
            double xMin = 0, yMin = 0;
            // Margins measure how far elements stick out beyond the group's rectangle: xMin and
            // yMin on the left and top, xMax and yMax on the right and bottom, each keeping the
            // largest overhang seen.
            double xMax = 0, yMax = 0;
            foreach (var elem in Elements)
            {
                Point pos;
                Size size;
                // Bounds come from GetActualPos rather than Pos and Size, so the overhang is
                // judged by each element's reported real extent.
                elem.GetActualPos(out pos, out size);
                // Equivalent to group.PosX - pos.X > xMin, so xMin only grows; with the group at
                // x=100, an element at x=80 makes xMin 20.
                if (group.PosX > pos.X + xMin)
                    xMin = group.PosX - pos.X;
                if (group.PosY > pos.Y + yMin)
                    yMin = group.PosY - pos.Y;
                // With the group at x=100 and width 400, an element whose right edge is at 530
                // makes xMax 30.
                if (group.PosX + Width + xMax < pos.X + size.Width)
                    xMax = pos.X + size.Width - (group.PosX + Width);
                if (group.PosY + Height + yMax < pos.Y + size.Height)
                    yMax = pos.Y + size.Height - (group.PosY + Height);
            }
            // Adds both overhangs plus 2 units; with the figures above, 400 + 20 + 30 + 2 gives a
            // width of 452.
            Width += xMin + xMax +2;
            // Each element then moves by (group.PosX - xMin, group.PosY - yMin), so the leftmost
            // and topmost overhang lands at 0 and the group sits at (xMin, yMin).
            Height += yMin + yMax +2;

            // Отступы просчитали, теперь и сдвинем элементы базируясь на них
            foreach (var elem in Elements)
                elem.Pos -= new Vector(group.PosX - xMin, group.PosY - yMin);
            #endregion

            // Like the whole-scheme view, elements wait in FreeElements until UpdateWindow makes
            // them visible.
            PackageLoaded();
        }

        //Двойной щелчок на элементе DropDown
        public LogicViewModel(LogicScheme scheme, LogicSchemeElement element)
        {
            // Находим все элементы логики и их подсхемы
            var subelements = scheme.Elements.Where(e => e.Parent == element && e.Subscheme).ToArray();

            // Добавляем все элементы
            foreach (var schemeElement in subelements)
            {
                // Добавляем подсхему
                foreach (var el in scheme.Elements.Where(e => e.Parent == schemeElement && !subelements.Contains(e)))
                    AddElement(el, scheme, true);

                // Добавляем сам элемент
                AddElement(schemeElement, scheme, true);
            }

            // Вычисляем размер
            Width = (Elements.Any() ? Elements.Max(e => e.Pos.X + e.Size.Width) : 0) + 80;
            // Only children of the clicked element that have Subscheme set are taken, and
            // AddElement is called with subscheme true so only subscheme elements pass its filter;
            // positions are not shifted, and the size is the farthest edge plus an 80-unit margin,
            // or 80 by 80 when empty.
            Height = (Elements.Any() ? Elements.Max(e => e.Pos.Y + e.Size.Height) : 0) + 80;

            // Elements are deferred to UpdateWindow as in the other scheme views.
            PackageLoaded();
        }

        //Тест элемента
        public LogicViewModel(LogicScheme scheme, LogicSchemeElement element, LogicPointInfo srcPoint)
        {
            // Test views use a fixed 500 by 150 canvas that is not derived from the elements.
            Width = 500;
            Height = 150;
            
            // Reads the TestRelayParams memory block over the shared static connection before any
            // test element is built.
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(MainViewModel.T200Static.MemoryMap.TestRelayParams);

            // Находим все элементы логики и их подсхемы
            var subelements = scheme.Elements.Where(e => e.Parent == element).ToArray();

            // Добавляем все элементы
            foreach (var subelement in subelements)
            {

                //// Тут для Блокконекторов
                if (new[] { "BufferType", "BitMask", "Word" }.All(subelement.Attributes.ContainsKey))
                {
                    // Only connectors that carry BufferType, BitMask and Word are rewritten; the
                    // new values are written into the scheme element's own Attributes, so they
                    // stay on the scheme after this view model is gone.
                    if (subelement.Attributes["ConnectorType"] == "In")
                    {
                        // Removes every run of digits followed by a dot and one whitespace
                        // character, so "12. Trip" becomes "Trip", which is then matched against
                        // InOutName attributes.
                        string nameSignal = Regex.Replace(srcPoint.Name, @"\d+\.\s", "");
                        //Подставляем ранее запомнинные значения
                        var findAttribitesFromScheme = scheme.Elements.FirstOrDefault(x => x.Attributes.ContainsKey("InOutName") && x.Attributes["InOutName"] == nameSignal);
                        // When no scheme element has a matching InOutName the null-conditional
                        // yields null and the connector keeps its current value; otherwise the
                        // first match's value replaces it.
                        subelement.Attributes["Word"] = (findAttribitesFromScheme?.Attributes["Word"]) ?? subelement.Attributes["Word"];
                        subelement.Attributes["BitMask"] = (findAttribitesFromScheme?.Attributes["BitMask"]) ?? subelement.Attributes["BitMask"];
                        subelement.Attributes["BufferType"] = (findAttribitesFromScheme?.Attributes["BufferType"]) ?? subelement.Attributes["BufferType"];
                    }
                    else if (subelement.Attributes["ConnectorType"] == "Out")
                    {
                        // Output connectors copy their addressing from the first scheme element
                        // whose Label equals this fixed value, falling back to their own values
                        // when none exists.
                        var findAttribitesFromScheme = scheme.Elements.FirstOrDefault(x => x.Attributes.ContainsKey("Label") && x.Attributes["Label"] == "SS6");
                        subelement.Attributes["Word"] = (findAttribitesFromScheme?.Attributes["Word"]) ?? subelement.Attributes["Word"];
                        subelement.Attributes["BitMask"] = (findAttribitesFromScheme?.Attributes["BitMask"]) ?? subelement.Attributes["BitMask"];
                        subelement.Attributes["BufferType"] = (findAttribitesFromScheme?.Attributes["BufferType"]) ?? subelement.Attributes["BufferType"];
                    }
                }
                // Passing the element's own Subscheme flag makes AddElement's subscheme check
                // always pass, so only visibility and type-specific rules can drop it.
                AddElement(subelement, scheme, subelement.Subscheme);
            }

            // Добавляем само сообщение которое проверяем
            AddElement(element, scheme, element.Subscheme);

            // Устанавливаем смещение для точного позиционирования по центру
            var conn = Elements[0].Pos;

            // Every element moves by the same vector so the first added element lands at (200,50);
            // if it was at (640,310) the vector is (440,260), and the others keep their offsets
            // from it.
            foreach (var elem in Elements)
            {
                elem.Pos -= new Vector(conn.X - 200, conn.Y - 50);
                // Connector labels are cleared in the test view.
                if (elem is BlockConnectorViewModel bc)
                    bc.Label = string.Empty;
            }

            // Добавляем информацию о сигнале
            var conns = Elements.OfType<BlockConnectorViewModel>().ToArray();
            // The test element gets the first input connector and the first output connector,
            // either null when none exists, and is added after the shift, so its position is not
            // moved.
            Elements.Add(new TestElementViewModel(conns.FirstOrDefault(bc => !bc.IsOut),
                conns.FirstOrDefault(bc => bc.IsOut), srcPoint));
            // All test elements become active at once; FreeElements stays empty, so UpdateWindow
            // has nothing to move.
            FastLoaded();
        }

        //Тест канала
        public LogicViewModel(LogicPointInfo srcPoint)
        {
            // A channel test has no scheme, so the canvas is fixed and the single test element
            // gets no connectors.
            Width = 500;
            Height = 150;
            // Null connectors mean the test element only describes srcPoint.
            Elements.Add(new TestElementViewModel(null, null, srcPoint));
            FastLoaded();
        }


        /// <summary>
        /// Copies every element into FreeElements so that UpdateWindow can reveal them lazily.
        /// </summary>
        private void PackageLoaded()
        {
            foreach (var el in Elements)
                FreeElements.Add(el);
        }

        /// <summary>
        /// Copies every element straight into ActiveElements, bypassing the viewport check.
        /// </summary>
        private void FastLoaded()
        {
            foreach (var el in Elements)
                ActiveElements.Add(el);
        }

        /// <summary>
        /// Maps one scheme element to a view model by its Type, and for some types by an attribute;
        /// types not listed in the switch add nothing. Elements that are not Visible, or whose
        /// Subscheme flag differs from the requested one, are skipped.
        /// </summary>
        private void AddElement(LogicSchemeElement element, LogicScheme scheme, bool subscheme = false)
        {
            // Скрытое
            if (!element.Visible || element.Subscheme != subscheme)
                return;

            // Several cases hand view models deferred queries over Elements or scheme.Elements;
            // those reflect the lists when enumerated, not when this call runs.
            switch (element.Type)
            {
                case "Rectangle":
                    Elements.Add(new RectViewModel(element));
                    break;
                case "SimpleLine":
                    // SimpleLine is drawn with the rectangle view model, except when its parent is
                    // a Protect element.
                    if (element.Parent.Type != "Protect")
                        Elements.Add(new RectViewModel(element));
                    break;
                case "Circle":
                    Elements.Add(new CircleViewModel(element));
                    break;
                case "Blockconnector":
                    // Connectors whose Visible or VisibleOutput attribute is the exact string
                    // "False" are dropped before the buffer type is looked at; the comparison is
                    // case-sensitive.
                    var bufferType = element.GetAttributeValueByName("BufferType");
                    if (element.GetAttributeValueByName("Visible").Equals("False") || element.GetAttributeValueByName("VisibleOutput").Equals("False"))
                    {
                        break;
                    }
                    switch (bufferType)
                    {
                        // Both spellings of the receiver buffer names map to the same view model,
                        // so schemes using either one load the same way.
                        case "ReceiverSignalsBuffer":
                        case "RecieverSignalsBuffer":
                            Elements.Add(new RecieverSignalBlockViewModel(scheme, element));
                            break;
                        case "TransmitterStateBuffer":
                            Elements.Add(new TransmitterStateBlockViewModel(scheme, element));
                            break;
                        case "ReceiverStateBuffer":
                        case "RecieverStateBuffer":
                            Elements.Add(new RecieverStateBlockViewModel(scheme, element));
                            break;
                        case "TransmitterDigitalBuffer":
                            Elements.Add(new TransmitterDigitalViewModel(scheme, element));
                            break;
                        case "ReceiverDigitalBuffer":
                        case "RecieverDigitalBuffer":
                            Elements.Add(new RecieverDigitalViewModel(scheme, element));
                            break;
                        case "ESwitchBuffer":
                            Elements.Add(new ESwitchKeysViewModel(scheme, element));
                            break;
                        case "LcdESwitchBuffer":
                            Elements.Add(new LcdESwitchKeysViewModel(scheme, element));
                            break;
                        case "FirstLineInterfaceStateBuffer":
                            Elements.Add(new FirstLineInterfaceStateViewModel(scheme, element));
                            break;
                        case "SecondLineInterfaceStateBuffer":
                            Elements.Add(new SecondLineInterfaceStateViewModel(scheme, element));
                            break;
                        case "FirstTransmitterLineInterfaceSignalsBuffer":
                            Elements.Add(new FirstTransmitterLineInterfaceSignalViewModel(scheme, element));
                            break;
                        case "SecondTransmitterLineInterfaceSignalsBuffer":
                            Elements.Add(new SecondTransmitterLineInterfaceSignalViewModel(scheme, element));
                            break;
                        case "FirstReceiverLineInterfaceSignalsBuffer":
                            Elements.Add(new FirstReceiverLineInterfaceSignalViewModel(scheme, element));
                            break;
                        case "SecondReceiverLineInterfaceSignalsBuffer":
                            Elements.Add(new SecondReceiverLineInterfaceSignalViewModel(scheme, element));
                            break;
                        case "DPU_StateLogicBuffer":
                            Elements.Add(new DPU_StateLogicViewModel(scheme, element));
                            break;
                        case "DPU_TransmitterSignalLogicBuffer":
                            Elements.Add(new DPU_TransmitterSignalLogicBuffer(scheme, element));
                            break;
                        case "DPU_ReceiverSignalLogicBuffer":
                            Elements.Add(new DPU_ReceiverSignalLogicBuffer(scheme, element));
                            break;
                        case "DPU_TransmitterDigSignalLogicBuffer":
                            Elements.Add(new DPU_TransmitterDigSignalLogicBuffer(scheme, element));
                            break;
                        case "DPU_ReceiverDigSignalLogicBuffer":
                            Elements.Add(new DPU_ReceiverDigSignalLogicBuffer(scheme, element));
                            break;
                        case "DPU_StateAkBuffer":
                            Elements.Add(new DPU_StateAkViewModel(scheme, element));
                            break;
                        case "DPU_RemoteControlBuffer":
                            Elements.Add(new DPU_RemoteControlViewModel(scheme, element));
                            break;
                        case "DPU_StateFlagBuffer":
                            Elements.Add(new DPU_StateFlagViewModel(scheme, element));
                            break;
                        case "DPU_StateFlagBufferTwo":
                            Elements.Add(new DPU_StateFlagTwoViewModel(scheme, element));
                            break;
                        case "DPU_MeasureIndicationBuffer":
                            Elements.Add(new DPU_MeasureIndicationViewModel(scheme, element));
                            break;
                        case "BlockStateDiagBuffer":
                            Elements.Add(new BlockStateDiagBuffer(scheme, element));
                            break;
                        case "BlockExtStateBuffer":
                            Elements.Add(new BlockExtStateBuffer(scheme, element));
                            break;
                        // Any other buffer type falls back to the plain connector view model.
                        default:
                            Elements.Add(new BlockConnectorViewModel(scheme, element));
                            break;
                    }
                    break;
                case "ComplexLine":
                    // The OfType sequence is deferred, so the line view model sees whatever
                    // connectors are in Elements when it enumerates it.
                    Elements.Add(new ComplexLineViewModel(element, Elements.OfType<BlockConnectorViewModel>()));
                    break;
                case "Common":
                    switch (element.Attributes["CommonElementType"])
                    {
                        case "DT":
                            Elements.Add(new DtViewModel(element,IsSlowLogic));
                            break;
                        case "AConst":
                            Elements.Add(new AnalogConstViewModel(element));
                            break;
                        case "ProgramLining":
                            // Program lining and the two input switch types receive the Elements
                            // list itself rather than a copy.
                            Elements.Add(new ProgramLiningViewModel(Elements, element, IsSlowLogic));
                            break;
                        case "InputSwitch":
                            Elements.Add(new InputSwitchViewModel(Elements, element));
                            break;
                        case "InputSwitchAnalog":
                            Elements.Add(new InputSwitchAnalogViewModel(Elements, element));
                            break;
                        case "LogicalConstant":
                            Elements.Add(new LogicalConstantViewModel(element));
                            break;
                        case "MonostableConstant":
                        case "MonostableConstantInterrupted":
                        case "OneVibr":
                            Elements.Add(new MonostableConstantViewModel(element, IsSlowLogic));
                            break;
                        case "F_Trig":
                        case "R_Trig":
                            Elements.Add(new ImpulseTriggerViewModel(element));
                            break;
                        case "RSTrigger":
                        case "NonvolatileRSTriggerByR":
                        case "RSTriggerByR":
                            Elements.Add(new RsTriggerViewModel(element));
                            break;
                        case "Counter":
                            // The counter's order is the number of Common Counter elements that
                            // come before this one in scheme.Elements, hidden ones included; the
                            // third counter in the scheme gets 2.
                            var order = scheme.Elements
                                .Where(e => e.Type == "Common" && e.Attributes["CommonElementType"] == "Counter")
                                .TakeWhile(e => e != element).Count();
                            Elements.Add(new CounterViewModel(element,order,IsSlowLogic));
                            break;
                        case "InConn":
                        case "OutConn":
                            Elements.Add(new InOutElementViewModel(element));
                            break;
                        default:
                            Elements.Add(new CommonElementViewModel(element));
                            break;
                    }
                    break;
                case "PulseGenerator":
                    Elements.Add(new PulseGeneratorViewModel(element));
                    break;
                case "ChRom":
                    // Same zero-based position rule as for counters, counted over ChRom elements
                    // in scheme.Elements.
                    var orderC = scheme.Elements.Where(e => e.Type == "ChRom").TakeWhile(e => e != element).Count();
                    Elements.Add(new ChRomViewModel(element, orderC, IsSlowLogic));
                    break;
                case "Protect":
                    // Passes the Protect element's child connectors as a deferred query over
                    // scheme.Elements.
                    var protection = scheme.Elements.Where(e => e.Parent == element && e.Type == "Blockconnector");
                    Elements.Add(new ProtectElementViewModel(element, protection));
                    break;
                case "ProtectLogicBlock":
                // Protection group blocks and frames are both drawn as frames.
                case "Frame":
                    Elements.Add(new FrameViewModel(element));
                    break;
                case "MatrixInputs":
                case "FlexMatrixInputs":
                    Elements.Add(new MatrixInputsViewModel(element));
                    break;
                case "SlowLogicOutputs":
                    Elements.Add(new SlowLogicOutputsViewModel(element));
                    break;
                case "SlowLogicInputs":
                    Elements.Add(new SlowLogicInputsViewModel(element));
                    break;
                case "OperationalControl":
                    // An OperationalControl with any other ReceptionElementType adds nothing.
                    switch (element.Attributes["ReceptionElementType"])
                    {
                        case "OpCtrlVariable":
                            Elements.Add(new OpCtrlVariableViewModel(element));
                            break;
                        case "OpCtrlMatrix":
                            Elements.Add(new OpCtrlMatrixViewModel(element));
                            break;
                        case "OpCtrlVirtualKey":
                            Elements.Add(new OpCtrlVkeyViewModel(element));
                            break;
                    }
                    break;
                case "UserLogicalElement":
                    Elements.Add(new UserElementViewModel(element));
                    break;
                case "FunctionalBlock":
                    // Unlike counters, the index here is how many functional blocks this view
                    // model has already created, so it depends on which elements were added
                    // before, not on the scheme order.
                    Elements.Add(new FunctionalBlockViewModel(element, Elements.OfType<FunctionalBlockViewModel>().Count(),IsSlowLogic));
                    break;
                case "ReceptionChain":
                    var connectors =
                        scheme.Elements.Where(e => e.Parent == element && e.Type == "Blockconnector").OrderBy(e => e.PosY);

                    switch (element.Attributes["ReceptionElementType"])
                    {
                        case "SmvInputProperties":
                            Elements.Add(new SvInputViewModel(element, connectors));
                            break;
                        case "CpuSvInputProperties":
                            Elements.Add(new CpuSvInputViewModel(element, connectors));
                            break;
                        case "Reception":
                            Elements.Add(new ReceptionViewModel(element, connectors));
                            break;
                        // These four buffer types share one remote-control view model; any other
                        // type falls back to the generic reception chain.
                        case "DPU_RemoteControlBuffer":
                        case "DPU_MeasureIndicationBuffer":
                        case "DPU_StateLogicBuffer":
                        case "BlockExtStateBuffer":
                            Elements.Add(new DpuRemoteControlViewModel(element, connectors));
                            break;
                        default:
                            Elements.Add(new ReceptionChainViewModel(element, connectors));
                            break;
                    }
                    break;
                case "XorElement":
                    Elements.Add(new CommonElementViewModel(element));
                    break;
                case "SlowLogicSignals":
                    Elements.Add(new SlowLogicSignalsViewModel(element));
                    break;
                case "ESwitchKeyBlock":
                    var connectorsEsw = scheme.Elements.Where(e => e.Parent == element
                        && e.Type == "Blockconnector"
                        ).OrderBy(e => e.PosY);

                    // Key-block connectors are sorted by PosY as for reception chains, and unknown
                    // types fall back to the generic chain.
                    switch (element.Attributes["ReceptionElementType"])
                    {
                        case "LcdESwitckKeySignals":
                            Elements.Add(new LogicElementEckViewModel(element, connectorsEsw));
                            break;
                        case "ESwitckKeySignals":
                            Elements.Add(new LogicElementESwitckKeySignalsViewModel(element, connectorsEsw));
                            break;
                        default:
                            Elements.Add(new ReceptionChainViewModel(element, connectorsEsw));
                            break;
                    }
                    break;
                case "InputDetector":
                    Elements.Add(new InputDetectorState(element));
                    break;
            }
        }

        /// <summary>
        /// A positive delta zooms in one step and zero or a negative delta zooms out one step,
        /// stopping at the table ends; notifications are raised even when the index did not move.
        /// </summary>
        public void ScaleUpDown(int delta)
        {
            if (delta > 0 && _scaleIndex < _scaleItems.Length - 1)
                _scaleIndex++;
            else if (delta <= 0 && _scaleIndex > 0)
                _scaleIndex--;

            OnPropertyChanged(() => Scale);
            OnPropertyChanged(() => ScaleText);
        }

        /// <summary>
        /// Returns to index 9, factor 1.
        /// </summary>
        public void ScaleOriginal()
        {
            _scaleIndex = ScaleOriginalIndex;

            OnPropertyChanged(() => Scale);
            OnPropertyChanged(() => ScaleText);
        }

        /// <summary>
        /// The index is stored unchecked; callers must keep it within 0 to 17, because Scale reads
        /// the table directly.
        /// </summary>
        public void SetScaleIndex(int index)
        {
            _scaleIndex = index;

            OnPropertyChanged(() => Scale);
            OnPropertyChanged(() => ScaleText);
        }

        /// <summary>
        /// Picks the largest factor at which w by h still fits within maxW by maxH; for 1000 by 500
        /// in 800 by 600, 0.8 fits exactly and 0.9 does not, so the index becomes 7. If even 0.1 is
        /// too big it stays at 0, and if every factor fits it becomes 17.
        /// </summary>
        public void ScaleOptimizedRectangle(double w, double h, double maxW, double maxH)
        {
            var k = 0;
            for (k = 0; k < _scaleItems.Length; k++)
            {
                if (w*_scaleItems[k] > maxW || h*_scaleItems[k] > maxH)
                {
                    break;
                }
            }
            _scaleIndex = Math.Max(k - 1, 0);

            OnPropertyChanged(() => Scale);
            OnPropertyChanged(() => ScaleText);
        }

        /// <summary>
        /// True while a larger zoom factor exists.
        /// </summary>
        public bool AnyNext()
        {
            return _scaleIndex < _scaleItems.Length - 1;
        }

        /// <summary>
        /// True while a smaller zoom factor exists.
        /// </summary>
        public bool AnyPrevios()
        {
            return _scaleIndex > 0;
        }

        /// <summary>
        /// Returns -1 instead of a factor when already at the largest zoom.
        /// </summary>
        public double NextScale()
        {
            return _scaleIndex < _scaleItems.Length - 1 ? _scaleItems[_scaleIndex + 1] : -1;
        }

        public double PreviousScale()
        {
            // Returns -1 when already at the smallest zoom.
            return _scaleIndex > 0 ? _scaleItems[_scaleIndex - 1] : -1;
        }

        /// <summary>
        /// Refreshes live values: each memory block used by this view, and by
        /// UserElementWindowLogic when it is set, is read once, and then every active element is
        /// told to redraw its state.
        /// </summary>
        public void UpdateState(TermConnection connection)
        {
            var elements = UserElementWindowLogic == null
                ? Elements
                : Elements.Concat(UserElementWindowLogic.Elements);

            // Program lining and input switch view models are kept even without a memory block, so
            // they still get notified.
            var activeElements = elements.OfType<IActiveElement>()
                .Where(e => e.MemoryBlock != null || e is ProgramLiningViewModel|| e is InputSwitchViewModel || e is InputSwitchAnalogViewModel).ToArray();

            // Distinct means a block instance shared by several elements is read only once.
            foreach (var block in activeElements.Where(e => e.MemoryBlock != null).Select(e => e.MemoryBlock).Distinct())
                // Если не получилось прочитать хоть один блок, то даже не пытаемся читать остальные
                if (!connection.ReadMemoryIntoBlock(block))
                {
                    // The read failure is reported only when a page is selected; returning here
                    // means no element is notified in this pass.
                    MainViewModel.Instance.SelectedPage?.ErrorManager.ErrorReadMemoryBlockUpdateTimer(block);
                    return;
                }

            // Notification happens only after every block was read.
            foreach (var elem in activeElements)
                elem.NotifyStateUpdated();
        }


        /// <summary>
        /// Converts the viewport from screen units to scheme units by dividing by Scale; at 0.5 a
        /// viewport at x=100 with width 800 covers scheme x from 200 to 1800. Overlapping free
        /// elements move to ActiveElements and never move back.
        /// </summary>
        public void UpdateWindow(double x, double y, double width, double height)
        {
            var x1 = x/Scale;
            var y1 = y/Scale;
            var width1 = width/Scale;
            var height1 = height/Scale;

            var windowRect = new Rect(x1, y1, width1, height1);

            for (int i = 0; i < FreeElements.Count; i++)
            {
                var free = FreeElements[i];
                if (ContainsElementInWindow(windowRect, free))
                {
                    ActiveElements.Add(free);
                    // After RemoveAt the next element shifts into slot i, so the index is stepped
                    // back to avoid skipping it.
                    FreeElements.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Complex lines are tested against a rectangle whose corner is the smaller of Pos and the
        /// scheme rectangle's corner, with the scheme rectangle's size; other elements use Pos and
        /// Size.
        /// </summary>
        private static bool ContainsElementInWindow(Rect windowRect, PrimitiveViewModel element)
        {
            if (element.SchemeElement.IsComplexLine)
            {
                var eRect = new Rect(Math.Min(element.Pos.X, element.SchemeElement.Rect.X), Math.Min(element.Pos.Y, element.SchemeElement.Rect.Y),
                    element.SchemeElement.Rect.Width, element.SchemeElement.Rect.Height);

                // Rect.Intersect returns a zero-sized rectangle rather than Rect.Empty for
                // rectangles that only touch, so a line touching the viewport edge counts as
                // visible.
                return Rect.Intersect(windowRect, eRect) != Rect.Empty;
            }
            // Работает быстрее
            return IsRectToRect(windowRect.X, windowRect.Y, windowRect.Width, windowRect.Height, element.Pos.X, element.Pos.Y, element.Size.Width, element.Size.Height);
        }

        /// <summary>
        /// Strict overlap test: rectangles that only share an edge do not count; (0,0,10,10) and
        /// (10,0,5,5) give false.
        /// </summary>
        private static bool IsRectToRect(double x1, double y1, double width1, double height1, double x2, double y2, double width2, double height2)
        {
            var x12 = x1 + width1;
            var y12 = y1 + height1;
            var x22 = x2 + width2;
            var y22 = y2 + height2;

            return (x1 < x22 && x2 < x12 && y1 < y22 && y2 < y12);
        }

        /// <summary>
        /// With fullParity the name must match exactly, ignoring case; otherwise it only has to
        /// contain the text. Elements without a scheme element or name never match.
        /// </summary>
        public IEnumerable<PrimitiveViewModel> GetListLogicElementsByName(string name, bool fullParity)
        {
            return Elements.Where(el => el.SchemeElement?.Name != null && (fullParity ? String.Equals(el.SchemeElement.Name, name, StringComparison.OrdinalIgnoreCase) : el.SchemeElement.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0));
        }
        /// <summary>
        /// Same matching rule as the name search, applied to the labels of block connectors;
        /// connectors with a null label are skipped.
        /// </summary>
        public IEnumerable<PrimitiveViewModel> GetBlockConnectorsByLabelMask(string name, bool fullParity = false)
        {
            return Elements.OfType<BlockConnectorViewModel>().Where(el => el.Label != null && (fullParity ? String.Equals(el.Label, name, StringComparison.OrdinalIgnoreCase) : el.Label.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0));
        }



        /// <summary>
        /// Clearing ActiveElements raises a reset notification to any bound view before the other
        /// lists and references are dropped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            ActiveElements.Clear();
            FreeElements.Clear();
            Elements.Clear();

            UserElementWindowLogic = null;
            DefaultPen = null;
        }
    }
}
