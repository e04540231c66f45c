/*
 * Abstract base for references to a logical device and a control block. Names loaded from the file
 * are resolved in OnLinkInnerObject, with Ld resolved before Cb. CanLinkInner delays that linking
 * until the enclosing ConnectedAP, and its ServerAt if there is one, have linked their own
 * references. Logical devices are found through the connected AP's Server, or through a ServerAt
 * that points at another AP. Derived types supply the control block candidates by overriding
 * GetCbs.
 */
using System.Collections.Generic;
using System.Linq;

using IEC61850.Cid;

using MementoMaster;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

using IEC61850TreeModel.Enums;

using Node61850Type = IEC61850TreeModel.Enums.Node61850Type;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
   public abstract class ControlBlock : UnNaming
   {
      protected string LdInst;
      public Parameter<LogicalDevice> LdParam;

      protected string CbName;
      public Parameter<tControl> CbParam;

      public LogicalDevice Ld { get { return LdParam.Value; } set { LdParam.Value = value; } }
      public tControl Cb { get { return CbParam.Value; } set { CbParam.Value = value; } }

      public ControlBlock(Node61850Type nt)
         : base(nt)
      {
         LdParam = CreateParameter<LogicalDevice>();
         CbParam = CreateParameter<tControl>();
         UpdateProperties();
      }
      protected override void OnLinkInnerObject()
      {
         // The logical device is matched by Inst and the control block by Name. A name with no
         // match leaves the reference null.
         if (Ld == null && !string.IsNullOrEmpty(LdInst)) Ld = GetLDs().FirstOrDefault(x => x.Inst == LdInst);
         if (Cb == null && !string.IsNullOrEmpty(CbName)) Cb = GetCbs().FirstOrDefault(x => x.Name == CbName);
      }

      public override bool CanLinkInner
      {
         get
         {
            // Without a ConnectedAP parent, linking may go ahead at once. Otherwise it waits
            // because GetLDs follows cap.Ap and serverAt.Ap, which must already be resolved.
            var cap = this.GetParent<ConnectedAP>();
            if (cap != null)
            {
               if (!cap.IsLinkedInner) return false;
               var server = cap.Ap?.SubElements.OfType<ServerAt>().FirstOrDefault();
               if (server != null && !server.IsLinkedInner) return false;
            }
            return true;
         }
      }

      public override void UpdateProperties()
      {
         base.UpdateProperties();
         
         AddReplaceProperty(new PropParameter(this, "LdInst", o => { try { Ld = (LogicalDevice)o; } catch { return false; } return true; }, () => Ld, typeof(LogicalDevice)) { GetValues = () => GetLDs().Cast<object>().ToList() });
         AddReplaceProperty(new PropParameter(this, "CbName", o => { try { Cb = (tControl)o; } catch { return false; } return true; }, () => Cb, typeof(tControl)) { GetValues = () => GetCbs().Cast<object>().ToList() });
      }
      public IEnumerable<LogicalDevice> GetLDs()
      {
         var cap = this.GetParent<ConnectedAP>();

		 if (cap != null && cap.Ap != null)
		 {
			// An AP with its own Server yields every logical device beneath it. Otherwise a
			// ServerAt redirects to the AP it names. If neither applies, the result is an empty
			// list.
			var server = cap.Ap.SubElements.FirstOrDefault(x => x is Server);
            if (server != null) return cap.Ap.GetAllSubElements<LogicalDevice>();
			var serverAt = cap.Ap.SubElements.OfType<ServerAt>().FirstOrDefault();
			if (serverAt != null && serverAt.Ap != null) return serverAt.Ap.GetAllSubElements<LogicalDevice>();
		 }
         return new List<LogicalDevice>();
      }
      public virtual List<tControl> GetCbs()
      {
         return null;
      }

      #region cid
      public override CidBase PackToCid(CidBase cid)
      {
         CidControlBlock cbb = cid as CidControlBlock;
         if (cbb == null) throw new System.ArgumentException();
         
         // An unlinked reference is written as an empty string.
         cbb.ldInst = Ld != null ? Ld.Inst : "";
         cbb.cbName = Cb != null ? Cb.Name : "";

         return base.PackToCid(cid);
      }
      #endregion
   }
}
