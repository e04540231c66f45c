/*
 * Drives zero-offset calibration of analog input channels through memory block 148. The
 * constructor builds one channel row per analog-input block output that has a real chain. Outside
 * autotest it then reads an access byte from block 140 and loads the offsets when that byte is
 * zero. Each command is a request written to block 148; MakeRequest then polls the block until its
 * first byte reports a result and refreshes every channel from the data. All device work goes
 * through ExecuteProgress, which runs inline in autotest and on a background task otherwise.
 */
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Properties;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Syrotec.AltFXtension;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Melrevio.ARMLib.ADCParamCalc
{
	public class ZeroOffsetsViewModel : ViewModelBase
	{
		public const int ADCBufIdx = 140;
		public const int ZeroOffsetsBufIdx = 148;
		public const int MaxDiapasons = 6;
		public const int MaxBlocks = 6;

		const int CmdCalcOffsets = 1;
		const int CmdSetOffsetsP = 2;
		const int CmdSetOffsetsR = 3;
		const int CmdWrite = 4;
		const int CmdUndo = 5;
		const int CmdExit = 7;

		public bool WeHaveRough;

		private List<CzgSensorBlock2> _sensorBlocks;

		public List<ADCZeroOffsetChannelViewModel> Channels { get; set; }

		public TermProvider Term;
		public byte Access;
		private bool _inProgress;
		private bool _isAutotest;

		public bool InProgress
		{
			get { return _inProgress; }
			set
			{
				_inProgress = value;
				RaisePropertyChanged(() => InProgress);
				RaisePropertyChanged(() => Enabled);
			}
		}
		public bool Enabled
		{
			get { return !_inProgress; }
		}

		public string ErrMsg{get;set;}

		public ZeroOffsetsViewModel(Terminals.TerminalE3.Terminal term, bool isAutotest = false)
		{
			_isAutotest = isAutotest;
			Term = new TermProvider(term);
			Update(term.Config91);
			if(!_isAutotest)
				ExecuteProgress(ReadAccess);
		}
		public void ExecuteProgress(Action action)
		{
			ErrMsg = null;
			RaisePropertyChanged(() => ErrMsg);
			if (_isAutotest)
			{
				// In autotest the action runs on the caller's thread, so its exceptions reach the
				// caller.
				action();
			}
			else
			{
				Task.Factory.StartNew(
					() =>
					{
						try
						{
							try
							{
								// InProgress disables the view while the action runs and is
								// cleared in finally, even on failure. Only ApplicationException
								// and its subclasses become ErrMsg; other exceptions are not
								// caught here.
								InProgress = true;
								action();
							}
							catch (ApplicationException ex)
							{
								ErrMsg = ex.Message;
								RaisePropertyChanged(() => ErrMsg);
							}
						}
						finally
						{
							InProgress = false;
						}
					});
			}
		}
		protected void Update(CzgConfig2 config)
		{
			var realChainList = config.ChainList.GetChainsOfType(CzgChainType2.Real).OfType<CzgRealChain2>().ToList();
			_sensorBlocks = config.BlockList.GetBlocksOfType(Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_AnalogInput).Cast<CzgSensorBlock2>().ToList();

			Channels = new List<ADCZeroOffsetChannelViewModel>();
			int blockIndex = 0;
			foreach(var sensorBlock in _sensorBlocks)
			{
				// Block indexes are zero-based positions in the analog-input block list and also
				// count blocks with no usable outputs.
				++blockIndex;
				var block = string.Format("{0}: {1}", sensorBlock.Name, sensorBlock.LzgName);
				foreach(var sensorOutput in sensorBlock.Outputs)
				{
					var chain = realChainList.FirstOrDefault(c => c.SensorOutput == sensorOutput);
					if(chain == null)
						continue;
					Channels.Add(new ADCZeroOffsetChannelViewModel(this, sensorOutput, chain, block, blockIndex - 1));
				}
			}
			// Rough offsets are written only when at least one channel has its rough part enabled.
			WeHaveRough = Channels.Any(c => c.IsEnabledR);
			RaisePropertyChanged(() => Channels);
		}
		void ReadAccess()
		{
			byte[] data;
			if(!Term.ReadMemoryWithSize(ADCBufIdx, out data, 1))
				throw new ARMException(Resources.ReadData_Error);
			// One word is read, and its low byte is the access value.
			Access = data[0];
			OnPropertyChanged("Access");
			if(Access == 0)
				ReadData();
		}
		public void ReadBuffer()
		{
			ExecuteProgress(ReadData);
		}
		void ReadData()
		{
			byte[] data;
			if(!Term.ReadMemoryIntoBlock(ZeroOffsetsBufIdx, out data))
				throw new ARMException(Resources.ReadData_Error);
			foreach(var adcZeroOffsetChannelViewModel in Channels)
				adcZeroOffsetChannelViewModel.Update(data);
		}
		public void Calc()
		{
			ExecuteProgress(() =>
			{
				var bufL = new List<byte>();
				// Calc request layout: command 1, the block count, then for each block its index
				// and a mask with bit n set for each selected output n. Selecting outputs 0 and 2
				// gives mask 5.
				bufL.AddRange(BitConverter.GetBytes((short)ZeroOffsetsViewModel.CmdCalcOffsets));

				bufL.AddRange(BitConverter.GetBytes((short)_sensorBlocks.Count));
				for(int i = 0; i < _sensorBlocks.Count; ++i)
				{
					bufL.AddRange(BitConverter.GetBytes((short)i));
					ushort selectInfo = 0;
					foreach(var adcZeroOffsetChannelViewModel in Channels.Where(c => c.BlockIndex == i))
					{
						if(adcZeroOffsetChannelViewModel.IsSelected)
							selectInfo |= (ushort)(1 << adcZeroOffsetChannelViewModel.Output.Index);
					}
					bufL.AddRange(BitConverter.GetBytes(selectInfo));
				}
				MakeRequest(bufL, false);
			});
		}
		private void MakeRequest(List<byte> request, bool exit)
		{
			if(!Term.WriteMemoryLaddr(ZeroOffsetsBufIdx, request.ToArray()))
				throw new ARMException(Resources.CoeffsViewModel_MakeSelCmd_Err1);
			byte res = 0;
			byte cntErr = 0;
			byte[] data = null;
			// Polls every 2 seconds while the status byte is 0, at most 15 times (about 30
			// seconds), and failed reads still use up a try. Status 1 means success; any other
			// value throws.
			while(res == 0 && cntErr++ < 15)
			{
				Thread.Sleep(2000);
				if(!Term.ReadMemoryIntoBlock(ZeroOffsetsBufIdx, out data))
					continue;
				res = data[0];
			}
			if(res != 1)
				throw new ARMException(Resources.CoeffsViewModel_MakeRequest_Err2);

			// Channels are refreshed from the last response that was read.
			foreach(var adcZeroOffsetChannelViewModel in Channels)
				adcZeroOffsetChannelViewModel.Update(data);
			if(exit)
				Term.WriteWord(ZeroOffsetsBufIdx, ZeroOffsetsViewModel.CmdExit);
		}
		public void Undo()
		{
			ExecuteProgress(() =>
			{
				var bufL = new List<byte>();
				bufL.AddRange(BitConverter.GetBytes((short)ZeroOffsetsViewModel.CmdUndo));
				MakeRequest(bufL, false);
			});
		}
		public void WriteCoefficients()
		{
			ExecuteProgress(() =>
			{
				for(int i = 0; i < ZeroOffsetsViewModel.MaxDiapasons; ++i)
				{
					// For each diapason the precise offsets go first, and the rough ones follow
					// only if some channel has a rough part.
					WriteDiapason(i, true);
					if(WeHaveRough)
						WriteDiapason(i, false);
				}
			});
		}
		public void Write()
		{
			ExecuteProgress(() =>
			{
				for(int i = 0; i < ZeroOffsetsViewModel.MaxDiapasons; ++i)
				{
					WriteDiapason(i, true);
					if(WeHaveRough)
						WriteDiapason(i, false);
				}

				// Unlike WriteCoefficients, Write follows the offsets with command 4 and waits for
				// the device's result.
				var bufL = new List<byte>();
				bufL.AddRange(BitConverter.GetBytes((short)ZeroOffsetsViewModel.CmdWrite));
				MakeRequest(bufL, false);

			});
		}
		private void WriteDiapason(int d, bool isP)
		{
			var bufL = new List<byte>();
			// Request layout: command 2 for precise or 3 for rough, the diapason, and the
			// selected-channel count. Then, block by block, each selected channel adds its block
			// index, output index and integer offset.
			bufL.AddRange(BitConverter.GetBytes((short)(isP ? CmdSetOffsetsP : CmdSetOffsetsR)));
			bufL.AddRange(BitConverter.GetBytes((short)d));
			// The count written is the number of selected channels, which are appended after it.
			bufL.AddRange(BitConverter.GetBytes((short)Channels.Count(c => c.IsSelected)));
			for(int bidx = 0; bidx < _sensorBlocks.Count; ++bidx)
			{
				foreach(var chan in Channels.Where(c => c.BlockIndex == bidx && c.IsSelected))
				{
					bufL.AddRange(BitConverter.GetBytes((short)bidx));
					bufL.AddRange(BitConverter.GetBytes((short)chan.Output.Index));
					bufL.AddRange(BitConverter.GetBytes((short)(isP ? chan.OffsetP[d].OffsetInt : chan.OffsetR[d].OffsetInt)));
				}
			}
			if(!Term.WriteMemoryLaddr(ZeroOffsetsBufIdx, bufL.ToArray()))
				throw new ARMException(Resources.ZeroOffsetsViewModel_WriteDiapason_Error);
		}
		public void Export(string fileName)
		{
			using(var fs = new StreamWriter(fileName, false, System.Text.Encoding.UTF8))
			{
				var lastBlock = string.Empty;
				foreach(var vmc in Channels)
				{
					if(lastBlock != vmc.Block)
						fs.WriteLine("[{0}]", lastBlock = vmc.Block);
					// Each '=' in a name becomes 'e' so a line splits into name and values at a
					// single '='. Lines read "name = R0; P0; R1; P1; ..." for all six diapasons,
					// under a "[block]" header written whenever the block changes.
					var nameStripped = vmc.Name.Replace('=', 'e');
					fs.Write("{0} = ", nameStripped);
					for(int diap = 0; diap < MaxDiapasons; ++diap)
						fs.Write("{0}; {1};", vmc.OffsetR[diap].Offset, vmc.OffsetP[diap].Offset);
					fs.WriteLine();
				}
			}
		}
		public void Import(string fileName)
		{
			var lines = File.ReadAllLines(fileName, System.Text.Encoding.UTF8);
			var block = string.Empty;
			foreach(var l in lines.Where(l => !l.IsEmpty()))
			{
				if(l[0] == '[')
				{
					// A header line keeps everything between its first and last character as the
					// block name.
					block = l.Substring(1, l.Length - 2);
					continue;
				}
				var items = l.Split('=');
				var name = items[0].TrimEnd();
				// A line matches a channel by the current block and by name, after the same '='
				// replacement as Export. Unmatched lines are skipped, and the value part goes to
				// the channel's Import.
				var chan = Channels.FirstOrDefault(c => c.Block == block && c.Name.Replace('=', 'e') == name);
				if(chan == null)
					continue;
				chan.Import(items[1]);
			}
		}

		public void Exit()
		{
			ExecuteProgress(() =>
			{
				// Writes the exit command to block 148 and 6 to block 140, then disposes the
				// provider and drops it.
				Term.WriteWord(ZeroOffsetsBufIdx, CmdExit);
				Term.WriteWord(ADCBufIdx, 6);
				Term.Dispose();
				Term = null;
			});
		}
	}
}
