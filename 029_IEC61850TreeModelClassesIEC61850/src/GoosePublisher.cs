/*
 * Holds the enable flag of the GOOSE publisher section and moves it to and from a
 * CidGoosePublisher. The flag lives in a Parameter that defaults to false. The editor sees it
 * through UpdateProperties, and LoadFromCid and PackToCid let the base class handle shared fields
 * around it.
 */
using System;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using static IEC61850.CidEnums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class GoosePublisher : BaseElement61850
    {
        public MementoMaster.Classes.Parameter<bool> isEnabledParam;

        

        /// <summary>
        /// Fixed to the node type name; set is ignored.
        /// </summary>
        public override string Name
        {
            get { return Node61850Type.ToString(); }
            set { return; }
        }

        public bool isEnabled
        {
            get { return isEnabledParam.Value; }
            set { isEnabledParam.Value = value; }
        }

        /// <summary>
        /// A value that is not a bool makes the cast throw, and the setter returns false instead of
        /// letting the exception escape.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();

            AddReplaceProperty(new PropParameter(this, "isEnabled",
                                                new SetValue(o =>
                                                {
                                                    try { isEnabled = (bool)o; }
                                                    catch { return false; }
                                                    return true;
                                                }), new GetValue(() => { return isEnabled; }), isEnabled.GetType(), false));
          
        }

        /// <summary>
        /// The parameter must exist before UpdateProperties reads isEnabled.
        /// </summary>
        public GoosePublisher() : base(Node61850Type.GoosePublisher)
        {
            isEnabledParam = CreateParameter(false);
            UpdateProperties();
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var pub = cidBase as CidGoosePublisher;
            // The type is checked before the base loads anything, so a wrong CID object throws
            // without changing this node.
            if (pub == null) throw new ArgumentException("cid");
            base.LoadFromCid(cidBase);
            isEnabled = pub.isEnabled;
        }

        public static GoosePublisher GetGoosePublisher(CidGoosePublisher cid)
        {
            var pub = new GoosePublisher();
            pub.LoadFromCid(cid);
            return pub;
        }

        public override IEC61850.Cid.CidBase PackToCid()
        {
            var cid = new CidGoosePublisher(null);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidGoosePublisher pub = cid as CidGoosePublisher;

            if (pub == null) throw new ArgumentException();
            pub.isEnabled = isEnabled;
            return base.PackToCid(pub);
        }
        
    }
}
