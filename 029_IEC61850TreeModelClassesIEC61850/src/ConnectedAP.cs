/*
 * Models a connected access point that refers to an IED and to one of that IED's access points.
 * When it is loaded from a CidConnectedAp, only the names are kept. OnLinkInnerObject later
 * resolves those names against the IEDs under the enclosing DevContainer and the APs under the
 * resolved IED, so the AP can only be found after the IED is linked. Packing writes the names of
 * the linked objects back, or empty strings when nothing is linked. Choosing another IED in the
 * property grid clears the AP and rebuilds the properties, so the AP choices follow the new IED.
 */
using System.Collections.Generic;
using System.Linq;
using IEC61850.Cid;
using MementoMaster;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

using Node61850Type = IEC61850TreeModel.Enums.Node61850Type;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
   public class ConnectedAP : UnNaming
   {
      /// <summary>
      /// Holds the name read from the file until linking turns it into an object reference.
      /// </summary>
      string IedName;
      string ApName;

      /// <summary>
      /// Read-only; it is set only when loading from the file and is written back by PackToCid.
      /// </summary>
      public string RedProt { get; }

      public override string Name
      {
         get { return "ConnectedAP"; }
         set { }
      }

      public override string ToString() => Name;

      Parameter<IED> ConnectedIedParam;
      public Parameter<AP> ApParam;

      public IED ConnectedIed { get { return ConnectedIedParam.Value; } set { ConnectedIedParam.Value = value; } }
      public AP Ap { get { return ApParam.Value; } set { ApParam.Value = value; } }

      protected override void OnLinkInnerObject()
      {
         // The IED is resolved first because GetAps reads ConnectedIed. A name with no match
         // leaves the reference null.
         if (ConnectedIed == null && !string.IsNullOrEmpty(IedName)) ConnectedIed = GetIeds().FirstOrDefault(x => x.Name == IedName);
         if (Ap == null && !string.IsNullOrEmpty(ApName)) Ap = GetAps().FirstOrDefault(x => x.Name == ApName);
      }

      /// <summary>
      /// Looks up the current references again by name among the objects now in the tree. A name
      /// that is no longer present sets the reference to null.
      /// </summary>
      public void LinkByPreviousAPInnerObject()
      {
         if (ConnectedIed != null) ConnectedIed = GetIeds().FirstOrDefault(x => x.Name == ConnectedIed.Name);
         if (Ap != null) Ap = GetAps().FirstOrDefault(x => x.Name == Ap.Name);
      }

      public ConnectedAP(bool isNew = false) : base(Node61850Type.ConnectedAP)
      {
         ConnectedIedParam = CreateParameter<IED>();
         ApParam = CreateParameter<AP>();
         // A new node starts with one PhysConn child. Loading from the file passes false, so no
         // child is added here.
         if (isNew) AddElement(new PhysConn(true));
         UpdateProperties();
      }

      public override void ElementRemoving(BaseElement61850 node)
      {
         base.ElementRemoving(node);
         // Only AP removals matter here, and the link is dropped only when the removed AP is the
         // linked one.
         if (!(node is AP)) return;
         if (Ap == (AP)node) Ap = null;
      }

      public ConnectedAP(CidConnectedAp elem) : this(false)
      {
         IedName = elem.iedName;
         ApName = elem.apName;
         Desc = elem.desc;
         RedProt = elem.redProt;
      }
      public static ConnectedAP GetConnectedAP(CidConnectedAp elem)
      {
         if (elem == null) return null;
         var cap = new ConnectedAP(elem);
         return cap;
      }


      public override void UpdateProperties()
      {
         base.UpdateProperties();
         
         // UpdateProperties runs in finally, even when the cast fails, so the ApName choice list
         // always reflects the current IED.
         AddReplaceProperty(new PropParameter(this, "IedName", o => { try { ConnectedIed = (IED)o; Ap = null; } catch { return false; } finally { UpdateProperties(); } return true; }, () => ConnectedIed, typeof(IED)) { GetValues = () => GetIeds().Cast<object>().ToList() });
         AddReplaceProperty(new PropParameter(this, "ApName", o => { try { Ap = (AP)o; } catch { return false; } return true; }, () => Ap, typeof(AP)) { GetValues = () => GetAps().Cast<object>().ToList() });
         OnPropChanged();
      }

      List<IED> GetIeds()
      {
         var dev = this.GetParent<DevContainer>();
         return dev != null ? dev.SubElements.OfType<IED>().ToList() : new List<IED>();
      }
      List<AP> GetAps()
      {
         return ConnectedIed != null ? ConnectedIed.SubElements.OfType<AP>().ToList() : new List<AP>();
      }

      #region cid
      public override CidBase PackToCid()
      {
         CidConnectedAp cap = new CidConnectedAp(null);
         return PackToCid(cap);
      }

      public override CidBase PackToCid(CidBase cid)
      {
         CidConnectedAp cap = cid as CidConnectedAp;
         if (cap == null) throw new System.ArgumentException();
         
         cap.iedName = ConnectedIed != null ? ConnectedIed.Name : "";
         cap.apName = Ap != null ? Ap.Name : "";
         // RedProt is passed through unchanged from the loaded file.
         cap.redProt = RedProt;

         return base.PackToCid(cid);
      }
      #endregion
   }
}
