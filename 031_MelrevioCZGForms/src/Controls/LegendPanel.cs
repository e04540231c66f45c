/*
 * Paints a two-entry colour legend on itself. Each entry is a pair of outlined swatches followed
 * by a caption: one entry for settings individual to each group, one for settings common to all
 * groups. OnPaint hands its Graphics to the virtual Draw, which sizes the swatches from the font's
 * text height, sets the panel's Height and lays both entries out left to right.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Controls
{
    public class LegendPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public LegendPanel()
        {
        }

        public virtual void Draw(Graphics g)
        {
            if (g == null) return;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // All sizes come from the measured height of one digit. With a 13-pixel text height,
            // the panel becomes 26 high, each swatch is 26 by 13, and w is 52.
            int textHeight = (int)g.MeasureString("0", Font).Height;
            int horCoord = 10;
            int vertCoord = 5;
            SolidBrush brush = new SolidBrush(System.Drawing.Color.Black);
            Brush[] brushes = new Brush[] 
            {  
              new SolidBrush(Settings.Default.ChangedIndParamColor),
              new SolidBrush(Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue), 
              new SolidBrush(Settings.Default.IndividualParamColor),
              new SolidBrush(System.Drawing.Color.White),
            };
            Height = textHeight << 1;

            // The second swatch starts 5 pixels after the first ends; with horCoord 10 and Height
            // 26, that is x 41.
            int h = horCoord + 5 + Height;
            int w = (textHeight << 2);
            g.FillRectangle(brushes[0], horCoord, vertCoord, Height, textHeight);
            g.DrawRectangle(Pens.Black, horCoord, vertCoord, Height, textHeight);
            g.FillRectangle(brushes[2], h, vertCoord, Height, textHeight);
            g.DrawRectangle(Pens.Black, h, vertCoord, Height, textHeight);
            g.DrawString
            (
              "-" + " " + Resources.LogicElementsEditor2_Setting_is_individual_for_each_group,
              this.Font,
              brush,
              horCoord + horCoord + w,
              vertCoord
            );
            // The second entry starts after the first caption: 3 * 10 + w plus the caption's
            // measured width is added, so with w 52 it begins at 92 plus that width.
            horCoord += 3 * horCoord + w + Math.Max((int)g.MeasureString(string.Format(Resources.LogicElementsEditor2_Setting_is_individual_for_each_group), this.Font).Width, (int)g.MeasureString(string.Format(Resources.LogicElementsEditor2_Setting_is_individual_for_each_group), this.Font).Width);
            h = horCoord + 5 + Height;
            g.FillRectangle(brushes[1], horCoord, vertCoord, Height, textHeight);
            g.DrawRectangle(Pens.Black, horCoord, vertCoord, Height, textHeight);
            g.FillRectangle(brushes[3], h, vertCoord, Height, textHeight);
            g.DrawRectangle(Pens.Black, h, vertCoord, Height, textHeight);
            g.DrawString
            (
              "-" + " " + Resources.LogicElementsEditor2_Setting_is_common_for_all_groups,
              this.Font,
              brush, 
              horCoord + 10 + w, 
              vertCoord
            );

            // The brushes are created on every draw and disposed here; Pens.Black is a shared
            // system pen and is not disposed.
            foreach (Brush b in brushes) b.Dispose();
            brush.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LegendPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LegendPanel";
            this.Size = new System.Drawing.Size(107, 31);
            this.ResumeLayout(false);

        }
    }
}
