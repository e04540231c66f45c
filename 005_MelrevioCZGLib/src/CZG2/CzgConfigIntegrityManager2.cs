/*
 * Keeps a CzgConfig2 consistent while it is edited. OnAttachingToConfig subscribes handlers to
 * events of the block list, protect list, chains, matrix, UPASK settings, FlexLogic, working
 * frequency and wave-fault line parameters. Each handler then adds, removes, renames or reorders
 * matrix rows (Imos), or clears references to the object that changed. Most matrix edits sit
 * between BeginBatchChanging and EndBatchChanging, and many steps run only above or below version
 * thresholds compared with CzgVersion or LZGVersion. SortReceptCircuitImoses is shared by several
 * handlers, while AssignIdentifiers and EmptyIdentifiersCount fill and count zero Ids.
 */
using Melrevio.CZGLib.CZG.Switch;
namespace Melrevio.CZGLib.CZG2
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Blocks;
    using Blocks.SV;
    using CZG;
    using CZG.Blocks;
    using CZG.Matrix;
    using CZG.Registrator;
    using Chains;
    using DigitalProcessUnit;
    using Syrotec.AltFXtension;
    using Iec61850;
    using LineInterface;
    using Logic;
    using LZG2;
    using LZG2.Blocks;
    using Matrix;
    using Measurings;
    using ProjectDataProvider.Classes;
    using Properties;
    using Protects;
    using Switch;
    using CZG.Switch;
    using TWFL;
    using UPASK;
    using Version = CZG.Version;

    /// <summary>
    /// Класс управляет логикой по добавлению/удалению элементов 
    /// и предоставляет методы корректировки <see cref="CzgConfig"/>
    /// при смене версии ПО
    /// </summary>
    public class CzgConfigIntegrityManager2 : CzgConfigIntegrityManagerBase
    {
       /// <summary>
       /// Конфигурация ЦЗГ 2
       /// </summary>
       public new CzgConfig2 CzgConfig
       {
          // Hides the base property with `new` and converts base.CzgConfig with To<CzgConfig2> on
          // every access, so all handlers below work on the CZG 2 view of the same configuration
          // object.
          get { return base.CzgConfig.To<CzgConfig2>(); }
       }

       #region  Overrides of CzgConfigIntegrityManagerBase

       /// <summary>
       /// Wires every handler in this class to its source event. All subscriptions come before the
       /// version return further down, so that return only skips creating the data provider.
       /// BlockList_BlockBitCountChanged is the one handler attached conditionally here: only when
       /// the LZG version is at least 5.0.0.0.
       /// </summary>
       protected override void OnAttachingToConfig()
       {
          var upaskSettings = CzgConfig.UpaskSettings;
          // The same two rename handlers are attached again to UpaskDigitalSettings lower down, so
          // they must find the matrix row by signal equality and not by which settings object
          // raised the event.
          upaskSettings.Receiver.Signals.SignalNameChangedEventHandler += upaskSettings_ReceiverSignalNameChanged;
          upaskSettings.Transmitter.Signals.SignalNameChangedEventHandler += upaskSettings_TransmitterSignalNameChanged;

          var blocksList = CzgConfig.BlockList;
          // BlockList_BlockAdded and BlockList_BlockRemoved carry most of the matrix, interface
          // and protocol bookkeeping for blocks.
          blocksList.ElementAddedTrigger += BlockList_BlockAdded;
          blocksList.ElementRemovedTrigger += BlockList_BlockRemoved;
          if (CzgConfig.LZGConfig.LZGVersion >= (Version.CZGVersion)"5.0.0.0")
          {
             blocksList.BlockBitCountChanged += BlockList_BlockBitCountChanged;
          }
          blocksList.BlockBitNameChangedTrigger += blocksList_BlockBitNameChanged;
          // A cassette change and a change of reception-circuit block order both lead to
          // SortReceptCircuitImoses, each under its own condition.
          blocksList.BlockCassetteChangedTrigger += blocksList_BlockCassetteChanged;
          blocksList.ReceptCircuitListChangedTrigger += blocksList_ReceptCircuitBlocksOrderChangedTrigger;

          var cabinetInputs = CzgConfig.DigitalCabinetInputList;
          cabinetInputs.ElementRemovedTrigger += cabinetInputList_DigitalCabinetInputRemoved;

          var protects = CzgConfig.ProtectList;
          protects.ElementAddedTrigger += protectList_ProtectAdded;
          protects.ElementRemovedTrigger += protectList_ProtectRemoved;
          protects.ProtectNameChangedTrigger += protectList_ProtectNameChanged;
          protects.ProtectOutputUsingChangedTrigger += protectList_ProtectOutputUsingChanged;
          protects.ElementCzgParamenterChangedTrigger += protectList_ElementCzgParamenterChangedTrigger;

          var chains = CzgConfig.ChainList;
          chains.ElementRemovedTrigger += chainList_ElementRemovedTrigger;
          // Three handlers react to chain removal: chainList_ElementRemovedTrigger clears protect
          // input bindings, ChainListOnChainRemoving clears switch phase vectors, and
          // ChainListOnChainRemoved revalidates switch vectors.
          chains.ChainRemoving += ChainListOnChainRemoving;
          chains.ChainRemoved += ChainListOnChainRemoved;

          var matrix = CzgConfig.Matrix;
          // Row removal from the matrix drives cleanup of references to the removed Imos in
          // protects, service signal assignment and user commands.
          matrix.ElementRemovedTrigger += matrix_ElementRemovedTrigger;

          CzgConfig.Soft.WorkingFrequencyChangedEvent += SoftOnWorkingFrequencyChangedEvent;

          CzgConfig.FlexLogicUsableChanged += CzgConfigOnFlexLogicUsableChanged;
          // A change of the logic file name recomputes UseFlexLogic, and the
          // FlexLogicUsableChanged subscription above reacts to the resulting flag.
          CzgConfig.Project.LogicFileNameChanged += LogicFileNameChanged;

          // Added and removed wave-fault line parameters insert or delete CzgWaveFaultLinesSignal
          // rows. FunctionalityCodeChanged rebuilds or drops those rows as a whole.
          CzgConfig.WaveFaultLocationParameters.ParametersLinesAdded += ParametersLines_Added;
          CzgConfig.WaveFaultLocationParameters.ParametersLinesRemoved += ParametersLines_Removed;
          CzgConfig.Client.FunctionalityCodeEventHandler += FunctionalityCodeChanged;

          CzgConfig.UpaskDigitalSettings.Receiver.Signals.SignalNameChangedEventHandler +=
              upaskSettings_ReceiverSignalNameChanged;
          CzgConfig.UpaskDigitalSettings.Transmitter.Signals.SignalNameChangedEventHandler +=
              upaskSettings_TransmitterSignalNameChanged;

          if (CzgConfig.LZGConfig.LZGVersion < (Version.CZGVersion) "4.1.0.9") return;

          // DP
          CzgConfig.DataProvider = new CzgConfig2DataProvider(CzgConfig);
          // A new provider is created on each attach and then attached to or linked with the IED
          // data provider through DataProviderContainer.AttachOrLink.
          DataProviderContainer.AttachOrLink(CzgConfig.DataProvider, CzgConfig.IEDDataProvider);
       }

       #endregion

       #region FlexLogic

       /// <summary>
       /// Начилие файла логики
       /// </summary>
       private void LogicFileNameChanged(object sender, CzgEventArgs czgEventArgs)
       {
          // UseFlexLogic becomes true whenever FlexLogicFileName is neither null nor empty, and
          // false otherwise. Adding or removing the flex elements is left to
          // CzgConfigOnFlexLogicUsableChanged.
          CzgConfig.UseFlexLogic = !String.IsNullOrEmpty(CzgConfig.Project.FlexLogicFileName);
       }

       /// <summary>
       /// Подключение/отключение FlexLogic
       /// </summary>
       private void CzgConfigOnFlexLogicUsableChanged(object sender, EventArgs eventArgs)
       {
          // When enabled, creates flex logic elements, 128 flex matrix rows and 16 flex off-matrix
          // outputs. When disabled, removes every logic element, matrix row and off-matrix entry
          // whose IsFlex is true. The IsFlex flag set during creation is the only thing the
          // removal branch uses to find them.
          if (CzgConfig.UseFlexLogic)
          {
             // Each collection is batched inside try/finally, so EndBatchChanging is reached even
             // if an Add throws part way through.
             CzgConfig.LogicElements.BeginBatchChanging();
             try
             {
                // The number of elements of each kind comes from LZGConfig.DescriptionUstLE for
                // its LogicElementTypes key, and indices from 1.UpTo form names such as DT1, DT2.
                // Every element is marked IsFlex = true so the disable branch can find it, and
                // IsUseInFlexLogic starts false.
                foreach (var index in 1.UpTo(CzgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.DT])) // DTx
                {
                   CzgConfig.LogicElements.Add(new Delay(DelayType.Work)
                   {
                      Name = $"DT{index}",
                      IsFlex = true,
                      IsUseInFlexLogic = false
                   });
                }
                // Counters are keyed by LogicElementTypes.CH in the LZG description but are named
                // with the DC prefix.
                foreach (var index in 1.UpTo(CzgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.CH])) // DCx
                {
                   CzgConfig.LogicElements.Add(new Counter()
                   {
                      Name = $"DC{index}",
                      IsFlex = true,
                      IsUseInFlexLogic = false
                   });
                }
                foreach (var index in 1.UpTo(CzgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.GEN])) // Genх
                {
                   CzgConfig.LogicElements.Add(new PulseGenerator
                   {
                      Name = $"Gen{index}",
                      IsFlex = true,
                      IsUseInFlexLogic = false
                   });
                }
                // Monostable elements are created with MonostableConstantType.Interrupted and
                // named TMOI plus the index.
                foreach (var index in 1.UpTo(CzgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.TMO])) // ТМОIх
                {
                   CzgConfig.LogicElements.Add(new MonostableConstant(MonostableConstantType.Interrupted)
                   {
                      Name = $"TMOI{index}",
                      IsFlex = true,
                      IsUseInFlexLogic = false
                   });
                }
                foreach (var index in 1.UpTo(CzgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.VXN])) // VXNx
                {
                   CzgConfig.LogicElements.Add(new ProgramLining
                   {
                      Name = $"VXN{index}",
                      IsFlex = true,
                      IsUseInFlexLogic = false
                   });
                }
                // The name prefix is CHrom, written with a lowercase r, unlike the CHRom type key.
                foreach (var index in 1.UpTo(CzgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.CHRom])) // CHRomх
                {
                   CzgConfig.LogicElements.Add(new ChRom
                   {
                      Name = $"CHrom{index}",
                      IsFlex = true,
                      IsUseInFlexLogic = false
                   });
                }
                // Falling- and rising-edge triggers are added only when the CZG version is at
                // least 4.5.0.2. Their counts still come from the LZG description like the other
                // kinds.
                if (CzgConfig.CzgVersion >= (Version.CZGVersion) "4.5.0.2")
                {
                   foreach (var index in 1.UpTo(CzgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.F_Trig]))
                   {
                      CzgConfig.LogicElements.Add(new Trigger(TriggerType.FTrig)
                      {
                         Name = $"FTrig{index}",
                         IsFlex = true,
                         IsUseInFlexLogic = false
                      });
                   }
                   foreach (var index in 1.UpTo(CzgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.R_Trig]))
                   {
                      CzgConfig.LogicElements.Add(new Trigger(TriggerType.RTrig)
                      {
                         Name = $"RTrig{index}",
                         IsFlex = true,
                         IsUseInFlexLogic = false
                      });
                   }
                }
             }
             finally
             {
                CzgConfig.LogicElements.EndBatchChanging();
             }

             CzgConfig.Matrix.BeginBatchChanging();
             try
             {
                // The number of flex matrix rows is fixed at 128 rather than read from the LZG
                // description. Each row created by AddFlexRow gets a fresh
                // CzgLogicalDiscreteSignal and an FSAddress of Flex1, Flex2 and so on.
                foreach (var index in 1.UpTo(128))
                {
                   var signal = CzgConfig.Matrix.AddFlexRow().Imos;
                   signal.DiscreteSignal = new CzgLogicalDiscreteSignal();
                   signal.FSAddress = $"Flex{index}";
                }
             }
             finally
             {
                CzgConfig.Matrix.EndBatchChanging();
             }
             CzgConfig.OffMatrix.BeginBatchChanging();
             try
             {
                foreach (var index in 1.UpTo(16))
                {
                   // Flex off-matrix outputs are named M_Flex_1 through M_Flex_16 and start with
                   // IsUseInFlexLogic false.
                   var outSignal = CzgConfig.OffMatrix.Add(string.Format("M_Flex_{0}", index), true);
                   outSignal.IsUseInFlexLogic = false;
                   // что бы суффикс _Ind не добавлялся
                   outSignal.ShortName = outSignal.Name;
                }
             }
             finally
             {
                CzgConfig.OffMatrix.EndBatchChanging();
             }
          }
          else
          {

             CzgConfig.LogicElements.BeginBatchChanging();
             try
             {
                // The flex elements are copied with ToList before removal, so the loop does not
                // enumerate the collection it is changing.
                var flexLogicElements = CzgConfig.LogicElements.Where(le => le.IsFlex).ToList();
                foreach (var flexLogicElement in flexLogicElements)
                {
                   CzgConfig.LogicElements.Remove(flexLogicElement);
                }
             }
             finally
             {
                CzgConfig.LogicElements.EndBatchChanging();
             }

             CzgConfig.Matrix.BeginBatchChanging();
             try
             {
                // Flex rows are removed by object through RemoveRow, after the same ToList
                // snapshot.
                var flexLogicImoses = CzgConfig.Matrix.ImosList.Where(imos => imos.IsFlex).ToList();
                foreach (var flexLogicImose in flexLogicImoses)
                {
                   CzgConfig.Matrix.RemoveRow(flexLogicImose);
                }
             }
             finally
             {
                CzgConfig.Matrix.EndBatchChanging();
             }

             CzgConfig.OffMatrix.BeginBatchChanging();
             try
             {
                var flexLogicOffMatrixes = CzgConfig.OffMatrix.Where(offMatr => offMatr.IsFlex).ToList();
                foreach (var flexLogicOffMatrix in flexLogicOffMatrixes)
                {
                   CzgConfig.OffMatrix.Remove(flexLogicOffMatrix);
                }
             }
             finally
             {
                CzgConfig.OffMatrix.EndBatchChanging();
             }

          }

       }

       #endregion

       private void SoftOnWorkingFrequencyChangedEvent(object sender, EventArgs eventArgs)
       {
          if (CzgConfig.CzgVersion >= (Version.CZGVersion) "4.4.0.1")
          {
             foreach (var protect in CzgConfig.ProtectList)
             {
                protect.Samples.InitializeDefaultSamples();
                protect.InitializeSampleGenerationRule();
             }
          }
       }

       #region BlockList Event Handlers

       /// <summary>
       /// Runs after a block joins the block list. Inside one matrix batch it adds output-block
       /// columns, syncs diagnostic signals and inserts one row per reception circuit at a computed
       /// position. After the batch it applies a version corrector, then a per-type switch adjusts
       /// interfaces, Ethernet ports, programmable templates and protocols.
       /// </summary>
       private void BlockList_BlockAdded(object sender, CzgElementEventArgs<CzgBlock2> e)
       {
          var block = e.Element;
          // The block is read from the event before this check, but nothing uses it until the
          // check passes.
          if (CzgConfig == null) return;

          // Для блоков ВВ с расширением добавляем сигналы матрицы к головному блоку 
          var ownerBlock = block;
          // A block is treated as an extension when its name contains
          // Features.NamePostfixExtendedBlock. Its head block from GetParentExtendedBlock then
          // supplies the label number used in the FSAddress of the new rows.
          if (block.Name.Contains(Features.NamePostfixExtendedBlock))
             ownerBlock = CzgConfig.BlockList.GetParentExtendedBlock(block as CzgDigitalInputsBlock);

          // Работа с матрицей выходов выключающих функциональных модулей
          var czgMatrix = CzgConfig.Matrix;
          czgMatrix.BeginBatchChanging();
          try
          {
             if ((CzgConfig.CzgVersion < (Version.CZGVersion) "5.0.0.0" || block.LzgName != "VInput")
                 && block.IsMatrixOutputBlock)
             {
                czgMatrix.AddOutputBlock((CzgDigitalBlock) block, true);
             }

             CzgConfig.Matrix?.SyncDiagErrorAndExtStatusSignalAdded(block, true);

             // Reception rows are inserted only for blocks that have digital input circuits or
             // extended blocks. Other blocks skip straight to the batch end.
             if (block.ContainsDigitalInputCircuits || block.ExtendedBlocks.Any())
             {
                var imosList = czgMatrix.ImosList;

                // By default the rows go in front of the first ReceptCircuit group. Without such a
                // group, the position is the count of rows that are neither CP nor flex. For
                // example, 10 rows of which 2 are CP and 1 is flex, with no ReceptCircuit rows,
                // give index 7.
                var firstReceptCircuitImos = Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignal.GetListStartedByType(imosList,
                                                                                                             CzgDiscreteSignalType
                                                                                                                .ReceptCircuit)
                                                    .FirstOrDefault();

                var imosIndex = firstReceptCircuitImos?.Index ?? imosList.Count(x => !x.IsCPSignal && !x.IsFlex);
                // With AddImosSignalsToEnd the position becomes the index of the first
                // BlockStateDiagSignal row. Without one, it is one past the last non-flex, non-CP
                // row (last such row at 41 gives 42), or 0 if there is none. Because + binds
                // tighter than ??, a missing last row yields null and falls through to 0.
                if (CzgConfig.AddImosSignalsToEnd)
                {
                   // если прием всех сигналов в конец идет и присутствуют сигналы готовности, 
                   // то добавлять после передатчика сигнала готовности
                   var readyImos = Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignal.GetListStartedByType(imosList,
                                                                                                   CzgDiscreteSignalType
                                                                                                      .BlockStateDiagSignal)
                                       .FirstOrDefault();
                   imosIndex = readyImos?.Index ?? imosList.Where(item => !item.IsFlex && !item.IsCPSignal).LastOrDefault()?.Index + 1 ?? 0;
                }
                var parentBlock = block as CzgDigitalBlock;
                // A block that is not a CzgDigitalBlock and has no extended blocks adds no rows.
                // The return is inside try, so the finally block still ends the batch.
                if (parentBlock == null && block.ExtendedBlocks.IsEmpty()) return;
                if (parentBlock == null) parentBlock = block.ExtendedBlocks.FirstOrDefault();

                // Circuits of extended blocks are appended after the parent's own circuits, so a
                // head block and its extensions form one consecutive run of rows.
                var extBlocksCircuits = parentBlock.ExtendedBlocks.SelectMany(x => x.Circuits).ToArray();

                int maxCount;
                // For a "VInput_OpKeys" block, when an indication block exists and the
                // operational-keys list has an entry at OperationalKey - 1, the row limit is that
                // entry's Count (OperationalKey 2 reads entry 1). Otherwise the limit is the
                // parent's CzgReceptBlockCircuit2 count plus all extended-block circuits.
                if (block.LzgBlock.Name.Equals("VInput_OpKeys") && CzgConfig.BlockList.IndicationBlock != null &&
                    CzgConfig.LZGConfig.OperationalKeysList.Count > CzgConfig.BlockList.IndicationBlock.LzgBlock.OperationalKey - 1)
                {
                   maxCount = CzgConfig.LZGConfig.OperationalKeysList[CzgConfig.BlockList.IndicationBlock.LzgBlock.OperationalKey - 1].Count;
                }
                else
                {
                   maxCount = parentBlock.Circuits.OfType<CzgReceptBlockCircuit2>().Count() + extBlocksCircuits.Length;
                }

                //для блоков виртуальных входов приемного комплекта виртуальные входы привязанные к кнопкам ШУ(блок консоли) не добавляем в матрицу 
                var vIBlock = block as CzgVirtualInputsBlock;
                // For virtual input blocks flagged IsForIndicationBlock, the limit is reduced by
                // the number of existing rows whose direct reception signal points at a circuit of
                // any "VInput_OpKeys" block. For example, a limit of 32 with 8 such rows leaves
                // 24.
                if (vIBlock != null && vIBlock.IsForIndicationBlock)
                {
                   var opKeysBlockNames = CzgConfig.BlockList.Where(x => x.LzgName.Equals("VInput_OpKeys"))
                       .Select(b => (CzgDigitalBlock) b).OrderBy(x => x.Name).ToList();
                   // все сигналы строки матрицы, кот. привязанны к кнопкам ШУ
                   var imosesLinkedToOperationalKeys = czgMatrix.ImosList.Count(ims => ims.DiscreteSignal is CzgReceptCircuitDirectDiscreteSignal &&
                                                                                       opKeysBlockNames.SelectMany(b => b.Circuits).Contains(((CzgReceptCircuitDirectDiscreteSignal) ims.DiscreteSignal).ReceptCircuit));
                   maxCount = maxCount - imosesLinkedToOperationalKeys;
                }

                // добвляем сигналы блока дискретных входов в конец группы сигналов приема
                var startIdx = 0;
                // A block without a label number gets the smallest positive x such that no row's
                // FSAddress contains the prefix followed by x, compared ordinally as a substring.
                // Rows labelled 1 and 2 give 3. Because the match is a substring, an address with
                // label 12 also makes 1 count as taken.
                if (block.BlockNumberForLabel == 0)
                   block.BlockNumberForLabel = Enumerable.Range(1, Int32.MaxValue)
                                                         .FirstOrDefault(x => czgMatrix.ImosList.All(ims =>
                                                                                                        ims.FSAddress.IndexOf(string.Format("{0}{1}",
                                                                                                                                            Resources.
                                                                                                                                               ImosFSAddressPrefix, x),
                                                                                                                             StringComparison.Ordinal) < 0));

                // Rows are inserted at consecutive positions by post-incrementing imosIndex, and
                // the loop stops once maxCount rows are added. With parentBlock set, the FSAddress
                // suffix is startIdx + 1, so the third row of a block labelled 3 gets the prefix
                // followed by 3.3.
                foreach (var circuit in parentBlock.Circuits.Concat(extBlocksCircuits).OfType<CzgReceptBlockCircuit2>())
                {
                   if (startIdx >= maxCount) // number of receiver signals by bitline limit
                      break;
                   var row = czgMatrix.InsertRow(imosIndex++, false).Imos;
                   row.Name = circuit.Name;
                   row.DiscreteSignal = new CzgReceptCircuitDirectDiscreteSignal(circuit);
                   row.FSAddress = $"{Resources.ImosFSAddressPrefix}{ownerBlock?.BlockNumberForLabel}.{(parentBlock == null ? circuit.InputIndex : startIdx) + 1}";
                   startIdx++;

                   if (CzgConfig.CzgVersion >= (Version.CZGVersion) "4.5.0.0")
                   {
                      if (row.ImosSignalSeriousness == ImosSignalSeriousness.None)
                         row.ImosSignalSeriousness = ImosSignalSeriousness.Warning;

                      var evt = row.RegistratorEvent;
                      if (evt != null)
                      {
                         bool registrationStateState = CzgConfig.InterfaceList.All(intr => evt.RegistrationState.GetRegistrationEnable(intr));
                         row.TransferingToAsu = registrationStateState;
                         row.FixingInAsu &= registrationStateState;
                      }
                   }
                }

                //если не выполняется условие постоянного добавления дискретных сигналов в конец фид: ориентирован на адреса  в фид, обновляем сигналы
                if (!CzgConfig.AddImosSignalsToEnd) SortReceptCircuitImoses();
             }
          }
          finally
          {
             // Runs on every path out of the try, including the early return for blocks without
             // digital parents.
             czgMatrix.EndBatchChanging();
          }

          // Если версия более старшая корректируем
          if (CzgConfig.CzgVersion >= (Version.CZGVersion) "4.1.1.0" && !CzgConfig.Is4511Or5003)
          {
             var verCorrector = CZGConfigCorrectorAlgorithmRetriever.GetAlgorithm(CzgConfig.CzgVersion, false);
             if (verCorrector is CzgConfigCorrectorAlgorithm_4_1_1_0)
                ((CzgConfigCorrectorAlgorithm_4_1_1_0) verCorrector).SetIndicationMatrixValuesForC16(CzgConfig);
          }

          // Настройки сетевых интерфейсов
          var ethernetPortSettings = CzgConfig.Soft.TerminalNetworkSettings.EthernetPorts;
          // The cases are tested in order, so a block matched by an earlier case never reaches the
          // guarded CzgDigitalBlock case below.
          switch (block)
          {
             case CzgCpuBlock cpuBlock:
                // Обновляем интерфейсы т.к. они зависят от типа ЦП
                CzgConfig.UpdateInterfacesPresence();

                if (CzgConfig.CzgVersion < (Version.CZGVersion)"4.5.0.2")
                {
                   // Кол-во нужных портов
                   var indBlock = CzgConfig.BlockList.IndicationBlock;
                   int portCount = ethernetPortSettings.Count - 1;
                   if (indBlock != null && indBlock.LzgBlock.HasEthernet)
                      portCount -= 1;

                   int cpuPortCount = cpuBlock.LzgBlock.EthernetPortsCount - 1;
                   for (var i = 0; i < cpuPortCount; i++)
                   {
                      if (portCount >= 0)
                         ethernetPortSettings.Insert(portCount, new CzgTerminalTcpIpSettings(CzgConfig.Soft.TerminalNetworkSettings));
                      portCount++;
                   }
                }
                break;
             // An indication block with a nonzero OperationalKey adds a virtual block with Eck. It
             // adds a digital block instead only when Is4512Not5000 holds and the LZG block list
             // contains an LzgESwitchKeyBlock.
             case CzgIndicationBlock indicationBlock:
                if (indicationBlock.LzgBlock.OperationalKey != 0)
                {
                   if (!CzgConfig.Is4512Not5000 || !CzgConfig.LZGConfig.BlockList.OfType<LzgESwitchKeyBlock>().Any())
                      CzgConfig.BlockList.AddingVirtualBlockWithEck(indicationBlock);
                   else CzgConfig.BlockList.AddingDigitalBlockWithEck(indicationBlock, null);
                }

                // Обновляем интерфейсы т.к. они зависят от блоков находящихся на крейте.
                switch (CzgConfig.CzgVersion)
                {
                   case var _ when CzgConfig.CzgVersion < (Version.CZGVersion)"4.5.0.2":
                   {
                      if (indicationBlock.LzgBlock.HasUSB && indicationBlock.LzgBlock.HasEthernet)
                      {
                         CzgConfig.InterfaceList[2].Name = Resources.CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_Ethernet_USB_;
                         ethernetPortSettings.Add(new CzgTerminalTcpIpSettings(CzgConfig.Soft.TerminalNetworkSettings));
                      }
                      else if (indicationBlock.LzgBlock.HasEthernet)
                      {
                         CzgConfig.InterfaceList[2].Name = Resources.CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_ServicePortEthernet;
                         CzgConfig.InterfaceList[2].SetLzgInterface(CzgConfig.LZGConfig.InterfaceList.Ethernet);
                         ethernetPortSettings.Add(new CzgTerminalTcpIpSettings(CzgConfig.Soft.TerminalNetworkSettings));
                      }
                      else if (CzgConfig.InterfaceList.Count > 2)
                      {
                         CzgConfig.InterfaceList[2].SetLzgInterface(CzgConfig.LZGConfig.InterfaceList.Usb);
                         CzgConfig.InterfaceList[2].Name = Resources.CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_ServicePortUsb;
                      }
                   }
                      break;
                   default: //default - Обновим все интерфейсы
                      CzgConfig.UpdateInterfacesPresence();
                      break;
                }

                // включаем дополнительные поля сетевых интерфейсов usb,ip (app,ip) на время редактирования
                var serviceInterface = CzgConfig.InterfaceList.FirstOrDefault(x => x.Enable && x.LzgInterface.IsService);
                if (serviceInterface != null)
                {
                   serviceInterface.EditParamsServiceEnabled = true;
                   serviceInterface.ISTestingServiceEnabled = serviceInterface.EditParamsServiceEnabled;
                   serviceInterface.SWConfServiceEnabled = serviceInterface.EditParamsServiceEnabled;
                   if (!CzgConfig.InterfaceList.EnabledInterfaces.Any(x => x.IsDynamicEnabled)) serviceInterface.IsDynamicEnabled = true;
                }
                break;
             // Physical values are resynced, and every module's state input circuit gets the first
             // programmable value as its template, or null if the list is empty.
             case CzgSwitchgearControlBlock block1:
                CzgConfig.PhysicalValueList?.SyncValues();

                foreach (var module in block1.Modules)
                {
                   module.StateDiscreteInputCircuit.SettingsTemplate = CzgConfig.ProgrammableValues.FirstOrDefault();
                }
                break;
             // Digital blocks that support programmed inputs give each of their circuits the first
             // programmable value as settings template.
             case CzgDigitalBlock digBlock when digBlock.ProgrammedInputSupport:
                foreach (var circuit in digBlock.Circuits)
                   circuit.SettingsTemplate = CzgConfig.ProgrammableValues.FirstOrDefault();
                break;
             // Adding a Module_SmvInput SV block recomputes interfaces. When IsCpSvVersion holds
             // and the configuration has no PTP protocol yet, the first PTP protocol from the LZG
             // program protocols is added. If the LZG lists none, a NullReferenceException is
             // thrown after the matrix changes above are already done.
             case Melrevio.CZGLib.CZG2.Blocks.SV.CzgSvBlock svBlock when svBlock.LzgBlock.BlockType == LzgBlockType2.Module_SmvInput:
                CzgConfig.UpdateInterfacesPresence();

                // добавляем код протокола PTP при добавлении блока SV
                if (CzgConfigExtension.IsCpSvVersion(CzgConfig) &&
                    !CzgConfig.EthernetProtocols.Any(x => x.IsPTP))
                {
                   var ethernetProtocol = CzgConfig.LZGConfig.ProgramProtocols.FirstOrDefault(x => x.IsPTP);
                   if (ethernetProtocol == null) throw new NullReferenceException("ethernetProtocol");

                   CzgConfig.EthernetProtocols.Add(new CzgEthernetProtocol(ethernetProtocol));
                }
                break;
             // Each added wave-fault calculation block appends a protocol built from the first LZG
             // program protocol with IsWaveFaultProtocol. Removal in BlockList_BlockRemoved
             // deletes one protocol matched by IsWaveFultBlock.
             case CzgWaveFaultCalcBlock _:
                // добавляем код протокола WaveFault при добавлении блока WaveFault.
                var protocol = CzgConfig.LZGConfig.ProgramProtocols.FirstOrDefault(x => x.IsWaveFaultProtocol);
                CzgConfig.EthernetProtocols.Add(new CzgEthernetProtocol(protocol));

                break;
          }
       }

       private void BlockList_BlockBitCountChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
       {
          if (CzgConfig.CzgVersion < (Version.CZGVersion) "5.0.0.0") return;

          var block = e.Element as CzgVirtualInputsBlock;
          if (block == null || block.LzgName != "VInput") return;

          var czgMatrix = CzgConfig.Matrix;
          var imosList = czgMatrix.ImosList;

          var firstReceptCircuitImos = Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.ReceptCircuitCalculatedSignal)
                                                        .FirstOrDefault();

          // New rows go in front of the first ReceptCircuitCalculatedSignal group, a different
          // anchor from BlockList_BlockAdded. Without such a group they go at the count of non-CP,
          // non-flex rows.
          var imosIndex = firstReceptCircuitImos != null
             ? firstReceptCircuitImos.Index
             : imosList.Count(x => !x.IsCPSignal && !x.IsFlex);

          czgMatrix.BeginBatchChanging();
          try
          {
             // A circuit counts as missing when no ReceptCircuit row's direct signal refers to it.
             // The list is built before any insertion, so rows added in this loop are not
             // rechecked.
             var missingCircuits =
                 block.Circuits.Where(c => imosList.Where(ims => ims.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ReceptCircuit)
                                                   .Select(ims => ims.DiscreteSignal as CzgReceptCircuitDirectDiscreteSignal)
                                                   .All(x => !Equals(x.ReceptCircuit, c)))
                      .ToList();

             // The i-th missing circuit goes to imosIndex + i, keeping the new rows contiguous in
             // circuit order. Only Name and DiscreteSignal are set; no FSAddress is assigned here.
             for (int i = 0; i < missingCircuits.Count; i++)
             {
                var row = czgMatrix.InsertRow(i + imosIndex, false);
                row.Imos.Name = missingCircuits[i].Name;
                row.Imos.DiscreteSignal = new CzgReceptCircuitDirectDiscreteSignal(missingCircuits[i]);
             }

             var blocksCircuits =
                Enumerable.ToList<CzgDigitalBlockCircuit>(CzgConfig.BlockList.GetRealDigitalInputsBlocks.Concat(CzgConfig.BlockList.VirtualInputsBlockList)
                                                                   .SelectMany(b => b.Circuits));
             // The list of orphaned rows is fixed with ToList before removal. Each row's Index is
             // read when its turn comes, after the removals before it.
             var imosesForRemove = imosList.Where(ims => ims.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ReceptCircuit
                                                         && !blocksCircuits.Contains(((CzgReceptCircuitDirectDiscreteSignal)ims.DiscreteSignal).ReceptCircuit))
                                           .ToList();

             foreach (var ims in imosesForRemove)
                czgMatrix.RemoveRowAt(ims.Index);
          }
          finally
          {
             czgMatrix.EndBatchChanging();
          }
       }

       /// <summary>
       /// Runs after a block leaves the block list. Inside one matrix batch it drops the block's
       /// output columns, its reset-signal assignment and every matrix row tied to its reception
       /// circuits, UPASK signals or line-interface signals. Afterwards a per-type switch restores
       /// ports and interfaces and clears references other objects hold to the block or its parts.
       /// </summary>
       private void BlockList_BlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
       {
          var block = e.Element;

          // Работа с матрицей
          CzgConfig.Matrix.BeginBatchChanging();
          try
          {
             if (block.IsMatrixOutputBlock)
             {
                CzgConfig.Matrix.RemoveOutputBlock((CzgDigitalBlock) block);
             }

             // If the removed block supplied the reset signal, the assignment is cleared and the
             // bit index is set to -1.
             if (block == CzgConfig.ServiceSignalsAssignment.ResetSignalBlock)
             {
                CzgConfig.ServiceSignalsAssignment.ResetSignalBlock = null;
                CzgConfig.ServiceSignalsAssignment.ResetSignalBlockBitIndex = -1;
             }

             // Rows are removed when the block, or its first extended block, has digital input
             // circuits. A row matches when its circuit's Owner is the block itself or any of its
             // extended blocks.
             var containsReceptCircuits = block.ContainsDigitalInputCircuits ||
                                          (block.ExtendedBlocks.FirstOrDefault()?.ContainsDigitalInputCircuits ?? false);
             if (containsReceptCircuits)
             {
                var imoses = CzgConfig.Matrix.ImosList.Where(
                                                             item =>
                                                             {
                                                                var discreteSignal = item.DiscreteSignal as CzgReceptCircuitDiscreteSignal;
                                                                return discreteSignal != null &&(
                                                                    discreteSignal.ReceptCircuit.Owner == block ||
                                                                    block.ExtendedBlocks.Any(x => discreteSignal.ReceptCircuit.Owner == x));
                                                             }).ToList();
                foreach (var ims in imoses)
                   CzgConfig.Matrix.RemoveRowAt(ims.Index);
             }

             // Removing a transceiver block deletes every matrix row whose signal IsUpask, empties
             // both UPASK signal lists and then calls OnSettingChanged.
             if (block is CzgTransceiverBlock)
             {
                // корректировка матрицы выходов/входов при удалении блока передатчика/приемника
                // сигналы УПАСК
                foreach (
                    var ims in
                        CzgConfig.Matrix.ImosList.Where(item => item.DiscreteSignal?.IsUpask ?? false).ToList())
                   CzgConfig.Matrix.RemoveRowAt(ims.Index);

                // Удалим все сигналы из УПАСК.
                CzgConfig.UpaskSettings.Transmitter.Signals.RemoveAll();
                CzgConfig.UpaskSettings.Receiver.Signals.RemoveAll();
                CzgConfig.UpaskSettings.OnSettingChanged();
             }

             // Removing a digital process block also deletes every IsUpask row, empties the UPASK
             // digital signal lists and clears their transmitter, protect and receiver flags.
             if (block is CzgDigitalProcessBlock)
             {
                // корректировка матрицы выходов/входов при удалении блока УЦО
                // сигналы УПАСК
                foreach (
                    var ims in
                        CzgConfig.Matrix.ImosList.Where(item => item.DiscreteSignal?.IsUpask ?? false).ToList())
                   CzgConfig.Matrix.RemoveRowAt(ims.Index);

                // Удалим все сигналы из УПАСК.
                CzgConfig.UpaskDigitalSettings.Transmitter.Signals.RemoveAll();
                CzgConfig.UpaskDigitalSettings.Receiver.Signals.RemoveAll();
                CzgConfig.UpaskDigitalSettings.HasTransmitter = CzgConfig.UpaskDigitalSettings.HasProtect =
                                                                   CzgConfig.UpaskDigitalSettings.HasReceiver = false;
             }

             if (block is CzgLineInterfaceBlock)
             {
                // Сигналы ЛИ
                foreach (var ims in CzgConfig.Matrix.ImosList.Where(item => item.DiscreteSignal?.IsLineInterface ?? false)
                                             .ToList())
                   CzgConfig.Matrix.RemoveRowAt(ims.Index);

                // Each line interface loses all its general-parameter signals once the
                // line-interface block is gone.
                CzgConfig.UpaskInterfaceSettings.LineInterfaces.Each(x => x.GeneralParams.Signals.RemoveAll());
             }

             // синхронизация сигналов ошибок и состояния программы
             CzgConfig.Matrix?.SyncDiagErrorAndExtStatusSignalRemoved(block);
          }
          finally
          {
             CzgConfig.Matrix.EndBatchChanging();
          }

          // настройки сетевых интерфейсов
          var ethernetPortSettings = CzgConfig.Soft.TerminalNetworkSettings.EthernetPorts;
          switch (block)
          {
             // Mirrors the CPU case of BlockList_BlockAdded for versions below 4.5.0.2. Removal
             // walks backwards from Count - 2, one less when the indication block has Ethernet.
             // For example, after the 3-entry example grew to 5 entries, portCount is 5 - 2 - 1 =
             // 2, so positions 2 and then 1 are removed, which restores the original 3 entries.
             case CzgCpuBlock _:
                // обновление интерфeйсов, т.к. они зависят от типа ЦП
                CzgConfig.UpdateInterfacesPresence();

                if (CzgConfig.CzgVersion >= (Version.CZGVersion)"4.5.0.2") break;

                int portCount = ethernetPortSettings.Count - 2;
                var indBlock = CzgConfig.BlockList.IndicationBlock;
                if (indBlock != null && indBlock.LzgBlock.HasEthernet) portCount--;

                // кол-во нужных портов
                var cpuLzgBlock = ((CzgCpuBlock) block).LzgBlock;
                int cpuPortCount = cpuLzgBlock.EthernetPortsCount - 1;

                for (int i = 0; i < cpuPortCount; i++)
                {
                   ethernetPortSettings.RemoveAt(portCount);
                   portCount--;
                }
                break;
             case CzgIndicationBlock indicationBlock:
                // обновлeем интерфeйсы т.к. они зависят от блоков находящихся на крейте.
                switch (CzgConfig.CzgVersion)
                {
                   case var _ when CzgConfig.CzgVersion < (Version.CZGVersion)"4.5.0.2":
                   {
                      if (indicationBlock.LzgBlock.HasEthernet || indicationBlock.LzgBlock.HasUSB)
                      {
                         CzgConfig.InterfaceList[2].Name = Resources.CzgConfigCorrectorAlgorithm_4_4_0_0_CorrectServicePortName_ServicePortUsb;
                         CzgConfig.InterfaceList[2].SetLzgInterface(CzgConfig.LZGConfig.InterfaceList.Usb);
                         if (indicationBlock.LzgBlock.HasEthernet && ethernetPortSettings.Count > 0)
                            ethernetPortSettings.RemoveAt(ethernetPortSettings.Count - 1);
                      }
                   }
                      break;
                   default: //по умолчанию - Обновим все интерфейсы
                      CzgConfig.UpdateInterfacesPresence();
                      break;
                }

                // очистим ссылки в эл-тах защит, на удалённый блок инд.
                foreach (var protect in CzgConfig.ProtectList)
                {
                   // Every protect's WorkStateIndicationLED is cleared, whatever it pointed to.
                   protect.WorkStateIndicationLED = null;
                }

                break;
             // Cabinet outputs whose BlockCircuit belongs to the removed block lose that circuit.
             // The comparison uses the outer block variable.
             case CzgSupplyAndControlBlock block1:
                // очистим ссылки на удалённый блок КС.
                var cabinetOutputs = CzgConfig.DigitalCabinetOutputList.Where(output =>
                                                                                 output != null && output.BlockCircuit != null &&
                                                                                 output.BlockCircuit.Block == block).ToList();

                cabinetOutputs.ForEach(output => output.BlockCircuit = null);
                break;

             // The removed block's modules supply their delay inputs. If there are none, nothing
             // else is done. Protect physical inputs using one of them as SignalSource are
             // cleared, and any module in the switchgear block list whose DelaysOutRelay is one of
             // them is also cleared.
             case CzgSwitchgearControlBlock block1:
                // очистим ссылки в эл-тах защит, на удалённый блок УВ.
                var delays = block1.Modules.Select(x => x.DelaysDiscreteInput)
                                  .ToList();
                if (delays.Count <= 0) break;
                foreach (var protect in CzgConfig.ProtectList)
                {
                   foreach (var phys in protect.PhysInputs)
                   {
                      if (delays.Contains(phys.SignalSource))
                         phys.SignalSource = null;
                   }
                }

                // очистим ссылки в эл-тах блоков упр.переключения, на удалённый блок УВ.
                foreach (var switchgearControlBlock in CzgConfig.BlockList.SwitchgearControlBlockList.OfType<CzgSwitchgearControlBlock>())
                {
                   foreach (var module in switchgearControlBlock.Modules)
                   {
                      if (delays.Contains(module.DelaysOutRelay))
                         module.DelaysOutRelay = null;
                   }
                }
                break;
             // Interfaces are recomputed, and the SVID of each ASDU of the removed SV block is
             // removed from SmvBlockAddressIdentifiers. A null ASDU passes null to RemoveObj.
             case Melrevio.CZGLib.CZG2.Blocks.SV.CzgSvBlock svBlock when svBlock.LzgBlock.BlockType == LzgBlockType2.Module_SmvInput:
                CzgConfig.UpdateInterfacesPresence();

                // очищаем sv-адреса от удаленных блоков
                foreach (var asdu in svBlock.ASDUs)
                   // удалим все адреса из Sv-адресов всех конфигов
                   CzgConfig.SmvBlockAddressIdentifiers.RemoveObj(asdu?.SVID);

                break;
             // Only the first protocol with IsWaveFultBlock is removed, matching one protocol
             // appended per added block.
             case CzgWaveFaultCalcBlock _:
                // удаляем протокол WaveFault при удалении блока WaveFault.
                var protocol = CzgConfig.EthernetProtocols.FirstOrDefault(x => x.IsWaveFultBlock);

                if (protocol != null) CzgConfig.EthernetProtocols.Remove(protocol);
                break;
          }
          return;
       }

       /// <summary>
       /// When a circuit of a block with digital input circuits is renamed, its direct reception
       /// row takes the new name. FSAddress gets the new name only if it was empty: a row with no
       /// FSAddress renamed to "K1" gets both Name and FSAddress "K1", while a row with an existing
       /// FSAddress keeps it.
       /// </summary>
       private void blocksList_BlockBitNameChanged(object sender, CzgObjectEventArgs<CzgDigitalBlockCircuit> e)
       {
          var circuit = e.Element;
          var owner = e.Element.Owner;
          if (owner?.ContainsDigitalInputCircuits ?? false)
          {
             // найдем соответствующую сигналу матрицу
             var matrixIndex = CzgConfig.Matrix.ImosList.FirstOrDefault(item =>
                                                                           {
                                                                              var discreteSignal =
                                                                                 item.DiscreteSignal as CzgReceptCircuitDirectDiscreteSignal;
                                                                              return discreteSignal != null &&
                                                                                     discreteSignal.ReceptCircuit == circuit;
                                                                           });
             // если она есть и имя разное то корректируем
             if (matrixIndex != null && matrixIndex.Name != circuit.Name)
             {
                if (String.IsNullOrEmpty(matrixIndex.FSAddress))
                   matrixIndex.FSAddress = circuit.Name;
                matrixIndex.Name = circuit.Name;
             }
          }
       }

       /// <summary>
       /// A cassette change of a binary input block always re-sorts the reception rows, even when
       /// AddImosSignalsToEnd is set.
       /// </summary>
       private void blocksList_BlockCassetteChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
       {
          var block = e.Element;

          if (block.BlockType == LzgBlockType2.Module_BinaryInput)
          {
             SortReceptCircuitImoses();
          }
       }

       /// <summary>
       /// Unlike the cassette handler, a change of reception block order re-sorts only when
       /// AddImosSignalsToEnd is off.
       /// </summary>
       private void blocksList_ReceptCircuitBlocksOrderChangedTrigger(object sender, EventArgs e)
       {
          if (CzgConfig == null || CzgConfig.AddImosSignalsToEnd) return;
          SortReceptCircuitImoses();
       }
       #endregion

       #region Upask

       /// <summary>
       /// Finds the first row whose receiver signal Equals the renamed signal and copies SignalName
       /// into the row name. A missing matrix, a missing list, a null signal or no matching row
       /// leaves everything unchanged.
       /// </summary>
       private void upaskSettings_ReceiverSignalNameChanged(object sender, CzgElementEventArgs<UpaskReceiverSignal> e)
       {
          var signal = e.Element;
          if (CzgConfig?.Matrix?.ImosList == null || signal == null) return;

          var matrixIndex = CzgConfig.Matrix.ImosList.FirstOrDefault(ims =>
                                                                        {
                                                                           var sig = ims.DiscreteSignal as CzgReceiverDiscreteSignal;
                                                                           return sig != null && sig.Signal.Equals(signal);
                                                                        });
          if (matrixIndex == null) return;
          matrixIndex.Name = signal.SignalName;
       }

       /// <summary>
       /// Transmitter counterpart of the receiver handler above. It matches rows through
       /// CzgTransmitterDiscreteSignal instead.
       /// </summary>
       private void upaskSettings_TransmitterSignalNameChanged(object sender, CzgElementEventArgs<UpaskTransmitterSignal> e)
       {
          var signal = e.Element;
          if (CzgConfig == null || CzgConfig.Matrix == null || CzgConfig.Matrix.ImosList == null || signal == null) return;

          var matrixIndex = CzgConfig.Matrix.ImosList.FirstOrDefault(ims =>
                                                                        {
                                                                           var sig = ims.DiscreteSignal as CzgTransmitterDiscreteSignal;
                                                                           return sig != null && sig.Signal.Equals(signal);
                                                                        });
          if (matrixIndex == null) return;
          matrixIndex.Name = signal.SignalName;
       }
       #endregion

       #region CabinetInputList

       /// <summary>
       /// Every reception circuit that referred to the removed cabinet input loses that reference.
       /// </summary>
       private void cabinetInputList_DigitalCabinetInputRemoved(object sender, CzgElementEventArgs<CzgDigitalCabinetInput> e)
       {
          foreach (var item in CzgConfig.BlockList.ReceptCircuits)
             if (item.DigitalCabinetInput == e.Element) item.DigitalCabinetInput = null;
       }
       #endregion

       #region ProtectList

       /// <summary>
       /// Inserts an on/off row for a new protect, followed by one row per used output, at
       /// consecutive positions. The rows go after the last protect-related row, then after the
       /// last button key row, then at the start of the LogicalSignal group, then after the last
       /// non-CP row, otherwise at 0. With AddImosSignalsToEnd they go after the last non-flex,
       /// non-CP row instead.
       /// </summary>
       private void protectList_ProtectAdded(object sender, CzgElementEventArgs<CzgProtect2> e)
       {
          var protect = e.Element;
          if (CzgConfig == null) return;
          var czgMatrix = CzgConfig.Matrix;
          var imosList = czgMatrix.ImosList;

          // Skip drops as many leading rows as there are button or service rows anywhere, then the
          // search runs from the end. For example, with button and service rows at 0 to 4, protect
          // outputs at 5 to 9 and a logical row at 10, row 9 is found, so the new rows start at
          // 10.
          var lastProtectOutputImos = imosList.Skip(imosList.Count(x =>
                                                                      x.DiscreteSignal != null &&
                                                                      x.DiscreteSignal.SignalType.In(
                                                                                                     CzgDiscreteSignalType.ButtonEckKeySignal,
                                                                                                     CzgDiscreteSignalType.ButtonLcdEckKeySignal,
                                                                                                     CzgDiscreteSignalType.ServiceSignal)))
                                              .Where(item => item.DiscreteSignal != null).Reverse()
                                              .FirstOrDefault(
                                                              item =>
                                                              item.DiscreteSignal.SignalType.In(
                                                                                                CzgDiscreteSignalType.ProtectOnOff,
                                                                                                CzgDiscreteSignalType.ProtectOutput,
                                                                                                CzgDiscreteSignalType.ProtectCalculatedSignal,
                                                                                                CzgDiscreteSignalType.ServiceSignal,
                                                                                                CzgDiscreteSignalType
                                                                                                   .InstrumentMovementOutput,
                                                                                                CzgDiscreteSignalType.ParametersLineSignal));
          if (lastProtectOutputImos == null)
          {
             // Если в матрице нет сигналов защит, то ищем в матрице последний сигнал КП/КН
             lastProtectOutputImos = imosList.LastOrDefault(
                                                            x =>
                                                            x.DiscreteSignal != null &&
                                                            x.DiscreteSignal.SignalType.In(
                                                                                           CzgDiscreteSignalType.ButtonEckKeySignal,
                                                                                           CzgDiscreteSignalType.ButtonLcdEckKeySignal));
          }

          var firstImosIndex = lastProtectOutputImos?.Index + 1 ??
                               Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.LogicalSignal)
                                    .FirstOrDefault()?.Index ??
                               imosList.LastOrDefault(item => !item.IsCPSignal)?.Index + 1 ?? 0;


          if (CzgConfig.AddImosSignalsToEnd)
          {
             var readyImos = imosList.LastOrDefault(item => !item.IsFlex && !item.IsCPSignal);
             firstImosIndex = readyImos?.Index + 1 ?? 0;
          }

          CzgMatrixRow2 row = czgMatrix.InsertRow(firstImosIndex++, false);
          var im = row.Imos;
          // The on/off row takes its PreferredName. Each output row also copies that name into
          // OscillographyControlSignalName.
          im.DiscreteSignal = new CzgProtectOnOffDiscreteSignal(protect);
          im.Name = im.PreferredName;

          foreach (var prOutput in protect.Outputs.UsedOutputs)
          {
             row = czgMatrix.InsertRow(firstImosIndex++, false);
             im = row.Imos;
             im.DiscreteSignal = new CzgProtectOutputDiscreteSignal(prOutput);
             im.Name = im.OscillographyControlSignalName = im.PreferredName;
          }

          // Addresses of the protect's rows are recomputed after all its rows exist. Physical
          // values are resynced only if the protect has physical outputs.
          CzgConfig.Matrix.UpdateProtectImosesAddresses(protect);

          if (protect.PhysOutputs.Count > 0)
             CzgConfig.PhysicalValueList?.SyncValues();
       }

       /// <summary>
       /// Removes every row whose CzgProtectDiscreteSignal belongs to the removed protect, and
       /// removes each such Imos from every discrete IEC 61850 data set. After the batch,
       /// switchgear modules whose DelaysOutRelay is one of the protect's physical outputs are
       /// cleared.
       /// </summary>
       private void protectList_ProtectRemoved(object sender, CzgElementEventArgs<CzgProtect2> e)
       {
          var protect = e.Element;
          var czgMatrix = CzgConfig.Matrix;
          czgMatrix.BeginBatchChanging();
          try
          {
             // The row list is copied before the loop because rows are removed while iterating.
             foreach (var imos in czgMatrix.ImosList.ToList())
             {
                var sig = imos.DiscreteSignal as CzgProtectDiscreteSignal;
                if (sig == null || sig.Protect != protect) continue;
                czgMatrix.RemoveRowAt(imos.Index);

                //УДаляем сигналы из наборов данных матрицей, привязанных к удаленной защите
                var dataSignalItems = CzgConfig.Iec61850Settings.DataSets.Where(ds => ds.DataSetType == IecDataSetType.Discrete)
                                               .SelectMany(dataSet => dataSet.Signals.Select(s => s.Signal).OfType<CzgImos2>())
                                               .Where(signal => signal == imos).ToList();

                dataSignalItems.ForEach(signal => CzgConfig.Iec61850Settings.DataSets
                                                          .Where(ds => ds.DataSetType == IecDataSetType.Discrete)
                                                          .ToList().ForEach(ds => ds.Remove(signal)));
             }

          }
          finally
          {
             czgMatrix.EndBatchChanging();
          }

          if (protect.PhysOutputs.Count > 0)
          {
             var switchBlocks = CzgConfig.BlockList.SwitchgearControlBlockList.OfType<CzgSwitchgearControlBlock>();
             foreach (var switchBlock in switchBlocks)
             {
                foreach (var module in switchBlock.Modules)
                {
                   if (protect.PhysOutputs.Contains(module.DelaysOutRelay))
                      module.DelaysOutRelay = null;
                }
             }
          }
       }

       /// <summary>
       /// For each row of the renamed protect, the old ProtectName is replaced only where it starts
       /// the row name, and is escaped so it matches literally. With old name "P1" and new "P2",
       /// "P1 Start" becomes "P2 Start", while "Trip P1" is left alone. The signal then stores the
       /// new name so the next rename matches it.
       /// </summary>
       private void protectList_ProtectNameChanged(object sender, CzgElementEventArgs<CzgProtect2> e)
       {
          var protect = e.Element;
          var matrixSignals = CzgConfig.Matrix.ImosList
                                       .Where(item => item.DiscreteSignal is CzgProtectDiscreteSignal &&
                                                      ((CzgProtectDiscreteSignal) item.DiscreteSignal).Protect == protect);
          foreach (var matrixSignal in matrixSignals)
          {
             var discreteSignal = (CzgProtectDiscreteSignal) matrixSignal.DiscreteSignal;
             //Только для дискретных сигналов, что бы не попал OscillographyControlSignalName
             matrixSignal.Name = Regex.Replace(matrixSignal.Name, "^" + Regex.Escape(discreteSignal.ProtectName), protect.Name);
             discreteSignal.ProtectName = protect.Name;
          }

          if (CzgConfig.CzgVersion >= (Version.CZGVersion) "4.1.1.0")
          {
             CzgConfig.Matrix.UpdateProtectImosesAddresses(protect);
          }

          if(protect.WorkStateIndicationLED != null)
          {
             protect.WorkStateIndicationLED.Name = protect.Name;
          }
       }

       private void protectList_ProtectOutputUsingChanged(object sender, CzgObjectEventArgs<CzgProtectOutput2> e)
       {
          var protectOutput = e.Element;
          var czgMatrix = CzgConfig.Matrix;
          var imosList = czgMatrix.ImosList;
          var protect = protectOutput.Protect;
          // Returning here happens before the batch is opened.
          if (protect == null) return;
          czgMatrix.BeginBatchChanging();
          if (protectOutput.Used)
          {
             var imos =
                 imosList.First(item => (item.DiscreteSignal as CzgProtectDiscreteSignal)?.Protect == protectOutput.Protect);
             // Used is already true at this point, so the output is in UsedOutputs and IndexOf
             // returns its position there.
             int imosIndex = imos.Index + 1 + protect.Outputs.UsedOutputs.IndexOf(protectOutput);

             var row = czgMatrix.InsertRow(imosIndex, false);
             var im = row.Imos;
             im.DiscreteSignal = new CzgProtectOutputDiscreteSignal(protectOutput);
             im.Name = im.PreferredName;
             im.FSAddress = protectOutput.FSAddress;
          }
          else
          {
             var imos = imosList.FirstOrDefault(
                                                item =>
                                                (item.DiscreteSignal as CzgProtectOutputDiscreteSignal)?.ProtectOutput == protectOutput);
             if (imos != null) czgMatrix.RemoveRowAt(imos.Index);
          }
          if (CzgConfig.CzgVersion < (Version.CZGVersion) "4.1.1.0")
          {
             czgMatrix.UpdateProtectImosesAddresses(protectOutput.Owner.Owner);
          }
          czgMatrix.EndBatchChanging();
       }

       /// <summary>
       /// Reacts only to changes of the protect's WorkStateIndicationLed parameter with an LED set.
       /// The LED takes the protect name and is locked against signal-setting changes. Its column
       /// is cleared and then the protect's on/off row is marked true in it.
       /// </summary>
       private void protectList_ElementCzgParamenterChangedTrigger(object sender, CzgElementParameterValueChangedEventArgs<ICzgElement, ICzgParameter> e)
       {
          var protect = e.Element.To<CzgProtect2>();

          if (e.CZGParameter == protect.WorkStateIndicationLed_Param)
          {
             if (protect.WorkStateIndicationLED != null)
             {
                protect.WorkStateIndicationLED.Name = protect.Name;
                protect.WorkStateIndicationLED.SignalSettingChangeEnabled = false;

                var czgMatrix = CzgConfig.Matrix;
                var imos = czgMatrix.ImosList.Where(item => item.DiscreteSignal != null &&
                                                            item.DiscreteSignal.SignalType
                                                                == CzgDiscreteSignalType.ProtectOnOff &&
                                                            ((CzgProtectDiscreteSignal) item.DiscreteSignal).Protect == protect).FirstOrDefault();
                if (imos != null)
                {
                   if (CzgConfig.CzgVersion >= (Version.CZGVersion) "4.5.0.7")
                      if (!CzgConfig.SettingSuiteList.CommonMatrixForAllSettingGroups 
                         && CzgConfig.SettingSuiteList.Count > 1)
                      {
                         for (int i = 0; i < CzgConfig.SettingSuiteList.Count; i++)
                         {
                            czgMatrix.ClearColumnValues(protect.WorkStateIndicationLED,
                                                        CzgConfig.CzgVersion >= (Version.CZGVersion) "4.1.1.0" ? new Func<CzgImos2, bool>(row => row.Index != 15) : row => true, i);
                         }
                      }

                   czgMatrix.ClearColumnValues(protect.WorkStateIndicationLED,
                                               CzgConfig.CzgVersion >= (Version.CZGVersion) "4.1.1.0" ? new Func<CzgImos2, bool>(row => row.Index != 15) : row => true, -1);

                   // Same per-group condition as the clearing above. The on/off row's cell in the
                   // LED column is set true per group, then once with the default index.
                   if (CzgConfig.CzgVersion >= (Version.CZGVersion) "4.5.0.7")
                      if (!CzgConfig.SettingSuiteList.CommonMatrixForAllSettingGroups 
                         && CzgConfig.SettingSuiteList.Count > 1)
                      {
                         for (int i = 0; i < CzgConfig.SettingSuiteList.Count; i++)
                         {
                            czgMatrix.SetMatrixValue(imos, protect.WorkStateIndicationLED, true, i);
                         }
                      }
                   czgMatrix.SetMatrixValue(imos, protect.WorkStateIndicationLED, true);
                }
             }
          }
       }

       #endregion

       #region ChainList

       /// <summary>
       /// Protect inputs bound to the removed chain lose their Binding. The query only reads
       /// Binding to filter, so clearing it during iteration does not alter the enumerated input
       /// list.
       /// </summary>
       private void chainList_ElementRemovedTrigger(object sender, CzgElementEventArgs<CzgChain2> e)
       {
          var protects = CzgConfig.ProtectList;

          var chainPhase = e.Element;

          var protectInputList = protects.SelectMany(item => item.Inputs)
                                         .Where(protectInput => protectInput.Binding == chainPhase);

          foreach (var protectInput in protectInputList)
          {
             protectInput.Binding = null;
          }
       }

       /// <summary>
       /// Removes the chain from the SwitchVectors of every phase of every switch.
       /// </summary>
       private void ChainListOnChainRemoving(object sender, CzgElementEventArgs<CzgChain2> czgElementEventArgs)
       {
          //очищаем векторные групппы коммутационных аппаратов перед удалением векторной группы
          foreach (CZGSwitch czgSwitch in CzgConfig.SwitchList)
          {
             foreach (CZGSwitchPhase czgSwitchPhase in czgSwitch.Phases)
             {
                czgSwitchPhase.SwitchVectors.Remove(czgElementEventArgs.Element);
             }
          }
       }

       /// <summary>
       /// Runs only when IsMergeSwitchResource is set. Each switch then revalidates its vectors
       /// against the current chains.
       /// </summary>
       private void ChainListOnChainRemoved(object sender, CzgElementEventArgs<CzgChain2> czgElementEventArgs)
       {
          //синхронизация векторных групппы выключателей и одноименных ресурсов приёмного устройства + ПС
          if (CzgConfig.SwitchControls.IsMergeSwitchResource) 
             CzgConfig.SwitchList.ToList().ForEach(sw => sw.ValidationVectorsToCurrent());
       }

       #endregion

       #region Matrix

       /// <summary>
       /// When a matrix row is removed, protect logical inputs pointing at its Imos are cleared, as
       /// is the reset-signal assignment if it used that Imos. When DIU is supported, matrix user
       /// commands equal to that Imos are removed as well.
       /// </summary>
       private void matrix_ElementRemovedTrigger(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
       {
          // Очистка ссылок на удаляемый сигнал
          foreach (var logInput in CzgConfig.ProtectList.SelectMany(x => x.LogicalInputs)
                                            .Where(x => x.IMOS == e.Element.Imos).ToArray())
             logInput.IMOS = null;

          if (e.Element.Imos == CzgConfig.ServiceSignalsAssignment.ResetSignalImos)
             CzgConfig.ServiceSignalsAssignment.ResetSignalImos = null;

          // Удаляем пользовательские команды, ссылающиеся на удаляемый сигнал
          if (CzgConfigExtension.DIUSupported(CzgConfig))
          {
             var userCommands = CzgConfig.UpaskInterfaceSettings.MatrixCommand.UserCommands
                                         .Where(x => x.UserCommand.Equals(e.Element.Imos));
             if (userCommands.Any())
                CzgConfig.UpaskInterfaceSettings.MatrixCommand.UserCommands.RemoveAll(x => userCommands.Contains(x));
          }
       }

       #endregion

       #region Waveflt linesParams
       /// <summary>
       /// For RAS or RZA clients, a new line-parameter entry adds one CzgWaveFaultLinesSignal row.
       /// The row sits at the start of the AnalogInputSignal group, or at the non-CP row count, but
       /// never below the LZG service signal count. Analog rows starting at 40 with 25 service
       /// signals give 40, and a start of 10 gives 25. The line index is ParametersLines.Count - 1.
       /// </summary>
       private void ParametersLines_Added(object sender, CzgElementEventArgs<ParametersLinesModel> e)
       {
          if (CzgConfig == null || !CzgConfig.Client.IsRASOrRZA) return;
          //Добавление в матрицу сигналов окончания расчетов 
          var czgMatrix = CzgConfig.Matrix;
          czgMatrix.BeginBatchChanging();
          var firstImos = Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignal.GetListStartedByType(czgMatrix.ImosList, CzgDiscreteSignalType.AnalogInputSignal)
                                           .FirstOrDefault();
          var imosIndex = firstImos?.Index ?? czgMatrix.ImosList.Count(x => !x.IsCPSignal);

          var maxCode = Math.Max(imosIndex, CzgConfig.LZGConfig.ServiceSignalList.Count);
          var row = czgMatrix.InsertRow(maxCode++, false);

          row.Imos.DiscreteSignal = new CzgWaveFaultLinesSignal(CzgConfig.WaveFaultLocationParameters.ParametersLines.Count - 1);
          // Name, oscillography control name and FSAddress all take the signal's GroupNumber.
          row.Imos.Name = row.Imos.OscillographyControlSignalName = row.Imos.FSAddress = row.Imos.DiscreteSignal.GroupNumber;

          czgMatrix.EndBatchChanging();
       }
       /// <summary>
       /// For RAS or RZA clients, removes the last CzgWaveFaultLinesSignal row in the matrix,
       /// whichever line entry was removed.
       /// </summary>
       private void ParametersLines_Removed(object sender, CzgElementEventArgs<ParametersLinesModel> e)
       {
          if (CzgConfig == null || !CzgConfig.Client.IsRASOrRZA) return;
          var czgMatrix = CzgConfig.Matrix;
          czgMatrix.BeginBatchChanging();
          var imosToDelete = czgMatrix.ImosList.LastOrDefault(x => x.DiscreteSignal is CzgWaveFaultLinesSignal);

          if(imosToDelete != null) czgMatrix.RemoveRowAt(imosToDelete.Index);

          czgMatrix.EndBatchChanging();
        }
       /// <summary>
       /// Does nothing unless OMP is supported. For RAS or RZA clients with at least one line
       /// entry, it inserts one row per entry from the same position as ParametersLines_Added, but
       /// only when no CzgWaveFaultLinesSignal rows exist yet, so repeated calls add no second set.
       /// In every other case all such rows are removed.
       /// </summary>
       private void FunctionalityCodeChanged(object sender, EventArgs args)
       {
          if(!CzgConfigExtension.OMPSupported(CzgConfig)) return;
          //Добавление в матрицу сигналов окончания расчетов 
          var czgMatrix = CzgConfig.Matrix;
          if (CzgConfig.Client.IsRASOrRZA && CzgConfig.WaveFaultLocationParameters.ParametersLines?.Any() == true)
          {
             var firstImos = Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignal.GetListStartedByType(czgMatrix.ImosList, CzgDiscreteSignalType.AnalogInputSignal)
                                              .FirstOrDefault();
             var imosIndex = firstImos?.Index ?? czgMatrix.ImosList.Count(x => !x.IsCPSignal);

             var maxCode = Math.Max(imosIndex, CzgConfig.LZGConfig.ServiceSignalList.Count);
             var imosToDelete = CzgConfig.Matrix.ImosList.Where(i => i.DiscreteSignal is CzgWaveFaultLinesSignal).ToList();
             czgMatrix.BeginBatchChanging();
             if (!imosToDelete.Any())
             {
                foreach (var parametersLinesModel in CzgConfig.WaveFaultLocationParameters.ParametersLines)
                {
                   var row = czgMatrix.InsertRow(maxCode++, false);

                   row.Imos.DiscreteSignal = new CzgWaveFaultLinesSignal(parametersLinesModel.LineIndex);
                   row.Imos.Name = row.Imos.OscillographyControlSignalName = row.Imos.FSAddress = row.Imos.DiscreteSignal.GroupNumber;
                }
             }
             czgMatrix.EndBatchChanging();
          }
          else
          {
             var imosToDelete = CzgConfig.Matrix.ImosList.Where(i => i.DiscreteSignal is CzgWaveFaultLinesSignal).ToList();
             if (imosToDelete.Any())
             {
                czgMatrix.BeginBatchChanging();

                foreach (var imose in imosToDelete) czgMatrix.RemoveRowAt(imose.Index);

                czgMatrix.EndBatchChanging();
             }
          }
       }
       #endregion

       #region Обработчики событий

       /// <summary>
       /// Reorders the rows of all reception circuits so they follow the order of
       /// BlockList.ReceptCircuits. The sorted rows are placed from the lowest index the group
       /// already had. Circuits without a row are skipped, and an empty result returns before any
       /// batch is opened.
       /// </summary>
       private void SortReceptCircuitImoses()
       {
          //TIP(Очередность логических сигналов) Сигналы матрицы блоков приема должны идти в очередности их расположения на кассетах и подключения в блоке
          ReadOnlyCollection<CzgReceptBlockCircuit2> receptCircuits = CzgConfig.BlockList.ReceptCircuits;

          //Получим все Imos, делая выборку только существующих
          List<CzgImos2> receptImoses = receptCircuits.Select(x => x.GetImos).Where(x => x != null).OrderBy(x => x.Index).ToList();
          CzgMatrix2 czgMatrix = CzgConfig.Matrix;
          if (receptImoses.IsEmpty()) return;

          var firstIndex = receptImoses.First().Index;
          // Rows of different circuits compare by circuit position in ReceptCircuits, and rows of
          // the same circuit compare by current index, which makes the order deterministic. The
          // comparer casts each signal to CzgReceptCircuitDiscreteSignal, so every row found
          // through GetImos must carry one.
          receptImoses.Sort(
                            (item1, item2) =>
                            {
                               //Сортируем сигналы по порядку блоков, если они буквально на соседних блоках, то сортируем по матрице.
                               var circuit1 = ((CzgReceptCircuitDiscreteSignal) item1.DiscreteSignal).ReceptCircuit;
                               var circuit2 = ((CzgReceptCircuitDiscreteSignal) item2.DiscreteSignal).ReceptCircuit;
                               if (circuit1 != circuit2) return receptCircuits.IndexOf(circuit1) - receptCircuits.IndexOf(circuit2);
                               else return item1.Index - item2.Index;
                            });

          //Сортируем Imos по индексу
          czgMatrix.BeginBatchChanging();
          for (int i = 0; i < receptImoses.Count; i++)
          {
             var imos = receptImoses[i];
             // The i-th sorted row is moved to firstIndex + i. For example, rows for circuits B at
             // 10 and A at 11, with A before B in ReceptCircuits, end up as A then B from index
             // 10.
             czgMatrix.MoveRow(imos.Index, firstIndex + i);
          }
          czgMatrix.EndBatchChanging();
       }

       #endregion

       #region Идентификаторы

       /// <summary>
       /// Runs only when user-data Ids are supported. For each kind of object, CheckNextId first
       /// receives the current maximum Id (5 for Ids 1, 2 and 5), then every object still at Id 0
       /// gets an Id from GetNewId. This order keeps new Ids in step with the Ids already present.
       /// </summary>
       public void AssignIdentifiers()
       {
          if (!CzgConfigExtension.SupportedIdInUserData(CzgConfig)) return;

          // Матрица
          CzgConfig.UserData.CheckNextId(CzgIdType.MatrixIMOS, CzgConfig.Matrix.ImosList.Maxn(i => i.Id));
          // Matrix rows get Ids only when they are not CP signals, except that slow logic outputs
          // are included.
          foreach (var imos in CzgConfig.Matrix.ImosList.Where(i => (i.Id == 0) && (!i.IsCPSignal || i.IsSlowLogicOutput)))
          {
             imos.Id = CzgConfig.UserData.GetNewId(CzgIdType.MatrixIMOS);
          }

          // Прочие сигналы
          CzgConfig.UserData
                  .CheckNextId(CzgIdType.DiscreteSignal,
                               CzgConfig.BlockList.OfType<CzgDigitalBlock>()
                                       .Aggregate(new List<int>(),
                                                  (list, next) => list.Concat(next.Circuits.OfType<CzgReceptBlockCircuit2>().Select(c => c.Id)).ToList())
                                       .Maxn(i => i));

          // Before this loop, the DiscreteSignal counter was checked against the largest
          // CzgReceptBlockCircuit2 Id over all CzgDigitalBlock instances, collected by
          // concatenating each block's circuit Ids. The loop then assigns Ids by block type, and
          // block types not listed are left as they are.
          foreach (CzgBlock2 block in CzgConfig.BlockList)
          {
             switch (block.BlockType)
             {
                case LzgBlockType2.Module_BinaryInput:
                   // Binary input blocks also cover the circuits of their extended blocks, keeping
                   // only CzgReceptBlockCircuit2 circuits without an Id.
                   var digitalInputBlock = (CzgDigitalInputsBlock) block;
                   // добавляем корректировку принятых и внешних команд
                   foreach (var circuit in digitalInputBlock.Circuits.Concat(digitalInputBlock.ExtendedBlocks.SelectMany(x => x.Circuits))
                                        .OfType<CzgReceptBlockCircuit2>().Where(c => c.Id == 0))
                      circuit.Id = CzgConfig.UserData.GetNewId(CzgIdType.DiscreteSignal);

                   break;
                case LzgBlockType2.Module_BinaryInOut:
                   var digInOutBlock = (CzgDigitalInputsOutputsBlock) block;
                   foreach (var circuit in digInOutBlock.Circuits.OfType<CzgReceptBlockCircuit2>().Where(c => c.Id == 0))
                      circuit.Id = CzgConfig.UserData.GetNewId(CzgIdType.DiscreteSignal);
                   break;
                case LzgBlockType2.Module_SwitchgearControl:
                   var switchgearControlBlock = (CzgSwitchgearControlBlock) block;
                   foreach (var circuit in switchgearControlBlock.Circuits.OfType<CzgReceptBlockCircuit2>().Where(c => c.Id == 0))
                      circuit.Id = CzgConfig.UserData.GetNewId(CzgIdType.DiscreteSignal);
                   break;
                case LzgBlockType2.Module_VInput:
                   var virtualInputList = (CzgVirtualInputsBlock) block;
                   // Virtual input circuits are taken without the CzgReceptBlockCircuit2 filter
                   // the other block types use.
                   foreach (var circuit in virtualInputList.Circuits.Where(c => c.Id == 0))
                      circuit.Id = CzgConfig.UserData.GetNewId(CzgIdType.DiscreteSignal);
                   break;
                case LzgBlockType2.Module_Control:
                   // Here `continue` moves to the next block of the outer foreach, skipping
                   // Module_Control blocks that are not CzgSupplyAndControlBlock.
                   if (!(block is CzgSupplyAndControlBlock supBlock)) continue;
                   foreach (var circuit in supBlock.Circuits.OfType<CzgReceptBlockCircuit2>().Where(c => c.Id == 0))
                      circuit.Id = CzgConfig.UserData.GetNewId(CzgIdType.DiscreteSignal);
                   break;
             }
          }

          // Защиты
          CzgConfig.UserData.CheckNextId(CzgIdType.ProtectList, CzgConfig.ProtectList.Maxn(i => i.Id));
          // Protects, calculated measurings, chains, DSP states and SSF states each follow the
          // same check-then-assign pattern with their own CzgIdType counter.
          foreach (var protect in CzgConfig.ProtectList.Where(p => p.Id == 0))
          {
             protect.Id = CzgConfig.UserData.GetNewId(CzgIdType.ProtectList);
          }

          // Расчетные измерения
          CzgConfig.UserData.CheckNextId(CzgIdType.CalculatedMeasuringList, CzgConfig.CalculatedMeasuringList.Maxn(i => i.Id));
          // Calculated measurings use the CalculatedMeasuringList counter.
          foreach (var calc in CzgConfig.CalculatedMeasuringList.Where(c => c.Id == 0))
          {
             calc.Id = CzgConfig.UserData.GetNewId(CzgIdType.CalculatedMeasuringList);
          }

          // Фазы цепочек
          CzgConfig.UserData.CheckNextId(CzgIdType.ChainList, CzgConfig.ChainList.Maxn(i => i.Id));
          // Chains use the ChainList counter.
          foreach (var chain in CzgConfig.ChainList.Where(c => c.Id == 0))
          {
             chain.Id = CzgConfig.UserData.GetNewId(CzgIdType.ChainList);
          }

          // Состояния ДСП
          CzgConfig.UserData.CheckNextId(CzgIdType.DSP, CzgConfig.DspStates.Maxn(i => i.Id));
          // DSP states use the DSP counter.
          foreach (var state in CzgConfig.DspStates.Where(s => s.Id == 0))
          {
             state.Id = CzgConfig.UserData.GetNewId(CzgIdType.DSP);
          }

          // Состояния ВС
          CzgConfig.UserData.CheckNextId(CzgIdType.SSF, CzgConfig.SSFStates.Maxn(i => i.Id));
          // SSF states use the SSF counter.
          foreach (var sfState in CzgConfig.SSFStates.Where(s => s.Id == 0))
          {
             sfState.Id = CzgConfig.UserData.GetNewId(CzgIdType.SSF);
          }
       }

       /// <summary>
       /// Метод для отображения информации для отладки
       /// </summary>
       public int EmptyIdentifiersCount()
       {
          // Adds up the objects whose Id is still 0 across the same collections. The matrix part
          // counts every row, CP rows included, and circuits come from
          // GetRealDigitalInputCircuits, so the total can stay above zero after AssignIdentifiers.
          return CzgConfig.Matrix.ImosList.Count(i => i.Id == 0) + CzgConfig.BlockList.GetRealDigitalInputCircuits.OfType<CzgReceptBlockCircuit2>().Count(c => c.Id == 0)
                 + CzgConfig.ProtectList.Count(p => p.Id == 0) + CzgConfig.CalculatedMeasuringList.Count(c => c.Id == 0)
                 + CzgConfig.ChainList.Count(c => c.Id == 0) + CzgConfig.DspStates.Count(s => s.Id == 0)
                 + CzgConfig.SSFStates.Count(s => s.Id == 0);
       }

       #endregion

    }
}
