 /*
  * Represents one FCDA entry of a data set. The entry is a set of string parameters naming the
  * referenced data, its source report fields and the p fields, plus a list of external reference
  * children. Every string setter ignores unchanged values, stores the new one and tells the
  * nearest FolderIEC61850 ancestor through OnFcdaParameterChanged. Changing Path, which is the
  * node Name, goes through OnFcdaPathChanged instead. The owning MMS_DS writes the src fields when
  * its report changes. Save and Load map each parameter to an attribute of an FCDA element, and
  * SetExtRefs keeps the ExtRef children in line with a given list of paths.
  */
 namespace IEC61850TreeModel.Classes.IEC61850Project
 {
    using System.Collections.Generic;
    using System.Linq;
    using MementoMaster.Classes;
    using MementoMaster.Interfaces;

    using IEC61850TreeModel.Enums;
    using IEC61850TreeModel.Properties;
    using System.Xml;
    using IEC61850.Cid;
    using static IEC61850.CidEnums;
    using System;

    public class MMS_Fcda : BaseElement61850
    {
        #region FcdaParameters

        public MementoMaster.Classes.Parameter<int> DONumParam;

        public MementoMaster.Classes.Parameter<bool> UseInCalcMeasParam;

        /// <summary>
        /// IedName through serviceType describe the referenced data and its service; each is saved
        /// to and loaded from the attribute of the same name.
        /// </summary>
        public Parameter<string> IedNameParam;

        public Parameter<string> ldInstParam;

        public Parameter<string> prefixParam;

        public Parameter<string> lnClassParam;

        public Parameter<string> lnInstParam;

        public Parameter<string> doNameParam;

        public Parameter<string> daNameParam;

        public Parameter<string> intAddrParam;

        public Parameter<string> descFcdaParam;

        public Parameter<string> serviceTypeParam;

        /// <summary>
        /// srcLDinst through srcCBName are written by the owning MMS_DS from its selected report
        /// and cleared when it has none.
        /// </summary>
        public Parameter<string> srcLDinstParam;

        public Parameter<string> srcPrefixParam;

        public Parameter<string> srcLNClassParam;

        public Parameter<string> srcLNinstParam;

        public Parameter<string> srcCBNameParam;

        /// <summary>
        /// Setting pLN, pDO or pDA recomputes pServT through SetPServT.
        /// </summary>
        public Parameter<string> pLNParam;

        public Parameter<string> pDOParam;

        public Parameter<string> pDAParam;

        public Parameter<string> pServTParam;

        /// <summary>
        /// Saved as the Type attribute; NotSet is the default both here and when the attribute is
        /// missing on load.
        /// </summary>
        public Parameter<TypeSignal> TypeSignalParam;

        #endregion FcdaParameters

        public MMS_Fcda() : base(Node61850Type.MMS_FCDA)
        {
            // UseInCalcMeas starts true here, though Load turns it false when the UseInCalc
            // attribute is absent; serviceType starts as Report and every other string starts
            // empty.
            UseInCalcMeasParam = CreateParameter(true);
            DONumParam = CreateParameter(0);
            TypeSignalParam = CreateParameter(TypeSignal.NotSet);
            IedNameParam = CreateParameter(string.Empty);
            ldInstParam = CreateParameter(string.Empty);
            prefixParam = CreateParameter(string.Empty);
            lnClassParam = CreateParameter(string.Empty);
            lnInstParam = CreateParameter(string.Empty);
            doNameParam = CreateParameter(string.Empty);
            daNameParam = CreateParameter(string.Empty);
            intAddrParam = CreateParameter(string.Empty);
            descFcdaParam = CreateParameter(string.Empty);
            serviceTypeParam = CreateParameter("Report");
            srcLDinstParam = CreateParameter(string.Empty);
            srcPrefixParam = CreateParameter(string.Empty);
            srcLNClassParam = CreateParameter(string.Empty);
            srcLNinstParam = CreateParameter(string.Empty);
            srcCBNameParam = CreateParameter(string.Empty);
            pLNParam = CreateParameter(string.Empty);
            pDOParam = CreateParameter(string.Empty);
            pDAParam = CreateParameter(string.Empty);
            pServTParam = CreateParameter(string.Empty);
        }

        public int GetClientNum()
        {
            // The client number is the 1-based position of the MMS_IED ancestor among the direct
            // children of the FolderIEC61850 ancestor, e.g. an IED at index 2 gives 3. An IED that
            // is not a direct child of that folder gives 0, and a FolderIEC61850 ancestor must
            // exist.
            var folder = this.GetParent<FolderIEC61850>();
            var iec = this.GetParent<MMS_IED>();
            return folder.SubElements.IndexOf(iec) + 1;
        }

        #region Fcda value

        /// <summary>
        /// DONum, UseInCalcMeas and TypeSignal store their value without notifying the folder,
        /// unlike the string properties.
        /// </summary>
        public int DONum
        {
            get { return DONumParam.Value; }
            set { DONumParam.Value = value; }
        }

        public bool UseInCalcMeas
        {
            get { return UseInCalcMeasParam.Value; }
            set { UseInCalcMeasParam.Value = value; }
        }

        public override string Path
        {
            // Path is the node Name itself; a change notifies the folder's path handler rather
            // than its parameter handler.
            get { return Name; }
            set
            {
                if (Name == value)
                    return;
                Name = value;
                OnFcdaPathChanged();
            }
        }

        public string IedName
        {
            get { return IedNameParam.Value; }
            set
            {
                // An equal value returns before storing, so the folder hears nothing of a no-op
                // assignment; every string property below follows the same pattern.
                if (IedNameParam.Value == value)
                    return;
                IedNameParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string ldInst
        {
            get { return ldInstParam.Value; }
            set
            {
                if (ldInstParam.Value == value)
                    return;
                ldInstParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string prefix
        {
            get { return prefixParam.Value; }
            set
            {
                if (prefixParam.Value == value)
                    return;
                prefixParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string lnClass
        {
            get { return lnClassParam.Value; }
            set
            {
                if (lnClassParam.Value == value)
                    return;
                lnClassParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string lnInst
        {
            get { return lnInstParam.Value; }
            set
            {
                if (lnInstParam.Value == value)
                    return;
                lnInstParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string doName
        {
            get { return doNameParam.Value; }
            set
            {
                if (doNameParam.Value == value)
                    return;
                doNameParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string daName
        {
            get { return daNameParam.Value; }
            set
            {
                if (daNameParam.Value == value)
                    return;
                daNameParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string intAddr
        {
            get { return intAddrParam.Value; }
            set
            {
                if (intAddrParam.Value == value)
                    return;
                intAddrParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string descFcda
        {
            get { return descFcdaParam.Value; }
            set
            {
                if (descFcdaParam.Value == value)
                    return;
                descFcdaParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string serviceType
        {
            get { return serviceTypeParam.Value; }
            set
            {
                if (serviceTypeParam.Value == value)
                    return;
                serviceTypeParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string srcLDinst
        {
            get { return srcLDinstParam.Value; }
            set
            {
                if (srcLDinstParam.Value == value)
                    return;
                // A source LD equal to this FCDA's own ldInst is stored as empty. The early return
                // compares against the stored value, so with ldInst LD1 and an empty stored value,
                // assigning LD1 stores empty again but still notifies the folder. Load reads
                // ldInst first, so this comparison uses the loaded value.
                srcLDinstParam.Value = value == ldInst ? string.Empty : value;
                OnFcdaParameterChanged();
            }
        }

        public string srcPrefix
        {
            get { return srcPrefixParam.Value; }
            set
            {
                if (srcPrefixParam.Value == value)
                    return;
                srcPrefixParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string srcLNClass
        {
            get { return srcLNClassParam.Value; }
            set
            {
                if (srcLNClassParam.Value == value)
                    return;
                srcLNClassParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string srcLNinst
        {
            get { return srcLNinstParam.Value; }
            set
            {
                if (srcLNinstParam.Value == value)
                    return;
                srcLNinstParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string srcCBName
        {
            get { return srcCBNameParam.Value; }
            set
            {
                if (srcCBNameParam.Value == value)
                    return;
                srcCBNameParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public string pLN
        {
            get { return pLNParam.Value; }
            set
            {
                if (pLNParam.Value == value)
                    return;
                pLNParam.Value = value;
                // pServT is recomputed before the folder is notified, so the pServT setter may
                // notify once itself and this setter notifies again.
                SetPServT();
                OnFcdaParameterChanged();
            }
        }

        public string pDO
        {
            get { return pDOParam.Value; }
            set
            {
                if (pDOParam.Value == value)
                    return;
                pDOParam.Value = value;
                SetPServT();
                OnFcdaParameterChanged();
            }
        }

        public string pDA
        {
            get { return pDAParam.Value; }
            set
            {
                if (pDAParam.Value == value)
                    return;
                pDAParam.Value = value;
                SetPServT();
                OnFcdaParameterChanged();
            }
        }

        public string pServT
        {
            get { return pServTParam.Value; }
            set
            {
                if (pServTParam.Value == value)
                    return;
                pServTParam.Value = value;
                OnFcdaParameterChanged();
            }
        }

        public override CidBase PackToCid()
        {
            var cidLDevice = new CidLDevice(null);
            return PackToCid(cidLDevice);
        }

        public TypeSignal TypeSignal
        {
            get { return TypeSignalParam.Value; }
            set { TypeSignalParam.Value = value; }
        }

        protected void OnFcdaParameterChanged()
        {
            // Notifications go to the nearest FolderIEC61850 ancestor and are dropped when the
            // FCDA has none.
            var folder = this.GetParent<FolderIEC61850>();
            if (folder != null)
                folder.OnFcdaParameterChanged(this);
        }

        protected void OnFcdaPathChanged()
        {
            var folder = this.GetParent<FolderIEC61850>();
            if (folder != null)
                folder.OnFcdaPathChanged(this);
        }

        protected void SetPServT()
        {
            // pServT follows serviceType as soon as any of pLN, pDO or pDA is non-empty and is
            // cleared when all three are empty; e.g. with serviceType Report and only pDO set,
            // pServT becomes Report.
            pServT = (string.IsNullOrEmpty(pDO) && string.IsNullOrEmpty(pDA) && string.IsNullOrEmpty(pLN)) ? string.Empty : serviceType;
        }

        #endregion Fcda value

        #region Cid save\load

        public override void Save(XmlDocument doc, XmlElement xmlElement)
        {
            var eleFcda = doc.CreateElement("FCDA");
            xmlElement.AppendChild(eleFcda);

            CidBase.AddAttr(doc, eleFcda, "Path", Path);
            // Desc is written only when it has non-whitespace text, and UseInCalc is stored as 1
            // or 0.
            if (Desc.Trim() != "")
                CidBase.AddAttr(doc, eleFcda, "Desc", Desc);
            CidBase.AddAttr(doc, eleFcda, "UseInCalc", UseInCalcMeas ? 1 : 0);
            CidBase.AddAttr(doc, eleFcda, "DoNum", DONum);
            CidBase.AddAttr(doc, eleFcda, "Type", TypeSignal);
            CidBase.AddAttr(doc, eleFcda, "IedName", IedName);
            CidBase.AddAttr(doc, eleFcda, "ldInst", ldInst);
            CidBase.AddAttr(doc, eleFcda, "prefix", prefix);
            CidBase.AddAttr(doc, eleFcda, "lnClass", lnClass);
            CidBase.AddAttr(doc, eleFcda, "lnInst", lnInst);
            CidBase.AddAttr(doc, eleFcda, "doName", doName);
            CidBase.AddAttr(doc, eleFcda, "daName", daName);
            CidBase.AddAttr(doc, eleFcda, "intAddr", intAddr);
            CidBase.AddAttr(doc, eleFcda, "descFcda", descFcda);
            CidBase.AddAttr(doc, eleFcda, "serviceType", serviceType);
            CidBase.AddAttr(doc, eleFcda, "srcLDinst", srcLDinst);
            CidBase.AddAttr(doc, eleFcda, "srcPrefix", srcPrefix);
            CidBase.AddAttr(doc, eleFcda, "srcLNClass", srcLNClass);
            CidBase.AddAttr(doc, eleFcda, "srcLNinst", srcLNinst);
            CidBase.AddAttr(doc, eleFcda, "srcCBName", srcCBName);
            CidBase.AddAttr(doc, eleFcda, "pLN", pLN);
            CidBase.AddAttr(doc, eleFcda, "pDO", pDO);
            CidBase.AddAttr(doc, eleFcda, "pDA", pDA);
            CidBase.AddAttr(doc, eleFcda, "pServT", pServT);
            // ExtRef children are appended after all attributes.
            foreach (var item in this.SubElements.OfType<MMS_FcdaExtRef>())
                item.Save(doc, eleFcda);
        }

        public override void Load(XmlElement node)
        {
            // Path is assigned through its setter, which may notify a folder of the path change.
            Path = CidBase.GetAttrValue<string>(node, "Path","", false);
            Desc = CidBase.GetAttrValue<string>(node, "Desc", "", false);
            // Any non-zero UseInCalc reads as true; a missing attribute gives 0, so false, unlike
            // the constructor default.
            UseInCalcMeas = (CidBase.GetAttrValue<int>(node, "UseInCalc", 0 , false) != 0);
            DONum = CidBase.GetAttrValue<int>(node, "DoNum", 0, false);
            TypeSignal = CidBase.GetAttrValue<TypeSignal>(node, "Type", TypeSignal.NotSet, false);
            IedName = CidBase.GetAttrValue<string>(node, "IedName", "", false);
            ldInst = CidBase.GetAttrValue<string>(node, "ldInst","", false);
            prefix = CidBase.GetAttrValue<string>(node, "prefix", "", false);
            lnClass = CidBase.GetAttrValue<string>(node, "lnClass","", false);
            lnInst = CidBase.GetAttrValue<string>(node, "lnInst", "", false);
            doName = CidBase.GetAttrValue<string>(node, "doName", "", false);
            daName = CidBase.GetAttrValue<string>(node, "daName", "", false);
            intAddr = CidBase.GetAttrValue<string>(node, "intAddr", "", false);
            descFcda = CidBase.GetAttrValue<string>(node, "descFcda", "", false);
            srcLDinst = CidBase.GetAttrValue<string>(node, "srcLDinst","", false);
            srcPrefix = CidBase.GetAttrValue<string>(node, "srcPrefix","", false);
            srcLNClass = CidBase.GetAttrValue<string>(node, "srcLNClass", "", false);
            srcLNinst = CidBase.GetAttrValue<string>(node, "srcLNinst", "", false);
            srcCBName = CidBase.GetAttrValue<string>(node, "srcCBName", "", false);
            // pLN, pDO and pDA each recompute pServT, and the stored pServT attribute is applied
            // last, overriding that derived value.
            pLN = CidBase.GetAttrValue<string>(node, "pLN","", false);
            pDO = CidBase.GetAttrValue<string>(node, "pDO","", false);
            pDA = CidBase.GetAttrValue<string>(node, "pDA","", false);
            pServT = CidBase.GetAttrValue<string>(node, "pServT", "", false);

            foreach (var item in node.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "ExtRef"))
            {
                var extRef = new MMS_FcdaExtRef();
                extRef.Load(item);
                // ExtRef elements whose Path reads as empty are skipped.
                if (!string.IsNullOrEmpty(extRef.ExtRefPath))
                    AddElement(extRef);
            }
        }
        #endregion Cid save\load

        public void SetExtRefs(List<string> extRefs)
        {
            // This snapshot of current children is taken before any removal, and the later
            // presence check uses it, so it does not see references inserted during this call.
            var externalRefs = SubElements.OfType<MMS_FcdaExtRef>().ToList();
            // A null or empty list removes every existing reference.
            if ((extRefs == null) || (extRefs.Count == 0))
            {
                foreach (var item in externalRefs)
                    RemoveElement(item);
                return;
            }

            // References whose path is absent from the new list are removed; those kept stay in
            // their order.
            foreach (var item in externalRefs)
            {
                if (!extRefs.Contains(item.ExtRefPath))
                    RemoveElement(item);
            }

            // Each missing path is inserted at its index in extRefs. For example, existing A, C
            // with input A, B, C keeps A and C and inserts B at index 1, giving A, B, C. A path
            // repeated in the input and not already present is inserted once per occurrence.
            for (int i = 0; i < extRefs.Count; i++)
            {
                if (externalRefs.Any(x => x.ExtRefPath.Equals(extRefs[i])))
                    continue;
                InsertElement(new MMS_FcdaExtRef { ExtRefPath = extRefs[i]}, i);
            }

        }
    }
}
