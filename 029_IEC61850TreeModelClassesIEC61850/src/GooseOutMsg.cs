/*
 * Describes one outgoing GOOSE message: destination MAC, VLAN use, priority and id, appId,
 * gooseId, the control block and data set it publishes, configuration revision, send periods,
 * network interface and an encoding flag. Every value lives in a Parameter and is exposed to the
 * editor through UpdateProperties. The control block and data set are object references, so they
 * travel through CID files as names. LoadFromCid stores the names, OnLinkInnerObject later
 * resolves them through GetCbs and GetDSs, and PackToCid writes the names of the resolved objects
 * back. The data set list depends on the chosen control block, so the control block is resolved
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEC61850TreeModel.Enums;
using IEC61850.Cid;
using IEC61850.Types;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class GooseOutMsg : BaseElement61850
    {
        public MementoMaster.Classes.Parameter<string> dstMacParam;
        public MementoMaster.Classes.Parameter<bool> useVlanParam;
        public MementoMaster.Classes.Parameter<uint> vlanPriorityParam;
        public MementoMaster.Classes.Parameter<uint> vlanIdParam;
        public MementoMaster.Classes.Parameter<uint> appIdParam;
        public MementoMaster.Classes.Parameter<string> gooseIdParam;
        /// <summary>
        /// Holds the control block name read by LoadFromCid until OnLinkInnerObject can look up the
        /// object. It is not cleared after linking and is not written by PackToCid.
        /// </summary>
        private string cbRefName;
        public MementoMaster.Classes.Parameter<tControl> cbRefParam;
        /// <summary>
        /// Holds the data set name read by LoadFromCid; OnLinkInnerObject resolves it against
        /// GetDSs in the same way as cbRefName.
        /// </summary>
        private string dsName;
        public MementoMaster.Classes.Parameter<DS> dataSetNameParam;
        public MementoMaster.Classes.Parameter<uint> confRevParam;
        public MementoMaster.Classes.Parameter<uint> minSendPeriodParam;
        public MementoMaster.Classes.Parameter<uint> maxSendPeriodParam;
        public MementoMaster.Classes.Parameter<uint> networkInterfaceParam;
        public MementoMaster.Classes.Parameter<bool> useFixedLengthEncodingParam;
        

        /// <summary>
        /// Reports the node type name; assignments are discarded, so the name cannot be edited.
        /// </summary>
        public override string Name
        {
            get
            {
                return Node61850Type.ToString();
            }
            set
            {
                return;
            }
        }

        public string dstMac { get { return dstMacParam.Value; } set { dstMacParam.Value = value; } }
        public bool useVlan { get { return useVlanParam.Value; } set { useVlanParam.Value = value; } }
        public uint vlanPriority { get { return vlanPriorityParam.Value; } set { vlanPriorityParam.Value = value; } }
        public uint vlanId { get { return vlanIdParam.Value; } set { vlanIdParam.Value = value; } }
        public uint appId { get { return appIdParam.Value; } set { appIdParam.Value = value; } }
        public string gooseId { get { return gooseIdParam.Value; } set { gooseIdParam.Value = value; } }
        public tControl cbRef { get { return cbRefParam.Value; } set { cbRefParam.Value = value; } }
        public DS dataSetName { get { return dataSetNameParam.Value; } set { dataSetNameParam.Value =value; } }
        public uint confRev { get { return confRevParam.Value; } set { confRevParam.Value = value; } }
        public uint minSendPeriod { get { return minSendPeriodParam.Value; } set { minSendPeriodParam.Value = value; } }
        public uint maxSendPeriod { get { return maxSendPeriodParam.Value; } set { maxSendPeriodParam.Value = value; } }
        public uint networkInterface { get { return networkInterfaceParam.Value; } set { networkInterfaceParam.Value = value; } }
        public bool useFixedLengthEncoding { get { return useFixedLengthEncodingParam.Value; } set { useFixedLengthEncodingParam.Value = value; } }

        /// <summary>
        /// Registers one editable property per parameter. Each setter casts the incoming object; a
        /// wrong type makes the cast throw, the catch turns that into a false result, and no
        /// assignment happens. The declared type comes from the current value's GetType. Because of
        /// this, dstMac and gooseId must not be null when this runs; the constructor gives both
        /// non-null defaults.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();

            AddReplaceProperty(new PropParameter(this, "dstMac",
                new SetValue(o =>
                {
                    try { dstMac = (string)o; }
                    catch { return false; }
                    return true;
                }),
                new GetValue(() => { return dstMac; }), dstMac.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "useVlan",
                new SetValue(o =>
                {
                    try { useVlan = (bool)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return useVlan; }), useVlan.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "vlanPriority",
                new SetValue(o =>
                {
                    // Unboxing needs an exact uint. A boxed int 5 makes the cast throw and the
                    // setter return false, so editors must supply uint values.
                    try {vlanPriority = (uint)o;}
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return vlanPriority; }), vlanPriority.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "vlanId",
                new SetValue(o =>
                {
                    try { vlanId = (uint)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return vlanId; }), vlanId.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "appId",
                new SetValue(o =>
                {
                    try
                    {
                        appId = (uint)o;
                    }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return appId; }), appId.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "gooseId",
                new SetValue(o =>
                {
                    try
                    {
                        gooseId = (string)o;
                    }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return gooseId; }), gooseId.GetType(), false));

            // Declared as typeof(tControl) because cbRef may be null and then has no runtime type
            // to ask. GetValues gives the editor its choice list, built from GetCbs on each
            // request.
            AddReplaceProperty(new PropParameter(this, "cbRef",
                new SetValue(o =>
                {
                    try
                    {
                       cbRef=(tControl)o;
                    }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return cbRef; }), typeof(tControl), false)
                { GetValues = () =>
                    {
                        return GetCbs().Cast<object>().ToList();
                    }
                });


            // Exposed under the name dataSet while the member is dataSetName. Its choice list is
            // rebuilt from GetDSs on each request, so it follows whatever cbRef is selected at
            // that moment.
            AddReplaceProperty(new PropParameter(this, "dataSet",
                new SetValue(o =>
                {
                    try
                    {
                        dataSetName =(DS)o;
                    }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return dataSetName; }), typeof(DS), false)
                {
                    GetValues = () =>
                    {
                        return GetDSs().Cast<object>().ToList();
                    }
                });

            AddReplaceProperty(new PropParameter(this, "confRev",
                new SetValue(o =>
                {
                    try
                    {
                        confRev = (uint)o;
                    }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return confRev; }), confRev.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "minSendPeriod",
                new SetValue(o =>
                {
                    try { minSendPeriod = (uint)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return minSendPeriod; }), minSendPeriod.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "maxSendPeriod",
                new SetValue(o =>
                {
                    try { maxSendPeriod = (uint)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return maxSendPeriod; }), maxSendPeriod.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "networkInterface",
                new SetValue(o =>
                {
                    try { networkInterface = (uint)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return networkInterface; }), networkInterface.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "useFixedLengthEncoding",
                new SetValue(o =>
                {
                    try { useFixedLengthEncoding = (bool)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return useFixedLengthEncoding; }), useFixedLengthEncoding.GetType(), false));
        }

        /// <summary>
        /// Collects every descendant of the owning IED whose node type is GSEControl. Without an
        /// IED it returns an empty list rather than null.
        /// </summary>
        public List<tControl> GetCbs()
        {
            if (IED != null)
                return IED.GetAllSubElements().Where(x => x.Node61850Type == Node61850Type.GSEControl).Cast<tControl>().ToList();
            else
                return new List<tControl>();
        }

        /// <summary>
        /// Looks for data sets under the AnyLN parent of the selected control block. With no cbRef,
        /// or a cbRef that has no AnyLN parent, the list is empty. The data set choice is therefore
        /// only filled once a control block is set.
        /// </summary>
        public List<DS> GetDSs()
        {
            if (cbRef != null)
            {
                var anyLn = cbRef.GetParent<AnyLN>();
                if (anyLn != null) return anyLn.GetAllSubElements<DS>().ToList();
            }
            return new List<DS>();
        }

        /// <summary>
        /// Turns the stored names into objects. A reference that is already set, or a name that is
        /// null or empty, is left alone. Otherwise the first candidate whose Name matches wins, and
        /// no match leaves the reference null. cbRef must be resolved before the data set because
        /// GetDSs searches below cbRef's AnyLN. If cbRefName is set and cbRef is still null,
        /// swapping the two steps would search an empty list and leave dataSetName null.
        /// </summary>
        protected override void OnLinkInnerObject()
        {
            if (cbRef == null && !String.IsNullOrEmpty(cbRefName))
                cbRef = GetCbs().FirstOrDefault(x => x.Name == cbRefName);
            if (dataSetName == null && !String.IsNullOrEmpty(dsName))
                dataSetName = GetDSs().FirstOrDefault(x => x.Name == dsName);
        }

        /// <summary>
        /// All parameters must exist before UpdateProperties reads them, so it runs last.
        /// </summary>
        public GooseOutMsg() : base(Node61850Type.GooseOutMsg)
        {
            dstMacParam = CreateParameter("01-0c-cd-01-00-01", new MacAddressVerifyer());
            dstMacParam.Name = "dstMac";
            useVlanParam = CreateParameter(false);
            vlanPriorityParam = CreateParameter<uint>(0);
            // Range checks are vlanId 0 to 65536, appId 0 to 16383, and both send periods 100 to
            // 65000 with 100 as the default. What happens to an out-of-range value is decided by
            // the verifier.
            vlanIdParam = CreateParameter<uint>(0, new MinMaxVerifyer<uint>(0, 65536));
            vlanIdParam.Name = "vlanId";
            appIdParam = CreateParameter<uint>(0, new MinMaxVerifyer<uint>(0, 16383));
            appIdParam.Name = "appId";
            gooseIdParam = CreateParameter("");
            cbRefParam = CreateParameter<tControl>(null);
            dataSetNameParam = CreateParameter<DS>(null);
            confRevParam = CreateParameter<uint>(0);
            minSendPeriodParam = CreateParameter<uint>(100, new MinMaxVerifyer<uint>(100, 65000));
            minSendPeriodParam.Name = "minSendPeriod";
            maxSendPeriodParam = CreateParameter<uint>(100, new MinMaxVerifyer<uint>(100, 65000));
            maxSendPeriodParam.Name = "maxSendPeriod";
            networkInterfaceParam = CreateParameter<uint>(0);
            useFixedLengthEncodingParam = CreateParameter(false);
            UpdateProperties();
        }


        /// <summary>
        /// Returns the message with names stored but references unset; they stay null until
        /// OnLinkInnerObject runs on the node in its tree.
        /// </summary>
        public static GooseOutMsg GetGooseOutMsg(CidGooseOutMsg cid)
        {
            var msg = new GooseOutMsg();
            msg.LoadFromCid(cid);
            return msg;
        }

        /// <summary>
        /// Rejects anything but a CidGooseOutMsg before touching state. It then loads base fields,
        /// copies scalar values directly, and keeps the two references as names only.
        /// </summary>
        public override void LoadFromCid(CidBase cidBase)
        {
            var msg = cidBase as CidGooseOutMsg;

            if (msg == null) throw new ArgumentException("cidBase");

            base.LoadFromCid(msg);
            dstMac = msg.dstMac;
            useVlan = msg.useVlan;
            vlanPriority = msg.vlanPriority;
            vlanId = msg.vlanId;
            appId = msg.appId;
            gooseId = msg.gooseId;
            // Only the name is kept. GetCbs needs the IED tree, so the lookup is left to
            // OnLinkInnerObject.
            cbRefName = msg.cbRef;
            dsName = msg.dataSetName;
            confRev = msg.confRev;
            minSendPeriod = msg.minSendPeriod;
            maxSendPeriod = msg.maxSendPeriod;
            networkInterface = msg.networkInterface;
            useFixedLengthEncoding = msg.useFixedLengthEncoding;
        }

        public override IEC61850.Cid.CidBase PackToCid()
        {
            return PackToCid(new CidGooseOutMsg(null));
        }

        /// <summary>
        /// Writes every value back. A reference that is null is written as an empty string.
        /// </summary>
        public override CidBase PackToCid(CidBase cid)
        {
            CidGooseOutMsg msg = cid as CidGooseOutMsg;
            if (msg == null) throw new ArgumentException();

            msg.dstMac = dstMac;
            msg.useVlan = useVlan;
            msg.vlanPriority = vlanPriority;
            msg.vlanId = vlanId;
            msg.appId = appId;
            msg.gooseId = gooseId;
            msg.cbRef = cbRef == null ? "" : cbRef.Name;
            msg.dataSetName = dataSetName == null ? "" : dataSetName.Name;
            msg.confRev = confRev;
            msg.minSendPeriod = minSendPeriod;
            msg.maxSendPeriod = maxSendPeriod;
            msg.networkInterface = networkInterface;
            msg.useFixedLengthEncoding = useFixedLengthEncoding;
            return base.PackToCid(msg);
        }

    }
}
