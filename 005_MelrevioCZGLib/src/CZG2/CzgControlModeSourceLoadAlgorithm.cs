/*
 * Reads a control mode source from element "1" of a section. Parameter 0 gives the mode; then,
 * depending on the mode, the loader reads either the authorization flag or a 1-based IMOS index
 * that it resolves against the owner's matrix list.
 */
using Syrotec.AltFXtension;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgControlModeSourceLoadAlgorithm : CzgComponentLoadAlgorithm2<ControlModeSource>
    {
        protected const string elementKey = "1";

        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, ControlModeSource czgComponent)
        {
            // A missing value gives 0, which is cast to CzgControlSourceMode as it is.
            czgComponent.ControlMode = (CzgControlSourceMode)czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 0, 0);

            if (czgComponent.ControlMode.In(CzgControlSourceMode.ECK1, CzgControlSourceMode.Button))
            {
                czgComponent.ShouldAuthorizationRequired = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 1, false);
            }
            else
            {
                var imosList = czgComponent.Owner.Matrix.ImosList;
                var imosIndex = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 2, 0);
                // Parameter 2 is 1-based, with 0 meaning none. Index 3 picks ImosList[2], while 0
                // or a value above Count leaves LocalControlImos null.
                czgComponent.LocalControlImos = (imosIndex != 0) && (imosIndex <= imosList.Count) ? imosList[imosIndex - 1] : null;
            }
        }
    }
}
