/*
 * Models GOOSE configuration in its own XML namespace. CidGoosePublisher holds CidGooseOutMsg
 * children, and CidGooseSubscriber holds CidGooseInMsg children, which in turn hold
 * CidGooseInMsgItem children. Each class returns sybenor3Namespace and the melrevio prefix for its
 * element, and for that reason matches elements by LocalName. Load on a container builds child
 * objects directly from matching XML child elements and registers them with AddChilds. The typed
 * list properties then filter the shared childs collection by type. Booleans are stored as numeric
 * attributes: any nonzero number loads as true, and Save writes them as "1" or "0".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    #region GOOSE Input (входящие сообщения)
    /// <summary>
    /// One subscribed GOOSE stream: its destination MAC, VLAN and APPID settings, the GOOSE,
    /// control-block and data-set references, confRev, and its item children.
    /// </summary>
    public class CidGooseInMsg : CidBase
    {
        public string dstMac;
        public Boolean useVlan;
        public uint vlanId;
        public uint appId;
        public string gooseId;
        public string cbRef;
        public string dsRef;
        public uint confRev;
        public Boolean useFixedLengthEncoding;
        public Boolean noDataBeh;

        /// <summary>
        /// Each read builds a new list filtered from childs, so adding to or removing from the
        /// returned list does not change the message's children.
        /// </summary>
        public List<CidGooseInMsgItem> items { get { return childs.OfType<CidGooseInMsgItem>().ToList(); } }

        public CidGooseInMsg(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.GooseInMsg, xmlElement)
        {
            Load(xmlElement);
        }

        /// <summary>
        /// Puts the element in sybenor3Namespace with the melrevio prefix; all four classes in this
        /// file return this same pair.
        /// </summary>
        protected override string NodeNamespace
        { get { return sybenor3Namespace; } }
        protected override string NodeNamespacePrefix
        { get { return melrevio; } }
  

        #region load/save
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            // LocalName is compared because the element carries a namespace prefix, which Name
            // would include; a mismatch leaves every field at its default.
            if (xmlElement == null || xmlElement.LocalName != NodeName) return;
            XmlElement el = xmlElement;

            dstMac = GetAttrValueOptional(el, () => dstMac, string.Empty);
            // The flag is read as an unsigned number, so useVlan="1" or "5" loads as true, and "0"
            // or a missing attribute loads as false.
            useVlan = GetAttrValueOptional(el, () => useVlan, 0u) != 0;
            vlanId = GetAttrValueOptional(el, () => vlanId, 0u);
            appId = GetAttrValueOptional(el, () => appId, 0u);
            gooseId = GetAttrValueOptional(el, () => gooseId, string.Empty);
            cbRef = GetAttrValueOptional(el, () => cbRef, string.Empty);
            dsRef = GetAttrValueOptional(el, () => dsRef, string.Empty);
            confRev = GetAttrValueOptional(el, () => confRev, 0u);
            useFixedLengthEncoding = GetAttrValueOptional(el, () => useFixedLengthEncoding, 0u) != 0;
            noDataBeh = GetAttrValueOptional(el, () => noDataBeh, 0u) != 0;

            // Only direct child elements named item become CidGooseInMsgItem objects; this class
            // ignores other children.
            AddChilds(el.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "item").Select(x => new CidGooseInMsgItem(x)));
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);
            // Every attribute is written, including empty strings and zero values.
            AddAttr(doc, el, () => dstMac);
            // Booleans are written as "1" or "0" so that the numeric read in Load recovers them; a
            // loaded "5" is saved as "1".
            AddAttr(doc, el, () => useVlan, useVlan ? "1" : "0");
            AddAttr(doc, el, () => vlanId);
            AddAttr(doc, el, () => appId);
            AddAttr(doc, el, () => gooseId);
            AddAttr(doc, el, () => cbRef);
            AddAttr(doc, el, () => dsRef);
            AddAttr(doc, el, () => confRev);
            AddAttr(doc, el, () => useFixedLengthEncoding, useFixedLengthEncoding ? "1" : "0");
            AddAttr(doc, el, () => noDataBeh, noDataBeh ? "1" : "0");
            return el;
        }
        #endregion
    }

    #endregion


    #region GOOSE Output (исходящие сообщения)
    /// <summary>
    /// One published GOOSE stream. Compared with the input message, it adds VLAN priority, minimum
    /// and maximum send periods and a network interface number, names its data set through
    /// dataSetName instead of dsRef, and has no child items.
    /// </summary>
    public class CidGooseOutMsg : CidBase
    {
        public string dstMac;
        public Boolean useVlan;
        public uint vlanPriority;
        public uint vlanId;
        public uint appId;
        public string gooseId;
        public string cbRef;
        public string dataSetName;
        public uint confRev;
        public uint minSendPeriod;
        public uint maxSendPeriod;
        public uint networkInterface;
        public Boolean useFixedLengthEncoding;

        public CidGooseOutMsg(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.GooseOutMsg, xmlElement)
        {
            Load(xmlElement);
        }

        protected override string NodeNamespace
        { get { return sybenor3Namespace; } }
        protected override string NodeNamespacePrefix
        { get { return melrevio; } }
      
        #region load/save
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.LocalName != NodeName) return;
            XmlElement el = xmlElement;

            dstMac = GetAttrValueOptional(el, () => dstMac, string.Empty);
            useVlan = GetAttrValueOptional(el, () => useVlan, 0u) != 0;
            vlanPriority = GetAttrValueOptional(el, () => vlanPriority, 0u);
            vlanId = GetAttrValueOptional(el, () => vlanId, 0u);
            appId = GetAttrValueOptional(el, () => appId, 0u);
            gooseId = GetAttrValueOptional(el, () => gooseId, string.Empty);
            cbRef = GetAttrValueOptional(el, () => cbRef, string.Empty);
            dataSetName = GetAttrValueOptional(el, () => dataSetName, string.Empty);
            confRev = GetAttrValueOptional(el, () => confRev, 0u);
            // Both send periods are loaded and saved as plain numbers, with 0 when absent; no
            // check here relates one to the other.
            minSendPeriod = GetAttrValueOptional(el, () => minSendPeriod, 0u);
            maxSendPeriod = GetAttrValueOptional(el, () => maxSendPeriod, 0u);
            networkInterface = GetAttrValueOptional(el, () => networkInterface, 0u);
            useFixedLengthEncoding = GetAttrValueOptional(el, () => useFixedLengthEncoding, 0u) != 0;
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);
            AddAttr(doc, el, () => dstMac);
            AddAttr(doc, el, () => useVlan, useVlan ? "1" : "0");
            AddAttr(doc, el, () => vlanPriority);
            AddAttr(doc, el, () => vlanId);
            AddAttr(doc, el, () => appId);
            AddAttr(doc, el, () => gooseId);
            AddAttr(doc, el, () => cbRef);
            AddAttr(doc, el, () => dataSetName);
            AddAttr(doc, el, () => confRev);
            AddAttr(doc, el, () => minSendPeriod);
            AddAttr(doc, el, () => maxSendPeriod);
            AddAttr(doc, el, () => networkInterface);
            AddAttr(doc, el, () => useFixedLengthEncoding, useFixedLengthEncoding ? "1" : "0");
            return el;
        }
        #endregion
    }

    #endregion


    /// <summary>
    /// Container for outgoing messages: isEnabled is its only attribute, and its GooseOutMsg
    /// children are built during Load.
    /// </summary>
    public class CidGoosePublisher : CidBase
    {
        public Boolean isEnabled;

        public List<CidGooseOutMsg> GooseOutMsgs { get { return childs.OfType<CidGooseOutMsg>().ToList(); } }

        public CidGoosePublisher(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.GoosePublisher, xmlElement)
        {
            Load(xmlElement);
        }

        protected override string NodeNamespace
        { get { return sybenor3Namespace; } }
        protected override string NodeNamespacePrefix
        { get { return melrevio; } }
     
        #region load/save
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.LocalName != NodeName) return;
            XmlElement el = xmlElement;
            isEnabled = GetAttrValueOptional(el, () => isEnabled, 0u) != 0;
            // Every direct GooseOutMsg child element becomes a CidGooseOutMsg, which loads itself
            // in its constructor; repeated elements are kept as separate children.
            AddChilds(el.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "GooseOutMsg").Select(x => new CidGooseOutMsg(x)));
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);
            AddAttr(doc, el, () => isEnabled, isEnabled ? "1" : "0");
            return el;
        }
        #endregion
    }

    /// <summary>
    /// Subscriber counterpart of CidGoosePublisher: the same enable flag, with CidGooseInMsg
    /// children built from GooseInMsg elements.
    /// </summary>
    public class CidGooseSubscriber : CidBase
    {
        public Boolean isEnabled;

        /// <summary>
        /// Like items, this returns a newly filtered list on every access, so the list is rebuilt
        /// each time it is read.
        /// </summary>
        public List<CidGooseInMsg> GooseInMsgs { get { return childs.OfType<CidGooseInMsg>().ToList(); } }

        public CidGooseSubscriber(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.GooseSubscriber, xmlElement)
        {
            Load(xmlElement);
        }

        protected override string NodeNamespace
        { get { return sybenor3Namespace; } }
        protected override string NodeNamespacePrefix
        { get { return melrevio; } }

        #region load/save
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.LocalName != NodeName) return;
            XmlElement el = xmlElement;

            isEnabled = GetAttrValueOptional(el, () => isEnabled, 0u) != 0;

            AddChilds(el.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "GooseInMsg").Select(x => new CidGooseInMsg(x)));
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);
            AddAttr(doc, el, () => isEnabled, isEnabled ? "1" : "0");
            return el;
        }
        #endregion
    }
}
