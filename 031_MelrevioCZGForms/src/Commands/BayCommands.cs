/*
 * Provides the commands behind the bay list: adding, removing and reordering bays, and setting
 * which signal serves as a bay's control-mode key. The bay commands only wrap calls to
 * CzgConfig.ControlModeSource in labelled commands from the base class's CreateCommand; none run
 * here, so the caller decides when to execute them.
 */
using System;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Views;
using Melrevio.CzgServices.TransactionService;
using static IEC61850.CidEnums;

namespace Melrevio.CZGForms.Commands
{
    public class BayCommands : CzgCommandSuiteBase
    {
        public ICzgCommand BayCreateCommand()
        {
            return CreateCommand(Resources.BayCommands_BaysCreateCommand_Adding_a_bay,
                () => {
                    CzgConfig.ControlModeSource.AddBay();
                });
        }

        public ICzgCommand DeleteBayCommand(CzgBay bay)
        {
            return CreateCommand(Resources.BayCommands_DeleteBayCommand_Remove_Bay,
                () =>
                {
                    CzgConfig.ControlModeSource.RemoveBay(bay);
                });
        }

        public ICzgCommand UpBayCommand(CzgBay bay)
        {
            return CreateCommand(Resources.BaysCommands_UpBayCommand_Move_Bay,
                () =>
                {
                    CzgConfig.ControlModeSource.UpBay(bay);
                });
        }

        public ICzgCommand DownBayCommand(CzgBay bay)
        {
            // Shares the move label with UpBayCommand, so both directions show the same
            // description.
            return CreateCommand(Resources.BaysCommands_UpBayCommand_Move_Bay,
                () =>
                {
                    CzgConfig.ControlModeSource.DownBay(bay);
                });
        }

        public ICzgCommand SelectSignalCommand(CzgBay bay, SignalTag selectedSignal)
        {
            // Built directly as a CzgCommand rather than through CreateCommand, and it writes only
            // to the bay object, not through ControlModeSource.
            return new CzgCommand(Resources.BayViewModel_SelectSignal_Change_control_mode_Local, () =>
                 {
                     // A null selectedSignal clears the key: the type falls back to Unknown and
                     // Lockey becomes null.
                     bay.LockeyType = selectedSignal?.Type ?? ObjectTypesEnum.Unknown;
                     bay.Lockey = selectedSignal?.Value;
                 });
        }
    }
}
