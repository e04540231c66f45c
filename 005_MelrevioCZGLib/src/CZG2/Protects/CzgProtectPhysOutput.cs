/*
 * Exposes one physical output of a protect as an IPhysicalValue, the type a physical input accepts
 * as its signal source. Names, unit, result address, quality flag and oscillography limits are
 * read through from the LZG output, with the protect's name prefixed where names are built. Two
 * CZG parameters hold the editable state. One says whether the output is oscillographed and starts
 * false; the other says whether that flag may be changed and starts true. Each has its own changed
 * indicator.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectPhysOutput : CzgProtectChildElement<CzgProtectPhysOutputList>, IPhysicalValue
    {
        public LzgProtectPhysOutput LzgPhysOutput { get; private set; }

        public LangStringParameter NameParam
        {
            get
            {
                // A new LangStringParameter is built on each read. It joins per-language names
                // with ':' and no spaces, unlike Name's ' : ', and passes null as the fourth
                // argument.
                return new LangStringParameter(
                    Protect.Name_Param.Ru + ":" + LzgPhysOutput.Name_Param.Ru,
                    Protect.Name_Param.En + ":" + LzgPhysOutput.Name_Param.En,
                    Protect.Name_Param.Es + ":" + LzgPhysOutput.Name_Param.Es,
                    null);
            }
        }

        public string Name
        {
            get { return Protect.Name + " : " + LzgPhysOutput.Name; }
        }

        public LZGUnit Unit
        {
            get { return LzgPhysOutput.Unit; }
        }

        public string ResultAddress
        {
            get { return LzgPhysOutput.ResultAddress; }
        }

        public string QualityFlag
        {
            get { return LzgPhysOutput.QualityFlag; }
        }

        public int MinOscVal
        {
            get { return LzgPhysOutput.MinOscValue; }
        }

        public int MaxOscVal
        {
            get { return LzgPhysOutput.MaxOscValue; }
        }

        public int Index1
        {
            // Both indices are 1-based: a protect at Index 0 whose output sits third in
            // PhysOutputs gives Index1 1 and Index2 3; an output missing from the list gives
            // Index2 0, because IndexOf returns -1.
            get { return Protect.Index + 1; }
        }

        public int Index2
        {
            get { return Protect.PhysOutputs.IndexOf(this) + 1; }
        }

        public PhysicalValueSourceTypes SourceType
        {
            get { return PhysicalValueSourceTypes.Protect; }
        }

        public CzgProtect2 Protect { get; private set; }

        public CZGParameter<bool> OscillographyParam;

        public bool Oscillography
        {
            get { return GetCzgParameterValue(OscillographyParam); }
            set { SetCzgParameterValue(OscillographyParam, value); }
        }

        public bool OscillographyChanged
        {
            // Reports the parameter's own IsChanged state; no values are compared here.
            get { return OscillographyParam.IsChanged; }
        }

        public CZGParameter<bool> ChangeOscillographyEnabledParam;

        public bool ChangeOscillographyEnabled
        {
            get { return GetCzgParameterValue(ChangeOscillographyEnabledParam); }
            set { SetCzgParameterValue(ChangeOscillographyEnabledParam, value); }
        }

        public bool ChangeOscillographyEnabledChanged
        {
            get { return ChangeOscillographyEnabledParam.IsChanged; }
        }

        public CzgProtectPhysOutput(CzgProtect2 protect, LzgProtectPhysOutput lzgOutput)
        {
            Protect = protect;
            LzgPhysOutput = lzgOutput;
            OscillographyParam = this.CreateCzgParameter(false);
            ChangeOscillographyEnabledParam = this.CreateCzgParameter(true);
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }
    }
}
