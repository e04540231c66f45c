/*
 * Connects logic blocks on a scheme and carries emulation signals between them. Each connector
 * holds a word address and a bit mask that identify the variable it carries. It saves these to XML
 * with its numbering and protection indices, and builds a cached display comment from its parent
 * element. Writing a signal stores it and then passes it on: into a subscheme port, out through a
 * port's twin connector, or across the connectors fed by the same output. It is forwarded only to
 * connectors whose mask, word address and buffer code match. UpdateProperties sends label and
 * bit-number edits along the same connections.
 */
namespace LogicEditor.Graph.LogicElements
{
    using Syrotec.AltFXtension;
    using static Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessBlockParams;
    using Melrevio.CZGLib.CZGConceptModel.Matrix;
    using LogicEditor.Properties;
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Класс соединителя для блоков.
    /// Необходим для обработки сигналов между блоками в эмуляции.
    /// </summary>
    [Serializable]
    public class BlockConnector : PrimConnector
    {
        #region XML атрибуты

        /// <summary>
        /// Битовый номер
        /// </summary>
        const string XmlAttributeBitNumber = @"BitNumber";

        /// <summary>
        /// Имя мИВД, мИВВ, ИРС, ЗВ, ЗСт.
        /// </summary>
        const string XmlAttributeInOutName = @"InOutName";

        /// <summary>
        /// Номер мИВД, мИВВ
        /// </summary>
        const string XmlAttributeInOutNumber = @"InOutNumber";

        /// <summary>
        /// Тип буфера
        /// </summary>
        const string XmlAttributeBufferType = @"BufferType";

        /// <summary>
        /// Тип принимаемого сигнала
        /// </summary>
        const string XmlAttributeLogicElementTypeType = @"LogicElementType";

        /// <summary>
        /// Доп. параметр типа буфера (битовые регистры, бит-строки)
        /// </summary>
        const string XmlAttributeSubBufferType = @"SubBufferType";

        /// <summary>
        /// Attribute for the Address property; the word address shown on the scheme is stored
        /// separately under Word.
        /// </summary>
        const string XmlAttributeAddress = @"Address";

        /// <summary>
        /// Бит-маска
        /// </summary>
        const string XmlAttributeBitMask = @"BitMask";

        /// <summary>
        /// Attribute for the word address as returned by GetAddress(0), so an unset address is
        /// written as 0.
        /// </summary>
        const string XmlAttributeWord = @"Word";

        /// <summary>
        /// Индекс защиты
        /// </summary>
        const string XmlProtectIndex = @"ProtectIndex";

        /// <summary>
        /// Выходной индекс в защите
        /// </summary>
        const string XmlProtectOutputIndex = @"OutputProtectIndex";

        /// <summary>
        /// Позиция коммутатора
        /// </summary>
        const string XmlAttributeSwitchPosition = @"IndexSwitchPosition";

        #endregion

        public int SubBufferType { get; set; }

        public int Address { get; set; }

        public int BitNumber { get; set; }

        public int IndexSwitchPosition { get; set; }

        public int RealInvertAddress { get; set; }

        public long RealInvertMask { get; set; }

        public string InOutName { get; set; }

        public int InOutNumber { get; set; }

        public int ProtectIndex { get; set; }

        public int OutputProtectIndex { get; set; }

        /// <summary>
        /// Способ представления состояния элемента в расчете внутренних сигналов и текущего состояния других объектов
        /// </summary>
        public int InternalSignal
        {
            get
            {
                // In Inverse mode the signal is truncated to int and flipped to 0 or 1: 0.7
                // truncates to 0 and reads as 1, while 3 reads as 0; other modes return the
                // truncated value unchanged.
                return connectLineMode == ConnectLineMode.Inverse ? ((int)Signal > 0 ? 0 : 1) : (int)Signal;
            }
            set
            {
                // The setter applies the same inversion before storing, so writing 1 in Inverse
                // mode stores 0, and the stored value is then propagated to linked connectors.
                SetSignalAndPropagate(connectLineMode == ConnectLineMode.Inverse ? (value > 0 ? 0 : 1) : value);
            }
        }
        /// <summary>
        /// Bit number and InOut number default to -1 and the name to empty, so a connector created
        /// without them carries no position until CopyPropertiesTo or Load fills them.
        /// </summary>
        public BlockConnector(Graphics canvas, Rectangle rectangle, int bitnumber = -1, string inoutname = "", int inoutnumber = -1)
            : base(canvas, rectangle)
        {
            PrimitiveType = PrimitiveType.Blockconnector;
            // -1 marks the real inversion address and mask as not assigned; ResetAddresses
            // restores the same values.
            RealInvertAddress = -1;
            RealInvertMask = -1;
            BitNumber = bitnumber;
            InOutName = inoutname;
            InOutNumber = inoutnumber;
        }

