/*
 * Reception-chain element for slow logic signals, placed on the scheme while editing. Copy builds
 * a fresh instance and carries over the chain settings, parsing the chain structure again from its
 * string. Draw has two modes. A Reception element with a non-empty circuit structure is drawn
 * entirely by DrawReceptionChainBuffer. Otherwise it draws its primitives, a divider at 90% of the
 * width, separators between equal output bands, each output's description taken from its
 * CzgSlowLogicOutputItem tag, and the caption above the box.
 */
using System;
using System.Drawing;
using Melrevio.CZGLib.CZG2.LogicOutputs;

namespace LogicEditor.Graph.LogicElements
{
    public class SlowLogicSignalsBuffer : ReceptionChain
    {
        /// <summary>ïðîöåíò øèðèíû ýëåìåíòà, çàíèìàåìûé ì-ñåêóíäíûìè ñèãíàëàìè</summary>
        private const double LinesPerCent = 0.9;

        /// <summary>êîíñòðóêòîð äëÿ ðàçìåùåíèÿ íà ñõåìå â òå÷åíèå ïðîöåññà ðåäàêòèðîâàíèÿ</summary>
        public SlowLogicSignalsBuffer(Point location, Size boxsize)
            : base(location, boxsize, true)
        {
            ElementType = LogicEditor.Graph.LogicElements.ElementType.SlowLogicSignals;
            ReceptionChainElement = ReceptionChainElementType.SignalsFromCP;
        }
        
        public override LogicSchemeObject Copy()
        {
            // The copy starts with an empty location and size, and CopyPropertiesTo then brings
            // over geometry and primitives.
            var res = new SlowLogicSignalsBuffer(Point.Empty, Size.Empty);
            CopyPropertiesTo(res);

            res.ReceptionChainElement = ReceptionChainElement;
            res.Word = Word;
            res.RecChainStructString = RecChainStructString;
            // The structure is parsed only from a non-empty string; otherwise the copy keeps
            // whatever its constructor set.
            if (!string.IsNullOrEmpty(RecChainStructString))
                res.RecChainStruct = ParseRecChainStruct(RecChainStructString);
                
            return res;
        }

        /// <summary>âûçûâàåòñÿ ïðè îòîáðàæåíèè ýëåìåíòà íà ñõåìå</summary>
        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null) return;
            
            // Only the Reception type with at least one circuit uses the chain drawing; all other
            // cases fall through to the box drawing below.
            if (ReceptionChainElement == ReceptionChainElementType.Reception && 
                RecChainStruct != null && RecChainStruct.CircuitsCount() > 0)
            {
                DrawReceptionChainBuffer(rectangle);
                return;
            }
            
            foreach (var prim in Primitives)
                prim.Draw(rectangle);
            
            var pt = Border.GetAbsoluteLocation();
            var left = pt.X;
            var top = pt.Y;
            var width = (int)Math.Round(Border.Width * ScaleX);
            var height = (int)Math.Round(Border.Height * ScaleY);
            
            // The divider sits at 90% of the scaled width; for example, width 100 puts it at left
            // + 90.
            var x = width * LinesPerCent;
            //ðèñóåì ðàçäåëèòåëüíóþ ëèíèþ
            Canvas.DrawLine(Pen, (int)Math.Round(left + x), top,
                            (int)Math.Round(left + x), top + (height - 1));

            var brush = Pen.Brush;

            var outCount = Outputs.Count;

            //êîîðäèíàòà x äëÿ âûâîäîâ
            var connLeft = (int)Math.Round(left + x, MidpointRounding.AwayFromZero);

            if (outCount > 0)
            {
                // The height is split into one band per output, and separators are drawn only
                // between bands. For example, 3 outputs on height 60 give lines at top+20 and
                // top+40.
                var connHeight = (float)height/outCount;
                var yy = top + connHeight;
                //ðèñóåì ðàçäåëèòåëüíûå ëèíèè ìåæäó âûâîäàìè
                for (var i = 1; i < outCount; i++)
                {
                    Canvas.DrawLine(Pen, left, yy, connLeft, yy);
                    yy += connHeight;
                }

                // Descriptions are centred vertically in their band and start 3 px from the left
                // edge.
                var dy = (connHeight - Font.Height) * 0.5f;
                var yPos = top + dy;

                //ðèñóåì îïèñàíèÿ äëÿ âûâîäîâ ýëåìåíòà
                foreach (var conn in Outputs)
                {
                    // An output whose tag is not a CzgSlowLogicOutputItem gets no text, but its
                    // band is still skipped.
                    var slowLOI = conn.CzgTag as CzgSlowLogicOutputItem;
                    if(slowLOI != null)
                        Canvas.DrawString(slowLOI.Description, Font, brush, 
                                      left + 3, yPos);
                    yPos += connHeight;
                }
            }
    
            //íàçâàíèå ýëåìåíòà
            var size = Canvas.MeasureString(Name, CaptionFont);
            // The caption is centred horizontally and placed CaptionFont.Height + 1 pixels above
            // the box.
            Canvas.DrawString(Name, CaptionFont, brush, 
                              left + 0.5f * width - 0.5f * size.Width, 
                              top - CaptionFont.Height - 1);
        }
    }
}
