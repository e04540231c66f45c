/*
 * Holds the enable flag of the GOOSE subscriber section in a Parameter that defaults to false, and
 * moves it to and from a CidGooseSubscriber. A subscriber created with isNew starts with one
 * GooseInMsg child. One built by GetGooseSubscriber starts without it.
 */
using System;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using static IEC61850.CidEnums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class GooseSubscriber : BaseElement61850
    {
        public MementoMaster.Classes.Parameter<bool> isEnabledParam;

        

        /// <summary>
        /// Always the node type name; assignments have no effect.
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

        public bool isEnabled
        {
            get
            {
                return isEnabledParam.Value;
            }

            set
            {
                isEnabledParam.Value = value;
            }
        }

        /// <summary>
        /// Non-bool values make the cast throw; the setter catches this and returns false.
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
        /// The child is added before the parameter is created, but isEnabledParam must still exist
        /// before UpdateProperties reads isEnabled.
        /// </summary>
        public GooseSubscriber(bool isNew = false) : base(Node61850Type.GooseSubscriber)
        {
            if (isNew)
                AddElement(new GooseInMsg());
            isEnabledParam = CreateParameter(false);
            UpdateProperties();
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var sub = cidBase as CidGooseSubscriber;
            // Checks the type before the base load, so a wrong object throws without changing the
            // node.
            if (sub == null) throw new ArgumentException("cid");
            base.LoadFromCid(cidBase);
            isEnabled = sub.isEnabled;
        }

        public static GooseSubscriber GetGooseSubscriber(CidGooseSubscriber cid)
        {
            // Uses the default constructor, so no GooseInMsg child is added here.
            var sub = new GooseSubscriber();
            sub.LoadFromCid(cid);
            return sub;
        }

        public override IEC61850.Cid.CidBase PackToCid()
        {
            var cid = new CidGooseSubscriber(null);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidGooseSubscriber sub = cid as CidGooseSubscriber;
            if (sub == null) throw new ArgumentException();
            sub.isEnabled = isEnabled;
            return base.PackToCid(sub);
        }
    }
}
