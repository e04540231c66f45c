/*
 * Adds the next configuration-load step on top of the 4_5_1_2 loader. After everything the
 * inherited chain registers, it pairs further sections with their readers: the digital processing
 * settings, the line-interface command matrix, each line interface's parameter groups, the
 * settlement-cycle data, the IEC 104 command and client lists, and the operational-control
 * settings. Other overrides replace the readers that the inherited chain uses for slow-logic
 * inputs and outputs, matrix, blocks, interfaces, IEC 61850 data sets and report blocks,
 * registrator, switch controls and control-mode source. The 4_5_1_2 loader had already replaced
 * several of these. Every factory builds a new reader on each call.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Algorithms;
namespace Melrevio.CZGLib.CZG2
{
   internal class CzgConfigLoadAlgorithm_4_5_1_3 : CzgConfigLoadAlgorithm_4_5_1_2
   {
      protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
      {
         // Calling base first keeps all sections of the earlier steps, including those added by
         // 4_5_1_2, ahead of the ones added here.
         base.BuildConfigLoadAlogrithm(reader, config);

         // Every target below is reached through a chain of properties on config.
         // UpaskDigitalSettings, its Receiver and Transmitter, UpaskInterfaceSettings,
         // SettlementCycle and OperationalControlSettings must therefore be non-null when this
         // runs, or the property access itself throws a NullReferenceException.
         AddLoadingComponent(config.UpaskDigitalSettings.DigitalProcessParams, GetDigitalReceiverSettingsLoadAlgorithm());
         AddLoadingComponent(config.UpaskDigitalSettings.Receiver.Signals, GetDigitalReceiverSignalListLoadAlgorithm());
         AddLoadingComponent(config.UpaskDigitalSettings.Transmitter.Signals, GetDigitalTransmitterSignalListLoadAlgorithm());
         AddLoadingComponent(config.UpaskDigitalSettings.DigitalProcessAutoParams, GetDigitalProcessAutoParamsLoadAlgorithm());
         AddLoadingComponent(config.UpaskDigitalSettings.HfProtect, GetDigitalProtectParamsLoadAlgorithm());
         // Receiver is registered here as a whole, after its Signals list was registered on its
         // own. The receiver object and its signal list are therefore loaded by two different
         // readers.
         AddLoadingComponent(config.UpaskDigitalSettings.Receiver, GetDigitalSignalizationLoadAlgorithm());
         AddLoadingComponent(config.UpaskDigitalSettings.Settings, GetDigitalSettingsLoadAlgorithm());
         AddLoadingComponent(config.UpaskDigitalSettings.Compatable, GetDigitalCompatableLoadAlgorithm());
         AddLoadingComponent(config.UpaskInterfaceSettings.MatrixCommand, GetLineInterfaceMatrixCommandLoadAlgorithm());
         // Each time the lambda runs, it adds five registrations for one line interface, so three
         // runs give fifteen registrations. An empty interface list adds none.
         config.UpaskInterfaceSettings.LineInterfaces.Each(lineInterface =>
         {
            AddLoadingComponent(lineInterface.GeneralParams, GetDigitalInterfaceParamsLoadAlgorithm());
            AddLoadingComponent(lineInterface.CommandSetParams, GetDigitalInterfaceCommandParamsLoadAlgorithm());
            // GeneralParams is registered twice: the params object above and its Signals list
            // here, each with its own reader.
            AddLoadingComponent(lineInterface.GeneralParams.Signals, GetLineInterfaceSignalListLoadAlgorithm());
            AddLoadingComponent(lineInterface.TimeSlotParams, GetLineInterfaceTimeSlotListLoadAlgorithm());
            AddLoadingComponent(lineInterface.SfpModuleParams, GetLineInterfaceSFPModuleLoadAlgorithm());
         });
         // The settlement cycle object is paired with its reader before its two signal lists.
         // AutoSettlementSignalsList uses the reader from
         // GetsCzgSubSettlementSignalsLoadAlgorithm.
         AddLoadingComponent(config.SettlementCycle, GetsCzgSettlementCycleLoadAlgorithm());
         AddLoadingComponent(config.SettlementCycle.SettlementCycleSignals, GetsCzgSettlementCycleSignalsLoadAlgorithm());
         AddLoadingComponent(config.SettlementCycle.AutoSettlementSignalsList, GetsCzgSubSettlementSignalsLoadAlgorithm());
         AddLoadingComponent(config.Iec104CommandList, GetIec104CommandsLoadAlgorithm());
         AddLoadingComponent(config.Iec104ClientList, GetIec104ClientLoadAlgorithm());
         AddLoadingComponent(config.OperationalControlSettings.Groups, GetOperationalControlSettingsGroupsLoadAlgorithm());
         AddLoadingComponent(config.OperationalControlSettings.MatrixList, GetOperationalControlSettingsMatrixLoadAlgorithm());
         AddLoadingComponent(config.OperationalControlSettings.VirtualKeys, GetOperationalControlSettingsVirtualKeysLoadAlgorithm());
         AddLoadingComponent(config.OperationalControlSettings.Variables, GetOperationalControlSettingsVariablesLoadAlgorithm());
      }
      /// <summary>
      /// This overrides a factory from the inherited chain, so any call the base makes to it now
      /// gets the 4_5_1_3 slow-logic inputs reader.
      /// </summary>
      protected override CzgSlowLogicInputsLoadAlgorithm GetCzgSlowLogicInputsLoadAlgorithm()
      {
         return new CzgSlowLogicInputsLoadAlgorithm_4_5_1_3();
      }
      /// <summary>
      /// This replaces the 4_5_1_2 matrix reader that the parent returns. The new object must still
      /// be usable as CzgMatrixLoadAlgorithm_4_1_0_0, because that is the declared return type.
      /// </summary>
      protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
      {
         return new CzgMatrixLoadAlgorithm_4_5_1_3();
      }

      protected override CzgSlowLogicOutputsLoadAlgorithm GetCzgSlowLogicOutputsLoadAlgorithm()
      {
         return new CzgSlowLogicOutputsLoadAlgorithm_4_5_1_3();
      }

      /// <summary>
      /// This supplies the reader for SettlementCycle.AutoSettlementSignalsList. Like the other new
      /// factories here, it is virtual, so a later loader can swap just this reader.
      /// </summary>
      protected virtual CzgAutoSettlementSignalsLoadAlgorithm GetsCzgSubSettlementSignalsLoadAlgorithm()
      {
         return new CzgAutoSettlementSignalsLoadAlgorithm();
      }

      protected virtual CzgSettlementCycleParamsLoadAlgorithm GetsCzgSettlementCycleLoadAlgorithm()
      {
         return new CzgSettlementCycleParamsLoadAlgorithm();
      }

      protected virtual CzgSettlementCycleSignalsLoadAlgorithm GetsCzgSettlementCycleSignalsLoadAlgorithm()
      {
         return new CzgSettlementCycleSignalsLoadAlgorithm();
      }

      protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
      {
         return new CzgBlocksLoadAlgorithm_4_5_1_3();
      }

      protected virtual CzgDigitalReceiverSignalListLoadAlgorithm GetDigitalReceiverSignalListLoadAlgorithm()
      {
         return new CzgDigitalReceiverSignalListLoadAlgorithm();
      }

      protected virtual CzgDigitalTransmitterSignalListLoadAlgorithm GetDigitalTransmitterSignalListLoadAlgorithm()
      {
         return new CzgDigitalTransmitterSignalListLoadAlgorithm();
      }

      /// <summary>
      /// This supplies the reader registered for UpaskDigitalSettings.DigitalProcessParams. The
      /// Receiver object uses GetDigitalSignalizationLoadAlgorithm instead.
      /// </summary>
      protected virtual CzgDigitalProcessLoadAlgorithm GetDigitalReceiverSettingsLoadAlgorithm()
      {
         return new CzgDigitalProcessLoadAlgorithm();
      }

      protected virtual CzgDigitalProtectParamsLoadAlgorithm GetDigitalProtectParamsLoadAlgorithm()
      {
         return new CzgDigitalProtectParamsLoadAlgorithm();
      }

      protected virtual CzgDigitalSignalizationLoadAlgorithm GetDigitalSignalizationLoadAlgorithm()
      {
         return new CzgDigitalSignalizationLoadAlgorithm();
      }

      protected virtual CzgDigitalSettingsLoadAlgorithm GetDigitalSettingsLoadAlgorithm()
      {
         return new CzgDigitalSettingsLoadAlgorithm();
      }

      protected virtual CzgDigitalCompatableLoadAlgorithm GetDigitalCompatableLoadAlgorithm()
      {
         return new CzgDigitalCompatableLoadAlgorithm();
      }

      protected virtual CzgDigitalProcessAutoParamsLoadAlgorithm GetDigitalProcessAutoParamsLoadAlgorithm()
      {
         return new CzgDigitalProcessAutoParamsLoadAlgorithm();
      }

      /// <summary>
      /// This factory and the four others used inside the line-interface lambda are called once per
      /// interface. Each interface therefore gets its own reader instances rather than sharing
      /// them.
      /// </summary>
      protected virtual CzgDigitalInterfaceParamsLoadAlgorithm GetDigitalInterfaceParamsLoadAlgorithm()
      {
         return new CzgDigitalInterfaceParamsLoadAlgorithm();
      }

      protected virtual CzgDigitalInterfaceCommandParamsLoadAlgorithm GetDigitalInterfaceCommandParamsLoadAlgorithm()
      {
         return new CzgDigitalInterfaceCommandParamsLoadAlgorithm();
      }

      protected virtual CzgLineInterfaceSignalListLoadAlgorithm GetLineInterfaceSignalListLoadAlgorithm()
      {
         return new CzgLineInterfaceSignalListLoadAlgorithm();
      }

      protected virtual CzgLineInterfaceMatrixCommandLoadAlgorithm GetLineInterfaceMatrixCommandLoadAlgorithm()
      {
         return new CzgLineInterfaceMatrixCommandLoadAlgorithm();
      }

      protected virtual CzgLineInterfaceTimeSlotListLoadAlgorithm GetLineInterfaceTimeSlotListLoadAlgorithm()
      {
         return new CzgLineInterfaceTimeSlotListLoadAlgorithm();
      }

      protected virtual CzgLineInterfaceSfpModuleParamsLoadAlgorithm GetLineInterfaceSFPModuleLoadAlgorithm()
      {
         return new CzgLineInterfaceSfpModuleParamsLoadAlgorithm();
      }

      /// <summary>
      /// This overrides the interface reader again, replacing the 4_5_1_2 variant that the parent
      /// returns.
      /// </summary>
      protected override CZGInterfaceListLoadAlgorithm GetInterfaceLoadAlgorithm()
      {
         return new CzgInterfacesLoadAlgorithm_4_5_1_3();
      }

      protected override IecDataSetListLoadAlgorithm GetIec61850DataSetListLoadAlgorithm()
      {
         return new IecDataSetListLoadAlgorithm_4_5_1_3();
      }

      protected override CZGRegistratorLoadAlgorithm GetRegistratorLoadAlgorithm()
      {
         return new CzgRegistratorLoadAlgorithm_4_5_1_3();
      }

      /// <summary>
      /// The return type names the concrete 4_5_1_3 class, so an override in a later loader has to
      /// return this class or a class derived from it.
      /// </summary>
      protected virtual CzgIec104CommandListLoadAlgorithm_4_5_1_3 GetIec104CommandsLoadAlgorithm()
      {
         return new CzgIec104CommandListLoadAlgorithm_4_5_1_3();
      }

      protected virtual CzgIec104ClientListLoadAlgorithm_4_5_1_3 GetIec104ClientLoadAlgorithm()
      {
         return new CzgIec104ClientListLoadAlgorithm_4_5_1_3();
      }

      protected override CzgSwitchControlsLoadAlgorithm GetSwitchControlsLoadAlgorithm()
      {
         return new CzgSwitchControlsLoadAlgorithm_4_5_1_3();
      }
      
      /// <summary>
      /// This replaces the IEC 61850 report block reader that the inherited chain supplies.
      /// </summary>
      protected override ReportBlockListLoadAlgorithm GetIec61850ReportBlockListLoadAlgorithm()
      {
         return new ReportBlockListLoadAlgorithm_4_5_1_3();
      }

      protected override CzgControlModeSourceLoadAlgorithm GetControlModeSourceLoadAlgorithm()
      {
         return new CzgControlModeSourceLoadAlgorithm_4_5_1_3();
      }

      /// <summary>
      /// The four operational-control factories cover Groups, MatrixList, VirtualKeys and
      /// Variables. They are registered in that order at the end of BuildConfigLoadAlogrithm.
      /// </summary>
      protected virtual OperationalControlSettingsGroupsLoadAlgorithm GetOperationalControlSettingsGroupsLoadAlgorithm()
      {
         return new OperationalControlSettingsGroupsLoadAlgorithm();
      }
      
      protected virtual OperationalControlSettingsMatrixLoadAlgorithm GetOperationalControlSettingsMatrixLoadAlgorithm()
      {
         return new OperationalControlSettingsMatrixLoadAlgorithm();
      }
      
      protected virtual OperationalControlSettingsVirtualKeysLoadAlgorithm GetOperationalControlSettingsVirtualKeysLoadAlgorithm()
      {
         return new OperationalControlSettingsVirtualKeysLoadAlgorithm();
      }
      
      protected virtual OperationalControlSettingsVariablesLoadAlgorithm GetOperationalControlSettingsVariablesLoadAlgorithm() 
      {
         return new OperationalControlSettingsVariablesLoadAlgorithm();
      }
   }
}
