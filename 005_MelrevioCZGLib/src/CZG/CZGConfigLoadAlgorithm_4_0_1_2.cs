using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Registrator;

namespace Melrevio.CZGLib.CZG
{
    [SupportedCZGVersions(From = "4.0.1.2", To = "4.0.1.3")]
    internal class CZGConfigLoadAlgorithm_4_0_1_2 : CZGConfigLoadAlgorithm
    {
        /// <summary>
        /// Both versions in the attribute's range read the matrix with the 4_0_1_3 reader.
        /// </summary>
        protected override CZGMatrixLoadAlgorithm GetIMOSListLoadAlgorithm()
        {
            return new CZGMatrixLoadAlgorithm_4_0_1_3();
        }

        protected virtual CZGInterfaceListLoadAlgorithm GetInterfaceLoadAlgorithm()
        {
            return new CZGInterfaceListLoadAlgorithm();
        }

        protected virtual CZGRegistratorLoadAlgorithm GetRegistratorLoadAlgorithm()
        {
            return new CZGRegistratorLoadAlgorithm();
        }

        /// <summary>
        /// The inherited components are registered first. The interface list and the registrator
        /// follow, in that order, each paired with the reader from its factory.
        /// </summary>
        protected override void BuildConfigLoadAlogrithm(IETALReader loader, CZGConfig config)
        {
            base.BuildConfigLoadAlogrithm(loader, config);
            AddLoadingComponent(config.InterfaceList, GetInterfaceLoadAlgorithm());
            AddLoadingComponent(config.Registrator, GetRegistratorLoadAlgorithm());
        }
    }
}
