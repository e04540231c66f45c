/*
 * Loads a matrix component from an ETAL document at this format level, running the inherited
 * loader steps first and then adding its own. CreateElements adds one row for each element of the
 * document-wide "CpSignals" section and then accepts the changes. LoadCPImosProperties reads
 * names, a signal type, an address, two indexes and five flags from fixed parameter positions.
 * When a config is supplied, it binds the imos to a discrete signal that it picks by type and
 * locates through those indexes. DefineComponentsRequiredForLoad also declares the mnemo scheme
 * elements, slow logic outputs and incoming GOOSE settings as needing the Loaded state, because
 * the binding looks them up.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.MMSClient;
using Melrevio.CZGLib.ETAL;
using static IEC61850.CidEnums;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Matrix
{
  class CzgMatrixLoadAlgorithm_4_5_1_1 : CzgMatrixLoadAlgorithm_4_5_0_9
  {
    /// <summary>
    /// The number of elements in this section sets how many extra rows CreateElements adds.
    /// </summary>
    private const string cpSignalsSectionName = "CpSignals";

    protected override void CreateElements(IETALSectionReader componentReader, CzgMatrix2 component)
    {
      base.CreateElements(componentReader, component);
      // The section comes from the whole document reader, not from the component's own section
      // reader.
      var cpSignalsSection = componentReader.DocumentReader.Section(cpSignalsSectionName);
      var count = cpSignalsSection.GetElementsCount();

      // Adds one row per CpSignals element, so an empty section adds no rows.
      count.Times(() =>
        {
          component.AddRow();
        });

      // Runs only after both the base elements and the extra rows exist.
      component.AcceptChanges();
    }

    protected override void LoadCPImosProperties(IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig)
    {
      imos.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
      imos.Name_Param.En = elementReader.ParameterAsString(1, string.Empty);

      // Defaults to 8 when parameter 2 is absent, and the cast accepts any integer. Unmatched
      // values fall through the switch below with no binding.
      var signalType = (CzgDiscreteSignalType)elementReader.ParameterAsInt(2, 8);
      imos.FSAddress = elementReader.ParameterAsString(3, string.Empty);
      // How the two indexes are read depends on the type: as a list position, a 1-based position,
      // a packet/entry pair or packed 16-bit halves.
      var index1 = elementReader.ParameterAsInt(4, 0);
      var index2 = elementReader.ParameterAsInt(5, 0);

      imos.OscillographyStartEnabled = elementReader.ParameterAsBool(6, false);
      imos.Oscillography = elementReader.ParameterAsBool(7, false);
      imos.OscillographyStart0to1 = elementReader.ParameterAsBool(8, false);
      imos.OscillographyStart1to0 = elementReader.ParameterAsBool(9, false);
      imos.FixingInAsu = elementReader.ParameterAsBool(10, false);

      // Names, address and flags are kept even without a config, since only the signal binding
      // needs one.
      if (czgConfig == null)
        return;

      switch (signalType)
      {
        case CzgDiscreteSignalType.SL_Out_Bool:
        case CzgDiscreteSignalType.SL_Out_DP:
        case CzgDiscreteSignalType.SL_Out_Float:
          // Links in both directions: the imos takes the output's Id, and the output records the
          // imos.
          imos.DiscreteSignal = new CzgSlowLogicOutputSignal(czgConfig.SlowLogicOutputs[index1]);
          imos.Id = czgConfig.SlowLogicOutputs[index1].Id;
          czgConfig.SlowLogicOutputs[index1].Imos = imos;
          break;
        case CzgDiscreteSignalType.InGOOSE_Bool:
        case CzgDiscreteSignalType.InGOOSE_DP:
        case CzgDiscreteSignalType.InGOOSE_Float:
        case CzgDiscreteSignalType.InGOOSE_NotReg:
          // index1 selects the GOOSE packet and index2 selects the data entry inside it.
          imos.DiscreteSignal = new CzgInGooseSignal(czgConfig.Iec61850Settings.InGooseSettings.PacketSettings[index1].DataEntries[index2]);
          break;
        case CzgDiscreteSignalType.InGooseValiditySignal:
          imos.DiscreteSignal = new CzgInGooseValiditySignal(czgConfig.Iec61850Settings.InGooseSettings.PacketSettings[index1]);
          break;
        case CzgDiscreteSignalType.CalcMeas_Float:
          // Out-of-range indexes give a signal built on null instead of throwing. The DSP and SSF
          // cases below behave the same way.
          imos.DiscreteSignal = new CzgCalcMeasFloatSignal(index1 >= 0 && index1 < czgConfig.CalculatedMeasuringList.Count ? czgConfig.CalculatedMeasuringList[index1] : null);
          break;
        case CzgDiscreteSignalType.DSPSignal:
          imos.DiscreteSignal = new CzgDSPDiscreteSignal(index1 >= 0 && index1 < czgConfig.DspStates.Count ? czgConfig.DspStates[index1] : null);
          break;
        case CzgDiscreteSignalType.SSFSignal:
          imos.DiscreteSignal = new CzgSSFDiscreteSignal(index1 >= 0 && index1 < czgConfig.SSFStates.Count ? czgConfig.SSFStates[index1] : null);
          break;
        case CzgDiscreteSignalType.MMS:
          // index2 is reinterpreted as a switch control signal type instead of a position.
          imos.DiscreteSignal = new CzgMMSSignal(czgConfig.SwitchControls,index1, (SwitchControlSignalTypes)index2) {Imos = imos};
          break;
        case CzgDiscreteSignalType.MMS_Fcda_Bool:
        case CzgDiscreteSignalType.MMS_Fcda_Float:
          // Without any IEC 61850 Ethernet protocol, the imos keeps whatever signal it already
          // had.
          if (czgConfig.EthernetProtocols.Any(p => p.LzgProgramProtocol.IsIec61850))
          {
            var fcda = czgConfig.MmsClientSettings.MMSClient.GetAllMMSFcda()[index2];
            // Inout is stored as Input. Each load of such an imos appends a new row to the
            // variable table list.
            var mmsVariableModal = new MmsClientVariableTableModal(index2, fcda.Path, fcda.Desc, fcda.TypeSignal == TypeSignal.Inout ? TypeSignal.Input : fcda.TypeSignal);
            czgConfig.MmsClientSettings.MmsClientVariableTableModalList.Add(mmsVariableModal);
            imos.DiscreteSignal = new CzgMmsFcdaSignal(fcda, mmsVariableModal, signalType);
            imos.UseInCalcEnabled = fcda.UseInCalcMeas;
          }
          break;
        case CzgDiscreteSignalType.Mnemonic:
          var mnemonics = czgConfig.MnemoSchemeElements.OfType<Melrevio.CZGLib.CZG2.MnemoScheme.Elements.UserDynamicElement>().Where(x => x.IsEditEnabled).ToList();
          // index1 is 1-based among the editable dynamic elements. With 3 of them, 3 selects
          // mnemonics[2], while 0 or 4 gives null.
          imos.DiscreteSignal = new CzgMnemonicSignal(index1 == 0 || index1 > mnemonics.Count ? null : mnemonics[index1 - 1]);
          break;
        case CzgDiscreteSignalType.Keyboard:
          // The keyboard index counts only events that have a non-empty name.
          var keyboards = czgConfig.LZGConfig.KeyboardEvents.Where(e => !string.IsNullOrEmpty(e.Name)).ToList();
          imos.DiscreteSignal = new CzgKeyboardSignal(keyboards[index1]);
          break;
        case CzgDiscreteSignalType.AnalogInputSignal:
          var realChain = czgConfig.ChainList[index1];
          // The chain at this position must be a CzgRealChain2, or the cast throws.
          imos.DiscreteSignal = new CzgAnalogInputSignal((CzgRealChain2)realChain);
          break;
        case CzgDiscreteSignalType.AngAnalogInputSignal:
          var realChainang = czgConfig.ChainList[index1];
          imos.DiscreteSignal = new CzgAngAnalogInputSignal((CzgRealChain2)realChainang);
          break;
        case CzgDiscreteSignalType.ModbusClientDataBool:
        case CzgDiscreteSignalType.ModbusClientDataFloat:
          // Each index packs two 16-bit values. For example, index1 = 0x00020001 gives client 1
          // and data set 2, and index2 is split into request and data item the same way.
          var mbs = index1 & 0xffff;
          var ds = index1 >> 16;
          var rq = index2 & 0xffff;
          var md = index2 >> 16;
          var mdb = czgConfig.ModBusClients[mbs].DataSetList[ds].Requests[rq].DataList[md];
          // The cast to the base type lets both branches of the conditional share one type.
          imos.DiscreteSignal = signalType == CzgDiscreteSignalType.ModbusClientDataBool ? (CzgDiscreteSignal)new CzgBoolModbusSignal(mdb) : new CzgFloatModbusSignal(mdb);
          break;
        case CzgDiscreteSignalType.Iec103Primary_Bool:
          // index1 is 1-based over all IEC 103 slave variables, so 1 selects the first one.
          var iec103Primvarbool = czgConfig.Iec103Slaves.AllVariables.ToArray()[(int)index1-1];
          imos.DiscreteSignal = new CzgIec103PrimaryBoolDiscreteSignal(iec103Primvarbool);
          break;
        case CzgDiscreteSignalType.Iec103Primary_Float:
          var iec103Primvarfloat = czgConfig.Iec103Slaves.AllVariables.ToArray()[(int)index1 - 1];
          imos.DiscreteSignal = new CzgIec103PrimaryFloatDiscreteSignal(iec103Primvarfloat);
          break;
      }
    }

    protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
    {
      base.DefineComponentsRequiredForLoad(czgConfig, required);
      // The mnemo elements and slow logic outputs are read by the Mnemonic and slow logic cases,
      // and the GOOSE settings by the incoming GOOSE cases.
      required.ComponentWithState(czgConfig.MnemoSchemeElements, CzgComponentLoadState.Loaded);
      required.ComponentWithState(czgConfig.SlowLogicOutputs, CzgComponentLoadState.Loaded);
      required.ComponentWithState(czgConfig.Iec61850Settings.InGooseSettings, CzgComponentLoadState.Loaded);
    }
  }
}
