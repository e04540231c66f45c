/*
 * Represents the ConfLNs element as a tree node that holds two boolean flags, fixPrefix and
 * fixLnInst, each stored in a Parameter created by the constructor. The CidConfLNs constructor
 * copies both flags in from the file object, and PackToCid copies them back out before the base
 * class packs the shared fields.
 */
using IEC61850.Cid;

using MementoMaster;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

using IEC61850TreeModel.Enums;

using Node61850Type = IEC61850TreeModel.Enums.Node61850Type;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
   public class ConfLNs : BaseElement61850
   {
      public Parameter<bool> fixPrefixParam, fixLnInstParam;
      public override string Name
      {
         // The display name is the node type's enum text, and the empty setter ignores any
         // assignment.
         get { return Node61850Type.ToString(); }
         set { }
      }

      public bool fixPrefix { get { return fixPrefixParam.Value; } set { fixPrefixParam.Value = value; } }
      public bool fixLnInst { get { return fixLnInstParam.Value; } set { fixLnInstParam.Value = value; } }

      public override void UpdateProperties()
      {
         base.UpdateProperties();
         // The setter lambda returns false when the cast to bool throws, for example on a string,
         // and the flag keeps its old value.
         AddReplaceProperty(new PropParameter(this, "fixPrefix", o => { try { fixPrefix = (bool) o; } catch { return false; } return true; }, () => fixPrefix, fixPrefix.GetType()));
         AddReplaceProperty(new PropParameter(this, "fixLnInst", o => { try { fixLnInst = (bool) o; } catch { return false; } return true; }, () => fixLnInst, fixLnInst.GetType()));
      }

      public ConfLNs() : base(Node61850Type.ConfLNs)
      {
         fixPrefixParam = CreateParameter(false);
         fixLnInstParam = CreateParameter(false);
         // The parameters must exist before this call because the property getters read their
         // values.
         UpdateProperties();
      }
      public ConfLNs(CidConfLNs cid) : this()
      {
         fixPrefix = cid.fixPrefix;
         fixLnInst = cid.fixLnInst;
      }
      public static ConfLNs GetConfLNs(CidConfLNs cid)
      {
         return new ConfLNs(cid);
      }

      #region cid
      public override CidBase PackToCid()
      {
         CidConfLNs cid = new CidConfLNs(null);
         return PackToCid(cid);
      }
      public override CidBase PackToCid(CidBase cid)
      {
         CidConfLNs ln = cid as CidConfLNs;
         // Any CidBase that is not a CidConfLNs throws here.
         if (ln == null) throw new System.ArgumentException();
         
         ln.fixPrefix = fixPrefix;
         ln.fixLnInst = fixLnInst;
         
         return base.PackToCid(ln);
      }
      #endregion
   }
}
