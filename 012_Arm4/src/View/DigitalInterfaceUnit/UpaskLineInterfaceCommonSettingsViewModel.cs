/*
 * Builds the settings rows for the two Upask line interfaces, where each row holds one parameter
 * with a cell for interface 0 and a cell for interface 1. OnUpdate reads both interfaces' general
 * parameters, creates the row view models in list order, and attaches AfterChange callbacks that
 * recompute which cells are enabled when a value they depend on changes. The callbacks capture the
 * two general-parameter objects and read their current values when they run.
 * FirstEnabledLineInterface and SecondEnabledLineInterface keep the values read at the last
 * update.
 */
namespace Arm4.View.DigitalInterfaceUnit
{
    using System.Collections.Generic;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.LineInterface;
    using Melrevio.CZGLib.LZG2;
    using Syrotec.AltFXtension;
    using Cfg.Properties;
    using System.Linq;
    using Melrevio.CZGLib.CZG2;

    internal class UpaskLineInterfaceCommonSettingsViewModel : ParametersLineInterfaceViewModelBase
    {
        /// <summary>
        /// Enable flags of interfaces 0 and 1 as read in the last OnUpdate; the speed callback
        /// reuses these stored values instead of rereading the parameters.
        /// </summary>
        public bool FirstEnabledLineInterface { get; private set; }

        public bool SecondEnabledLineInterface { get; private set; }

