/*
 * Holds four SMV service settings, each stored in a Parameter created by the constructor: svID,
 * optFields and smpRate as ServiceSettingsEnum values, and samplesPerSec as a bool. Plain
 * properties wrap those Parameters. UpdateProperties publishes each setting as an editable
 * property whose setter casts the incoming object and reports a failed cast as false. LoadFromCid
 * and PackToCid copy the same four values from and to a CidSMVSettings. On load the base runs
 * first; on pack the base runs last.
 */
using System;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;



namespace IEC61850TreeModel.Classes.IEC61850Project {
    public class SMVSettings : ServiceSettings {
        /// <summary>
        /// These Parameters must exist before any wrapper property is read, because every getter
        /// and setter dereferences them.
        /// </summary>
        public Parameter<ServiceSettingsEnum> svIDParam;
        public Parameter<ServiceSettingsEnum> optFieldsParam;
        public Parameter<ServiceSettingsEnum> smpRateParam;
        public Parameter<bool> samplesPerSecParam;

        public ServiceSettingsEnum svID {
            get { return svIDParam.Value; }
            set { svIDParam.Value = value; }
        }
        public ServiceSettingsEnum optFields {
            get { return optFieldsParam.Value; }
            set { optFieldsParam.Value = value; }
        }
        public ServiceSettingsEnum smpRate {
            get { return smpRateParam.Value; }
            set { smpRateParam.Value = value; }
        }
        public bool samplesPerSec {
            get { return samplesPerSecParam.Value; }
            set {
                samplesPerSecParam.Value = value;
            }
        }

        #region updprop
        /// <summary>
        /// The base entries are registered first, then one entry is added per setting, with the
        /// same name as the wrapper property.
        /// </summary>
        public override void UpdateProperties() {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "svID",
                o => {
                    // If the cast throws, for example because o is null, the lambda returns false
                    // and svID keeps its old value.
                    try {
                        svID = (ServiceSettingsEnum)o;
                    } catch (Exception) {
                        return false;
                    }
                    return true;
                },
                () => svID, svID.GetType()));
            AddReplaceProperty(new PropParameter(this, "optFields",
                o => {
                    try {
                        this.optFields = (ServiceSettingsEnum)o;
                    } catch (Exception) {
                        return false;
                    }
                    return true;
                },
                () => optFields, optFields.GetType()));
            AddReplaceProperty(new PropParameter(this, "smpRate",
                o => {
                    try {
                        this.smpRate = (ServiceSettingsEnum)o;
                    } catch (Exception) {
                        return false;
                    }
                    return true;
                },
                () => smpRate, smpRate.GetType()));
            AddReplaceProperty(new PropParameter(this, "samplesPerSec",
                o => {
                    try {
                        // Unboxing null or a non-bool object throws, and that failure is reported
                        // as false.
                        samplesPerSec = (bool)o;
                    } catch (Exception) {
                        return false;
                    }
                    return true;
                },
                () => samplesPerSec, samplesPerSec.GetType()));
        }
        #endregion
        #region cnstr
        /// <summary>
        /// Defaults are Unknown for the three enum settings and false for samplesPerSec.
        /// </summary>
        public SMVSettings() : base(Node61850Type.SMVSettings) {
            svIDParam = CreateParameter<ServiceSettingsEnum>(ServiceSettingsEnum.Unknown);
            optFieldsParam = CreateParameter<ServiceSettingsEnum>(ServiceSettingsEnum.Unknown);
            smpRateParam = CreateParameter<ServiceSettingsEnum>(ServiceSettingsEnum.Unknown);
            samplesPerSecParam = CreateParameter(false);
        }
        public SMVSettings(CidSMVSettings cid) : this() {

        }
        #endregion
        
        #region pars
        /// <summary>
        /// Any input that is not a CidSMVSettings, including null, throws ArgumentException. Base
        /// loading runs before the four settings are overwritten from cid.
        /// </summary>
        public override void LoadFromCid(CidBase cidBase) {
            var cid = cidBase as CidSMVSettings;
            if (cid == null) throw new ArgumentException("cid");
            base.LoadFromCid(cid);
            svID = cid.svID;
            optFields = cid.optFields;
            smpRate = cid.smpRate;
            samplesPerSec = cid.samplesPerSec;
        }


        /// <summary>
        /// A null cid goes on to LoadFromCid, which throws ArgumentException.
        /// </summary>
        public static SMVSettings GetSMVSettings(CidSMVSettings cid) {
            var ret = new SMVSettings();
            ret.LoadFromCid(cid);
            return ret;
        }

        #endregion

        #region Cid
        public override CidBase PackToCid() {
            var retCid = new CidSMVSettings(null);
            return PackToCid(retCid);
        }

        /// <summary>
        /// The four settings are written into cid first, and then whatever base.PackToCid returns
        /// is passed on.
        /// </summary>
        public override CidBase PackToCid(CidBase cid) {
            var cidSMVSettings = cid as CidSMVSettings;
            if (cidSMVSettings == null) throw new ArgumentException();
            cidSMVSettings.svID = svID;
            cidSMVSettings.optFields = optFields;
            cidSMVSettings.smpRate = smpRate;
            cidSMVSettings.samplesPerSec = samplesPerSec;

            return base.PackToCid(cidSMVSettings);
        }
        #endregion

    }
}
