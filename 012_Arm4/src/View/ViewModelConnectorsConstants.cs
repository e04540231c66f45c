/*
 * Builds the view models for delay, constant, lining, input-switch, pulse and trigger elements on
 * the logic scheme, each drawn by CommonElementViewModel plus its own marks. Several constructors
 * take LogicElementIndex from the element's attributes and look up the configured logic element in
 * MainViewModel.T200Static.Config, which must already be loaded. When that entry has the expected
 * type, its values replace the ones read from attributes. The IActiveElement types share the
 * scheme's element list and derive their state in NotifyStateUpdated from a
 * BlockConnectorViewModel whose scheme element has this element as parent.
 */
using System.Collections.Generic;
using Arm4.Model;
using System.Windows.Media;
using System.Windows;
using Melrevio.CZGLib.CZG2.Logic;
using System.Linq;
using System;
using System.Globalization;

namespace Arm4.View
{
    class DtViewModel : CommonElementViewModel
    {
        public bool ArrowVisibility = false, IsReturnType = false;
        readonly static Geometry G = Geometry.Parse("F1 M0,0 M300,300 M80,150 H260 L220,135 L220,165 L260,150 Z");
        public DtViewModel(LogicSchemeElement element, bool isSlowLogic) : base(element)
        {
            Ust = element.Attributes["UstavkaValue"];

            var Index = int.Parse(element.Attributes["LogicElementIndex"]);

            // isSlowLogic selects which configured list the index refers to. ElementAtOrDefault
            // yields null for an index out of range, so the type test below fails and the
            // attribute values stay.
            var CzgElement = isSlowLogic ? MainViewModel.T200Static.Config.LogicElementsCP.ElementAtOrDefault(Index) :
                                            MainViewModel.T200Static.Config.LogicElements.ElementAtOrDefault(Index);

            if (CzgElement is Delay cze)
            {
                ArrowVisibility = cze.SettingChangeable;
                IsReturnType = cze.DelayType == DelayType.oneInSecond;
                Ust = cze.DelayValue.ToString();
            }
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            // The arrow is the shared path G rotated by -45 degrees, drawn only when the delay
            // setting is changeable.
            if (ArrowVisibility)
                dc.DrawGeometry(tools.Pen.Brush, tools.Pen, TransformGeometry(G, -45));

            if (IsReturnType)
            {
                // The dots sit on the left and right edges at mid-height, rounded away from zero:
                // a height of 25 gives y = 13.
                double y = Math.Round(Size.Height / 2, MidpointRounding.AwayFromZero);
                dc.DrawEllipse(tools.Brush, tools.Pen, new Point(0, y), 3, 3);
                dc.DrawEllipse(tools.Brush, tools.Pen, new Point(Size.Width, y), 3, 3);
            }
        }
    }

    class AnalogConstViewModel : CommonElementViewModel
    {
        public AnalogConstViewModel(LogicSchemeElement element) : base(element)
        {
            Ust = element.Attributes["ConstValue"];

            var Index = int.Parse(element.Attributes["LogicElementIndex"]);
            // Unlike the other lookups this always reads LogicElementsCP. A matching
            // AnalogConstant replaces both the name and the setting with its value, formatted in
            // the current culture.
            var CzgElement = MainViewModel.T200Static.Config.LogicElementsCP.ElementAtOrDefault(Index);

            if (CzgElement is AnalogConstant cze)
            {
                Nick = Ust = cze.Value.ToString();
            }
        }
    }

    class ProgramLiningViewModel : CommonElementViewModel, IActiveElement
    {
        public bool LineVisibility = false;
        List<PrimitiveViewModel> _elements;

        public ProgramLiningViewModel(List<PrimitiveViewModel> elements, LogicSchemeElement element, bool isSlowLogic) : base(element)
        {
            _elements = elements;
            // The attribute value "1" gives the initial visibility. A configured ProgramLining
            // overrides it and makes the line visible only when its value is positive.
            LineVisibility = element.Attributes["LiningState"].Equals("1");

            var Index = int.Parse(element.Attributes["LogicElementIndex"]);
            var CzgElement = isSlowLogic ? MainViewModel.T200Static.Config.LogicElementsCP.ElementAtOrDefault(Index) :
                                            MainViewModel.T200Static.Config.LogicElements.ElementAtOrDefault(Index);

            if (CzgElement is ProgramLining cze)
            {
                LineVisibility = cze.Value == Discretnost.positive;
            }
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            if (!LineVisibility) return;
            // The stub runs from the left edge to 12/21 of the width at half height plus 0.5.
            // Width 42 and height 20 give a line from (0,10.5) to (24,10.5).
            double y = Math.Round(Size.Height / 2) + 0.5;
            double x = Math.Round(12 * Size.Width / 21);
            dc.DrawLine(tools.Pen, new Point(0, y), new Point(x, y));
        }

