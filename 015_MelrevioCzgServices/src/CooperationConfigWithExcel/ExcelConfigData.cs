/*
 * Carries what the Excel parser read to the config builder: calculated measurings plus recept and
 * output circuit names. The measurings setter copies items into a list the object owns, and a null
 * value simply leaves that list empty.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CzgServices.CooperationConfigWithExcel
{   
    internal class ExcelConfigData
    {
        private List<CalculatedMeasuring> _calculatedMeasurings;
        public List<string> ChainsReceptNames;
        public List<string> ChainsOutputNames;

        public List<CalculatedMeasuring> CalculatedMeasurings
        {
            get
            {
                return _calculatedMeasurings;
            }
            set
            {
                // Copying means later changes to the source list do not reach this object.
                _calculatedMeasurings.Clear();
                if (value == null) return;
                _calculatedMeasurings.AddRange(value);
            }
        }

        public ExcelConfigData()
        {
            _calculatedMeasurings = new List<CalculatedMeasuring>();
            ChainsReceptNames = new List<string>();
            ChainsOutputNames = new List<string>();
        }
    }
}
