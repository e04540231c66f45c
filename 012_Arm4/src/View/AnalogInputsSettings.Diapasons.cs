/*
 * Edits the boundary values of analog-input diapasons and lists the diapasons a chain's sensor
 * output offers. Each AnalogInputDiapasonViewModel wraps one double parameter. It checks a new
 * value against its neighbours in the owner's Diapasons list before writing it through the
 * parameter's owner. AvailableSensorOutputDiapasons turns a chain's sensor output into choice
 * items numbered by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using System.ComponentModel.DataAnnotations;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2.Blocks;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class AnalogInputDiapasonViewModel : ViewModelBase<AnalogInputSettings>
    {
        /// <summary>
        /// Position in Owner.Diapasons; the Value setter reads the entries on either side of it to
        /// get its bounds.
        /// </summary>
        private readonly int _index;

        private CZGParameter<double> _param;
        #region Public Fields

        public double Value
        {
            get { return _param.Value; }
            set
            {
                // The following entry gives the minimum and the preceding one the maximum, so
                // values must fall as the index grows. For index 2 the range runs from
                // Diapasons[3].Value to Diapasons[1].Value. Index 0 has no upper neighbour and
                // index 5 or above has no lower one, so that side is left open.
                PageViewModelBase.ValidateRange
                    (value,
                    _index < 5 ? Owner.Diapasons[_index+1].Value : Double.MinValue,
                    _index > 0 ? Owner.Diapasons[_index - 1].Value : Double.MaxValue,
                    0d);

                _param.Owner.SetCzgParameterValue(_param, value);
                OnPropertyChanged("Value");
            }
        }

        #endregion

        #region Constructor

        public AnalogInputDiapasonViewModel(AnalogInputSettings owner, CZGParameter<double> param, int index)
            : base(owner)
        {
            _param = param;
            _index = index;
        }
        #endregion

        #region ViewModelBase

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // After disposal the wrapped parameter is gone, so Value can no longer be read or set.
            _param = null;
        }
        #endregion
    }

    internal class SensorOutputDiapasonItem
    {
        public string Name { get; }

        public int Value { get; }

        /// <summary>
        /// With no chain or no sensor output, the list holds one default diapason at index 0. An SV
        /// sensor output takes its diapasons from the wrapped Lzg output's parameters. Any other
        /// output uses its own Diapasons, and each item is tagged with its list index.
        /// </summary>
        public static IList<SensorOutputDiapasonChoiseListItem> AvailableSensorOutputDiapasons(CzgRealChain2 chain)
        {
            return chain == null || chain.SensorOutput == null
                ? new List<SensorOutputDiapasonChoiseListItem>
                {
                    new SensorOutputDiapasonChoiseListItem(new LzgSensorOutputDiapason(), 0)
                }
                : chain.SensorOutput is CzgSvSensorOutput
                    ? Enumerable.Range(0, (chain.SensorOutput as CzgSvSensorOutput).LzgSensorOutput.Parameters.Diapasons.Count)
                        .Select(diapasonIndex =>
                            new SensorOutputDiapasonChoiseListItem(
                                (chain.SensorOutput as CzgSvSensorOutput).LzgSensorOutput.Parameters.Diapasons[diapasonIndex],
                                diapasonIndex))
                        .ToList()
                    : Enumerable.Range(0, chain.SensorOutput.Diapasons.Count)
                        .Select(diapasonIndex =>
                            new SensorOutputDiapasonChoiseListItem(chain.SensorOutput.Diapasons[diapasonIndex],
                                diapasonIndex))
                        .ToList();
        }
    }
}
