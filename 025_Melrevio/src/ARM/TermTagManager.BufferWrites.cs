/*
 * Turns tag values into word images for the terminal's memory writer and emulator, and loads
 * incoming measurement callbacks into the shared AnalogueTags list. Write paths end through
 * WriteSettingsComplete, either directly or later through Emulator_EmulatorCommandHandler when the
 * emulator reports a result. Each measurement handler fills its slots under a lock on AnalogueTags
 * and then sets its bit in Current. CheckForComplited raises update completion, or first asks the
 * emulator for logic buffers, only once every required wait-group bit is set, and then clears
 * Current. UpdateLogicBufferTags reads back the same buffers that WriteTagsToLogicBuffers writes,
 * using the same per-buffer indexing.
 */
using Arm4.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.CZG2.Blocks;
using System.Collections;

namespace Melrevio.ARM
{
	public partial class TermTagManager : ISubscriber, ISubscriberWrite, IAnMeasuresSubscriber, IDisposable
	{
		/// <summary>
		/// Holds a named group of tags with an enabled switch; NotNeededMask can only be set
		/// through the constructor, while the Tags list reference is fixed but its contents can
		/// change.
		/// </summary>
		class ATBuffer
		{
			public string Name;
			public bool Enabled {get; set;}
			public bool NotNeededMask { get; private set; }
			public readonly List<TermTagInfo<object>> Tags = new List<TermTagInfo<object>>();

			public ATBuffer(bool notNeededMask = false)
			{
				NotNeededMask = notNeededMask;
			}
		}

    #region WriteTestBlock
    /// <summary>
    /// Returns without reporting any completion when the terminal has no test block buffer. The
    /// mode tag is converted to a ushort, and its two bytes in machine byte order form a one-word
    /// list.
    /// </summary>
    public void WriteTestBlockBuffer(List<TermTagInfo<object>> lst, bool modeOnly)
    {
      if (!HasTestBlockBuffer)
        return;
      ushort mode = Convert.ToUInt16(TESTBLOCKMODETag.Value);
      var writeList = BitConverter.GetBytes(mode).ToList();
      // In mode-only writes, just the mode word goes to the start of the block, so the count is 2
      // bytes / 2 = 1 word. If mode 1 has no LED tags or mode 2 has no relay tags, nothing is
      // written and Ok is reported at once.
      if (modeOnly)
      {
          bool ledEnabled = mode == 1;
          bool relayEnabled = mode == 2;
          var ledEmpty = ledEnabled && !LedBitTags.Any();
          var relayEmty = relayEnabled && !RelayBitTags.Any();
          if (ledEmpty || relayEmty)
              WriteSettingsComplete(SettingsWriteStatusCode.Ok);
          else
              m_Terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockTestBlocks.Address, writeList.Count / 2, writeList), this, 8);
          return;
      }
      // A full write in mode 0 sends nothing and reports Ok.
      if (mode == 0)
      {
          WriteSettingsComplete(SettingsWriteStatusCode.Ok);
          return;
      }
        // BitArray.CopyTo packs 8 flags per byte, with the first tag in the low bit of byte 0.
        // With 20 LED tags and _ledWordsCount = 2, bytes 0 to 2 hold the bits and byte 3 stays 0.
        // More than _ledWordsCount*16 tags makes CopyTo throw.
        var ledWords = new byte[_ledWordsCount * 2];

        var ledBits = new BitArray(LedBitTags.Select(x => (LedState)x.Value != LedState.Off).ToArray());
        ledBits.CopyTo(ledWords, 0);

