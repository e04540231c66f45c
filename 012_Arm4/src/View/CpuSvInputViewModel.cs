/*
 * Draws the CPU SV input block as a table with a rotated data-set name, "Inn"/"Unn" and a general
 * label per ASDU, and the binary state names in the right-hand column. It takes the first
 * CpuSvBlock from the global block list, which First requires to exist. Row height is the box
 * height divided by the number of outputs, and each ASDU takes one band of groupHeight, which is
 * one row per binary state with a group above 0.
 */
using System;
using System.Linq;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using System.Windows;
using System.Windows.Media;
using Cfg.Properties;

namespace Arm4.View
{
  class CpuSvInputViewModel : CommonElementViewModel
  {
    private readonly CzgCpuSvBlock _svblock;
    private readonly LzgCpuSvStatesList _states;
    private readonly int _outCount;

    public CpuSvInputViewModel(LogicSchemeElement element, System.Collections.Generic.IEnumerable<LogicSchemeElement> outs)
      : base(element)
    {
      _svblock = (CzgCpuSvBlock)(MainViewModel.T200Static.Config.BlockList.GetBlocksOfType(LzgBlockType2.CpuSvBlock).First());
      _states = MainViewModel.T200Static.Config.LZGConfig.CpuSvStatesList;
      _outCount = outs.Count();
    }

    #region Overrides of CommonElementViewModel

    public override void Render(DrawingContext dc, DrawTools tools)
    {
      base.Render(dc, tools);
      // Three state lists are filtered with ShowInArm; cbList and digitalList overlap wherever the
      // group is 1.
      var analogList = _states.Where(s => s.ShowInArm && s.Type == LzgCpuSvTypeInputs.Analog && s.Group == 0).ToArray();
      var cbList = _states.Where(s => s.ShowInArm && s.Type == LzgCpuSvTypeInputs.Binary && s.Group > 0).ToArray();
      var digitalList = _states.Where(s => s.ShowInArm && s.Type == LzgCpuSvTypeInputs.Binary && s.Group == 1).ToArray();
      // With height 120 and 12 outputs, each row is 10 px, so 4 cbList entries give a 40 px band
      // per ASDU.
      var yCellHeight = Size.Height/_outCount;
      var digitalHeight = yCellHeight * analogList.Length;
      var groupHeight = yCellHeight * cbList.Length;
      var analogYHeight = yCellHeight * digitalList.Length;
      // The vertical lines sit at 15% (nameX), 30% (x2 = 2*nameX) and 60% (labelX) of the width.
      var labelX = Size.Width * 0.6f;
      var nameX = Size.Width * 0.15f;

      dc.DrawLine(tools.Pen, new Point(labelX, 0), new Point(labelX, Size.Height));
      dc.DrawLine(tools.Pen, new Point(nameX, digitalHeight), new Point(nameX, Size.Height));

      double yPos = 0;
      var sets = _svblock.GetDataSetNames();
      for (int asdIndex = 0; asdIndex < _svblock.ASDUs.Count; asdIndex++)
      {
        if (asdIndex > 0)
          dc.DrawLine(tools.Pen, new Point(0, yPos), new Point(Size.Width, yPos));

        var y = yPos + analogYHeight;
        var x2 = nameX + nameX;
        dc.DrawLine(tools.Pen, new Point(x2, y), new Point(x2, yPos + groupHeight));
        dc.DrawLine(tools.Pen, new Point(nameX, y), new Point(x2, y));

        var text = FText(sets[asdIndex], tools);
        double x = (nameX - text.Height)*0.5;
        y = yPos + (groupHeight + text.Width)*0.5;
        // Rotating -90 about the draw point makes the text read bottom to top. Its height then
        // extends rightward, so (nameX - height)/2 centres it in the first column, and adding its
        // width to the y position centres it vertically. Pop restores the transform for the next
        // text.
        dc.PushTransform(new RotateTransform(-90, x, y));
        dc.DrawText(text, new Point(x, y));
        dc.Pop();

        text = FText("Inn", tools);
        x = nameX + (nameX - text.Height) * 0.5;
        // "Inn" is drawn at one quarter and "Unn" at three quarters of the band below
        // analogYHeight.
        y = yPos + analogYHeight + (groupHeight - analogYHeight + text.Width) / 4;
        dc.PushTransform(new RotateTransform(-90, x, y));
        dc.DrawText(text, new Point(x, y));
        dc.Pop();

        text = FText("Unn", tools);
        x = nameX + (nameX - text.Height) * 0.5;
        y = yPos + analogYHeight + (groupHeight - analogYHeight + text.Width) * 0.75;
        dc.PushTransform(new RotateTransform(-90, x, y));
        dc.DrawText(text, new Point(x, y));
        dc.Pop();

        text = FText(Resources.General, tools);
        dc.DrawText(text, new Point(Size.Width*0.375 - text.Width*0.5, yPos + analogYHeight/2 - text.Height/2));

        // svgroup follows the current group through cbList, starting at 1.
        int svgroup = 1;
        for (int i = 0; i < cbList.Length; i++)
        {
          if (i > 0)
            dc.DrawLine(tools.Pen, new Point(labelX, yPos + i*yCellHeight), new Point(Size.Width, yPos + i*yCellHeight));
          dc.DrawText(FText(cbList[i].DataName, tools), new Point(labelX + 2, yPos + i*yCellHeight - 2));
          var group = cbList[i].Group;
          if (svgroup != group)
          {
            // When the group changes, the real chains whose SV sensor output belongs to this ASDU
            // with Index svgroup - 1 are listed. The list is stacked from the row where the new
            // group starts, and a single chain is lowered by half a text height.
            var chains = MainViewModel.T200Static.Config.ChainList.OfType<CzgRealChain2>().
              Where(
                c =>
                (c.SensorOutput is CzgSvSensorOutput) &&
                ((CzgSvSensorOutput)c.SensorOutput).ASDU == _svblock.ASDUs[asdIndex] &&
                ((CzgSvSensorOutput)c.SensorOutput).Index == svgroup - 1).ToArray();
            for (int j = 0; j < chains.Length; j++)
            {
              text = FText(chains[j].FullName, tools);
              dc.DrawText(text,
                          new Point(
                            Size.Width*0.45f - text.Width*0.5,
                            yPos + (chains.Length == 1 ? text.Height/2 : 0) + i*yCellHeight +
                            (text.Height + 1)*j));
            }
            if (i > 1)
              dc.DrawLine(tools.Pen, new Point(nameX*2, yPos + i*yCellHeight), new Point(labelX, yPos + i*yCellHeight));
            svgroup = cbList[i].Group;
          }
        }

        // Each ASDU advances by one band, so the drawing's height grows with the ASDU count.
        yPos += groupHeight;
      }
    }

    #endregion
  }
}
