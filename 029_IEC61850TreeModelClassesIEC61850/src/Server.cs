/*
 * Represents the server node. It adds no path segment of its own, carries a Timeout parameter that
 * defaults to 30, and packs into CidServer. With isNew set, the constructor seeds an
 * Authentication child and one logical device through AddLD. The CID constructor passes false, so
 * nothing is seeded and only desc and timeout are copied.
 */
using System;
using System.Linq;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class Server : UnNaming
    {

        public Parameter<uint> TimeoutParam;
        public override string Path
        {
            // Returns the parent's path unchanged, or an empty string when there is no parent, so
            // the server level never shows in paths.
            get { return Parent != null ? Parent.Path : ""; }
        }
        public uint Timeout
        {
            get { return TimeoutParam.Value; }
            set { TimeoutParam.Value = value; }
        }
        public override string Name
        {
            get { return "Srv"; }
            set {}
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "Timeout",
                o =>
                {
                    try
                    {
                        Timeout = (uint)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => Timeout,
                Timeout.GetType()
            ));

            SetCategory("!Server");
        }

        public Server(bool isNew = false) : base(Node61850Type.Server)
        {
            TimeoutParam = CreateParameter<uint>(30);
            if (isNew)
            {
                AddElement(new Authentication()
                {
                    Name = "Authentication"
                });
                AddLD();
            }
            UpdateProperties();
        }

        public LogicalDevice AddLD(string inst = "")
        {
            
            // A null or empty inst falls back to "PROT".
            var newInst = !string.IsNullOrEmpty(inst) ? inst : "PROT";
            // Only direct child logical devices are checked. When the name is taken, the smallest
            // number from 1 that gives an unused name is appended: with PROT and PROT1 present,
            // the result is PROT2.
            if(SubElements.OfType<LogicalDevice>().Any(ld => ld.Inst == newInst))
                newInst += Enumerable.Range(1, int.MaxValue)
                    .FirstOrDefault(x => SubElements.OfType<LogicalDevice>()
                        .All(ld => ld.Inst != newInst + x)).ToString();
            
            var ld = new LogicalDevice(newInst);

            // Builds an LN from the library's first LLN0 type. If CreateLN returns null, the
            // device is added without it.
            var elem = IEC61850StructureBuilder.CreateLN(ld, Lib61850.Library.LnTypes.FirstOrDefault(x => x.LnClass == "LLN0"));
            if (elem != null)
                ld.AddElement(elem);
            // The device name follows the final instance name, including any appended number.
            ld.Name = ld.Inst;
            AddElement(ld);
            return ld;
        }

        public Server(CidServer elem)
            : this(false)
        {
            Desc = elem.desc;
            Timeout = elem.timeout;
        }

        public static Server GetServer(CidServer elem)
        {
            return new Server(elem);
        }

        public override CidBase PackToCid()
        {
            return PackToCid(new CidServer());
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidServer;
            if (item == null) throw new ArgumentException();
            item.timeout = Timeout;
            return base.PackToCid(item);
        }
    }
}
