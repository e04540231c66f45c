/*
 * Stores one data set entry as four parameters: a number, a signal type, and an index and subindex
 * pair. GetDataSetItem copies these fields from a CidDataSetItem and PackToCid copies the same
 * four back, so reading and writing stay field-for-field symmetric. UpdateProperties exposes each
 * field as an editable property.
 */
using IEC61850.Cid;
using static IEC61850.CidEnums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

using Node61850Type = IEC61850TreeModel.Enums.Node61850Type;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
   public class DataSetItem : BaseElement61850
   {
      public Parameter<uint> numParam;
      public Parameter<ObjectTypesEnum> signalTypeParam;
      public Parameter<int> indexParam, subIndexParam;

      public override string Name { get { return "item"; } set { } }

      public uint num { get { return numParam.Value; } set { numParam.Value = value; } }
      public ObjectTypesEnum signalType { get { return signalTypeParam.Value; } set { signalTypeParam.Value = value; } }
      public int index { get { return indexParam.Value; } set { indexParam.Value = value; } }
      public int subIndex { get { return subIndexParam.Value; } set { subIndexParam.Value = value; } }

      public override void UpdateProperties()
      {
         base.UpdateProperties();
         // Because num is a uint, a boxed int such as 5 fails the unboxing cast. The setter then
         // returns false and leaves the value unchanged.
         AddReplaceProperty(new PropParameter(this, "num", o => { try { num = (uint)o; } catch { return false; } return true; }, () => num, num.GetType()));
         AddReplaceProperty(new PropParameter(this, "signalType", o => { try { signalType = (ObjectTypesEnum)o; } catch { return false; } return true; }, () => signalType, signalType.GetType()));
         AddReplaceProperty(new PropParameter(this, "index", o => { try { index = (int)o; } catch { return false; } return true; }, () => index, index.GetType()));
         AddReplaceProperty(new PropParameter(this, "subIndex", o => { try { subIndex = (int)o; } catch { return false; } return true; }, () => subIndex, subIndex.GetType()));
      }
      void CreateParams()
      {
         // The (uint) cast makes CreateParameter build a Parameter<uint> that matches numParam. A
         // bare 0 would be inferred as int.
         numParam = CreateParameter((uint)0);
         signalTypeParam = CreateParameter(ObjectTypesEnum.None);
         indexParam = CreateParameter(0);
         subIndexParam = CreateParameter(0);
      }
      public DataSetItem() : base(Node61850Type.DataSetItem)
      {
         // CreateParams must run before UpdateProperties because the property getters read the
         // parameters.
         CreateParams();
         UpdateProperties();
      }
      public static DataSetItem GetDataSetItem(CidDataSetItem cid)
      {
         var item = new DataSetItem();
         // Fields are assigned directly rather than through LoadFromCid, so only these four values
         // are taken from the file object.
         item.num = cid.num;
         item.signalType = cid.signalType;
         item.index = cid.index;
         item.subIndex = cid.subIndex;
         return item;
      }
      #region cid
      public override CidBase PackToCid()
      {
         return PackToCid(new CidDataSetItem(null));
      }
      public override CidBase PackToCid(CidBase cid)
      {
         var item = cid as CidDataSetItem;
         // Any other CidBase type throws an ArgumentException that names cid.
         if (item == null) throw new System.ArgumentException("cid");
         
         item.num = num;
         item.signalType = signalType;
         item.index = index;
         item.subIndex = subIndex;

         return base.PackToCid(cid);
      }
      #endregion
   }
}
