/*
 * Base class for the nodes of an IEC 61850 project tree. Each element keeps its parent in a
 * parameter and its children in an ordered SubElements list. Recursive walks push tree, path, add,
 * remove, linking and recalculation notices down from a node. Adding or removing a child sets its
 * Parent, updates the list, and then notifies from the topmost ancestor so every node under that
 * root is told. Lookups by name or path search the subtree depth-first, IED and Library are found
 * by climbing the parent chain, and PackToCid writes the children into a CID object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using IEC61850.Types;
using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Classes.IEC61850Project;
using ProjectDataProvider.Classes;
using MementoMaster.Classes;
using IEC61850.Cid;
using System.Diagnostics.CodeAnalysis;
using static IEC61850.CidEnums;
using System.Xml;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public abstract class BaseElement61850 : ProjectUnit
    {
        /// <summary>
        /// Created in CreateParameters, which the constructor calls; the Parent getter dereferences
        /// it, so an override of CreateParameters must still create it.
        /// </summary>
        public Parameter<BaseElement61850> ParentParam;
        public virtual BaseElement61850 Parent
        {
            get { return ParentParam.Value; }
            // The old value is compared before assigning, so the TreeChanged cascade over this
            // subtree runs only when the parent really changes.
            set
            {
                var changed = Parent != value;
                ParentParam.Value = value;
                if (changed) TreeChanged();
            }
        }

        /// <summary>
        /// An element counts as removed when no IED is found on its parent chain, so an IED
        /// itself is never reported as removed.
        /// </summary>
        public bool IsRemoved { get { return GetParent<IED>() == null; }}
       
        /// <summary>
        /// Appends the smallest positive number n for which no direct child is named name+n; with
        /// children "LD1" and "LD2", GetUnusedIndexedName("LD") returns "LD3".
        /// </summary>
        public string GetUnusedIndexedName(string name)
        {
            return name + Enumerable.Range(1, Int32.MaxValue).FirstOrDefault(x => SubElements.All(s => s.Name != name + x));
        }
        public virtual void TreeChanged()
        {
            foreach (var element in SubElements) element.TreeChanged();
        }

        /// <summary>
        /// Recurses to the root before updating itself, so properties refresh from the root down to
        /// this element.
        /// </summary>
        protected void PropChanged()
        {
            Parent?.PropChanged();
            UpdateProperties();
        }
        protected PropParameter PathParam;
        public virtual bool Equals(BaseElement61850 element)
        {
            return base.Equals(element);
        }

        /// <summary>
        /// Null types returns the direct children; otherwise children of a listed type are skipped
        /// over and their own results are lifted in their place, after all unlisted direct
        /// children.
        /// </summary>
        public List<BaseElement61850> GetSkippedSubElements(List<Node61850Type> types)
        {
            var list = new List<BaseElement61850>();

            if (types == null) return SubElements.ToList();
            list.AddRange(SubElements.Where(x => !types.Contains(x.Node61850Type)));
            list.AddRange(SubElements.Where(x => types.Contains(x.Node61850Type)).SelectMany(x => x.GetSkippedSubElements(types)));
           
            return list;
        }

        #region Path
        private string _path = String.Empty;
        public virtual string Path { get {
            return _path;
        } set {
            // Equal values return early, so path notices fire only on a real change.
            if (_path == value) return;
            _path = value;
                OnPathChanged(this);
            } }

        public BaseElement61850 GetElementByPath(string path)
        {
            // Checks this node first, then descendants in pre-order, returning the first match.
            if (Path == path) return this;
            return GetAllSubElements().FirstOrDefault(x => x.Path == path);
        }

        /// <summary>
        /// Calls PathChanged on this element and every descendant, always passing the element whose
        /// path changed.
        /// </summary>
        public void OnPathChanged(BaseElement61850 node)
        {
            if (node == null) return;

           PathChanged(node);
            foreach (var subElement in SubElements) subElement.OnPathChanged(node);
        }

        public virtual void PathChanged(BaseElement61850 node)
        {
            
        }


        protected PropParameter PathProperty { get; set; }


        #endregion

        public void SetCategory(string category)
        {
            PropertiesParam.ForEach(x => x.Category = category);
        }
      
        #region Children 
       
        /// <summary>
        /// Readonly and registered as a sub-particle in the constructor; all tree walks in this
        /// class go through it.
        /// </summary>
        public readonly SubThingList<BaseElement61850> SubElements = new SubThingList<BaseElement61850>();
        public bool ContainsWithName(BaseElement61850 element)
        {
            return SubElements.Any(x => x.Node61850Type == element.Node61850Type && x.Name == element.Name);
        }
        public bool ContainsWithName(Node61850Type ntype, string name)
        {
            return SubElements.Any(x => x.Node61850Type == ntype && x.Name == name);
        }
        public bool ContainsWithName(String name)
        {
            return SubElements.Any(x => x.Name == name);
        }

        /// <summary>
        /// Lazy pre-order walk: each child is yielded before its own descendants.
        /// </summary>
        public IEnumerable<BaseElement61850> GetAllSubElements()
        {
            foreach (var subElement in SubElements)
            {
                yield return subElement;
                foreach (var element in subElement.GetAllSubElements())  yield return element;
            }
        }
        public IEnumerable<T> GetAllSubElements<T>() where T: BaseElement61850
        {
            foreach (var subElement in SubElements)
            {
                var el = subElement as T;
                if (el!= null) yield return el;
                foreach (var element in subElement.GetAllSubElements<T>()) yield return element;
            }
        }
        /// <summary>
        /// Splits on any character of splitter, dropping empty parts, matches the first part by
        /// Name among direct children and recurses with the rest; "LD0/LLN0/Mod" with "/" finds
        /// LD0, then LLN0, then Mod, and null comes back for an empty path or a missing part.
        /// </summary>
        public BaseElement61850 GetSubElementByPath(string path, string splitter)
        {
            var names = path.Split(splitter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            if (names.Count > 0)
            {
                var el = SubElements.FirstOrDefault(x => x.Name == names[0]);
                if (names.Count == 1) return el;
                if (el != null)
                {
                    names.RemoveAt(0);
                    return el.GetSubElementByPath(String.Join(splitter, names), splitter);
                }
            }
            return null;
        }

        /// <summary>
        /// Starts at this element, so an element that is already a T returns itself; null when no
        /// ancestor matches.
        /// </summary>
        public T GetParent<T>() where T : BaseElement61850
        {
            BaseElement61850 elem = this;
            while (elem != null)
            {
                if (elem is T) return (T)elem;
                elem = elem.Parent;
            }
            return default(T);
        }

        public List<T> GetElements<T>()
        {
            var list = new List<T>();
            // The search root is the owning IED, or this node when it is one; an element
            // outside any IED gets an empty list.
            var source = this is IED ? this : GetParent<IED>();
            if (source != null) list.AddRange(source.GetAllSubElements().OfType<T>());
            return list;
        }

        public virtual int GetTypeHash(bool consideringName) 
        {
            var str = string.Empty;
            // Only typed children feed the hash: their hashes, always computed with
            // consideringName true, are joined as decimal text and the string is hashed.
            TypedNodes.ForEach(x => str+= x.GetTypeHash(true).ToString());
            return str.GetHashCode();    
        }
        #endregion
       
        public string Necessity { get; set; }
        /// <summary>
        /// "M" marks a mandatory element, which CanBeRemoved also refuses.
        /// </summary>
        public bool IsMandatory { get { return Necessity == "M";} }

         public virtual bool CanBeRemoved{ get { return Necessity != "M"; } }
        public bool CanToAdd
         {
             get { return true; }
         } 
        public bool SkipPack { get; set; }
        public virtual Node61850Type Node61850Type { get;  protected set; }
        #region Description
        public string Desc { get { return Comment; } set { Comment = value; } }

        public Parameter<string> DescParam
        {
            get { return CommentParam; }
            set { CommentParam.Value = value; }
        }
        #endregion
        public bool CanSort { get { return Library != null; } }
        public virtual void AddElement(BaseElement61850 element)
        {
            // Null is ignored; the child is reparented first, and children are re-sorted only when
            // a library is reachable through the owning IED and this node's own type is a typed
            // one.
            if (element == null) return;
            element.Parent = this;
            SubElements.Add(element);
            if (CanSort && TypedNodeTypes.Contains(Node61850Type)) SubElements.Sort(Sort);
            // Runs after sorting, so handlers see the final child order.
            element.AfterAdded();
        }
        public void InsertElement(BaseElement61850 element, int index)
        {
            // A negative index appends; other values are clamped to 0..Count. Unlike AddElement,
            // there is no sort and no null check.
            if (index < 0) index = SubElements.Count;
            index = Math.Min(Math.Max(0, index), SubElements.Count);
            SubElements.Insert(index, element);

            element.Parent = this;
            element.AfterAdded();
        }
        public bool MoveElementTo(BaseElement61850 element, int index)
        {
            // Returns false for an index outside the current children.
            if (index < 0 || index >= SubElements.Count) return false;
            return SubElements.Move(index, element);
        }
        public bool Move(int offset)
        {
            var list = Parent?.SubElements.ToList();
            if (list == null) return false;
            int i = list.IndexOf(this);
            if (i < 0) return false;
            // The offset is relative: an element at position 2 with offset -1 moves to position 1;
            // a target out of range gives false.
            int index = i + offset;
            return Parent.MoveElementTo(this, index);
        }
        public virtual void RemoveElement(BaseElement61850 element)
        {
            if (!IEC61850StructureBuilder.CanBeRemoved(element)) return;
            // Must run before Parent is cleared: GetTopParent still reaches the real root, so the
            // whole tree is notified while the element is attached.
            element.BeforeRemove();
            element.Parent = null;
            SubElements.Remove(element);
            element.AfterRemove();
            if (CanSort && TypedNodeTypes.Contains(Node61850Type)) SubElements.Sort(Sort);
        }
        public virtual void RemoveElement(Int32 index)
        {
            // An index at or beyond Count is ignored.
            if (SubElements.Count <= index) return;
            if (!IEC61850StructureBuilder.CanBeRemoved(SubElements[index])) return;
            var element = SubElements[index];
            element.BeforeRemove();
            element.Parent = null;
            SubElements.RemoveAt(index);
            element.AfterRemove();
            if (CanSort && TypedNodeTypes.Contains(Node61850Type)) SubElements.Sort(Sort);
        }

        public BaseElement61850 GetTopParent()
        {
            BaseElement61850 top = this;
            while (top.GetParent() != null) top = top.GetParent();
            return top;
        }

        public void BeforeRemove()
        {
            var top = GetTopParent();
            top.OnElementRemove(this);
        }

        public virtual BaseElement61850 GetParent()
        {
            return Parent;
        }
        public virtual void AfterRemove(){ }
        public virtual void AfterAdded()
        {
            var top = GetTopParent();
            top.OnElementAdded(this);
        }

        public void OnElementAdded(BaseElement61850 node)
        {
            if (node == null) return;
            ElementAdded(node);
            foreach (var subElement in SubElements) subElement.OnElementAdded(node);
        }
        public virtual void ElementAdded(BaseElement61850 node)
        {
            
        }
        public virtual void Remove()
        {
            Parent?.RemoveElement(this);
        }

        public event EventHandler<EventArgs> ElementRemovedHandler;
        public void OnElementRemove(BaseElement61850 node)
        {
            if (node == null) return;
            ElementRemoving(node);
            // Walks a copy of the list, so handlers may change SubElements while notices run.
            SubElements.ToList().ForEach(x => x.OnElementRemove(node));
        }
        public virtual void ElementRemoving(BaseElement61850 node)
        {
            // The removed node is passed as the event sender.
            ElementRemovedHandler?.Invoke(node , EventArgs.Empty);
            
        }

        #region Сортировка
        public List<BaseElement61850> TypedNodes
        {
            get
            {
                // Builds a new filtered list on each call.
                return SubElements.Where(x => TypedNodeTypes.Contains(x.Node61850Type)).ToList();
            }
        }
        public static readonly List<Node61850Type> TypedNodeTypes = new List<Node61850Type> { Node61850Type.LN0, Node61850Type.LN, Node61850Type.DO, Node61850Type.Attribute, Node61850Type.Attribute_Linked, Node61850Type.SDI };
        protected Int32 Sort(BaseElement61850 x, BaseElement61850 y)
        {
            var indx = GetSortIndex(x);
            var indy = GetSortIndex(y);
      
            // Typed nodes always come before untyped ones, and then lower sort indexes come first.
            if (TypedNodeTypes.Contains(x.Node61850Type) && !TypedNodeTypes.Contains(y.Node61850Type)) return -1;
            if (!TypedNodeTypes.Contains(x.Node61850Type) && TypedNodeTypes.Contains(y.Node61850Type)) return 1;
            
            if (indx == indy)
            {
                // On equal indexes, shorter names come first, so "Ind2" precedes "Ind10"; names of
                // equal length are compared after trimming.
                if (x.Name.Length > y.Name.Length) return 1;
                if (x.Name.Length < y.Name.Length) return -1;
                return x.Name.Trim().CompareTo(y.Name.Trim());
            }
            
            return indx >= indy ? 1 : -1;
        }
        #endregion
        
        public void AddRangeElements(List<BaseElement61850> elements)
        {
            elements.ForEach(AddElement);
        }
        protected BaseElement61850(Node61850Type elType)
        {
            Node61850Type = elType;
            RegisterSubParticle(SubElements);
      
            // A virtual call from the constructor: overrides run before the derived constructor
            // body.
            CreateParameters();
        }


        protected virtual void CreateParameters()
        {
            ParentParam = CreateParameter<BaseElement61850>(null);  
         }
        /// <summary>
        /// Copies only the type and the name; children are copied separately by CloneChilds.
        /// </summary>
        protected BaseElement61850(BaseElement61850 node) : this(node.Node61850Type)
        {
            Name = node.Name;
            RegisterSubParticle(SubElements);
        }

        protected void RemoveParam(PropParameter prop)
        {
            PropertiesParam.Remove(prop);
        }


        public virtual CidBase PackToCid() { return null; }

        public virtual CidBase PackToCid(CidBase cid)
        {
            // Children with SkipPack set, or whose PackToCid returns null, are left out of the
            // CID.
            if (cid == null) throw new ArgumentException();
            foreach (var element in SubElements)
            {
                if (element.SkipPack) continue;
                var el = element.PackToCid();
                if (el != null)
                    cid.AddChild(el);
            }

            return cid;
        }

        public virtual void LoadFromCid(CidBase cid)
        {
            
        }

        public virtual void Save(XmlDocument document, XmlElement xmlElement)
        {
        }

        public virtual void Load(XmlElement node)
        {
        }

        #region Description

        

        public virtual IED IED
        {
            // An IED returns itself.
            get { return this.GetParent<IED>(); }
        }

        public virtual Lib61850 Library
        {
            get { return IED?.Library; }
            // Assignments are ignored; the library always comes from the owning IED.
            set { }
        }
        #endregion

        #region Сortind

        public virtual Int32 GetSortIndex(BaseElement61850 elem)
        {
            return -1;
        }
     
        #endregion
        #region Linking
        public bool IsLinkedInner { get; set; }
        public virtual bool CanLinkInner
        {
            get { return true; }
        }

        public bool IsDataObject
        {
            get
            {
                var sdi = this as SDI;
                return this is DO || (sdi != null && sdi.IsSDO);
            }
        }
        public void LinkInnerObjects()
        {
            // Each element links its inner objects once; the flag is set afterwards, and recursion
            // into children goes on even when this node is already linked.
            if (!IsLinkedInner && CanLinkInner)
            {
                OnLinkInnerObject();
                IsLinkedInner = true;
            }
            // Iterates over a copy, so linking may add or remove children.
            foreach (var el in SubElements.ToList()) el.LinkInnerObjects();
        }

        protected virtual void OnLinkInnerObject()
        {
            
        }

        public void LinkExternObjects()
        {
            // No guard here: extern linking runs again on every call.
            OnLinkExternObject();
            foreach (var el in SubElements.ToList()) el.LinkExternObjects();
        }

        protected virtual void OnLinkExternObject()
        {
            
        }
        #endregion
        public override void UpdateProperties()
        {
            PropertiesParam.Clear();
            // Rebuilds the list with only a read-only Path entry, because no setter is given.
            AddReplaceProperty(PathProperty = new PropParameter(this, "Path", null, () => Path, typeof(String)));
        }

        public void RecalcParams()
        {
            // Pre-order: the parent recalculates before its children, over a copy of the list.
            OnRecalcParams();
            foreach (var el in SubElements.ToList()) el.RecalcParams();
        }

        protected virtual void OnRecalcParams()
        {
          
        }

        public virtual BaseElement61850 Clone()
        {
           // The base returns null; AddElement ignores null, so CloneChilds adds nothing for
           // children that don't override this.
           return null;
        }

        public void CloneChilds(BaseElement61850 node)
        {
            // Goes through AddElement, so every clone is reparented, possibly sorted, and
            // announced to the tree.
            node.AddRangeElements(SubElements.Select(x => x.Clone()).ToList());
        }
    }
}
