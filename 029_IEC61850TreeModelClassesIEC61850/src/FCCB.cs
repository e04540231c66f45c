/*
 * Tree element for a control-block reference: seven string fields and a flag are kept as
 * parameters, with properties forwarding to their values. GetFCCB copies a CidFccb into a new
 * instance and turns its text mustUnderstand value into a bool through ParseMustUnderstand.
 */
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using IEC61850.Types;
using static IEC61850.CidEnums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class FCCB : BaseElement61850
    {
        public MementoMaster.Classes.Parameter<string> LdInstParam;
        public MementoMaster.Classes.Parameter<string> PrefixParam;

        public MementoMaster.Classes.Parameter<string> LnClassParam;
        public MementoMaster.Classes.Parameter<string> LnInstParam;
        public MementoMaster.Classes.Parameter<string> CbNameParam;
        public MementoMaster.Classes.Parameter<string> DaNameParam;
        public MementoMaster.Classes.Parameter<string> FcParam;
        public MementoMaster.Classes.Parameter<bool> MustUnderstandParam;



        public string LdInst { get { return LdInstParam.Value; } set { LdInstParam.Value = value; } }
        public string Prefix { get { return PrefixParam.Value; } set { PrefixParam.Value = value; } }

        public string LnClass { get { return LnClassParam.Value; } set { LnClassParam.Value = value; } }
        public string LnInst { get { return LnInstParam.Value; } set { LnInstParam.Value = value; } }
        public string CbName { get { return CbNameParam.Value; } set { CbNameParam.Value = value; } }
        public string DaName { get { return DaNameParam.Value; } set { DaNameParam.Value = value; } }
        public string Fc { get { return FcParam.Value; } set { FcParam.Value = value; } }

        public bool MustUnderstand { get { return MustUnderstandParam.Value; } set { MustUnderstandParam.Value = value; } }

        public FCCB() : base(Node61850Type.FCCB)
        {
            // No verifier is passed, so these strings accept any value.
            LdInstParam = CreateParameter<string>("");
            PrefixParam = CreateParameter<string>("");
            LnClassParam = CreateParameter<string>("");
            LnInstParam = CreateParameter<string>("");
            CbNameParam = CreateParameter<string>("");
            DaNameParam = CreateParameter<string>("");
            FcParam = CreateParameter<string>("");
            // The flag defaults to true here, but GetFCCB always overwrites it, so an instance
            // read from a CidFccb can hold false.
            MustUnderstandParam = CreateParameter<bool>(true);

        }

        public static FCCB GetFCCB(CidFccb elem)
        {
            // ParseMustUnderstand accepts "True" or "False" in any case, and "1" or "0", with surrounding spaces.
            // A null or empty value reads as false, the same default CidFccb gives a missing attribute.
            FCCB fccb = new FCCB() { LdInst = elem.ldInst, Prefix = elem.prefix, LnClass = elem.lnClass, LnInst = elem.lnInst, CbName = elem.cbName, DaName = elem.daName, Fc = elem.fc, MustUnderstand = ParseMustUnderstand(elem.mustUnderstand) };
            return fccb;
        }

        private static bool ParseMustUnderstand(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;
            // Trimming first lets " 1 " or "0 " match the digit cases.
            string t = text.Trim();
            if (t == "1")
                return true;
            if (t == "0")
                return false;
            // Any other text, such as "yes" or "2", makes bool.Parse throw FormatException, which
            // escapes through GetFCCB.
            return bool.Parse(t);
        }
    }
}
