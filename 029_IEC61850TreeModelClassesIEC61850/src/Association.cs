/*
 * Models an IEC 61850 association element as a tree node whose seven attributes each live in a
 * Parameter created through the base class. GetAssociation builds a node from a parsed
 * CidAssociation, and PackToCid copies the attributes back into a CID object before letting the
 * base class fill in what it owns. The properties only read and write the Parameter values, so
 * setting a property and setting the matching field's Value change the same state.
 */
using System;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Pre-established or predefined association of a server with a client logical node; the
    /// attributes are kept as read from the file and written back unchanged.
    /// </summary>
    public class Association : BaseElement61850
    {
        public Parameter<AssociationKindEnum> KindParam;
        public Parameter<string> AssociationIdParam, PrefixParam, LnClassParam, LnInstParam, IedNameParam, LdInstParam;

        public AssociationKindEnum Kind { get { return KindParam.Value; } set { KindParam.Value = value; } }
        public string AssociationId { get { return AssociationIdParam.Value; } set { AssociationIdParam.Value = value; } }
        public string Prefix { get { return PrefixParam.Value; } set { PrefixParam.Value = value; } }
        public string LnClass { get { return LnClassParam.Value; } set { LnClassParam.Value = value; } }
        public string LnInst { get { return LnInstParam.Value; } set { LnInstParam.Value = value; } }
        public string IedName { get { return IedNameParam.Value; } set { IedNameParam.Value = value; } }
        public string LdInst { get { return LdInstParam.Value; } set { LdInstParam.Value = value; } }

        public Association() : base(Node61850Type.Association)
        {
            // Every parameter must exist before UpdateProperties runs and before any property is
            // touched, because the properties dereference these fields; a new node starts as
            // preestablished with all strings empty.
            KindParam = CreateParameter(AssociationKindEnum.preestablished);
            AssociationIdParam = CreateParameter(string.Empty);
            PrefixParam = CreateParameter(string.Empty);
            LnClassParam = CreateParameter(string.Empty);
            LnInstParam = CreateParameter(string.Empty);
            IedNameParam = CreateParameter(string.Empty);
            LdInstParam = CreateParameter(string.Empty);
            UpdateProperties();
        }

        /// <summary>
        /// A null element gives null. Otherwise the initializer runs after the constructor, so the
        /// file values, Desc included, overwrite the defaults.
        /// </summary>
        public static Association GetAssociation(CidAssociation elem)
        {
            if (elem == null) return null;
            return new Association
            {
                Kind = elem.kind, AssociationId = elem.associationID, Prefix = elem.prefix, LnClass = elem.lnClass,
                LnInst = elem.lnInst, IedName = elem.iedName, LdInst = elem.ldInst, Desc = elem.desc
            };
        }

        public override CidBase PackToCid()
        {
            return PackToCid(new CidAssociation());
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var elem = cid as CidAssociation;
            // Any other CidBase subtype raises ArgumentException before a single field is written.
            if (elem == null) throw new ArgumentException();
            elem.kind = Kind;
            elem.associationID = AssociationId;
            elem.prefix = Prefix;
            elem.lnClass = LnClass;
            elem.lnInst = LnInst;
            elem.iedName = IedName;
            elem.ldInst = LdInst;
            elem.desc = Desc;
            // The base call receives the same object after this class's fields are set, and its
            // result is what callers get back.
            return base.PackToCid(elem);
        }
    }
}
