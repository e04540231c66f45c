/*
 * Links an element inside an IED to an access point that has a Server child. The AP name read from
 * CID waits in ApName until OnLinkInnerObject resolves it to an AP object. The editable property
 * offers only those access points, and packing writes the linked AP's name back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class ServerAt : UnNaming
    {
        /// <summary>
        /// Name as read from CID. PackToCid does not use it and writes only the resolved Ap's name.
        /// </summary>
        public string ApName;
        public Parameter<AP> ApParam;
        public override string Path
        {
            get { return Parent != null ? Parent.Path : ""; }
        }

        public AP Ap
        {
            get { return ApParam.Value; }
            set { ApParam.Value = value; }
        }

        public override string Name
        {
            get { return "ServerAt"; }
            set {}
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "ApName",
                o =>
                {
                    try
                    {
                        Ap = (AP)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => Ap,
                typeof(AP)
            )
            {
                // The editor's choice list comes from GetAps, so it holds only access points that
                // contain a Server.
                GetValues = () => GetAps().Cast<object>().ToList()
            });
        }
        protected override void OnLinkInnerObject()
        {
            // An empty ApName leaves Ap unchanged. A name that matches no AP sets Ap to null.
            if (!string.IsNullOrEmpty(ApName))
                Ap = GetAps().FirstOrDefault(x => x.Name == ApName);
        }

        List<AP> GetAps()
        {
            // Without an IED the list is empty, so both the lookup and the choice list find
            // nothing.
            return IED != null
                ? IED.GetAllSubElements<AP>().Where(x => x.SubElements.Any(el => el is Server)).ToList()
                : new List<AP>();
        }

        public ServerAt() : base(Node61850Type.ServerAt)
        {
            ApParam = CreateParameter<AP>();
            UpdateProperties();
        }

        public ServerAt(CidServerAt elem)
            : this()
        {
            Desc = elem.desc;
            ApName = elem.apName;
        }

        public static ServerAt GetServerAt(CidServerAt elem)
        {
            var res = new ServerAt(elem);
            return res;
        }
        public override CidBase PackToCid()
        {
            var cid = new CidServerAt();
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidServerAt;
            if (item == null) throw new ArgumentException();
            // With no linked AP, the packed apName is an empty string.
            item.apName = Ap != null ? Ap.Name : "";
            return base.PackToCid(item);
        }
    }
}
