/*
 * Owns the coefficient channels of two ADC blocks and works out which channel numbers in a block
 * are still unused. The constructor creates 48 channels for each block in two registered child
 * lists. Lookups take a block index of 1 or 2 plus a 0-based channel index. The free-channel
 * queries instead work with 1-based channel numbers taken from the real chains of the owning
 * configuration, where 0 marks an unassigned channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Blocks
{
  [Serializable]
  public class CZGADCBlockChannelList : CzgComponent<CZGConfig>
  {
    public override string ComponentName
    {
      get { return _ComponentName; }
    }

    public const string _ComponentName = "KoefChanelAdc";

    private readonly CzgChildObjectList<CZGADCBlockChannel> m_FirstADCBlockChannelList;
    private readonly CzgChildObjectList<CZGADCBlockChannel> m_SecondADCBlockChannelList;

    public const int ADCBlockChannelCount = 48;
    public const int ADCBlockCount = 2;

    public CZGADCBlockChannelList(CZGConfig owner) : base(owner)
    {
      RegisterChildEntities(m_FirstADCBlockChannelList = new CzgChildObjectList<CZGADCBlockChannel>(this),
        m_SecondADCBlockChannelList = new CzgChildObjectList<CZGADCBlockChannel>(this));

      for (var i = 0; i < ADCBlockChannelCount; i++)
      {
        m_FirstADCBlockChannelList.Add(new CZGADCBlockChannel(this));
        m_SecondADCBlockChannelList.Add(new CZGADCBlockChannel(this));
      }

      AcceptChanges();
    }

    public CZGADCBlockChannel GetADCChannel(CZGADCBlockIndex adcBlockIndex, int channelIndex)
    {
      // Channel indices run from 0 to 47; 48 or more is rejected here, before the block switch.
      if (channelIndex >= ADCBlockChannelCount)
        throw new ArgumentOutOfRangeException("channelIndex");

      switch (adcBlockIndex)
      {
        case CZGADCBlockIndex.First:
          return m_FirstADCBlockChannelList[channelIndex];
        case CZGADCBlockIndex.Second:
          return m_SecondADCBlockChannelList[channelIndex];
        default:
          throw new ArgumentException("Incorrect ADC Block Index", "adcBlockIndex");
      }
    }

    public IList<CZGADCBlockChannel> GetAdcChannels(CZGADCBlockIndex adcBlockIndex)
    {
      switch (adcBlockIndex)
      {
        case CZGADCBlockIndex.First:
          // ToList returns a new list, so callers can add or remove entries without changing the
          // stored lists; the channel objects inside are the same ones.
          return m_FirstADCBlockChannelList.ToList();
        case CZGADCBlockIndex.Second:
          return m_SecondADCBlockChannelList.ToList();
        default:
          // Any block index other than 1 or 2 yields null here, where GetADCChannel throws
          // instead.
          return null;
      }
    }

    /// <summary>
    /// Checks block 1, then block 2, and keeps each block with at least freeChannelCount free
    /// channels. With 40 free in block 1 and 10 in block 2, a request for 20 returns only {1}, and
    /// a request for 0 returns both.
    /// </summary>
    public int[] GetADCBlocksWithFreeChannels(int freeChannelCount)
    {
      var blockIndices = new List<int>();
      int[] checkBlockIndices = { CZGADCBlockIndex.First, CZGADCBlockIndex.Second};
      foreach (var checkBlockIndex in checkBlockIndices)
      {
        var freeChannels = GetFreeChannelsInADCBlock(checkBlockIndex);
        if ((freeChannels.Length < freeChannelCount))
          continue;

        blockIndices.Add(checkBlockIndex);
      }

      return blockIndices.ToArray();
    }

    /// <summary>
    /// Applies the same test but stops at the first block that qualifies; it returns -1 when
    /// neither block does.
    /// </summary>
    public int GetFirstADCBlockWithFreeChannels(int freeChannelCount)
    {
      int[] checkBlockIndices = {CZGADCBlockIndex.First, CZGADCBlockIndex.Second};
      foreach (var checkBlockIndex in checkBlockIndices)
      {
        var freeChannels = GetFreeChannelsInADCBlock(checkBlockIndex);
        if ((freeChannels.Length < freeChannelCount))
          continue;

        return checkBlockIndex;
      }

      return -1;
    }

    public int GetFirstFreeChannelInADCBlock(int adcBlock)
    {
      var freeChannels = GetFreeChannelsInADCBlock(adcBlock);
      return freeChannels.Length > 0 ? freeChannels[0] : -1;
    }

    public int[] GetFreeChannelsInADCBlock(int adcBlock)
    {
      var channelsAreFree = new bool[ADCBlockChannelCount];
      for (var i = 0; i < ADCBlockChannelCount; i++)
        channelsAreFree[i] = true;

      //Определить цепи, задействованные какими-либо каналами данного АЦП блока
      foreach (var chain in Owner.ChainList)
      {
        if (chain.ChainType != CZGChainType.Real)
          continue;

        var realChain = chain as CZGRealChain;
        if (realChain.ADCBlock != adcBlock)
          continue;

        // Channel numbers are 1-based and 0 means none. A chain with PreciseADCChannel 3 and
        // RoughADCChannel 0 therefore marks only slot 2 as used.
        if (realChain.PreciseADCChannel != 0)
          channelsAreFree[realChain.PreciseADCChannel - 1] = false;

        if (realChain.RoughADCChannel != 0)
          channelsAreFree[realChain.RoughADCChannel - 1] = false;
      }

      var freeChannels = new List<int>();
      for (var i = 0; i < ADCBlockChannelCount; i++)
        if (channelsAreFree[i])
          freeChannels.Add(i + 1);

      return freeChannels.ToArray();
    }
  }
}
