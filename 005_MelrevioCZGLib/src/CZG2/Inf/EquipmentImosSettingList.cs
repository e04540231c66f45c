using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Inf
{
	/// <summary>
	/// Список настроек информации для каждого ИМОС.
	/// </summary>
	[Serializable]
	public class EquipmentImosSettingList : CzgElementListComponent2<EquipmentImosSetting>
	{
		#region Организация и управление коллекцией.
		private const string _componentName = "InfEquipmentImosSettingList";
		public override string ComponentName { get { return _componentName; } }

        public EquipmentImosSettingList(CzgConfig2 owner) : base(owner) { }

		public void Add(EquipmentImosSetting equipmentImosSetting)
		{
            base.Add(equipmentImosSetting);
            // Add also registers the setting as a child entity, so add through this method and not
            // through the base list.
            RegisterChildEntity(equipmentImosSetting);
		}

		public void RemoveAll() { Clear(); }
		#endregion
    }

	#region Алгоритмы загрузки и сохранения
	internal class EquipmentImosSettingListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<EquipmentImosSettingList, EquipmentImosSetting>
	{
        /// <summary>
        /// Создает объекты и добавляет их в список.
        /// </summary>
        /// <param name="componentReader">Чтец секции ETAL.</param>
        /// <param name="component">Список, в который добавятся объекты.</param>
        protected override void CreateElements(IETALSectionReader componentReader, EquipmentImosSettingList component)
        {
            // The list is cleared first, so loading replaces all existing settings and does not
            // append to them.
            component.RemoveAll();

            // One empty setting is created per file element; their data is filled in later by
            // LoadElementData.
            componentReader.GetElementsCount().Times(() => component.Add(new EquipmentImosSetting(component)));

		}
		

		/// <summary>
		/// Загружает данные в объект.
		/// </summary>
		/// <param name="elementReader">Чтец данных для объекта.</param>
		/// <param name="element">Объект для записи в него данных.</param>
		protected override void LoadElementData(IETALElementReader elementReader, EquipmentImosSetting element)
		{
		    CzgConfig2 czgconfig = OwnerHelper.GetOwner<CzgConfig2>(element);
            element.ImosNumber = elementReader.ParameterAsInt(0); // Загрузка ИМОС (информация об ИМОС).
		    // If no IMOS has the stored index, Imos is left null.
		    element.Imos = czgconfig.Matrix.ImosList.FirstOrDefault(imos => imos.Index == element.ImosNumber);
            element.EquipmentNumber = elementReader.ParameterAsInt(1); // Загрузка нумерации добавленного оборудования.
		    // EquipmentNumber counts from 1 while Equipment.Index counts from 0, so number 3
		    // matches index 2; -1 or a number with no match leaves Equipment null.
		    element.Equipment =
		        czgconfig.EquipmentList.FirstOrDefault(
		            e => e.Index + 1 == element.EquipmentNumber);

            // The purpose is a single code from 1 to 7, and any other value, including 0, leaves
            // every flag false. Flags are only set here, never cleared, which relies on the list
            // being freshly created.
            int type = elementReader.ParameterAsInt(2); // Загрузка назначения.
			switch (type)
			{
                case 1: element.IsRelayProtection = true; break;
                case 2: element.IsEmergencyAutomation = true; break;
                case 3: element.IsNetworkAutomation = true; break;
                case 4: element.IsAutoRas = true; break;
                case 5: element.IsOmp = true; break;
                case 6: element.IsTechnicalAutomation = true; break;
                case 7: element.IsSopt = true; break;
			}
			
            // The signal type is cast without a range check, so an unknown number is kept as is.
            element.SignalType = (SignalType)elementReader.ParameterAsInt(3); // Загрузка типа логического сигнала.
		}
	}
	
	
	internal class EquipmentImosSettingListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<EquipmentImosSettingList, EquipmentImosSetting>
	{
		/// <summary>
		/// Получить ключ для элемента. Ключом в прошивке является Номер объекта, который начинается с 1. Поэтому в любом случае нужно вычислить порядковый номер объекта в коллекции.
		/// </summary>
		/// <param name="element">Объект для вычисления его номера.</param>
		protected override string GetElementKey(EquipmentImosSetting element)
		{
			// The key counts only settings that are saved, from 1, so saved keys stay
			// consecutive; a skipped setting gets key 0, since IndexOf gives -1.
			return (element.Owner.Where(x => !(x.IsSettingsDefault && x.IsSettingsToBeCleared)).ToList().IndexOf(element) + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
    
        /// <summary>
        /// Сохранить данные для элемента.
        /// </summary>
        /// <param name="elementWriter">Писатель для данных элемента.</param>
        /// <param name="element">Элемент, данные которого сохраняются.</param>
        protected override void SaveElementData(IETALElementWriter elementWriter, EquipmentImosSetting element)
        {
            // A setting is skipped only when it is default and also has EquipmentNumber -1.
            if (element.IsSettingsDefault && element.IsSettingsToBeCleared) return; // Пропуск по умолчанию незаполненных списков настроек.
			
            IETALWriter document = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementName = elementWriter.ElementKey;
			
            // If Imos is null the stored ImosNumber is written; the IMOS index is written as is, with no offset of
            // 1.
            document.WriteElementParameter(sectionName, elementName, 0, element.Imos != null ? element.Imos.Index : element.ImosNumber); // Сохранение ИМОС (информация об ИМОС).
            document.WriteElementParameter(sectionName, elementName, 1, element.EquipmentNumber); // Сохранение нумерации добавленного оборудования.
            // Сохранение назначения.
			
            if (element.IsRelayProtection) document.WriteElementParameter(sectionName, elementName, 2, 1);
            else if (element.IsEmergencyAutomation) document.WriteElementParameter(sectionName, elementName, 2, 2);
            else if (element.IsNetworkAutomation) document.WriteElementParameter(sectionName, elementName, 2, 3);
            else if (element.IsAutoRas) document.WriteElementParameter(sectionName, elementName, 2, 4);
            else if (element.IsOmp) document.WriteElementParameter(sectionName, elementName, 2, 5);
            else if (element.IsTechnicalAutomation) document.WriteElementParameter(sectionName, elementName, 2, 6);
            else if (element.IsSopt) document.WriteElementParameter(sectionName, elementName, 2, 7);
            else document.WriteElementParameter(sectionName, elementName, 2, 0);
			
            document.WriteElementParameter(sectionName, elementName, 3, (int)element.SignalType);  // Сохранение типа логического сигнала.
        }
	}
	#endregion
}
