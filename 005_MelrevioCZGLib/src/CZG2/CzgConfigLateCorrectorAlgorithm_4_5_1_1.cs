/*
 * Adds two late correction steps on top of the inherited ones, and runs them only when the
 * config's Is4511Not5000 flag is set. The first step rewrites the leading letter of matrix FS
 * addresses for instrument-movement and service signals to SB or SS. The second removes certain
 * double-position LinkPrivate signals from switch-related IEC 61850 logical nodes and reports the
 * removal once.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.Properties;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigLateCorrectorAlgorithm_4_5_1_1 : CzgConfigLateCorrectorAlgorithm_4_5_0_9
    {
        protected override void CorrectConfig(CzgConfig2 czgConfig)
        {
            // Base corrections run first, so the steps below work on a config already corrected by
            // the inherited chain.
            base.CorrectConfig(czgConfig);

            if (czgConfig.Is4511Not5000)
            {
                CorrectImosses(czgConfig);
                CorrectIec61850NodeSignals(czgConfig);
            }
        }

        protected virtual void CorrectImosses(CzgConfig2 config)
        {
            // Для нормальных сигналов меняем бдзш или биустр на SB-ХХ
            foreach (var imos in config.Matrix.ImosList.Where(x =>
                    (x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.InstrumentMovementOutput) &&
                    Regex.IsMatch(x.FSAddress, "^[бb]\\d+", RegexOptions.IgnoreCase)))
            {
                // The pattern matches a Cyrillic or Latin b in either case followed by at least
                // one digit; the first character is taken and every occurrence of it is replaced,
                // so б12 becomes SB12, and Es, En and Ru all get that same string.
                imos.FSAddress_Param.Es = imos.FSAddress_Param.En = imos.FSAddress_Param.Ru =
                    imos.FSAddress.Replace(imos.FSAddress.ToCharArray().FirstOrDefault().ToString(), "SB");
            }

            // Для служебных сигналов меняем  сиг или бидиг на SS-ХХ
            foreach (var imos in config.Matrix.ImosList.Where(x =>
                    (x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ServiceSignal) &&
                    Regex.IsMatch(x.FSAddress, "^[сs]\\d+", RegexOptions.IgnoreCase)))
            {
                // This is the same rewrite for service signals whose address starts with a
                // Cyrillic or Latin s and digits, so с5 becomes SS5.
                imos.FSAddress_Param.Es = imos.FSAddress_Param.En = imos.FSAddress_Param.Ru =
                    imos.FSAddress.Replace(imos.FSAddress.ToCharArray().FirstOrDefault().ToString(), "SS");
            }
        }

        protected void CorrectIec61850NodeSignals(CzgConfig2 czgConfig) 
        {
            // Collects LinkPrivate entries under the signal containers of CSWI, XCBR or XSWI nodes
            // whose attribute is both Dbpos and StVal and which are Signals typed DBPOS or above,
            // or Enum. A missing IEDContainer or DevContainer yields null rather than an empty
            // list. ToList gathers all matches before any removal, so the tree is not changed
            // while the query is still walking it.
            var illegalLinkPrivates = czgConfig.IEDContainer?.DevContainer?.IEDs
                    .SelectMany(
                        ied => ied.GetAllSubElements().OfType<AnyLN>()
                        .Where(ln => (ln.IsCSWI || ln.IsXCBR || ln.IsXSWI) && ln.SignalsContainer != null)
                        .SelectMany(
                            l => l.SignalsContainer.GetAllSubElements<LinkPrivate>()
                                .Where(k => k?.Attribute != null && k.Attribute.IsDbpos && k.Attribute.IsStVal && 
                                    (k is Signal s && (s.Type >= IEC61850.CidEnums.ObjectTypesEnum.DBPOS || s.Type == IEC61850.CidEnums.ObjectTypesEnum.Enum))
                                )
                        )
                 ).ToList();

            // A null list counts as no matches; the error message appears once per call, not once
            // per removed element.
            if (illegalLinkPrivates?.Any() ?? false)
            {
                illegalLinkPrivates.Each(x => x.GetParent<AnyLN>().RemoveElement(x));
                Melrevio.Common.Common.ShowError(Resources.InCorrectLinkPrivateElementsRemoved);
            }
        }
    }
}
