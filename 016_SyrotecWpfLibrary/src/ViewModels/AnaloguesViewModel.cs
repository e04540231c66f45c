/*
 * Builds and refreshes a table of analogue measurements for one terminal. InternalInitialize,
 * reached through the base class's Initialize, fills one row per analogue input and then one row
 * per protection vector. It then subscribes to the terminal's measurement manager, which calls
 * HandleAnalogueInputs and HandleProtectMeasures with new data. Both handlers rely on that row
 * order: inputs take positions 0 to N-1 and protection vectors start at N, where N is the input
 * count. Commands bound to the view toggle which rows are visible and change the number of
 * decimals in CellFormat.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGWpfPresentation.Commands;

namespace Syrotec.WpfLibrary.ViewModels
{
    public class AnaloguesViewModel : ArmViewModelBase, IAnMeasuresSubscriber
    {
        /// <summary>
        /// Set only when the terminal given to Initialize is of this Terminal type; otherwise it
        /// stays null and no rows exist.
        /// </summary>
        private Terminal E3Terminal;

        /// <summary>
        /// Row layout: for example, with 4 analogue inputs and protections holding 2 and 3 vectors,
        /// rows 0-3 are inputs and rows 4-8 are vectors, named "1." to "9." in that order.
        /// </summary>
        List<AnalogueMeasureValueDataModel> _analoguesValues;
        /// <summary>
        /// Starts at -1; only the property setter changes it.
        /// </summary>
        int _baseVectorIndex = -1;
        /// <summary>
        /// Decimal places used by CellFormat; 4 gives "{0:F4}".
        /// </summary>
        int PrecisionPointValue = 4;

        bool ProtectVectorsShowing = true;
        bool SelectedShowing = false;

        /// <summary>
        /// Nothing is built here; the rows and the subscription are created once Initialize
        /// receives a non-null terminal.
        /// </summary>
        public AnaloguesViewModel()
        {
        }

        // вывод на экран всех измерений или только выбранных
        public void ChangeSelectedShowing()
        {
            // When the filter is on, only selected rows stay visible; when it is off, every row
            // becomes visible again, including protection vectors hidden by
            // ChangeProtectVectorsShowing.
            SelectedShowing = !SelectedShowing;
            foreach (var item in this.AnaloguesValues)
                item.Visible = item.Selected || !SelectedShowing;
        }

        // вывод на экран защитных векторов
        public void ChangeProtectVectorsShowing()
        {
            ProtectVectorsShowing = !ProtectVectorsShowing;

            // The loop starts after the last analogue input row, so only protection vector rows
            // are shown or hidden. For example, with 4 inputs and 9 rows, rows 4 to 8 change.
            for (int i = E3Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count;
                i < AnaloguesValues.Count; i++ )
                AnaloguesValues[i].Visible = ProtectVectorsShowing;
        }

        // увеличение разрядности значений скобкой
        public void IncPrecision()
        {
            // No bound is applied; each call moves the value by one and tells the view to re-read
            // CellFormat.
            PrecisionPointValue ++;
            NotifyPropertyChanged("CellFormat");
         }

        // уменьшение разрядности значений скобкой
        public void DecPrecision()
        {
            PrecisionPointValue--;
            NotifyPropertyChanged("CellFormat"); 
       }

        public List<AnalogueMeasureValueDataModel> AnaloguesValues
        {
            get { return _analoguesValues; }
        }

        public string CellFormat
        {
            // For example, PrecisionPointValue 4 gives "{0:F4}", which formats 3.14159 as
            // "3.1416"; after IncPrecision it gives "{0:F5}".
            get { return "{0:F"+PrecisionPointValue+"}"; }
        }

        public int BaseVectorIndex
        {
            get
            {
                return _baseVectorIndex;
            }
            set
            {
                // The event is raised only on a real change, so setting the same index twice
                // notifies once.
                if (_baseVectorIndex != value)
                {
                    _baseVectorIndex = value;
                    NotifyPropertyChanged("BaseVectorIndex");
                }
            }
        }

        private DelegateCommand protectVectorsShowingChangeCommand;
        public ICommand ProtectVectorsShowingChangeCommand
        {
            get
            {
                // The command is created on first read and then reused, so every binding shares
                // one instance. The other command properties follow the same pattern.
                if (protectVectorsShowingChangeCommand == null)
                    protectVectorsShowingChangeCommand = new DelegateCommand(ChangeProtectVectorsShowing);
                return protectVectorsShowingChangeCommand;
            }
        }

        private DelegateCommand selectedShowingChangeCommand;
        public ICommand SelectedShowingChangeCommand
        {
            get
            {
                if (selectedShowingChangeCommand == null)
                    selectedShowingChangeCommand = new DelegateCommand(ChangeSelectedShowing);
                return selectedShowingChangeCommand;
            }
        }

        private DelegateCommand incPrecisionCommand;
        public ICommand IncPrecisionCommand
        {
            get
            {
                if (incPrecisionCommand == null)
                    incPrecisionCommand = new DelegateCommand(IncPrecision);
                return incPrecisionCommand;
            }
        }
        private DelegateCommand decPrecisionCommand;
        public ICommand DecPrecisionCommand
        {
            get
            {
                if (decPrecisionCommand == null)
                    decPrecisionCommand = new DelegateCommand(DecPrecision);
                return decPrecisionCommand;
            }
        }


        protected override void InternalInitialize()
        {
            // Only this terminal type is handled; any other type leaves the view model without
            // rows or subscriptions.
            var terminal = Terminal as Terminal;
            if (terminal == null)
                return;
            this.E3Terminal = terminal;

            _analoguesValues = new List<AnalogueMeasureValueDataModel>();

            // A single counter runs through both loops, so vector rows continue the input
            // numbering instead of restarting at 1.
            var cnt = 1;
            foreach (AnInputDesc inputDesc in terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs)
            {
                _analoguesValues.Add(new AnalogueMeasureValueDataModel
                {
                    Name = string.Format("{0}. {1}", cnt++, inputDesc.Name),
                    Visible = true,
                });
            }

            foreach (ProtectDesc protDesc in terminal.MapMeasurements.ProtectsDescription.Protects)
            {
                foreach (ProtectVectorInfo vector in protDesc.ProtectVectors)
                {
                    _analoguesValues.Add(new AnalogueMeasureValueDataModel
                    {
                        Name = string.Format("{0}. {1}", cnt++, vector.VectorName),
                        Visible = true,
                    });
                }
            }

            // Reading starts only after every row exists, because the handlers index rows directly
            // by position.
            RunReading();
        }

        void RunReading()
        {
            // Both measure types are requested from the same subscriber with the value 2000, and
            // StopReading removes this subscriber from the manager.
            E3Terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.AnalogueInputs, 2000);
            E3Terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.ProtectMeasures, 2000);
        }

        void StopReading()
        {
            E3Terminal.AnMeasuresManager.RemoveSubscriber(this);
        }

        public void HandleMeasures(List<AnalogueData> analoguedata)
        {
        }

        public void HandleCalcMeasures(List<double> calcMeasures)
        {
        }

        public void HandleAnalogueInputs(List<AnalogueInputData> analogueInputs)
        {
            var cnt = 0;
            foreach (AnInputDesc inputDesc in E3Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs)
            {
                // Incoming values are matched to rows by position, so the list must hold at least
                // as many entries as there are input descriptions. For example, a value of 57.7
                // with Transformation 100 and Nominal 57.7 gives Primary 5770, Secondary 57.7 and
                // Relative 1.
                var xVector = analogueInputs[cnt];
                _analoguesValues[cnt].Primary = xVector.Value*inputDesc.Transformation;
                _analoguesValues[cnt].Secondary = xVector.Value;
                _analoguesValues[cnt].Relative = xVector.Value/inputDesc.Nominal;
                _analoguesValues[cnt].Angle = xVector.Angle;
                _analoguesValues[cnt].Frequency = xVector.Freq;
                _analoguesValues[cnt].Index = cnt;
                cnt++;
            }
            // The rows also raise their own change events. This extra notification tells bindings
            // on the whole list to refresh.
            NotifyPropertyChanged("AnaloguesValues");
        }

        public void HandleProtectMeasures(List<AnalogueInputData> protectMeasures)
        {
            // Protection rows start right after the last analogue input row, which matches the
            // order used by InternalInitialize.
            var cnt = E3Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count;
            foreach (ProtectDesc protDesc in E3Terminal.MapMeasurements.ProtectsDescription.Protects)
            {
                foreach (ProtectVectorInfo vector in protDesc.ProtectVectors)
                {
                    // Unlike the inputs, each vector reads its entry at its own VectorIndex in the
                    // incoming list, not at its row position. Several vectors can therefore share
                    // one measurement, each with its own transformation and nominal.
                    _analoguesValues[cnt].Primary = protectMeasures[(int)vector.VectorIndex].Value*vector.VectorTransformation;
                    _analoguesValues[cnt].Secondary = protectMeasures[(int)vector.VectorIndex].Value;
                    _analoguesValues[cnt].Relative = protectMeasures[(int)vector.VectorIndex].Value/vector.VectorNominal;
                    _analoguesValues[cnt].Angle = protectMeasures[(int)vector.VectorIndex].Angle;
                    _analoguesValues[cnt].Frequency = protectMeasures[(int)vector.VectorIndex].Freq;
                    _analoguesValues[cnt].Index = cnt;
                    cnt++;
                }
            }
            NotifyPropertyChanged("AnaloguesValues");
        }

        private void CorrectAnglesToBase(int from, int count)
        {
        }
    }
}
