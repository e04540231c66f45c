/*
 * Base drawing for RS-trigger-style elements: an S label top-left, an R label at mid-height, an
 * output label on the right and a divider geometry. The constructor adjusts the label, its offset
 * and the divider from the "CommonElementType" attribute. Derived classes can overwrite the
 * protected labels afterwards.
 */
using System.Windows;
using System.Windows.Media;
using Arm4.Model;

namespace Arm4.View
{
    class RsTriggerViewModel : CommonElementViewModel
    {
        /// <summary>
        /// These are protected so subclasses such as CounterViewModel can relabel them after this
        /// constructor runs.
        /// </summary>
        protected string LabelS;
        protected string LabelOut;
        protected double LabelRPosY;
        protected double LabelSDeltaX = 5;

        /// <summary>
        /// Default divider at x=15 with a tick at mid-height inside a 50 by 40 box.
        /// </summary>
        private Geometry G = Geometry.Parse("M0,0 M50,40 M15,0 V40 M0,20 H15");

        public RsTriggerViewModel(LogicSchemeElement element) : base(element)
        {
            LabelS = "S";
            // Captured once here, from the Size available at construction.
            LabelRPosY = Size.Height / 2;

            // Types not listed keep the default divider and offset 5, and LabelOut stays null
            // until a subclass sets it.
            switch (element.Attributes["CommonElementType"])
            {
                case "RSTrigger":
                    LabelOut = "T";
                    LabelSDeltaX = 1;
                    // The wider "T" variant moves the divider to x=30.
                    G = Geometry.Parse("M0,0 M50,40 M30,0 V40 M0,20 H30");
                    break;
                case "RSTriggerByR":
                    LabelOut = "Tr";
                    LabelSDeltaX = 3;
                    G = Geometry.Parse("M0,0 M50,40 M25,0 V40 M0,20 H25");
                    break;
                case "NonvolatileRSTriggerByR":
                    LabelOut = "Trom";
                    break;
            }
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            // Labels are read at draw time, so values set later by subclasses are the ones drawn.
            dc.DrawText(FText(LabelS, tools), new Point(4, 2));
            dc.DrawText(FText("R", tools), new Point(4, LabelRPosY));

            FormattedText labelOut = FText(LabelOut, tools);
            // The output label is right-aligned by LabelSDeltaX and centred on the R row.
            dc.DrawText(labelOut, new Point(Size.Width - labelOut.Width - LabelSDeltaX, LabelRPosY - labelOut.Height / 2));

            dc.DrawGeometry(null, tools.Pen, TransformGeometry(G, 0));
        }
    }
}
