/*
 * Holds one scaling coefficient per channel of two ADC blocks, and reads and writes those
 * coefficients. Each channel keeps its coefficient in a tracked parameter that starts at 1.0. The
 * load and save algorithms walk channel indices 0 to 47 and store each channel under key index +
 * 1, so element 1 carries channel 0. Parameter 0 of an element belongs to the first block and
 * parameter 1 to the second.
 */
using System;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Blocks
{
  [Serializable]
  public class CZGADCBlockChannel : CZGObject
  {
    public ICzgParameter<double> Coeff_Param { get; private set; }

    public double Coeff
    {
      get { return this.GetCzgParameterValue(Coeff_Param); }
      set { this.SetCzgParameterValue(Coeff_Param, value); }
    }

    public CZGADCBlockChannelList Owner
    {
      get { return base.Owner as CZGADCBlockChannelList; }
    }

    public CZGADCBlockChannel(CZGADCBlockChannelList owner) : base(owner)
    {
      // 1.0 here matches the value the loader passes as the last argument for each coefficient it
      // reads.
      Coeff_Param = this.CreateCzgParameter(1.0);
    }
  }

  internal class CzgAdcBlockChannelListLoadAlgorithm : CzgComponentLoadAlgorithm<CZGADCBlockChannelList>
  {
    protected override void LoadComponentData(IETALReader czgLoader, string componentName,
      CZGADCBlockChannelList component)
    {
      var czgADCBlockChannelList = component;

      for (var blockChannelIndex = 0;
        blockChannelIndex < CZGADCBlockChannelList.ADCBlockChannelCount;
        blockChannelIndex++)
      {
        // Element keys are 1-based, so channel index 5 is stored under key 6; the saver uses the
        // same offset.
        var czgElementKey = blockChannelIndex + 1;

        var first_ADCBlock_Coef = czgLoader.ReadElementParameterAsDouble(componentName, czgElementKey, 0, 1.0);
        czgADCBlockChannelList.GetADCChannel(CZGADCBlockIndex.First, blockChannelIndex).Coeff = first_ADCBlock_Coef;
        var second_ADCBlock_Coef = czgLoader.ReadElementParameterAsDouble(componentName, czgElementKey, 1, 1.0);
        czgADCBlockChannelList.GetADCChannel(CZGADCBlockIndex.Second, blockChannelIndex).Coeff = second_ADCBlock_Coef;
      }
    }
  }

  internal class CZGADCBlockChannelListSaveAlgorithm : CzgComponentSaveAlgorithm<CZGADCBlockChannelList>
  {
    protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGADCBlockChannelList czgComponent)
    {
      var writer = componentWriter.DocumentWriter;
      var componentSectionName = componentWriter.SectionName;
      var czgADCBlockChannelList = czgComponent;

      for (var blockChannelIndex = 0;
        blockChannelIndex < CZGADCBlockChannelList.ADCBlockChannelCount;
        blockChannelIndex++)
      {
        // Same +1 offset as the loader, so a file saved here reads back into the same channel
        // slots.
        var czgElementKey = blockChannelIndex + 1;

        writer.WriteElementParameter(componentSectionName, czgElementKey, 0,
          czgADCBlockChannelList.GetADCChannel(CZGADCBlockIndex.First, blockChannelIndex).Coeff);
        writer.WriteElementParameter(componentSectionName, czgElementKey, 1,
          czgADCBlockChannelList.GetADCChannel(CZGADCBlockIndex.Second, blockChannelIndex).Coeff);
      }
    }
  }
}
