/*
 * Represents a report's RptEnabled section: a max count and the ClientLN children it bounds.
 * Lowering Max trims ClientLN children from the end, AddClientLn refuses to exceed Max, and
 * AddElement names each new ClientLN with the first free ClientLN number. Its only descriptor,
 * max, carries the same "!RptEnabled" category that Report gives its Use RptEnabled toggle.
 */
namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MementoMaster.Classes;
    using IEC61850.Cid;
    using static IEC61850.CidEnums;
    using IEC61850TreeModel.Enums;

    public class RptEnabled : UnNaming
    {
        public Parameter<uint> MaxParam;

        public uint Max
        {
            get => MaxParam.Value;
            set
            {
                if (Max == value) return;
                MaxParam.Value = value;
                // Example: with three ClientLN children, setting Max to 1 removes the last two and
                // leaves the first.
                while (SubElements.OfType<ClientLN>().Count() > value)
                {
                    var last = SubElements.OfType<ClientLN>().Last();
                    if (last == null) return;
                    last.Remove();
                }
            }
        }

        public RptEnabled() : base(Node61850Type.RptEnabled)
        {
            MaxParam = CreateParameter<uint>(1);
            Name = "ClientLN";
            UpdateProperties();
        }

        public override CidBase PackToCid()
        {
            var cidRptEnabled = new CidRptEnabled(null);
            PackToCid(cidRptEnabled);
            return cidRptEnabled;
        }

        public override void UpdateProperties()
        {
            // The list is cleared and the base is not called, so max is the only descriptor.
            PropertiesParam.Clear();
            AddReplaceProperty(new PropParameter(this, "max", o => {
                try
                {
                    Max = (uint)o;
                }
                catch { return false; }
                return true;
            }, () => Max, Max.GetType()));
            SetCategory("!RptEnabled");
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var cidRptEnabled = cid as CidRptEnabled;
            if (cidRptEnabled == null)
                throw new ArgumentException();
            cidRptEnabled.max = Max;
            return base.PackToCid(cid);
        }

        public static RptEnabled GetRptEnabled(CidRptEnabled elem)
        {
            return new RptEnabled()
            {
                Max = elem.max
            };
        }

        public void AddClientLn()
        {
            // With the default Max of 1, a second call adds nothing.
            if (SubElements.OfType<ClientLN>().Count() >= Max) return;
            AddElement(new ClientLN());
        }
        
        public override void AddElement(BaseElement61850 element)
        {
            base.AddElement(element);

            if (element is ClientLN)
            {
                // The element is already added, so its own current name also counts as taken.
                // Example: with ClientLN1 and ClientLN3 present and a blank new name, the new
                // element is named ClientLN2.
                var names = SubElements.OfType<ClientLN>().Select(x => x.Name.Trim());
                string getNextClientLnName()
                    => Enumerable.Range(1, int.MaxValue).Select(x => $"ClientLN{x}")
                    .First(item => names.All(i => i != item));
                element.Name = getNextClientLnName();
            }
        }
    }



}
