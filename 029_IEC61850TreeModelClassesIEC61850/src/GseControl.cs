/*
 * Models a GSE control block with a type (GOOSE by default), an application id kept as verified
 * text, and the fixedOffs flag. It also carries an extra GooseIndexBindingDataModel integer, which
 * is a plain property rather than a Parameter. Instances come from the default constructor, from
 * the copy constructor used by Clone, or from the CID constructor. The CID constructor runs the
 * default one first and then overwrites fields. PackToCid writes the four values into a
 * CidGseControl and then passes the same object to the base.
 */
using System;
using System.Linq;
using IEC61850TreeModel.Enums;
using static IEC61850.CidEnums;
using IEC61850.Cid;
using IEC61850.Types;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class GseControl : tControlWithIEDName
    {
        public MementoMaster.Classes.Parameter<GSEControlTypeEnum> TypeParam;
        public MementoMaster.Classes.Parameter<string> AppIdParam;
        public MementoMaster.Classes.Parameter<bool> FixedOffsParam;

        public GSEControlTypeEnum Type { get { return TypeParam.Value; } set { TypeParam.Value = value; } }
        public string AppId { get { return AppIdParam.Value; } set { AppIdParam.Value = value; } }
        public bool FixedOffs { get { return FixedOffsParam.Value; } set { FixedOffsParam.Value = value; } }

        /// <summary>
        /// Because this is not a Parameter, the copy and CID constructors copy it by hand, and
        /// PackToCid writes it as IndexGooseDataModel.
        /// </summary>
        public int GooseIndexBindingDataModel { get; set; } //Дополнительный параметр

        public GseControl() : base(Node61850Type.GSEControl)
        {
            TypeParam = CreateParameter<GSEControlTypeEnum>(GSEControlTypeEnum.GOOSE);
            AppIdParam = CreateParameter<string>("", Veryfyers.tAppID);
            AppIdParam.Name = "AppId";
            FixedOffsParam = CreateParameter<bool>(false);
            UpdateProperties();
        }

        /// <summary>
        /// Creates new parameters seeded from the source's values, applying the AppId verifier and
        /// name again.
        /// </summary>
        public GseControl(GseControl node) : base(node)
        {
            TypeParam =  CreateParameter<GSEControlTypeEnum>(node.Type);
            GooseIndexBindingDataModel = node.GooseIndexBindingDataModel;
            AppIdParam = CreateParameter<string>(node.AppId, Veryfyers.tAppID);
            AppIdParam.Name = "AppId";
            FixedOffsParam = CreateParameter<bool>(node.FixedOffs);
            UpdateProperties();
        }
        /// <summary>
        /// Copies only this node through the copy constructor; child elements are not cloned here.
        /// </summary>
        public override BaseElement61850 Clone()
        {
            return new GseControl(this);
        }
        /// <summary>
        /// The default constructor runs first so the parameters exist; the assignments below then
        /// land in those parameters.
        /// </summary>
        public GseControl(CidGseControl elem) : this()
        {
            Name = elem.name;
            Desc = elem.desc;
            Type = elem.type;
            datSet = elem.datSet;
            AppId = elem.appID;
            ConfRev = elem.confRev;
            FixedOffs = elem.fixedOffs;
            GooseIndexBindingDataModel = elem.IndexGooseDataModel;
        }

        /// <summary>
        /// Adds a read-only NodeType entry with a null setter, plus editable Name, Type, AppId and
        /// FixedOffs entries. Name.GetType() needs a non-null Name at this point.
        /// </summary>
        public sealed override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "NodeType",null,
                new GetValue(() => {return "GseControl";}),typeof(string),false));
            AddReplaceProperty(new PropParameter(this, "Name",
                new SetValue(o =>
                {
                    try { Name = (string)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return Name; }), Name.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "Type",
                new SetValue(o =>
                {
                    try { Type = (GSEControlTypeEnum)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return Type; }), Type.GetType(), false));

            AddReplaceProperty(new PropParameter(this, "AppId",
                new SetValue(o =>
                {
                    try { AppId = (string)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return AppId; }), AppId.GetType(),false));

            AddReplaceProperty(new PropParameter(this, "FixedOffs",
                new SetValue(o =>
                {
                    try { FixedOffs = (bool)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return FixedOffs; }), FixedOffs.GetType(), false));
            // Every property that still has no category, including those added by the base, is put
            // under categoryIEC61850.
            PropertiesParam.Where(x => String.IsNullOrEmpty(x.Category)).ToList().ForEach(x => x.Category = "categoryIEC61850");
          }

        public override CidBase PackToCid()
        {
            return PackToCid(new CidGseControl(null));
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var scl = cid as CidGseControl;
            if (scl == null) throw new ArgumentException();
            
            scl.type = Type;

            scl.appID = AppId;
            scl.fixedOffs = FixedOffs;
    
            scl.IndexGooseDataModel = GooseIndexBindingDataModel;

            // cid and scl are the same object, so the fields set above travel with it.
            return base.PackToCid(cid);
        }
       

        public static GseControl GetGseControl(CidGseControl elem)
        {
            return new GseControl(elem);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
