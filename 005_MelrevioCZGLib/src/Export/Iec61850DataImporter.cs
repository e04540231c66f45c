/*
 * Reads IEC 61850 files and loads their data into a CzgConfig2. Import and ImportYourFile turn the
 * parsed GOOSE control blocks into lists of InGoosePacketSettings with typed data entries. Import
 * builds only new packets. ImportYourFile changes matching existing packets in place and returns
 * only the packets it creates. AddPacketSettingsList then attaches such a list to the
 * configuration's incoming GOOSE settings in one batch. ImportDS matches each dataset member of a
 * CID file to a configuration signal through a signal file, then creates or extends datasets,
 * asking the user before going on when names already exist or signals are missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using Melrevio.Common;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;
using Melrevio.CZGLib.IEC61850Model;
using NLog;

using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.Export
{
  /// <summary>
  /// Holds only static members, so the Log property is shared by every caller in the process.
  /// </summary>
  public class IEC61850DataImporter
  {
    /// <summary>
    ///   Обект логгера
    /// </summary>
    public static Logger Log { get; set; }

    /// <summary>
    /// Записать информацию в лог
    /// </summary>
    private static void LogInfo(string msg)
    {
      // Log is optional; when it is null the message is dropped and no exception is thrown.
      if (Log != null)
      {
        Log.Info(msg);
      }
    }

    /// <summary>
    /// Записать ошибку в лог
    /// </summary>
    private static void LogError(string msg)
    {
      // Same null guard as LogInfo, so error reporting also needs no configured logger.
      if (Log != null)
      {
        Log.Error(msg);
      }
    }

    /// <summary>
    ///   Загрузить поля
    /// </summary>
    public static List<InGoosePacketSettings> Import(CzgConfig2 config, string fileName, bool gooseIn, bool isAddedToSL = false)
    {
      // Stays empty and is returned as is when gooseIn is false, so only a parse failure yields
      // null.
      List<InGoosePacketSettings> packetSettingsList = new List<InGoosePacketSettings>();
      // Set whenever an entry gets the type none; one error for the whole file is logged after all
      // packets are built.
      bool hasStructItems = false;

      IcdParser icdParser = new IcdParser();

      // Parse fills this flag, and a true value also triggers the final parsing error below.
      bool isBlockCommandsAssign = false;
      if (!icdParser.Parse(fileName, ref isBlockCommandsAssign))
        return null;

      InGooseSettings inGooseSettings = config.Iec61850Settings.InGooseSettings;

      if (gooseIn)
      {
        // A file packet counts as already present only when its MAC address, AppId and GooseId all
        // equal those of an existing packet; such packets are only listed here and are still
        // imported below.
        if (config.Logger != null && inGooseSettings.PacketSettings.Any())
        {
          var fNewGooseIn = icdParser.GSEList
            .Where(g => inGooseSettings.PacketSettings.Any(ig =>
              ig.MulticastMacAddress == g.MacAddress && ig.ApplicationId == g.AppId && ig.GooseId == g.GooseId)).ToList();
          if (fNewGooseIn.Any())
          {
            // The header is appended without a line break and each match then gets its own line;
            // an empty MAC address is printed as "-".
            System.Text.StringBuilder messageText = new StringBuilder();
            messageText.Append(Resources.Iec61850DataImporter_GooseInImportedList);
            foreach (GSEObj gseObj in fNewGooseIn)
            {
              messageText.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}, {1}, {2}",
                string.IsNullOrEmpty(gseObj.MacAddress) ? "-" : gseObj.MacAddress, gseObj.AppId, gseObj.GooseId));
            }
            config.Logger.Info(messageText.ToString());
          }
        }

        foreach (var gse in icdParser.GSEList)
        {
          // A new settings object is made for every GSE in the file, even one matching an existing
          // packet; deduplication happens later in AddPacketSettingsList through Equals.
          var gSettings = new InGoosePacketSettings(inGooseSettings, config)
          {
            ApplicationId = gse.AppId,
            MulticastMacAddress = gse.MacAddress,
            ControlBlockName = gse.ControlBlock,
            DataSetName = gse.DataSet,
            GooseId = gse.GooseId,
            GooseConfigurationVersion = gse.GooseConfigVersion,
            VLanEnabled = gse.VLanEnabled,
            VLanID = gse.VLanId
          };

          foreach (var packet in gse.PacketData)
          {
            var dataEntry = new InGoosePacketDataEntry(gSettings) { IsAddedToSl = isAddedToSL };
            // The INT test matches any type that contains that text as a substring, so it runs
            // after the exact-match tests above it and takes precedence over the SPS and Dbpos
            // tests below. A type that matches no branch keeps the entry's default DataType and
            // does not set hasStructItems.
            if (packet.Type != null)
            {
              if (packet.Type.Equals(Resources.IcdParser_FLOAT32))
              {
                // A structured FLOAT32 cannot be mapped, so it becomes none and is flagged; a
                // plain one becomes float.
                if (packet.IsStructureType)
                {
                  hasStructItems = true;
                  dataEntry.DataType = InGoosePacketDataEntryType.none;
                }
                else
                  dataEntry.DataType = InGoosePacketDataEntryType.@float;
              }
              else if (packet.Type.Equals(Resources.IcdParser_Quality))
                dataEntry.DataType = InGoosePacketDataEntryType.quality;
              else if (packet.Type.Equals(Resources.IcdParser_Timestamp))
                dataEntry.DataType = InGoosePacketDataEntryType.timestamp;
              else if (packet.Type.Equals(Resources.IcdParser_BOOLEAN))
              {
                // A structured BOOLEAN is imported as sps and a plain one as bool.
                dataEntry.DataType = packet.IsStructureType ? InGoosePacketDataEntryType.sps : InGoosePacketDataEntryType.@bool;
              }
              else if (packet.Type.Equals(Resources.IcdParser_BitString2))
                dataEntry.DataType = InGoosePacketDataEntryType.bitstring2;
              else if (packet.Type.IndexOf(Resources.IcdParser_INT, StringComparison.Ordinal) >= 0)
                dataEntry.DataType = InGoosePacketDataEntryType.@int;
              else if (packet.Type.Equals(Resources.IcdParser_SPS))
                dataEntry.DataType = InGoosePacketDataEntryType.sps;
              else if (packet.Type.Equals(Resources.IcdParser_Dbpos))
              {
                if (packet.IsStructureType)
                {
                  if (config.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.9")
                  {
                    hasStructItems = true;
                    dataEntry.DataType = InGoosePacketDataEntryType.none;
                  }
                  else
                    dataEntry.DataType = InGoosePacketDataEntryType.dps;
                }
                else
                  dataEntry.DataType = InGoosePacketDataEntryType.bitstring2;
              }
            }
            else
            {
              // A packet without a type name is treated like an unmappable structure.
              hasStructItems = true;
              dataEntry.DataType = InGoosePacketDataEntryType.none;
            }

            dataEntry.PacketName = packet.Name;
            // PacketName keeps the raw name, which may be empty; ImportName falls back to the
            // entry's SourceName so that it is never taken from an empty packet name.
            dataEntry.ImportName = !string.IsNullOrEmpty(packet.Name) ? packet.Name : dataEntry.SourceName;

            // The external reference taken from the file is filled only for configurations where
            // Is4511Not5000 is set; otherwise it keeps the defaults from the entry constructor.
            if (config.Is4511Not5000)
            {
              dataEntry.ExternalReference.IedName = gse.iedName;
              dataEntry.ExternalReference.LdInst = packet.ldInst;
              dataEntry.ExternalReference.Prefix = packet.prefix;
              dataEntry.ExternalReference.LnClass = packet.lnClass;
              dataEntry.ExternalReference.LnInst = packet.lnInst;
              dataEntry.ExternalReference.DoName = packet.doName;
              dataEntry.ExternalReference.DaName = packet.daName;
              dataEntry.ExternalReference.Desc = packet.desc;
              dataEntry.ExternalReference.SrcLDInst = gse.srcLDinst;
              dataEntry.ExternalReference.SrcCBName = gse.ControlBlock;
            }

            gSettings.DataEntries.Add(dataEntry);
          }

          // A GSE without any data entries is dropped and is not returned.
          if (gse.PacketData.Any())
            packetSettingsList.Add(gSettings);
        }

        // The error names the file once, and only if at least one packet was produced.
        if (config.Logger != null && (hasStructItems || isBlockCommandsAssign))
          if (packetSettingsList.Any())
            config.Logger.Error(String.Format(Resources.IEC61850DataImporter_ParsingTypeError, fileName));

      }

      return packetSettingsList;
    }

    /// <summary>
    /// Returns false, with no change to the configuration, on a null config, a signal-file parse
    /// failure, a CID file without datasets, or a declined prompt; returns true once the write
    /// phase has run.
    /// </summary>
    public static bool ImportDS(CzgConfig2 config, string cidFileName, string signalFileName)
    {
      if (config == null)
        return false;

      var parser = new SignalParser();
      string errorMsg;
      var isSuccess = parser.Parse(signalFileName, out errorMsg);
      if (!isSuccess)
      {
        LogError(errorMsg);
        return false;
      }

      // Loads the CID file and collects every DS element found anywhere in its device tree.
      var contaner = new IEDContainer(config, cidFileName, false);
      var dsList = contaner.DevContainer.GetAllSubElements<DS>().ToList();
      if (dsList.Count == 0)
      {
        LogError(Resources.IEC61850DataImporter_ImportDS_no_datasets_in_file);
        return false;
      }

      // If any imported dataset name already exists, the user must confirm; saying no aborts
      // before anything is changed. Confirmed datasets are extended later, not replaced.
      if (dsList.Any(x => config.Iec61850Settings.DataSets.Any(ds => ds.Name == x.Name)) &&
        !(Melrevio.Common.Common.ShowInfoYesNoWarning(string.Format(Resources.IEC61850DataImporter_HasImportDS)) == System.Windows.Forms.DialogResult.Yes))
        return false;

      // The Mixed signal list is the pool in which every matched signal is looked up.
      var alignmentSignals = config.GetIec61850Signals(IecDataSetType.Mixed);

      // Every DS gets a list here, even one that ends up empty; empty lists are skipped in the
      // write phase.
      Dictionary<DS, List<IDataSetViewModel>> or = new Dictionary<DS, List<IDataSetViewModel>>();
      List<string> absentSignals = new List<string>();
      List<string> absentAligmentSignals = new List<string>();
      foreach (var ds in dsList)
      {
        var signals = new List<IDataSetViewModel>();
        or.Add(ds, signals);

        foreach (var val in ds.FcdaList)
        {
          // Builds the signal-file path, and all dots become slashes. Example: LdInst "LD0", empty
          // Prefix, LnClass "MMXU", LnInst "1", DoName "A.phsA" gives "/LD0/MMXU1/A/phsA".
          var signalPath = string.Format(CultureInfo.CurrentCulture, "/{0}/{1}{2}{3}/{4}",
            val.LdInst, val.Prefix, val.LnClass, val.LnInst, val.DoName).Replace(".", "/");

          var signal = parser.GetSignalByPath(signalPath);
          if (signal == null)
          {
            // Members that are not in the signal file are collected for one confirmation prompt
            // instead of failing the import.
            absentSignals.Add(val.GetPath());
            continue;
          }

          // A circuit-breaker node is accepted only when its signal belongs to the
          // switching-devices group; otherwise it is reported as missing from the configuration.
          if (val.LnClass == "XCBR" && signal.Group.GroupName != Resources.IEC61850DataImporter_GetGroupName_Switching_devices)
          {
            absentAligmentSignals.Add(String.Format(CultureInfo.CurrentCulture, Resources.IEC61850DataImporter_Group_number,
              signal.name, signal.Group.GroupName, signal.num));
            continue;
          }

          var groupName = GetGroupName(signal);
          // The signal-file group name is first translated to the configuration's group name, and
          // then the number must equal GroupIndex; the first match wins.
          var alignmentSignal = alignmentSignals.FirstOrDefault(x => x.GroupName == groupName && x.GroupIndex == signal.num);
          if (alignmentSignal == null)
          {
            absentAligmentSignals.Add(String.Format(CultureInfo.CurrentCulture, Resources.IEC61850DataImporter_Group_number,
              signal.name, signal.Group.GroupName, signal.num));
            continue;
          }

          signals.Add(alignmentSignal);
        }
      }

      // Both prompts run before any dataset is touched, so answering no still leaves the
      // configuration unchanged; answering yes logs the skipped paths and continues.
      if (absentSignals.Count > 0)
      {
        var isAllBlocksWarninging = Melrevio.Common.Common.ShowInfoYesNoWarning(Resources.IEC61850DataImporter_ImportDS_MissingSignalsError);

        if (isAllBlocksWarninging == System.Windows.Forms.DialogResult.Yes)
        {
          LogInfo(Resources.IEC61850DataImporter_ImportDS_Missing_Signal_Description + string.Join(", ", absentSignals));
        }
        else
        {
          return false;
        }
      }

      // The same confirmation, for signals that exist in the file but have no counterpart in the
      // configuration.
      if (absentAligmentSignals.Count > 0)
      {
        var isAllBlocksWarninging = Melrevio.Common.Common.ShowInfoYesNoWarning(Resources.IEC61850DataImporter_ImportDS_MissingSignalsConfigError);

        if (isAllBlocksWarninging == System.Windows.Forms.DialogResult.Yes)
        {
          LogInfo(Resources.IEC61850DataImporter_ImportDS_Missing_signals_in_configuration + string.Join(", ", absentAligmentSignals));
        }
        else
        {
          return false;
        }
      }

      // Write phase: each dataset with at least one matched signal is reused by name or created.
      foreach (var dataSet in or)
      {
        if (dataSet.Value.Count <= 0)
          continue;

        var newDs = config.Iec61850Settings.DataSets.FirstOrDefault(ds => ds.Name == dataSet.Key.Name);
        if (newDs == null)
        {
          // The type is chosen only for a new dataset: it takes a single type when all signals
          // share it, otherwise Mixed. Example: one Analog signal and one Discrete signal give
          // Mixed. A dataset that already exists keeps its type and structure type.
          if (dataSet.Value.All(x => x.DataSetType == IecDataSetType.Aux))
            newDs = new IecDataSet(IecDataSetType.Aux);
          else if (dataSet.Value.All(x => x.DataSetType == IecDataSetType.Analog))
            newDs = new IecDataSet(IecDataSetType.Analog);
          else if (dataSet.Value.All(x => x.DataSetType == IecDataSetType.Discrete))
            newDs = new IecDataSet(IecDataSetType.Discrete);
          else
            newDs = new IecDataSet(IecDataSetType.Mixed);


          newDs.Name = dataSet.Key.Name;
          // The structure type is picked by the first flag present in the order T, Q, StVal; with
          // none of them it is 1.
          if (dataSet.Key.FcdaList.Any(x => x.IsT))
            newDs.DataSetStructureType = 3;
          else if (dataSet.Key.FcdaList.Any(x => x.IsQ))
            newDs.DataSetStructureType = 2;
          else if (dataSet.Key.FcdaList.Any(x => x.IsStVal))
            newDs.DataSetStructureType = 0;
          else
            newDs.DataSetStructureType = 1;

          config.Iec61850Settings.DataSets.Add(newDs);
        }

        foreach (var myVar in dataSet.Value)
        {
          string errStr;
          // The first signal that SelectAction rejects logs its message and stops the loop for
          // this dataset only; signals added before it stay in place, and the remaining datasets
          // are still processed.
          if (!newDs.SelectAction(myVar.Signal, true, out errStr))
          {
            LogInfo(errStr);
            break;
          }
        }

      }

      return true;
    }

    /// <summary>
    /// Translates a signal-file group name into the group name used by configuration signals. An
    /// unknown group returns string.Empty, so the lookup in ImportDS then finds only a signal whose
    /// GroupName is also empty.
    /// </summary>
    protected static string GetGroupName(Signal signal)
    {
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_Discrete_Signals) return Resources.DataSetSettingsViewModel_UpdateProperties_LogicalSignals;
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_Communication_Processor_System_Signals) return Resources.DataSetSettingsViewModel_UpdateProperties_Сигналы_SSF;
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_Function_processor_system_signals) return Resources.DataSetSettingsViewModel_UpdateProperties_Сигналы_состояния_DSP;
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_LED_Status) return Resources.IEC61850DataImporter_LED_Status;
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_Analog_Signals) return Resources.DataSetSettingsViewModel_UpdateProperties_Аналоговые_входы;
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_Switching_devices) return Resources.DataSetSettingsViewModel_UpdateProperties_Коммутационные_аппараты;
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_Calculated_values) return Resources.DataSetSettingsViewModel_UpdateProperties_CalculatedValues;
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_Discrete_inputs) return Resources.DataSetSettingsViewModel_UpdateProperties_DiscreteInputs;
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_Discrete_outputs) return Resources.IEC61850DataImporter_DiscreteOutputs;
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_Electronic_keys) return Resources.DataSetSettingsViewModel_UpdateProperties_EKC;
      if (signal.Group.GroupName == Resources.IEC61850DataImporter_GetGroupName_Inbox_GOOSE) return Resources.GooseInSignals;
      return string.Empty;
    }

    /// <summary>
    /// Only the isArm4 path is implemented; any other call throws NotImplementedException. The
    /// return value of Parse is not checked.
    /// </summary>
    public static List<InGoosePacketSettings> ImportYourFile(CzgConfig2 config, string fileName, bool gooseIn = false, bool isArm4 = false, bool isAddedToSL = false)
    {
      if (!isArm4)
        throw new NotImplementedException();

      List<InGoosePacketSettings> packetSettingsList = new List<InGoosePacketSettings>();

      var icdParser = new IcdParserYourFile();
      icdParser.Parse(fileName);

      InGooseSettings inGooseSettings = config.Iec61850Settings.InGooseSettings;

      if (gooseIn)
      {
        if (config.Logger != null && inGooseSettings.PacketSettings.Any())
        {
          // The same already-present report as in Import, built from this parser's GiGGIO objects.
          var fNewGooseIn = icdParser.giGGIOObjList
            .Where(g => inGooseSettings.PacketSettings.Any(ig =>
              ig.MulticastMacAddress == g.MacAddress && ig.ApplicationId == g.AppId && ig.GooseId == g.GooseId)).ToList();
          if (fNewGooseIn.Any())
          {
            System.Text.StringBuilder messageText = new StringBuilder();
            messageText.Append(Resources.Iec61850DataImporter_GooseInImportedList);
            foreach (GiGGIOObj gseObj in fNewGooseIn)
            {
              messageText.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}, {1}, {2}",
                string.IsNullOrEmpty(gseObj.MacAddress) ? "-" : gseObj.MacAddress, gseObj.AppId, gseObj.GooseId));
            }
            config.Logger.Info(messageText.ToString());
          }
        }

        // Receives the message of each validator in turn; after the last check a non-empty value
        // aborts the whole import with an exception, and packets already changed in place stay
        // changed.
        string messageOut = string.Empty;

        foreach (var gse in icdParser.giGGIOObjList)
        {
          // A packet that already exists with the same MAC address, AppId and GooseId is updated
          // directly inside the configuration and is not returned; only newly created packets go
          // into the returned list.
          var inGoosePacketSettings = inGooseSettings.PacketSettings.FirstOrDefault(ig =>
              ig.MulticastMacAddress == gse.MacAddress && ig.ApplicationId == gse.AppId && ig.GooseId == gse.GooseId);

          if (inGoosePacketSettings == null)
          {
            // Unlike Import, a new packet here is built with a null configuration.
            inGoosePacketSettings = new InGoosePacketSettings(inGooseSettings, null);
            packetSettingsList.Add(inGoosePacketSettings);
          }

          int appId;
          // Each field is assigned only when its validator accepts the file's value; a rejected
          // value leaves the previous or default value in place. The AppId is validated as text
          // and the parsed integer is stored.
          if (inGoosePacketSettings.ValidatingApplicationId(gse.AppId.ToString(), false, out messageOut, out appId, true))
            inGoosePacketSettings.ApplicationId = appId;
          if (gse.MacAddress != null && inGoosePacketSettings.ValidatingMulticastMacAddress(gse.MacAddress, out messageOut, true))
            inGoosePacketSettings.MulticastMacAddress = gse.MacAddress;
          if (inGoosePacketSettings.ValidatingControlBlockName(gse.ControlBlock, out messageOut))
            inGoosePacketSettings.ControlBlockName = gse.ControlBlock;
          inGoosePacketSettings.DataSetName = gse.DataSet;
          if (inGoosePacketSettings.ValidatingGooseId(gse.GooseId, out messageOut))
            inGoosePacketSettings.GooseId = gse.GooseId;
          int gooseConfRev;
          if (inGoosePacketSettings.ValidatingGooseConfigurationVersion(gse.GooseConfigVersion.ToString(), out messageOut, out gooseConfRev))
            inGoosePacketSettings.GooseConfigurationVersion = gooseConfRev;

          // Reached after all validators have run, so every field that passed validation is
          // already assigned when this throws.
          if (!string.IsNullOrEmpty(messageOut))
            throw new Exception(messageOut);

          inGoosePacketSettings.VLanEnabled = gse.UseVLAN;
          inGoosePacketSettings.VLanID = gse.IdVLAN;
          inGoosePacketSettings.FixedEncoding = gse.FixLength;
          inGoosePacketSettings.NoDataBehaviour = gse.NoDataBeh;

          foreach (var packetEntry in gse.GiDSList)
          {
            // An entry whose Id and type both equal an existing entry is skipped, so importing
            // into an existing packet again adds no duplicates.
            if (inGoosePacketSettings.DataEntries.Any(de => de.Id == packetEntry.Id && de.DataType == packetEntry.Type))
              continue;

            var dataEntry = new InGoosePacketDataEntry(inGoosePacketSettings) { IsAddedToSl = isAddedToSL };
            dataEntry.DataType = packetEntry.Type;

            // Unlike Import, the whole external reference, source fields included, is copied for
            // every entry, whatever the configuration.
            dataEntry.ExternalReference.IedName = packetEntry.ExtRefObj.IedName;
            dataEntry.ExternalReference.LdInst = packetEntry.ExtRefObj.LdInst;
            dataEntry.ExternalReference.Prefix = packetEntry.ExtRefObj.Prefix;
            dataEntry.ExternalReference.LnClass = packetEntry.ExtRefObj.LnClass;
            dataEntry.ExternalReference.LnInst = packetEntry.ExtRefObj.LnInst;
            dataEntry.ExternalReference.DoName = packetEntry.ExtRefObj.DoName;
            dataEntry.ExternalReference.DaName = packetEntry.ExtRefObj.DaName;
            dataEntry.ExternalReference.IntAddr = packetEntry.ExtRefObj.IntAddr;
            dataEntry.ExternalReference.Desc = packetEntry.ExtRefObj.Desc;
            dataEntry.ExternalReference.ServiceType = packetEntry.ExtRefObj.ServiceType;
            dataEntry.ExternalReference.SrcLDInst = packetEntry.ExtRefObj.SrcLDInst;
            dataEntry.ExternalReference.SrcPrefix = packetEntry.ExtRefObj.SrcPrefix;
            dataEntry.ExternalReference.SrcLNClass = packetEntry.ExtRefObj.SrcLNClass;
            dataEntry.ExternalReference.SrcLNInst = packetEntry.ExtRefObj.SrcLNInst;
            dataEntry.ExternalReference.SrcCBName = packetEntry.ExtRefObj.SrcCBName;

            dataEntry.ImportName = !string.IsNullOrEmpty(packetEntry.Name) ? packetEntry.Name : dataEntry.SourceName;
            dataEntry.PacketName = packetEntry.Name;

            // When CheckBusyId returns false for the Id from the file, GenerationId is called to
            // give the entry another Id.
            if (!dataEntry.CheckBusyId(packetEntry.Id))
              dataEntry.GenerationId();

            inGoosePacketSettings.DataEntries.Add(dataEntry);
          }
        }
      }

      return packetSettingsList;
    }

    /// <summary>
    /// Attaches imported packets to the configuration inside BeginBatchChanging and
    /// EndBatchChanging, with IsInImport set for the duration. A packet equal to an existing one is
    /// skipped together with its entries.
    /// </summary>
    public static void AddPacketSettingsList(CzgConfig2 config, List<InGoosePacketSettings> packetSettingsList, bool canAddBlocks, CzgDigitalBlockCircuit firstAssignedDigitalBlockCircuit)
    {
      InGooseSettings inGooseSettings = config.Iec61850Settings.InGooseSettings;

      inGooseSettings.BeginBatchChanging();
      inGooseSettings.IsInImport = true;
      foreach (var packetSetting in packetSettingsList)
      {
        if (inGooseSettings.PacketSettings.Any(x => x.Equals(packetSetting)))
          continue;

        inGooseSettings.PacketSettings.Add(packetSetting);

        foreach (var dataEntry in packetSetting.DataEntries)
        {
          // Each entry is registered with its collection's event handling before any binding is
          // attempted.
          packetSetting.DataEntries.UpdateDataEntryHandleEvent(dataEntry);

          // Entries marked for block binding are bound by ImportName only when blocks may be added
          // and the entry allows a link. Entries not marked are reset to the type none, while
          // marked entries that cannot be bound keep their type.
          if (dataEntry.IsImportBindingBlock)
          {
            if (canAddBlocks && dataEntry.AllowedLinkToBlock)
              packetSetting.DataEntries.BindingDataEntry(dataEntry, dataEntry.ImportName, firstAssignedDigitalBlockCircuit);
          }
          else
            dataEntry.DataType = InGoosePacketDataEntryType.none;
        }
      }
      // The batch is closed while IsInImport is still true, so any work done when the batch ends
      // still runs in import mode.
      inGooseSettings.EndBatchChanging();
      inGooseSettings.IsInImport = false;
    }
  }
}
