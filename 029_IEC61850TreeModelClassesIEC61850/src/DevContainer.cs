/*
 * Holds the root-level container of the device tree: it is always named "DevContainer" and owns
 * the Header, Communication and IED children, created either as a default set or loaded from a
 * Cid. It keeps a list of attributes that support setting groups. The ElementAdded and
 * ElementRemoving hooks keep that list current as nodes enter or leave the tree. Changing
 * CountSettingGroups or ActiveSettingGroup updates the SettingControl of each LN0 and every
 * tracked attribute, then raises an event. The container also packs itself back into a Cid and
 * raises notification events for removed LNs, added elements, changed signals and changed LN
 * paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MementoMaster.Classes;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class DevContainer : BaseElement61850
    {
        #region Children

        public Header Header
        {
            // Returns the first direct child whose node type is Header; null when there is none or
            // when that child is not a Header instance.
            get { return SubElements.FirstOrDefault(x => x.Node61850Type == Node61850Type.Header) as Header; }
        }

        public Communication Communication
        {
            get { return SubElements.FirstOrDefault(x => x.Node61850Type == Node61850Type.Communication) as Communication; }
        }


        #endregion

        #region IED
        public override IED IED
        {
            // Returns the first IED child, or null when the container holds no IED.
            get { return IEDs.FirstOrDefault(); }
        }

        public List<IED> IEDs
        {
            // A new list is built on each read, so adding to or removing from the returned list
            // leaves the tree unchanged.
            get { return SubElements.OfType<IED>().ToList(); }
        }

        /// <summary>
        /// Удаляет выбранное устройство.
        /// При удалении автоматически удаляется и связанная информация.
        /// </summary>
        /// <param name="ied"></param>
        public void RemoveIED(IED ied)
        {
            RemoveElement(ied);
        }

        public override void RemoveElement(BaseElement61850 element)
        {
            
            // Removes the element straight from SubElements without calling the base
            // RemoveElement.
            SubElements.Remove(element);
        }
        #endregion

        #region Attributes
        public override string Name
        {
            // The name is fixed, and the setter discards any value, so a rename through the
            // property grid or code has no effect.
            get { return "DevContainer"; }
            set
            {
                
            }
        }
        #endregion

        #region Others

        public Root Root { get; set; }

        /// <summary>
        /// Разыменованные пакеты.  
        /// </summary>
        public Dictionary<string, string> Namespaces = new Dictionary<string, string>();


        public SCLFileType SCLFileType { get; set; }

        public bool SaveDbposCheckRule { get; set; } = true;


        /// <summary>
        /// Attributes with IsGroupSupport that are currently in the tree. ElementAdded and
        /// ElementRemoving keep this list current, and SyncCountSettingGroups and
        /// SyncActiveSettingGroup push values to every entry.
        /// </summary>
        public List<Attribute61850> AttributeWithGroup = new List<Attribute61850>();

        #endregion

        #region Setting group


        /// <summary>
        /// Starts at 1, the value the CountSettingGroups setter treats as having no setting groups,
        /// so no SettingControl is needed initially.
        /// </summary>
        private int _countSettingGroups = 1;

        /// <summary>
        /// Starts at 0 until ActiveSettingGroup is assigned.
        /// </summary>
        private int _activeSettingGroup;

        #endregion
        #region Constructor

        public DevContainer(Root root, bool isNew = false) :
            base(Node61850Type.DevContainer)
        {
            Root = root;
            // Only a new container gets default children; the loading constructor chains here with
            // isNew false.
            if (isNew) FillDefault();
        }

        public static DevContainer GetDevContainer(Root root, Cid cid)
        {
            // The object initializer runs the CountSettingGroups setter after construction. When
            // the file's group count is 1, the setter returns early and nothing changes; any other
            // count runs the LN0 update, the attribute sync and NumOfSGsChanged.
            var devContainer = new DevContainer(root, cid) { CountSettingGroups = (int)cid.GetGroupsCount() };
            return devContainer;
        }

        public void FillDefault()
        {
            // Iterates over a snapshot because RemoveElement modifies SubElements; removing while
            // enumerating the live list would throw InvalidOperationException.
            foreach (var element in SubElements.ToList())
                RemoveElement(element);

            // The default tree is a Header, a Communication and one IED named "IED" with isNew and
            // isDefault set, which makes that IED create its own AP.
            AddElement(new Header());
            AddElement(new Communication(true));
            AddElement(new IED("IED", true, true));
        }

        public DevContainer(Root root, Cid cid) : this(root)
        {
            // Chained through this(root) with isNew false, so no default children are created;
            // only the namespaces and file type come from the Cid.
            Namespaces = cid.Namespaces;
            SCLFileType = cid.SCLFileType;
        }

        #endregion
        #region Navigation

        public ObjectCollection GetObjects(ObjectTypesEnum type, Attribute61850 attrib = null, int subType = 0)
        {
            // Without a Root there is nothing to search, so an empty collection is returned;
            // otherwise the enum is passed to Root as its int value.
            return Root == null
                ? new ObjectCollection()
                : Root.GetObjects((int)type, attrib, subType);
        }
        #endregion

        #region Adapter

        public override CidBase PackToCid()
        {
            var cid = new Cid();

            // Container-level data is set on the new Cid before the shared overload lets the base
            // class pack the children.
            cid.Namespaces = Namespaces;
            cid.SCLFileType = SCLFileType;

            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase _cid)
        {
            var cid = _cid as Cid;
            // Only a Cid is accepted; any other CidBase, or null, throws ArgumentException.
            if (cid == null) throw new ArgumentException();

            return base.PackToCid(cid);
        }
        #endregion

        #region Event



        #region SettingGroup Event

        /// <summary>
        /// Событие изменения активной группы
        /// </summary>
        public event EventHandler ActSGChanged;

        internal void OnActSGChange()
        {
            ActSGChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Событие изменения количества группы
        /// </summary>
        public event EventHandler NumOfSGsChanged;

        internal void OnNumOfSGsChange()
        {
            NumOfSGsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Синхронизация активной группы в атрибутах с поддержкой групп устрй
        /// </summary>
        private void SyncActiveSettingGroup()
        {
            AttributeWithGroup.ForEach(attribute => attribute.SetActiveGroup(ActiveSettingGroup));
        }

        /// <summary>
        /// Синхронизация количества групп в атрибутах с поддержкой групп устрй
        /// </summary>
        private void SyncCountSettingGroups()
        {
            AttributeWithGroup.ForEach(attribute => attribute.GroupsCount = CountSettingGroups);
        }

        public override void ElementRemoving(BaseElement61850 node)
        {
            // The removed node itself and every attribute beneath it leave the tracking list, so
            // later group changes no longer touch detached attributes.
            if (node is Attribute61850 attribute
               && attribute.IsGroupSupport
               && AttributeWithGroup.Contains(node))
                AttributeWithGroup.Remove(attribute);

            Attribute61850 attr;
            foreach (var atr in node.GetAllSubElements<Attribute61850>())
            {
                if ((attr = atr as Attribute61850) != null && attr.IsGroupSupport && AttributeWithGroup.Contains(atr))
                    AttributeWithGroup.Remove(attr);
            }

            LN ln;
            // When the removed node is an LN, only that LN is reported. For any other node, every
            // AnyLN in its subtree is reported through LnRemovedEvent.
            if ((ln = node as LN) != null)
            {
                OnLnRemoved(ln);
            }
            else
            {
                var lns = node.GetAllSubElements<AnyLN>();
                foreach (var l in lns)
                    OnLnRemoved(l);
            }

            // The base hook runs last, after the tracking list and the LN notifications are
            // handled.
            base.ElementRemoving(node);
        }

        public override void ElementAdded(BaseElement61850 node)
        {
            Attribute61850 attribute;
            if ((attribute = node as Attribute61850) != null)
            {
                // The Contains check prevents duplicates when an attribute is added again. A newly
                // tracked attribute gets the current state at once: with 4 groups and active group
                // 2, it receives GroupsCount 4 and SetActiveGroup(2).
                if (attribute.IsGroupSupport && !AttributeWithGroup.Contains(attribute))
                {
                    AttributeWithGroup.Add(attribute);
                    attribute.GroupsCount = CountSettingGroups;
                    attribute.SetActiveGroup(ActiveSettingGroup);
                }
            }
            else
            {
                // For a non-attribute node, such as an LN added with its data, the whole subtree
                // is scanned, and each group-supporting attribute not yet tracked is registered
                // the same way.
                foreach (var atr in node.GetAllSubElements<Attribute61850>())
                    if (atr.IsGroupSupport && !AttributeWithGroup.Contains(atr))
                    {
                        AttributeWithGroup.Add(atr);
                        atr.GroupsCount = CountSettingGroups;
                        atr.SetActiveGroup(ActiveSettingGroup);
                    }
            }

            base.ElementAdded(node);
        }



        /// <summary>
        /// Количество групп уставок. Синхронизирует настроку группы в атриубут с поддержкой групп
        /// </summary>
        public int CountSettingGroups
        {
            get { return _countSettingGroups; }
            set
            {
                // Assigning the current value does nothing: no LN0 update, no sync and no event.
                if (_countSettingGroups == value) return;

                _countSettingGroups = value;

                // Example of going from 1 to 3 groups: if no LN0 has a SettingControl, the first
                // LN0 (if any) gets a new SettingControl(""); otherwise each existing
                // SettingControl gets NumOfSGs 3. A value of 1 or less removes the SettingControl
                // from every LN0.
                if (_countSettingGroups > 1)
                {
                    var lns = GetAllSubElements<LN0>().ToList();

                    if (lns.All(x => !x.HasSettingControl))
                        lns.FirstOrDefault()?.AddElement(new SettingControl(""));
                    else
                        foreach (var lN0 in lns)
                        {
                            var setCtrl = lN0.SettingControl;
                            if (setCtrl != null)
                                setCtrl.NumOfSGs = (uint)value;
                        }
                }
                else
                {
                    foreach (var lN0 in GetAllSubElements<LN0>())
                        lN0.SettingControl?.Remove();
                }

                // Attributes are synced and the event is raised only after the LN0 controls are
                // changed, so handlers see the updated tree.
                SyncCountSettingGroups();
                OnNumOfSGsChange();
            }
        }

        /// <summary>
        /// Активная группа. Синхронизирует группу в атриубут с поддержкой групп
        /// </summary>
        public int ActiveSettingGroup
        {
            get
            {
                return _activeSettingGroup;
            }
            set
            {
                if (_activeSettingGroup == value) return;

                _activeSettingGroup = value;

                // The new active group is written as ActSG to the SettingControl of each LN0 that
                // has one; LN0s without a control are skipped.
                foreach (var lN0 in GetAllSubElements<LN0>())
                {
                    var settingControl = lN0.SettingControl;
                    if (settingControl != null) settingControl.ActSG = (uint)value;
                }


                SyncActiveSettingGroup();
                OnActSGChange();
            }
        }
        #endregion


        public event EventHandler LnRemovedEvent;
        public void OnLnRemoved(AnyLN ln)
        {
            // The sender is the removed LN itself, not the container.
            LnRemovedEvent?.Invoke(ln, EventArgs.Empty);
        }

        public event EventHandler<AddingNewEventArgs> OnElementAddedEvent;
        public void OnElementAdded(BaseElement61850 parent, BaseElement61850 element)
        {
            // The sender is the parent element, and the added element travels inside
            // AddingNewEventArgs.
            OnElementAddedEvent?.Invoke(parent, new AddingNewEventArgs(element));
        }

        public event EventHandler<AddingNewEventArgs> OnSignalChangedEvent;
        public void OnLinkSignalChanged(BaseElement61850 parent, object element)
        {
            OnSignalChangedEvent?.Invoke(parent, new AddingNewEventArgs(element));
        }


        public event EventHandler<AddingNewEventArgs> OnLnPathChangedEvent;
        public void OnLnPathChanged(AnyLN ln)
        {
            // One event is raised per ExtRef under the LN, with that ExtRef's RelatedObject as
            // sender and the LN's new path as payload. An LN without ExtRefs raises no event.
            foreach (var extRef in ln.GetAllSubElements<ExtRef>())
            {
                OnLnPathChangedEvent?.Invoke(extRef.RelatedObject, new AddingNewEventArgs(ln.Path));
            }
        }
        #endregion
    }
}
