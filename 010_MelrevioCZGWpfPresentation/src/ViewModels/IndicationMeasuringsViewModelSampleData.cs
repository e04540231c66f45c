/*
 * Fills IndicationMeasuringsViewModel with fixed placeholder trees instead of loaded data. The
 * constructor and each Updating pass both call GenerateSampleData. That method builds fresh
 * collections of list nodes and assigns them to Measurings and IndicationMeasurings, replacing any
 * previous collection objects.
 */
using System.Collections.ObjectModel;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationMeasuringsViewModelSampleData : IndicationMeasuringsViewModel
    {
        public IndicationMeasuringsViewModelSampleData()
        {
            GenerateSampleData();
        }

        protected override void Updating()
        {
            // The base update runs first, and the sample collections are assigned after it. They
            // are therefore what both properties hold when Updating returns.
            base.Updating();
            GenerateSampleData();
        }



        private void GenerateSampleData()
        {
            // Three empty list nodes form the top level of the plain measurings tree.
            var measurings = new ObservableCollection<MeasuringTreeNode>
                                 {
                                     new AnalogInputListMeasuringTreeNode(),
                                     new ProtectListMeasuringTreeNode(),
                                     new CalculatedMeasuringListTreeNode()
                                 };

            Measurings = measurings;

            // The first indication node gets one child and is expanded, so the sample tree shows
            // an opened nested level. The other two nodes stay empty.
            var indicationMeasurings = new ObservableCollection<MeasuringTreeNode>
                                           {
                                               new AnalogInputListMeasuringTreeNode
                                                   {
                                                       ChildItems =
                                                           new ObservableCollection<MeasuringTreeNode>
                                                               {
                                                                   new AnalogInputListMeasuringTreeNode()
                                                               },
                                                       IsExpanded = true
                                                   },
                                               new ProtectListMeasuringTreeNode(),
                                               new CalculatedMeasuringListTreeNode()
                                           };

            IndicationMeasurings = indicationMeasurings;
        }
    }
}
