/*
 * Builds and holds a configuration's interface elements from the LZG configuration's interface
 * list, and answers queries over them: enabled interfaces, Ethernet and serial interfaces,
 * protocol presence, and a bit mask of the enabled ones. The first constructor wraps every LZG
 * interface that is not a wave-fault interface; the second wraps only wave-fault interfaces. Both
 * finish with AcceptChanges, so the built state is the baseline. Only one interface is meant to
 * hold sync through SyncInterface, and after SubscribeComponentHandlers a disabled sync interface
 * loses it. The load and save algorithms read and write per-element parameters 0 to 2 (enable,
 * sync, service) on elements the constructor already created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG
{
    [Serializable]
    public class CZGInterfaceList : CZGElementListComponent<CZGInterface>
    {
        #region Constants

        public const string _ComponentName = "Interface";

        #endregion

        #region Properties

        /// <summary>
        /// <see cref="CzgElementListComponent"/>.
        /// </summary>
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Битовая маска разрешенных интерфейсов для записи
        /// в константу течения времени задания уставок.
        /// </summary>
        internal uint EnableInterfacesMask
        {
            get
            {
                // Each enabled interface sets the bit at its Index; for example, enabled
                // interfaces with Index 0 and 2 give 0b101 = 5, and no enabled interfaces give 0.
                uint result = 0;
                foreach (var interf in this)
                {
                    if (interf.Enable)
                        result |= (uint) (1 << interf.Index);
                }
                return result;
            }
        }

        /// <summary>
        /// Интерфейс синхронизации.
        /// </summary>
        public CZGInterface SyncInterface
        {
            // The getter returns the first interface whose SyncEnable is set, or null when none
            // is.
            get { return this.FirstOrDefault(intref => intref.SyncEnable); }
            set
            {
                // Only the interface the getter returns is cleared, so assigning the current one
                // does nothing and assigning null just turns sync off.
                var prevInterf = SyncInterface;

                if (prevInterf == value)
                    return;

                if (prevInterf != null)
                    prevInterf.SyncEnable = false;

                if (value != null)
                    value.SyncEnable = true;
            }
        }

        /// <summary>
        /// Включенные интерфейсы.
        /// </summary>
        public IList<CZGInterface> EnabledInterfaces
        {
            // ToList makes the result a snapshot, so later Enable changes do not show up in a list
            // already returned.
            get { return this.Where(i => i.Enable).ToList(); }
        }

        /// <summary>
        /// Включенные интерфейсы со входами цепей неисправности.
        /// </summary>
        public IList<CZGInterface> EnabledInterfacesAndCpSv
        {
            // Disabled interfaces are included too when IsCpSvInputBlock is set.
            get { return this.Where(i => i.Enable || i.IsCpSvInputBlock).ToList(); }
        }

        /// <summary>
        /// Интерфейсы ethernet.
        /// </summary>
        public IEnumerable<CZGInterface> EthernetInterfaces
        {
            // Unlike EnabledInterfaces, this is a deferred query that is evaluated again on every
            // enumeration.
            get { return this.Where(i => i.IsEthernet); }
        }

        /// <summary>
        /// Последовательные интерфейсы
        /// </summary>
        public IEnumerable<CZGInterface> SerialInterfaces
        {
            get { return this.Where(i => i.IsSerial); }
        }

        /// <summary>
        /// Интерфейс ethernet.
        /// </summary>
        public CZGInterface Ethernet
        {
            get
            {
                // Elements are matched by reference against the LZG configuration's Ethernet
                // interface. SingleOrDefault throws if more than one element wraps it, and null is
                // returned when the LZG side has none.
                var lzgEthernet = Owner.LZGConfig.InterfaceList.Ethernet;

                if (lzgEthernet != null)
                    return this.SingleOrDefault(item => item.LzgInterface == lzgEthernet);

                return null;
            }
        }

        /// <summary>
        /// Включен ли протокол МЭК 103.
        /// </summary>
        public bool Iec103IsPresent
        {
            // Only enabled interfaces count, and an interface with no program protocol is skipped.
            get { return EnabledInterfaces.Any(i => i.ProgramProtocol != null && i.ProgramProtocol.IsIec103); }
        }

        /// <summary>
        /// Включен мастер МЭК-103. МЭК-103 может быть включен также и как STP,
        /// но мастер - не STP.
        /// </summary>
        public bool Iec103MasterPresent
        {
            get { return EnabledInterfaces.Any(i => i.ProgramProtocol != null && i.ProgramProtocol.IsIec103Master); }
        }

        #endregion

        #region Public methods

        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор.
        /// </summary>
        public CZGInterfaceList(CzgConfigBase owner)
            : base(owner)
        {
            // cfg2 is null when the owner is not a CzgConfig2, and then COM and USB interfaces get
            // no default protocol.
            var cfg2 = owner as CzgConfig2;

            var lzgVersion = Owner.LZGConfig.LZGVersion;

            //Создаем на основе инфы из ЛЗГ
            foreach (LZGInterface lzgInterface in Owner.LZGConfig.InterfaceList.Where(x => !x.IsWaveFaultInterface))
            {
                var interf = new CZGInterface(this, lzgInterface);

                if (lzgVersion >= "4.0.2.1")
                {
                    if (lzgInterface.IsCom1 || lzgInterface.IsCom2 || lzgInterface.IsUsb)
                        interf.ProgramProtocol = cfg2 == null
                                                     ? null
                                                     : cfg2.LZGConfig.ProgramProtocols.FirstOrDefault(
                                                         lzgProgramProtocol => lzgProgramProtocol.IsModbusRTU);
                }
                Add(interf);
            }

            var cpInterface = Owner.LZGConfig.InterfaceList.FirstOrDefault(x => (!x.IsNetWorkMode && x.SyncTimeMode == 2));
            if (lzgVersion >= "4.1.1.2" && lzgVersion < "5.0.0.0" && cpInterface != null)
            {
                Add(new CZGInterface(this, cpInterface));
            }

            // Service is made exclusive: every element is cleared first, then the third element
            // gets it when there are at least three, otherwise the first. With 4 interfaces index
            // 2 is chosen; with 2 interfaces index 0 is chosen.
            if ((cfg2 != null || owner is CZGConfig) && this.Any())
            {
                this.Each(item => item.ServiceEnable = false);
                this[this.Count() >= 3 ? 2 : 0].ServiceEnable = true;
            }

            // Records the constructed state as accepted, so the defaults assigned above are not
            // counted as changes.
            AcceptChanges();
        }

        private void OnInterfaceEnabledChanged(object sender, CzgElementEventArgs<CZGInterface> e)
        {
            // SubscribeComponentHandlers wires this handler. Disabling the current sync interface
            // also releases sync, so sync does not stay on a disabled interface.
            if (SyncInterface == e.Element && !e.Element.Enable)
                SyncInterface = null;
        }

        public CZGInterfaceList(CzgConfig2 config, bool isWaveFaultInterface)
            : base(config)
        {
            if (config.LZGConfig.LZGVersion < CzgVersions.V4_1_1_2 || config.LZGConfig.LZGVersion >= CzgVersions.V5_0_0_0 ||
                !isWaveFaultInterface)
                return;

            var lzgInterfaceList = Owner.LZGConfig.InterfaceList.Where(x => x.IsWaveFaultInterface);

            foreach (var lzgInterface in lzgInterfaceList)
            {
                var interf = new CZGInterface(this, lzgInterface);
                // RS wave-fault interfaces default to the first Modbus RTU program protocol; the
                // others keep the value CZGInterface gives them.
                if (lzgInterface.IsRS)
                    interf.ProgramProtocol = config.LZGConfig.ProgramProtocols.FirstOrDefault(lzgProgramProtocol => lzgProgramProtocol.IsModbusRTU);
                Add(interf);
            }

            AcceptChanges();
        }

        #endregion

        /// <summary>
        /// Being protected internal, this lets derived types and code in this assembly append
        /// elements.
        /// </summary>
        protected internal void Add(CZGInterface interf)
        {
            base.Add(interf);
        }

        public List<CZGInterface> GetEthernetInterfaces()
        {
            var czgInterfaces = this.Where(i => i.IsEthernet).ToList();

            // When there is more than one Ethernet interface, the one whose LZG Index is 2 is
            // moved to position 1. For example, [A(0), B(1), C(2)] becomes [A, C, B], and the
            // other elements keep their list order.
            var eth = czgInterfaces.FirstOrDefault(eth => eth.LzgInterface.Index == 2);

            if (eth != null && czgInterfaces.Count > 1)
            {
                czgInterfaces.Remove(eth);
                czgInterfaces.Insert(1, eth);
            }

            return czgInterfaces;
        }

        public void SubscribeComponentHandlers()
        {
            // Removing before adding stops repeated calls from attaching the handler twice.
            InterfaceEnabledChanged -= OnInterfaceEnabledChanged;
            InterfaceEnabledChanged += OnInterfaceEnabledChanged;
        }

        public void UnsubscribeComponentHandlers()
        {
            InterfaceEnabledChanged -= OnInterfaceEnabledChanged;
        }

        /// <summary>
        /// The backing field is excluded from serialization, so subscribers are not serialized with
        /// the list and must subscribe again after deserialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGInterface>> InterfaceEnabledChanged;

        /// <summary>
        /// Raises the event for the given interface, with the list itself as the sender.
        /// </summary>
        internal void OnInterfaceEnabledChanged(CZGInterface interf)
        {
            if (InterfaceEnabledChanged != null)
                InterfaceEnabledChanged(this, new CzgElementEventArgs<CZGInterface>(interf));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGInterface>> InterfaceSyncChanged;

        internal void OnInterfaceSyncChanged(CZGInterface interf)
        {
            if (InterfaceSyncChanged != null)
                InterfaceSyncChanged(this, new CzgElementEventArgs<CZGInterface>(interf));
        }
    }

    internal class CZGInterfaceListLoadAlgorithm :
        CzgElementListComponentLoadAlgorithmBase<CZGInterfaceList, CZGInterface, CzgConfigBase>
    {
        /// <summary>
        /// Because nothing is created here, loading only fills in elements that the list's
        /// constructor already built.
        /// </summary>
        protected override void CreateElements(IETALReader czgLoader, string componentName, CZGInterfaceList сomponent)
        {
            //Каждый интерфейс - статический элемент списка.
        }

        protected sealed override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey,
                                                       CZGInterface element)
        {
            LoadInterface(czgLoader, componentName, elementKey, element);
        }

        protected virtual void LoadInterface(IETALReader czgLoader, string componentName, string elementKey,
                                             CZGInterface interf)
        {
            CZGVersion czgVersion = interf.Owner.Owner.CzgVersion;

            // Parameter 0 defaults to true when absent, and its value is assigned to both Enable
            // and TurnEnable.
            interf.TurnEnable = interf.Enable = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 0, true);
            if (czgVersion >= CzgVersions.V4_0_2_0)
            {
                interf.SyncEnable = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 1, false);
                interf.ServiceEnable = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 2, false);
            }
        }
    }

    internal class CZGInterfaceListSaveAlgorithm :
        CzgElementListComponentSaveAlgorithm<CZGInterfaceList, CZGInterface>
    {
        protected sealed override void SaveElementData(IETALElementWriter elementWriter, CZGInterface element)
        {
            SaveInterface(elementWriter, element);
        }

        protected virtual void SaveInterface(IETALElementWriter elementWriter, CZGInterface interf)
        {
            //Объект записи
            IETALWriter czgWriter = elementWriter.DocumentWriter;

            //Имя секции
            string sectionName = elementWriter.SectionName;

            //Ключ элемента списка
            string elementKey = elementWriter.ElementKey;

            //Записываем включение/отключение разъема
            czgWriter.WriteElementParameter(sectionName, elementKey, 0, interf.Enable);

            // The configuration reached through the interface's owner list supplies the version
            // that decides which parameters are written.
            CZGVersion czgVersion = interf.Owner.Owner.CzgVersion;

            if (czgVersion >= CzgVersions.V4_0_1_2)
            {
                //Параметры синхронизации времени
                czgWriter.WriteElementParameter(sectionName, elementKey, 1, interf.SyncEnable);
                czgWriter.WriteElementParameter(sectionName, elementKey, 2, interf.ServiceEnable);
            }

            //Короткое описание элемента.
            czgWriter.SetElementShortDescription(sectionName, elementKey, interf.Name);
        }
    }
}
