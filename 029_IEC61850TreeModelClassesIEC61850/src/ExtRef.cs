/*
 * Tree element for an external reference that holds eighteen string and service-type attributes as
 * parameters, thirteen of them with a verifier matched to the attribute kind. It is built empty or
 * from a CidExtRef, and PackToCid writes the same attributes, plus Desc, back onto a CidExtRef.
 * Its name and path are computed from its place under the parent. ExtRefPath joins the target
 * fields into one string that ExtRefComparer hashes. Equals compares Desc and all eighteen
 * attributes, so two elements at different positions can still be equal.
 */
using System;
using IEC61850TreeModel.Enums;
using MementoMaster.Interfaces;
using System.Xml.Serialization;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850.Types;
using ProjectDataProvider;
using MementoMaster.Classes;
using MementoMaster;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class ExtRef : BaseElement61850
    {
        /// <summary>
        /// Each parameter backs the property of the same name below, and those properties only
        /// forward Value.
        /// </summary>
        public MementoMaster.Classes.Parameter<string> IedNameParam;
        public MementoMaster.Classes.Parameter<string> LdInstParam;
        public MementoMaster.Classes.Parameter<string> PrefixParam;
        public MementoMaster.Classes.Parameter<string> LnClassParam;
        public MementoMaster.Classes.Parameter<string> LnInstParam;
        public MementoMaster.Classes.Parameter<string> DoNameParam;
        public MementoMaster.Classes.Parameter<string> DaNameParam;
        public MementoMaster.Classes.Parameter<string> IntAddrParam;
        public Parameter<ServiceType> ServiceTypeParam;
        public Parameter<string> SrcLdInstParam;
        public Parameter<string> SrcPrefixParam;
        public Parameter<string> SrcLnClassParam;
        public Parameter<string> SrcLnInstParam;
        public Parameter<string> SrcLnCbNameParam;
        public Parameter<string> pLNParam;
        public Parameter<string> pDOParam;
        public Parameter<string> pDAParam;
        public Parameter<ServiceType> pServTParam;
        /// <summary>
        /// Name is the 1-based position among the parent's SubElements, so the third child reads
        /// "ExtRef3", and an element with no parent reads "ExtRef1". Assignments are ignored, so
        /// moving the element renames it.
        /// </summary>
        public override string Name { get { return "ExtRef" + ((Parent?.SubElements.IndexOf(this) ?? 0) + 1).ToString(); } set { } }
        /// <summary>
        /// Desc is appended straight onto the parent path with no separator. A detached element has
        /// an empty path.
        /// </summary>
        public override string Path { get { return Parent != null ? Parent.Path + Desc : string.Empty; } }

        public string IedName { get { return IedNameParam.Value; } set { IedNameParam.Value = value; } }
        public string LdInst { get { return LdInstParam.Value; } set { LdInstParam.Value = value; } }
        public string Prefix { get { return PrefixParam.Value; } set { PrefixParam.Value = value; } }
        public string LnClass { get { return LnClassParam.Value; } set { LnClassParam.Value = value; } }
        public string LnInst { get { return LnInstParam.Value; } set { LnInstParam.Value = value; } }
        public string DoName { get { return DoNameParam.Value; } set { DoNameParam.Value = value; } }
        public string DaName { get { return DaNameParam.Value; } set { DaNameParam.Value = value; } }
        public string IntAddr { get { return IntAddrParam.Value; } set { IntAddrParam.Value = value; } }
        public ServiceType ServiceType { get { return ServiceTypeParam.Value; } set { ServiceTypeParam.Value = value; } }
        public string SrcLdInst { get { return SrcLdInstParam.Value; } set { SrcLdInstParam.Value = value; } }
        public string SrcPrefix { get { return SrcPrefixParam.Value; } set { SrcPrefixParam.Value = value; } }
        public string SrcLnClass { get { return SrcLnClassParam.Value; } set { SrcLnClassParam.Value = value; } }
        public string SrcLnInst { get { return SrcLnInstParam.Value; } set { SrcLnInstParam.Value = value; } }
        public string SrcLnCbName { get { return SrcLnCbNameParam.Value; } set { SrcLnCbNameParam.Value = value; } }
        public string pLN { get { return pLNParam.Value; } set { pLNParam.Value = value; } }
        public string pDO { get { return pDOParam.Value; } set { pDOParam.Value = value; } }
        public string pDA { get { return pDAParam.Value; } set { pDAParam.Value = value; } }
        public ServiceType pServT { get { return pServTParam.Value; } set { pServTParam.Value = value; } }
        public System.Object RelatedObject { get; set; }



        public ExtRef():base(Node61850Type.ExtRef)
        {
            // Strings start empty and are checked by the named verifiers. ServiceType defaults to
            // Report, while pServT defaults to NotSpecified.
            IedNameParam = CreateParameter<string>("", Veryfyers.tIEDName);
            LdInstParam = CreateParameter<string>("", Veryfyers.tLDInst);
            PrefixParam = CreateParameter<string>("", Veryfyers.tPrefix);
            LnClassParam = CreateParameter<string>("", Veryfyers.tLNClassEnum);
            LnInstParam = CreateParameter<string>("", Veryfyers.tLNInst);
            DoNameParam = CreateParameter<string>("", Veryfyers.tFullDOName);
            DaNameParam = CreateParameter<string>("", Veryfyers.tFullAttributeName);
            IntAddrParam = CreateParameter<string>("", Veryfyers.normalizedString);
            ServiceTypeParam = CreateParameter<ServiceType>(ServiceType.Report);
            SrcLdInstParam = CreateParameter<string>("", Veryfyers.tLDInst);
            SrcPrefixParam = CreateParameter<string>("", Veryfyers.tPrefix);
            SrcLnClassParam = CreateParameter<string>("", Veryfyers.tLNClassEnum);
            SrcLnInstParam = CreateParameter<string>("", Veryfyers.tLNInst);
            SrcLnCbNameParam = CreateParameter<string>("", Veryfyers.tCBName);
            // pLN, pDO and pDA get no verifier.
            pLNParam = CreateParameter<string>("");
            pDOParam = CreateParameter<string>("");
            pDAParam = CreateParameter<string>("");
            pServTParam = CreateParameter<ServiceType>(ServiceType.NotSpecified);

        }

        /// <summary>
        /// The parameterless constructor runs first, so every parameter exists before the CID
        /// values are assigned through the properties.
        /// </summary>
        public ExtRef(CidExtRef elem): this()
        {
            Desc = elem.desc;
            IedName = elem.iedName;
            LdInst = elem.ldInst;
            Prefix = elem.prefix;
            LnClass = elem.lnClass;
            LnInst = elem.lnInst;
            DoName = elem.doName;
            DaName = elem.daName;
            IntAddr = elem.intAddr;
            ServiceType = elem.serviceType;
            SrcLdInst = elem.srcLDInst;
            SrcPrefix = elem.srcPrefix;
            SrcLnClass = elem.srcLNClass;
            SrcLnInst = elem.srcLNInst;
            SrcLnCbName = elem.srcCBName;
            pLN = elem.pLN;
            pDO = elem.pDO;
            pDA = elem.pDA;
            pServT = elem.pServT;
        }

        public override bool Equals(BaseElement61850 element)
        {
            ExtRef extRef = element as ExtRef;
            if (extRef == null) return false;

            // Name, Path and RelatedObject take no part in the comparison. Strings compare by
            // value, so "" and null count as different.
            return this.Desc == extRef.Desc &&
                this.IedName == extRef.IedName &&
                this.LdInst == extRef.LdInst &&
                this.Prefix == extRef.Prefix &&
                this.LnClass == extRef.LnClass &&
                this.LnInst == extRef.LnInst &&
                this.DoName == extRef.DoName &&
                this.DaName == extRef.DaName &&
                this.IntAddr == extRef.IntAddr &&
                this.ServiceType == extRef.ServiceType &&
                this.SrcLdInst == extRef.SrcLdInst &&
                this.SrcPrefix == extRef.SrcPrefix &&
                this.SrcLnClass == extRef.SrcLnClass &&
                this.SrcLnInst == extRef.SrcLnInst &&
                this.SrcLnCbName == extRef.SrcLnCbName &&
                this.pLN == extRef.pLN &&
                this.pDO == extRef.pDO &&
                this.pDA == extRef.pDA &&
                this.pServT == extRef.pServT;


        }

        /// <summary>
        /// Example: IedName "IED1", LdInst "LD0", empty Prefix, LnClass "GGIO", LnInst "1", DoName
        /// "Ind1" and DaName "stVal" give "IED1LD0/GGIO1$Ind1$stVal". No separator sits between
        /// IedName and LdInst. Source fields, IntAddr and Desc are left out, so elements that
        /// differ under Equals can share this string.
        /// </summary>
        public string ExtRefPath { get { return IedName + LdInst + "/" + Prefix + LnClass + LnInst + "$" + DoName + "$" + DaName; } }

        /// <summary>
        /// Wraps the CidExtRef constructor.
        /// </summary>
        public static ExtRef GetExtRef(IEC61850.Cid.CidExtRef elem)
        {
            ExtRef extRef = new ExtRef(elem);
            return extRef;
        }

        public override CidBase PackToCid()
        {
            // Starts from a CidExtRef with no backing XML element and fills it through the
            // overload below.
            CidExtRef cid = new CidExtRef((System.Xml.XmlElement)null);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidExtRef extRef = cid as CidExtRef;
            // Rejects null and any CID type other than CidExtRef.
            if (extRef==null) throw new System.ArgumentException();


            extRef.desc = Desc;
            extRef.ldInst = LdInst;
            extRef.iedName = IedName;
            extRef.prefix = Prefix;
            extRef.lnClass = LnClass;
            extRef.lnInst = LnInst;
            extRef.doName = DoName;
            extRef.daName = DaName;
            extRef.intAddr = IntAddr;
            extRef.serviceType = ServiceType;
            extRef.srcLDInst = SrcLdInst;
            extRef.srcPrefix = SrcPrefix;
            extRef.srcLNClass = SrcLnClass;
            extRef.srcLNInst = SrcLnInst;
            extRef.srcCBName = SrcLnCbName;
            extRef.pLN = pLN;
            extRef.pDO = pDO;
            extRef.pDA = pDA;
            extRef.pServT = pServT;

            // The base call runs after every attribute is copied, and its result is returned.
            return base.PackToCid(cid);
        }

    }
}
