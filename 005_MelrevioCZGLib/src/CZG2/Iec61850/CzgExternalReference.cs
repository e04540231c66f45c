/*
 * Models an external reference as a set of string parameters plus an owned, ordered list of
 * receiver path objects. Each property reads and writes its own CZG parameter through the base
 * accessors. The constructor creates all of these parameters as empty strings and then registers
 * the path list as child entities. SrcLDInst collapses to empty when it equals LdInst, and the
 * PLn, PDo and PDa setters refresh PServT from ServiceType. Receiver paths change only through
 * Add, Insert, Remove and SetExtRefs, and each addition or removal raises the matching event
 * carrying the path string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    [Serializable]
    public class CzgExternalReference : CZGObject, IEnumerable<CzgExternalReferencePath>
    {
        /// <summary>
        /// Receiver path objects owned by this reference, kept in insertion order and registered as
        /// child entities in the constructor.
        /// </summary>
        private readonly CzgList<CzgExternalReferencePath> m_receiversPath;
        public CZGParameter<String> IedName_param;
        public CZGParameter<String> LdInst_param;
        public CZGParameter<String> Prefix_param;
        public CZGParameter<String> LnClass_param;
        public CZGParameter<String> LnInst_param;
        public CZGParameter<String> DoName_param;
        public CZGParameter<String> DaName_param;
        public CZGParameter<String> IntAddr_param;
        public CZGParameter<String> Desc_param;

        public CZGParameter<String> ServiceType_param;
        public CZGParameter<String> SrcLDInst_param;
        public CZGParameter<String> SrcPrefix_param;
        public CZGParameter<String> SrcLNClass_param;
        public CZGParameter<String> SrcLNInst_param;
        public CZGParameter<String> SrcCBName_param;

        public CZGParameter<String> PLn_param;
        public CZGParameter<String> PDo_param;
        public CZGParameter<String> PDa_param;
        public CZGParameter<String> PServT_param;

        public String IedName
        {
            get { return GetCzgParameterValue(IedName_param); }
            set { SetCzgParameterValue(IedName_param, value); }
        }

        public String LdInst
        {
            get { return GetCzgParameterValue(LdInst_param); }
            set { SetCzgParameterValue(LdInst_param, value); }
        }

        public String Prefix
        {
            get { return GetCzgParameterValue(Prefix_param); }
            set { SetCzgParameterValue(Prefix_param, value); }
        }

        public String LnClass
        {
            get { return GetCzgParameterValue(LnClass_param); }
            set { SetCzgParameterValue(LnClass_param, value); }
        }

        public String LnInst
        {
            get { return GetCzgParameterValue(LnInst_param); }
            set { SetCzgParameterValue(LnInst_param, value); }
        }

        public String DoName
        {
            get { return GetCzgParameterValue(DoName_param); }
            set { SetCzgParameterValue(DoName_param, value); }
        }

        public String DaName
        {
            get { return GetCzgParameterValue(DaName_param); }
            set { SetCzgParameterValue(DaName_param, value); }
        }

        public String IntAddr
        {
            get { return GetCzgParameterValue(IntAddr_param); }
            set { SetCzgParameterValue(IntAddr_param, value); }
        }

        public String Desc
        {
            get { return GetCzgParameterValue(Desc_param); }
            set { SetCzgParameterValue(Desc_param, value); }
        }

        public String ServiceType
        {
            get { return GetCzgParameterValue(ServiceType_param); }
            set { SetCzgParameterValue(ServiceType_param, value); }
        }

        public String SrcLDInst
        {
            get { return GetCzgParameterValue(SrcLDInst_param); }
            set
            {
                // Stores empty when the value equals the current LdInst, so LdInst has to be set
                // first. With LdInst "LD0", assigning "LD0" stores and later reads back an empty
                // string, while "LD1" is stored as given.
                var val = value == LdInst ? String.Empty : value;
                SetCzgParameterValue(SrcLDInst_param, val);
            }
        }

        public String SrcPrefix
        {
            get { return GetCzgParameterValue(SrcPrefix_param); }
            set { SetCzgParameterValue(SrcPrefix_param, value); }
        }

        public String SrcLNClass
        {
            get { return GetCzgParameterValue(SrcLNClass_param); }
            set { SetCzgParameterValue(SrcLNClass_param, value); }
        }

        public String SrcLNInst
        {
            get { return GetCzgParameterValue(SrcLNInst_param); }
            set { SetCzgParameterValue(SrcLNInst_param, value); }
        }

        public String SrcCBName
        {
            get { return GetCzgParameterValue(SrcCBName_param); }
            set { SetCzgParameterValue(SrcCBName_param, value); }
        }

        public String PLn
        {
            get { return GetCzgParameterValue(PLn_param); }
            set
            {
                SetCzgParameterValue(PLn_param, value);
                // Each change to PLn, PDo or PDa recomputes PServT right after the new value is
                // stored; PDo and PDa do the same.
                this.SetPServT();
            }
        }

        public String PDo
        {
            get { return GetCzgParameterValue(PDo_param); }
            set
            {
                SetCzgParameterValue(PDo_param, value);
                this.SetPServT();
            }
        }

        public String PDa
        {
            get { return GetCzgParameterValue(PDa_param); }
            set
            {
                SetCzgParameterValue(PDa_param, value);
                this.SetPServT();
            }
        }

        public String PServT
        {
            get { return GetCzgParameterValue(PServT_param); }
            set { SetCzgParameterValue(PServT_param, value); }
        }


        /// <summary>
        /// Every parameter starts as an empty string rather than null. The path list is created
        /// with this object as owner and then registered as child entities of this object.
        /// </summary>
        public CzgExternalReference(CZGObject owner)
            : base(owner)
        {
            IedName_param = CreateCzgParameter(String.Empty);
            LdInst_param = CreateCzgParameter(String.Empty);
            Prefix_param = CreateCzgParameter(String.Empty);
            LnClass_param = CreateCzgParameter(String.Empty);
            LnInst_param = CreateCzgParameter(String.Empty);
            DoName_param = CreateCzgParameter(String.Empty);
            DaName_param = CreateCzgParameter(String.Empty);
            IntAddr_param = CreateCzgParameter(String.Empty);
            Desc_param = CreateCzgParameter(String.Empty);

            ServiceType_param = CreateCzgParameter(String.Empty);
            SrcLDInst_param = CreateCzgParameter(String.Empty);
            SrcPrefix_param = CreateCzgParameter(String.Empty);
            SrcLNClass_param = CreateCzgParameter(String.Empty);
            SrcLNInst_param = CreateCzgParameter(String.Empty);
            SrcCBName_param = CreateCzgParameter(String.Empty);

            PLn_param = CreateCzgParameter(String.Empty);
            PDo_param = CreateCzgParameter(String.Empty);
            PDa_param = CreateCzgParameter(String.Empty);
            PServT_param = CreateCzgParameter(String.Empty);

            m_receiversPath = new CzgList<CzgExternalReferencePath>(this);

            RegisterChildEntities(m_receiversPath);
        }

        /// <summary>
        /// Makes the receiver paths match extRefs. Null clears every path; otherwise paths absent
        /// from extRefs are removed and missing ones inserted, and each change raises the removed
        /// or added event. A path listed twice in extRefs is inserted once, since its second
        /// occurrence already matches. Example: current [C] with extRefs [A, B, C] gives Insert(0,
        /// A) then Insert(1, B), ending [A, B, C]; current [B, A] with extRefs [A, B] changes
        /// nothing and stays [B, A].
        /// </summary>
        public void SetExtRefs(List<String> extRefs)
        {
            if (extRefs == null)
                foreach (var item in m_receiversPath.ToList())
                    Remove(item.Path);
            else
            {
                foreach (var item in m_receiversPath.ToList())
                    if (!extRefs.Contains(item.Path))
                        Remove(item.Path);
                // Missing paths are inserted at their index in extRefs, or at the end when that index
                // is past the list. Paths already present are
                // not moved, so the final order follows extRefs only for newly inserted entries.
                for (var i = 0; i < extRefs.Count; i++)
                    if (!m_receiversPath.Any(x => x.Path == extRefs[i]))
                        Insert(Math.Min(i, m_receiversPath.Count), extRefs[i]);
            }
        }

        public CzgExternalReferencePath this[int index]
        {
            get { return m_receiversPath[index]; }
        }

        public int Count
        {
            get { return m_receiversPath.Count; }
        }

        /// <summary>
        /// PServT is cleared when PLn, PDo and PDa are all null or empty; otherwise it copies
        /// ServiceType as it is at this moment. The ServiceType setter does not call this, so
        /// ServiceType must be set before the P fields for its value to be picked up.
        /// </summary>
        protected void SetPServT()
        {
            this.PServT = string.IsNullOrEmpty(PDo) && string.IsNullOrEmpty(PDa) && string.IsNullOrEmpty(PLn)
                                    ? string.Empty
                                    : this.ServiceType;
        }

        /// <summary>
        /// Removes only the first path whose string matches exactly. An unknown path is ignored and
        /// raises no event.
        /// </summary>
        public void Remove(String receiverPath)
        {
            var receiver = m_receiversPath.FirstOrDefault(x => x.Path == receiverPath);
            if (receiver == null) return;
            m_receiversPath.Remove(receiver);
            OnReceiverPathRemoved(receiver);
        }

        /// <summary>
        /// Raised after a path leaves the list, with the removed path object as sender and its path
        /// string as the argument.
        /// </summary>
        public event EventHandler<CustomEventArgs<String>> ReceiverPathRemovedHandler;

        private void OnReceiverPathRemoved(CzgExternalReferencePath receiver)
        {
            if (ReceiverPathRemovedHandler != null)
                ReceiverPathRemovedHandler(receiver, new CustomEventArgs<string>(receiver.Path));
        }

        /// <summary>
        /// Raised by Add and Insert once the new path is in the list; the sender and argument
        /// follow the same pattern as the removal event.
        /// </summary>
        public event EventHandler<CustomEventArgs<String>> ReceiverPathAddedHandler;

        private void OnReceiverPathAdded(CzgExternalReferencePath receiver)
        {
            if (ReceiverPathAddedHandler != null)
                ReceiverPathAddedHandler(receiver, new CustomEventArgs<string>(receiver.Path));
        }

        /// <summary>
        /// Appends without checking for an equal existing path; SetExtRefs is the route that skips
        /// paths already present.
        /// </summary>
        public void Add(String receiverPath)
        {
            var receiver = new CzgExternalReferencePath(this) { Path = receiverPath };
            m_receiversPath.Add(receiver);
            OnReceiverPathAdded(receiver);
        }

        /// <summary>
        /// The index goes straight to the list, and SetExtRefs clamps it to Count before calling.
        /// </summary>
        public void Insert(int index, String receiverPath)
        {
            var receiver = new CzgExternalReferencePath(this) { Path = receiverPath };
            m_receiversPath.Insert(index, receiver);
            OnReceiverPathAdded(receiver);
        }

        /// <summary>
        /// Enumerates m_receiversPath itself, not a snapshot.
        /// </summary>
        public IEnumerator<CzgExternalReferencePath> GetEnumerator()
        {
            return m_receiversPath.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
