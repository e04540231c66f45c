/*
 * Holds a configuration's AdditionalInformation entries. Each entry has a language-string
 * parameter name, a language-string value and an integer IEC 61850 attribute. The list's wrapper
 * methods pass straight through to the base list, and AddRange builds one entry per string.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    [System.Serializable]
    public class CzgAdditionalInformationList : CzgElementListComponent2<CzgAdditionalInformation>
    {
        public const string _ComponentName = "AdditionalInformation";
        public override string ComponentName => _ComponentName;

        public CzgAdditionalInformationList(CzgConfig2 owner) : base(owner)
        {
        }

        public void Add(CzgAdditionalInformation item)
        {
            base.Add(item);
        }

        public void Insert(int index, CzgAdditionalInformation item)
        {
            base.Insert(index, item);
        }

        public void Remove(CzgAdditionalInformation item)
        {
            base.Remove(item);
        }

        public void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Each string becomes a new entry with its Name set. The Parameter and ParameterValue
        /// texts keep their empty defaults.
        /// </summary>
        public void AddRange(IEnumerable<string> additionalInformationList)
        {
            foreach (var info in additionalInformationList)
            {
                Add(new CzgAdditionalInformation { Name = info });
            }
        }
    }

    [System.Serializable]
    public class CzgAdditionalInformation : CZGElement<CzgAdditionalInformationList>
    {
        public LangStringParameter Parameter_Param { get; set; }
        public LangStringParameter ParameterValue_Param { get; private set; }
        public CZGParameter<int> Atrib61850IEC_Param { get; private set; }
        /// <summary>
        /// This is Index plus one, so an entry with Index 2 reports 3.
        /// </summary>
        public int Ind => Index + 1;
        public string Parameter { get { return GetCzgParameterValue(Parameter_Param); } set { SetCzgParameterValue(Parameter_Param, value); } }
        public string ParameterValue { get { return GetCzgParameterValue(ParameterValue_Param); } set { SetCzgParameterValue(ParameterValue_Param, value); } }
        public int Atrib61850IEC { get { return GetCzgParameterValue(Atrib61850IEC_Param); } set { SetCzgParameterValue(Atrib61850IEC_Param, value); } }

        /// <summary>
        /// Every parameter starts with empty texts in all three languages and an attribute of 0.
        /// This gives the wrapping properties an object to read and write from the moment the entry
        /// is created.
        /// </summary>
        public CzgAdditionalInformation()
        {
            Parameter_Param = CreateLangStringParameter("", "", "");
            ParameterValue_Param = CreateLangStringParameter("", "", "");
            Atrib61850IEC_Param = CreateCzgParameter(0);
        }

        /// <summary>
        /// Sets only the Ru, En and Es texts of the name parameter; the value parameter is left
        /// untouched.
        /// </summary>
        public void FullParameterLangValues(string ru, string en, string es)
        {
            Parameter_Param.Ru = ru;
            Parameter_Param.En = en;
            Parameter_Param.Es = es;
        }
    }
}
