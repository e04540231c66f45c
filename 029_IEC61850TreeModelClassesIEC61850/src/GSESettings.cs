/*
 * Holds two ServiceSettingsEnum values, appID and dataLabel, each kept in a Parameter and both
 * defaulting to Fix. The property wrappers and UpdateProperties dereference those parameters, so
 * every constructor calls CreateParams first and UpdateProperties last. LoadFromCid and PackToCid
 * move the two values between this node and a CidGSESettings, and the base class handles the
 * remaining settings.
 */
using System;
using IEC61850TreeModel.Enums;
using static IEC61850.CidEnums;
using IEC61850.Cid;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Класс описывает cid секцию GSESettings (раздел "Расширенные настройки GSE)
    /// </summary>
    public sealed class GSESettings : ServiceSettings
    {
        public MementoMaster.Classes.Parameter<ServiceSettingsEnum> appIDParam;
        public MementoMaster.Classes.Parameter<ServiceSettingsEnum> dataLabelParam;

        public ServiceSettingsEnum appID { get { return appIDParam.Value; } set { appIDParam.Value = value; } }
        public ServiceSettingsEnum dataLabel { get { return dataLabelParam.Value; } set { dataLabelParam.Value = value; } }

        /// <summary>
        /// The copy constructor also calls this and then assigns values, rather than taking over
        /// the source's Parameter fields.
        /// </summary>
        private void CreateParams()
        {
            appIDParam = CreateParameter(ServiceSettingsEnum.Fix);
            dataLabelParam = CreateParameter(ServiceSettingsEnum.Fix);
        }

        public GSESettings() : base(Node61850Type.GSESettings)
        {
            CreateParams();
            UpdateProperties();
        }

        public GSESettings(GSESettings node) : base(node)
        {
            CreateParams();
            appID = node.appID;
            dataLabel = node.dataLabel;
        
            UpdateProperties();
        }

        public override BaseElement61850 Clone()
        {
            var t = new GSESettings(this);
            // The copy constructor copies only this node's values; child elements are copied onto
            // the new node here.
            CloneChilds(t);
            return t;
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
           
            // A value that is not a ServiceSettingsEnum makes the cast throw, and the setter
            // reports this by returning false instead.
            AddReplaceProperty(new PropParameter(this, "appID",
                new SetValue(o =>
                {
                    try { appID = (ServiceSettingsEnum)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return appID; }), appID.GetType(),false));
            AddReplaceProperty(new PropParameter(this, "dataLabel",
                new SetValue(o =>
                {
                    try { dataLabel = (ServiceSettingsEnum)o; }
                    catch { return false; }
                    return true;
                }), new GetValue(() => { return dataLabel; }), dataLabel.GetType(), false));
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var settings =cidBase as CidGSESettings;
            // Base fields load first, then the two values overwrite the Fix defaults.
            if (settings == null) throw new ArgumentException("cid");
            base.LoadFromCid(settings);
            appID = settings.appID;
            dataLabel = settings.dataLabel;
        }

        /// <summary>
        /// A null cid fails the type check in LoadFromCid and throws ArgumentException.
        /// </summary>
        public static GSESettings GetGSESettings(CidGSESettings cid)
        {
            GSESettings s = new GSESettings();
            s.LoadFromCid(cid);
            return s;
        }

        public override IEC61850.Cid.CidBase PackToCid()
        {
            CidGSESettings s = new CidGSESettings(null);
            return PackToCid(s);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidGSESettings s = cid as CidGSESettings;
            if (s == null) throw new ArgumentException();
            s.appID = appID;
            s.dataLabel = dataLabel;
            return base.PackToCid(s);
        }

    }
}
