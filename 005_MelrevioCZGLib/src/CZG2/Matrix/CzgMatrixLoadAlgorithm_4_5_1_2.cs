/*
 * Loads a matrix component from an ETAL document at this format level by extending the 4_5_1_1
 * loader. After the base steps, it reads one more imos flag and rereads the imos names. It then
 * binds the imos to a signal according to a device type code and two parameters. For IEC 104
 * client signals, it parses the imos name into client, signal and optional flag parts. It also
 * declares the IEC 104 client settings and both block signal lists as needing the Loaded state
 * before loading.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melrevio.CZGLib.CZG2.Matrix
{
  class CzgMatrixLoadAlgorithm_4_5_1_2 : CzgMatrixLoadAlgorithm_4_5_1_1
  {
    protected override void LoadImosPropertiesAfterMatrixValues(IETALElementReader elementReader,
      CzgImos2 imos, ref int paramIndex)
    {
      base.LoadImosPropertiesAfterMatrixValues(elementReader, imos, ref paramIndex);
      // Reads at the index the base left in paramIndex, does not advance it, and defaults to true
      // when the parameter is absent.
      imos.ChangeOscillographyEnabled = elementReader.ParameterAsBool(paramIndex, true);
    }

    protected override void LoadImosProperties(IETALElementReader elementReader, CzgImos2 imos,
      CzgConfig2 czgConfig)
    {
      base.LoadImosProperties(elementReader, imos, czgConfig);

      // These are set after the base call, so these values and the following ChangeName take
      // effect last.
      imos.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
      imos.Name_Param.En = elementReader.ParameterAsString(1, string.Empty);
      imos.ChangeName();

      // Only device codes 7, 8, 10 and 11 bind a signal here. Any other code leaves the signal as
      // the base set it.
      var deviceType = elementReader.ParameterAsInt(2, 0);
      var param1 = elementReader.ParameterAsInt(3, 0);
      var param2 = elementReader.ParameterAsInt(4, 0);

      ESwitchKeyButtonName[] buttons;
      switch (deviceType)
      {
        case 7:
          // Flattens the buttons of all switch-key blocks, in list order, into one array that
          // param2 indexes.
          buttons = czgConfig.BlockList.ESwitchKeyBlockList.OfType<CzgESwitchKeysBlock>().SelectMany(x => x.GetButtons(true, false)).ToArray();
          switch (param1)
          {
            case 1:
              // With param1 = 1 the button is matched by address and may be null when no button
              // matches.
              var button = buttons.FirstOrDefault(x => x.ImosAddress == imos.FSAddress);
              // An address counts as an LED when it starts with Cyrillic "П", or is "PP" plus 1–3
              // digits, or is "PP" plus 1–2 digits, any one character and 1–3 digits. For example,
              // "PP12" and "PP1.5" qualify.
              var isLeds = Regex.IsMatch(imos.FSAddress, @"^PP\d{1,3}$") || imos.FSAddress.StartsWith("П") || Regex.IsMatch(imos.FSAddress, @"^PP\d{1,2}.\d{1,3}$");
              imos.DiscreteSignal = isLeds ? new CzgEckDigitalSignal(button, CzgDiscreteSignalType.ButtonLcdEckKeySignal) : new CzgEckDigitalSignal(button);
              break;
            case 2:
              // param2 is 1-based in the flattened button array.
              imos.DiscreteSignal = new CzgEckDigitalSignal(buttons[param2 - 1]);
              break;
            default:
              // Other param1 values only log the problem and leave the signal unchanged.
              LogError("Error, Imos binding to eck button not found");
              break;
          }
          break;
        case 8:
          // Converts the 1-based param1 to a 0-based value.
          imos.DiscreteSignal = new CzgWaveFaultLinesSignal(param1 - 1);
          break;
        case 10:
          // param2 is 1-based. The label and the logic flag are copied even when the missing
          // BlockType leaves the signal null.
          var blockSignal = czgConfig.BlockStateDiagSignalList[param2 - 1];
          blockSignal.Label = imos.FSAddress;
          imos.DiscreteSignal = blockSignal.BlockType != null ? new CzgBlockStateDiagDiscreteSignal(blockSignal) : null;
          imos.IsUsedInLogicBlockState = blockSignal.UseInLogic;
          break;
        case 11:
          var extSignal = czgConfig.BlockExtStateSignalList[param2 - 1];
          extSignal.Label = imos.FSAddress;
          imos.DiscreteSignal = new CzgBlockExtStateDiscreteSignal(extSignal);
          imos.IsUsedInLogicBlockState = extSignal.UseInLogic;
          break;
      }
    }

    protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
    {
      base.DefineComponentsRequiredForLoad(czgConfig, required);
      //list of Iec104Client/Server for searching the signals
      required.ComponentWithState(czgConfig.CzgIec104ClientSettings, CzgComponentLoadState.Loaded);
      // These lists are indexed by device codes 10 and 11.
      required.ComponentWithState(czgConfig.BlockStateDiagSignalList, CzgComponentLoadState.Loaded);
      required.ComponentWithState(czgConfig.BlockExtStateSignalList, CzgComponentLoadState.Loaded);
    }

    protected override void LoadCPImosProperties(IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig)
    {
      base.LoadCPImosProperties(elementReader, imos, czgConfig);
      // Rereads the type parameter with the same default of 8 that the base uses.
      var signalType = (CzgDiscreteSignalType)elementReader.ParameterAsInt(2, 8);
      switch (signalType)
      {
        case CzgDiscreteSignalType.Iec104ClientSignal:
          // The name is expected as "client:signal" with an optional ":flag". With fewer than two
          // parts, no IEC 104 binding happens.
          var words = imos.Name.Split(':');
          if (words.Length < 2)
            return;
          // Takes the first client whose name contains the first part, searching through the imos
          // owner chain instead of czgConfig.
          var iec104Client = imos.Owner.Owner.CzgIec104ClientSettings.FirstOrDefault(x => x.Name.Contains(words[0]));
          var iec104Signal = iec104Client?.SignalsItems.FirstOrDefault(x => x.SignalName.Equals(words[1].TrimStart()));
          // The connection-with-server signal is checked before the ordinary signal lookup.
          if (iec104Client != null && words[1].TrimStart().Equals(Resources.Iec104_ConnectionWithServer))
          {
            imos.DiscreteSignal = new CzgIec104ServerDiscreteSignal(iec104Client);
            iec104Client.ServerConnectionSignal.Imos = imos;
          }
          else if (iec104Signal != null && (words.Length < 3 || string.Equals(words[2].TrimStart(), "spi", StringComparison.OrdinalIgnoreCase)
                                            || string.Equals(words[2].TrimStart(), "val", StringComparison.OrdinalIgnoreCase)))
          {
            // Reached when there is no third part or it is "spi" or "val" in any case, which binds
            // to the signal itself.
            imos.DiscreteSignal = new CzgIec104ServerSignalDiscreteSignal(iec104Signal);
            iec104Signal.Imos = imos;
          }
          else
          {
            // Any other third part is treated as a flag name. The flag is matched exactly after
            // leading whitespace is trimmed and may be null.
            if (iec104Signal == null) throw new ArgumentNullException("signal");
            var flag = iec104Signal.Flags.FirstOrDefault(x => x.NameFlag.Equals(words[2].TrimStart()));
            imos.DiscreteSignal = new CzgIec104ServerSignalFlagDiscreteSignal(flag);
          }
          break;
      }
    }
  }
}
