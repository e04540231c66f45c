/*
 * Creates and edits nodes of an IEC 61850 configuration tree from the shared type library and from
 * XML structure rules. CreateLN builds a logical node with its mandatory data objects through
 * CreateDO, which builds each mandatory attribute or sub-structure through CreateDA_SDI, and for
 * basic types through CreateBDA, recursing through the library's DA and DO types.
 * AttributeValueChanged reacts to a control-model attribute change by adding or removing control
 * attributes and CSWI selection objects according to three static rule tables. The structure rules
 * are loaded once from SclStructure.xml into AddingRules and then drive GetSubNodeTypes,
 * CanBeRemoved, NeedBuildSubTree and AddElementByType, so the first call to any of these needs
 * that file to exist.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.IO;
using IEC61850TreeModel.Properties;

using IEC61850TreeModel.Enums;
using IEC61850;
using static IEC61850.CidEnums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Holds no instance state; the shared state is the lazily loaded rule list and the static
    /// control-model tables, so every caller in the process sees the same rules.
    /// </summary>
    public static class IEC61850StructureBuilder
    {
        /// <summary>
        /// Every DO, DA, LN and enum type lookup below goes through this shared library instance;
        /// the property reads Lib61850.Library on each access instead of caching it.
        /// </summary>
        public static Lib61850 Lib
        {
            get { return Lib61850.Library; }
        }
        #region BDA

        /// <summary>
        /// Maps an SCL basic type name to an attribute object holding that type's zero or empty
        /// default. Matching is exact and case-sensitive, so a differently cased or unlisted name
        /// returns null. Octet64 shares the 64-bit integer attribute with INT64, and all listed
        /// string types share the empty-string attribute. Callers set name, FC and flags
        /// afterwards, as CreateDA_SDI does.
        /// </summary>
        public static BaseElement61850 CreateBDA(string typeName)
        {
            switch (typeName) {
                case "BOOLEAN":
                    return new AttributeBool(false);
                case "INT32":
                    return new AttributeINT32(0);
                case "INT32U":
                    return new AttributeINT32U(0);
                case "INT64":
                case "Octet64":
                    return new AttributeINT64(0);
                case "FLOAT32":
                    return new AttributeFLOAT32(0f);
                case "INT8":
                    return new AttributeINT8(0);
                case "INT8U":
                    return new AttributeINT8U(0);
                case "Timestamp":
                    return new AttributeTimeStamp();
                case "String":
                case "VisString64":
                case "VisString129":
                case "VisString255":
                case "Unicode255":
                    return new AttributeString("");
                case "Quality":
                    // Quality starts with functional constraint ST here; CreateDA_SDI later
                    // overwrites Fc from the library entry.
                    return new AttributeQuality(FCEnum.ST);
                case "ObjRef":
                    return new AttributeObjRef("");
            }
            return null;
        }

        #endregion

        #region SDI or DSA
        /// <summary>
        /// Turns one library member definition into a tree node, choosing the node kind from
        /// aType.Type: BDA gives a basic attribute, SDA a structured SDI filled from a DA type, EDA
        /// an enum attribute, and SDO an SDI filled from a DO type. aType.Class carries the basic
        /// type name for BDA and the library type id for the other kinds. Returns null for null
        /// input, an unknown basic type, a missing library type or any other Type value. Enum.Parse
        /// throws ArgumentException when Fc or the BDA class is not a member of its enum.
        /// </summary>
        public static BaseElement61850 CreateDA_SDI(Lib61850Type aType)
        {
            if (aType == null)
                return null;

            BaseElement61850 element = null;
            switch (aType.Type) {
                case Lib61850Class.BDA:
                    // The 'as' cast yields null if CreateBDA returned null or a node not derived
                    // from Attribute61850, which leaves element null.
                    var bda = CreateBDA(aType.Class) as Attribute61850;
                    if (bda != null) {
                        bda.Name = aType.Name;
                        // Parsing the class string into BType ties the basic type to the same
                        // string that chose the concrete class, e.g. Class 'INT32U' gives
                        // AttributeINT32U and the BType member of that name.
                        bda.bType = (BType)Enum.Parse(typeof(BType), aType.Class);
                        bda.Fc = (FCEnum)Enum.Parse(typeof(FCEnum), aType.Fc);
                        bda.Dchg = aType.Dchg;
                        bda.Dupd = aType.Dupd;
                        bda.Qchg = aType.Qchg;
                        bda.Necessity = aType.Use;
                        element = bda;
                    }
                    break;
                case Lib61850Class.SDA:
                    // An SDA becomes an SDI whose LibType is the DA type id, which AddDA uses to
                    // look up its optional members in Lib.DaTypes when the SDI is a structure.
                    var sdi = new SDI {
                        Name = aType.Name,
                        Type = aType.Class,
                        Cdc = CDCEnum.ST,
                        Necessity = aType.Use,
                        LibType = aType.Class,
                        Fc = (FCEnum)Enum.Parse(typeof(FCEnum), aType.Fc)
                    };
                    // If the DA type id is not in the library, the break leaves element null, so
                    // the partly built SDI is discarded and the caller receives null.
                    var daType = Lib.GetDaTypeById(aType.Class);
                    if (daType == null)
                        break;

                    // Only members marked exactly 'M' are built, each by a recursive call, so a
                    // nested structure is expanded down to its basic attributes; optional members
                    // can be added later by name through AddDA.
                    daType.DList.Where(x => x.Use == "M").ToList().ForEach(x => {
                        var subElement = CreateDA_SDI(x);
                        sdi.AddElement(subElement);
                    });

                    sdi.Fc = (FCEnum)Enum.Parse(typeof(FCEnum), aType.Fc);
                    sdi.Dupd = aType.Dupd;
                    sdi.Dchg = aType.Dchg;
                    sdi.Qchg = aType.Qchg;

                    element = sdi;
                    break;
                case Lib61850Class.EDA:
                    // Without an enum definition for this id no node is created and null is
                    // returned.
                    var enumAttributes = Lib.GetEnumById(aType.Class);
                    if (enumAttributes != null) {
                        var eda = new EDAttribute(enumAttributes);
                        eda.Name = aType.Name;
                        eda.Necessity = aType.Use;
                        eda.bType = BType.Enum;
                        eda.Type = aType.Class;
                        eda.Fc = (FCEnum)Enum.Parse(typeof(FCEnum), aType.Fc);
                        eda.Dupd = aType.Dupd;
                        eda.Qchg = aType.Qchg;
                        eda.Dchg = aType.Dchg;

                        // Dbpos and Check, compared case-insensitively, get their own BType; every
                        // other enum keeps BType.Enum.
                        if (aType.Class.Equals("Dbpos", StringComparison.InvariantCultureIgnoreCase))
                            eda.bType = BType.Dbpos;
                        if (aType.Class.Equals("Check", StringComparison.InvariantCultureIgnoreCase))
                            eda.bType = BType.Check;
                        element = eda;
                    }
                    break;
                case Lib61850Class.SDO:
                    // An SDO also becomes an SDI; its LibType holds the DO type id, which AddDA
                    // looks up in Lib.DoTypes when the SDI is not a structure.
                    var sdo = new SDI {
                        Name = aType.Name,
                        Type = aType.Class,
                        Necessity = aType.Use,
                        LibType = aType.Class
                    };
                    // A missing DO type gives null, as for SDA; the CDC comes from the DO type,
                    // not from aType.
                    var doType = Lib.GetDoTypeById(aType.Class);
                    if (doType == null)
                        break;

                    sdo.Cdc = (CDCEnum)Enum.Parse(typeof(CDCEnum), doType.Cdc);
                    doType.DList.Where(x => x.Use == "M").ToList().ForEach(
                        x => sdo.AddElement(CreateDA_SDI(x)));
                    element = sdo;
                    break;
            }

            return element;
        }
        #endregion

        #region DO
        /// <summary>
        /// Builds the next free instance of a library data object for ln without adding it to ln.
        /// Candidate instance numbers run from SInst to FInst, where 0 means no numeric suffix. For
        /// example, with Name 'Ind', SInst 1, FInst 3 and ln already holding Ind1, the first free
        /// number is 2 and the result is named Ind2. Returns null for null arguments or when every
        /// candidate name is taken; Enumerable.Range throws if FInst is below SInst - 1.
        /// </summary>
        public static DO CreateDO(AnyLN ln, Lib61850DO doType)
        {
            if (doType == null || ln == null)
                return null;

            int inst = Enumerable.Range(doType.SInst, doType.FInst - doType.SInst + 1)
                                 .FirstOrDefault(i => !ln.ContainsWithName(Node61850Type.DO, doType.Name + (i == 0 ? string.Empty : i.ToString())));
            // FirstOrDefault also yields 0 when nothing is free, so 0 is accepted only when the
            // range starts at 0 and the unsuffixed name is still unused. E.g. SInst 1 to FInst 3
            // all taken gives 0 and then null, while SInst 0 with no existing 'Ind' gives 0 and
            // the name Ind.
            if (inst == 0 && (doType.SInst != 0 || ln.ContainsWithName(Node61850Type.DO, doType.Name)))
                return null;

            // LibType keeps the DO type id so AddDA can later find optional members of this object
            // in Lib.DoTypes; Type holds doType.Class.
            var newDo = new DO {
                Cdc = (CDCEnum)Enum.Parse(typeof(CDCEnum), doType.DoType.Cdc),
                LibType = doType.DoType.Id,
                Type = doType.Class,
                Necessity = doType.Use,
                Desc = doType.Desc,
                Name = doType.Name + (inst == 0 ? string.Empty : inst.ToString())
            };
            var newDoNode = newDo;
            // Mandatory members are matched through ToUpper, so a lowercase 'm' counts here; only
            // the four library classes below are built, and other member kinds are skipped.
            foreach (var subElement in doType.DoType.DList.Where(x => x.Use.ToUpper() == "M"))
            {
                switch (subElement.Type) {
                    case Lib61850Class.BDA:
                    case Lib61850Class.SDA:
                    case Lib61850Class.EDA:
                    case Lib61850Class.SDO:
                        var nodeSub = CreateDA_SDI(subElement);
                        newDoNode.AddElement(nodeSub); // add sub element

                        break;
                }
            }
            return newDo;
        }
        #endregion

        #region LN
        /// <summary>
        /// Creates an LN0 or LN for ld with every mandatory data object whose DO type is resolved,
        /// but does not add it to ld. LLN0 is refused with null when ld already has one, and an LN0
        /// gets no prefix or instance from this method.
        /// </summary>
        public static BaseElement61850 CreateLN(LogicalDevice ld, Lib61850LNodeType lnType, string prefix = "", int id = 0)
        {
            if (lnType == null)
                return null;
            AnyLN ln;
            if (lnType.LnClass == "LLN0") {
                if (ld.ContainsWithName("LLN0"))
                    return null;
                ln = new LN0();
            } else {
                ln = new LN();
                // An id above 1 is used as given, without checking existing names; otherwise the
                // first number from 1 whose name prefix+LnClass+number is unused in ld is chosen.
                // For example prefix 'Q0', class 'XCBR' and an existing Q0XCBR1 give instance 2.
                int inst = id > 1 ? id : Enumerable.Range(1, Int32.MaxValue).FirstOrDefault(i => !ld.ContainsWithName(Node61850Type.LN, prefix + lnType.LnClass + (i == 0 ? string.Empty : i.ToString())));
                UpdatePropertyLN(ln, lnType, prefix, inst);
            }

            foreach (var subElement in lnType.DoList.Where(x => x.Use == "M")) {
                // Mandatory entries without a resolved DO type are skipped rather than failing the
                // whole LN.
                if (subElement.DoType == null)
                    continue;
                // CreateDO runs against the LN under construction, so its instance numbering only
                // sees DOs added earlier in this loop.
                var node = CreateDO(ln, subElement);
                ln.AddElement(node);

            }
            return ln;
        }

        /// <summary>
        /// Writes class, instance and prefix onto an existing LN; inst 0 becomes an empty instance
        /// string. The cast requires ln to be an LN, not an LN0, or an InvalidCastException
        /// follows.
        /// </summary>
        public static void UpdatePropertyLN(AnyLN ln, Lib61850LNodeType lnType, string prefix = "", int inst = 0)
        {
            ln.LnClass = lnType.LnClass;
            ln.Inst = inst == 0 ? string.Empty : inst.ToString();
            ((LN)ln).Prefix = prefix;
        }
        #endregion

        #region Rules
        /// <summary>
        /// Event handler that keeps a data object's control attributes in line with its ctlModel
        /// value; senders that are not EDAttribute control-model attributes are ignored. The new
        /// value is matched to a CtlModelRules key, then every CtlModelTypes member is either
        /// removed or added. Removals go through RemoveDA and so respect CanBeRemoved; additions go
        /// through AddDA and so need the member to exist in the DO's library type.
        /// </summary>
        public static void AttributeValueChanged(object obj, EventArgs args)
        {
            var attribute = obj as EDAttribute;
            if (attribute == null || !attribute.IsCtlModel)
                return;

            var dataObject = SignalsTypes.GetParentDataObject(attribute);
            if (dataObject != null) {
                // The lookup compares the attribute's text value with the string form of each
                // CtlModelValues key produced by CidEnums.GetString.
                var current = CtlModelRules.FirstOrDefault(x => CidEnums.GetString(x.Key) == attribute.Value);

                // Example for sboWithNormalSecurity: SBO, ctlNum, Oper, Cancel, sboTimeout and
                // sboClass are added, sboTimeout receives 10000 and sboClass 'operate-once', and
                // members not in that table, such as SBOw or operTimeout, are removed. For
                // statusOnly the table is empty, so removal is attempted for every member.
                foreach (CtlModelTypes type in Enum.GetValues(typeof(CtlModelTypes))) {
                    if (!current.Value.ContainsKey(type) || current.Value[type] == Necessity.O) {
                        RemoveDA(dataObject, type.ToString());
                    } else if (current.Value[type] == Necessity.M) {
                        // AddDA returns null when the member already exists, so an existing
                        // attribute keeps its current value and is not reset to the default.
                        var da = AddDA(dataObject, type.ToString()) as Attribute61850;
                        if (da != null && CtlModelTypesValue.ContainsKey(type))
                            da.SetValue(CtlModelTypesValue[type]);
                    }
                }
            }

            // The second stage applies only to position control models and works on the enclosing
            // logical node rather than on the data object.
            if (!attribute.IsPosCtlModel)
                return;

            var cswi = CtlModelLnRules.FirstOrDefault(x => CidEnums.GetString(x.Key) == attribute.Value);
            // Without an enclosing logical node, or without a table entry for its class, nothing
            // more changes.
            var ln = attribute.GetParent<AnyLN>();
            if (ln == null || !cswi.Value.ContainsKey(ln.LnClass))
                return;

            // Each rule says whether a DO class must exist: a missing required DO is added through
            // AddDo, and a present DO that must not exist is removed only if its own CanBeRemoved
            // flag allows it. With the table below, CSWI gets SelOpn and SelCls only under
            // sboWithEnhancedSecurity and loses them under every other model.
            foreach (var doRule in cswi.Value[ln.LnClass])
            {
                var doItem = ln.SubElements.OfType<DO>().FirstOrDefault(x => x.DoClassName == doRule.Key);

                if (doItem == null && doRule.Value)
                    AddDo(ln, doRule.Key);
                else if (doItem != null && !doRule.Value && doItem.CanBeRemoved)
                    doItem.Remove();
            }
        }

        /// <summary>
        /// Adds one named member, taken from the library type behind doItem, as a new child and
        /// returns it. The type is found by LibType: in DoTypes for a DO or a non-structure SDI, in
        /// DaTypes for a structure SDI. Returns null when doItem is neither DO nor SDI, when the
        /// type has no member named daType, or when a child with that name already exists.
        /// CreateDA_SDI builds the member together with its own mandatory sub-members.
        /// </summary>
        public static BaseElement61850 AddDA(BaseElement61850 doItem, string daType)
        {
            Lib61850Type addingDaRule = null;

            if (doItem.Node61850Type == Node61850Type.DO)
            {
                var _do = doItem as DO;
                if (_do != null) {
                    var typeInLib = Lib.DoTypes.FirstOrDefault(x => x.Id == _do.LibType);
                    addingDaRule = typeInLib.DList.FirstOrDefault(x => x.Name == daType);
                }
            }
            else if (doItem.Node61850Type == Node61850Type.SDI)
            {
                var sdi = doItem as SDI;
                if (sdi != null) {
                    if (sdi.IsStruct) {
                        var typeInLib = Lib.DaTypes.FirstOrDefault(x => x.Id == sdi.LibType);
                        addingDaRule = typeInLib.DList.FirstOrDefault(x => x.Name == daType);
                    } else {
                        var typeInLib = Lib.DoTypes.FirstOrDefault(x => x.Id == sdi.LibType);
                        addingDaRule = typeInLib.DList.FirstOrDefault(x => x.Name == daType);
                    }
                }
            }

            if (addingDaRule == null)
                return null;

            var newElement = CreateDA_SDI(addingDaRule);

            // The duplicate check runs on the built element, so the name compared is the library
            // member name.
            if (doItem.ContainsWithName(newElement))
                return null;

            doItem.AddElement(newElement);
            return newElement;
        }

        /// <summary>
        /// Adds the next free instance of a named DO to a logical node, using the first library LN
        /// type with the same LnClass. Returns null when lnNode is not an AnyLN, when the class or
        /// DO name is unknown (CreateDO then receives null), or when every instance is taken.
        /// </summary>
        public static BaseElement61850 AddDo(BaseElement61850 lnNode, string tagName)
        {
            var ln = lnNode as AnyLN;
            if (ln == null)
                return null;

            var lnLibType = Lib.LnTypes.FirstOrDefault(x => x.LnClass == ln.LnClass);
            var doItemType = lnLibType!=null? lnLibType.GetDoTypeByName(tagName):null;

            var newDoItem = CreateDO(ln, doItemType);
            if (newDoItem == null)
                return null;

            lnNode.AddElement(newDoItem);
            return newDoItem;
        }


        /// <summary>
        /// Removes the first direct child that is an attribute or SDI named daType. Returns false
        /// for null or empty input, for no match, or when the static CanBeRemoved check refuses, so
        /// minimum counts from the rules and the guarded configuration revision survive ctlModel
        /// changes.
        /// </summary>
        public static bool RemoveDA(BaseElement61850 doItem, string daType)
        {
            if (doItem == null || string.IsNullOrEmpty(daType))
                return false;

            var daNode = doItem.SubElements.FirstOrDefault(x => (x is Attribute61850 || x is SDI) && x.Name == daType);
            if (daNode == null || !CanBeRemoved(daNode))
                return false;
            
            daNode.Remove();

            return true;
        }

        /// <summary>
        /// For each ctlModel value, which control attributes are mandatory (M) or optional (O).
        /// AttributeValueChanged removes both optional and unlisted members and adds mandatory
        /// ones, so e.g. directWithNormalSecurity keeps ctlNum but removes Oper where removal is
        /// allowed.
        /// </summary>
        static Dictionary<CtlModelValues, Dictionary<CtlModelTypes, Necessity>> CtlModelRules = new Dictionary<CtlModelValues, Dictionary<CtlModelTypes, Necessity>> {
            {  CtlModelValues.statusOnly, new Dictionary<CtlModelTypes, Necessity> {} },
            {  CtlModelValues.directWithNormalSecurity, new Dictionary<CtlModelTypes, Necessity> {
                { CtlModelTypes.ctlNum, Necessity.M },
                { CtlModelTypes.Oper, Necessity.O }
            } },
            {  CtlModelValues.sboWithNormalSecurity, new Dictionary<CtlModelTypes, Necessity> {
                { CtlModelTypes.SBO, Necessity.M },
                { CtlModelTypes.ctlNum, Necessity.M },
                { CtlModelTypes.Oper, Necessity.M },
                { CtlModelTypes.Cancel, Necessity.M },
                { CtlModelTypes.sboTimeout, Necessity.M },
                { CtlModelTypes.sboClass, Necessity.M }
            } },
            {  CtlModelValues.sboWithEnhancedSecurity, new Dictionary<CtlModelTypes, Necessity> {
                { CtlModelTypes.SBOw, Necessity.M },
                { CtlModelTypes.ctlNum, Necessity.M },
                { CtlModelTypes.Oper, Necessity.M },
                { CtlModelTypes.Cancel, Necessity.M },
                { CtlModelTypes.sboTimeout, Necessity.M },
                { CtlModelTypes.operTimeout, Necessity.M },
                { CtlModelTypes.sboClass, Necessity.M }
            } },
            {  CtlModelValues.directWithEnhancedSecurity, new Dictionary<CtlModelTypes, Necessity> {
                { CtlModelTypes.ctlNum, Necessity.M },
                { CtlModelTypes.Oper, Necessity.O },
                { CtlModelTypes.operTimeout, Necessity.M }
            } }
        };

        /// <summary>
        /// Initial values written into control attributes that AttributeValueChanged newly adds;
        /// members without an entry keep the default given by CreateDA_SDI.
        /// </summary>
        static readonly Dictionary<CtlModelTypes, object> CtlModelTypesValue = new Dictionary<CtlModelTypes, object> {
            { CtlModelTypes.sboTimeout, 10000 },
            { CtlModelTypes.operTimeout, 10000 },
            { CtlModelTypes.sboClass, "operate-once"}
        };

        /// <summary>
        /// For each ctlModel value and LN class, whether each DO class must be present (true) or
        /// absent (false). Only CSWI is listed, and its SelOpn and SelCls are required only under
        /// sboWithEnhancedSecurity.
        /// </summary>
        static Dictionary<CtlModelValues, Dictionary<string, Dictionary<string, bool>>> CtlModelLnRules = new Dictionary<CtlModelValues, Dictionary<string, Dictionary<string, bool>>> {
            {  CtlModelValues.statusOnly, new Dictionary<string, Dictionary<string, bool>> { {"CSWI", new Dictionary<string, bool> { { "SelOpn", false },{ "SelCls", false } }  }  } },
            {  CtlModelValues.directWithNormalSecurity, new Dictionary<string, Dictionary<string, bool>> { {"CSWI", new Dictionary<string, bool> { { "SelOpn", false },{ "SelCls", false } }  }  } },
            {  CtlModelValues.directWithEnhancedSecurity, new Dictionary<string, Dictionary<string, bool>> { {"CSWI", new Dictionary<string, bool> { { "SelOpn", false },{ "SelCls", false } }  }  } },
            {  CtlModelValues.sboWithNormalSecurity, new Dictionary<string, Dictionary<string, bool>> { {"CSWI", new Dictionary<string, bool> { { "SelOpn", false },{ "SelCls", false } }  }  } },
            {  CtlModelValues.sboWithEnhancedSecurity, new Dictionary<string, Dictionary<string, bool>> { {"CSWI", new Dictionary<string, bool> { { "SelOpn", true },{ "SelCls", true } }  }  } }
        };
        #endregion

        #region Node61850TypeRule
        /// <summary>
        /// Allowed children of one node type as read from the structure XML: plain child rules,
        /// each limited on its own, and choice groups whose members exclude each other.
        /// </summary>
        public class Node61850TypeRule
        {
            public Node61850Type Node61850Type { get; set; }
            public List<Node61850TypeRuleItem> Node61850TypeRules { get; set; }
            public List<ChoiceNode61850RulesItem> ChoiceNode61850Rules { get; set; }

            public Node61850TypeRule(Node61850Type type)
            {
                Node61850Type = type;
                Node61850TypeRules = new List<Node61850TypeRuleItem>();
                ChoiceNode61850Rules = new List<ChoiceNode61850RulesItem>();
            }
        }

        /// <summary>
        /// Limits for one child type under a parent. Counts are doubles so an absent maxOccurs can
        /// be PositiveInfinity; NeedBuild comes from the 'visible' attribute and decides whether
        /// the child is offered for adding.
        /// </summary>
        public class Node61850TypeRuleItem
        {
            public Node61850Type Node61850Type { get; set; }
            public double MinCount { get; set; }
            public double MaxCount { get; set; }
            public bool NeedBuild { get; set; }

            public Node61850TypeRuleItem(Node61850Type node61850Type, double minCount, double maxCount, bool needBuild)
            {
                Node61850Type = node61850Type;
                MinCount = minCount;
                MaxCount = maxCount;
                NeedBuild = needBuild;
            }
        }

        /// <summary>
        /// A group of alternative child types; once a child of one member type exists,
        /// GetSubNodeTypes stops offering the others. The group's MaxCount multiplies each member's
        /// own MaxCount.
        /// </summary>
        public class ChoiceNode61850RulesItem
        {
            public List<Node61850TypeRuleItem> Node61850TypeRules { get; set; }
            public double MinCount { get; set; }
            public double MaxCount { get; set; }

            public ChoiceNode61850RulesItem(double minCount, double maxCount)
            {
                Node61850TypeRules = new List<Node61850TypeRuleItem>();
                MinCount = minCount;
                MaxCount = maxCount;
            }
        }
        #endregion

        #region AddingRules

        /// <summary>
        /// Loads the rules on first access from SclLibrary/SclStructure.xml under the application
        /// base directory and caches them for the process. The cache is set only after a successful
        /// load, so a missing file makes every access throw FileNotFoundException until the file
        /// exists.
        /// </summary>
        public static List<Node61850TypeRule> AddingRules
        {
            get
            {
                _addingRules = _addingRules ?? LoadRules(Path.Combine(AppDomain.CurrentDomain.BaseDirectory ?? string.Empty, "SclLibrary", "SclStructure.xml"));
                return _addingRules;
            }
        }

        private static List<Node61850TypeRule> _addingRules = null;

        /// <summary>
        /// Expects a root element named Structure whose children each carry a type attribute naming
        /// a Node61850Type, parsed case-insensitively; children without a parseable type are
        /// skipped. Inside each, 'node' elements become plain child rules and 'choice' elements
        /// become choice groups built from their own children, while other element names are
        /// ignored. Without a Structure root, root is null and the loop throws
        /// NullReferenceException.
        /// </summary>
        private static List<Node61850TypeRule> LoadRules(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("Rules loading error", path);

            var rules = new List<Node61850TypeRule>();
            var document = XDocument.Load(path);
            var root = document.Element("Structure");
            foreach (var structElement in root.Elements())
            {
                var node61850TypeAttribute = structElement.Attribute("type");
                if (node61850TypeAttribute == null)
                    continue;
                var node61850Type = node61850TypeAttribute.Value;
                Node61850Type n;
                if (string.IsNullOrEmpty(node61850Type) || !Enum.TryParse(node61850Type, true, out n))
                    continue;

                var rule = new Node61850TypeRule(n);
                rules.Add(rule);
                foreach (var subElement in structElement.Elements())
                {
                    if (subElement.Name == "node")
                    {
                        var rules61850TypeRuleItem = LoadNode61850TypeRuleItem(subElement);
                        if (rules61850TypeRuleItem != null)
                            rule.Node61850TypeRules.Add(rules61850TypeRuleItem);
                    }
                    else if (subElement.Name == "choice")
                    {
                        var rulesChoiceTypeRuleItem = LoadChoiceNode61850RulesItem(subElement);
                        // The choice group is kept even if none of its children parse, in which
                        // case it offers nothing.
                        rule.ChoiceNode61850Rules.Add(rulesChoiceTypeRuleItem);
                        foreach (var choiceElement in subElement.Elements())
                        {
                            var rulesChoicedTypeRuleItem = LoadNode61850TypeRuleItem(choiceElement);
                            if (rulesChoicedTypeRuleItem != null)
                                rulesChoiceTypeRuleItem.Node61850TypeRules.Add(rulesChoicedTypeRuleItem);
                        }
                    }
                }
            }
            return rules;
        }

        /// <summary>
        /// Reads one child rule, or null when the type attribute is missing or not a Node61850Type.
        /// Absent attributes keep the defaults min 0, max infinity and visible true. A present but
        /// unparseable value does not keep the default, because TryParse sets its output to 0 or
        /// false on failure: maxOccurs='x' gives MaxCount 0 and visible='x' gives NeedBuild false.
        /// Numbers are parsed with the current culture.
        /// </summary>
        private static Node61850TypeRuleItem LoadNode61850TypeRuleItem(XElement xelement)
        {
            var node61850TypeAttribute = xelement.Attribute("type");
            if (node61850TypeAttribute == null)
                return null;
            var node61850Type = node61850TypeAttribute.Value;
            Node61850Type n;
            if (string.IsNullOrEmpty(node61850Type) || !Enum.TryParse(node61850Type, true, out n))
                return null;

            double minCount = 0;
            double maxCount = double.PositiveInfinity;
            var _minCountAttribute = xelement.Attribute("minOccurs");
            if (_minCountAttribute != null)
                double.TryParse(_minCountAttribute.Value, out minCount);
            var _maxAttribute = xelement.Attribute("maxOccurs");
            if (_maxAttribute != null)
                double.TryParse(_maxAttribute.Value, out maxCount);

            var need = true;
            var _needBuildAttribute = xelement.Attribute("visible");
            if (_needBuildAttribute != null)
                bool.TryParse(_needBuildAttribute.Value, out need);

            return new Node61850TypeRuleItem(n, minCount, maxCount, need);
        }

        /// <summary>
        /// Reads only the occurrence limits of a choice element, with the same defaults and
        /// TryParse behaviour as LoadNode61850TypeRuleItem; LoadRules reads its members.
        /// </summary>
        private static ChoiceNode61850RulesItem LoadChoiceNode61850RulesItem(XElement xelement)
        {
            double minCount = 0;
            double maxCount = double.PositiveInfinity;
            var _minCountAttribute = xelement.Attribute("minOccurs");
            if (_minCountAttribute != null)
                double.TryParse(_minCountAttribute.Value, out minCount);
            var _maxAttribute = xelement.Attribute("maxOccurs");
            if (_maxAttribute != null)
                double.TryParse(_maxAttribute.Value, out maxCount);

            return new ChoiceNode61850RulesItem(minCount, maxCount);
        }

        #endregion

        #region GetSubElements
        /// <summary>
        /// Lists child types that may still be added under element according to AddingRules, or an
        /// empty list when no rule exists for its type. A plain rule qualifies while visible and
        /// while the current child count is below MaxCount, e.g. MaxCount 1 with one child present
        /// drops it. The same type can appear twice if both a plain rule and a choice member name
        /// it. Throws ArgumentException for null.
        /// </summary>
        public static List<Node61850Type> GetSubNodeTypes(BaseElement61850 element)
        {
            if (element == null)
                throw new ArgumentException("element");
            var nodesForAdd = new List<Node61850Type>();
            var nodeRules = AddingRules.FirstOrDefault(x => x.Node61850Type == element.Node61850Type);
            if (nodeRules != null)
            {
                foreach (var rule in nodeRules.Node61850TypeRules)
                {
                    if (rule.NeedBuild && element.SubElements.Count(x => x.Node61850Type == rule.Node61850Type) < rule.MaxCount)
                        nodesForAdd.Add(rule.Node61850Type);
                }

                foreach (var choiceRule in nodeRules.ChoiceNode61850Rules)
                {
                    foreach (var typeRule in choiceRule.Node61850TypeRules)
                    {
                        // A choice member qualifies only if no child belongs to another member of
                        // the same group, it is visible, and its count is below its MaxCount times
                        // the group's MaxCount. E.g. a group with MaxCount 1 holding A (max 2) and
                        // B: with one A present, B is hidden and A stays offered until two exist.
                        // Members are compared as rule objects, so a type listed twice in one
                        // group blocks itself.
                        if (!element.SubElements.Any(el => choiceRule.Node61850TypeRules.Any(type => type != typeRule && el.Node61850Type == type.Node61850Type)) && typeRule.NeedBuild && element.SubElements.Count(x => x.Node61850Type == typeRule.Node61850Type) < typeRule.MaxCount * choiceRule.MaxCount)
                            nodesForAdd.Add(typeRule.Node61850Type);
                    }
                }
            }
            return nodesForAdd;
        }
        #endregion

        #region CanBeRemoved

        /// <summary>
        /// Combines the element's own CanBeRemoved flag with the rules; an element without a parent
        /// needs only the flag. Otherwise removal is refused when the parent's plain rule for this
        /// type has a MinCount at least as large as the sibling count including the element:
        /// MinCount 1 with one such child refuses, with two allows. Choice groups are not
        /// consulted. Throws ArgumentException for null.
        /// </summary>
        public static bool CanBeRemoved(BaseElement61850 element)
        {
            if (element == null)
                throw new ArgumentException("element");

            if (!element.CanBeRemoved)
                return false;

            if (element.Parent != null)
            {
                var parentRule = AddingRules.FirstOrDefault(x => x.Node61850Type == element.Parent.Node61850Type);
                if (parentRule != null)
                {
                    var elementRule = parentRule.Node61850TypeRules.FirstOrDefault(x => x.Node61850Type == element.Node61850Type);
                    if (elementRule != null)
                    {
                        if (elementRule.MinCount >= element.Parent.SubElements.Count(x => x.Node61850Type == element.Node61850Type))
                            return false;
                    }
                }

                // A configuration revision attribute inside a NamPlt DO under an LN0 is never
                // removable.
                var attribute = element as Attribute61850;
                if (attribute != null && attribute.IsConfigRev)
                {
                    var parentDataSet = element.GetParent<LN0>();
                    var parentDo = element.GetParent<DO>();
                    if (parentDataSet != null && parentDo != null && parentDo.IsNamPlt)
                        return false;
                }
            }

            return true;
        }
        #endregion

        #region NeedBuildSubTree

        /// <summary>
        /// Tells whether a child of subType under nType is visible per the rules; with no rule for
        /// the parent or for the child it answers true, so unknown combinations are built.
        /// </summary>
        public static bool NeedBuildSubTree(Node61850Type nType, Node61850Type subType)
        {
            var parentRule = AddingRules.FirstOrDefault(x => x.Node61850Type == nType);
            if (parentRule == null)
                return true;
            var rule = parentRule.Node61850TypeRules.FirstOrDefault(x => x.Node61850Type == subType);
            if (rule == null)
                return true;
            return rule.NeedBuild;
        }
        #endregion

        #region AddElementByType
        /// <summary>
        /// Creates a child of nodeType under element and returns it, after checking that
        /// GetSubNodeTypes currently offers that type, else ArgumentException. The first group of
        /// types returns null without creating anything, types not in the switch throw, and the
        /// other branches add a newly constructed node. Where a name applies, an empty nodeName is
        /// replaced by an unused indexed name from element built on a fixed base such as 'Report'
        /// or 'GOOSEOut'.
        /// </summary>
        public static BaseElement61850 AddElementByType(BaseElement61850 element, Node61850Type nodeType, string nodeName = null, int indexMove = -1)
        {
            if (!GetSubNodeTypes(element).Contains(nodeType))
                throw new ArgumentException("nodeType");

            if (nodeName == null)
                nodeName = string.Empty;

            switch (nodeType)
            {
                case Node61850Type.Folder:
                case Node61850Type.DSFolder:
                case Node61850Type.ReportFolder:
                case Node61850Type.Attribute:
                case Node61850Type.Attribute_Linked:
                case Node61850Type.ClientLN:
                case Node61850Type.FCDA:
                case Node61850Type.FCCB:
                case Node61850Type.DO:
                case Node61850Type.LN:
                case Node61850Type.LN0:
                case Node61850Type.IED:
                case Node61850Type.FC:
                case Node61850Type.Inputs:
                case Node61850Type.ExtRef:
                case Node61850Type.Communication:
                case Node61850Type.ControlBlock:
                case Node61850Type.SDI:
                case Node61850Type.TrgOps:
                case Node61850Type.RptEnabled:
                case Node61850Type.OptFields:
                case Node61850Type.DevContainer:
                case Node61850Type.LDevice:
                case Node61850Type.Authentication:
                case Node61850Type.SubStation:
                    return null;

                // An LD can only be created under a Server: AddLD creates it, its LdName is
                // cleared, and a non-negative indexMove then moves it to that position among the
                // server's children. Under any other element null is returned.
                case Node61850Type.LD:
                    var server = element as Server;
                    if (server != null)
                    {
                        var ld = server.AddLD(nodeName);
                        var logicalDevice = ld as LogicalDevice;
                        if (logicalDevice != null)
                            logicalDevice.LdName = string.Empty;
                        if (indexMove >= 0)
                            server.MoveElementTo(ld, indexMove);
                        return ld;
                    }
                    return null;

                case Node61850Type.DS:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName(Node61850Type.DS.ToString());
                    var ds = new DS { Name = nodeName };
                    element.AddElement(ds);
                    return ds;

                case Node61850Type.AP:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName(Node61850Type.AP.ToString());
                    var ap = new AP(false) { Name = nodeName };
                    element.AddElement(ap);
                    return ap;

                case Node61850Type.Association:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName(Node61850Type.Association.ToString());
                    var association = new Association { Name = nodeName };
                    element.AddElement(association);
                    return association;

                case Node61850Type.ReportControl:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName("Report");
                    var brcb = new Report(nodeName, true);
                    element.AddElement(brcb);
                    return brcb;

                case Node61850Type.Server:
                    var servers = new Server(true);
                    element.AddElement(servers);
                    return servers;

                case Node61850Type.ServerAt:
                    var serverAt = new ServerAt();
                    element.AddElement(serverAt);
                    return serverAt;

                case Node61850Type.GSEControl:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName("GOOSEOut");
                    var goose = new GseControl { Name = nodeName };
                    element.AddElement(goose);
                    return goose;

                case Node61850Type.SampledValueControl:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName(Node61850Type.SampledValueControl.ToString());
                    var svControl = new SVControl { Name = nodeName };
                    element.AddElement(svControl);
                    return svControl;

                case Node61850Type.SubNetwork:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName(Node61850Type.SubNetwork.ToString());
                    var subNetwork = new SubNetwork(true) { Name = nodeName };
                    element.AddElement(subNetwork);
                    return subNetwork;

                // A setting control is always named SGCB, whatever nodeName says.
                case Node61850Type.SettingControl:
                    nodeName = "SGCB";
                    var sg = new SettingControl("") { Name = nodeName };
                    element.AddElement(sg);
                    return sg;

                // Fixed-name nodes such as BitRate, P, MinTime, MaxTime and Services ignore
                // nodeName.
                case Node61850Type.BitRate:
                    var bitRate = new BitRate { Name = "BitRate" };
                    element.AddElement(bitRate);
                    return bitRate;

                case Node61850Type.ConnectedAP:
                    var connectedAp = new ConnectedAP(true);
                    element.AddElement(connectedAp);
                    return connectedAp;

                case Node61850Type.Address:
                    var address = new Address(false);
                    element.AddElement(address);
                    return address;

                case Node61850Type.SMV:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName("SMV");
                    var sv = new SMV { Name = nodeName };
                    element.AddElement(sv);
                    return sv;

                case Node61850Type.GSE:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName("GSE");
                    var gse = new GSE(true) { Name = nodeName };
                    element.AddElement(gse);
                    return gse;

                case Node61850Type.PhysConn:
                    var physConn = new PhysConn(true);
                    element.AddElement(physConn);
                    return physConn;

                case Node61850Type.P:
                    var p = new P { Name = "P" };
                    element.AddElement(p);
                    return p;

                case Node61850Type.P_PhysConn:
                    var p_PhysConn = new P_PhysConn();
                    element.AddElement(p_PhysConn);
                    return p_PhysConn;

                case Node61850Type.MinTime:
                    var min = new MinTime { Name = "MinTime" };
                    element.AddElement(min);
                    return min;

                case Node61850Type.MaxTime:
                    var max = new MaxTime { Name = "MaxTime" };
                    element.AddElement(max);
                    return max;

                case Node61850Type.LogControl:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName(Node61850Type.LogControl.ToString());
                    var logControl = new LogControl("") { Name = nodeName };
                    element.AddElement(logControl);
                    return logControl;

                case Node61850Type.Services:
                    var services = new Services { Name = "Services" };
                    element.AddElement(services);
                    return services;

                case Node61850Type.DynAssociation:
                    var dynAssociation = new ServiceWithOptionalMax(Node61850Type.DynAssociation);
                    element.AddElement(dynAssociation);
                    return dynAssociation;

                case Node61850Type.SettingGroups:
                    var settingGroup = new SettingGroups();
                    element.AddElement(settingGroup);
                    break;

                case Node61850Type.SGEdit:
                    var sgEdit = new ServiceYesNo(Node61850Type.SGEdit);
                    element.AddElement(sgEdit);
                    return sgEdit;

                case Node61850Type.ConfSG:
                    var confSg = new ServiceYesNo(Node61850Type.ConfSG);
                    element.AddElement(confSg);
                    return confSg;

                case Node61850Type.GetDirectory:
                    var getDirectory = new ServiceYesNo(Node61850Type.GetDirectory);
                    element.AddElement(getDirectory);
                    return getDirectory;

                case Node61850Type.GetDataObjectDefinition:
                    var getDataObjectDefinition = new ServiceYesNo(Node61850Type.GetDataObjectDefinition);
                    element.AddElement(getDataObjectDefinition);
                    return getDataObjectDefinition;

                case Node61850Type.DataObjectDirectory:
                    var dataObjectDirectory = new ServiceYesNo(Node61850Type.DataObjectDirectory);
                    element.AddElement(dataObjectDirectory);
                    return dataObjectDirectory;

                case Node61850Type.GetDataSetValue:
                    var getDataSetValue = new ServiceYesNo(Node61850Type.GetDataSetValue);
                    element.AddElement(getDataSetValue);
                    return getDataSetValue;

                case Node61850Type.SetDataSetValue:
                    var setDataSetValue = new ServiceYesNo(Node61850Type.SetDataSetValue);
                    element.AddElement(setDataSetValue);
                    return setDataSetValue;

                case Node61850Type.DataSetDirectory:

                    var dataSetDirectory = new ServiceYesNo(Node61850Type.DataSetDirectory);
                    element.AddElement(dataSetDirectory);
                    return dataSetDirectory;

                case Node61850Type.ConfDataSet:
                    var confDataSet = new ServiceForConfDataSet(Node61850Type.ConfDataSet);
                    element.AddElement(confDataSet);
                    return confDataSet;

                case Node61850Type.DynDataSet:

                    var dynDataSet = new ServiceWithMaxAndMaxAttributes(Node61850Type.DynDataSet, true);
                    element.AddElement(dynDataSet);
                    return dynDataSet;

                case Node61850Type.ReadWrite:
                    var readWrite = new ServiceYesNo(Node61850Type.ReadWrite);
                    element.AddElement(readWrite);
                    return readWrite;

                case Node61850Type.TimerActivatedControl:
                    var timerActivatedControl = new ServiceYesNo(Node61850Type.TimerActivatedControl);
                    element.AddElement(timerActivatedControl);
                    return timerActivatedControl;

                case Node61850Type.ConfReportControl:
                    var confReportControl = new ServiceConfReportControl(Node61850Type.ConfReportControl);
                    element.AddElement(confReportControl);
                    return confReportControl;

                case Node61850Type.GetCBValues:
                    var getCbValues = new ServiceYesNo(Node61850Type.GetCBValues);
                    element.AddElement(getCbValues);
                    return getCbValues;


                case Node61850Type.ConfLogControl:
                    var confLogControl = new ServiceWithMax(Node61850Type.ConfLogControl, true);
                    element.AddElement(confLogControl);
                    return confLogControl;

                case Node61850Type.ReportSettings:
                    var reportSettings = new ReportSettings();
                    element.AddElement(reportSettings);
                    return reportSettings;

                case Node61850Type.LogSettings:
                    var logSettings = new LogSettings();
                    element.AddElement(logSettings);
                    return logSettings;

                case Node61850Type.GSESettings:
                    var gseSettings = new GSESettings();
                    element.AddElement(gseSettings);
                    return gseSettings;

                case Node61850Type.SMVSettings:
                    var smvSettings = new SMVSettings();
                    element.AddElement(smvSettings);
                    return smvSettings;

                case Node61850Type.GSEDir:
                    var gseDir = new ServiceYesNo(Node61850Type.GSEDir);
                    element.AddElement(gseDir);
                    return gseDir;

                case Node61850Type.GOOSE:
                    var goosePub = new ServiceWithMax(Node61850Type.GOOSE, true);
                    element.AddElement(goosePub);
                    return goosePub;

                case Node61850Type.GSSE:
                    var gssePub = new ServiceWithMax(Node61850Type.GSSE, true);
                    element.AddElement(gssePub);
                    return gssePub;

                case Node61850Type.SMVsc:
                    var svcPub = new ServiceWithMax(Node61850Type.SMVsc, true);
                    element.AddElement(svcPub);
                    return svcPub;

                case Node61850Type.FileHandling:
                    var fileHandling = new ServiceYesNo(Node61850Type.FileHandling);
                    element.AddElement(fileHandling);
                    return fileHandling;

                case Node61850Type.ConfLNs:
                    var confLns = new ConfLNs();
                    element.AddElement(confLns);
                    return confLns;

                case Node61850Type.ClientServices:
                    var gseSub = new ClientServices();
                    element.AddElement(gseSub);
                    return gseSub;

                case Node61850Type.ConfLdName:
                    var confLdName = new ServiceYesNo(Node61850Type.ConfLdName);
                    element.AddElement(confLdName);
                    return confLdName;

                case Node61850Type.SupSubscription:
                    var serviceWithMax = new ServiceWithMax(Node61850Type.SupSubscription, true);
                    element.AddElement(serviceWithMax);
                    return serviceWithMax;

                case Node61850Type.ConfSigRef:
                    var confSigRef = new ServiceWithMax(Node61850Type.ConfSigRef, true);
                    element.AddElement(confSigRef);
                    return confSigRef;

                case Node61850Type.GoosePublisher:
                    var goosePublisher = new GoosePublisher();
                    element.AddElement(goosePublisher);
                    return goosePublisher;

                case Node61850Type.GooseOutMsg:
                    var gooseOutset = new GooseOutMsg();
                    element.AddElement(gooseOutset);
                    return gooseOutset;

                case Node61850Type.GooseSubscriber:
                    var gooseSubscriber = new GooseSubscriber(true);
                    element.AddElement(gooseSubscriber);
                    return gooseSubscriber;

                case Node61850Type.GooseInMsg:
                    var gooseInMsg = new GooseInMsg();
                    element.AddElement(gooseInMsg);
                    return gooseInMsg;

                case Node61850Type.GooseInMsgItem:
                    var gooseInMsgItem = new GooseInMsgItem();
                    element.AddElement(gooseInMsgItem);
                    return gooseInMsgItem;

                case Node61850Type.DataSetList:
                    var dataSetList = new DataSetList();
                    element.AddElement(dataSetList);
                    return dataSetList;

                case Node61850Type.DataSetPrivate:
                    if (string.IsNullOrEmpty(nodeName))
                        nodeName = element.GetUnusedIndexedName("DataSet");
                    var dataSetPrivate = new DataSetPrivate { Name = nodeName };
                    element.AddElement(dataSetPrivate);
                    return dataSetPrivate;

                case Node61850Type.DataSetItem:
                    var dataSetItem = new DataSetItem();
                    element.AddElement(dataSetItem);
                    return dataSetItem;

                case Node61850Type.SmpRate:
                    var smpRate = new SmpRate();
                    element.AddElement(smpRate);
                    return smpRate;

                case Node61850Type.SamplesPerSec:
                case Node61850Type.SecPerSamples:
                    var smpPerSec = new SamplesPerSec();
                    element.AddElement(smpPerSec);
                    return smpPerSec;

                default:
                    throw new ArgumentException("nodeType");
            }
            return null;
        }

        /// <summary>
        /// Resolves internal references across the whole tree containing baseElement. It snapshots
        /// all elements under the top parent, then repeatedly calls the top parent's
        /// LinkInnerObjects and drops the elements that now report IsLinkedInner. Each pass must
        /// link at least one more element; a pass that links none throws ArgumentException with the
        /// resource message, which ends the loop when some reference cannot be resolved.
        /// </summary>
        public static void LinkInnerObjects(BaseElement61850 baseElement)
        {
            var parent = baseElement.GetTopParent();
            var elemets = parent.GetAllSubElements().ToList();
            while (elemets.Any())
            {
                parent.LinkInnerObjects();
                var linked = elemets.Where(x => x.IsLinkedInner).ToList();
                linked.ForEach(x => elemets.Remove(x));
                if (!linked.Any())
                    throw new ArgumentException(Resources.IEC61850StructureBuilder_LinkInnerObjects_ErrorMsg);
            }

        }
        #endregion

        #region Name generation

        /// <summary>
        /// The field is readonly, but the list it refers to can still be changed; here it holds
        /// only LLN0.
        /// </summary>
        public static readonly List<string> UnalteredNames = new List<string>{ "LLN0" };

        /// <summary>
        /// Gives the base name for a node type: a few types get a short fixed name and all others
        /// their enum member name. DataSetPrivate gives 'DataSet', the same base AddElementByType
        /// uses when it generates names for that type.
        /// </summary>
        public static string GetNameByType(Node61850Type nodeType)
        {
            switch (nodeType)
            {
                case Node61850Type.P_PhysConn:
                    return "P";
                case Node61850Type.DataSetPrivate:
                    return "DataSet";
                case Node61850Type.DataSetItem:
                case Node61850Type.GooseInMsgItem:
                    return "Item";
                default:
                    return nodeType.ToString();
            }
        }
        #endregion

    }
}