        #region Поля, обеспечивающие показ номера слова и маски
        /// <summary>
        /// -1 means no word address yet; GetAddress replaces it with its argument on first read.
        /// </summary>
        int _wordAddress = -1;
        /// <summary>
        /// -1 means no mask has been set; SetMask only ever stores non-negative values, so -1 comes
        /// only from this initializer or ResetAddresses.
        /// </summary>
        long _bitMask = -1;
        /// <summary>
        /// Cache for GetComment; an empty value makes the next GetComment rebuild it.
        /// </summary>
        string _comment = string.Empty;
        #endregion

        public override XElement Save(XElement parentElement)
        {
            XElement el = base.Save(parentElement);
            el.SetAttributeValue(XmlAttributeBitNumber, BitNumber);
            el.SetAttributeValue(XmlAttributeInOutName, InOutName);
            el.SetAttributeValue(XmlAttributeInOutNumber, InOutNumber);
            // Both protection indices are written only for protection connectors (ProtectIndex
            // above 0); Load reads them back under the same condition.
            if (ProtectIndex > 0)
            {
                el.SetAttributeValue(XmlProtectIndex, ProtectIndex);
                el.SetAttributeValue(XmlProtectOutputIndex, OutputProtectIndex);
            }
            el.SetAttributeValue(XmlAttributeBufferType, this.BufferCode);
            // The signal type is omitted when it is the enum default, and Load falls back to that
            // default when the attribute is absent.
            if (this.LogicElementType != default(DPU_LogicSignals))
                el.SetAttributeValue(XmlAttributeLogicElementTypeType, this.LogicElementType);

            el.SetAttributeValue(XmlAttributeBitMask, LogicPersistingHelper.Convert.ToString(GetMask()));
            // GetAddress(0) also pins an unset word address to 0 on this object, so saving changes
            // _wordAddress from -1 to 0.
            el.SetAttributeValue(XmlAttributeWord, GetAddress(0));
            el.SetAttributeValue(XmlAttributeSubBufferType, SubBufferType);
            el.SetAttributeValue(XmlAttributeAddress, Address);
            el.SetAttributeValue(XmlAttributeSwitchPosition, IndexSwitchPosition);
            

            return el;
        }

        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // Numeric attributes are read through LogicPersistingHelper and converted via long to
            // int.
            BitNumber = (int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeBitNumber);
            InOutName = (string)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeInOutName);
            InOutNumber = (int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeInOutNumber);

            // Protection indices are taken only when positive; otherwise the existing ProtectIndex
            // and OutputProtectIndex stay as they were.
            int mProtectIndex = (int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlProtectIndex);
            if (mProtectIndex > 0)                      // для защит
            {
                ProtectIndex = mProtectIndex;
                OutputProtectIndex = (int) (long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlProtectOutputIndex);
            }

