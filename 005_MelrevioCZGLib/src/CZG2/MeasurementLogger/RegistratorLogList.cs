/*
 * Holds the registrator logs, with a declared limit of 10, and keeps their references in step with
 * the owning configuration. The constructor subscribes to three events: matrix row removal,
 * changes to the slow logic output list, and calculated measuring removal. Each handler scans the
 * settings of every log and sets to null any reference to an item that is gone, so logs drop
 * references to removed objects.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGLib.CZG2.MeasurementLogger
{
    public class RegistratorLogList : CzgElementListComponent2<RegistratorLog>
    {
        public const int MaxRegistratorLogCount = 10;

        public override string ComponentName => "RegistratorLogs";

        public RegistratorLogList(CzgConfig2 owner)
            : base(owner)
        {
            // Removing the handler before adding it keeps this list subscribed at most once to
            // each event.
            owner.Matrix.RowRemoved -= MatrixOnRowRemoved;
            owner.Matrix.RowRemoved += MatrixOnRowRemoved;

            owner.SlowLogicOutputs.OutputListChanged -= SlowLogicOutputsOnOutputListChanged;
            owner.SlowLogicOutputs.OutputListChanged += SlowLogicOutputsOnOutputListChanged;
            owner.CalculatedMeasuringList.CalculatedMeasuringRemoved -= CalculatedMeasuringListOnCalculatedMeasuringRemoved;
            owner.CalculatedMeasuringList.CalculatedMeasuringRemoved += CalculatedMeasuringListOnCalculatedMeasuringRemoved;
        }

        private void SlowLogicOutputsOnOutputListChanged(object sender, EventArgs e)
        {
            // The handler compares against the whole current output list rather than the event
            // arguments, so every output dropped by the change is cleared.
            this.SelectMany(x => x.MeasurementSettingList)
                .Where(x => x.CalculatedValue is CzgSlowLogicOutputItem slowLogicOutputItem && !Owner.SlowLogicOutputs.Contains(slowLogicOutputItem))
                .Each(x => x.CalculatedValue = null);
        }

        private void CalculatedMeasuringListOnCalculatedMeasuringRemoved(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
        {
            // Every calculated value missing from the list is cleared, not only e.Element.
            this.SelectMany(x => x.MeasurementSettingList)
                .Where(x => x.CalculatedValue is CalculatedMeasuring measuringItem && !Owner.CalculatedMeasuringList.Contains(measuringItem))
                .Each(x => x.CalculatedValue = null);
        }

        private void MatrixOnRowRemoved(object sender, CzgElementEventArgs<Matrix.CzgMatrixRow2> e)
        {
            // Matching is by reference to the removed row's Imos, so an equal but distinct object
            // is kept.
            this.SelectMany(x => x.TriggerSettingList)
                .Where(x => ReferenceEquals(x.Imos, e.Element.Imos))
                .Each(ts => ts.Imos = null);
        }
    }
}
