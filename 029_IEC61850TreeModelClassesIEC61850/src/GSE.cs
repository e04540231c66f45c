/*
 * Models a GSE entry that ties a control block to a logical device by instance and control block
 * name. An instance built with isNew gets Address, MinTime (Value 4) and MaxTime (Value 2000)
 * children. The CID constructor copies ldInst, cbName and desc instead. GetCbs offers the
 * GseControl nodes of the linked device, and PackToCid accepts only a CidGse before handing it to
 * the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEC61850TreeModel.Enums;
using IEC61850.Cid;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class GSE : ControlBlock
    {
        

        /// <summary>
        /// Always reports "GSE"; assignments are discarded.
        /// </summary>
        public override string Name
        {
            get
            {
                return "GSE";
            }
            set
            {
                return;
            }
        }

        public GSE(bool isNew = false) : base(Node61850Type.GSE)
        {
            if (isNew)
            {

                AddElement(new Address(true));
                AddElement(new MinTime() { Value = 4 });
                AddElement(new MaxTime() { Value = 2000 });
            }
        }

        public GSE(CidGse elem) : this(false)
        {
            LdInst = elem.ldInst;
            CbName = elem.cbName;
            Desc = elem.desc;

        }

        /// <summary>
        /// Returns null for a null element instead of throwing.
        /// </summary>
        public static GSE GetGSE(CidGse elem)
        {
            if (elem == null) return null;
            else
            {
                GSE gse = new GSE(elem);
                return gse;
            }
        }

        public override List<tControl> GetCbs()
        {
            if (Ld != null)
                return Ld.GetAllSubElements<GseControl>().Cast<tControl>().ToList();
            else
                return new List<tControl>();
        }

        public override IEC61850.Cid.CidBase PackToCid()
        {
            var cidBase = new CidGse(null);
            return PackToCid(cidBase);
        }

        public override IEC61850.Cid.CidBase PackToCid(CidBase cid)
        {
            var g = cid as CidGse;
            if (g == null) throw new ArgumentException();
            return base.PackToCid(cid);
        }
    }
}
