/*
 * Holds a named data set with a structure type, and its entries are its DataSetItem children.
 * LoadFromCid and PackToCid copy the name and structure type in both directions around the base
 * class's own loading and packing. A new node starts with an empty name and the Custom structure
 * type.
 */
using System.Collections.Generic;
using System.Linq;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
   public class DataSetPrivate : BaseElement61850
   {
      public Parameter<string> nameParam;
      public Parameter<DataSetStructType> structTypeParam;

      /// <summary>
      /// Name and name share one parameter, so renaming through either one updates both.
      /// </summary>
      public override string Name { get => name; set => name = value; }
      public string name { get => nameParam.Value; set => nameParam.Value = value; }
      public DataSetStructType structType { get => structTypeParam.Value; set => structTypeParam.Value = value; }

      public List<DataSetItem> DataSetItems
      {
         // Builds a new list on every read, so changes to the returned list do not change the
         // children.
         get { return SubElements.OfType<DataSetItem>().ToList(); }
      }

      public override void UpdateProperties()
      {
         base.UpdateProperties();
         AddReplaceProperty(new PropParameter(this, "name", o => { try { name = (string)o; } catch { return false; } return true; }, () => name, name.GetType()));
         // This property is registered under the key structTypeParam, not structType.
         AddReplaceProperty(new PropParameter(this, "structTypeParam", o => { try { structType = (DataSetStructType)o; } catch { return false; } return true; }, () => structType, structType.GetType()));
      }
      public DataSetPrivate() : base(Enums.Node61850Type.DataSetPrivate)
      {
         CreateParams();
         UpdateProperties();
      }
      void CreateParams()
      {
         nameParam = CreateParameter("");
         structTypeParam = CreateParameter(DataSetStructType.Custom);
      }
      public override void LoadFromCid(CidBase cidBase)
      {
         var pr = cidBase as CidDataSetPrivate;
         if (pr == null) throw new System.ArgumentException("cid");
         // The type check comes before base loading, so a wrong type throws before any field is
         // changed.
         base.LoadFromCid(cidBase);

         name = pr.name;
         structType = pr.structType;
      }
      public static DataSetPrivate GetDataSetPrivate(CidDataSetPrivate cid)
      {
         var ds = new DataSetPrivate();
         // Loading goes through the virtual LoadFromCid, so the base class fields are read as well
         // as this node's own.
         ds.LoadFromCid(cid);
         return ds;
      }
      #region cid
      public override CidBase PackToCid()
      {
         return PackToCid(new CidDataSetPrivate(null));
      }
      public override CidBase PackToCid(CidBase cid)
      {
         CidDataSetPrivate pr = cid as CidDataSetPrivate;
         if (pr == null) throw new System.ArgumentException();
         
         pr.name = name;
         pr.structType = structType;

         return base.PackToCid(cid);
      }
      #endregion
   }
}
