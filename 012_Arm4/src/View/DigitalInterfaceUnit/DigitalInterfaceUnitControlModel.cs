/*
 * Drives a loopback-test page for two line interfaces of the device. Loading builds, for each
 * signal part, start buttons, caption labels and result cells for each interface, shown only where
 * that part has both command receive and transmit enabled. A start command pulses a code into a
 * device memory word and greys the affected result cells. The update timer then rereads a status
 * block on the UI thread, decodes a 5-bit time per part and colours each cell green or red. The
 * lists are plain and are replaced wholesale, so UpdateProperty must run after each rebuild or
 * result change for bindings to refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Blocks;
using Telerik.Windows.Controls;
using Arm4.ViewModel;
using Cfg.Properties;
using Melrevio.Base;


namespace Arm4.View.DigitalInterfaceUnit
{
    class DigitalInterfaceUnitControlModel : PageViewModelBase
    {
        #region Methods

        /// <summary>
        /// Runs on LoadCommand: the lists must exist before GetWaitResult fills them, hence this
        /// order.
        /// </summary>
        private void InitFunc(object obj)
        {
            Init();
            
            GetWaitResult();
        }

        #region Init        

        /// <summary>
        /// Replaces all six lists with fresh ones of partCount entries each, so earlier results and
        /// colours are dropped.
        /// </summary>
        private void Init()
        {
            StartTestButtonsFirstInterface = new List<ButtonInfo>();
            StartTestButtonsSecondInterface = new List<ButtonInfo>();
            ResultTestLabelsFirstInterface = new List<ButtonInfo>();
            ResultTestLabelsSecondInterface = new List<ButtonInfo>();
            ResultTestButtonsFirstInterface = new List<ButtonInfo>();
            ResultTestButtonsSecondInterface = new List<ButtonInfo>();

            // One command set per line interface: the first entry feeds the first interface and
            // the last feeds the second, so with a single entry both columns share it.
            var enCmdParams = _t200.Config.UpaskInterfaceSettings
                .LineInterfaces.Select(x => x.CommandSetParams);

            // Index -1 starts the test for every part of the interface at once.
            StartFirstInterfaceTestCommand = new DelegateCommand(obj => StartTestFunctionInterface(obj, -1, 0));
            StartSecondInterfaceTestCommand = new DelegateCommand(obj => StartTestFunctionInterface(obj, -1, 1));

            for (int i = 0; i < partCount; i++)
            {
                // Copy of the loop variable for the lambdas below; capturing i itself would leave
                // every command holding its final value, partCount.
                int buttonIndex = i;

                // A part is shown only if both receive and transmit are enabled for it; with no
                // command set, ?. yields null, ?? gives false and && skips the second, unguarded
                // lookup.
                var isVisibleButtonFirstInterface = (enCmdParams.FirstOrDefault()?.EnableCmdRec_Param[i].Value ?? false) &&
                    enCmdParams.FirstOrDefault().EnableCmdTransm_Param[i].Value;

                var isVisibleButtonSecondInterface = (enCmdParams.LastOrDefault()?.EnableCmdRec_Param[i].Value ?? false) &&
                    enCmdParams.LastOrDefault().EnableCmdTransm_Param[i].Value;

                // Captions name the 16 commands each part covers: part 0 gives 1 and 16, part 2
                // gives 33 and 48.
                StartTestButtonsFirstInterface.Add(new ButtonInfo
                {
                    Content = string.Format(Resources.StartTestCommand, 16 * i + 1, 16 * (i + 1)),
                    Command = new DelegateCommand(obj => StartTestFunctionInterface(obj, buttonIndex, 0)),
                    ButtonVisible = isVisibleButtonFirstInterface
                });
                
                StartTestButtonsSecondInterface.Add(new ButtonInfo
                {
                    Content = string.Format(Resources.StartTestCommand, 16 * i + 1, 16 * (i + 1)),
                    Command = new DelegateCommand(obj => StartTestFunctionInterface(obj, buttonIndex, 1)),
                    ButtonVisible = isVisibleButtonSecondInterface
                });

                ResultTestLabelsFirstInterface.Add(new ButtonInfo
                {
                    Content = string.Format(Resources.ResultTestCommand, 16 * i + 1, 16 * (i + 1)),
                     ButtonVisible =  isVisibleButtonFirstInterface                    
                });
                
                ResultTestLabelsSecondInterface.Add(new ButtonInfo
                {
                    Content = string.Format(Resources.ResultTestCommand, 16 * i + 1, 16 * (i + 1)),
                    ButtonVisible = isVisibleButtonSecondInterface 
                });

                // Result cells start empty; a start command or GetWaitResult fills their Content
                // and Color later.
                ResultTestButtonsFirstInterface.Add(new ButtonInfo{ButtonVisible=isVisibleButtonFirstInterface});
                ResultTestButtonsSecondInterface.Add(new ButtonInfo{ButtonVisible=isVisibleButtonSecondInterface});                
            }

            UpdateProperty();
        }
        
        protected override void OnUpdate()
        {
            Init();
        }

        /// <summary>
        /// The lists and computed flags reach the view only through these notifications, because
        /// neither List nor the getters report changes themselves.
        /// </summary>
        private void UpdateProperty()
        {
            OnPropertyChanged("IsFirstLoopbackTestEnabled");
            OnPropertyChanged("IsSecondLoopbackTestEnabled");

            OnPropertyChanged("StartTestButtonsFirstInterface");
            OnPropertyChanged("StartTestButtonsSecondInterface");

            OnPropertyChanged("ResultTestButtonsFirstInterface");
            OnPropertyChanged("ResultTestButtonsSecondInterface");

            OnPropertyChanged("ResultTestLabelsFirstInterface");
            OnPropertyChanged("ResultTestLabelsSecondInterface");

            OnPropertyChanged("IsEnabled");
        }

        #endregion

        #region Update

        public override void OnUpdateTimer(ITerminal term)
        {
            // Invoke runs the read and the notifications synchronously on the UI dispatcher, where
            // the bound ButtonInfo objects are changed.
            App.Current.Dispatcher.Invoke(new Action(() =>
            {
                GetWaitResult();

                UpdateProperty();
            }));
        }

        /// <summary>
        /// index is -1 for every part or a single part number; lineInterface is 0 for the first
        /// interface and 1 for the second.
        /// </summary>
        private void StartTestFunctionInterface(object obj, int index, int lineInterface)
        {
            var mb = MainViewModel.T200Static.MemoryMap.LineInterfaceLoopTestState; // МБ для записи
            if (mb == null) return;

            int maxPartCount = MainViewModel.T200Static.Config.UpaskInterfaceSettings.MaxPartCount; 
            
            // The value written is index + (maxPartCount + 1) * lineInterface + 2. With
            // maxPartCount 4: all parts of the first interface give 1, part 0 of the first gives
            // 2, all parts of the second give 6, and part 0 of the second gives 7.
            if (!MainViewModel.T200Static.Connection.Client.WriteWord(mb.Address,
                index + (maxPartCount + 1) * lineInterface + 2))
                Message.Error(Resources.ErrorWritingToBuffer);

            // The code stays in the word for about 10 ms and is then reset to 0, so the device
            // sees a pulse.
            System.Threading.Thread.Sleep(10);
            MainViewModel.T200Static.Connection.Client.WriteWord(mb.Address, 0);

            // Greys the cells under test and shows the processing text; the loop bound comes from
            // the first list, and both lists hold partCount entries.
            for (int i = 0; i < ResultTestButtonsFirstInterface.Count; i++)
            {
                if (index >= 0 && i != index) continue;
                var btn = lineInterface == 0 ? ResultTestButtonsFirstInterface[i] : ResultTestButtonsSecondInterface[i];
                btn.Content = Resources.LoopTestPrecessing;
                btn.Color = new SolidColorBrush(Colors.LightGray);
            }

            UpdateProperty();

            System.Threading.Thread.Sleep(100);            
        }

        /// <summary>
        /// Reads 8 bytes of status, one 32-bit word per interface at LineInterfaceOffset * j, then
        /// rewrites the result cells of the selected interface and part; the default arguments
        /// decode them all.
        /// </summary>
        public void GetWaitResult(int index = -1, int line = -1)
        {
            var _manager = MainViewModel.T200Static;
            var mb = _manager.MemoryMap.LineInterfaceStateMessage;

            MainViewModel.T200Static.Connection.ReadMemoryWithSize(mb, 8);

            for (int j = 0; j < _t200.Config.UpaskInterfaceSettings.LineInterfaceCount; j++)
            {
                if (line >= 0 && j != line) continue;

                int res = BitConverter.ToInt32(mb.Data, LineInterfaceOffset * j);

                for (int i = 0; i < ResultTestButtonsFirstInterface.Count; i++)
                {                    
                    if (index > 0 && i != index) continue;

                    // Interface 0 updates the first list; any higher interface number updates the
                    // second.
                    var label = j == 0 ? 
                        ResultTestButtonsFirstInterface[i] : ResultTestButtonsSecondInterface[i];

                    // Part i occupies bits 5i to 5i+4: for res 0x3E0, part 0 reads 0 and passes,
                    // while part 1 reads 31 and fails.
                    int time = (res >> i * 5) & 0x1F; // time - битовое поле длиной 5 бит
                    // With MaxLoopTestTime at 31, only the all-ones value counts as a failure; any
                    // smaller value is shown as the measured time.
                    bool testResult = time < MaxLoopTestTime;

                    label.Content = testResult ? 
                        string.Format(Resources.LoopTestSuccess, time) : Resources.LoopTestBad;

                    label.Color = testResult ? 
                        new SolidColorBrush(Colors.SpringGreen) : new SolidColorBrush(Colors.Red);
                }
            }
        }

        /// <summary>
        /// Blanks every result cell of both interfaces to empty text on white; Init must have built
        /// the lists first.
        /// </summary>
        private void ClearResults()
        {
            Enumerable.Range(0, partCount).Each(
                x =>
                {
                    ResultTestButtonsFirstInterface[x].Content = string.Empty;
                    ResultTestButtonsFirstInterface[x].Color = new SolidColorBrush(Colors.White);

                    ResultTestButtonsSecondInterface[x].Content = string.Empty;
                    ResultTestButtonsSecondInterface[x].Color = new SolidColorBrush(Colors.White);
                });
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The lists and start commands stay null until LoadCommand runs Init. partCount is read
        /// from MainViewModel.T200Static before this body executes, because field initializers run
        /// first.
        /// </summary>
        public DigitalInterfaceUnitControlModel(T200 t200)
        {
            _t200 = t200;            

            LoadCommand = new DelegateCommand(InitFunc);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // After disposal, properties that dereference _t200 throw, while IsTransceiver returns
            // false.
            _t200 = null;
        }

        #endregion

        #region Properties

        private T200 _t200;

        public bool IsTransceiver
        {
            get { return _t200 is T200 && _t200.Config?.UpaskDigitalSettings.Function == UPASKFunction.Transceiver; }
        }

        /// <summary>
        /// Assumes the config holds at least two line interfaces, since it indexes 0 and 1
        /// directly.
        /// </summary>
        public LineInterfaceSettings firstLineInterfaceSettings
        {
            get { return _t200.Config.UpaskInterfaceSettings.LineInterfaces[0]; }
        }

        public LineInterfaceSettings secondLineInterfaceSettings
        {
            get { return _t200.Config.UpaskInterfaceSettings.LineInterfaces[1]; }
        }

        /// <summary>
        /// True when the interface and its loopback test are enabled and, among the first partCount
        /// parts, some part has receive and some part has transmit enabled, not necessarily the
        /// same part.
        /// </summary>
        public bool IsFirstLoopbackTestEnabled
        {
            get
            {
                return firstLineInterfaceSettings.GeneralParams.EnableLineInterface &&
                firstLineInterfaceSettings.GeneralParams.EnableLoopbackTest &&
                firstLineInterfaceSettings.CommandSetParams.EnableCmdRec_Param
                          .Take(partCount)
                          .Any(x => x.Value)
                      &&
                firstLineInterfaceSettings.CommandSetParams.EnableCmdTransm_Param
                    .Take(partCount)
                    .Any(x => x.Value);
            }
        }

        public bool IsSecondLoopbackTestEnabled
        {
            get
            {
                return secondLineInterfaceSettings.GeneralParams.EnableLineInterface &&
                secondLineInterfaceSettings.GeneralParams.EnableLoopbackTest &&
                secondLineInterfaceSettings.CommandSetParams.EnableCmdRec_Param
                          .Take(partCount)
                          .Any(x => x.Value)
                      &&
                secondLineInterfaceSettings.CommandSetParams.EnableCmdTransm_Param
                    .Take(partCount)
                    .Any(x => x.Value);
            }
        }

        public DelegateCommand StartFirstInterfaceTestCommand { get; set; }

        public DelegateCommand StartSecondInterfaceTestCommand { get; set; }

        public DelegateCommand LoadCommand { get; set; }

        public List<ButtonInfo> StartTestButtonsFirstInterface { get; set; }

        public List<ButtonInfo> StartTestButtonsSecondInterface { get; set; }

        public List<ButtonInfo> ResultTestLabelsFirstInterface { get; set; }

        public List<ButtonInfo> ResultTestLabelsSecondInterface { get; set; }

        public List<ButtonInfo> ResultTestButtonsFirstInterface { get; set; }

        public List<ButtonInfo> ResultTestButtonsSecondInterface { get; set; }

        public bool IsEnabled
        {
            get { return true; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Number of signal parts, fixed when the model is built; Init, ClearResults and both
        /// enable flags depend on it.
        /// </summary>
        public int partCount = MainViewModel.T200Static.Config.BlockList.LineInterfaceBlock.PartSignalCount;

        /// <summary>
        /// Byte distance between the interfaces' 32-bit status words in the status block.
        /// </summary>
        public int LineInterfaceOffset = 4;

        #region LineInterface32FunctionStatus

        public int MaxLoopTestTime = 31; // Макс. время шлейфового теста

        #endregion

        #endregion
    }
}