        byte[] relayWords = new byte[_relayWordsCount * 2];
        var offset = 0;
        int wordsArrayOffset = 0;
        // Each digital output block contributes one relay tag per enabled circuit, taken in order
        // from RelayBitTags. Its bits start at the block's own word boundary. Example: block A has
        // 5 enabled circuits and OutputsWordsCount 1, so it fills bits 0 to 4 of bytes 0 and 1;
        // block B then starts at byte 2 with relay tag 5.
        foreach (var v in digitalOutputBlockList)
        {
            int count = v.Circuits.OfType<CzgDigitalOutputBlockCircuit>().Count(circuit => circuit.OutputEnabled);
            // GetRange throws if RelayBitTags holds fewer tags than the enabled circuits counted
            // so far.
            var relayBits = new BitArray(RelayBitTags.GetRange(offset, count).Select(x => (bool)x.Value).ToArray());
            relayBits.CopyTo(relayWords, wordsArrayOffset);
            wordsArrayOffset += (v.OutputsWordsCount * 2);
            offset += count;
        }
        var ledColorWords = new byte[_ledWordsCount * 2];
        // The colour bit is set only for Red, so every other LED state gives 0 here.
        var ledColorBits = new BitArray(LedBitTags.Select(x => (LedState)x.Value == LedState.Red).ToArray());
        ledColorBits.CopyTo(ledColorWords, 0);
        var currentOffset = 0;