        public float State { get; set; }

        public MemoryBlock MemoryBlock { get; }

        /// <summary>
        /// Takes the first child connector and mirrors its value into State. The line shows when
        /// that value truncated to int is nonzero, so 0.7 hides it. Without a connector both stay
        /// unchanged, but the State change is still raised.
        /// </summary>
        public void NotifyStateUpdated()
        {
            var connector = _elements.OfType<BlockConnectorViewModel>().FirstOrDefault(e => e.SchemeElement.Parent == SchemeElement);
            if (connector != null)
                LineVisibility = (int)(State = connector.State) != 0;
            OnPropertyChanged(() => State);
        }
    }
    class InputSwitchViewModel : CommonElementViewModel, IActiveElement
    {
        static readonly Geometry G = Geometry.Parse("M0,0 M40,45 M0,11 H10 V15 M0,24 H10 M0,37 H20 V24 M20,24 L18,27 M20,24 L22,27");
        static readonly Geometry GKeyA = Geometry.Parse("M0,0 M40,45 M40,24 H30 L10,15");
        private static Geometry GKeyD = Geometry.Parse("M0,0 M40,45 M40,24 H0");

        public float State { get; set; }

        public MemoryBlock MemoryBlock { get; }

        private readonly List<PrimitiveViewModel> _elements;
        private BlockConnectorViewModel _dConnector;
        public bool KeyD;

        public InputSwitchViewModel(List<PrimitiveViewModel> elements, LogicSchemeElement element) : base(element)
        {
            _elements = elements;
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            // The layout is defined on a 46-unit height: A, B and D sit on the left at 9, 22 and
            // 35 scaled units, and C is right-aligned using the width of the "A" text. At height
            // 46 the scale is 1 and textDelta is 3 minus the text height.
            double scale = Size.Height/46;

            var ft = FText("A", tools, false);
            double textDelta = Math.Round(Math.Round(5*scale)/2, MidpointRounding.AwayFromZero) - ft.Height;

            dc.DrawText(ft, new Point(2, 9*scale + textDelta));
            dc.DrawText(FText("B", tools, false), new Point(2, 22*scale + textDelta));
            dc.DrawText(FText("C", tools, false), new Point(Size.Width - ft.Width - 2, 22*scale + textDelta));
            dc.DrawText(FText("D", tools, false), new Point(2, 35*scale + textDelta));

            dc.DrawGeometry(null, tools.Pen, TransformGeometry(G, 0));
            // KeyD selects which switch-blade path is drawn over the fixed frame G.
            if (KeyD)
                dc.DrawGeometry(null, tools.Pen, TransformGeometry(GKeyD, 0));
            else
                dc.DrawGeometry(null, tools.Pen, TransformGeometry(GKeyA, 0));
        }

        public void NotifyStateUpdated()
        {
            // The controlling connector is the child connector with the largest Top, and it is
            // looked up again on every call. Any value with magnitude above float.Epsilon counts
            // as on.
            _dConnector = _elements.OfType<BlockConnectorViewModel>().Where(e => e.SchemeElement.Parent == SchemeElement).OrderBy(e => e.Top).LastOrDefault();
            if (_dConnector == null) return;
            var newState = Math.Abs(_dConnector.State) > float.Epsilon;
            if (KeyD == newState) return;
            KeyD = newState;
            // State flips only when KeyD changes, so it toggles between 0 and 1 instead of copying
            // the connector value. Starting from false and 0, an on value gives KeyD true and
            // State 1, and a later zero sets both back.
            State = State == 0 ? 1 : 0;
            OnPropertyChanged(() => State);
        }
    }

    class InputSwitchAnalogViewModel : CommonElementViewModel, IActiveElement
    {
        static readonly Geometry G = Geometry.Parse("M0,0 M40,45 M0,11 H10 V15 M0,24 H10 M0,37 H20 V24 M20,24 L18,27 M20,24 L22,27");
        static readonly Geometry GKeyA = Geometry.Parse("M0,0 M40,45 M40,24 H30 L10,15");
        private static Geometry GKeyD = Geometry.Parse("M0,0 M40,45 M40,24 H0");

        private readonly List<PrimitiveViewModel> _elements;

        public float State { get; set; }

        public MemoryBlock MemoryBlock { get; }

        private BlockConnectorViewModel _dConnector;
        public bool KeyD;