        public UpaskLineInterfaceCommonSettingsViewModel()
            : base()
        {
            // Starts with an empty list so bindings have a non-null collection before the first
            // OnUpdate.
            LineInterfacesList = new List<ParameterLineInterfaceViewModelBase>();
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            LzgLimitsList limitsList = config.LZGConfig.LimitsList;

            // A fresh list on each update drops the previous rows and their callbacks; it is a
            // plain list, so the adds below raise no notification until the end of the method.
            LineInterfacesList = new List<ParameterLineInterfaceViewModelBase>();
            LineInterfaceSettingsList lineInterfacesList = config.UpaskInterfaceSettings.LineInterfaces;
            // Indexes 0 and 1 are read directly, so the settings must hold at least two line
            // interfaces.
            LineInterfaceParams firstGeneralParams = lineInterfacesList[0].GeneralParams;
            LineInterfaceParams secondGeneralParams = lineInterfacesList[1].GeneralParams;
            FirstEnabledLineInterface = firstGeneralParams.EnableLineInterface;
            SecondEnabledLineInterface = secondGeneralParams.EnableLineInterface;
            // Telemechanic cells are enabled only for an enabled interface with a nonzero speed,
            // e.g. interface 0 enabled at speed 0 gives false for column 0; this one list instance
            // is shared by three rows until the speed callback gives each row its own.
            List<bool> isHaveTelemehanicParams_EnabledList = new List<bool>() {
                FirstEnabledLineInterface && firstGeneralParams.Speed > 0,
                SecondEnabledLineInterface && secondGeneralParams.Speed > 0 };
            List<bool> isHaveGeneralParams_EnabledList = new List<bool>() {
                FirstEnabledLineInterface, SecondEnabledLineInterface };

            LineInterfacesList.Add(
                new BoolParameterLineInterfaceCheckBoxViewModel(
                    lineInterfacesList.Select(x => x.GeneralParams.EnableLineInterface_Param).ToList<ICzgParameter<bool>>(),
                    Resources.LineInterfaceParam,
                    Resources.DIO_EnableLineInterface)
                {
                    UpdatePage = true,
                    AfterChange = (value, index) => config.UpaskInterfaceSettings.LineInterfaces[index].GeneralParams.OnEnableLineInterfaceChanged(null, null)
                });

            // Created before the type row so that row's callback can refresh it, but added to the
            // list last; a cell stays disabled while its interface is off or of Emulation type.
            var byteShiftSettings = new BoolParameterLineInterfaceCheckBoxViewModel(
                    lineInterfacesList.Select(x => x.GeneralParams.ByteShift_Param).ToList(),
                    Resources.CompatableParams,
                    Resources.ByteShift)
            { EnabledList = new List<bool> { FirstEnabledLineInterface && firstGeneralParams.TypeLineInterface != LineInterfaceData.TypeLineInterface.Emulation,
                    SecondEnabledLineInterface && secondGeneralParams.TypeLineInterface != LineInterfaceData.TypeLineInterface.Emulation } };

            // The choice items flip each source pair, so an item's Key is the source pair's value
            // and its Value is the source pair's key; the same flip is used for the speed, parity
            // and interface type rows.
            LineInterfacesList.Add(
                new ParameterLineInterfaceComboBoxViewModel<LineInterfaceData.TypeLineInterface>(
                    lineInterfacesList.Select(x => x.GeneralParams.TypeLineInterface_Param).ToList(),
                    LineInterfaceData.DIO_TypeLineInterface.ToList().Select(x => new { Key = x.Value, Value = x.Key }),
                    Resources.LineInterfaceParam,
                    Resources.DIO_TypeLineInterface)
                {
                    EnabledList = isHaveGeneralParams_EnabledList,
                    AfterChange = (value, index) =>
                    {
                        // Runs the interface's own type-change handling first, then rebuilds the
                        // byte-shift cells from both interfaces' current values and pushes the new
                        // enabled states.
                        config.UpaskInterfaceSettings.LineInterfaces[index].GeneralParams.OnTypeLineInterfaceChanged(null, null);
                        // Each entry tests its own interface's current type, so the other
                        // interface's state is unaffected.
                        byteShiftSettings.EnabledList = new List<bool>
                        {
                            firstGeneralParams.EnableLineInterface && firstGeneralParams.TypeLineInterface != LineInterfaceData.TypeLineInterface.Emulation,
                            secondGeneralParams.EnableLineInterface && secondGeneralParams.TypeLineInterface != LineInterfaceData.TypeLineInterface.Emulation
                        };
                        byteShiftSettings.UpdateEnabled();
                    }
                });

            LineInterfacesList.Add(
                new ParameterLineInterfaceComboBoxViewModel<int>(
                    lineInterfacesList.Select(x => x.GeneralParams.SyncLineInterface_Param).ToList(),
                    limitsList.DIO_SyncLineInterface,
                    Resources.LineInterfaceParam,
                    Resources.DIO_SyncLineInterface){ EnabledList = isHaveGeneralParams_EnabledList });

            // A threshold cell needs its interface enabled and loopback testing on; the row is
            // created before the loopback row so that row's callback can reach it, and it is added
            // right after that row.
            var SettingTimeThresHold = new ParameterLineInterfaceRangeViewModel<int>(
                lineInterfacesList.Select(x => x.GeneralParams.TimeThresHold_Param).ToList(),
                limitsList.DIU_TimeThresholdLoopTesting,
                Resources.LoopBackTestParam, Resources.DIO_TimeThresHold)
            { EnabledList = new List<bool>
                {
                    FirstEnabledLineInterface && firstGeneralParams.EnableLoopbackTest,
                    SecondEnabledLineInterface && secondGeneralParams.EnableLoopbackTest
                }};


            LineInterfacesList.Add(
                new BoolParameterLineInterfaceCheckBoxViewModel(
                    lineInterfacesList.Select(x => x.GeneralParams.EnableLoopbackTest_Param).ToList(),
                    Resources.LoopBackTestParam, Resources.DIO_EnableLoopbackTest)
                {
                    EnabledList = isHaveGeneralParams_EnabledList,
                    AfterChange = (value, index) =>
                    {
                        // Both columns are rebuilt from the live values, whichever interface's
                        // checkbox changed.
                        SettingTimeThresHold.EnabledList = new List<bool> { firstGeneralParams.EnableLineInterface && firstGeneralParams.EnableLoopbackTest,
                            secondGeneralParams.EnableLineInterface && secondGeneralParams.EnableLoopbackTest };
                        SettingTimeThresHold.UpdateEnabled();
                    }
                });
            LineInterfacesList.Add(SettingTimeThresHold);

            // Each speed cell is enabled only while the other interface's speed is 0, e.g. with
            // interface 1 at a nonzero speed, column 0 is disabled, so a speed can be picked for
            // one interface only while the other stays at 0.
            LineInterfacesList.Add(
                new ParameterLineInterfaceComboBoxViewModel<int>(
                    lineInterfacesList.Select(x => x.GeneralParams.Speed_Param).ToList(),
                    LineInterfaceData.SpeedValues.Select(x => new { Key = x.Value, Value = x.Key }),
                    Resources.TelemehanicParam, Resources.DIO_Speed)
                { EnabledList = new List<bool> { FirstEnabledLineInterface && secondGeneralParams.Speed == 0,
                        SecondEnabledLineInterface && firstGeneralParams.Speed == 0 },
                    AfterChange = (upask_number, i) =>
                    {
                        // Rows are found by their group and name resources, so this depends on the
                        // speed row keeping the DIO_Speed name and the other telemechanic rows
                        // sharing its group; OfType keeps only ParameterLineInterfaceViewModel
                        // rows.
                        IEnumerable<ParameterLineInterfaceViewModel> HaveTelemehanicParams_OtherList =
                        LineInterfacesList.Where(x => x.Group.Equals(Resources.TelemehanicParam) && !x.Name.Value.Equals(Resources.DIO_Speed))
                        .OfType<ParameterLineInterfaceViewModel>();
                        ParameterLineInterfaceViewModel HaveTelemehanicParam_SpeedSetting = LineInterfacesList
                            .FirstOrDefault(x => x.Name.Value.Equals(Resources.DIO_Speed)) as ParameterLineInterfaceViewModel;
                        // Combines the enable flags from the last update with the current speeds
                        // of both interfaces.
                        HaveTelemehanicParam_SpeedSetting.EnabledList = new List<bool> { FirstEnabledLineInterface && secondGeneralParams.Speed == 0,
                        SecondEnabledLineInterface && firstGeneralParams.Speed == 0 };
                        HaveTelemehanicParam_SpeedSetting.UpdateEnabled();
                        // Each telemechanic row gets its own new list, which replaces the list it
                        // shared from the update.
                        HaveTelemehanicParams_OtherList.Each(x => { x.EnabledList = new List<bool>
                            { firstGeneralParams.EnableLineInterface && firstGeneralParams.Speed > 0,
                            secondGeneralParams.EnableLineInterface &&secondGeneralParams.Speed > 0 };
                            x.UpdateEnabled();
                        });
                        // Notifies the view only after every enabled state has been refreshed.
                        this.OnPropertyChanged("LineInterfacesList");

                        // Only when the callback's first argument is 0 are interface i's time
                        // slots reset to defaults; any other value returns here and leaves the
                        // slots unchanged.
                        if (upask_number != 0)
                        {
                            return;
                        }
                    
                        config.UpaskInterfaceSettings.LineInterfaces[i].TimeSlotParams.SetDefaultSettings();
                    }
                });


            // Offers four consecutive byte counts starting at DataBytesLimit.Min; for example, a
            // minimum of 5 gives 5, 6, 7 and 8.
            LineInterfacesList.Add(
                new ParameterLineInterfaceComboBoxViewModel<int>(
                    lineInterfacesList.Select(x => x.GeneralParams.DataBytes_Param).ToList(),
                    Enumerable.Range((int)LineInterfaceData.DataBytesLimit.Min, 4).Select(x => new { Key = x, Value = x }).ToList(),
                    Resources.TelemehanicParam, Resources.DIO_DataBytes) { EnabledList = isHaveTelemehanicParams_EnabledList });

            LineInterfacesList.Add(
                new ParameterLineInterfaceComboBoxViewModel<int>(
                    lineInterfacesList.Select(x => x.GeneralParams.ControlParity_Param).ToList(),
                    LineInterfaceData.DIO_ControlParity.Select(x => new { Key = x.Value, Value = x.Key }),
                    Resources.TelemehanicParam, Resources.DIO_ControlParity) { EnabledList = isHaveTelemehanicParams_EnabledList });

            // Edits the TypeInterface parameter under the DIO_StopBits caption.
            LineInterfacesList.Add(
                new ParameterLineInterfaceComboBoxViewModel<int>(
                    lineInterfacesList.Select(x => x.GeneralParams.TypeInterface_Param).ToList(),
                    LineInterfaceData.DIO_TypeInterface.Select(x => new { Key = x.Value, Value = x.Key }),
                    Resources.TelemehanicParam, Resources.DIO_StopBits) { EnabledList = isHaveTelemehanicParams_EnabledList });

            // Added last, so byte shift is the final row in the list.
            LineInterfacesList.Add(byteShiftSettings);

            // The list reference was replaced, so bindings refresh the rows and both enable flags
            // only after all rows exist.
            OnPropertyChanged("LineInterfacesList");
            OnPropertyChanged("FirstEnabledLineInterface");
            OnPropertyChanged("SecondEnabledLineInterface");
        }

        /// <summary>
        /// Clears the rows after the base disposal, which drops the callbacks that hold references
        /// to the configuration.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            LineInterfacesList?.Clear();
        }
    }
}