        // The block is laid out as one mode word, then LED words, relay words, virtual words and
        // LED colour words; the offsets below are in words from the block address. Nonzero modes
        // other than 1 and 2 write nothing and report nothing.
        switch (mode)
        {
            // Mode 1 writes the LED words right after the mode word, then the colour words after
            // the LED, relay and virtual areas. With 2, 3 and 1 words, the colour words start at
            // word 1 + 2 + 3 + 1 = 7.
            case 1:

                // ЗАПИСЬ ИНДИКАЦИИ
                m_Terminal.MemoryWriter.Add(new MemWriterInfo((lzgMemoryBlockTestBlocks.Address + 1), _ledWordsCount, ledWords.ToList()), this, 10);
                // ЗАПИСЬ ЦВЕТА
              currentOffset = 1 + _ledWordsCount + _relayWordsCount +  _virtualWordsCount ;
                

                m_Terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockTestBlocks.Address + currentOffset, _ledWordsCount, ledColorWords.ToList()), this, TestBlockBufferLedColorClientID);

                return;

            // Mode 2 writes only the relay words, which follow the mode word and the LED words:
            // with 2 LED words they start at word 3.
            case 2:

                // ЗАПИСЬ РЕЛЕ
			currentOffset = 1 + _ledWordsCount;
                m_Terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockTestBlocks.Address + currentOffset, _relayWordsCount, relayWords.ToList()), this, 9);
                break;
        }
    }
    #endregion

    #region WriteEmulLogicParamsBuffer
    /// <summary>
    /// The first word's low byte carries the flags: bit 0 is LOGICBUFFEREMULFLAG and bit 1 is
    /// BLOCKOSCILLOGRAPHYFLAG, so both set gives 3; the high byte is 0. Mask words follow, one per
    /// 16 mask tags rounded up. For example, 20 tags give 2 words (4 bytes), so 3 words are written
    /// in all.
    /// </summary>
    public void WriteEmulLogicParamsBuffer(List<TermTagInfo<object>> lst = null)
    {
      if (HasEmulLogicParamsBuffer)
      {
        List<byte> writeList = new List<byte>();
        byte beff = (byte)(((bool)LOGICBUFFEREMULFLAGTag.Value) ? 1 : 0);
        beff |= (byte)(((bool) BLOCKOSCILLOGRAPHYFLAGTag.Value) ? 2 : 0);
        writeList.AddRange(new byte[] {beff, 0});
        var maskWords = new byte[2 * (int) Math.Ceiling(LogicEmulBufferMaskTags.Count / 16.0)];
        var maskBits = new BitArray(LogicEmulBufferMaskTags.Select(x => (bool) x.Value).ToArray());
        maskBits.CopyTo(maskWords, 0);
        writeList.AddRange(maskWords);
        m_Terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockEmulLogicParams.Address, writeList.Count / 2, writeList), this, 12);
      }
      else
      {
        // Unlike the test block path, a missing buffer is reported as an Error completion.
        WriteSettingsComplete(SettingsWriteStatusCode.Error);
      }
    }

    #endregion

    #region WriteEmulationLogicParameters
    /// <summary>
    /// Returns with no completion when there is no emulator. Otherwise it either pushes every tag
    /// bit and starts logic emulation, or calls WaitStop. No completion is raised in this method
    /// itself; the results arrive through Emulator_EmulatorCommandHandler, where StartSucces
    /// triggers the buffer write and EmulationBuffersWritten reports Ok.
    /// </summary>
    public void WriteEmulationLogicParameters(List<TermTagInfo<object>> lst = null)
    {
      if (m_Terminal.Emulator == null)
        return;
      if ((bool)LogicEmulationFlagTag.Value)
      {
        WriteTagsToLogicBuffers(null);
        m_Terminal.Emulator.StartEmulationForAutotest(EmulationType.Logic);
      }
      else
      {
        m_Terminal.Emulator.WaitStop();
        
      }
    }

    /// <summary>
    /// Sets every Recept and Logic buffer tag to false and saves it locally; nothing is sent to the
    /// emulator here.
    /// </summary>
    private void ResetEmulAndRecCircTags()
    {
      
      
      foreach (var tag in LogicBuffersTags[(int) EmulBufferType.Recept].Tags)
      {
        
        tag.Value = false;
        tag.Save();
      }
      foreach (var tag in LogicBuffersTags[(int) EmulBufferType.Logic].Tags)
      {
        tag.Value = false;
        tag.Save();
      }
    }

    #endregion

    #region WriteLogicBuffers
    /// <summary>
    /// Sends the buffers only when the terminal has an emulator, as WriteTagsToLogicBuffers does.
    /// </summary>
    public void WriteLogicBuffers(List<TermTagInfo<object>> lst = null)
    {
       WriteTagsToLogicBuffers();
       // This is called after the per-bit writes, so the buffer write comes after every tag bit
       // has been handed to the emulator.
       if (m_Terminal != null && m_Terminal.Emulator != null)
           m_Terminal.Emulator.WriteEmulationBuffers(32); 
    }
     
		/// <summary>
		/// The InOutProtect, VXN and VXNFlex tags are addressed by their position in the list,
		/// counting from 0. Every later buffer uses each tag's own Index. Each tag value is cast to
		/// bool, so a value of another type throws InvalidCastException. The buffer list and
		/// indexing must match UpdateLogicBufferTags.
		/// </summary>
		public void WriteTagsToLogicBuffers(List<TermTagInfo<object>> lst = null)
    {
    
        if (m_Terminal == null || m_Terminal.Emulator == null)
            return;

        int index = 0;
        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.InOutProtect].Tags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.InOutProtect, index++, (bool)tag.Value, write: true);   
        index = 0;
        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.VXN].Tags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.VXN, index++, (bool)tag.Value, write: true);   

        index = 0;
        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.VXNFlex].Tags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.VXNFlex, index++, (bool)tag.Value, write: true);   

        // ReSharper disable RedundantArgumentDefaultValue

        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.Recept].Tags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.Recept, tag.Index, (bool)tag.Value, write: true);
		  
        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.Logic].Tags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.Logic, tag.Index, (bool)tag.Value, write: true);

        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.Service].Tags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.Service, tag.Index, (bool)tag.Value, write: true);

        foreach (var tag in LogicBuffersTags[VirtualBufferReadyToWriteIndex].Tags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.VirtualInputReady, tag.Index, (bool)tag.Value, write: true);

        foreach (var tag in LogicBuffersTags[10].Tags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.KeybdEvents, tag.Index, (bool)tag.Value, write: true);

        foreach (var tag in LogicBuffersTags[12].Tags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.Switches, tag.Index, (bool)tag.Value, write: true);

        foreach (var tag in LogicBuffersTags[14].Tags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.PermMatrix, tag.Index, (bool)tag.Value, write: true);

        foreach (var tag in SmvPropertiesTags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.SmvProperties, tag.Index, (bool)tag.Value, write: true);

        foreach (var tag in DspStatesTags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.DspStates, tag.Index, (bool)tag.Value, write: true);

        foreach (var tag in SSFStatesTags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.SsfStates, tag.Index, (bool)tag.Value, write: true);

        foreach (var tag in SwitchResTags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.SwitchRes, tag.Index, (bool)tag.Value, write: true);

        foreach (var tag in SettingGroupTags)
            m_Terminal.Emulator.WriteBit(EmulBufferType.SettingsGroup, tag.Index, (bool)tag.Value, write: true);
		  
        // ReSharper restore RedundantArgumentDefaultValue
    }
    #endregion 

		/// <summary>
		/// Wraps the status in WriteTagsEventArgs and raises it through OnWriteSettingsComplete;
		/// the write paths in this class report their outcome through this method.
		/// </summary>
		public void WriteSettingsComplete(SettingsWriteStatusCode state)
		{
		  OnWriteSettingsComplete(new WriteTagsEventArgs(state));
		}

    /// <summary>
    /// The manager subscribes for analogue inputs, protect measures and power only, so the per-channel
    /// analogue list is not used here.
    /// </summary>
    public void HandleMeasures(List<AnalogueData> analoguedata)
    {
    }

    /// <summary>
    /// AnalogueTags holds three slots for each analogue input and each protect vector, followed by
    /// one slot for each calculated measure. With 4 inputs and 2 vectors, the first calculated slot
    /// is (4 + 2) * 3 = 18.
    /// </summary>
    public void HandleCalcMeasures(List<double> calcMeasures)
		{
      int indexOfFirstMeasure = (m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count + m_Terminal.MapMeasurements.ProtectsDescription.Protects.Sum(pd => pd.ProtectVectors.Count)) * 3;

      var now = DateTime.Now;
		  int i = 0;
		  lock (AnalogueTags)
		  {
		    // Config91 measures read calcMeasures in order, and i advances only when a slot was
		    // written. The slot index advances every time, so the protect measures below keep
		    // their positions even when AnalogueTags is short.
		    foreach (var measuring in m_Terminal.Config91.CalculatedMeasuringList)
		    {
            if (AnalogueTags.Count > indexOfFirstMeasure)
            {
                AnalogueTags[indexOfFirstMeasure].Value = calcMeasures[i];
                AnalogueTags[indexOfFirstMeasure].Save();
                AnalogueTags[indexOfFirstMeasure].Date = now;
              i++;
            }
            indexOfFirstMeasure++;
		    }
            foreach (var pd in m_Terminal.MapMeasurements.ProtectsDescription.Protects)
            {
                // Protect calculated measures take their value at vector.ValueIndex rather than by
                // running position.
                foreach (var vector in pd.CalcMeasures)
                {
                    if (AnalogueTags.Count > indexOfFirstMeasure)
                    {
                        AnalogueTags[indexOfFirstMeasure].Value = calcMeasures[vector.ValueIndex];
                        AnalogueTags[indexOfFirstMeasure].Save();
                        AnalogueTags[indexOfFirstMeasure].Date = now;
                    }
                    indexOfFirstMeasure++;
                }
            }
		  }
		  // Records that calculated measures have arrived; completion is only raised once the
		  // other required groups have also been set.
		  Current |= TagWaitGroups.CalcMeasure;
      CheckForComplited();
		}

    /// <summary>
    /// Input n uses slot 3n for magnitude and 3n+1 for angle, and the third slot is left untouched
    /// here. The check on aaIndex makes sure both slots exist before either one is written.
    /// </summary>
    public void HandleAnalogueInputs(List<AnalogueInputData> analogueInputs)
    {
      int avIndex = 0;
      var now = DateTime.Now;
      lock (AnalogueTags)
      {
        foreach (var measuring in m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs)
        {
          int baIndex = avIndex * 3;
          int aaIndex = baIndex + 1;
          if (AnalogueTags.Count > aaIndex)
          {
            AnalogueTags[baIndex].Value = analogueInputs[avIndex].Value;
            AnalogueTags[baIndex].Save();
            AnalogueTags[baIndex].Date = now;
            AnalogueTags[aaIndex].Value = analogueInputs[avIndex].Angle;
            AnalogueTags[aaIndex].Save();
            AnalogueTags[aaIndex].Date = now;
          }
          avIndex++;
        }
      }
      Current |= TagWaitGroups.Analogue;
      CheckForComplited();
    }

    /// <summary>
    /// Protect vectors continue the three-slot layout after the analogue inputs. With 4 inputs, the
    /// first vector writes slots 12 and 13, and its values come from protectMeasures at
    /// VectorIndex.
    /// </summary>
    public void HandleProtectMeasures(List<AnalogueInputData> protectMeasures)
    {
      int avIndex = m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count;
      var now = DateTime.Now;
      lock (AnalogueTags)
      {
        foreach (var pd in m_Terminal.MapMeasurements.ProtectsDescription.Protects)
        {
          foreach (var vector in pd.ProtectVectors)
          { 
            int baIndex = avIndex * 3;
            int aaIndex = baIndex + 1;
            if (AnalogueTags.Count > aaIndex)
            {
              AnalogueTags[baIndex].Value = protectMeasures[vector.VectorIndex].Value;
              AnalogueTags[baIndex].Save();
              AnalogueTags[baIndex].Date = now;
              AnalogueTags[aaIndex].Value = protectMeasures[vector.VectorIndex].Angle;
              AnalogueTags[aaIndex].Save();
              AnalogueTags[aaIndex].Date = now;
            }
            avIndex++;
          }
        }
      }
      Current |= TagWaitGroups.ProtectVectors;
      CheckForComplited();
    }

    /// <summary>
    /// Detaches from the calibration ADC manager and disposes it, then removes this object from the
    /// measures manager. A settings write still in process is reported as an Error, so whoever is
    /// waiting for it gets an outcome. Finally, the emulator result handler is unhooked.
    /// </summary>
    public void Dispose()
    {
        if (calibrationAdcManager != null)
        {
            calibrationAdcManager.AdcManagerStatusChanged -= AdcManagerStatusChanged;
            calibrationAdcManager.Dispose();

        }
        if (m_Terminal == null)
            return;
			
            m_Terminal.AnMeasuresManager.RemoveSubscriber(this);

            if (m_Terminal.SettingsWriterObject != null)
                if (m_Terminal.SettingsWriterObject.InProcess)
                    WriteSettingsComplete(SettingsWriteStatusCode.Error);

        if (m_Terminal.Emulator != null)
            m_Terminal.Emulator.EmulatorCommandHandler -= Emulator_EmulatorCommandHandler;
		

    }

    /// <summary>
    /// Maps emulator results onto tag updates and completions. Running emulation sets the flag tag
    /// to true and NotEmualte sets it to false; both mark the emulation wait group. StartSucces
    /// starts the buffer write, whose result then reports Ok or Error. A readback of the buffers
    /// refreshes the logic tags before the update completes. Results without a branch body are
    /// ignored.
    /// </summary>
    private void Emulator_EmulatorCommandHandler(object sender, EmulatorResult result)
    {
        switch (result)
        {
            case EmulatorResult.EmulationLogic:
            case EmulatorResult.EmulationImos:
                LogicEmulationFlagTag.Value = true;  // состояние Эллки
                LogicEmulationFlagTag.Save();

                Current |= TagWaitGroups.EmulationLogicFlagState;
                CheckForComplited();
                break;
            case EmulatorResult.EmulationImosError:
                break;
            case EmulatorResult.EmulationLogicError:
                OnUpdateComplete(new UpdateTagsEventArgs(UpdateStatusCode.EmulationReadingError));
                break;
            case EmulatorResult.BitWriteError:
                WriteSettingsComplete(SettingsWriteStatusCode.Error);
                break;
            case EmulatorResult.BitWritten:
                break;
            case EmulatorResult.BufferWrittenError:
                WriteSettingsComplete(SettingsWriteStatusCode.Error);
                break;
            case EmulatorResult.BufferWritten:
                break;
            case EmulatorResult.EmulationReseted:

                LogicEmulationFlagTag.Value = false;
                LogicEmulationFlagTag.Save();
                WriteSettingsComplete(SettingsWriteStatusCode.Ok);
                break;
            case EmulatorResult.NotEmualte:
                LogicEmulationFlagTag.Value = false;
                LogicEmulationFlagTag.Save();
                Current |= TagWaitGroups.EmulationLogicFlagState;
                CheckForComplited();
                break;
            case EmulatorResult.StartedButBufferInitError:
                break;
            case EmulatorResult.StartError:
                WriteSettingsComplete(SettingsWriteStatusCode.Error);
                break;
            case EmulatorResult.StartSucces:
                m_Terminal.Emulator.WriteEmulationBuffers(32);
                break;
            case EmulatorResult.EmulationBuffersWritten:
                WriteSettingsComplete(SettingsWriteStatusCode.Ok);
                break;
            case EmulatorResult.EmulationBuffersWrittenError:
                WriteSettingsComplete(SettingsWriteStatusCode.Error);
                break;
            case EmulatorResult.EmulationBuffersReaded:
                UpdateLogicBufferTags();
                OnUpdateComplete(new UpdateTagsEventArgs(status));
                break;
        }
    }


    /// <summary>
    /// Waits until Current contains every bit in WaitGroups100 (when Config81 is present) or in
    /// WaitGroups. For example, if WaitGroups is Analogue|ProtectVectors, the call after the
    /// analogue inputs returns early, and the call after the protect measures proceeds.
    /// </summary>
    private void CheckForComplited()
    {
        if (m_Terminal.Config81 != null)
        {
            if ((Current & WaitGroups100) != WaitGroups100)
                return;
            OnUpdateComplete(new UpdateTagsEventArgs(status)); 
        }
        else
        {
            if ((Current & WaitGroups) != WaitGroups)
                return;
            // When an emulator exists and any emulation flag or SW mode is active, completion is
            // deferred: the logic buffers are requested, and EmulationBuffersReaded raises the
            // update later.
            if (m_Terminal.Emulator != null &&
                ((LogicEmulationFlagTag != null && (bool) LogicEmulationFlagTag.Value) ||
                 (LOGICBUFFEREMULFLAGTag != null && (bool) LOGICBUFFEREMULFLAGTag.Value) ||
                 (SWFLAG) SWFLAGTag.Value == SWFLAG.EmulationLogic ||
                 (SWFLAG) SWFLAGTag.Value == SWFLAG.LogicTestingBuffer))
                m_Terminal.Emulator.ReadAutotestLogicBuffers();
            else OnUpdateComplete(new UpdateTagsEventArgs(status));
        }
        // This is reached only after all required groups are present, so the next measurement
        // cycle starts collecting from an empty set.
        Current = TagWaitGroups.None;
    }
    /// <summary>
    /// Reads back the same buffers that WriteTagsToLogicBuffers writes, using the same indexing:
    /// list position for the first three buffers and tag.Index for the rest. Each tag is saved
    /// after its value is read, and adding a buffer means changing both methods.
    /// </summary>
    private void UpdateLogicBufferTags()
    {
        if (m_Terminal == null || m_Terminal.Emulator == null)
            return;
        int index;

        index = 0;
        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.InOutProtect].Tags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.InOutProtect, index++);
            tag.Save();
        }

        index = 0;
        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.VXN].Tags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.VXN, index++);
            tag.Save();
        }

        index = 0;
        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.VXNFlex].Tags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.VXNFlex, index++);
            tag.Save();
        }

        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.Recept].Tags) {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.Recept, tag.Index);
            tag.Save();
        }
        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.Logic].Tags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.Logic, tag.Index);
            tag.Save();
        }
        foreach (var tag in LogicBuffersTags[(int)EmulBufferType.Service].Tags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.Service, tag.Index);
            tag.Save();
        }
        foreach (var tag in LogicBuffersTags[VirtualBufferReadyToWriteIndex].Tags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.VirtualInputReady, tag.Index);
            tag.Save();
        }
        foreach (var tag in LogicBuffersTags[10].Tags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.KeybdEvents, tag.Index);
            tag.Save();
        }
        foreach (var tag in LogicBuffersTags[12].Tags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.Switches, tag.Index);
            tag.Save();
        }

        foreach (var tag in LogicBuffersTags[14].Tags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.PermMatrix, tag.Index);
            tag.Save();
        }

        foreach (var tag in SmvPropertiesTags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.SmvProperties, tag.Index);
            tag.Save();
        }

        foreach (var tag in DspStatesTags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.DspStates, tag.Index);
            tag.Save();
        }


        foreach (var tag in SSFStatesTags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.SsfStates, tag.Index);
            tag.Save();
        }


        foreach (var tag in SwitchResTags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.SwitchRes, tag.Index);
            tag.Save();
        }

        foreach (var tag in SettingGroupTags)
        {
            tag.Value = m_Terminal.Emulator.GetBufferBit(EmulBufferType.SettingsGroup, tag.Index);
            tag.Save();
        }
    }

	}
}
