/*
 * Writes a control mode source as element "1" of a "SwitchingType" component part: the mode goes
 * to parameter 0, and parameters 1 and 2 depend on the mode. ECK1 and Button write the
 * authorization flag and an IMOS index worked out from the configuration. Other modes write the
 * stored LocalControlImos. IMOS indexes are written 1-based, which matches the load algorithm, and
 * GetECU1ImosIndex gives -1 when nothing matches.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using System.Linq;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgControlModeSourceSaveAlgorithm : CzgComponentSaveAlgorithm<ControlModeSource>
    {
        protected const string elementKey = "1";

        protected override void SaveComponentData(IETALSectionWriter componentWriter, ControlModeSource czgComponent)
        {
            IETALWriter writer = componentWriter.DocumentWriter;
            string sectionName = componentWriter.SectionName;
            writer.NewComponentPart(sectionName, "SwitchingType");

            writer.WriteElementParameter(sectionName, elementKey, 0, (int)czgComponent.ControlMode);

            // The cast yields null when the component's configuration is not a CzgConfig2. In that
            // case ECK1 and Button do not write parameter 2 at all.
            CzgConfig2 czgConfig = czgComponent.CzgConfig as CzgConfig2;
            switch (czgComponent.ControlMode)
            {
                case CzgControlSourceMode.ECK1:
                    writer.WriteElementParameter(sectionName, elementKey, 1, czgComponent.ShouldAuthorizationRequired);
                    if (czgConfig != null) writer.WriteElementParameter(sectionName, elementKey, 2, GetECU1ImosIndex(czgConfig));
                    break;
                case CzgControlSourceMode.Button:
                    // Button prefers the IMOS named Resources.LocalControl and otherwise falls
                    // back to the first electronic key's IMOS. For example, a match at Index 4
                    // writes 5.
                    var imosLocal = (czgConfig != null ? czgConfig.Matrix.ImosList.FirstOrDefault((item) => item.Name == Resources.LocalControl) : null);
                    writer.WriteElementParameter(sectionName, elementKey, 1, czgComponent.ShouldAuthorizationRequired);
                    if (czgConfig != null) writer.WriteElementParameter(sectionName, elementKey, 2, imosLocal != null ? (imosLocal.Index + 1) : GetECU1ImosIndex(czgConfig));
                    break;
                default:
                    // For other modes, parameter 1 gets a null string. Parameter 2 gets
                    // LocalControlImos.Index + 1, or 0 when there is none, which is the form the
                    // loader reads back.
                    writer.WriteElementParameter(sectionName, elementKey, 1, (string)null);
                    writer.WriteElementParameter(sectionName, elementKey, 2, czgComponent.LocalControlImos != null ? (czgComponent.LocalControlImos.Index + 1) : 0);
                    break;
            }
        }

        /// <summary>
        /// Finds the IMOS fed directly by the first electronic key's circuit: its discrete signal
        /// must be a CzgReceptCircuitDirectDiscreteSignal whose ReceptCircuit equals that key's
        /// Circuit. Returns the 1-based index, or -1 when there are no keys or no match.
        /// </summary>
        protected static int GetECU1ImosIndex(CzgConfig2 CzgConfig)
        {
            var ecu1 = CzgConfig.ElectronicKeysSettings.ElectronicKeyList.FirstOrDefault();
            if (ecu1 == null) return -1;

            var ECU1Imos = CzgConfig.Matrix.ImosList.FirstOrDefault((item) =>
              {
                  var digitalSignal = item.DiscreteSignal as CzgReceptCircuitDirectDiscreteSignal;
                  if (digitalSignal != null)
                  {
                      if (digitalSignal.ReceptCircuit == ecu1.Circuit)
                          return true;
                  }
                  return false;
              });

            return ECU1Imos != null ? (ECU1Imos.Index + 1) : -1;
        }
    }
}
