/*
 * Holds one item of an incoming message node as a tree node whose 24 values each sit in a
 * Parameter created by CreateParams. Most typed properties fall back to 0 or String.Empty when
 * their parameter is still unassigned; their setters have no such guard. UpdateProperties exposes
 * most of these properties as editable entries with unboxing setters that return false on a type
 * mismatch. The copy constructor, LoadFromCid and PackToCid each move the same 24 values one by
 * one through the public properties, so a field added to the class needs changes in all three.
 */
using IEC61850;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Properties;
using MementoMaster.Classes;
using System;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class GooseInMsgItem : BaseElement61850
    {
        // num является индексом и не может быть меньше 0
        public Parameter<UInt32>                numParam;
        
        // type - тип входящей GOOSE переменной
        public Parameter<GooseInMsgItemType>    typeParam;

        /// <summary>
        /// Six integer parameters without verifiers, each created with a default of 0 and moved by
        /// the copy, load and pack paths like every other value.
        /// </summary>
        public Parameter<int>                   param0Param, param1Param,
                                                param2Param, param3Param,
                                                param4Param, param5Param;

        /// <summary>
        /// Fourteen text parameters, each created with an empty-string default and no verifier.
        /// </summary>
        public Parameter<String>                iedNameParam,
                                                ldInstParam,
                                                prefixParam,
                                                lnClassParam,
                                                lnInstParam,
                                                doNameParam,
                                                daNameParam,
                                                descParam,
                                                serviceTypeParam,
                                                srcLDInstParam,
                                                srcPrefixParam,
                                                srcLNClassParam,
                                                srcLNInstParam,
                                                srcCBNameParam;

        /// <summary>
        /// Integer parameter created with a default of 0 and no verifier.
        /// </summary>
        public Parameter<Int32>                 intAddrParam;

        public Parameter<String>                mmsNameParam;
                                       

        public override String Name
        {
            // Every item reports the fixed name "item" and discards assignments, so items are not
            // told apart by Name.
            get { return "item"; }
            set  { }
        }

        public UInt32 num
        {
            // The getter returns 0 while numParam is still null, as before CreateParams runs; the
            // setter has no guard and throws NullReferenceException in that state.
            get { return numParam != null ? numParam.Value : 0; }
            set { numParam.Value = value; }
        }

        public GooseInMsgItemType type
        {
            // Unlike the other properties, this getter has no null guard, so reading type before
            // CreateParams has run throws.
            get { return typeParam.Value; }
            set { typeParam.Value = value; }
        }

        public int param0 
        {
            // param0 to param5 share one pattern: a getter that returns 0 for an unassigned
            // parameter and a setter that assumes the parameter exists.
            get { return param0Param != null ? param0Param.Value : 0; }
            set { param0Param.Value = value;}
        }

        public int param1 
        {
            get { return param1Param != null ? param1Param.Value : 0; }
            set { param1Param.Value = value; }
        }

        public int param2
        {
            get { return param2Param != null ? param2Param.Value : 0; }
            set { param2Param.Value = value; }
        }

        public int param3 
        {
            get { return param3Param != null ? param3Param.Value : 0; }
            set { param3Param.Value = value; }
        }

        public int param4 
        {
            get { return param4Param != null ? param4Param.Value : 0; }
            set { param4Param.Value = value; }
        }

        public int param5 
        {
            get { return param5Param != null ? param5Param.Value : 0; }
            set { param5Param.Value = value; }
        }

        public String iedName
        {
            // The text properties return String.Empty for an unassigned parameter and otherwise
            // whatever the parameter's Value holds.
            get { return iedNameParam != null ? iedNameParam.Value : String.Empty; }
            set { iedNameParam.Value = value; }
        }

        public String ldInst
        {
            get { return ldInstParam != null ? ldInstParam.Value : String.Empty; }
            set { ldInstParam.Value = value; }
        }

        public String prefix
        {
            get { return prefixParam != null ? prefixParam.Value : String.Empty; }
            set { prefixParam.Value = value; }
        }

        public String lnClass
        {
            get { return lnClassParam != null ? lnClassParam.Value : String.Empty; }
            set { lnClassParam.Value = value; }
        }

        public String lnInst
        {
            get { return lnInstParam != null ? lnInstParam.Value : String.Empty; }
            set { lnInstParam.Value = value; }
        }

        public String doName
        {
            get { return doNameParam != null ? doNameParam.Value : String.Empty; }
            set { doNameParam.Value = value; }
        }

        public String daName
        {
            get { return daNameParam != null ? daNameParam.Value : String.Empty; }
            set { daNameParam.Value = value; }
        }

        public String desc
        {
            get { return descParam != null ? descParam.Value : String.Empty; }
            set { descParam.Value = value; }
        }

        public String serviceType
        {
            get { return serviceTypeParam != null ? serviceTypeParam.Value : String.Empty; }
            set { serviceTypeParam.Value = value; }
        }

        public String srcLDInst
        {
            get { return srcLDInstParam != null ? srcLDInstParam.Value : String.Empty; }
            set { srcLDInstParam.Value = value; }
        }

        public String srcPrefix
        {
            get { return srcPrefixParam != null ? srcPrefixParam.Value : String.Empty; }
            set { srcPrefixParam.Value = value; }
        }

        public String srcLNClass
        {
            get { return srcLNClassParam != null ? srcLNClassParam.Value : String.Empty; }
            set { srcLNClassParam.Value = value; }
        }

        public String srcLNInst
        {
            get { return srcLNInstParam != null ? srcLNInstParam.Value : String.Empty; }
            set { srcLNInstParam.Value = value; }
        }

        public String srcCBName
        {
            get { return srcCBNameParam != null ? srcCBNameParam.Value : String.Empty; }
            set { srcCBNameParam.Value = value; }
        }

        public Int32 intAddr
        {
            // The integer address uses the same guarded getter, returning 0 when intAddrParam is
            // null.
            get { return intAddrParam != null ? intAddrParam.Value : 0;}
            set { intAddrParam.Value = value; }
        }

        public String mmsName
        {
            get { return mmsNameParam != null ? mmsNameParam.Value : String.Empty; }
            set { mmsNameParam.Value = value; }
        }
        #region //////////////////////////  PROPERTIES ////////////////////////////////////////

        public override void UpdateProperties()
        {
            // Entries are added after the base entries and are labelled with the literal property
            // name, not a resource string.
            base.UpdateProperties();

            // The setters unbox, so the object must carry the exact type: a boxed Int32 such as 5
            // or -1 fails the UInt32 unboxing, the catch returns false and num keeps its old
            // value.
            AddReplaceProperty(new PropParameter(this, "num",
                new SetValue(o =>
                {
                    try { num = (UInt32)(o); }
                    catch { return false; }
                    return true;
                }),
                new GetValue(() => num),
                num.GetType()));

            AddReplaceProperty(new PropParameter(this, "type",
                new SetValue(o =>
                {
                    // type accepts a boxed GooseInMsgItemType or a boxed value of its underlying
                    // integer type; anything else returns false.
                    try { type = (GooseInMsgItemType)(o); }
                    catch { return false; }
                    return true;
                }),
                new GetValue(() => type),
                type.GetType()));

            // The param entries need a boxed Int32; a boxed Int64 or a string fails the unboxing
            // and leaves the value unchanged.
            AddReplaceProperty(new PropParameter(this, "param0",
                new SetValue(o =>
                {
                    try { param0 = (int)(o); }
                    catch { return false; }
                    return true;
                }),
                new GetValue(() => param0),
                param0.GetType()));

			AddReplaceProperty(new PropParameter(this, "param1",
				new SetValue(o =>
				{
					try { param1 = (int)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => param1),
				param1.GetType()));

			AddReplaceProperty(new PropParameter(this, "param2",
				new SetValue(o =>
				{
					try { param2 = (int)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => param2),
				param2.GetType()));

			AddReplaceProperty(new PropParameter(this, "param3",
				new SetValue(o =>
				{
					try { param3 = (int)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => param3),
				param3.GetType()));

			AddReplaceProperty(new PropParameter(this, "param4",
				new SetValue(o =>
				{
					try { param4 = (int)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => param4),
				param4.GetType()));

			AddReplaceProperty(new PropParameter(this, "param5",
				new SetValue(o =>
				{
					try { param5 = (int)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => param5),
				param5.GetType()));

			AddReplaceProperty(new PropParameter(this, "iedName",
				new SetValue(o =>
				{
					// The (String) cast fails for any non-string object and the setter returns
					// false; a null object casts to a null string and is passed to the parameter.
					try { iedName = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => iedName),
				iedName.GetType()));

			AddReplaceProperty(new PropParameter(this, "ldInst",
				new SetValue(o =>
				{
					try { ldInst = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => ldInst),
				ldInst.GetType()));

			AddReplaceProperty(new PropParameter(this, "prefix",
				new SetValue(o =>
				{
					try { prefix = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => prefix),
				prefix.GetType()));

			AddReplaceProperty(new PropParameter(this, "lnClass",
				new SetValue(o =>
				{
					try { lnClass = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => lnClass),
				lnClass.GetType()));

			AddReplaceProperty(new PropParameter(this, "lnInst",
				new SetValue(o =>
				{
					try { lnInst = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => lnInst),
				lnInst.GetType()));

			AddReplaceProperty(new PropParameter(this, "doName",
				new SetValue(o =>
				{
					try { doName = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => doName),
				doName.GetType()));

			AddReplaceProperty(new PropParameter(this, "daName",
				new SetValue(o =>
				{
					try { daName = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => daName),
				daName.GetType()));

			AddReplaceProperty(new PropParameter(this, "desc",
				new SetValue(o =>
				{
					try { desc = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => desc),
				desc.GetType()));

			AddReplaceProperty(new PropParameter(this, "serviceType",
				new SetValue(o =>
				{
					try { serviceType = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => serviceType),
				serviceType.GetType()));

			AddReplaceProperty(new PropParameter(this, "srcLDInst",
				new SetValue(o =>
				{
					try { srcLDInst = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => srcLDInst),
				srcLDInst.GetType()));

            AddReplaceProperty(new PropParameter(this, "srcCBName",
            new SetValue(o =>
            {
                try { srcCBName = (String)(o); }
                catch { return false; }
                return true;
            }),
            new GetValue(() => srcCBName),
            srcCBName.GetType()));

			AddReplaceProperty(new PropParameter(this, "intAddr",
				new SetValue(o =>
				{
					// intAddr needs a boxed Int32, the same rule as the param entries.
					try { intAddr = (Int32)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => intAddr),
				intAddr.GetType()));

			AddReplaceProperty(new PropParameter(this, "mmsName",
				new SetValue(o =>
				{
					try { mmsName = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => mmsName),
				mmsName.GetType()));
        }

        #endregion

        /// <summary>
        /// No parameter here gets a verifier or a Name; only the UInt32 type of numParam keeps num
        /// from going below zero.
        /// </summary>
        private void CreateParams()
        {
            numParam = CreateParameter(
                    defVal: 0u);

            // New items start as @bool; the @ prefix lets a C# keyword serve as the member name.
            typeParam = CreateParameter(
                    defVal: GooseInMsgItemType.@bool);

            param0Param = CreateParameter(
                    defVal: 0);

            param1Param = CreateParameter(
                    defVal: 0);

            param2Param = CreateParameter(
                    defVal: 0);

            param3Param = CreateParameter(
                    defVal: 0);

            param4Param = CreateParameter(
                    defVal: 0);

            param5Param = CreateParameter(
                    defVal: 0);

            iedNameParam = CreateParameter(
                    defVal: "");

            ldInstParam = CreateParameter(
                    defVal: "");

            prefixParam = CreateParameter(
                    defVal: "");

            lnClassParam = CreateParameter(
                    defVal: "");

            lnInstParam = CreateParameter(
                    defVal: "");

            doNameParam = CreateParameter(
                    defVal: "");

            daNameParam = CreateParameter(
                    defVal: "");

            descParam = CreateParameter(
                    defVal: "");

            serviceTypeParam = CreateParameter(
                    defVal: "");

            srcLDInstParam = CreateParameter(
                    defVal: "");

            srcPrefixParam = CreateParameter(
                    defVal: "");

            srcLNClassParam = CreateParameter(
                    defVal: "");

            srcLNInstParam = CreateParameter(
                    defVal: "");

            srcCBNameParam = CreateParameter(
                    defVal: "");

            intAddrParam = CreateParameter(
                    defVal: 0);

            mmsNameParam = CreateParameter(
                    defVal: "");
        }

        public GooseInMsgItem()
            : base(Node61850Type.GooseInMsgItem)
        {
            // CreateParams must come first, because UpdateProperties calls type.GetType() at once
            // and type's getter has no null guard.
            CreateParams();
            UpdateProperties();
        }

        /// <summary>
        /// Copy constructor. CreateParams is called first, so the setters below write through
        /// this item's own parameters. The loaded values pass through the public
        /// properties.
        /// </summary>
        public GooseInMsgItem(GooseInMsgItem node)
            : base(node)
        {
            CreateParams();
            // Values are read from node through its getters, so a source whose parameters are
            // unassigned yields 0 or String.Empty, except type, whose getter throws; unlike the
            // parameterless constructor, this one does not call UpdateProperties.
            num             = node.num;
            type            = node.type;
            param0          = node.param0;
            param1          = node.param1;
            param2          = node.param2;
            param3          = node.param3;
            param4          = node.param4;
            param5          = node.param5;
            iedName         = node.iedName;
            ldInst          = node.ldInst;
            prefix          = node.prefix;
            lnClass         = node.lnClass;
            lnInst          = node.lnInst;
            doName          = node.doName;
            daName          = node.daName;
            desc            = node.desc;
            serviceType     = node.serviceType;
            srcLDInst       = node.srcLDInst;
            srcPrefix       = node.srcPrefix;
            srcLNClass      = node.srcLNClass;
            srcLNInst       = node.srcLNInst;
            srcCBName       = node.srcCBName;
            intAddr         = node.intAddr;
            mmsName         = node.mmsName;
        }

        public override void LoadFromCid(CidBase cid)
        {
            var c = cid as CidGooseInMsgItem;
            // Null or any CidBase that is not a CidGooseInMsgItem throws ArgumentException before
            // anything is loaded.
            if (c == null) throw new ArgumentException("cid");

            // The base state loads first; the 24 item values then overwrite the defaults through
            // the property setters.
            base.LoadFromCid(cid);

            num             = c.num;
            type            = c.type;
            param0          = c.param0;
            param1          = c.param1;
            param2          = c.param2;
            param3          = c.param3;
            param4          = c.param4;
            param5          = c.param5;
            iedName         = c.iedName;
            ldInst          = c.ldInst;
            prefix          = c.prefix;
            lnClass         = c.lnClass;
            lnInst          = c.lnInst;
            doName          = c.doName;
            daName          = c.daName;
            desc            = c.desc;
            serviceType     = c.serviceType;
            srcLDInst       = c.srcLDInst;
            srcPrefix       = c.srcPrefix;
            srcLNClass      = c.srcLNClass;
            srcLNInst       = c.srcLNInst;
            srcCBName       = c.srcCBName;
            intAddr         = c.intAddr;
            mmsName         = c.mmsName;
        }

        public static GooseInMsgItem GetGooseInMsgItem(CidGooseInMsgItem cid)
        {
            // Starts from a default item, so parameters and entries already exist; a null cid
            // reaches LoadFromCid and throws ArgumentException there.
            var e = new GooseInMsgItem();
            e.LoadFromCid(cid);
            return e;
        }

        public override CidBase PackToCid()
        {
            // Packs into a new CidGooseInMsgItem constructed with a null argument.
            return PackToCid(new CidGooseInMsgItem(null));
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var c = cid as CidGooseInMsgItem;
            if (c == null) throw new ArgumentException("cid");

            // Values are read through the getters, so an unassigned parameter packs as 0 or
            // String.Empty, except type, which throws.
            c.num                   = num;
            c.type                  = type;
            c.param0                = param0;
            c.param1                = param1;
            c.param2                = param2;
            c.param3                = param3;
            c.param4                = param4;
            c.param5                = param5;
            c.iedName               = iedName;
            c.ldInst                = ldInst;
            c.prefix                = prefix;
            c.lnClass               = lnClass;
            c.lnInst                = lnInst;
            c.doName                = doName;
            c.daName                = daName;
            c.desc                  = desc;
            c.serviceType           = serviceType;
            c.srcLDInst             = srcLDInst;
            c.srcPrefix             = srcPrefix;
            c.srcLNClass            = srcLNClass;
            c.srcLNInst             = srcLNInst;
            c.srcCBName             = srcCBName;
            c.intAddr               = intAddr;
            c.mmsName               = mmsName;

            // The base packs its own data into the same object last, and its return value is what
            // callers receive.
            return base.PackToCid(c);
        }
    }
}
