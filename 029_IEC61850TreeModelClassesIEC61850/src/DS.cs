/*
 * Represents a dataset node whose FCDA children are generated from tree elements according to a
 * structure type. The structure types are value only, value+quality, value+quality+time, data
 * object, or custom. InsertFcda and RecalcDataset both call GetFcdaList to expand a node into FCDA
 * entries. Entries belonging to one value share an FcdaGroup, and insert positions snap to group
 * boundaries. Removing a tree element drops every FCDA pointing at it or inside it. PackToCid
 * writes a DataSetCfg private that maps each value FCDA to a server signal, and GetDS reads that
 * private back to restore the structure type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MementoMaster.Classes;
using IEC61850.Cid;
using IEC61850.Types;
using IEC61850TreeModel.Enums;
using static IEC61850.CidEnums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class DS : UnNaming
    {
        public Parameter<DataSetStructType> StructTypeParam;

        /// <summary>
        /// Setting an equal value is a no-op. Any real change rebuilds all FCDAs for the new type.
        /// </summary>
        public DataSetStructType StructType
        {
            get { return StructTypeParam.Value; }
            set
            {
                if (StructTypeParam.Value == value) return;
                StructTypeParam.Value = value;
                RecalcDataset();
            }
        }

        /// <summary>
        /// Recomputed from the sub-elements on every access, so each call reflects the current
        /// children.
        /// </summary>
        public List<FCDA> FcdaList => GetAllSubElements<FCDA>().ToList();

        public DataSetPrivate DataSetPrivate => SubElements.OfType<DataSetPrivate>().FirstOrDefault();

        public override string Path => (Parent != null) ? (Parent.Path + "$" + Name) : "";

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Number of FCDA entries generated per value for each structure type. Insert positions are
        /// rounded down to multiples of this size.
        /// </summary>
        Dictionary<DataSetStructType, int> groupSize = new Dictionary<DataSetStructType, int>()
        {
            { DataSetStructType.Value , 1 },
            { DataSetStructType.ValueQuality , 2 },
            { DataSetStructType.ValueQualityTime , 3 },
            { DataSetStructType.DataObject , 1 },
            { DataSetStructType.Custom , 1 }
        };

        public DS() : base(Node61850Type.DS)
        {
            StructTypeParam = CreateParameter(DataSetStructType.Value);
            UpdateProperties();
        }

        public DS(DataSetStructType structureType) : base(Node61850Type.DS)
        {
            StructTypeParam = CreateParameter(structureType);
            UpdateProperties();
        }

        /// <summary>
        /// Copies Desc, Name and StructType but no children.
        /// </summary>
        public DS(DS node) : base(node)
        {
            StructTypeParam = CreateParameter(node.StructType);
            NameParam.ValueVerifyer = Veryfyers.tDataSetName;
            Desc = node.Desc;
            Name = node.Name;
            UpdateProperties();
        }

        /// <summary>
        /// Sets the dataset-name verifier before assigning Name. StructType stays Value here; GetDS
        /// may change it afterwards.
        /// </summary>
        public DS(CidDataSet elem) : this()
        {
            NameParam.ValueVerifyer = Veryfyers.tDataSetName;
            Desc = elem.desc;
            Name = elem.name;
            UpdateProperties();
        }

        /// <summary>
        /// Writes to "Structure type" go through StructType, so a change rebuilds the FCDAs. A
        /// wrong value type makes the setter return false.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();
            PropParameter prop;
            prop = new PropParameter(this, "NodeType", null, () => "Dataset", typeof(string));
            NodeTypeProperty = prop; AddReplaceProperty(prop);
            prop = new PropParameter(this, "Name", o =>
            {
                try
                {
                    Name = (string)o;
                }
                catch (Exception) { return false; }
                return true;
            }, () => Name, Name.GetType());
            NameProperty = prop; AddReplaceProperty(prop);
            AddReplaceProperty(new PropParameter(this, "Structure type", o =>
            {
                try
                {
                    StructType = (DataSetStructType)o;
                }
                catch (Exception) { return false; }
                return true;
            }, () => StructType, StructType.GetType()));
        }

        public override CidBase PackToCid()
        {
            var dataset = new CidDataSet(null);
            return PackToCid(dataset);
        }

        public int GroupSize => groupSize[StructType];

        /// <summary>
        /// Returns false for null, or for anything that is not an attribute, DO, SDI, LN or LN0.
        /// </summary>
        public virtual bool InsertFcda(BaseElement61850 node, int pos)
        {
            if (node == null) return false;
            var attr = node as Attribute61850;
            if (attr == null &&
                node.Node61850Type != Node61850Type.DO &&
                node.Node61850Type != Node61850Type.SDI &&
                node.Node61850Type != Node61850Type.LN &&
                node.Node61850Type != Node61850Type.LN0)
                return false;

            // A negative or too-large position means "append".
            if (pos < 0 || pos > FcdaList.Count) pos = FcdaList.Count;

            // Rounds down to the start of a group. For example, with GroupSize 3, position 5
            // becomes 3, so a value/quality/time triple is never split.
            pos = (pos / GroupSize) * GroupSize;

            // Converts the FCDA index into a SubElements index, because other children such as
            // DataSetPrivate can sit among the FCDAs. New entries go before the FCDA currently at
            // that index.
            if (pos < FcdaList.Count)
            {
                FCDA curFcda = FcdaList[pos];
                pos = SubElements.IndexOf(curFcda);
            }
            else
            {
                // Appends after the last FCDA. With no FCDAs at all, pos is 0 and the entries go
                // at the front of the children.
                FCDA lastFcda = FcdaList.LastOrDefault();
                if (lastFcda != null)
                    pos = SubElements.IndexOf(lastFcda) + 1;
            }

            // Incrementing pos keeps the expanded entries in the order GetFcdaList returned them.
            GetFcdaList(node).ForEach(x => InsertElement(x, pos++));

            return true;
        }

        public override void ElementRemoving(BaseElement61850 node)
        {
            base.ElementRemoving(node);

            // Works on a snapshot because Remove changes SubElements. An FCDA is dropped if it
            // references the removed node or any of its descendants.
            SubElements.OfType<FCDA>().ToList().ForEach(fcda =>
            {
                if (node == fcda.Node || node.GetAllSubElements().Contains(fcda.Node)) fcda.Remove();
            });
        }

        /// <summary>
        /// For Value and Custom types only the given entry is removed. Otherwise every FCDA in the
        /// same FcdaGroup goes with it. DataObject entries have no group, so they are removed
        /// alone.
        /// </summary>
        public void RemoveFcda(FCDA fcda)
        {
            if (fcda == null) return;
            if (StructType == DataSetStructType.Value || StructType == DataSetStructType.Custom)
                fcda.Remove();
            else
            {
                FcdaList
                    .Where(x => fcda == x || fcda.FcdaGroup != null && x.FcdaGroup == fcda.FcdaGroup)
                    .ToList()
                    .ForEach(x => x.Remove());
            }
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var dataset = cid as CidDataSet;
            if (dataset == null)
                throw new ArgumentException();

            dataset.name = Name;
            // Creates the private config on first pack, then clears its old items so they are
            // rebuilt from the current FCDAs.
            if (DataSetPrivate == null) AddElement(new DataSetPrivate());
            DataSetPrivate.Name = Name;
            DataSetPrivate.structType = StructType;
            foreach (var item in DataSetPrivate.SubElements.OfType<DataSetItem>().ToList()) DataSetPrivate.RemoveElement(item);

            var fcdaList = GetAllSubElements<FCDA>();
            // Signals come from the enclosing Server. Without a server, or without FCDAs, no items
            // are written.
            var signals = GetParent<Server>()?.GetAllSubElements<Signal>();
            if (signals != null && fcdaList.Any())
            {
                uint fcdaOrder = 1;
                foreach (var fcda in fcdaList)
                {
                    Signal signal = null;
                    // In the Value type, an FCDA points at a DO, so the matching signal is the one
                    // whose attribute's parent DO is that node. Otherwise only value-attribute
                    // FCDAs are matched, directly by attribute.
                    if (StructType == DataSetStructType.Value)
                        signal = signals.FirstOrDefault(x => SignalsTypes.GetParentDataObject(x.Attribute) == fcda.Node);
                    else if (fcda.IsValueAttribute)
                        signal = signals.FirstOrDefault(x => x.Attribute == fcda.Node);
                    // Quality and time entries get no item, so num counts values only. For
                    // example, ValueQuality with two groups yields items 1 and 2.
                    if (fcda.IsQ || fcda.IsT) continue;
                    // With no matching signal, the item gets type None and index and subIndex -1.
                    DataSetItem item = new DataSetItem()
                    {
                        num = fcdaOrder++,
                        signalType = signal?.Type ?? ObjectTypesEnum.None,
                        index = signal?.Index ?? -1,
                        subIndex = signal?.SubIndex ?? -1
                    };
                    DataSetPrivate.AddElement(item);
                }
            }

            // The packed private config is wrapped in a CidPrivate of type DataSetCfg on the
            // dataset.
            var cfg = DataSetPrivate.PackToCid() as CidDataSetPrivate;
            if (cfg != null)
            {
                var fc = new CidPrivate(null) { type = PrivateTypes.DataSetCfg };
                dataset.AddChild(fc);
                fc.AddChild(cfg);
            }

            // Marks the private element with SkipPack before the base packs the remaining
            // children, since its content was already attached as the DataSetCfg private.
            DataSetPrivate.SkipPack = true;
            var res = base.PackToCid(cid);
            return res;
        }

        /// <summary>
        /// Returns null for null input. A dataset without the private keeps the Value type. If the
        /// private has a config that does not convert to DataSetPrivate, the type becomes Custom.
        /// </summary>
        public static DS GetDS(CidDataSet elem)
        {
            if (elem == null) return null;
            var res = new DS(elem);
            if (elem.PrivateMelrevio != null)
            {
                CidDataSetPrivate cfg = elem.PrivateMelrevio.Childs.OfType<CidDataSetPrivate>().FirstOrDefault();
                if (cfg != null)
                {
                    var infElem = CidProjectConverter.ExtractElement(cfg, false) as DataSetPrivate;
                    if (infElem != null)
                    {
                        res.AddElement(infElem);
                        res.StructType = infElem.structType;
                    }
                    else
                        res.StructType = DataSetStructType.Custom;
                }
            }
            return res;
        }

        private void RecalcDataset()
        {
            // Keeps only the primary entries: those pointing at a DO, an SDI or a value attribute.
            // Quality and time companions are dropped and regenerated by the new type. Everything
            // is then removed and re-expanded.
            List<FCDA> fcStructs = FcdaList.Where(x => x.Node is DO || x.Node is SDI || x.IsValueAttribute).ToList();
            SubElements.OfType<FCDA>().ToList().ForEach(x => x.Remove());

            fcStructs.ForEach(fcda => GetFcdaList(fcda.Node).ForEach(x =>
            {
                // If FullFcda and attribute not present in dataset add this attribute, else skip it
                if (StructType != DataSetStructType.Value || FcdaList.All(fc => fc.Node != x.Node))
                    AddElement(x);
            }));
        }

        private List<FCDA> GetFcdaList(BaseElement61850 node)
        {
            if (node == null) return new List<FCDA>();
            List<FCDA> res = new List<FCDA>();
            // In the Custom type, an attribute becomes one FCDA with its own Fc. Any other node
            // becomes one FCDA pointing at itself, using the Fc of its first value attribute if it
            // is a DO and SP otherwise. A node without any value attribute yields nothing.
            if (StructType == DataSetStructType.Custom)
            {
                var anAttr = node as Attribute61850;
                if (anAttr != null)
                {
                    FCDA fcda = new FCDA { Node = node, Fc = anAttr.Fc };
                    res.Add(fcda);
                }
                else
                {
                    var attr = node.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.IsValueAttribute);
                    if (attr != null)
                        res.Add(new FCDA { Node = node, Fc = (node is DO) ? attr.Fc : FCEnum.SP });
                }
            }
            else if (StructType == DataSetStructType.Value)
            {
                // In the Value type, the data objects are the node itself, or its descendant DOs,
                // or failing those its parent DO. Each one that has a value attribute becomes one
                // FCDA with that attribute's Fc.
                List<BaseElement61850> doList = new List<BaseElement61850>();
                if (node.IsDataObject) doList.Add(node);
                else
                {
                    doList = node.GetAllSubElements().Where(x => x.IsDataObject).ToList();
                    if (doList.Count == 0)
                    {
                        var parentDo = SignalsTypes.GetParentDataObject(node);
                        if (parentDo != null) doList.Add(parentDo);
                    }
                }
                foreach (var ld in doList)
                {
                    var attr = ld.GetAllSubElements<Attribute61850>().FirstOrDefault(attribute => attribute.IsValueAttribute);
                    if (attr != null)
                        res.Add(new FCDA { Node = ld, Fc = attr.Fc });
                }
            }
            else
            {
                // Other types give each value attribute its own FcdaGroup, with the node itself
                // first if it is one. For example, in ValueQualityTime, a DO with stVal, q and t
                // yields stVal, q and t in one group, matching GroupSize 3.
                var attrList = node.GetAllSubElements<Attribute61850>().Where(a => a.IsValueAttribute).ToList();
                Attribute61850 curAttr = node as Attribute61850;
                if (curAttr != null && curAttr.IsValueAttribute) attrList.Insert(0, curAttr);

                foreach (Attribute61850 a in attrList)
                {
                    FcdaGroup fcdaGroup = new FcdaGroup();
                    res.Add(new FCDA() { Node = a, Fc = a.Fc, FcdaGroup = fcdaGroup });
                    if (StructType == DataSetStructType.ValueQuality || StructType == DataSetStructType.ValueQualityTime)
                    {
                        var dObj = SignalsTypes.GetParentDataObject(a);
                        // Without a parent DO, only the value entry is added to the group.
                        if (dObj == null) continue;
                        var doAttrs = dObj.GetAllSubElements<Attribute61850>();
                        var q = doAttrs.FirstOrDefault(x => x.IsQ);
                        if (q != null)
                            res.Add(new FCDA() { Node = q, Fc = q.Fc, FcdaGroup = fcdaGroup });
                        if (StructType == DataSetStructType.ValueQualityTime)
                        {
                            var t = doAttrs.FirstOrDefault(x => x.IsT);
                            if (t != null)
                                res.Add(new FCDA() { Node = t, Fc = t.Fc, FcdaGroup = fcdaGroup });
                        }
                    }
                }
            }
            return res;
        }
    }
}