        public InputSwitchAnalogViewModel(List<PrimitiveViewModel> elements, LogicSchemeElement element) : base(element)
        {
            _elements = elements;
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            // Same 46-unit layout and label placement as InputSwitchViewModel.
            double scale = Size.Height / 46;

            var ft = FText("A", tools, false);
            double textDelta = Math.Round(Math.Round(5 * scale) / 2, MidpointRounding.AwayFromZero) - ft.Height;

            dc.DrawText(ft, new Point(2, 9 * scale + textDelta));
            dc.DrawText(FText("B", tools, false), new Point(2, 22 * scale + textDelta));
            dc.DrawText(FText("C", tools, false), new Point(Size.Width - ft.Width - 2, 22 * scale + textDelta));
            dc.DrawText(FText("D", tools, false), new Point(2, 35 * scale + textDelta));

            dc.DrawGeometry(null, tools.Pen, TransformGeometry(G, 0));
            if (KeyD)
                dc.DrawGeometry(null, tools.Pen, TransformGeometry(GKeyD, 0));
            else
                dc.DrawGeometry(null, tools.Pen, TransformGeometry(GKeyA, 0));
        }

        public void NotifyStateUpdated()
        {
            _dConnector = _elements.OfType<BlockConnectorViewModel>().Where(e => e.SchemeElement.Parent == SchemeElement).OrderBy(e => e.Top).LastOrDefault();
            if (_dConnector == null) return;
            var newState = Math.Abs(_dConnector.State) > float.Epsilon;
            if (KeyD == newState) return;
            KeyD = newState;
            // Same toggle as the discrete switch, with the zero test made against float.Epsilon.
            State = Math.Abs(State) < float.Epsilon ? 1 : 0;
            OnPropertyChanged(() => State);

            // After a switch change, every block connector in the shared list is refreshed. ToList
            // builds the list before any of the calls run.
            _elements.OfType<BlockConnectorViewModel>().ToList().ForEach(c => c.NotifyStateUpdated());
        }
    }

    class LogicalConstantViewModel : CommonElementViewModel
    {
        public LogicalConstantViewModel(LogicSchemeElement element) : base(element)
        {
            // Only the exact, case-sensitive value "Logical_1" gives '1'; any other ConstantType
            // shows '0'.
            Nick = element.Attributes["ConstantType"].Equals("Logical_1") ? "'1'" : "'0'";
        }
    }

    class MonostableConstantViewModel : CommonElementViewModel
    {
        readonly static Geometry G = Geometry.Parse("M0,0 M20,20 M3,10 H8 V5 H13 V10 H18");
        public MonostableConstantViewModel(LogicSchemeElement element, bool isSlowLogic) : base(element)
        {
            // SettingValue is optional here, unlike the attributes read with the indexer
            // elsewhere. Without it and without a matching config element, Ust keeps whatever the
            // base set.
            if (element.Attributes.TryGetValue("SettingValue", out var x))
                Ust = x;

            var Index = int.Parse(element.Attributes["LogicElementIndex"]);
            var CzgElement = isSlowLogic ? MainViewModel.T200Static.Config.LogicElementsCP.ElementAtOrDefault(Index) :
                                            MainViewModel.T200Static.Config.LogicElements.ElementAtOrDefault(Index);

            if (CzgElement is MonostableConstant cze)
            {
                // Invariant culture keeps a dot as the decimal separator, so 0.5 shows as "0.5" on
                // any system locale.
                Ust = cze.SettingValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            dc.DrawGeometry(null, tools.Pen, TransformGeometry(G, 0));
        }
    }

    class PulseGeneratorViewModel : CommonElementViewModel
    {
        /// <summary>
        /// Adds only a fixed waveform path to the base drawing and reads no attributes of its own.
        /// </summary>
        readonly static Geometry G = Geometry.Parse("M0,0 M49,29 M6,18 H13 V11 H20 V18 H27 V11 H34 V18 H41");
        public PulseGeneratorViewModel(LogicSchemeElement element) : base(element)
        {
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            dc.DrawGeometry(null, tools.Pen, TransformGeometry(G, 0));
        }
    }

    class ImpulseTriggerViewModel : CommonElementViewModel
    {
        public double LabelY { get; set; } = 0;
        public ImpulseTriggerViewModel(LogicSchemeElement element) : base(element)
        {
            Nick = Nick.ToLower(CultureInfo.CurrentCulture);
            // The label row scales with the element: ScaleY 1.5 gives 55.5. CLK is drawn 2 units
            // from the left edge and Q 10 units from the right.
            LabelY = 37 * element.ScaleY;
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            dc.DrawText(FText("CLK", tools, false), new Point(2, LabelY));
            dc.DrawText(FText("Q", tools, false),   new Point(Size.Width - 10, LabelY));
        }
    }
}
