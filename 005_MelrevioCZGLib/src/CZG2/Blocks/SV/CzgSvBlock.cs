using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;


namespace Melrevio.CZGLib.CZG2.Blocks.SV
{
    /// <summary>
    /// Блок Sampled Values.
    /// </summary>
    [Serializable]
    public class CzgSvBlock : CzgSensorBlock2
    {
        /// <summary>
        /// Список ASDU.
        /// </summary>
        private readonly CzgChildObjectList<CzgSvBlockASDU> ASDUs_Param;

        /// <summary>
        /// Cписок ASDU
        /// </summary>
        public ReadOnlyCollection<CzgSvBlockASDU> ASDUs
        {
            // Returns a snapshot copy, so adding or removing ASDUs later does not change a
            // collection already handed out.
            get { return ASDUs_Param.ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Owners are ASDUs with no OwnerReservationSv; an ASDU that has one is a backup of another
        /// ASDU.
        /// </summary>
        public ReadOnlyCollection<CzgSvBlockASDU> ASDUsOwners
        {
            get { return ASDUs_Param.Where(x => x.OwnerReservationSv == null).ToList().AsReadOnly(); }
        }

        public ReadOnlyCollection<CzgSvBlockASDU> ASDUsReservations
        {
            get { return ASDUs_Param.Where(x => x.OwnerReservationSv != null).ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Owners plus only those backups whose IsReservationSV flag is set; backups with the flag
        /// cleared are left out.
        /// </summary>
        public ReadOnlyCollection<CzgSvBlockASDU> ASDUsOnOwnersAndReservs
        {
            get { return ASDUs_Param.Where(x => x.OwnerReservationSv == null || x.IsReservationSV).ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Блок будет разделяться на N количество блоков в зависимости
        /// от количества ASDU и включенных каналов.
        /// </summary>
        public Int32 VirtualBlocksOnLoadingFromCzgCount;

        /// <summary>
        /// Количество виртуальных блоков.
        /// </summary>
        public Int32 VirtualBlocksCount
        {
            get
            {
                // Ceiling division by 9 over enabled owner outputs: adding 8 before dividing
                // rounds up, so 0 outputs give 0 blocks, 1 to 9 give 1, and 10 give 2.
                var paddedOutputCount =ASDUs
                        .Where(a => a.OwnerReservationSv == null)
                        .Sum(a => a.GetSensorOutputsEnableCountByTypeChannelMaskEnable()) + 8;
                return paddedOutputCount/9;
            }
        }

        /// <summary>
        /// Получить количество ASDU владельцев.
        /// </summary>
        public int ASDUsOwnerCount
        {
            get
            {
                return ASDUs_Param.Count(x => x.OwnerReservationSv == null);
            }
        }

        /// <summary>
        /// Получить количество ASDU владельцев и резерва.
        /// </summary>
        public int ASDUsOnOwnersAndReservsCount
        {
            get
            {
                return ASDUs_Param.Count(x => x.OwnerReservationSv == null || x.IsReservationSV);
            }
        }

        /// <summary>
        /// Получить количество ASDU резерва.
        /// </summary>
        public int ASDUsReservCount
        {
            get
            {
                // Counts backups whose reservation is switched on; together with
                // ASDUsWhereOffReservCount this covers every non-owner ASDU.
                return ASDUs_Param.Count(x => x.OwnerReservationSv != null && x.IsReservationSV);
            }
        }

        /// <summary>
        /// Получить количество ASDU на резерве с выключенным резервом.
        /// </summary>
        public int ASDUsWhereOffReservCount
        {
            get
            {
                return ASDUs_Param.Count(x => x.OwnerReservationSv != null && x.IsReservationSV == false);
            }
        }

        /// <summary>
        /// Интерфейс ETC.
        /// </summary>
        public ICzgParameter<CZGInterface> EhtInterface_Param;

        /// <summary>
        /// Свойство для чтения и записи <see cref="EhtInterface_Param"/>.
        /// </summary>
        public CZGInterface EhtInterface
        {
            get { return GetCzgParameterValue(EhtInterface_Param); }
            set { SetCzgParameterValue(EhtInterface_Param, value); }
        }

        /// <summary>
        /// Выходы блока Sampled Values.
        /// Выведены в список для удобства использования в GUI.
        /// </summary>
        public ReadOnlyCollection<CzgSvSensorOutput> Outputs =>
            Owner.CzgConfig is CzgConfig2 config && config.IsCpSvVersion() //если новая версия БД 
                 ? ASDUsOwners.SelectMany(asdu => asdu.SensorOutputs.Where(x=>x.CheckEnableSignal()))
                .ToList().AsReadOnly()
                : ASDUsOwners.SelectMany(asdu => asdu.SensorOutputs).ToList().AsReadOnly();

        #region Событие: список выходных аналоговых сигналов изменился.

        /// <summary>
        /// Событие возникает при изменении свойства Outputs.
        /// </summary>
        [field: NonSerializedAttribute]
        public event EventHandler BlockOutputsChanged;

        /// <summary>
        /// Событие возникает при изменении свойства Outputs.
        /// </summary>
        [field: NonSerializedAttribute]
        public event EventHandler BlockAddOutputsChanged;

        /// <summary>
        /// Событие возникает при изменении свойства Outputs.
        /// </summary>
        [field: NonSerializedAttribute]
        public event EventHandler BlockDeleteOutputsChanged;

        /// <summary>
        /// Событие возникает при изменении свойства Outputs.
        /// </summary>
        [field: NonSerializedAttribute]
        public event EventHandler BlockUpdateOutputsChanged;

        #endregion Событие: список выходных аналоговых сигналов изменился. 

        /// <summary>
        /// Инициализация свойств и полей блока Sampled Values.
        /// </summary>
        /// <param name="lzgBlock"></param>
        public CzgSvBlock(LzgSensor2 lzgBlock) : base(lzgBlock)
        {
            // The list is registered as a child entity so that it belongs to this block; it is
            // created inline in the same call.
            RegisterChildEntities(
                ASDUs_Param = new CzgChildObjectList<CzgSvBlockASDU>(this)
                );

            EhtInterface_Param = CreateCzgParameter<CZGInterface>();
        }

        /// <summary>
        /// Добавить ASDU.
        /// </summary>
        /// <param name="asdu">ASDU.</param>
        public void AddASDU(CzgSvBlockASDU asdu)
        {
            ASDUs_Param.Add(asdu);
            // Every ASDU added by AddASDU or InsertASDU must be subscribed, or its changes and
            // reference events will not reach this block's events.
            SubEvents(asdu);
        }

        /// <summary>
        /// Вставить ADSU.
        /// </summary>
        /// <param name="index">Индекс куда надо вставить.</param>
        /// <param name="asdu">ASDU.</param>
        public void InsertASDU(Int32 index, CzgSvBlockASDU asdu)
        {
            ASDUs_Param.Insert(index, asdu);
            SubEvents(asdu);
        }

        private void SubEvents(CzgSvBlockASDU asdu)
        {
            // Events from each ASDU are re-raised through this block's own events, so subscribers
            // only need to attach to the block.
            asdu.ChangeDataSetTypeHandler += AsduChanged;
            asdu.UpdateDataChange += AsduUpdate;
            asdu.ExternalReferences.ExternalReferenceRemovedHandler += OnExternalReferenceRemovedHandler;
            asdu.ExternalReferences.ReceiverPathRemovedHandler += OnReceiverPathRemovedHandler;
            asdu.ExternalReferences.ReceiverPathAddedHandler += OnReceiverPathAddedHandler;
            asdu.ExternalReferences.ExternalReferenceParameterChanged += OnExternalReferenceParameterChanged;
        }

        /// <summary>
        /// Событие на изменение зависимостей.
        /// </summary>
        public event EventHandler<CzgObjectEventArgs<CzgExternalReference>> ExternalReferenceRemovedHandler;

        /// <summary>
        /// Событие на изменение зависимостей.
        /// </summary>
        private void OnExternalReferenceRemovedHandler(object sender,
            CzgObjectEventArgs<CzgExternalReference> e)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call does not lead to a null invocation.
            var tmp = ExternalReferenceRemovedHandler;
            tmp?.Invoke(sender, e);
        }

        /// <summary>
        /// Событие на изменение зависимостей.
        /// </summary>
        public event EventHandler<CustomEventArgs<string>> ReceiverPathRemovedHandler;

        /// <summary>
        /// Событие на изменение зависимостей.
        /// </summary>
        private void OnReceiverPathRemovedHandler(object sender, CustomEventArgs<string> e)
        {
            EventHandler<CustomEventArgs<string>> tmp = ReceiverPathRemovedHandler;
            tmp?.Invoke(sender, e);
        }

        /// <summary>
        /// Событие на изменение зависимостей.
        /// </summary>
        public event EventHandler<CustomEventArgs<string>> ReceiverPathAddedHandler;

        /// <summary>
        /// Событие на изменение зависимостей.
        /// </summary>
        private void OnReceiverPathAddedHandler(object sender, CustomEventArgs<string> e)
        {
            EventHandler<CustomEventArgs<string>> tmp = ReceiverPathAddedHandler;
            tmp?.Invoke(sender, e);
        }

        /// <summary>
        /// Событие на изменение зависимостей.
        /// </summary>
        public event EventHandler<CzgParameterEventArgs> ExternalReferenceParameterChanged;

        /// <summary>
        /// Событие на изменение зависимостей.
        /// </summary>
        private void OnExternalReferenceParameterChanged(object sender, CzgParameterEventArgs e)
        {
            EventHandler<CzgParameterEventArgs> tmp = ExternalReferenceParameterChanged;
            tmp?.Invoke(sender, e);
        }

        /// <summary>
        /// Событие на изменение внутренностей
        /// </summary>
        /// <param name="sender">Объект события.</param>
        /// <param name="eventArgs">Аргументы события.</param>
        public void AsduChanged(object sender, EventArgs eventArgs)
        {
            if (BlockOutputsChanged != null)
                BlockOutputsChanged(this, eventArgs);
        }

        /// <summary>
        /// Событие на изменение внутренностей
        /// </summary>
        /// <param name="sender">Объект события.</param>
        /// <param name="eventArgs">Аргументы события.</param>
        public void AsduAdd(object sender, EventArgs eventArgs)
        {
            if (BlockAddOutputsChanged != null)
                BlockAddOutputsChanged(this, eventArgs);
        }

        /// <summary>
        /// Событие на изменение внутренностей
        /// </summary>
        /// <param name="sender">Объект события.</param>
        /// <param name="eventArgs">Аргументы события.</param>
        public void AsduDelete(object sender, EventArgs eventArgs)
        {
            if (BlockDeleteOutputsChanged != null)
                BlockDeleteOutputsChanged(this, eventArgs);
        }

        /// <summary>
        /// Событие на изменение внутренностей
        /// </summary>
        /// <param name="sender">Объект события.</param>
        /// <param name="eventArgs">Аргументы события.</param>
        public void AsduUpdate(object sender, EventArgs eventArgs)
        {
            if (BlockUpdateOutputsChanged != null)
                BlockUpdateOutputsChanged(this, eventArgs);
        }

        /// <summary>
        /// Удаление ASDU из списка.
        /// </summary>
        /// <param name="asdu">ASDU, которую нужно удалить.</param>
        public void RemoveASDU(CzgSvBlockASDU asdu)
        {
            // The removal event is raised before the ASDU's handlers are detached, so a handler
            // that runs during removal can still see the ASDU in its subscribed state.
            ASDUs_Param.Remove(asdu);
            OnAsduRemoved(asdu);
            // Only these two handlers are detached; the four ExternalReferences subscriptions made
            // in SubEvents are left in place.
            asdu.ChangeDataSetTypeHandler -= AsduChanged;   //Удалил обработчика на асду
            asdu.UpdateDataChange -= AsduUpdate;
            // Both notifications are raised after the list already lacks the ASDU, so handlers
            // that rebuild from Outputs see the new state.
            AsduChanged(this, EventArgs.Empty);     //Отправка события на обновление типов.
            AsduDelete(this, EventArgs.Empty);      //Отправка события на обновление типов
        }

        /// <summary>
        /// Обработчик удаления ASDU.
        /// </summary>
        public EventHandler<CzgObjectEventArgs<CzgSvBlockASDU>> AsduRemovedHandler;

        /// <summary>
        /// Уведомление об удалении ASDU.
        /// </summary>
        /// <param name="asdu">Удалённая ASDU.</param>
        private void OnAsduRemoved(CzgSvBlockASDU asdu)
        {
            var tmp = AsduRemovedHandler;
            tmp?.Invoke(this, new CzgObjectEventArgs<CzgSvBlockASDU>(asdu));
        }

        /// <summary>
        /// Получить список имен data set type.
        /// </summary>
        /// <returns>Список имен data set type.</returns>
        public virtual List<String> GetDataSetNames()
        {
            var czgConfig = Owner.CzgConfig;
            var isCZG450 = czgConfig.CzgVersion >= (CZGVersion)"4.5.0.5";
            var names = new List<String>();

            if (!isCZG450)
                names.Add(Resources.CzgSVBlock_GetDataSetNames_Common);
            var czgConf = czgConfig as CzgConfig2;
            if (czgConf is CzgConfig2 && czgConf.IsCpSvVersion()) //CP-version
            {
                var asdus = ASDUsOwners.ToArray();
                // CP version: one name per owner ASDU. A backup-enabled owner shows both its own
                // and its backup's SMV_ID, for example "Name (A/B)(Set)". A missing data set type
                // or SVID leaves that part empty.
                for (int i = 0; i < asdus.Count(); i++)
                {
                    CzgSvBlockASDU asdu = asdus[i];
                    var dataSetValSummary = czgConf.LZGConfig.SVDataSetValueList
                                                    .FirstOrDefault(x => x.DataSetType == asdu.DataSetType);
                    string datasetNameItem = dataSetValSummary?.DataSetName;

                    names.Add(asdu.IsReservationSV
                        ? String.Format(CultureInfo.CurrentCulture, "{0} ({1}/{2})({3})", asdu.NameOfAsdu,
                            asdu.SVID?.SMV_ID, asdu.ChildReservationSv?.SVID?.SMV_ID, datasetNameItem)
                        : String.Format(CultureInfo.CurrentCulture, "{0} ({1})({2})", asdu.NameOfAsdu,
                            asdu.SVID?.SMV_ID, datasetNameItem));
                }
            }
            else//TP,UDP-version
            {
                // TP/UDP version: numbering uses the position in all ASDUs, backups included, so
                // one ASDU with both current and voltage types yields two names, ASDU1_Inn and
                // ASDU1_Unn.
                for (int i = 0; i < ASDUs.Count; i++)
                {
                    CzgSvBlockASDU asdu = ASDUs[i];
                    if (asdu.HasCurrentType) names.Add(String.Format("ASDU{0}_{1}", i + 1, //ASDU1_Inn
                        isCZG450 && asdu.SVID != null ? asdu.SVID.SMV_ID + " (Inn)" : "Inn"));
                    if (asdu.HasVoltageType) names.Add(String.Format("ASDU{0}_{1}", i + 1, //ASDU1_Unn
                        isCZG450 && asdu.SVID != null ? asdu.SVID.SMV_ID + " (Unn)" : "Unn"));
                }
            }
            
            return names;
        }

        public List<CzgSvBlockASDU> GetSvblockAsdu()
        {
            var result = new List<CzgSvBlockASDU>();

            // An owner ASDU with both current and voltage types is added twice, once per type, so
            // indexes match the TP/UDP names from GetDataSetNames.
            foreach (var asdu in ASDUsOwners)
            {
                if (asdu.HasCurrentType)
                    result.Add(asdu);

                if (asdu.HasVoltageType)
                    result.Add(asdu);
            }

            return result;
        }

        /// <summary>
        /// Удаление из списка всех ASDU.
        /// </summary>
        public void Clear()
        {
            // Clears the list without detaching the ASDU event handlers and without raising
            // removal or change events.
            ASDUs_Param.Clear();
        }

        /// <summary>
        /// Получить базовый адрес сигнала для ASDU (общее количество для превидущих).
        /// Расчитывается через количество сигналов.
        /// </summary>
        /// <param name="asdu">ASDU.</param>
        /// <returns>Базовый адрес сигнала для ASDU (общее количество для превидущих).
        /// Расчитывается через количество сигналов</returns> 
        public Int32 BaseSensorOutputIndexForASDU(CzgSvBlockASDU asdu)
        {
            Int32 addr = 0;

            var czgConfig = Owner.CzgConfig;
            
            // Sums the output counts of the owners placed before the given ASDU. For an ASDU that
            // is not an owner, IndexOf gives -1, and the range is then assumed to be empty, so the
            // result is 0.
            0.UpTo(ASDUsOwners.IndexOf(asdu) - 1)
                .Each(num => //перебор выходных сигналов АСДУ.
                {
                    // This must use the same enable filter as Outputs, so that the base index
                    // points to the right place in that list.
                    addr += (czgConfig is CzgConfig2 config && config.IsCpSvVersion()) //если новая версия БД 
                        ? ASDUsOwners[num].SensorOutputs.Where(x=>x.CheckEnableSignal()).ToList().Count //число только выходных сигналов, которые используются.   
                        : ASDUsOwners[num].SensorOutputs.Count;
                });

            return addr;
        }

        public IList<CzgSvBlockASDU> GetOwnersASDUs()
        {
            return ASDUs_Param.Where(x => x.OwnerReservationSv == null).ToList().AsReadOnly();
        }

        /// <summary>
        /// Tries numbers 1, 2, 3 and so on until the formatted id is used by no ASDU, backups
        /// included, so the result is the lowest free number.
        /// </summary>
        public string GenerateSMV_ID()
        {
            var smvId = 1;
            var smv_id = string.Format(CultureInfo.InvariantCulture, CzgFeaturesSv.DefaultFormatSvId, smvId);
            while (ASDUs.Any(asdu => asdu.SVID != null && asdu.SVID.SMV_ID == smv_id))
            {
                smvId++;
                smv_id = string.Format(CultureInfo.InvariantCulture, CzgFeaturesSv.DefaultFormatSvId, smvId);
            }

            return smv_id;
        }

        /// <summary>
        /// The count is formatted directly with no check for duplicates, so the caller is
        /// responsible for making sure the id is unique.
        /// </summary>
        public string GenerateSMV_ID(int allCountAsdu)
        {
            return string.Format(CultureInfo.InvariantCulture, CzgFeaturesSv.DefaultFormatSvId, allCountAsdu);
        }
    }
}
