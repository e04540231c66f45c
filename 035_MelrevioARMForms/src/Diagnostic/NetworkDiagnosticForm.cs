/*
 * Shows live protocol counters, read from a terminal's memory, in a grouped list view. Setting
 * Term or calling UpdateConfig fills the protocol combo box from the configuration. Picking an
 * entry rebuilds the list rows and subscribes this form to one or two memory regions through the
 * terminal's memory reader, tagged with client id 1 or 2. Each reply comes in through
 * ISubscriber.Handle, and UpdateData writes the formatted values into the second column of the
 * rows, in the order the selection handler created them. The RCB counter section builds its rows
 * from the received data instead, keeping a snapshot to decide between refreshing and rebuilding.
 */
namespace Melrevio.ARMForms.Diagnostic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;

    using Syrotec.AltFXtension;

    using Melrevio.ARMLib;
    using Melrevio.ARMLib.MemoryMap;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.LZG.Memory;
    using Melrevio.CZGLib.LZG2;
    using Melrevio.Common;
    using Melrevio.UUtils;

    using NLog;

    /// <summary>
    /// Диагностическая форма, показывающая счётчики МЭК-61850, Ethernet-IP, DNP.
    /// </summary>
    public partial class NetworkDiagnosticForm : BaseForm, ITerminalSupport, ISubscriber, IFontSupport
    {
        /// <summary>
        /// Logger used for read errors and value conversion failures.
        /// </summary>
        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

        /// <summary>
        /// The _term.
        /// </summary>
        private Terminal _term;

        /// <summary>
        /// Backing field for UserFont, so the getter returns exactly what was assigned.
        /// </summary>
        private System.Drawing.Font _userFont;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkDiagnosticForm"/> class.
        /// Конструктор
        /// </summary>
        public NetworkDiagnosticForm()
        {
            // Creates the controls and wires the combo selection and FormClosing handlers, which
            // drive all memory subscriptions.
            this.InitializeComponent();
        }

        #region ITerminalSupport

        /// <summary>
        /// Gets or sets the term.
        /// Устройство участвующее в работе приложения
        /// </summary>
        public Terminal Term
        {
            get
            {
                return this._term;
            }

            set
            {
                // Assigning the same terminal again does nothing, so the combo box is not rebound
                // and the current selection and subscription stay.
                if (this._term == value)
                {
                    return;
                }

                this._term = value;

                // A null terminal keeps the old combo content; only a non-null terminal refills it
                // from Config91.
                if (this._term != null)
                {
                    this.InitializeConfig(this._term.Config91);
                }
            }
        }

        /// <summary>
        /// The update config.
        /// Обновить конфиг
        /// </summary>
        /// <param name="terminal">
        /// The terminal.
        /// </param>
        /// <param name="newconfig">
        /// The newconfig.
        /// </param>
        public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            // The stored terminal's reader drops this form's subscription, so readings for the old
            // selection stop; the argument only gates this step.
            if (terminal != null)
            {
                this._term.MemoryReader.ExplicitRemove(this);
            }

            // Прочитать конфиг
            this.InitializeConfig(newconfig as CzgConfig2);
        }
        #endregion
        #region ISubscriber

        /// <summary>
        /// The handle.
        /// Обработчик получения данных
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="memreaderinfo">
        /// The memreaderinfo.
        /// </param>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // The first four bytes of each reply are dropped, so counter offsets in UpdateData
            // count from the fifth received byte; clientid tells which region subscription (1 or
            // 2) produced the data.
            this.UpdateData(data.Skip(4), clientid);
        }

        /// <summary>
        /// The handle error.
        /// Обработчик ошибок
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="memreaderinfo">
        /// The memreaderinfo.
        /// </param>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Read errors are only logged; the list keeps its previous values.
            this._log.Error(Melrevio.ARMForms.Properties.Resources.NetworkDiagnosticForm_HandleError);
        }
        #endregion

        #region IFontSupport

        /// <summary>
        /// Gets or sets the user font.
        /// </summary>
        public System.Drawing.Font UserFont
        {
            get
            {
                return this._userFont;
            }

            set
            {
                this._userFont = value;
                // Child controls that don't set their own font inherit the form font, so the list
                // and combo follow the user font.
                this.Font = value;
            }
        }
        #endregion

        #region Utils

        /// <summary>
        /// The initialize config.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        private void InitializeConfig(CzgConfig2 config)
        {
            // A null config, for example when UpdateConfig's as-cast yields null, leaves the combo
            // box as it is.
            if (config == null)
            {
                return;
            }

            // Collects every counter set referenced by the configured Ethernet and serial
            // protocols; it serves as a filter so the combo only offers counter sets of protocols
            // that are configured.
            var progProt = config.EthernetProtocols.Select(prot => prot.LzgProgramProtocol.Counters1)
                                    .Concat(config.EthernetProtocols.Select(prot => prot.LzgProgramProtocol.Counters2))
                                    .Concat(config.EthernetProtocols.SelectMany(prot => prot.LzgProgramProtocol.CountersList))
                                    .Concat(config.SerialProtocols.Select(prot => prot.LzgProgramProtocol.Counters1))
                                    .Concat(config.SerialProtocols.Select(prot => prot.LzgProgramProtocol.Counters2))
                                    .ToList();

            // Candidates come from all program protocols of the LZG config; nulls and sets absent
            // from progProt are dropped, duplicates by Name removed, serial sets listed first,
            // then names in descending order. When the list isn't empty, binding selects its first
            // item and so runs comboBox1_SelectedIndexChanged.
            comboBoxProtocol.DataSource = config.LZGConfig.ProgramProtocols
                .Select(p => p.Counters1)
                .Concat(config.LZGConfig.ProgramProtocols.Select(p => p.Counters2))
                .Concat(config.LZGConfig.ProgramProtocols.SelectMany(p => p.CountersList))
                .Where(p => p != null && progProt.Contains(p))
                .DistinctByField(p => p.Name)
                .OrderByDescending(p => p.IsSerial)
                .ThenByDescending(p => p.Name)
                .ToList();
        }

        /// <summary>
        /// The update data.
        /// Обновление данных в listview
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        private void UpdateData(IEnumerable<byte> data, int clientId)
        {
            // The serial branch reads port data from the terminal config and Value needs it for
            // Time counters, so nothing is written without a terminal.
            if (this._term == null)
            {
                return;
            }

            // Materialised once because every counter below enumerates the data again with Skip
            // and Take.
            var bytes = data as byte[] ?? data.ToArray();

            // Stays null until the combo handler has run with a valid selection.
            if (this.selectedCounter != null)
            {
                if (this.selectedCounter.IsSerial)
                {
                    // comPortIndex walks the rows in creation order: the selection handler added,
                    // port by port for ports running this protocol, one row per counter whose
                    // InterfaceMask bit is set, so this loop must skip exactly the same counters
                    // to stay aligned.
                    var comPortIndex = 0;
                    //собираем байты для la
                    var laCount = 0;
                    // laCount grows for every serial port, matched or not, because the subscribed
                    // block holds one OneInterfaceNumWords slice per port in SerialPorts order.
                    foreach (CzgSerialPort port in this._term.Config91.SerialPorts)
                    {
                        // Same lookup as in the selection handler: SerialProtocolIndex 0 means no
                        // protocol, otherwise it is a 1-based index into SerialProtocols.
                        var index = this._term.Config91.InterfaceList[port.PortIndex].SerialProtocolIndex;
                        var protocol = index > 0 ? this._term.Config91.SerialProtocols[index - 1] : null;
                        if (protocol != null && this.selectedCounter.Protocol == protocol.LzgProgramProtocol)
                        {
                            foreach (LzgProgramProtocolCounter item in this.selectedCounter.Region1.Counters)
                            {
                                //если в порту не запускается этот протокол - пропускаем
                                if (!item.InterfaceMask[port.PortIndex])
                                {
                                    continue;
                                }

                                // Word offset of the counter inside this port's slice; e.g. third
                                // port (laCount 2), 10 words per interface and counter offset 3
                                // give word 23.
                                var laOffset = laCount * this.selectedCounter.Region1.OneInterfaceNumWords + item.Offset;
                                // Shifting left by one turns words into bytes, so word 23 starts
                                // at byte 46 and a counter of Size 2 takes 4 bytes.
                                var valueBytes = bytes.Skip(laOffset << 1).Take(item.Type.Size << 1).ToArray();
                                var value = this.Value(item, valueBytes);
                                // Stops writing once the data describes more counters than rows
                                // exist.
                                if (comPortIndex >= listViewSerial.Items.Count)
                                {
                                    break;
                                }

                                listViewSerial.Items[comPortIndex++].SubItems[1].Text = value;
                            }
                        }

                        laCount++;
                    }
                }
                else
                {
                    var indexForList = 0;

                    // Data tagged 2 comes from the Region2 subscription; any other id is read as
                    // Region1.
                    var curRegion = clientId == 1 ? this.selectedCounter.Region1 : this.selectedCounter.Region2;

                    // RCB rows are built from the received data rather than by the selection
                    // handler, so this section is handled on its own.
                    if (selectedCounter.SectionName == "61850_RCB_Counters")
                    {
                        this.GenerateGroupReports(curRegion, bytes);
                        return;
                    }

                    // Rows were created as Region1 general counters, Region2 general counters,
                    // then per client Region1 client counters followed by Region2 client counters;
                    // Region2 data first skips the Region1 general rows.
                    if (clientId == 2)
                    {
                        indexForList += this.selectedCounter.Region1.Counters.Count;
                    }

                    // общие счётчики
                    foreach (LzgProgramProtocolCounter item in curRegion.Counters)
                    {
                        // General counter offsets are relative to the start of the region's data.
                        var valueBytes = bytes.Skip(item.Offset << 1).Take(item.Type.Size << 1).ToArray();
                        var value = this.Value(item, valueBytes);
                        if (indexForList >= listViewSerial.Items.Count)
                        {
                            break;
                        }

                        listViewSerial.Items[indexForList++].SubItems[1].Text = value;
                    }

                    // Region1 data jumps over the Region2 general rows to reach the first client
                    // group. Example: 5 Region1 and 3 Region2 general counters; Region1 writes
                    // rows 0–4 then moves to 8, Region2 starts at 5 and writes 5–7.
                    if (clientId == 1)
                    {
                        indexForList += this.selectedCounter.Region2.Counters.Count;
                    }

                    // счётчики по клиентам
                    for (var client = 0; client < this.selectedCounter.MaxNumClients; client++)
                    {
                        // In each client group, Region2 data skips the Region1 client rows before
                        // writing, and Region1 data skips the Region2 rows after writing, so both
                        // land on the same client's rows.
                        if (clientId == 2)
                        {
                            indexForList += this.selectedCounter.Region1.ClientCounters.Count;
                        }

                        // Start of this client's block in words; e.g. ClientOffset 20,
                        // ClientNumWords 6 and client 2 give word 32, to which each counter's
                        // Offset is added.
                        var maxOffset = curRegion.ClientOffset + (client * curRegion.ClientNumWords);
                        foreach (LzgProgramProtocolCounter item in curRegion.ClientCounters)
                        {
                            var clientOffset = maxOffset + item.Offset;
                            var valueBytes = bytes.Skip(clientOffset << 1).Take(item.Type.Size << 1).ToArray();
                            var value = this.Value(item, valueBytes);

                            if (indexForList >= listViewSerial.Items.Count)
                            {
                                break;
                            }

                            listViewSerial.Items[indexForList++].SubItems[1].Text = value;
                        }

                        if (clientId == 1)
                        {
                            indexForList += this.selectedCounter.Region2.ClientCounters.Count;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one name/value entry list per client slot, groups the lists by the client number
        /// each carries, then refreshes values in place when the per-group list counts match the
        /// previous call, or rebuilds the rows otherwise.
        /// </summary>
        private void GenerateGroupReports(LzgProgramProtocolCountersRegion region, byte[] bytes)
        {
            var rcbCounterDataList = new List<RcbCounterData>();

            // One RcbCounterData per client slot, with pairs in ClientCounters order.
            for (var client = 0; client < this.selectedCounter.MaxNumClients; client++)
            {
                var curRcbCounterData = new RcbCounterData();

                var maxOffset = region.ClientOffset + (client * region.ClientNumWords);
                foreach (LzgProgramProtocolCounter item in region.ClientCounters)
                {
                    var clientOffset = maxOffset + item.Offset;
                    var valueBytes = bytes.Skip(clientOffset << 1).Take(item.Type.Size << 1).ToArray();
                    var value = this.Value(item, valueBytes);

                    curRcbCounterData.AddItem(item.Name, value);
                }

                rcbCounterDataList.Add(curRcbCounterData);
            }

            var newClientRcbCounterData = new ClientRcbCounterData();

            //сгруппируем по клиентам
            for (int i = 0; i < this._rcbCounterListViewGroup.Count; i++)
            {
                // Group i, shown as client i+1, collects entries whose value at GroupIndex is the
                // text of i+1; entries with any other value are not shown. The group count comes
                // from _rcbCounterListViewGroup.
                var rcbCounterDatasByClientIndex =
                    rcbCounterDataList.Where(c => c.GetClientNumber == (i + 1).ToString()).ToList();
                newClientRcbCounterData.AddItem(i, rcbCounterDatasByClientIndex);
            }

            // The selection handler clears the snapshot whenever it resets the groups, so the
            // first data after a selection always rebuilds; afterwards, matching per-group counts
            // mean the rows already exist in the same layout and only values change.
            if (_clientRcbCounterDataOld != null && newClientRcbCounterData.NoHasStructureChanged(_clientRcbCounterDataOld))
            {

                // indexList must advance exactly as the rebuild branch adds rows: one per shown
                // pair, one blank row between lists of a group, one blank row for an empty group.
                var indexList = 0;
                foreach (var kvPair in newClientRcbCounterData)
                {
                    foreach (var rcbCounter in kvPair.Value)
                    {
                        foreach (var curRcbCounterDatum in rcbCounter)
                        {
                            //группа
                            var groupIndex = rcbCounter.IndexOf(curRcbCounterDatum);
                            // The pair at GroupIndex holds the client number that already chose
                            // the group, so it gets no row.
                            if (groupIndex == RcbCounterData.GroupIndex)
                                continue;

                            listViewSerial.Items[indexList++].SubItems[1].Text = curRcbCounterDatum.Value;
                        }
                        // Skips the blank separator row that the rebuild placed between
                        // consecutive lists of a group.
                        if (rcbCounter != kvPair.Value.Last())
                            indexList++;
                    }

                    // Skips the single blank row that an empty group received.
                    if (!kvPair.Value.Any())
                        indexList ++;
                }
            }
            else
            {

                // Rows are recreated from scratch in the layout the refresh branch assumes.
                listViewSerial.Items.Clear();
                foreach (var kvPair in newClientRcbCounterData)
                {
                    foreach (var rcbCounter in kvPair.Value)
                    {
                        foreach (var curRcbCounterDatum in rcbCounter)
                        {
                            //группа
                            var groupIndex = rcbCounter.IndexOf(curRcbCounterDatum);
                            if (groupIndex == RcbCounterData.GroupIndex)
                                continue;

                            // Rows are keyed and labelled by the counter name, with the value in
                            // the second column.
                            ListViewItem newItem = listViewSerial.Items.Add(curRcbCounterDatum.Key, curRcbCounterDatum.Key, 0);
                            newItem.Group = _rcbCounterListViewGroup[kvPair.Key];
                            newItem.SubItems.Add(curRcbCounterDatum.Value);
                        }
                        // A blank row separates this list from the next one in the same group.
                        if (rcbCounter != kvPair.Value.Last())
                        {
                            //это пустая строка
                            ListViewItem newItem = listViewSerial.Items.Add(string.Empty, string.Empty, 0);
                            newItem.Group = _rcbCounterListViewGroup[kvPair.Key];
                        }
                    }

                    //это пустая строка
                    if (!kvPair.Value.Any())
                    {
                        ListViewItem newItem = listViewSerial.Items.Add(string.Empty, string.Empty, 0);
                        newItem.Group = _rcbCounterListViewGroup[kvPair.Key];
                    }
                }
            }

            // Kept for the next call's structure comparison.
            _clientRcbCounterDataOld = newClientRcbCounterData;
        }

        /// <summary>
        /// The value.
        /// Преобразование значения счётчика в строку
        /// </summary>
        /// <param name="cntr">
        /// The counter.
        /// </param>
        /// <param name="valueBytes">
        /// The value bytes.
        /// </param>
        private string Value(LzgProgramProtocolCounter cntr, byte[] valueBytes)
        {
            // Unhandled types and failed conversions yield this empty text.
            var value = string.Empty;

            try
            {
                // Type.Key picks the decoding; valueBytes holds Type.Size words unless the data
                // ended early, in which case the BitConverter calls throw and the catch below logs
                // it.
                switch ((CZGMemoryBlockElementType)cntr.Type.Key)
                {
                    case CZGMemoryBlockElementType.UInt16:
                        // BitConverter reads in the machine's byte order, little-endian on usual
                        // Windows hardware.
                        value = BitConverter.ToUInt16(valueBytes, 0).ToString();
                        break;
                    case CZGMemoryBlockElementType.Int16:
                        value = BitConverter.ToInt16(valueBytes, 0).ToString();
                        break;
                    case CZGMemoryBlockElementType.UInt32:
                        value = BitConverter.ToUInt32(valueBytes, 0).ToString();
                        break;
                    case CZGMemoryBlockElementType.Int32:
                        value = BitConverter.ToInt32(valueBytes, 0).ToString();
                        break;
                    case CZGMemoryBlockElementType.Float:
                        value = BitConverter.ToSingle(valueBytes, 0).ToString();
                        break;
                    case CZGMemoryBlockElementType.DateTIme:
                        try
                        {
                            // A failed BCD decode gives empty text without logging.
                            value = Utils.BCDByteArrayToDateTime(valueBytes).ToString(System.Globalization.CultureInfo.CurrentCulture);
                        }
                        catch (Exception)
                        {
                            value = string.Empty;
                        }

                        break;
                    case CZGMemoryBlockElementType.Time:
                        // An 8-byte sample count is turned into a time using the terminal's
                        // working frequency.
                        value = DspHelper.SamplesDsp2Time(BitConverter.ToInt64(valueBytes, 0), 0, this._term.Config.WorkingFrequency.Frequency).ToString("G", System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    case CZGMemoryBlockElementType.IPAddress:
                        // 4 bytes give an IPv4 address and 16 an IPv6 one; other lengths throw and
                        // are logged.
                        value = new IPAddress(valueBytes).ToString();
                        break;
                    case CZGMemoryBlockElementType.Bool:
                        // True when the first byte is non-zero.
                        value = BitConverter.ToBoolean(valueBytes, 0).ToString();
                        break;
                    case CZGMemoryBlockElementType.DateTime:
                        // The 64-bit value is read in DateTime's binary form, including its Kind
                        // bits.
                        value = DateTime.FromBinary(BitConverter.ToInt64(valueBytes, 0)).ToString(System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    case CZGMemoryBlockElementType.Hex:
                        // Dash-separated hex pairs, e.g. "0A-1F".
                        value = BitConverter.ToString(valueBytes);
                        break;
                    case CZGMemoryBlockElementType.Ascii:
                        // Encoding.Default depends on runtime and system settings, and zero bytes
                        // stay in the string.
                        value = Encoding.Default.GetString(valueBytes);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged with the exception message; the row then shows empty text.
                this._log.Error(string.Format(Melrevio.ARMForms.Properties.Resources.NetworkDiagnosticFormConvertErrorMessage, ex.Message));
            }

            return value;
        }

        #endregion

        #region events

        /// <summary>
        /// The form closing.
        /// Обработчки закрытия окна
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void NetworkDiagnosticForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._term == null)
            {
                return;
            }

            // Stops the reader from delivering data to a closed form.
            this._term.MemoryReader.ExplicitRemove(this);
        }
        #endregion
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If any required piece is missing, the previous rows and subscription are left
            // unchanged.
            if (this._term == null ||
                this._term.MemoryReader == null || 
                this._term.Config91 == null || 
                this._term.Config91.InterfaceList == null || 
                this._term.MemMapManager == null)
            {
                return;
            }

            // The old subscription goes first and rows and groups are cleared, so the new layout
            // starts empty.
            this._term.MemoryReader.ExplicitRemove(this);
            this.listViewSerial.Items.Clear();
            this.listViewSerial.Groups.Clear();
            this.selectedCounter = comboBoxProtocol.SelectedItem as LzgProgramProtocolCounters;

            if (this.selectedCounter != null)
            {
                if (this.selectedCounter.IsSerial)
                {

                    foreach (CzgSerialPort port in this._term.Config91.SerialPorts)
                    {
                        var index = this._term.Config91.InterfaceList[port.PortIndex].SerialProtocolIndex;
                        var protocol = index > 0 ? this._term.Config91.SerialProtocols[index - 1] : null;
                        if (protocol != null && this.selectedCounter.Protocol == protocol.LzgProgramProtocol)
                        {

                            // Upper-cased port type label, with the 1-based port number appended
                            // only for Usart ports, e.g. PortIndex 1 appends "2".
                            string groupname = port.PortTypeLabel.ToUpper() + (port.Type == (int)CzgSerialPortType.Usart ? (port.PortIndex + 1).ToString() : string.Empty);
                            var group = this.listViewSerial.Groups.Add(groupname, groupname);

                            // Same InterfaceMask filter as UpdateData, which keeps rows aligned
                            // with the data.
                            foreach (LzgProgramProtocolCounter item in this.selectedCounter.Region1.Counters)
                            {
                                //если в порту не запускается этот протокол - пропускаем
                                if (!item.InterfaceMask[port.PortIndex])
                                {
                                    continue;
                                }

                                var newItem = this.listViewSerial.Items.Add(item.Key, item.Name, 0);
                                newItem.Group = group;
                                newItem.SubItems.Add(string.Empty);

                            }
                        }
                    }

                    // MemRegion is 1-based into MemMapManager.
                    LZGMemoryBlock block = this._term.MemMapManager[this.selectedCounter.Region1.MemRegion - 1];
                    if (block != null)
                    {
                        // One slice per serial port, matched or not, because UpdateData locates
                        // slices by position in SerialPorts; e.g. 12 words and 3 ports give 36
                        // words.
                        var count = this.selectedCounter.Region1.OneInterfaceNumWords * this._term.Config91.SerialPorts.Count;
                        if (count > 0)
                        {
                            // Serial data always arrives tagged as client 1.
                            this._term.MemoryReader.Add(new MemReaderInfo(block.Address, count, 1000, null), this, 1);
                        }
                    }

                }
                else
                {


                    // No rows are created here; clearing the snapshot makes GenerateGroupReports
                    // build them on the first data.
                    if (selectedCounter.SectionName == "61850_RCB_Counters")
                    {
                        //заранее почистим кэш
                        _clientRcbCounterDataOld = null;

                        //настроим группы
                        _rcbCounterListViewGroup.Clear();
                        // The number of client groups comes from the MMS counters entry in the
                        // combo, not from the RCB entry; without it no groups exist and
                        // GenerateGroupReports shows nothing.
                        var mmsCounters = comboBoxProtocol.Items.OfType<LzgProgramProtocolCounters>().FirstOrDefault(c => c.SectionName == "61850_MMS_Counters");
                        if (mmsCounters != null)
                        {
                            for (int i = 0; i < mmsCounters.MaxNumClients; i++)
                            {
                                // Group keyed by the 0-based index and titled with the 1-based
                                // client number.
                                var curGroup = this.listViewSerial.Groups.Add(i.ToString(),
                                                              string.Format(Melrevio.ARMForms.Properties.Resources.NetworkDiagnosticForm_Client, i + 1));
                                _rcbCounterListViewGroup.Add(curGroup);
                            }
                        }
                        
                    }
                    else
                    {
                        // This row order is what UpdateData's index arithmetic relies on.
                        var group = this.listViewSerial.Groups.Add(Melrevio.ARMForms.Properties.Resources.NetworkDiagnosticForm_Common, Melrevio.ARMForms.Properties.Resources.NetworkDiagnosticForm_Common);
                        foreach (LzgProgramProtocolCounter item in this.selectedCounter.Region1.Counters.Concat(this.selectedCounter.Region2.Counters))
                        {
                            var newItem = this.listViewSerial.Items.Add(item.Key, item.Name, 0);
                            newItem.Group = group;
                            newItem.SubItems.Add(string.Empty);
                        }

                        for (int i = 0; i < this.selectedCounter.MaxNumClients; i++)
                        {
                            var groupName = string.Format(Melrevio.ARMForms.Properties.Resources.NetworkDiagnosticForm_Client, i + 1);
                            var group2 = this.listViewSerial.Groups.Add(groupName, groupName);
                            // Each client group lists Region1 client counters, then Region2 ones.
                            foreach (LzgProgramProtocolCounter item in this.selectedCounter.Region1.ClientCounters.Concat(this.selectedCounter.Region2.ClientCounters))
                            {
                                var newItem = this.listViewSerial.Items.Add(item.Key, item.Name, 0);
                                newItem.Group = group2;
                                newItem.SubItems.Add(string.Empty);
                            }
                        }
                    }

                    // MemRegion 0 means the region is not used.
                    if (this.selectedCounter.Region1.MemRegion > 0)
                    {
                        LZGMemoryBlock block = this._term.MemMapManager[this.selectedCounter.Region1.MemRegion - 1];
                        if (block != null)
                        {
                            // Length in words up to the end of the client area; e.g. ClientOffset
                            // 20, ClientNumWords 6 and 4 clients give 44. When that is zero,
                            // GeneralNumWords is used instead.
                            var length1 = this.selectedCounter.Region1.ClientOffset + this.selectedCounter.Region1.ClientNumWords * this.selectedCounter.MaxNumClients;
                            if (length1 == 0)
                                length1 = this.selectedCounter.Region1.GeneralNumWords;
                            if (length1 > 0)
                            {
                                
                                this._term.MemoryReader.Add(new MemReaderInfo(block.Address, length1, 1000, null), this, 1);
                            }
                        }
                    }

                    if (this.selectedCounter.Region2.MemRegion > 0)
                    {
                        LZGMemoryBlock block = this._term.MemMapManager[this.selectedCounter.Region2.MemRegion - 1];
                        if (block != null)
                        {
                            // Unlike Region1, no GeneralNumWords fallback applies here; a zero
                            // length means no subscription.
                            var length2 = this.selectedCounter.Region2.ClientOffset + this.selectedCounter.Region2.ClientNumWords * this.selectedCounter.MaxNumClients; 
                            if (length2 > 0)
                            {
                                // Tagged 2 so UpdateData reads Region2 layouts.
                                this._term.MemoryReader.Add(new MemReaderInfo(block.Address, length2, 1000, null), this, 2);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ordered name/value pairs for one RCB client slot; the pair at GroupIndex carries the
        /// client number used for grouping.
        /// </summary>
        public class RcbCounterData : List<KeyValuePair<string, string>>
        {
            public static int GroupIndex
            {
                get { return 4; }
            }

            public string GetClientNumber
            {
                // Lists with five or fewer pairs return empty text and so match no group.
                get { return this.Count > GroupIndex ? this[GroupIndex].Value : string.Empty; }
            }

            public void AddItem(string key, string value)
            {
                Add(new KeyValuePair<string, string>(key, value));
            }
        }

        /// <summary>
        /// Pairs a group index with the RCB lists for that group, in group order.
        /// </summary>
        public class ClientRcbCounterData : List<KeyValuePair<int, List<RcbCounterData>>>
        {
            public void AddItem(int clientindex, List<RcbCounterData> rcbCounterDataList)
            {
                Add(new KeyValuePair<int, List<RcbCounterData>>(clientindex, rcbCounterDataList));
            }

            /// <summary>
            /// True when each group holds as many lists as the old snapshot at the same position;
            /// values are not compared, and the old snapshot is read by position.
            /// </summary>
            public bool NoHasStructureChanged(ClientRcbCounterData clientRcbCounterDataOld)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Value.Count != clientRcbCounterDataOld[i].Value.Count)
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Set only by the combo handler; UpdateData and GenerateGroupReports read it.
        /// </summary>
        private LzgProgramProtocolCounters selectedCounter { get; set; }

        /// <summary>
        /// RCB view groups, one per MMS client; an index here equals the group index stored in
        /// ClientRcbCounterData.
        /// </summary>
        private readonly List<ListViewGroup> _rcbCounterListViewGroup = new List<ListViewGroup>();

        /// <summary>
        /// Previous RCB snapshot; null forces the next GenerateGroupReports call to rebuild the
        /// rows.
        /// </summary>
        private ClientRcbCounterData _clientRcbCounterDataOld;
    }
}
