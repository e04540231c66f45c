/*
 * Writes each registrator group's enable and registration masks into a czg file, in the same
 * layout the loader reads. There is one section per interface, named by the component name plus
 * the one-based interface index. Within it, each group gets an element at its one-based index,
 * with two parameter slots per 32-bit mask. An interface that is not enabled is written with the
 * state of the first interface in the list instead of its own.
 */
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Registrator
{
	/// <summary>
	/// Алгоритм запись регистраторов в czg-файл
	/// </summary>
	internal class CZGRegistratorSaveAlgorithm
		: CzgComponentSaveAlgorithm<CZGRegistrator>
	{
		protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGRegistrator czgComponent)
		{
			IETALWriter czgWriter = componentWriter.DocumentWriter;
			string sectionName = componentWriter.SectionName;
			var czgRegistrator = czgComponent;
			CZGInterfaceList interfaceList = czgRegistrator.CzgConfig.GetComponent<CZGInterfaceList>();
			foreach (var regGroup in czgRegistrator)
				SaveRegistratorGroup(czgWriter, sectionName, interfaceList, regGroup);
		}
		protected virtual void SaveRegistratorGroup(IETALWriter etalSaver, string componentName,
			CZGInterfaceList interfaceList, CZGRegistratorGroup regGroup)
		{
			int elementIndex = regGroup.Index + 1;
			foreach (var regInterface in interfaceList)
			{
				// определяем имя секции регистратора в файле конфигурации(с учетом номера интерфейса)
				string regInterfaceSectionName = string.Format(CultureInfo.InvariantCulture,
					"{0}{1}",
					componentName,
					regInterface.Index + 1);
				// определяем интерфейс, состояние которого необходимо записать в файл
				var saveInterface = regInterface.Enable ? regInterface : interfaceList.First();
				// пишем состояния всех параметров регистратора(группу параметров)
				for (int mask32 = 0; mask32 < regGroup.Mask32Count; mask32++)
				{
					int i = mask32 << 1;
					// Masks are written as 0x followed by eight uppercase hex digits. For example,
					// bits 1 and 3 set give 0x0000000A, which the loader parses back in base 16.
					etalSaver.WriteElementParameter(regInterfaceSectionName, elementIndex, i,
						string.Format(CultureInfo.InvariantCulture, "0x{0:X8}",
							regGroup.GetRegistrationEnableMask32(mask32, saveInterface)));
					etalSaver.WriteElementParameter(regInterfaceSectionName, elementIndex, i + 1,
						string.Format(CultureInfo.InvariantCulture, "0x{0:X8}",
							regGroup.GetRegistrationMask32(mask32, saveInterface)));
				}
				// Tags each interface section with the RegistratorMasks component type.
				etalSaver.SetComponentType(regInterfaceSectionName, "RegistratorMasks");
			}
		}
	}
}
