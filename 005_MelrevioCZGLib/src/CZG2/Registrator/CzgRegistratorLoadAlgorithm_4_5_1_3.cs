using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Registrator
{
	/// <summary>
	/// Алгоритм загрузки регистраторов для версии 4.5.1.3
	/// </summary>
	class CzgRegistratorLoadAlgorithm_4_5_1_3 : CzgRegistratorLoadAlgorithm_4_5_1_1
	{
		protected override void DefineComponentsRequiredForLoad(CzgConfigBase czgConfig, IRequiredComponentForLoadAccepter required)
		{
			// The base requirements are kept, and the new one is added on top of them.
			base.DefineComponentsRequiredForLoad(czgConfig, required);

			// нам нужны сигналы цикла
			required.ComponentWithState(czgConfig.GetComponent<SettlementCycleSignalsList>(), CzgComponentLoadState.ElementsCreated);
		}
	}
}
