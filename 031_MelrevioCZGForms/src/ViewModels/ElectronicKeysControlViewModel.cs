/*
 * Backs the electronic keys editor. Update builds one ElectronicKeyControlItem per key of the
 * loaded configuration, and each item's setter skips unchanged values and passes the rest to this
 * view model. Name, state, description, change-state and password edits become commands run
 * through ExecuteCommand, while an arm-state change goes to EditorElectronicKeyState, after a
 * confirmation in some cases. The items read electronKeyList and eckData, so Update has to run
 * with a configuration loaded before ArmState is read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGForms.ViewModels
{
    public class ElectronicKeysControlViewModel : ViewModelBase
    {
        private IElectronicKeysControlView _view;
        private ElectronicKeysControlCommands _commands;
        /// <summary>
        /// Backing list behind ElectronicKeyItems. It is cleared and refilled in place, so the
        /// read-only wrapper made in the constructor stays the same object.
        /// </summary>
        private List<ElectronicKeyControlItem> _electronicKeyItems;
       /// <summary>
       /// Dereferenced without a null check by ChangeElectronicKeyArmState, so it must be assigned
       /// before that method runs. While IsRun is true, a new arm change is refused with an error
       /// message.
       /// </summary>
       public EditorElectronicKeyState EditorElectronicKeyState;

       /// <summary>
       /// Arm states read by ElectronicKeyControlItem.ArmState and indexed by a key's position in
       /// electronKeyList. While it is null, every key reads as false.
       /// </summary>
       public System.Collections.Generic.List<bool> eckData;
       /// <summary>
       /// Set only by Update when CzgConfig is present. Until then it is null and the ArmState
       /// getter fails on IndexOf. If CzgConfig later becomes null, it keeps the previous list.
       /// </summary>
       public ElectronicKeyList electronKeyList;
        public ReadOnlyCollection<ElectronicKeyControlItem> ElectronicKeyItems { get; private set; }
        
        public ElectronicKeysControlViewModel(IElectronicKeysControlView view)
        {
            _view = view;
            _commands = new ElectronicKeysControlCommands(); 
            RegisterCommandSuite(_commands);

            _electronicKeyItems = new List<ElectronicKeyControlItem>();
            // AsReadOnly wraps the list rather than copying it, so later Clear and AddRange calls
            // show through ElectronicKeyItems.
            ElectronicKeyItems = _electronicKeyItems.AsReadOnly();
        }

        /// <summary>
        /// Declared with new, so it hides the base Update. A call through a ViewModelBase reference
        /// runs only the base method and skips the rebuild of the items.
        /// </summary>
        public new void Update()
        {
            base.Update();

            // The list is cleared first so that a missing configuration leaves no items for keys
            // from an earlier configuration.
            _electronicKeyItems.Clear();

            if (CzgConfig != null)
            {
                _electronicKeyItems.AddRange(CzgConfig.ElectronicKeysSettings.ElectronicKeyList.Select(x => 
                    new ElectronicKeyControlItem(x, this)));

                electronKeyList = CzgConfig.ElectronicKeysSettings.ElectronicKeyList;
            }
        }

        public void ChangeElectronicKeyName(ElectronicKey eKey, string newValue)
        {
            if (eKey == null)
                throw new ArgumentNullException("ElectronicKey name");

            // An unchanged name creates no command.
            if (eKey.Name == newValue)
                return;
            ExecuteCommand(_commands.ChangeElectronicKeyName_CreateCommand(eKey, newValue));

        }

        public void ChangeElectronicKeyState(ElectronicKey eKey, bool newValue)
        {
            if (eKey == null)
                throw new ArgumentNullException("ElectronicKey state");
            if (eKey.State == newValue)
                return;
            ExecuteCommand(_commands.ChangeElectronicKeyState_CreateCommand(eKey, newValue));
        }

        /// <summary>
        /// Does nothing while the editor state reports IsRun (after showing an error) or when there
        /// are no setting suites. Otherwise the prompt shows the one-based key number and the
        /// description for the target state. For example, Index 2 with newValue true gives number 3
        /// and DescActive.
        /// </summary>
        public void ChangeElectronicKeyArmState(ElectronicKey eKey, bool newValue)
        {
            if (EditorElectronicKeyState.IsRun)
            {
                Common.Common.ShowError(Resources.EditorElectronicKeyState_OperationNotFinished);
                return;
            }
            //Ничего не делаем, если нет ни одной группы уставок
            if (!CzgConfig.SettingSuiteList.Any())
                return;

            // This is null when the view is another IElectronicKeysControlView implementation, and
            // then no confirmation is asked. The same happens when IsArm is false.
            ElectronicKeysControlView arm = _view as ElectronicKeysControlView;


            var message = string.Format(Resources.ElectronicKeysControlViewModel_ChangingECUToState, eKey.Index + 1, eKey.Name, newValue ? eKey.DescActive : eKey.DescPassive);

            // если на группу назначен ЭК, то выведем соответствующее сообщение
            if (CzgConfig.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.ECK && 
                CzgConfig.SettingSuiteList.Any(setting => setting.SourceSignalEck == eKey ))
            {
                var eName = eKey.Name;

                // The suite named is the one at ActiveSettingsIndex, not necessarily the suite
                // bound to this key.
                var sName = CzgConfig.SettingSuiteList[CzgConfig.SettingSuiteList.ActiveSettingsIndex].Name;
                message = string.Format(Resources.ElectronicKeysControlViewModel_GroupSettingChangeover, sName, eName);
            }
            // если только через ПО
            if (arm != null && arm.IsArm)
                if (MessageBox.Show(message, Resources.ElectronicKeysControlViewModel_ChangingStatusECU, MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
                    return;

            // Reached after a Yes answer or when no prompt was shown. The change is handed to the
            // editor state, not run as a command.
            EditorElectronicKeyState.StartСhange(eKey, newValue);
        }

        public void ChangeElectronicKeyDescAct(ElectronicKey eKey, string newValue)
        {
            if (eKey == null)
                throw new ArgumentNullException("eKey");
            if (eKey.DescActive != newValue)
                ExecuteCommand(_commands.ChangeElectronicKeyDescActive_CreateCommand(eKey, newValue));
        }

        public void ChangeElectronicKeyDescPass(ElectronicKey eKey, string newValue)
        {
            if (eKey == null)
                throw new ArgumentNullException("eKey");
            if (eKey.DescPassive != newValue)
                ExecuteCommand(_commands.ChangeElectronicKeyDescPassive_CreateCommand(eKey, newValue));
        }

        public void ChangeElectronicKeyChangeState(ElectronicKey eKey, bool newValue)
        {
            if (eKey == null)
                throw new ArgumentNullException("eKey");
            if (eKey.ChangeState != newValue)
                ExecuteCommand(_commands.ChangeElectronicKeyChangeState_CreateCommand(eKey, newValue));
        }

        public void ChangeElectronicKeyPassword(ElectronicKey eKey, string newValue)
        {
            if (eKey == null)
                throw new ArgumentNullException("eKey");
            if (eKey.Password != newValue)
                ExecuteCommand(_commands.ChangeElectronicKeyPassword_CreateCommand(eKey, newValue));
        }
    }

    /// <summary>
    /// Элемент вью модель
    /// </summary>
    public class ElectronicKeyControlItem
    {
        private ElectronicKeysControlViewModel _viewModel;

        public ElectronicKey ElectronicKey { get; private set; }

        public ElectronicKeyControlItem(ElectronicKey eKey, ElectronicKeysControlViewModel viewModel)
        {
            ElectronicKey = eKey;
            _viewModel = viewModel;
        }

        /// <summary>
        /// One-based number for display: a key with Index 0 shows as 1.
        /// </summary>
        public int Number
        {
            get { return ElectronicKey.Index + 1; }
        }

        public string Name
        {
            get { return ElectronicKey.Name; }
            set
            {
                if (ElectronicKey.Name == value)
                    return;

                // The rename runs inside a BlockList batch change. A batch is opened here only if
                // none is open, and any batch still open afterwards is ended.
                if (!_viewModel.CzgConfig.BlockList.InBatchChanging)
                    _viewModel.CzgConfig.BlockList.BeginBatchChanging();
                // A null name is stored as an empty string.
                _viewModel.ChangeElectronicKeyName(ElectronicKey, value ?? "");
                if (_viewModel.CzgConfig.BlockList.InBatchChanging)
                    _viewModel.CzgConfig.BlockList.EndBatchChanging();
            }
        }

        public bool State
        {
            get { return ElectronicKey.State; }
            set
            {
                if (ElectronicKey.State == value)
                    return;
                _viewModel.ChangeElectronicKeyState(ElectronicKey, value);
            }
        }
        public bool ArmState
        {
            get {

                // The key's position in electronKeyList selects the eckData entry. A key missing
                // from the list, no data, or too few entries all read as false.
                int eckId = _viewModel.electronKeyList.IndexOf(ElectronicKey);
                if (_viewModel.eckData != null && eckId != -1 && _viewModel.eckData.Count > ElectronicKey.Index)
                    return _viewModel.eckData[eckId];
                else
                    return false;
            }
            // The assigned value is ignored: the request is always for the opposite of the state
            // read now, so a key that reads true gets a request for false.
            set { _viewModel.ChangeElectronicKeyArmState(ElectronicKey, !ArmState); }
        }

        public string DescA
        {
            get { return ElectronicKey.DescActive; }
            set {
                // A null description becomes an empty string, and an unchanged value creates no
                // command.
                if (ElectronicKey.DescActive != value)
                    _viewModel.ChangeElectronicKeyDescAct(ElectronicKey, value ?? string.Empty);
            }
        }

        public string DescP
        {
            get { return ElectronicKey.DescPassive; }
            set
            {
                if (ElectronicKey.DescPassive != value)
                    _viewModel.ChangeElectronicKeyDescPass(ElectronicKey, value ?? string.Empty);
            }
        }

        public bool ChangeState
        {
            get { return ElectronicKey.ChangeState; }
            set
            {
                if (ElectronicKey.ChangeState != value)
                    _viewModel.ChangeElectronicKeyChangeState(ElectronicKey, value);
            }
        }

        public string Password
        {
            get { return ElectronicKey.Password; }
            set
            {
                // Unlike the description setters, this passes a null password on unchanged.
                if (ElectronicKey.Password != value)
                    _viewModel.ChangeElectronicKeyPassword(ElectronicKey, value);
            }
        }
    }
}
