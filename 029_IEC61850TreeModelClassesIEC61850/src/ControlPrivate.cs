/*
 * Describes a control signal as a LinkPrivate node with a ControlTypes value. LoadFromCid parses
 * the file's type string without regard to case and derives the object type from it: SPCSO1 and
 * SPCSO2 map to CONTROL_SPCSO, DPCSO2 maps to CONTROL_DPCSO, and anything else maps to
 * STATUS_INTSTATE. OnRecalcParams works the other way, setting TypeControl from the object type
 * and the linked attribute's DO, then recomputing Index and SubIndex inside the DevContainer's
 * collection for that type. OnLinkExternObject uses those indexes to find the object again.
 */
using IEC61850.Cid;
using static IEC61850.CidEnums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
   public class ControlPrivate : LinkPrivate
   {
      public Parameter<ControlTypes> TypeControlParam;

      public ControlTypes TypeControl
      {
         get { return TypeControlParam.Value; }
         set { TypeControlParam.Value = value; }
      }

      public ControlPrivate() : base(Enums.Node61850Type.Control)
      {
         CreateParams();
         UpdateProperties();
      }
      public void CreateParams()
      {
         TypeControlParam = CreateParameter(ControlTypes.UNDEFINED);
      }
      internal static BaseElement61850 GetControlPrivate(CidControlPrivate cidControl)
      {
         var cp = new ControlPrivate();
         cp.LoadFromCid(cidControl);
         return cp;
      }
      public override void LoadFromCid(CidBase cid)
      {
         var ctrl = cid as CidControlPrivate;
         if (ctrl == null) throw new System.ArgumentException("cid");
         base.LoadFromCid(cid);
         
         ControlTypes ct;
         // An unparsable string leaves TypeControl at its current value, which is UNDEFINED for a
         // new node, and that falls through to the default case.
         if (System.Enum.TryParse<ControlTypes>(ctrl.type, true, out ct)) TypeControl = ct;
         switch (TypeControl)
         {
            case ControlTypes.SPCSO1:
            case ControlTypes.SPCSO2: Type = ObjectTypesEnum.CONTROL_SPCSO;
               break;
            case ControlTypes.DPCSO2: Type = ObjectTypesEnum.CONTROL_DPCSO;
               break;
            default: Type = ObjectTypesEnum.STATUS_INTSTATE; break;
         }
      }

      protected override void OnRecalcParams()
      {
         if (Attribute == null) return;
         // SubIndex is reset first, so it stays -1 when there is no object collection.
         SubIndex = -1;

         var __DO = Attribute.GetParent<DO>();
         if (__DO != null)
         {
            // STATUS_INTSTATE gives DPCSO1 and CONTROL_DPCSO gives DPCSO2. Any other type uses the
            // DO's SPCSO flags, and a DO matching neither flag removes this node.
            if (Type == ObjectTypesEnum.STATUS_INTSTATE) TypeControl = ControlTypes.DPCSO1;
            else if (Type == ObjectTypesEnum.CONTROL_DPCSO) TypeControl = ControlTypes.DPCSO2;
            else
               if (__DO.IsSPCSO1) TypeControl = ControlTypes.SPCSO1;
               else if (__DO.IsSPCSO2) TypeControl = ControlTypes.SPCSO2;
               else Remove();
            Path = __DO.Name;
         }

         var objs = GetObjList();
         if (objs != null)
         {
            Index = objs.Index(ObjectValue);
            SubIndex = objs.SubIndex(ObjectValue);
         }
      }

      ObjectCollection GetObjList()
      {
         var dev = this.GetParent<DevContainer>();
         if (dev == null) return null;
         return dev.GetObjects(Type);
      }

      protected override void OnLinkExternObject()
      {
         var objs = GetObjList();
         if (objs != null)
         {
            // When the stored indexes no longer point at an object, ObjectValue is cleared below.
            var val = objs.GetObject(Index, SubIndex);
            if (val != null)
            {
               ObjectValue = val;
               return;
            }
         }
         ObjectValue = null;
      }

      #region cid
      public override CidBase PackToCid()
      {
         return PackToCid(new CidControlPrivate(null));
      }
      public override CidBase PackToCid(CidBase cid)
      {
         var cp = cid  as CidControlPrivate;
         if (cp == null) throw new System.ArgumentException();
         
         base.PackToCid(cp);
         // The type is written as the enum name, which LoadFromCid can parse back.
         cp.type = TypeControl.ToString();
         return cp;
      }
      #endregion
      
      public override string ToString()
      {
         return string.Format("{0}:{1}", IEC61850.CidEnums.GetSignalTypeDescription(Type), ObjectValue);
      }
   }
}
