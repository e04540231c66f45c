/*
 * Connects a DevContainer to other components through DataProviderMessage objects. The constructor
 * subscribes six container events, and their handlers rebroadcast changes through
 * DataProviderHandler. ReceiveMessage dispatches incoming messages by Type and Key to handlers
 * that edit the container: setting-group counts, external references, threshold attributes, and
 * filling the model with GGIO and XCBR signals. Every handler works on the single _devContainer
 * set at construction. Dispose removes exactly the subscriptions the constructor added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Intefaces;
using MementoMaster.Classes;
using ProjectDataProvider.Classes;
using ProjectDataProvider.Enums;
using ProjectDataProvider.Interfices;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    [Serializable]
    public class IEDDataProvider : IDataProvider, IDisposable
    {
        /// <summary>
        /// Set once in the constructor and never replaced. It is both the event source relayed
        /// outward and the tree that incoming messages modify.
        /// </summary>
        private DevContainer _devContainer;
        public event DataProviderEventHandler DataProviderHandler;
        /// <summary>
        /// Prefix characters for the extra LNs created during FillModel. Because partNumber is
        /// incremented before indexing, the second LN gets index 2 ('A'), the third 'B', and so on;
        /// the first LN uses an empty prefix.
        /// </summary>
        private const string prefixes = "__ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// The order matters: a sub-element's index here is the position its value takes in the
        /// array sent with a SignalMax message, so "hLim" reads array[2].
        /// </summary>
        private string[] _thresholds = new string[] { "max", "hhLim", "hLim", "lLim", "llLim", "min" };


        /// <summary>
        /// A null container throws. Each subscription lets the container hold a reference to this
        /// provider until Dispose detaches it.
        /// </summary>
        public IEDDataProvider(DevContainer devContainer)
        {
            if (devContainer == null)
                throw new ArgumentNullException("devContainer", "Data provider, IED is null");

            _devContainer = devContainer;
            _devContainer.NumOfSGsChanged += DevContainerOnNumOfSGsChanged;
            _devContainer.ActSGChanged += DevContainerOnActSgChanged;
            _devContainer.LnRemovedEvent += DevContainerOnLnRemovedEvent;
            _devContainer.OnElementAddedEvent += DevContainerOnOnElementAddedEvent;
            _devContainer.OnSignalChangedEvent += DevContainerOnOnSignalChangedEvent;
            _devContainer.OnLnPathChangedEvent += DevContainerOnOnLnPathChangedEvent;
        }

        #region Handlers

        /// <summary>
        /// Forwards an LN path change under Section.AnyLnPath, passing the sender and the event's
        /// NewObject on.
        /// </summary>
        private void DevContainerOnOnLnPathChangedEvent(object sender, AddingNewEventArgs e)
        {
            // Like the other handlers, this raises nothing when nothing is subscribed to
            // DataProviderHandler.
            DataProviderHandler?.Invoke(
                this,
                new DataProviderMessage(
                    MessageType.@event,
                    (int)Section.AnyLnPath,
                    sender,
                    e.NewObject));
        }

        /// <summary>
        /// One signal change becomes three messages (SignalMax, SignalDb and SignalDbRef), each
        /// carrying NewObject with the sender as value. Listeners interested in any single
        /// threshold section therefore all hear about it.
        /// </summary>
        private void DevContainerOnOnSignalChangedEvent(object sender, AddingNewEventArgs e)
        {
            DataProviderHandler?.Invoke(
                this,
                new DataProviderMessage(
                    MessageType.@event,
                    (int)Section.SignalMax,
                    e.NewObject,
                    value: sender));
            DataProviderHandler?.Invoke(
                this,
                new DataProviderMessage(
                    MessageType.@event,
                    (int)Section.SignalDb,
                    e.NewObject,
                    value: sender));
            DataProviderHandler?.Invoke(
                this,
                new DataProviderMessage(
                    MessageType.@event,
                    (int)Section.SignalDbRef,
                    e.NewObject,
                    value: sender));
        }

        /// <summary>
        /// Reacts only when the sender is both a BaseElement61850 and an ICdc whose
        /// IsRangeCDbSupport is set, and a listener exists. It picks the first attribute under
        /// "mag" for MV, or under "cVal" then "mag" for CMV. That attribute must be linked to a
        /// Signal in its LN's SignalsContainer. Other library types leave attribute null, and
        /// nothing is raised.
        /// </summary>
        private void DevContainerOnOnElementAddedEvent(object sender, AddingNewEventArgs e)
        {
            var senderAsBaseElement = sender as BaseElement61850;
            ICdc signalAsBaseElement;
            if (DataProviderHandler != null &&
                senderAsBaseElement != null &&
                (signalAsBaseElement = sender as ICdc) != null &&
                signalAsBaseElement.IsRangeCDbSupport)
            {
                Attribute61850 attribute = null;
                if (signalAsBaseElement.LibType == "MV")
                {
                    var mag = senderAsBaseElement.SubElements.FirstOrDefault(x => x.Name == "mag");
                    if (mag != null)
                        attribute = mag.SubElements.OfType<Attribute61850>().FirstOrDefault();
                }
                else if (signalAsBaseElement.LibType == "CMV")
                {
                    var cVal = ((BaseElement61850)sender).SubElements.FirstOrDefault(x => x.Name == "cVal");
                    if (cVal != null)
                    {
                        var mag = cVal.SubElements.FirstOrDefault(x => x.Name == "mag");
                        if (mag != null)
                            attribute = mag.SubElements.OfType<Attribute61850>().FirstOrDefault();
                    }
                }
                if (attribute != null && attribute.IsLinked)
                {
                    var anyLn = attribute.GetParent<AnyLN>();
                    var signal = anyLn.SignalsContainer?.SubElements.OfType<Signal>().FirstOrDefault(x => x.Attribute == attribute);
                    if (signal == null)
                        return;
                    // The kind of added object chooses the section: a range SDI raises SignalMax;
                    // an attribute flagged IsDb or IsDbRef raises SignalDb or SignalDbRef;
                    // anything else raises nothing. The signal's ObjectValue is sent so listeners
                    // can identify their object.
                    if ((e.NewObject as SDI)?.IsRangeC ?? false)
                    {
                        DataProviderHandler.Invoke(
                            this,
                            new DataProviderMessage(
                                MessageType.@event,
                                (int)Section.SignalMax,
                                signal.ObjectValue,
                                value: attribute));
                    }
                    else if (e.NewObject is Attribute61850 attr)
                    {
                        if (attr.IsDb)
                            DataProviderHandler.Invoke(
                                this,
                                new DataProviderMessage(
                                    MessageType.@event,
                                    (int)Section.SignalDb,
                                    signal.ObjectValue,
                                    value: attribute));
                        else if (attr.IsDbRef)
                            DataProviderHandler.Invoke(
                                this,
                                new DataProviderMessage(
                                    MessageType.@event,
                                    (int)Section.SignalDbRef,
                                    signal.ObjectValue,
                                    value: attribute));
                    }
                }
            }
        }

        /// <summary>
        /// The LN is reported by its Path in Content rather than as an object, since it has just
        /// left the tree.
        /// </summary>
        private void DevContainerOnLnRemovedEvent(object sender, EventArgs e)
        {
            var lN = sender as AnyLN;
            if (lN != null && DataProviderHandler != null)
                DataProviderHandler.Invoke(
                    this,
                    new DataProviderMessage(
                        MessageType.removeEvent,
                        (int)Section.AnyLn) { Content = lN.Path });
        }

        /// <summary>
        /// Detaches the same six handlers attached in the constructor. The container itself is not
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            _devContainer.NumOfSGsChanged -= DevContainerOnNumOfSGsChanged;
            _devContainer.ActSGChanged -= DevContainerOnActSgChanged;
            _devContainer.LnRemovedEvent -= DevContainerOnLnRemovedEvent;
            _devContainer.OnElementAddedEvent -= DevContainerOnOnElementAddedEvent;
            _devContainer.OnSignalChangedEvent -= DevContainerOnOnSignalChangedEvent;
            _devContainer.OnLnPathChangedEvent -= DevContainerOnOnLnPathChangedEvent;
        }

        /// <summary>
        /// Both setting-group handlers read the new value from the DevContainer that raised the
        /// event, not from the event args. A sender of another type is ignored.
        /// </summary>
        private void DevContainerOnNumOfSGsChanged(object sender, EventArgs e)
        {
            DevContainer devContainer;
            if (DataProviderHandler != null
                && (devContainer = sender as DevContainer) != null)
                DataProviderHandler.Invoke(
                    this,
                    new DataProviderMessage(
                        MessageType.eventsSettings,
                        (int)EventsSettings.NumOfSGs) { Content = devContainer.CountSettingGroups });
        }

        private void DevContainerOnActSgChanged(object sender, EventArgs e)
        {
            DevContainer devContainer;
            if (DataProviderHandler != null
                && (devContainer = sender as DevContainer) != null)
                DataProviderHandler.Invoke(
                    this,
                    new DataProviderMessage(
                        MessageType.eventsSettings,
                        (int)EventsSettings.ActiveSg,
                        content: devContainer.ActiveSettingGroup));
        }
        #endregion

        #region Receiving messages

        public void ReceiveMessage(DataProviderMessage message)
        {
            if (message == null)
                return;
            switch (message.Type)
            {
                case MessageType.settings:
                    HandleEvent(message);
                    break;
                case MessageType.removeEvent:
                    HandleRemoveEvent(message);
                    break;
                case MessageType.command:
                    ExecuteCommand(message);
                    break;
                case MessageType.addEvent:
                    HandleAddElement(message);
                    break;
                case MessageType.paramChanged:
                    HandleParamChangedElement(message);
                    break;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// AnyLnPath refreshes external-reference fields. The three threshold sections write values
        /// into the linked range or deadband attributes.
        /// </summary>
        private void HandleParamChangedElement(DataProviderMessage message)
        {
            var keyEvent = (Section)message.Key;
            switch (keyEvent)
            {
                case Section.AnyLnPath:
                    ParamChangedElement(message);
                    break;
                case Section.SignalMax:
                case Section.SignalDb:
                case Section.SignalDbRef:
                    ThresholdsSettingsChanged(message);
                    break;
            }
        }

        private void HandleAddElement(DataProviderMessage message)
        {
            var keyEvent = (Section)message.Key;
            switch (keyEvent)
            {
                case Section.AnyLnPath:
                    ExtRefAddElement(message);
                    break;
            }
        }

        /// <summary>
        /// Settings messages set either the number of setting groups or the active group on the
        /// container. The container's own change events then relay the result back out.
        /// </summary>
        private void HandleEvent(DataProviderMessage msg)
        {
            var keyEvent = (Section)msg.Key;
            switch (keyEvent)
            {
                case Section.eventSettings:
                    HandleEventSettings(msg);
                    break;
                case Section.activeSettingGroup:
                    HandleActiveSettingGroup(msg);
                    break;
            }
        }

        private void ExecuteCommand(DataProviderMessage msg)
        {
            switch ((Commands)msg.Key)
            {
                case Commands.FillModel:
                    FillModel();
                    break;
                case Commands.ClearExternalReferences:
                    ClearExternalReferences();
                    break;
            }
        }

        /// <summary>
        /// The external references are collected into a list first, so removing them does not alter
        /// the sequence being enumerated.
        /// </summary>
        private void ClearExternalReferences()
        {
            var extRefs = _devContainer.GetAllSubElements<ExtRef>().ToList();
            foreach (var extRef in extRefs)
            {
                extRef.Remove();
            }
        }

        #region  Fill model

        /// <summary>
        /// The order matters: defaults are filled first, then GGIO Ind signals for Imos objects,
        /// then XCBR Pos signals for switch objects, all in the first logical device.
        /// </summary>
        private void FillModel()
        {
            _devContainer.FillDefault();
            LinkImoses();
            LinkSwitchControls();
        }

        /// <summary>
        /// Uses the first Lib61850 and the first LogicalDevice, and returns silently if either is
        /// missing. It also returns if there is no XCBR type, no Pos DO, or no DO type resolvable
        /// from that DO's Class.
        /// </summary>
        private void LinkSwitchControls()
        {
            var lib = _devContainer.GetObjects(ObjectTypesEnum.Lib, null, 0).GetValues().FirstOrDefault() as Lib61850;
            if (lib == null)
                return;

            var ld = _devContainer.GetAllSubElements<LogicalDevice>().FirstOrDefault();
            if (ld == null)
                return;

            var objsList = _devContainer.GetObjects(ObjectTypesEnum.SwitchOnOff, null, 0);

            var lnType = lib.LnTypes.FirstOrDefault(x => x.LnClass == "XCBR");
            if (lnType == null)
                return;

            var doType = lnType.DoList.FirstOrDefault(x => x.Name == "Pos");
            if (doType == null)
                return;

            var doTypeLnType = lib.GetDoTypeById(doType.Class);
            if (doTypeLnType == null)
                return;

            CreateSwitchSignals(objsList, ld, lnType, doType);
        }

        /// <summary>
        /// Spreads the items over new LNs, with count items per LN. Count is the DO instance range
        /// FInst - SInst + 1, capped at 800. Example with SInst 1 and FInst 3: items 1–3 map to
        /// Pos1, Pos2 and Pos3 in an LN with no prefix; item 4 starts a new LN with prefix "A" and
        /// Pos1 again.
        /// </summary>
        private void CreateSwitchSignals(
            IEnumerable<ObjectItem> list,
            LogicalDevice ld,
            Lib61850LNodeType lnType,
            Lib61850DO doType)
        {
            LN lnElement = null;
            DO doElement = null;
            int partNumber = 0;
            int count = Math.Min(doType.FInst - doType.SInst + 1, 800);
            int increment = 0;
            foreach (var item in list)
            {
                // Wrapping to zero after count items is what opens the next LN.
                increment %= count;
                if (increment == 0)
                {
                    string prefix = partNumber++ == 0 ? "" : prefixes[partNumber].ToString();
                    lnElement = (LN)IEC61850StructureBuilder.CreateLN(ld, lnType, prefix);
                    ld.AddElement(lnElement);
                }
                int inst = doType.SInst + increment++;
                // Instance 0 maps to the bare name "Pos".
                string posName = "Pos" + (inst == 0 ? string.Empty : inst.ToString());
                // A Pos DO that already exists in the new LN is reused instead of being added
                // twice.
                doElement = lnElement.SubElements.FirstOrDefault(s => s.Name == posName) as DO;
                if (doElement == null)
                {
                    doElement = IEC61850StructureBuilder.CreateDO(lnElement, doType);

                    lnElement.AddElement(doElement);
                }

                // Each value attribute of the DO gets its own stVal Signal tying it to the item,
                // so one item may produce several signals.
                foreach (var item1 in doElement.SubElements.OfType<Attribute61850>().Where(at => at.IsValueAttribute))
                {
                    var signal = new Signal();
                    signal.AttrType = AttrType.stVal;
                    signal.Type = ObjectTypesEnum.SwitchOnOff;
                    signal.ObjectValue = item.Item;
                    signal.Attribute = item1;
                    lnElement.AddElement(signal);
                }
            }
        }

        /// <summary>
        /// Objects already referenced by any Signal in the device are excluded, so a repeated
        /// FillModel does not link the same Imos object twice. The last query takes everything
        /// returned for 0 minus the other three lists, using ObjectItem equality.
        /// </summary>
        private void LinkImoses()
        {
            var lib = _devContainer.GetObjects(ObjectTypesEnum.Lib, null, 0).GetValues().FirstOrDefault() as Lib61850;
            if (lib == null)
                return;

            var ld = _devContainer.GetAllSubElements<LogicalDevice>().FirstOrDefault();
            if (ld == null)
                return;
            var signals = ld.GetAllSubElements<Signal>().Select(x =>x.ObjectValue).ToList();

            var objsList = _devContainer.GetObjects(ObjectTypesEnum.Imos, null, 1).Where(x => !signals.Contains(x.Item)).ToList();

            var objsList2 = _devContainer.GetObjects(ObjectTypesEnum.Imos, null, 32).Where(x => !signals.Contains(x.Item));

            var objsList3 = _devContainer.GetObjects(ObjectTypesEnum.Imos, null, 384).Where(x => !signals.Contains(x.Item));

            var objsList4 = _devContainer.GetObjects(ObjectTypesEnum.Imos, null, 0).Except(objsList.Concat(objsList2).Concat(objsList3)).Where(x => !signals.Contains(x.Item)).ToList();

            var lnType = lib.LnTypes.FirstOrDefault(x => x.LnClass == "GGIO");
            if (lnType == null)
                return;

            var doType = lnType.DoList.FirstOrDefault(x => x.Name == "Ind");
            if (doType == null)
                return;

            var doTypeLnType = lib.GetDoTypeById(doType.Class);

            if (doTypeLnType == null)
                return;

            // Each call restarts LN grouping and prefix numbering at zero. The first and fourth
            // lists share LNs; the other two each start their own LNs.
            CreateImosSignals(objsList.Concat(objsList4), ld, lnType, doType);
            CreateImosSignals(objsList2, ld, lnType, doType);
            CreateImosSignals(objsList3, ld, lnType, doType);
        }

        /// <summary>
        /// Works like CreateSwitchSignals, but always creates a fresh DO per item without looking
        /// one up by name. The signals it creates are BOOLEAN Imos signals; increment only tracks
        /// when to start a new LN.
        /// </summary>
        private void CreateImosSignals(
            IEnumerable<ObjectItem> list,
            LogicalDevice ld,
            Lib61850LNodeType lnType,
            Lib61850DO doType)
        {
            LN lnElement = null;
            DO doElement = null;
            int partNumber = 0;
            int count = Math.Min(doType.FInst - doType.SInst + 1, 800);
            int increment = 0;
            foreach (var item in list)
            {
                increment %= count;
                if (increment == 0)
                {
                    string prefix = partNumber++ == 0 ? "" : prefixes[partNumber].ToString();
                    lnElement = (LN)IEC61850StructureBuilder.CreateLN(ld, lnType, prefix);
                    ld.AddElement(lnElement);
                }
                increment++;
                doElement = IEC61850StructureBuilder.CreateDO(lnElement, doType);
                lnElement.AddElement(doElement);
                foreach (var item1 in doElement.SubElements.OfType<Attribute61850>().Where(at => at.IsValueAttribute))
                {
                    var signal = new Signal();
                    signal.AttrType = AttrType.BOOLEAN;
                    signal.Type = ObjectTypesEnum.Imos;
                    signal.ObjectValue = item.Item;
                    signal.Attribute = item1;
                    lnElement.AddElement(signal);
                }
            }
        }
        #endregion

        /// <summary>
        /// AnyLnPath removes a single external reference and stops there. Any other key removes
        /// every LinkPrivate whose ObjectValue equals Content.
        /// </summary>
        private void HandleRemoveEvent(DataProviderMessage msg)
        {
            var keyEvent = (Section)msg.Key;
            switch (keyEvent)
            {
                case Section.AnyLnPath:
                    ExtRefRemoveElement(msg);
                    return;
            }
            var linksPrivate = _devContainer.GetAllSubElements<LinkPrivate>().ToList();
            foreach (var linkPrivate in linksPrivate)
                if (linkPrivate.ObjectValue == msg.Content)
                    linkPrivate.Remove();
        }

        private void HandleRemoveElKeysEvent()
        {
            if (_devContainer.IEDs.Any())
            {
                var extRefs = _devContainer.GetAllSubElements<SignalsContainer>()
                    .SelectMany(x => x.GetAllSubElements<Signal>())
                    .Where(signal => signal.Type == ObjectTypesEnum.KeyElem)
                    .ToList();
                foreach (var extRef in extRefs)
                {
                    extRef.Remove();
                }
            }
        }

        /// <summary>
        /// Content must hold a boxed int. Any other type fails the unboxing cast, and the
        /// container's setter then raises ActSGChanged, whose handler relays the value.
        /// </summary>
        private void HandleActiveSettingGroup(DataProviderMessage msg)
        {
            _devContainer.ActiveSettingGroup = (int)msg.Content;
        }

        private void HandleEventSettings(DataProviderMessage msg)
        {
            _devContainer.CountSettingGroups = (int)msg.Content;
        }

        /// <summary>
        /// The LN is found by the path in Value. Nothing is added if the LN is missing or already
        /// has an ExtRef for the same RelatedObject, which prevents duplicates. A null ItemData
        /// leaves the new ExtRef with only RelatedObject set.
        /// </summary>
        private void ExtRefAddElement(DataProviderMessage msg)
        {
            var anyLn = _devContainer.GetAllSubElements<AnyLN>().FirstOrDefault(x => x.Path == (string)msg.Value);
            if (anyLn == null)
                return;
            var extRef = anyLn.GetAllSubElements<ExtRef>().FirstOrDefault(x => x.RelatedObject == msg.Content);
            if (extRef != null)
                return;

            extRef = new ExtRef() { RelatedObject = msg.Content };
            UpdateExtRefParams(extRef, (ExternalReferenceDataMessage)msg.ItemData);
            anyLn.AddExtRef(extRef);
        }

        /// <summary>
        /// Copies every addressing field from the message. A ServiceType or PServT string that does
        /// not parse as a ServiceType leaves the existing value unchanged.
        /// </summary>
        private void UpdateExtRefParams(ExtRef extRef, ExternalReferenceDataMessage dynExtRef)
        {
            if (extRef == null || dynExtRef == null)
                return;

            extRef.IedName = dynExtRef.IedName;
            extRef.LdInst = dynExtRef.LdInst;
            extRef.Prefix = dynExtRef.Prefix;
            extRef.LnClass = dynExtRef.LnClass;
            extRef.LnInst = dynExtRef.LnInst;
            extRef.DoName = dynExtRef.DoName;
            extRef.DaName = dynExtRef.DaName;
            extRef.IntAddr = dynExtRef.IntAddr;
            extRef.Desc = dynExtRef.Desc;
            ServiceType serviceType;
            if (Enum.TryParse(dynExtRef.ServiceType, out serviceType))
                extRef.ServiceType = serviceType;
            extRef.SrcLdInst = dynExtRef.SrcLDInst;
            extRef.SrcPrefix = dynExtRef.SrcPrefix;
            extRef.SrcLnClass = dynExtRef.SrcLNClass;
            extRef.SrcLnInst = dynExtRef.SrcLNInst;
            extRef.SrcLnCbName = dynExtRef.SrcCBName;
            extRef.pLN = dynExtRef.PLn;
            extRef.pDO = dynExtRef.PDo;
            extRef.pDA = dynExtRef.PDa;
            ServiceType pServiceType;
            if (Enum.TryParse(dynExtRef.PServT, out pServiceType))
                extRef.pServT = pServiceType;
        }

        /// <summary>
        /// Matches links by the attribute in ItemData or by ObjectValue equal to Content, since
        /// &amp;&amp; binds tighter than ||. The local named mag is set to the whole data object,
        /// and only for magnitude attributes under a CDC with IsRangeCDbSupport. Otherwise the
        /// lookups below find nothing and the link is skipped.
        /// </summary>
        private void ThresholdsSettingsChanged(DataProviderMessage message)
        {
            var attributeMessage = message.ItemData as Attribute61850;

            var links = _devContainer
                .GetAllSubElements<LinkPrivate>()
                .Where(link => attributeMessage != null && link.Attribute == attributeMessage || link.ObjectValue == message.Content);
            foreach (var linkPrivate in links)
            {
                BaseElement61850 mag = null;
                if (linkPrivate.Attribute.IsCvalMagI || linkPrivate.Attribute.IsCvalMagF || linkPrivate.Attribute.IsMagF || linkPrivate.Attribute.IsMagI)
                {
                    var cdc = linkPrivate.Attribute.GetParentDataObject() as ICdc;
                    if (cdc != null && cdc.IsRangeCDbSupport)
                        mag = cdc as BaseElement61850;
                }
                if (message.Key == (int)Section.SignalMax)
                {
                    var sdcElem = mag?.SubElements.OfType<SDI>().FirstOrDefault(x => x.IsRangeC);
                    if (sdcElem == null)
                        continue;
                    // Each child of the range SDI takes the array entry at its name's index in
                    // _thresholds. Unknown names, missing attributes and null entries are skipped.
                    foreach (BaseElement61850 element in sdcElem.SubElements)
                    {
                        Attribute61850 attr = element.SubElements.OfType<Attribute61850>().FirstOrDefault();
                        if (attr == null)
                            continue;
                        var nameIndex = Array.IndexOf(_thresholds, element.Name);
                        if (nameIndex < 0)
                            continue;
                        var array = (message.Value as Array);
                        var value = array?.GetValue(nameIndex);
                        if (value == null)
                            continue;

                        // Integer attributes receive doubles rounded with Math.Round's default
                        // to-even rule: 12.5 becomes 12 and 13.5 becomes 14.
                        if ((attr is AttributeINT32 || attr is AttributeINT32U) && value is double)
                            attr.SetValue(Math.Round((double)value));
                        else
                            attr.SetValue(value);
                    }
                }
                else
                {
                    // For deadband sections, Value is a single value written into the first
                    // attribute flagged IsDb or IsDbRef, with the same integer rounding.
                    Attribute61850 attr = null;
                    if (message.Key == (int)Section.SignalDb)
                        attr = mag?.SubElements.OfType<Attribute61850>().FirstOrDefault(x => x.IsDb);
                    else if (message.Key == (int)Section.SignalDbRef)
                        attr = mag?.SubElements.OfType<Attribute61850>().FirstOrDefault(x => x.IsDbRef);
                    if (attr == null)
                        continue;

                    if ((attr is AttributeINT32 || attr is AttributeINT32U) && message.Value is double)
                        attr.SetValue(Math.Round((double)message.Value));
                    else
                        attr.SetValue(message.Value);
                }
            }
        }

        /// <summary>
        /// Refreshes every ExtRef in the container whose RelatedObject equals Content, across all
        /// LNs, not just one path.
        /// </summary>
        private void ParamChangedElement(DataProviderMessage msg)
        {
            var extRefs = _devContainer.GetAllSubElements<ExtRef>()
                .Where(x => x.RelatedObject == msg.Content);
            foreach (var extRef in extRefs)
                UpdateExtRefParams(extRef, (ExternalReferenceDataMessage)msg.ItemData);
        }

        /// <summary>
        /// Removes at most one ExtRef, the first one in the LN at path Value that matches Content.
        /// </summary>
        private void ExtRefRemoveElement(DataProviderMessage msg)
        {
            var anyLn = _devContainer.GetAllSubElements<AnyLN>().FirstOrDefault(x => x.Path == (string)msg.Value);
            if (anyLn == null)
                return;

            var extRef = anyLn.GetAllSubElements<ExtRef>().FirstOrDefault(x => x.RelatedObject == msg.Content);

            if (extRef != null)
                anyLn.RemoveExtRef(extRef);
        }
        #endregion
    }
}
