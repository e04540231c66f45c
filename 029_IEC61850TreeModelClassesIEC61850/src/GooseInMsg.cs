/*
 * Holds the settings of one incoming message node (destination MAC, VLAN flag and id, application
 * id, goose id, control block and data set references, configuration revision, fixed-length
 * encoding flag and no-data behaviour), each stored in a Parameter that CreateParams builds. The
 * typed properties read and write those parameters' Value. UpdateProperties wraps the same
 * properties in editable entries whose casting setters report a type mismatch as false.
 * LoadFromCid fills the parameters from a CidGooseInMsg after the base loads, and PackToCid writes
 * them back before passing the object to the base.
 */
using IEC61850;
using IEC61850.Cid;
using IEC61850.Types;
using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Properties;
using MementoMaster.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class GooseInMsg : BaseElement61850
    {
        /// <summary>
        /// Each field backs the property of the same stem; the properties dereference it without a
        /// null check, so all of them must be created before any property is read or set.
        /// </summary>
        public Parameter<String>          dstMacParam;
        public Parameter<Boolean>         useVlanParam;
        public Parameter<UInt32>          vlanIdParam;
        public Parameter<UInt32>          appIdParam;
        public Parameter<String>          gooseIdParam;
        public Parameter<String>          cbRefParam;
        public Parameter<String>          dsRefParam;
        public Parameter<UInt32>          confRevParam;
        public Parameter<Boolean>         useFixedLengthEncodingParam;
        public Parameter<NoDataBehEnum>   noDataBehParam;

        public override String Name
        {
            // The name comes from the node type given to the base constructor, and assignments are
            // discarded, so this node cannot be renamed through Name.
            get { return Node61850Type.ToString(); }
            set { }
        }

        public String dstMac
        {
            get { return dstMacParam.Value; }
            set { dstMacParam.Value = value; }
        }

        public Boolean useVlan
        {
            get { return useVlanParam.Value; }
            set { useVlanParam.Value = value; }
        }

        public UInt32 vlanId
        {
            get { return vlanIdParam.Value; }
            set { vlanIdParam.Value = value; }
        }

        public UInt32 appId
        {
            get { return appIdParam.Value; }
            set { appIdParam.Value = value; }
        }

        public String gooseId
        {
            get { return gooseIdParam.Value; }
            set { gooseIdParam.Value = value; }
        }

        public String cbRef
        {
            get { return cbRefParam.Value; }
            set { cbRefParam.Value = value; }
        }

        public String dsRef
        {
            get { return dsRefParam.Value; }
            set { dsRefParam.Value = value; }
        }

        public UInt32 confRev
        {
            get { return confRevParam.Value; }
            set { confRevParam.Value = value; }
        }

        public Boolean useFixedLengthEncoding
        {
            get { return useFixedLengthEncodingParam.Value; }
            set { useFixedLengthEncodingParam.Value = value; }
        }

        public NoDataBehEnum noDataBeh
        {
            get { return noDataBehParam.Value; }
            set { noDataBehParam.Value = value; }
        }

        public List<GooseInMsgItem> GooseInMsgItems
        {
            get 
            {
                // A new list is built on each read by filtering SubElements to GooseInMsgItem
                // children in their existing order; adding to or removing from the returned list
                // leaves SubElements unchanged.
                return SubElements.OfType<GooseInMsgItem>().ToList();
            }
        }

        #region //////////////////////// PROPERTIES ///////////////////////////////

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            // PathProperty is removed right after the base call, so it is not among this node's
            // entries.
            RemoveProperty(PathProperty);

			// Each entry pairs a setter, which catches a failed cast and returns false so the
			// value stays unchanged, with a getter and the value type passed as the last argument.
			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Properties_MAC_Address_Text,
				new SetValue(o =>
				{
					try { dstMac = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => dstMac),
				dstMac.GetType()));

			// appId gets two entries over one parameter; this one takes hexadecimal text, so
			// "3FFE" parses to 16382, and shows the value with ToString("X") as upper-case hex
			// without a prefix; text with a "0x" prefix or non-hex characters fails to parse and
			// the setter returns false.
			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Propertie_appId_hex_Text,
				new SetValue(o =>
				{
					try { appId = UInt32.Parse((String)(o), System.Globalization.NumberStyles.HexNumber); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => appId.ToString("X")),
				typeof(String)));
			// Decimal view of the same appId; the object must be a boxed UInt32, because unboxing
			// a boxed Int32 such as 5 to UInt32 throws and the setter then returns false.
			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Propertie_appId_dec_Text,
				new SetValue(o =>
				{
					try { appId = (UInt32)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => appId),
				appId.GetType()));

			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Properties_GooseId_Text,
				new SetValue(o =>
				{
					try { gooseId = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => gooseId),
				gooseId.GetType()));

			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Properties_CBRef_Text,
				new SetValue(o =>
				{
					try { cbRef = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => cbRef),
				cbRef.GetType()));

			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Properties_DSref_Text,
				new SetValue(o =>
				{
					try { dsRef = (String)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => dsRef),
				dsRef.GetType()));

			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Properties_ConfRev_Text,
				new SetValue(o =>
				{
					try { confRev = (UInt32)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => confRev),
				confRev.GetType()));

			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Properties_useVlan_Text,
				new SetValue(o =>
				{
					try { useVlan = (Boolean)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => useVlan),
				useVlan.GetType()));

			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Properties_valnId_Text,
				new SetValue(o =>
				{
					try { vlanId = (UInt32)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => vlanId),
				vlanId.GetType()));

			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Properties_useFixedLengthEncoding_Text,
				new SetValue(o =>
				{
					try { useFixedLengthEncoding = (Boolean)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => useFixedLengthEncoding),
				useFixedLengthEncoding.GetType()));

			AddReplaceProperty(new PropParameter(this, Resources.GooseInMsg_Properties_noDataBeh_Text,
				new SetValue(o =>
				{
					// The unboxing succeeds only for a boxed value of this enum or of its
					// underlying integer type; anything else returns false.
					try { noDataBeh = (NoDataBehEnum)(o); }
					catch { return false; }
					return true;
				}),
				new GetValue(() => noDataBeh),
				noDataBeh.GetType()));
        }

        #endregion

        private void CreateParams()
        {
            // dstMac, vlanId, appId and confRev are the only parameters here that are given a
            // Name.
            dstMacParam = CreateParameter(
                defVal: "01-0c-cd-01-00-01",
                verifyer: Veryfyers.MacAddressVerifyer);
            dstMacParam.Name = "dstMac";

            useVlanParam = CreateParameter(
                defVal: false);

            // The bounds passed are 0 and 0xffff + 1 = 65536; confRevParam below uses the same
            // bounds.
            vlanIdParam = CreateParameter(
                defVal: 0u,
                verifyer: new MinMaxVerifyer<UInt32>(0u, 0xffff + 1));
            vlanIdParam.Name = "vlanId";

            // The default 0x3ffe (16382) lies inside the bounds 0 and 0x3fff (16383) passed to the
            // verifier.
            appIdParam = CreateParameter(
                defVal: 0x3ffeu,
                verifyer: new MinMaxVerifyer<UInt32>(0u, 0x3fff));
                appIdParam.Name = "appId";

            gooseIdParam = CreateParameter(
                defVal: "goID");

            cbRefParam = CreateParameter(
                defVal: "Goose_out");

            dsRefParam = CreateParameter(
                defVal: "Goose_DataSet");

            confRevParam = CreateParameter(
                defVal: 1u,
                verifyer: new MinMaxVerifyer<UInt32>(0u, 0xffff + 1));
            confRevParam.Name = "confRev";

            useFixedLengthEncodingParam = CreateParameter(
                defVal: false);

            noDataBehParam = CreateParameter(
                defVal: NoDataBehEnum.PreviousValue);
        }

        public GooseInMsg()
            : base(Node61850Type.GooseInMsg)
        {
            // CreateParams must run before UpdateProperties, because the entries evaluate
            // dstMac.GetType() and the other getters at once, and those getters dereference the
            // parameters.
            CreateParams();
            UpdateProperties();
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var c = cidBase as CidGooseInMsg;
            // Null or any other CidBase type throws; the string passed becomes the exception
            // message, not its parameter name.
            if (c == null) throw new ArgumentException("cidBase");

            // Base data is loaded first, then each setting overwrites the constructor defaults
            // through its property setter.
            base.LoadFromCid(cidBase);
            dstMac = c.dstMac;
            useVlan = c.useVlan;
            vlanId = c.vlanId;
            appId = c.appId;
            gooseId = c.gooseId;
            cbRef = c.cbRef;
            dsRef = c.dsRef;
            confRev = c.confRev;
            useFixedLengthEncoding = c.useFixedLengthEncoding;
            // The CID stores this setting as a bool: true becomes the enum member with numeric
            // value 1, false the member with value 0.
            noDataBeh = (NoDataBehEnum)(c.noDataBeh ? 1 : 0);
        }

        public static GooseInMsg GetGooseInMsg(CidGooseInMsg cid)
        {
            // The new node already has its parameters and entries from the constructor; a null cid
            // passes the type check here but throws ArgumentException in LoadFromCid.
            var e = new GooseInMsg();
            e.LoadFromCid(cid);
            return e;
        }

        public override CidBase PackToCid()
        {
            // Packs into a new CidGooseInMsg constructed with a null argument.
            return PackToCid(new CidGooseInMsg(null));
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var c = cid as CidGooseInMsg;
            if (c == null) throw new ArgumentException();

            c.dstMac = dstMac;
            c.useVlan = useVlan;
            c.vlanId = vlanId;
            c.appId = appId;
            c.gooseId = gooseId;
            c.cbRef = cbRef;
            c.dsRef = dsRef;
            c.confRev = confRev;
            c.useFixedLengthEncoding = useFixedLengthEncoding;
            // Only DefaultValue packs as true; every other member packs as false, which
            // LoadFromCid reads back as the member with value 0.
            c.noDataBeh = noDataBeh == NoDataBehEnum.DefaultValue;
            // This node's fields are written first, then the base packs into the same object, and
            // the base's return value is what callers receive.
            return base.PackToCid(c);
        }
    }
}
