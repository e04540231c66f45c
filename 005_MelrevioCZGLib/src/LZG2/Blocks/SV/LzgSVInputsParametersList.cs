/*
 * Loads the SV input coefficients from the SV_CoeffDiv section of an LZG configuration. Each
 * element points to one entry of the owner's sensor output parameter list. It holds one
 * coefficient for each of that entry's diapasons, spread three parameters apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks.SV
{
    /// <summary>
    /// Список параметров входов SV
    /// </summary>
    [Serializable]
    public class LzgSVInputsParametersList : LzgElementListComponent2<LzgSVInputsParameters>
    {
        public override string ComponentName
        {
            get { return "SV_CoeffDiv"; }
        }

        public LzgSVInputsParametersList(LzgConfig2 owner)
            : base(owner)
        {
        }

        internal void Load(IETALReader lzgLoader)
        {
            var sectionReader = lzgLoader.Section(ComponentName);
            foreach (var element in Enumerable.Range(1, sectionReader.GetElementsCount()).Select(sectionReader.Element))
            {
                var inputParams = new LzgSVInputsParameters();

                // Parameter 0 is a 1-based index into SensorOutputParametersList.
                inputParams.SensorOutput = Owner.SensorOutputParametersList[element.Parameter(0).AsInt(0) - 1];
                // Coefficients are read at 5 + (num − 1) × 3. With 3 diapasons that is parameters
                // 5, 8 and 11, and a missing value gives 0. When SensorOutput is null the element
                // is still added, with no coefficients.
                if (inputParams.SensorOutput != null)
                    FixnumExtension.UpTo(1, inputParams.SensorOutput.Diapasons.Count).Each(
                        num => inputParams.Coeffs.Add(element.Parameter(5 + (num - 1) * 3).AsDouble(0)));
                Add(inputParams);
            }
        }
    }

    /// <summary>
    /// Параметры входов SV
    /// </summary>
    [Serializable]
    public class LzgSVInputsParameters : LzgElement<LzgSVInputsParametersList>
    {
        /// <summary>
        /// Coeffs starts empty, so the list is never null.
        /// </summary>
        public LzgSVInputsParameters()
        {
            Coeffs = new List<double>();
        }

        /// <summary>
        /// Линеаризации
        /// </summary>
        public LzgSensorOutputParameters SensorOutput { get; internal set; }

        /// <summary>
        /// Коэффициенты
        /// </summary>
        public List<double> Coeffs { get; internal set; }
    }
}
