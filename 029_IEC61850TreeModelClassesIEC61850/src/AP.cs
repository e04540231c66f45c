using System;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Access point of an IED. It holds the Server (or a ServerAt pointing at the access point
    /// that owns one), the Services and LNs; its path is the parent's path, so it adds no segment.
    /// </summary>
    public class AP : UnNaming
    {
        public Parameter<bool> RouterParam;
        public Parameter<bool> ClockParam;

        public bool Router { get { return RouterParam.Value; } set { RouterParam.Value = value; } }
        public bool Clock { get { return ClockParam.Value; } set { ClockParam.Value = value; } }

        public override string Path
        {
            get { return Parent != null ? Parent.Path : ""; }
        }

        public override string ToString() => Name;

        /// <summary>
        /// With isSettingsApply the access point is made ready for use: it is named AP1 and gets a
        /// new Server (with its first logical device). Otherwise it starts empty, as when loaded.
        /// </summary>
        public AP(bool isSettingsApply = false) : base(Node61850Type.AP)
        {
            RouterParam = CreateParameter(false);
            ClockParam = CreateParameter(false);
            if (isSettingsApply)
            {
                Name = "AP1";
                AddElement(new Server(true));
            }
            UpdateProperties();
        }

        public AP(CidAccessPoint elem) : this(false)
        {
            Name = elem.name;
            Desc = elem.desc;
            Router = elem.router;
            Clock = elem.clock;
        }

        public static AP GetAp(CidAccessPoint elem)
        {
            return elem == null ? null : new AP(elem);
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "Name", o => { try { Name = (string)o; } catch { return false; } return true; }, () => Name, typeof(string)));
            AddReplaceProperty(new PropParameter(this, "Router", o => { try { Router = (bool)o; } catch { return false; } return true; }, () => Router, typeof(bool)));
            AddReplaceProperty(new PropParameter(this, "Clock", o => { try { Clock = (bool)o; } catch { return false; } return true; }, () => Clock, typeof(bool)));
        }

        public override CidBase PackToCid()
        {
            return PackToCid(new CidAccessPoint());
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidAccessPoint;
            if (item == null) throw new ArgumentException();
            item.name = Name;
            item.router = Router;
            item.clock = Clock;
            return base.PackToCid(item);
        }
    }
}
