/*
 * Reads registrator masks from a czg file into every registrator group, once per interface of the
 * owning configuration. Each interface has a section named by the component name plus its
 * one-based index. Each group reads the element named by its own one-based index. Loading requires
 * the block list component to be loaded first.
 */
using System.Globalization;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Registrator
{
	/// <summary>
	/// Алгоритм загрузки регистраторов из czg-файла
	/// </summary>
	internal class CZGRegistratorLoadAlgorithm : CzgComponentLoadAlgorithmBase<CZGRegistrator, CzgConfigBase>
	{
		protected override void LoadComponentData(IETALReader czgLoader, string componentName, CZGRegistrator component)
		{
			var czgRegistrator = component;
			var interfaces = czgRegistrator.Owner.GetComponent<CZGInterfaceList>();
			foreach (var interf in interfaces)
			{
				// определяем имя секции регистратора в файле конфигурации(с учетом номера интерфейса)
				string sectionName = string.Format(CultureInfo.InvariantCulture,
					"{0}{1}",
					componentName,
					interf.Index + 1);
				// загружаем регистраторы
				foreach (var regGroup in czgRegistrator)
					LoadRegistratorGroup(czgLoader, sectionName, interf, regGroup);
			}
		}

		protected virtual void LoadRegistratorGroup(IETALReader czgLoader, string componentName, CZGInterface interf, CZGRegistratorGroup regGroup)
		{
			string elementName = (regGroup.Index + 1).ToString(CultureInfo.InvariantCulture);
			for (int mask32 = 0; mask32 < regGroup.Mask32Count; mask32++)
			{
				// Each mask takes two slots: the enable mask at 2k and the registration mask at
				// 2k+1. For example, mask 1 uses slots 2 and 3.
				int i = mask32 << 1;
				string enable32 = czgLoader.ReadElementParameterAsString(componentName, elementName, i, "0x00000000");
				// The group applies this mask only when the group is enabled, and only to events
				// whose enable flag is already set for this interface. So the file can clear
				// enable bits but cannot set new ones.
				regGroup.SetRegistrationEnableMask32(mask32, interf, System.Convert.ToUInt32(enable32, 16));
				string registration32 =
					czgLoader.ReadElementParameterAsString(componentName, elementName, i + 1, "0x00000000");
				regGroup.SetRegistrationMask32(mask32, interf, System.Convert.ToUInt32(registration32, 16));
			}
		}

		protected override void DefineComponentsRequiredForLoad(CzgConfigBase czgConfig, IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			required.ComponentWithState((ICzgComponent)czgConfig.GetComponent<ICzgBlockList>(),
				CzgComponentLoadState.Loaded);
		}
	}
}
