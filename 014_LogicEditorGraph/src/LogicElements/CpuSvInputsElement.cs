/*
 * Maintains and draws a reception-chain element with one output for each displayed state of each
 * ASDU of a CPU SV block. Assigning CpuSvBlock rebuilds the output list and every output's bit
 * number from the owning configuration's CPU SV state list, so the block must be set before
 * anything is drawn. Draw lays out each ASDU as a horizontal band: a rotated data-set name, Inn
 * and Unn labels, the names of real chains bound to each state group, and one state name per
 * output row. Only the bands and rows that touch the redraw rectangle are painted.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using LogicEditor.Properties;
using System;
using System.Drawing;
using System.Linq;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable]
    public class CpuSvInputsElement : ReceptionChain
    {
        private CzgCpuSvBlock _cpuSvBlock;
        /// <summary>
        /// Setting this rebuilds the outputs at once, so the value must be non-null and its owner's
        /// CzgConfig must be a CzgConfig2, or UpdateProperties throws.
        /// </summary>
        public CzgCpuSvBlock CpuSvBlock
        {
            get { return _cpuSvBlock; }
            set
            {
                _cpuSvBlock = value;
                UpdateProperties();
            }
        }

        public CpuSvInputsElement(Graphics canvas, Point location, Size boxsize) : base(location, boxsize, true)
        {
            Name = "CpuSvInputProperties";
            ElementType = ElementType.ReceptionChain;
            ReceptionChainElement = ReceptionChainElementType.CpuSvInputProperties;
        }

        /// <summary>
        /// Sizes the outputs to the ASDU count times the number of shown type-1 states with a
        /// positive group; after the add and remove loops exactly that many remain.
        /// </summary>
        void UpdateProperties()
        {
            var cfg = (CzgConfig2)CpuSvBlock.Owner.CzgConfig;
            var states = cfg.LZGConfig.CpuSvStatesList;
            int outCount = CpuSvBlock.ASDUs.Count*states.Count(s => s.ShowInArm && s.Type == 1 && s.Group > 0);
            while (Outputs.Count < outCount + 1) AddOutput(string.Empty, -1, "", -1);
            while (Outputs.Count > outCount) RemoveOutputAt(Outputs.Count - 1);

            var firstU1 = 0;

            var outcnt = 0;
            var u1Arr = states.Where(s => s.Type == 1).ToArray();
            for (var i = 0; i < CpuSvBlock.ASDUs.Count; i++)
            {
                for (var j = 0; j < u1Arr.Length; j++)
                {
                    if (u1Arr[j].ShowInArm && u1Arr[j].Group > 0)
                    {
                        // Rows follow the same filter used for outCount, so outcnt never passes
                        // the last output; hidden type-1 states still use up a bit position.
                        Outputs[outcnt++].BitNumber = firstU1;
                    }
                    firstU1++;
                }
                // Before the next ASDU the counter skips ahead by 32 minus the number of group-1
                // states. Example: five type-1 states, two of them in group 1, all shown: ASDU 0
                // gets bits 0 to 4, the counter becomes 5 + 30 = 35, and ASDU 1 gets bits 35 to
                // 39.
                firstU1 += 32 - u1Arr.Count(s => s.Group == 1);
            }
        }

        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null || CpuSvBlock == null) return;
            
            var cfg = (CzgConfig2)CpuSvBlock.Owner.CzgConfig;

            var absLocation = Border.GetAbsoluteLocation();
            var x = absLocation.X;
            var y = absLocation.Y;
            float w = (float)(Border.Width * ScaleX - 0.5);
            float h = (float)(Border.Height * ScaleY - 0.5);

            var states = cfg.LZGConfig.CpuSvStatesList;
            var asduStates = states.Where(s => s.ShowInArm && s.Type == 1 && s.Group != 0).ToArray();
            var commonStates = states.Where(s => s.ShowInArm && s.Type == 1 && s.Group == 1).ToArray();
            
            var brush = Pen.Brush;

            var cptionSize = Canvas.MeasureString(Name, CaptionFont);
            Canvas.DrawString(Name, CaptionFont, brush, x + 0.5f*w - cptionSize.Width / 2, y - CaptionFont.Height - 1);

            // With no data-set names only the outline is drawn, because every band below takes its
            // label from that list by ASDU index.
            if (!CpuSvBlock.GetDataSetNames().Any())
            {
                Canvas.DrawRectangle(Pen, x, y, w, h);
                return;
            }

            // There is one row per output; a band spans one row per displayed state, and its top
            // common area spans the group-1 rows. Example: h 200, 20 outputs, 5 states and 2
            // common give rows of 10, bands of 50 and a common area of 20.
            var outputh = h / Outputs.Count;

            var asduh = outputh*asduStates.Length;
            var comh = outputh*commonStates.Length;
            var wordlen = 0.15f * w;
            //вертикальные линии областей в ячейках
            Canvas.DrawLine(Pen, x + w * 0.6f, y, x+w*0.6f, y + h);
            Canvas.DrawLine(Pen, x + wordlen, y, x + wordlen, y + h);

            var dataSetNames = CpuSvBlock.GetDataSetNames();

            var secondCellStartX = x + wordlen * 2;
            var dataNameCellWidth = commonStates.Count() * outputh;

            var dataNameX = x + (wordlen - cptionSize.Height)/2;
            var commonTextY = comh + (asduh - comh)/2;
            var scuStartX = x + w*0.6f;

            var outputIndexStart = 0;
            var asdIndexStart = 0;

            // When the redraw rectangle starts inside the element, the first visible row and band
            // come from its top edge. Example: y 100, row 10, band 50 and rectangle top 135 give
            // row floor(34 / 10) = 3 and band floor(35 / 50) = 0.
            if (rectangle.Y >= y)
            {
                outputIndexStart = (int)Math.Floor((rectangle.Y - y - 1) / outputh);
                if (outputIndexStart < 0) outputIndexStart = 0;
                else if (outputIndexStart >= Outputs.Count) outputIndexStart = Outputs.Count - 1;

                asdIndexStart = (int)Math.Floor((rectangle.Y - y) / asduh);
                if (asdIndexStart < 0) asdIndexStart = 0;
                else if (asdIndexStart >= CpuSvBlock.ASDUs.Count) asdIndexStart = CpuSvBlock.ASDUs.Count - 1;
            }
            var outputIndexEnd = Outputs.Count - 1;
            var asdIndexEnd = CpuSvBlock.ASDUs.Count - 1;
            // The last row and band come from the rectangle's bottom edge when that edge is inside
            // the element; otherwise they are the last output and the last ASDU.
            if (rectangle.Bottom <= y + h)
            {
                outputIndexEnd = (int)Math.Floor((rectangle.Bottom - y) / outputh);
                if (outputIndexEnd > Outputs.Count) outputIndexEnd = Outputs.Count - 1;

                asdIndexEnd = (int)Math.Floor((rectangle.Bottom - y) / asduh);
                if (asdIndexEnd >= CpuSvBlock.ASDUs.Count) asdIndexEnd = CpuSvBlock.ASDUs.Count - 1;
            }

            if (outputIndexEnd < outputIndexStart) outputIndexEnd = outputIndexStart;
            if (asdIndexEnd < asdIndexStart) asdIndexEnd = asdIndexStart;

            var stepy = asdIndexStart * asduh;
            for (var asdIndex = asdIndexStart; asdIndex <= asdIndexEnd; asdIndex++)
            {
                // The first band shares the element's top border, so no separator is drawn above
                // it.
                if (asdIndex != 0)
                    Canvas.DrawLine(Pen, x, y + stepy, x + w, y + stepy);

                Canvas.DrawLine(Pen, secondCellStartX, y + stepy + dataNameCellWidth, secondCellStartX, y + stepy + asduh);
                Canvas.DrawLine(Pen, x + wordlen, y + stepy + dataNameCellWidth, secondCellStartX, y + stepy + dataNameCellWidth);

                var asdState = dataSetNames[asdIndex];

                cptionSize = Canvas.MeasureString(asdState, CaptionFont);
                // The transform is saved, moved to the bottom of the centred text and rotated 270
                // degrees so the name reads upward, then restored so later drawing is not rotated.
                var tr = Canvas.Transform;
                Canvas.TranslateTransform(dataNameX, y + stepy + (asduh + cptionSize.Width) / 2);
                Canvas.RotateTransform(270);
                Canvas.DrawString(asdState, CaptionFont, brush, 0, 0);
                Canvas.Transform = tr;

                cptionSize = Canvas.MeasureString("Inn", CaptionFont);
                tr = Canvas.Transform;
                Canvas.TranslateTransform(dataNameX + wordlen, y + stepy + comh + (asduh - comh + cptionSize.Width) / 4);
                Canvas.RotateTransform(270);
                Canvas.DrawString("Inn", CaptionFont, brush, 0, 0);
                Canvas.Transform = tr;

                Canvas.DrawLine(Pen, x + wordlen, y + stepy + commonTextY, secondCellStartX, y + stepy + commonTextY);

                cptionSize = Canvas.MeasureString("Unn", CaptionFont);
                tr = Canvas.Transform;
                Canvas.TranslateTransform(dataNameX + wordlen, y + stepy + comh + (asduh - comh + cptionSize.Width) * 0.75f);
                Canvas.RotateTransform(270);
                Canvas.DrawString("Unn", CaptionFont, brush, 0, 0);
                Canvas.Transform = tr;

                var commonLbl = Resources.SmvInputsElement_DrawElement_Common;
                cptionSize = Canvas.MeasureString(commonLbl, CaptionFont);
                Canvas.DrawString(commonLbl, CaptionFont, brush, x + 0.375f * w - cptionSize.Width / 2,
                    y + stepy + comh / 2 - cptionSize.Height / 2);

                // Only rows in range are drawn in the first and last visible bands; the modulo
                // turns an output index into a row within its band. Example: 4 states per band and
                // first visible output 6 give row 2.
                var firstImageLine = asdIndex == asdIndexStart ? outputIndexStart % asduStates.Length : 0;
                var lastImageLine = asdIndex == asdIndexEnd ? outputIndexEnd % asduStates.Length : asduStates.Length - 1;
                var txty = asdIndex == asdIndexStart ? outputh*firstImageLine : 0;
                var secondcnum = 0;

                for (var i = firstImageLine; i <= lastImageLine; i++)
                {
                    if (i > 0)
                        Canvas.DrawLine(Pen, scuStartX, y + stepy + txty, x + w, y + stepy + txty);

                    var txt = asduStates[i].DataName;

                    Canvas.DrawString(txt, CaptionFont, brush, scuStartX + 2, y + stepy + txty);

                    // Chain names are written once for each group above 1, at that group's first
                    // row; group g matches chains whose SV sensor output has this ASDU and Index g
                    // - 2.
                    if (asduStates[i].Group > 1 && secondcnum != asduStates[i].Group)
                    {
                        var chains = cfg.ChainList.OfType<CzgRealChain2>().Where(c => c.SensorOutput is CzgSvSensorOutput &&
                            ((CzgSvSensorOutput) c.SensorOutput).ASDU == CpuSvBlock.ASDUs[asdIndex] &&
                            ((CzgSvSensorOutput) c.SensorOutput).Index == asduStates[i].Group - 2).ToArray();
                        // A single chain is moved down by half the last measured caption height,
                        // and several chains stack one text height plus one apart; uj is the row
                        // offset of the group's first state within the band.
                        var txtoy = chains.Length == 1 ? cptionSize.Height/2 : 0;
                        var uj = asduStates.TakeWhile(s => s.Group != asduStates[i].Group).Count();
                        for (var j = 0; j < chains.Length; j++)
                        {
                            var txt2 = chains[j].FullName;
                            var txtsize = Canvas.MeasureString(txt2, CaptionFont);
                            Canvas.DrawString(txt2, CaptionFont, brush, x + 0.45f * w - txtsize.Width / 2,
                                y + stepy + txtoy + uj*outputh + (txtsize.Height + 1)*j + 1);
                        }
                        secondcnum = asduStates[i].Group;
                    }

                    if (i > 1 && asduStates[i].Group != asduStates[i - 1].Group)
                        Canvas.DrawLine(Pen, secondCellStartX, y + stepy + txty, scuStartX, y + stepy + txty);

                    txty += outputh;
                }

                stepy += asduh;
            }

            Border.Draw(rectangle);

            // Only connectors whose number falls in the visible row range, or one past it, are
            // drawn.
            foreach (BlockConnector primitive in Primitives.OfType<BlockConnector>()
                .Where(c => c.InOutNumber >= outputIndexStart && c.InOutNumber <= outputIndexEnd + 1)) primitive.Draw(rectangle);
        }

        /// <summary>
        /// The copy receives the block through the setter, so its outputs and bit numbers are
        /// rebuilt from the block after the base properties are copied.
        /// </summary>
        public override LogicSchemeObject Copy()
        {
            var newElement = new CpuSvInputsElement(Canvas, Point.Empty, Size.Empty);
            CopyPropertiesTo(newElement);
            newElement.ReceptionChainElement = ReceptionChainElement;
            newElement.Word = Word;
            if (CpuSvBlock != null) newElement.CpuSvBlock = CpuSvBlock;
            return newElement;
        }

        /// <summary>
        /// Equal only to another CpuSvInputsElement with the same Word that also passes the base
        /// comparison.
        /// </summary>
        public override bool ParamsEqual(LogicalElement element)
        {
            var ttdn = element as CpuSvInputsElement;
            return ttdn != null && Word == ttdn.Word && base.ParamsEqual(element);
        }
    }
}
