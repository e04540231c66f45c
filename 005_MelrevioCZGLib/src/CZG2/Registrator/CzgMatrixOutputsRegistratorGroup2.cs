/*
 * Maintains one registrator event per digital output circuit, keeping each event's index equal to
 * its circuit's index in m_BlocksList.DigitalOutputCircuits. Block-list handlers insert, prune,
 * reorder or rename events. Changes that touch several events are wrapped in BeginUpdate and
 * EndUpdate, with EndUpdate placed in finally. GetRegistratorEventByBitIndex maps a bit of the
 * mask string, where each block spans its full word range, back to an event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
 using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator
{
  [Serializable]
  class CzgMatrixOutputsRegistratorGroup2 : CzgRegistratorGroup2
  {
    private CzgBlocksList2 m_BlocksList;
    
    public override string Title => Resources.CZGMatrixOutRegistratorGroup_Title_Выходы_матрицы;

    public CzgMatrixOutputsRegistratorGroup2(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegGroup, CzgBlocksList2 blocksList)
      : base(owner, lzgRegGroup)
    {
      m_BlocksList = blocksList ?? throw new ArgumentNullException(nameof(blocksList));
      m_BlocksList.BlockAdded += m_BlocksList_BlockAdded;
      m_BlocksList.BlockRemoved += m_BlocksList_BlockRemoved;
      m_BlocksList.BlockAddressInTheBusChanged += m_BlocksList_BlockAddressInTheBusChanged;
      m_BlocksList.BlockBitNameChanged += m_BlocksList_BlockBitNameChanged;
      m_BlocksList.BlockNameChanged += m_BlocksList_BlockNameChanged;
    }

    /// <summary>
    /// Sums output words over all digital output blocks and halves the total, rounding up: 3 words
    /// give Ceiling(1.5) = 2 masks, and no blocks give 0.
    /// </summary>
    public override int Mask32Count
    {
      get
      {
        int wordsCount = Owner.Owner.BlockList.DigitalOutputCircuitBlockList.Sum(b => (int)b.OutputsWordsCount);
        return (int)Math.Ceiling(wordsCount / 2d); //округление вверх
      }
    }

    /// <summary>
    /// Walks each block followed by its extended blocks. A block spans OutputsWordsCount *
    /// WordBitsCount bits: first one bit per buffer circuit, then an unused hole. With W bits per
    /// word, block A having 5 circuits and 1 word, and block B next: bit 3 is A's circuit 3, bits 5
    /// to W-1 return null, and bit W is B's first circuit.
    /// </summary>
    public override ICZGRegistratorEvent GetRegistratorEventByBitIndex(int bitIndex)
    {
      int registratorEventIndex = 0; //индекс в CZGRegistratorEventCollection
      int offset = 0; //смещение бита (дыры) в битовой строке

      foreach (CzgDigitalBlock block in Owner.Owner.BlockList.DigitalOutputCircuitBlockList.SelectMany(x => (new[] {x}).Concat(x.ExtendedBlocks)))
      {
        int blockOffset = offset + block.OutputBufferCircuits.Count;
        if (bitIndex < blockOffset)
        {
          // A buffer circuit that is not an output circuit has no event, so that bit maps to null.
          CzgDigitalOutputBlockCircuit outCircuit = block.OutputBufferCircuits[bitIndex - offset] as CzgDigitalOutputBlockCircuit;
          if (outCircuit == null)
            return null;

          // Only output circuits count toward the event index, so this adds the circuit's rank
          // among the block's output circuits.
          registratorEventIndex += block.OutputBufferCircuits.OfType<CzgDigitalOutputBlockCircuit>().ToList().IndexOf(outCircuit); //заодно увеличили registratorEventIndex на число цепей-выходов в блоке

          return this[registratorEventIndex];
        }
        else
        {
          int holeOffset = offset + ((int)block.OutputsWordsCount * Features.WordBitsCount);
          if (bitIndex < holeOffset) //попали в дырку
            return null;

          registratorEventIndex += block.OutputBufferCircuits.OfType<CzgDigitalOutputBlockCircuit>().Count();//увеличили registratorEventIndex на число цепей-выходов в блоке, 
          // The next block starts after this block's whole word range, hole included.
          offset = holeOffset;//передвинули смещение
        }
      }
      // Bits beyond the last block's range map to nothing.
      return null;
    }

    /// <summary>
    /// Blocks with output circuits or with extended blocks get one event per output circuit of the
    /// block and its extensions. Each event is inserted at its circuit's index in the global list.
    /// </summary>
    private void m_BlocksList_BlockAdded(object sender, CzgElementEventArgs<CzgBlock2> e)
    {
      if (e.Element.ContainsDigitalOutputCircuits || e.Element.ExtendedBlocks.Any())
      {
        // When the added block is not itself digital, its first extended block is used; if that is
        // null, the fallback below yields no circuits.
        CzgDigitalBlock digitalBlock = e.Element as CzgDigitalBlock ?? e.Element.ExtendedBlocks.FirstOrDefault();

        IEnumerable<CzgDigitalOutputBlockCircuit> newOutCircuits =
          digitalBlock?.Circuits.Concat(digitalBlock.ExtendedBlocks.SelectMany(s => s.Circuits)).OfType<CzgDigitalOutputBlockCircuit>()
          ?? new CzgDigitalOutputBlockCircuit[0];

        ReadOnlyCollection<CzgDigitalOutputBlockCircuit> allOutCircuits = m_BlocksList.DigitalOutputCircuits;

        BeginUpdate();
        try
        {
          foreach (CzgDigitalOutputBlockCircuit circuit in newOutCircuits)
            InsertRegistratorEvent(allOutCircuits.IndexOf(circuit), new CzgMatrixOutputRegistratorEvent2(this, circuit));
        }
        finally
        {
          EndUpdate();
        }
      }
    }

    /// <summary>
    /// Instead of finding the removed block's circuits, this drops every event whose circuit is no
    /// longer in the global list.
    /// </summary>
    private void m_BlocksList_BlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
    {
      if (e.Element.ContainsDigitalOutputCircuits || e.Element.ExtendedBlocks.Any())
      {
        ReadOnlyCollection<CzgDigitalOutputBlockCircuit> allOutCircuits = m_BlocksList.DigitalOutputCircuits;

        BeginUpdate();
        try
        {
          // Takes a snapshot so removals don't change the sequence being enumerated.
          var matrixOutputRegistratorEventList = this.OfType<CzgMatrixOutputRegistratorEvent2>().ToList();
          foreach (CzgMatrixOutputRegistratorEvent2 regEvent in matrixOutputRegistratorEventList)
          {
            if (!allOutCircuits.Contains(regEvent.Circuit))
              RemoveRegistratorEvent(regEvent);
          }
        }
        finally
        {
          EndUpdate();
        }
      }
    }

    /// <summary>
    /// An address change can reorder the global circuit list, so every event is moved to its
    /// circuit's current index.
    /// </summary>
    private void m_BlocksList_BlockAddressInTheBusChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
    {
      if (e.Element.ContainsDigitalOutputCircuits)
      {
        ReadOnlyCollection<CzgDigitalOutputBlockCircuit> allOutCircuits = m_BlocksList.DigitalOutputCircuits;

        BeginUpdate();
        try
        {
          var matrixOutputRegistratorEventList = this.OfType<CzgMatrixOutputRegistratorEvent2>().ToList();
          foreach (CzgMatrixOutputRegistratorEvent2 regEvent in matrixOutputRegistratorEventList)
            MoveRegistratorEventTo(allOutCircuits.IndexOf(regEvent.Circuit), regEvent);
        }
        finally
        {
          EndUpdate();
        }
      }
    }

    private void m_BlocksList_BlockBitNameChanged(object sender, CzgObjectEventArgs<CzgDigitalBlockCircuit> e)
    {
      if (e.Element.Owner.ContainsDigitalOutputCircuits)
      {
        CzgDigitalOutputBlockCircuit outCircuit = e.Element as CzgDigitalOutputBlockCircuit;
        if (outCircuit != null)
        {
          ReadOnlyCollection<CzgDigitalOutputBlockCircuit> allOutCircuits = m_BlocksList.DigitalOutputCircuits;
          // Because event order mirrors the global circuit list, the circuit's index is also its
          // event's index.
          int regEventIndex = allOutCircuits.IndexOf(outCircuit); //индекс регистратор-события
          CzgMatrixOutputRegistratorEvent2 regEvent = (CzgMatrixOutputRegistratorEvent2)GetRegistratorEvent(regEventIndex);
          regEvent.Name = GetRegistratorEventName(regEvent);
        }
      }
    }

    private void m_BlocksList_BlockNameChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
    {
      if (e.Element.ContainsDigitalOutputCircuits)
      {
        // Blocks reporting output circuits are assumed to be CzgDigitalBlock; any other type makes
        // this cast throw.
        CzgDigitalBlock dgBlock = (CzgDigitalBlock)e.Element;
        if (dgBlock.Circuits.Count > 0)
        {
          BeginUpdate();
          try
          {
            ReadOnlyCollection<CzgDigitalOutputBlockCircuit> allOutCircuits = m_BlocksList.DigitalOutputCircuits;
            List<CzgDigitalOutputBlockCircuit> blockCircuits = dgBlock.Circuits.OfType<CzgDigitalOutputBlockCircuit>().ToList(); //все выходные цепи блока
            // Returning inside try still runs the finally, so EndUpdate is not skipped.
            if (!blockCircuits.Any()) return;
            // Renames a contiguous run starting at the block's first output circuit, which relies
            // on the block's output circuits being consecutive in the global list.
            int blockFirstOutCircuitIndex = allOutCircuits.IndexOf(blockCircuits.First());
            for (int i = blockFirstOutCircuitIndex; i < blockFirstOutCircuitIndex + blockCircuits.Count; i++)
            {
              var regEvent = (CzgMatrixOutputRegistratorEvent2)GetRegistratorEvent(i);
              regEvent.Name = GetRegistratorEventName(regEvent);
            }
          }
          finally
          {
            EndUpdate();
          }
        }
      }
    }

    /// <summary>
    /// The name is built from the event's circuit together with the CzgConfig2 that owns the event.
    /// </summary>
    protected override string GetRegistratorEventName(ICZGRegistratorEvent czgRegistratorEvent)
    {
      CzgMatrixOutputRegistratorEvent2 mOutRegEvent = (CzgMatrixOutputRegistratorEvent2)czgRegistratorEvent;
      return CzgMatrixOutputRegistratorEvent2.GetEventName(mOutRegEvent.Circuit, OwnerHelper.GetOwner<CzgConfig2>(mOutRegEvent));
    }

    public override string GetPath()
    {
      return string.Format(CultureInfo.InvariantCulture, Resources.EventRecorderGroup, this.Title);
    }
  }
}
