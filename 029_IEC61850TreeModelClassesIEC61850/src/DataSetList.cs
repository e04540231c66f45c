/*
 * A container node with a fixed name and no fields of its own. GetDataSetList ignores its argument
 * and returns an empty node, and packing only checks the target's type before handing it to the
 * base class.
 */
using IEC61850.Cid;

using Node61850Type = IEC61850TreeModel.Enums.Node61850Type;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
   public class DataSetList : BaseElement61850
   {
      public override string Name { get { return "DataSetList"; } set { } }

      public DataSetList() : base(Node61850Type.DataSetList)
      {
      }
      public static DataSetList GetDataSetList(CidDataSetList cid)
      {
         var list = new DataSetList();
         return list;
      }
      #region cid
      public override CidBase PackToCid()
      {
         return PackToCid(new CidDataSetList(null));
      }
      public override CidBase PackToCid(CidBase cid)
      {
         CidDataSetList list = cid as CidDataSetList;
         if (list == null) throw new System.ArgumentException("cid");

         return base.PackToCid(cid);
      }
      #endregion
   }
}
