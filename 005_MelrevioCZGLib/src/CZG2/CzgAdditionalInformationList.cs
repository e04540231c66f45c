/*
 * Keeps an editable list of parameter/value string pairs, each with an integer attribute, and
 * serializes each entry to XML as an AdditionalInformation element. Setting ReplacePatern rebuilds
 * every entry's two strings from its Param objects. The strings are either restored as they are,
 * or have each occurrence of the pattern replaced by a "{0}" placeholder. The insertion helpers
 * put a new entry at the front or right after a given entry, never at the end. Lookup matches on
 * both strings together.
 */
using System;
using System.Xml.Serialization;

using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;

using Syrotec.AltFXtension.Data;
using Syrotec.AltFXtension.Data.Params;

using NLog;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;


namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Only the three attributes reach the XML; the two Param fields are marked NonSerialized and
    /// hold the source text that ReplacePatern restores or rewrites Parameter and ParameterValue
    /// from.
    /// </summary>
    [Serializable, XmlType("AdditionalInformation")]
    public class CzgAdditionalInformation
    {
        #region Свойства

        [XmlAttribute("Parameter")]
        public string Parameter { get; set; }

        [XmlAttribute("Value")]
        public string ParameterValue { get; set; }

        [XmlAttribute("Atrib61850IEC")]
        public int Atrib61850IEC { get; set; }

        [NonSerialized]
        public Param Parameter_Param;

        [NonSerialized]
        public Param ParameterValue_Param;

        #endregion
    }


    public class CzgAdditionalInformationList : CzgAdditionalInformationComponent, ICzgVersionable, IReplaceableValueContainer
    {
        public CzgAdditionalInformationList()
        {

        }

        private Logger _commonLogger;

        private CZGVersion _externalVersion;

        #region Реализация интерфейса ICzgLogger

        [System.Xml.Serialization.XmlIgnore]
        public Logger CommonLogger
        {
            get
            {
                return this._commonLogger;
            }
            set
            {
                this._commonLogger = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public CZGVersion ExternalVersion
        {
            get
            {
                return this._externalVersion;
            }

            set
            {
                // The stored version is replaced only when CZGVersions.IsSameTypeVersion reports
                // the old and new values as different types, so assigning a version of the same
                // type keeps the current one.
                if (!CZGVersions.IsSameTypeVersion(this._externalVersion, value))
                {
                    this._externalVersion = value;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public CZGVersion InternalVersion
        {
            get
            {
                return this.Version;
            }
        }

        #endregion

        #region IReplaceableValueContainer
        [NonSerialized]
        string _replacePatern;
        public string ReplacePatern
        {
            get
            {
                return this._replacePatern;
            }

            set
            {
                // Nothing is rebuilt when the same pattern is assigned again, so repeated
                // assignment is cheap and leaves any manual edits to the strings in place.
                if (this._replacePatern != value)
                {
                    this._replacePatern = value;

                    // An empty pattern resets both strings of every entry to the current text of
                    // their Param objects, undoing an earlier substitution.
                    if (this._replacePatern.IsEmpty())
                    {
                        foreach (CzgAdditionalInformation info in this)
                        {
                            info.ParameterValue = info.ParameterValue_Param.Value;
                            info.Parameter = info.Parameter_Param.Value;
                        }
                    }
                    else
                    {
                        foreach (CzgAdditionalInformation info in this)
                        {
                            // Each occurrence of the pattern becomes a format placeholder, e.g.
                            // pattern "Q1" turns "Q1.Pos" into "{0}.Pos" for later string
                            // formatting.
                            info.ParameterValue = info.ParameterValue_Param.Value.Replace(ReplacePatern, "{0}");
                            info.Parameter = info.Parameter_Param.Value.Replace(ReplacePatern, "{0}");
                        }
                    }
                }
            }
        }
        #endregion IReplaceableValueContainer

        public int IndexOf(string infoParameter, string infoParameterValue)
        {
            // An entry matches only when both the parameter and the value are equal (ordinal
            // string equality), and the first match wins.
            return this.FindIndex(info => (info.Parameter == infoParameter && info.ParameterValue == infoParameterValue));
        }

        public bool Contains(string infoParameter, string infoParameterValue)
        {
            return this.IndexOf(infoParameter, infoParameterValue) > -1;
        }

        public void AddItem(string infoParameter, string infoParameterValue, int atrib)
        {
            this.AddItem(null, infoParameter, infoParameterValue, atrib);
        }

        public void AddItem(CzgAdditionalInformation previousInfo, string infoParameter, string infoParameterValue, int atrib)
        {
            // With no predecessor the entry goes to index 0. Otherwise it goes right after the
            // predecessor: for [A, B] and predecessor A it lands at 1, giving [A, new, B]. A
            // predecessor missing from the list, with the usual -1 from IndexOf, also yields index
            // 0.
            if (previousInfo == null)
                this.Insert(0, new CzgAdditionalInformation() { Parameter = infoParameter, ParameterValue = infoParameterValue, Atrib61850IEC = atrib });
            else
            {
                this.Insert(IndexOf(previousInfo) + 1,
                    new CzgAdditionalInformation() { Parameter = infoParameter, ParameterValue = infoParameterValue, Atrib61850IEC = atrib });
            }
        }

        #region Работа с параметрами
        [NonSerialized]
        public CZGVersion Version;
        #endregion
    }
}
