/*
 * Describes logic-scheme connections as bit addresses and compiles a scheme into read-only lists.
 * Each LogicSender pairs a source and a target connector, and GetSenderInfo reduces the pair to
 * two addresses. Each compiler subclass sets a scheme version and picks its address initializer.
 * LogicSchemeCompiler32Bit.Compile checks connections, clears the resolved-address state, assigns
 * addresses, then builds the function lists. The functions are split into normal and FlexLogic
 * lists and wrapped in a CompiledLogicScheme.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LogicEditor.Graph.LogicElements;
using System.Runtime.Serialization;
using LogicEditor.Properties;
using Syrotec.AltFXtension;
using System.ComponentModel;

namespace LogicEditor
{
	/// <summary>
	/// Copy of one connector's location, built in GetSenderInfo from its buffer code, its address
	/// at index 0 and its mask.
	/// </summary>
	[Serializable]
	public struct LogicBitAddress
	{
		public long Adress;
		public long Mask;
		public LogicBufferType Group;

		public LogicBitAddress(LogicBufferType group, long adress, long mask)
		{
			Group = group;
			Adress = adress;
			Mask = mask;
		}
	}

	[Serializable]
	public struct LogicSenderAddresses
	{
		public LogicBitAddress From;
		public LogicBitAddress To;

		public LogicSenderAddresses(LogicBitAddress from, LogicBitAddress to)
		{
			From = from;
			To = to;
		}
	}

	/// <summary>
	/// Equality uses only the address, mask and buffer code at index 0 of both ends, so two senders
	/// with distinct connector objects at the same places are equal.
	/// </summary>
	[Serializable]
	public class LogicSender
	{
		public BlockConnector From;
		public BlockConnector To;

		public LogicSender(BlockConnector from, BlockConnector to)
		{
			if (from==null || to==null)
				throw new ArgumentNullException();
			From = from;
			To = to;
		}

		/// <summary>
		/// The addresses are read when this is called, so call it after the address initializer has
		/// run.
		/// </summary>
		public LogicSenderAddresses GetSenderInfo()
		{
			return new LogicSenderAddresses(
			new LogicBitAddress(From.BufferCode, From.GetAddress(0), From.GetMask())
			, new LogicBitAddress(To.BufferCode, To.GetAddress(0), To.GetMask())
			);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is LogicSender))
				return false;

			var other = (LogicSender)obj;
			return (other.To.GetAddress(0) == To.GetAddress(0)) &&
				   (other.To.GetMask() == To.GetMask()) && 
				   (other.To.BufferCode == To.BufferCode) &&
				   (other.From.GetAddress(0) == From.GetAddress(0)) &&
				   (other.From.GetMask() == From.GetMask()) &&
				   (other.From.BufferCode == From.BufferCode);
		}

		/// <summary>
		/// Each end packs (address &lt;&lt; 4 | bit number) + (buffer code &lt;&lt; 12), and From
		/// is shifted into the upper 16 bits. Example: From at address 2, bit 3, buffer 1 gives
		/// 32|3 + 4096 = 4131, shifted to 270729216; To at address 1, bit 0, buffer 0 gives 16; the
		/// result is 270729232.
		/// </summary>
		public override int GetHashCode()
		{
			return (((((From.GetAddress(0) << 4) | From.BitNumber) + ((int)From.BufferCode << 12)) << 16) | 
					((((To.GetAddress(0) << 4) | To.BitNumber) + ((int)To.BufferCode << 12))));
		}
	}

	/// <summary>
	/// Each list is copied at construction and exposed as a read-only wrapper, so later changes to
	/// the caller's sequences do not show here.
	/// </summary>
	[Serializable]
	[ImmutableObject(true)]
	class CompiledLogicScheme
	{
		public LogicSchemeVersion LogicLogicSchemeVersion { get; private set; }
		public IList<object> Functions { get; private set; }
		public IList<object> FunctionsFlexLogic { get; private set; }
		public IList<LogicSenderAddresses> LogicSenders { get; private set; }
		public IList<LogicSenderAddresses> FlexLogicSenders { get; private set; }
		public IList<BlockConnector> TempAddresses { get; private set; }
		public IList<BlockConnector> TempAddressesFlexLogic { get; private set; }

		public CompiledLogicScheme(IEnumerable<object> funcs, IEnumerable<object> funcsFlexLogic, 
								  IEnumerable<BlockConnector> tempAddresses, IEnumerable<BlockConnector> tempAddressesFlexLogic,
								  LogicSchemeVersion logicLogicSchemeVersion)
		{
			Functions = funcs.ToList().AsReadOnly();

			// Only items that are exactly List<LogicSender> are flattened into sender address
			// pairs; other items stay only in Functions.
			LogicSenders = Functions.OfType<List<LogicSender>>().SelectMany(
				logicSendersList => logicSendersList.Select(
					logicSender => logicSender.GetSenderInfo())).ToList().AsReadOnly();

			FunctionsFlexLogic = funcsFlexLogic.ToList().AsReadOnly();

			FlexLogicSenders = FunctionsFlexLogic.OfType<List<LogicSender>>().SelectMany(
				logicSendersList => logicSendersList.Select(
					logicSender => logicSender.GetSenderInfo())).ToList().AsReadOnly();

			TempAddresses = tempAddresses.ToList().AsReadOnly();

			TempAddressesFlexLogic = tempAddressesFlexLogic.ToList().AsReadOnly();

			LogicLogicSchemeVersion = logicLogicSchemeVersion;
		}
	}
 
	class LogicSchemeCompiler_3_0_0_2 : LogicSchemeCompiler
	{
		public LogicSchemeCompiler_3_0_0_2()
		{
			LogicVersion = LogicSchemeVersion.Version_3;			
		}

		protected override LogicSchemeAddressesInitializer GetLogicSchemeAddressesInitializer()
		{
			return new LogicSchemeAddressesInitializer_3_0_0_2();
		}
	}

	class LogicSchemeCompiler_4 : LogicSchemeCompiler
	{
		public LogicSchemeCompiler_4()
		{
			LogicVersion = LogicSchemeVersion.Version_4;
		}

		protected override LogicSchemeAddressesInitializer GetLogicSchemeAddressesInitializer()
		{
			return new LogicSchemeAddressesInitializer_4();
		}

		protected override bool LogicElementIsFunction(LogicalElement logicElement)
		{
			// Besides the gates of the base compiler, timers, pulse generators, ROM readers and
			// functional blocks are functions too; the version 4 formatter writes each of them.
			return (logicElement is CommonElement ||
					logicElement is DTElement ||
					logicElement is XorElement ||
					logicElement is MonostableConstantBase ||
					logicElement is PulseGenerator ||
					logicElement is ChRom) 
					||
					logicElement is FunctionalBlockElement;
		}

		protected sealed override IEnumerable<LogicSender> GetSendersFromLogicInputElementWithResolvingConnectors(LogicalElement element)
		{
			var senders = new List<LogicSender>();
			

			// Находим все выводы, связанные с выводами ресолвленных
			element.Outputs.Where(x => !x.NotUsedInCompile).Each(MarkConnentorAddressResolved);

			// Outputs flagged NotUsedInCompile are skipped both when marking and when emitting
			// senders.
			foreach (var connector in element.Outputs.Where(item => !item.NotUsedInCompile && ConnectorAddressResolved(item)))
			{

				foreach (var connectedConnector in connector.GetChildConnectors().OfType<BlockConnector>())
				{
					var parentConnectedElement = connectedConnector.Parent as CommonElement;
					// A direct line into a CommonElement gives no sender, and its target is not
					// marked resolved here.
					var addDirectConnection = connectedConnector.connectLineMode == ConnectLineMode.Direct;
					if (parentConnectedElement != null && addDirectConnection)
						continue; // Пропускаем проверку адресов подключений к вершинам

					// When both connectors already share an address, no copy is needed and the
					// target is not re-marked.
					if (AddressesOfConnectorsEqual(connector, connectedConnector))
						continue;

					AddNewSender(senders, connector, connectedConnector);

					// Marking the target records it as resolved in the compiler's resolved-address
					// state, which later steps can read.
					MarkConnentorAddressResolved(connectedConnector);
				}
			}
			return senders;
		}
	}

	/// <summary>
	/// The base constructors run first, so LogicVersion stays Version_4 in this class and in the
	/// two classes derived from it below.
	/// </summary>
	class LogicSchemeCompiler_4_1 : LogicSchemeCompiler_4
	{
		protected override LogicSchemeAddressesInitializer GetLogicSchemeAddressesInitializer()
		{
			return new LogicSchemeAddressesInitializer_4_1();
		}
	}

	class LogicSchemeCompiler4103 : LogicSchemeCompiler_4_1
	{
		protected override LogicSchemeAddressesInitializer GetLogicSchemeAddressesInitializer()
		{
			return new LogicSchemeAddressesInitializer_4_3();
		}
	}


	class LogicSchemeCompiler4104 : LogicSchemeCompiler4103
	{
		protected override LogicSchemeAddressesInitializer GetLogicSchemeAddressesInitializer()
		{
			return new LogicSchemeAddressesInitializer_4_4();
		}
	}

	class LogicSchemeCompiler32Bit : LogicSchemeCompiler4104
	{
		protected override LogicSchemeAddressesInitializer GetLogicSchemeAddressesInitializer()
		{
			return new LogicSchemeAddressesInitializer_5_0
			{
				DSPBit = DSPBit.Bit32
			};
		}

		/// <summary>
		/// Runs after the inherited constructors, so it overrides their Version_4 with Version_5_0.
		/// </summary>
		internal LogicSchemeCompiler32Bit()
		{
			LogicVersion = LogicSchemeVersion.Version_5_0;
		}

		public override CompiledLogicScheme Compile(MainLogicScheme logicScheme, bool useRelatedAddresses)
		{
			// Elements that are disconnected completely are allowed; only partly connected
			// functions stop compilation.
			var notConnectedObjects = LogicSchemeCompiler.GetLogicFunctionsWithNotConnectedConnectors(logicScheme)
				.Where(item => !LogicSchemeCompiler.ElementDisconnectedCompletely(item)).ToList();

			if (notConnectedObjects.Any())
			{
				var elIds = new StringBuilder();
				foreach (var item in notConnectedObjects)
					elIds.Append(", " + item.Name);

				// устраняем первые ", "
				elIds.Remove(0, 2);

				throw new LogicSchemeCompilerException(Resources.CompileError_ExistNotConnectedConnectors +
													   elIds + Resources.LogicElementsMustBeConnectedOrDisconnected);
			}

            // Resolved addresses from an earlier Compile call on this instance would otherwise
            // still count as resolved in this run.
            this._resolvedAddressList.Clear();

			LogicSchemeAddressesInitializer initializer = GetLogicSchemeAddressesInitializer();
			// The flag must be copied before InitializeAddresses runs, because the initializer
			// reads it during that call.
			initializer.GenerateAddressesForCalculatedProtectOutputs = GenerateAddressesForCalculatedProtectOutputs;
			LogicSchemeInitializeAddressesResult result = initializer.InitializeAddresses(logicScheme, useRelatedAddresses);

			// Расчетные защиты
			var funcs = ComputeLogicFunctions(logicScheme, false).ToList();

			// FlexLogic
			var funcsFlexLogic = ComputeLogicFunctions(logicScheme, true).ToList();
			// Only LogicalElement items with IsFlex false move to the normal list; items of other
			// types, such as sender lists, stay in the FlexLogic list.
			var alwaysActiveFlexFuncs = funcsFlexLogic.Where(func =>
			{
				var flexFunc = func as LogicalElement;
				return flexFunc != null && flexFunc.IsFlex == false;
			}).ToList();

			funcs.AddRange(alwaysActiveFlexFuncs);
			funcsFlexLogic.RemoveItems(alwaysActiveFlexFuncs);

			// The version is passed as Version_5_0 directly rather than read from LogicVersion.
			var compiledLogicScheme = new CompiledLogicScheme(funcs, funcsFlexLogic, result.TempAddresses, result.TempAddressesFlexLogic, LogicSchemeVersion.Version_5_0);
			return compiledLogicScheme;
		}
	}

	[Serializable]
	public class LogicSchemeCompilerException : Exception
	{
		public LogicSchemeCompilerException()
		{
		}

		public LogicSchemeCompilerException(string message)
			: base(message)
		{
		}

		public LogicSchemeCompilerException(string message, Exception inner)
			: base(message, inner)
		{
		}
		/// <summary>
		/// Serialization constructor used to rebuild the exception from SerializationInfo, as
		/// [Serializable] exception types need.
		/// </summary>
		protected LogicSchemeCompilerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
