/*
 * Builds the named ICzgCommand objects that edit the IEC 104 server part of a CzgConfig2: adding
 * and removing clients and control commands, and changing client, group and signal properties.
 * Each public method formats a localized description from Resources and passes it, with a lambda
 * holding the edit, to the inherited CreateCommand. Argument checks and description lookups run
 * when a command is built. The edits, and any reflection failures, happen only when the lambda
 * runs. Every lambda works on the CzgConfig set by the constructor. Signal flags all go through
 * SetParam, which turns GeneralInterrogation on whenever a signal's first flag is switched on.
 */
using Melrevio.CZGForms.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.TransactionService;
using Syrotec.AltFXtension;
using System.Net;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGForms.ViewModels.Iec104Server;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGForms.Commands
{

  public class Iec104ServerCzgCommands : CzgCommandSuiteBase
  {
    /// <summary>
    /// Maps signal property names to the labels shown in ChangeSignalParam descriptions. Group
    /// labels join the group-survey text with the number, so "Group3" becomes Iec104S_GroupSurvey
    /// followed by "3". A name missing from this table makes the indexer throw KeyNotFoundException
    /// while the command is built, before any reflection runs.
    /// </summary>
    private readonly Dictionary<string, string> _propertiesNames = new Dictionary<string, string>
    {
        { "GeneralInterrogation", Resources.Iec104S_GeneralInteg },
        { "SporadicTransmission", Resources.IEC104S_SignalsForTransmission },
        { "PeriodicTransmission", Resources.Iec104S_Periodic },
        { "Group1", Resources.Iec104S_GroupSurvey + 1 },
        { "Group2", Resources.Iec104S_GroupSurvey + 2 },
        { "Group3", Resources.Iec104S_GroupSurvey + 3 },
        { "Group4", Resources.Iec104S_GroupSurvey + 4 },
        { "Group5", Resources.Iec104S_GroupSurvey + 5 },
        { "Group6", Resources.Iec104S_GroupSurvey + 6 },
        { "Group7", Resources.Iec104S_GroupSurvey + 7 },
        { "Group8", Resources.Iec104S_GroupSurvey + 8 },
        { "Group9", Resources.Iec104S_GroupSurvey + 9 },
        { "Group10", Resources.Iec104S_GroupSurvey + 10 },
        { "Group11", Resources.Iec104S_GroupSurvey + 11 },
        { "Group12", Resources.Iec104S_GroupSurvey + 12 },
        { "Group13", Resources.Iec104S_GroupSurvey + 13 },
        { "Group14", Resources.Iec104S_GroupSurvey + 14 },
        { "Group15", Resources.Iec104S_GroupSurvey + 15 },
        { "Group16", Resources.Iec104S_GroupSurvey + 16 }
    };

    public Iec104ServerCzgCommands(CzgConfig2 config)
    {
      // A null config is rejected here, so every lambda below can use CzgConfig without a null
      // check.
      CzgConfig = config ?? throw new ArgumentNullException(nameof(config));
    }

    /// <summary>
    /// A fresh CzgIec104Client, bound to the same config, is created each time the lambda runs.
    /// </summary>
    public ICzgCommand AddNewClientCzgCommand() =>
      CreateCommand(Resources.Iec104S_AddClient, () => CzgConfig.Iec104ClientList.Add(new CzgIec104Client(CzgConfig)));

    public ICzgCommand RemoveClientCzgCommand(CzgIec104Client client)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      // The description uses the client's name at creation time. The lambda removes that exact
      // captured reference from the client list.
      return CreateCommand(string.Format(Resources.Iec104S_DeleteClient, client.Name), () => CzgConfig.Iec104ClientList.Remove(client));
    }

    /// <summary>
    /// paramName serves as both the description text and the reflected property name. It does not
    /// go through _propertiesNames, so any group property name is accepted here.
    /// </summary>
    public ICzgCommand ChangeGroupParamCzgCommand(CzgIec104ClientGroup group, string paramName, SendRequestType val)
    {
      return CreateCommand(string.Format(Resources.Iec104S_GroupPropertyChagned, paramName),
                          () =>
                          {
                            // The lookup uses the group's runtime type. A missing property
                            // surfaces as ArgumentNullException only when the command executes,
                            // not when it is created.
                            var prop = group.GetType().GetProperty(paramName);
                            if (prop == null) throw new ArgumentNullException(nameof(paramName));
                            prop.SetValue(group, val, null);
                          });
    }

    /// <summary>
    /// Unlike the group version, this resolves the label through _propertiesNames, so only the
    /// nineteen names in that table are accepted.
    /// </summary>
    public ICzgCommand ChangeSignalParam(string paramName, CzgIec104ClientSignal signal, bool val) =>
      CreateCommand(string.Format(Resources.Iec104S_SignalPropertyChanged, _propertiesNames[paramName]), () => SetParam(signal, paramName, val));

    /// <summary>
    /// The description depends only on val. The signals are enumerated when the lambda runs, and
    /// each one passes through SetParam, so all follow the same GeneralInterrogation rule.
    /// </summary>
    public ICzgCommand SetAllSignalsParamValueCzgCommand(string paramName, IEnumerable<Iec104ClientSignalViewModel> signals, bool val) =>
      CreateCommand(val ? Resources.Iec104S_SetAllSignals : Resources.Iec104S_ResetAllSignals,
                    () =>
                    {
                      foreach (var signal in signals)
                      {
                        SetParam(signal.Signal, paramName, val);
                      }
                    });

    /// <summary>
    /// Sets a boolean signal flag by name. When turning a flag on for a signal that has no true
    /// flag yet, it first forces GeneralInterrogation true. Example: with all flags false, setting
    /// "Group3" true leaves both GeneralInterrogation and Group3 true. If any flag is already true,
    /// or val is false, only the named property changes, so clearing a flag never clears
    /// GeneralInterrogation.
    /// </summary>
    private void SetParam(CzgIec104ClientSignal signal, string paramName, bool val)
    {
      var type = signal.GetType();
      var prop = type.GetProperty(paramName);
      if (prop == null) throw new ArgumentNullException(nameof(paramName));

      // AnyParamIsTrue is read before anything is written, so the check reflects the signal's
      // state before this call. If paramName is GeneralInterrogation itself, the same property is
      // simply set true twice.
      if (val && !signal.AnyParamIsTrue)
      {
        var interProp = type.GetProperty("GeneralInterrogation");
        if (interProp == null) throw new ArgumentNullException("GeneralInterrogation");
        interProp.SetValue(signal, true, null);

        prop.SetValue(signal, true, null);
      }
      else
      {
        prop.SetValue(signal, val, null);
      }
    }

    /// <summary>
    /// This and the client setters below share one pattern: reject a null client at build time,
    /// then assign the captured newValue when the lambda runs. None of them validates the range or
    /// format of the value.
    /// </summary>
    public ICzgCommand ClientNameChangeCzgCommand(CzgIec104Client client, string newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_Name), () => client.Name = newValue);
    }

    public ICzgCommand ClientLocalPortChangedCzgCommand(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_LocalPort), () => client.LocalPort = newValue);
    }

    public ICzgCommand ClientTimeOutChangedCzgCommand(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_TimeOut), () => client.ClientTimeOut = newValue);
    }

    public ICzgCommand ClientAddressChangedCzgCommand(CzgIec104Client client, IPAddress newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_ClientAddress), () => client.ClientAddress = newValue);
    }

    public ICzgCommand ClientPortChangedCzgCommand(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_ClientPort), () => client.ClientPort = newValue);
    }

    public ICzgCommand ClientAsduAddressSizeChanged(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_AsduAddressSize), () => client.AsduAddressSize = newValue);
    }

    public ICzgCommand ClientTransmissionReasonFieldSizeChanged(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_FieldSize), () => client.TransmissionReasonFieldSize = newValue);
    }

    public ICzgCommand ClientObjectInfoAddressSizeChanged(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_ObjInfoAddrSize), () => client.ObjectInfoAddressSize = newValue);
    }

    public ICzgCommand ClientMaximumNumberApduWithoutConfirmationChanged(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_MaxApduCount), () => client.MaximumNumberApduWithoutConfirmation = newValue);
    }

    public ICzgCommand ClientSendingAckAfterReceivingApduChanged(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_SendAck), () => client.SendingAckAfterReceivingApdu = newValue);
    }

    public ICzgCommand ClientIntervalPeriodicSendingChanged(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_SendingInterval), () => client.IntervalPeriodicSending = newValue);
    }

    public ICzgCommand ClientGeneralAddressAsduChanged(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_GeneralAsduAddress), () => client.GeneralAddressAsdu = newValue);
    }

    public ICzgCommand ClientTime1Changed(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_T1), () => client.Time1 = newValue);
    }

    public ICzgCommand ClientTime2Changed(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_T2), () => client.Time2 = newValue);
    }

    public ICzgCommand ClientTime3Changed(CzgIec104Client client, int newValue)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_T3), () => client.Time3 = newValue);
    }

    /// <summary>
    /// The toggle reads the current value when the lambda runs, not when the command is built, so
    /// running it twice returns the flag to its original state.
    /// </summary>
    public ICzgCommand ClientBufferingEventsChanged(CzgIec104Client client)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_BufferingEvents), () => client.BufferingEvents = !client.BufferingEvents);
    }
    /// <summary>
    /// Same toggle behaviour as BufferingEvents, applied to SendOscill.
    /// </summary>
    public ICzgCommand ClientSendOscillChanged(CzgIec104Client client)
    {
      if (client == null)
        throw new ArgumentNullException(nameof(client));
      return CreateCommand(string.Format(Resources.Iec104S_ClientPropertyChanged, Resources.Iec104S_P_SendOscill), () => client.SendOscill = !client.SendOscill);
    }

    public ICzgCommand AddNewCommandCzgCommand(Iec104CommandGroup group, int address) =>
      CreateCommand(Resources.Iec104S_AddControlCommand, () =>
      {
        // Each run looks up the LZG control model whose Index is 1. If none exists, it throws an
        // Exception carrying a localized message, and nothing is added to the list.
        var lzgCtlModel = CzgConfig.LZGConfig.CtlModelMbList.FirstOrDefault(x => x.Index == 1) ?? throw new Exception(Resources.Iec104S_NotFindCtlModelInLzg);
        var command = new CzgIec104Command(CzgConfig, group, lzgCtlModel);
        // The command is added to Iec104CommandList before its Address is set, so the list holds
        // it while the address assignment runs.
        CzgConfig.Iec104CommandList.Add(command);
        command.Address = address;
      });

    /// <summary>
    /// The description is chosen by count. More than one command gives a generic text, and exactly
    /// one gives that command's name. An empty list fails at commands[0] while the command is being
    /// built.
    /// </summary>
    public ICzgCommand RemoveCommandCzgCommand(IList<CzgIec104Command> commands) =>
      CreateCommand(
        commands.Count > 1
          ? Resources.Iec104S_DeleteManyControlCommands
          : string.Format(Resources.Iec104S_DeleteControlCommand, commands[0].Name),
         () => commands.Each(command => CzgConfig.Iec104CommandList.Remove(command))
        );

    /// <summary>
    /// Both names are formatted at creation time, so the description records the name from before
    /// the change.
    /// </summary>
    public ICzgCommand CommandNameChangeCzgCommand(CzgIec104Command command, string newName) =>
      CreateCommand(string.Format(Resources.Iec104S_CommandNameChanged, command.Name, newName), () => command.Name = newName);

    /// <summary>
    /// Only the command's control model reference is replaced. The description names the command
    /// but not the old or new model.
    /// </summary>
    public ICzgCommand CommandModelChangeCzgCommand(CzgIec104Command command, LzgCtlModelBase newValue) =>
      CreateCommand(string.Format(Resources.Iec104S_CtlModelChanged, command.Name), () => command.CtlModel = newValue);
  }
}