            // LogicBufferType.None is passed to AsEnum as the fallback value.
            this.BufferCode = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeBufferType).AsEnum<LogicBufferType>(LogicBufferType.None);
            this.LogicElementType = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeLogicElementTypeType)?.AsEnum<DPU_LogicSignals>(default(DPU_LogicSignals)) ?? default(DPU_LogicSignals);

            // Word is restored through SetAddress, so a 0 written for an unset address comes back
            // as 0, not -1.
            SetAddress((int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeWord));
            SubBufferType = (int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeSubBufferType);
            Address = (int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeAddress);
            IndexSwitchPosition = (int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeSwitchPosition);
            // The mask is restored with isbitno false in 16-bit mode, so the stored value is
            // masked with 0xFFFF: 0x1FFFF would load as 0xFFFF.
            SetMask((long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeBitMask), false);
            // Emulation starts from the loaded design position.
            EmulationLocation = Location;
        }


        /// <summary>
        /// Reading with a base value has a side effect: if no address is set yet, the base becomes
        /// the stored address. GetAddress(0) on an unset connector returns 0 and keeps 0, while the
        /// default -1 leaves it unset.
        /// </summary>
        public int GetAddress(int baseAddress = -1)
        {
            if (_wordAddress < 0)                   //для того, чтобы какое-то значение было - только для отображения на схеме.
                _wordAddress = baseAddress;
            return _wordAddress;
        }

        public void SetAddress(int address)
        {
            _wordAddress = address;
        }

        /// <summary>
        /// Получить маску переменной.
        /// </summary>
        public override long GetMask()
        {
            return _bitMask;
        }

        /// <summary>
        /// Установить маску переменной.
        /// </summary>
        /// <param name="mask">Тип маски зависит от параметра "isbitno"</param>
        /// <param name="isbitno">Тип маски</param>
        /// <param name="is32Bit"></param>
        public override long SetMask(long mask, bool isbitno, bool is32Bit = false)
        {
            // With isbitno true, mask is a bit number turned into a one-bit mask modulo the word
            // width: bit 5 gives 32, and bit 18 in 16-bit mode wraps to bit 2 and gives 4. With
            // isbitno false, mask is already a bit mask and is cut to the low 16 or 32 bits, so
            // 0x1ABCD becomes 0xABCD in 16-bit mode.
            if (is32Bit)
                _bitMask = isbitno ? (uint)(1 << (byte)(mask % 32)) : mask & 0xFFFFFFFF;
            else
                _bitMask = isbitno ? (uint)(1 << (byte)(mask % 16)) : mask & 0xFFFF;
            return _bitMask;
        }

        /// <summary>
        /// Получить комментарий для переменной.
        /// </summary>
        public override string GetComment()
        {
            // The comment is built once and cached; ResetAddresses empties the cache, and an empty
            // result is rebuilt on every call.
            if (string.IsNullOrEmpty(_comment))
            {
                if (Parent != null)
                {
                    // For protection and DT parents the comment is the parent's nickname or name
                    // plus In or Out and the InOut number, so nickname P1 on input 3 gives "P1
                    // In3"; other connector types get the bare name.
                    if (Parent is ProtectElement)
                    {
                        _comment = (Parent as ProtectElement).ProtectNickNameText;
                        switch (ConnectorType)
                        {
                            case ConnectorType.In:
                                _comment += @" In" + InOutNumber;
                                break;
                            case ConnectorType.Out:
                                _comment += @" Out" + InOutNumber;
                                break;
                        }
                    }
                    else if (Parent is DTElement)
                    {
                        _comment = (Parent as DTElement).Name;
                        switch (ConnectorType)
                        {
                            case ConnectorType.In:
                                _comment += @" In" + InOutNumber;
                                break;
                            case ConnectorType.Out:
                                _comment += @" Out" + InOutNumber;
                                break;
                        }
                    }
                    else if (Parent is MatrixInputs)
                    {
                        // ConnectorType is appended by its enum name, then the InOut number and
                        // the one-based position among the parent's inputs: parent MI, input,
                        // number 2, first input gives "MI In2(1)"; a connector not in Inputs shows
                        // (0).
                        _comment = Parent.Name + @" " + ConnectorType + InOutNumber + @"(" + (Parent.Inputs.IndexOf(this) + 1) + @")";
                    }
                    else if (Parent is ReceptionChain)
                    {
                        // Reception chains show the connector label in parentheses instead of a
                        // position.
                        _comment = Parent.Name + @" " + ConnectorType + InOutNumber + @"(" + Label + @")";
                    }
                    else if (Parent is InOutElement)
                    {
                        // A port inside a subscheme describes the outer connector it is twinned
                        // with, using that connector's parent and direction but this connector's
                        // InOut number.
                        if (ParentTwinConnector.Parent is ProtectElement)
                        {
                            _comment = (ParentTwinConnector.Parent as ProtectElement).ProtectNickNameText;
                            switch (ParentTwinConnector.ConnectorType)
                            {
                                case ConnectorType.In:
                                    _comment += @" In" + InOutNumber;
                                    break;
                                case ConnectorType.Out:
                                    _comment += @" Out" + InOutNumber;
                                    break;
                            }
                        }
                        else
                        {
                            _comment = ParentTwinConnector.Parent.Name;
                            switch (ParentTwinConnector.ConnectorType)
                            {
                                case ConnectorType.In:
                                    _comment += @" In" + InOutNumber;
                                    break;
                                case ConnectorType.Out:
                                    _comment += @" Out" + InOutNumber;
                                    break;
                            }
                        }
                    }
                    else _comment = "";
                }
                else
                    _comment = Label;
            }

            return _comment;
        }

        protected override LogicSchemeObject CreateInstanceForCopy()
        {
            // Only canvas and bounds are passed; numbering and addresses arrive through
            // CopyPropertiesTo.
            return new BlockConnector(Canvas, new Rectangle(Location, Size));
        }


        /// <summary>
        /// Скопировать все поля и свойства на другой объект.
        /// </summary>
        /// <param name="p">Другой объект.</param>
        protected override void CopyPropertiesTo(LogicSchemeObject p)
        {
            base.CopyPropertiesTo(p);
            var pBlockConnector = p as BlockConnector;
            if (pBlockConnector == null) return;
            pBlockConnector.BitNumber = BitNumber;
            pBlockConnector.InOutName = InOutName;
            pBlockConnector.InOutNumber = InOutNumber;
            pBlockConnector.CzgTag = CzgTag;
            // Protection indices are copied only when set, so the target keeps its own values
            // otherwise.
            if (ProtectIndex > 0)
            {
                pBlockConnector.ProtectIndex = ProtectIndex;
                pBlockConnector.OutputProtectIndex = OutputProtectIndex;
            }
            // The raw field is copied, so an unset -1 address stays unset on the copy.
            pBlockConnector.SetAddress(_wordAddress);
            // The mask goes through SetMask in 16-bit mode, so the copy holds _bitMask masked with
            // 0xFFFF.
            pBlockConnector.SetMask(_bitMask, false);
            pBlockConnector.Address = Address;
            pBlockConnector.IndexSwitchPosition = IndexSwitchPosition;
        }


        /// <summary>
        /// Обновить свойства данного соединителя и полного посодедства.
        /// </summary>
        /// <param name="label"></param>
        /// <param name="bitNumber"></param>
        /// <param name="inoutName"></param>
        /// <param name="inoutNumber"></param>
        /// <param name="currentImos"></param>
        /// <param name="isUpdateAddress"> если false - задание на обновление адреса выход-вход обрабатывается только для выбранного элемента</param>
        public void UpdateProperties(string label, int bitNumber, string inoutName, int inoutNumber, ICzgImos currentImos = null, bool isUpdateAddress = true)
        {
            BitNumber = bitNumber;
            InOutName = inoutName;
            InOutNumber = inoutNumber;
            // Compared before Label is overwritten, so it is true only when the label actually
            // changes; it gates the line cleanup below.
            var needUpdateAddress = string.CompareOrdinal(Label, label) != 0;
            Label = label;
            switch (ConnectorType)
            {
                case ConnectorType.In:
                    {
                        // For an input, the edit is sent back to the output that feeds it.
                        if (Connected && ConnectedLine != null)
                        {
                            var outputBlock = ConnectedOutputConnector() as BlockConnector;
                            if (outputBlock != null)
                            {
                                // When this input belongs to a subscheme port, the source output
                                // and every connector it feeds take the new label. Bit numbers go
                                // to the source only if it sits on a protection element, and to
                                // fed connectors only if they belong to ports.
                                if (Parent is InOutElement)
                                {
                                    if (outputBlock.Parent != null)
                                    {
                                        outputBlock.Label = label;
                                        if (outputBlock.Parent is ProtectElement)
                                        {
                                            outputBlock.BitNumber = bitNumber;
                                        }
                                    }

                                    foreach (var connector in outputBlock.GetChildConnectors())
                                    {
                                        connector.Label = label;
                                        if (connector.Parent is InOutElement)
                                            ((BlockConnector)connector).BitNumber = bitNumber;
                                    }
                                }
                                else
                                if (needUpdateAddress &&
                                    (!(Parent is MatrixInputs) || string.IsNullOrEmpty(label)))         // Для МИ блоков, имеющих задание или потомков - не стирать линию при смене/исчезновении задания
                                {
                                    // On other parents a changed label cleans up the connected
                                    // line, except on matrix-input blocks, where this happens only
                                    // when the label becomes empty.
                                    ConnectedLine.Cleanup();
                                }
                            }
                        }
                    }
                    break;
                case ConnectorType.Out:
                    {
                        // For an output, each connector it feeds is considered in turn.
                        if (Connected)
                            foreach (BlockConnector outputBlock in
                                GetChildConnectors().OfType<BlockConnector>())
                            {
                                // A protection output re-runs the update on a fed port connector,
                                // keeping that port's own InOut number.
                                if (Parent is ProtectElement && outputBlock.Parent is InOutElement)
                                    outputBlock.UpdateProperties(label, bitNumber, inoutName, outputBlock.InOutNumber);
                                else if (
                                        //currentImos = null - выбрано много объектов, нужно автоматически обработать всех с тем же именем.
                                        !(outputBlock.Parent is MatrixInputs)
                                        || (outputBlock.CzgTag as ICzgImos) == null
                                        || (currentImos != null
                                            ? (currentImos).Equals(outputBlock.CzgTag as ICzgImos)
                                            : isUpdateAddress))
                                    {
                                        // This branch covers fed connectors not on matrix inputs,
                                        // those without an ICzgImos tag, and those whose tag
                                        // equals currentImos. When currentImos is null, tagged
                                        // matrix-input connectors are included only if
                                        // isUpdateAddress is true. A nonempty new label then
                                        // replaces a differing label.
                                        if (label.IsNotEmpty() &&
                                            !label.Equals(outputBlock.Label))
                                            outputBlock.Label = label;
                                        // A hidden line on the fed connector is cleaned up when
                                        // the new label is empty or still differs from the
                                        // connector's label.
                                        if ((string.IsNullOrEmpty(label) ||
                                            string.CompareOrdinal(label, outputBlock.Label) != 0) &&
                                            outputBlock.ConnectedLine != null && !outputBlock.ConnectedLine.Visible)
                                            outputBlock.ConnectedLine.Cleanup();
                                    }
                            }
                    }
                    break;
            }
        }


        /// <summary>
        /// Обновить свойства данного объекта на свойства переданного объекта.
        /// </summary>
        /// <param name="connector">Объект с которого берутся свойства.</param>
        public void UpdateProperties(BlockConnector connector)
        {
            if (connector == null) return;
            // Label and bit number come from the other connector while this one keeps its own
            // InOut name and number. Null currentImos with isUpdateAddress false skips
            // matrix-input connectors that carry an ICzgImos tag.
            UpdateProperties(connector.Label, connector.BitNumber, InOutName, InOutNumber, null, false);

        }


        /// <summary>
        /// Position of this slot InputX or OutputX
        /// </summary>
        public string GetPlaceInOutString()
        {
            // Indexes are zero-based, so the first input gives In0; a parent that lists this
            // connector in neither collection gives an empty string, and no parent gives
            // Connector.
            if (Parent != null)
            {
                // This connector is an input
                if (Parent.Inputs.Contains(this))
                    return string.Format(@"In{0}", Parent.Inputs.IndexOf(this));

                // This slot is an output
                if (Parent.Outputs.Contains(this))
                    return string.Format(@"Out{0}", Parent.Outputs.IndexOf(this));

            }
            else return @"Connector";

            return "";
        }

        public void ResetAddresses()
        {
            // Restores the unset markers used by the constructor and field initializers and
            // empties the comment cache so GetComment rebuilds it.
            _wordAddress = -1;
            _bitMask = -1;
            _comment = @"";
            RealInvertAddress = -1;
            RealInvertMask = -1;
            BufferCode = LogicBufferType.None;
        }


        /// <summary>
        /// Установить переменной в соединителе значение сигнала для данного соединителя.
        /// </summary>
        /// <param name="value"></param>
        public void SetSignalAndPropagate(float value)
        {
            Signal = value;
            // Propagation follows immediately, so every reached connector's Signal is updated in
            // the same call chain.
            PropagateSignalToChildren();
        }

        private void PropagateSignalToChildren()
        {
            // An input of a block with a subscheme hands the signal to the subscheme port twinned
            // with it; First throws if no such port exists.
            if (Parent.Subscheme != null && ConnectorType == ConnectorType.In)
            {
                var socket = Parent.Subscheme.Elements.OfType<InOutElement>()
                .Where(x => x.Connector.ParentTwinConnector.Equals(this))
                .Select(x => x.Connector)
                .First();
                socket.SetSignalAndPropagate(Signal);
            }
            else if (Parent is InOutElement && ConnectorType == ConnectorType.In)
            {
                // An input on a subscheme port passes the signal to the other connectors fed by
                // the same source whose mask, word address and buffer code match its own, then out
                // through its twin on the enclosing block. Comparing through GetAddress(0) also
                // pins unset addresses to 0.
                ConnectedOutputConnector().GetChildConnectors()
                    .Except(new[] {this}) // except, because this line absent, and bitNumber equals 0
                    .Cast<BlockConnector>()
                    .Where(x => x.GetMask() == GetMask()
                                && x.GetAddress(0) == GetAddress(0)
                                && x.BufferCode == BufferCode)
                    .Each(x => x.SetSignalAndPropagate(Signal));
                ParentTwinConnector.SetSignalAndPropagate(Signal);
            }
            else if (Parent is MatrixInputs)
            {
                // On a matrix-input block whose source's parent has a subscheme, an output
                // connector also forwards the signal through the subscheme port twinned with the
                // source to that port's matching siblings.
                var srcConn = ConnectedOutputConnector();
                if (srcConn != null && (srcConn.Parent.Subscheme != null && ConnectorType == ConnectorType.Out))
                {
                    var outConn = srcConn.Parent.Subscheme.Elements.OfType<InOutElement>()
                                .Where(x => x.Connector.ParentTwinConnector.Equals(srcConn))
                                .Select(x => x.Connector).FirstOrDefault();

                    if (outConn != null)
                        outConn.ConnectedOutputConnector().GetChildConnectors()
                            .Except(new[] {outConn}) // except, because this line absent, and bitNumber equals 0
                            .Cast<BlockConnector>()
                            .Where(x => x.GetMask() == outConn.GetMask()
                                        && x.GetAddress(0) == outConn.GetAddress(0)
                                        && x.BufferCode == outConn.BufferCode)
                            .Each(x => x.SetSignalAndPropagate(Signal));
                }
                // Then every other connector fed by this connector's source with the same mask,
                // word address and buffer code receives the signal; with no source, propagation
                // stops here.
                var other = ConnectedOutputConnector();
                if ((other == null))
                    return;
                other.GetChildConnectors()
                    .Except(new[] {this}) // except, because this line absent, and bitNumber equals 0
                    .Cast<BlockConnector>()
                    .Where(x => x.GetMask() == GetMask()
                                && (x.GetAddress(0) == GetAddress(0)
                                && x.BufferCode == BufferCode))
                    .Each(x => x.SetSignalAndPropagate(Signal));
            }
            else if (ConnectorType == ConnectorType.Out)
            {
                // An output sets the signal on its line and forwards it to each fed connector with
                // the same word address, mask and buffer code; when the parent's
                // IgnoreAddressWhenEmulate is true the whole filter is bypassed.
                if (ConnectedLine != null) ConnectedLine.Signal = Signal;
                foreach (var connector in GetChildConnectors().OfType<BlockConnector>())
                    if (!(connector == this
                        || connector.GetAddress(0) != GetAddress(0)
                        || connector.GetMask() != GetMask()
                        || connector.BufferCode != BufferCode)
                        || Parent?.IgnoreAddressWhenEmulate == true)
                    {
                        connector.SetSignalAndPropagate(Signal);
                    }
            }
        }

        public void SetAddressFrom(BlockConnector blockConnector)
        {
            // Copies the buffer code, word address and mask from another connector; the mask goes
            // through 16-bit SetMask, and reading the source with GetAddress(0) pins its unset
            // address to 0.
            BufferCode = blockConnector.BufferCode;
            SetAddress(blockConnector.GetAddress(0));
            SetMask(blockConnector.GetMask(), false);
        }
    }
}
