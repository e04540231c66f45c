using System.Collections.Generic;
using System.Linq;

using Syrotec.AltFXtension;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LZG2.Blocks.SV
{
    using System;


    /// <summary>
    /// Наборы значений SV
    /// </summary>
    [Serializable]
    public class LzgSVDataSetValueList : LzgElementListComponent2<LzgSVDataSetValue>
    {
        public override string ComponentName => "SV_DataSetValueName";

        /// <summary>
        /// Fallback data set names, indexed by the numeric type.
        /// </summary>
        private List<string> _namesUntil4511 = new List<string>
        {
            Resources.SVBlockView_CurrentAndVoltage,
            Resources.SVBlockView_Voltage,
            Resources.SVBlockView_Current
        };
        
        public LzgSVDataSetValueList(LzgConfig2 owner) : base(owner)
        {
        }

        /// <summary>
        /// Elements are numbered from 1. Each data set is added to the list before its fields are
        /// filled.
        /// </summary>
        internal void Load(IETALReader lzgLoader)
        {
            var sectionReader = lzgLoader.Section(ComponentName);
            foreach (var elementNum in Enumerable.Range(1, sectionReader.GetElementsCount()))
            {
                var element = sectionReader.Element(elementNum);
                var dataSetValue = new LzgSVDataSetValue();
                Add(dataSetValue);

                var dataSetType = element.Parameter(0).AsInt(0);
                dataSetValue.DataSetType = (SVDataSetType)(dataSetType);
                if (Owner.LZGVersion >= "4.1.1.1" && Owner.LZGVersion < "5.0.0.0") // начиная с 4.1.1.1 DS_1 идентифицируется наименованием
                {
                    dataSetValue.DataSetName_Param.SetAllLangValue(element.Parameter(1).AsString());
                    lzgLoader.ReadElementNamedParameterFromResource(ComponentName, elementNum, 1, string.Empty, dataSetValue.DataSetName_Param);
                }
                else
                    dataSetValue.DataSetName_Param.SetAllLangValue(_namesUntil4511[dataSetType >= 0 && dataSetType < _namesUntil4511.Count ? dataSetType : 0]); // до версии 4.1.1.1 тип набора берется по идентификатору

                // Parameter 4 holds the signal count, and the names follow from parameter 5. With
                // a count of 3 they come from parameters 5, 6 and 7.
                var paramsCount = element.Parameter(4).AsInt(0);
                FixnumExtension.UpTo(1, paramsCount).Each(num =>
                {
                    var paramInfo = new LZGLangStringParameter(String.Empty, String.Empty, String.Empty);
                    paramInfo.SetAllLangValue(element.Parameter(4 + num).AsString());
                    // The resource lookup uses the same parameter index that the name was read
                    // from, so it stays matched to the element's layout.
                    if (Owner.LZGVersion >= "4.1.1.1" && Owner.LZGVersion < "5.0.0.0")
                        lzgLoader.ReadElementNamedParameterFromResource(ComponentName, elementNum, 4 + num, string.Empty, paramInfo);
                    dataSetValue.DataSetNames_Params.Add(paramInfo);
                });
            }
        }
    }
    /// <summary>
    /// Набор значений SV
    /// </summary>
    [Serializable]
    public class LzgSVDataSetValue : LzgElement<LzgSVDataSetValueList>
    {
        /// <summary>
        /// Наименование набора данных
        /// </summary>
        public string DataSetName
        {
            get { return LzgObject.GetLzgLangStringParameterValue(DataSetName_Param); }
            set { LzgObject.SetLzgLangStringParameterValue(DataSetName_Param, value); }
        }
        public LZGLangStringParameter DataSetName_Param = new LZGLangStringParameter(String.Empty, String.Empty, String.Empty);

        /// <summary>
        /// Тип набора данных
        /// </summary>
        public SVDataSetType DataSetType { get; internal set; }

        /// <summary>
        /// Имена сигналов набора данных
        /// </summary>
        public List<string> DataSetNames => DataSetNames_Params.Select(LzgObject.GetLzgLangStringParameterValue).ToList();
        public List<LZGLangStringParameter> DataSetNames_Params = new List<LZGLangStringParameter>();
    }
}
