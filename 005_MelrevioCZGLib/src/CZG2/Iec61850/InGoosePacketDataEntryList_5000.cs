namespace Melrevio.CZGLib.CZG2.Iec61850
{
  using System;
  using System.Linq;

  using Melrevio.CZGLib.CZG;
  using Melrevio.CZGLib.CZG2.Blocks;

  using Syrotec.AltFXtension;

  /// <summary>
  /// Представляет список записей-приемников для контроллера 5000
  /// </summary>
  [Serializable]
  public class InGoosePacketDataEntryList_5000 : InGoosePacketDataEntryList
  {
    #region  конструкторы

    /// <summary>
    /// Инициализирует новый экземпляр класса.
    /// </summary>
    /// <param name="owner">Владелец списка</param>
    public InGoosePacketDataEntryList_5000(CZGObject owner)
      : base(owner)
    {
    }

    #endregion  // конструкторы

    #region  #region дополнительные свойства и методы

    /// <summary>
    /// Добавляет запись-приемник пользователем
    /// </summary>
    /// <param name="dataEntry">Запись-приемник</param>
    /// <param name="inputName">Название перпеменной или сигнала</param>
    public override void AddByUser(InGoosePacketDataEntry dataEntry, string inputName = null, CzgDigitalBlockCircuit startCircuit = null)
    {
      // The entry is added before it gets a name, so a PacketName set by the caller is kept and
      // only a null or empty one is replaced.
      this.Add(dataEntry);
      if (String.IsNullOrEmpty(dataEntry.PacketName))
      {
        dataEntry.PacketName = this.GetNewDataEntryName();
      }

      var czgConfig = dataEntry.GetOwner<CzgConfig2>();
      if (czgConfig == null)
      {
        return;
      }

      // Block1 and, for two-bit types, Block2 with their bit indices are taken from a free search;
      // the second search runs after the first bit is set, so in a found block it gets another bit.
      if (dataEntry.DataType == InGoosePacketDataEntryType.@float)
      {
        CzgVirtualAnalogInputBlock czgVirtualAnalogInputBlock;
        this.SearchFreeIndex(czgConfig, out czgVirtualAnalogInputBlock);
        dataEntry.Block1 = czgVirtualAnalogInputBlock;
      }
      else
      {
        CzgVirtualInputsBlock czgVirtualInputsBlock;
        var index = this.SearchFreeIndex(czgConfig, out czgVirtualInputsBlock, startCircuit);
        dataEntry.Block1 = czgVirtualInputsBlock;
        dataEntry.BitIndex1 = index;
        if ((dataEntry.DataType == InGoosePacketDataEntryType.bitstring2) ||
          (dataEntry.DataType == InGoosePacketDataEntryType.dps))
        {
          index = this.SearchFreeIndex(czgConfig, out czgVirtualInputsBlock, startCircuit);
          dataEntry.Block2 = czgVirtualInputsBlock;
          dataEntry.BitIndex2 = index;
        }
      }
    }

    /// <summary>
    /// Поиск свободного индекса в блоке виртуальных входов
    /// </summary>
    /// <param name="config">Конфигурация</param>
    /// <param name="virtualInputsBlock">Блок виртуальных входов</param>
    /// <param name="startCircuit">Начальная цепь</param>
    /// <returns>Свободный индекс</returns>
    protected override int SearchFreeIndex(CzgConfig2 config, out CzgVirtualInputsBlock virtualInputsBlock, CzgDigitalBlockCircuit startCircuit = null)
    {
      // Collects the blocks already used through either slot of any entry; entries whose slots are
      // null contribute nothing.
      var blockList = Enumerable.ToList(this.Select(de => de.Block1).OfType<CzgBlock2>());
      blockList.AddRange(Enumerable.ToList(this.Select(de => de.Block2).OfType<CzgBlock2>()));

      CzgBlock2 blockFound = null;
      int indexFound = -1;
      foreach (var block in blockList.Distinct())
      {
        if (block is CzgVirtualInputsBlock == false)
        {
          continue;
        }

        var indexBlockUsed1 = this.Where(de => de.Block1 == block).Select(de => de.BitIndex1).Distinct().ToList();
        var indexBlockUsed2 = this.Where(de => de.Block2 == block).Select(de => de.BitIndex2).Distinct().ToList();

        // Bit indices are 1 to 16 and a bit is free only if neither slot uses it; for example,
        // with 1 and 2 used through Block1 and 3 through Block2, the index returned is 4.
        var allFreeIndex = Enumerable.Range(1, 16).Except(indexBlockUsed1).Except(indexBlockUsed2).ToList();
        if (allFreeIndex.Any())
        {
          allFreeIndex.Sort();
          blockFound = block;
          indexFound = allFreeIndex.FirstOrDefault();
          break;
        }
      }

      // When no used block has a free bit, a block is taken from the config with index 0, which
      // lies outside the 1 to 16 range used above.
      if (blockFound == null)
      {
        blockFound = config.BlockList.GetVInputBlock();
        indexFound = 0;
      }

      // The ref argument is updated on every call, and it becomes null if GetVInputBlock returns
      // something that is not a CzgVirtualInputsBlock.
      virtualInputsBlock = blockFound as CzgVirtualInputsBlock;
      return indexFound;
    }

    /// <summary>
    /// Привязывает запись-приемник
    /// </summary>
    /// <param name="dataEntry">Запись-приемник</param>
    /// <param name="inputName">Название перпеменной</param>
    public override void BindingDataEntry(InGoosePacketDataEntry dataEntry, string inputName = null, CzgDigitalBlockCircuit startCircuit = null)
    {
    }

    #endregion //  дополнительные свойства и методы
  }
}
