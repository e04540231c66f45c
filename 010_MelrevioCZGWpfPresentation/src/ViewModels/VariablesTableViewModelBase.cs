/*
 * Base view model for a table of protocol variables grouped by IEC 103 slave devices: it keeps the
 * slave list built from the configuration, the selected slave and a child view model that edits
 * that slave's variables. Commands add or remove slaves and add, delete or move variables; each
 * change goes through ExecuteCommand's builder, and the command wrappers then call Update, which
 * rebuilds Slaves in UpdateProperties and reselects a slave. Derived classes supply the child view
 * model through CreateDefaultViewModel, called from the base constructor. The CurrentSlave setter
 * pushes the selection into the child only once that child exists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.Windows.Input;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGWpfPresentation.Commands;

using Melrevio.CZGWpfPresentation.ViewModels.Protocols;
using Syrotec.AltFXtension;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    /// <summary>
    /// Описывает общий (базовый)  класс с таблицей конфигурирования
    /// параметров протокола для каждого из протоколов прибора РЗА
    /// </summary>
    /// <typeparam name="T">Тип конфигурации параметров протокола</typeparam>
    public abstract class VariablesTableViewModelBase<T> : ViewModelBase
        where T : CzgVariableTableItemBaseParameters
    {
        //-------------------------------------------------------------------
        // Поля класса
        //-------------------------------------------------------------------

        // Свойства для хранения состояния для конфигурирования переменных таблицы 
        private SlavesListItem _currentSlave;
        // ViewModel текущего ведомого завистимо от типа конфигурации
        private SlaveItemViewModelBase<T> _currentSlaveViewModel;
        // Номер текущей строки
        private int _currentRowIndex;

        /// <summary>
        /// Command objects are created on the first read of their properties and then reused, so a
        /// view always gets the same instance.
        /// </summary>
        private DelegateCommand<int> _addVarCommand;
        private DelegateCommand _deleteVarCommand;
        private DelegateCommand _moveUpVarCommand;
        private DelegateCommand _moveDownVarCommand;

        private DelegateCommand _addSlaveCommand;
        private DelegateCommand _removeSlaveCommand;

        /// <summary>
        /// Создает ViewModel для конфигурирования каждого 
        /// из ведомых устройств
        /// </summary>
        /// <returns></returns>
        public abstract SlaveItemViewModelBase<T> CreateDefaultViewModel();

        //-------------------------------------------------------------------
        // Свойства класса
        #region Свойства для конфигурирования ведомых устройств контроллера

        /// <summary>
        /// ViewModel текущего ведомого завистимо от типа конфигурации
        /// </summary>
        public SlaveItemViewModelBase<T> CurrentSlaveViewModel
        {
            get => _currentSlaveViewModel;
            set
            {
                // The field is always stored; only the notification depends on a slave being
                // selected.
                _currentSlaveViewModel = value;
                // При изначальном запуске формы текущий ведомый ещё не выбран
                if (CurrentSlave == null) return;

                NotifyPropertyChanged("CurrentSlaveViewModel");
            }
        }


        /// <summary>
        /// Свойство для отоюражения ComboBox с именами ведомых устройств
        /// </summary>
        public SlavesListItem CurrentSlave
        {
            get => _currentSlave;
            set
            {
                _currentSlave = value;
                // While no child view model exists, as during the constructor's first refresh, the
                // value is only stored: the child is not updated and no notifications are raised.
                if (CurrentSlaveViewModel == null) return;

                CurrentSlaveViewModel.Slave = CurrentSlave.Maybe(item => item.Slave);

                NotifyPropertyChanged("CurrentSlave");
                NotifyPropertyChanged("Slaves");
            }
        }

        /// <summary>
        /// Список ведомых устройств
        /// </summary>
        public ObservableCollection<SlavesListItem> Slaves { get; private set; }


        /// <summary>
        /// Номер текущей строки
        /// </summary>
        public int CurrentRowIndex
        {
            get { return _currentRowIndex; }
            set
            {
                _currentRowIndex = value;           
                NotifyPropertyChanged("CurrentRowIndex");
            }
        }
        #endregion
                
        //-------------------------------------------------------------------
        /// <summary>
        ///  Конструктор
        /// </summary>
        public VariablesTableViewModelBase()
        {
            // CreateDefaultViewModel is abstract and called from here, so a derived override runs
            // before the derived class's own constructor body.
            OnCreate();            
        }

        public VariablesTableViewModelBase(CzgConfig2 config)
        {
            // The config is assigned before OnCreate, so the refresh started by the CzgConfig
            // setter runs while CurrentSlaveViewModel is null and _children is empty; that pass
            // builds the list and stores a slave, but the child gets neither the slave nor the
            // config.
            CzgConfig = config;
            OnCreate();            
        }

        private void OnCreate()
        {
            ViewName = Properties.Resources.VariableTable;
            ViewDescription = Properties.Resources.VariableTableConfiguringText;
            ViewImageFileName = "goose1_revert.png";

            // При каждом запуске формы автоматически открывается
            // конфигурирование первого же ведомого
            CurrentSlaveViewModel = CreateDefaultViewModel();
            // Registering the child gives it the current CommandManager and includes it in the
            // base class's config, refresh and IsUpdating propagation.
            AddChild(CurrentSlaveViewModel);
        }

        //-------------------------------------------------------------------
        // Методы класса
        //-------------------------------------------------------------------
        // Методы для обновления состояния ViewModel
        protected override void UpdateProperties()
        {
            base.UpdateProperties();
            // The previous selection is kept as the underlying slave object, because the list
            // items are recreated below and the old item would no longer be in Slaves.
            var current = CurrentSlave.Maybe(cs => cs.Slave);
            Slaves = new ObservableCollection<SlavesListItem>(CzgConfig.Iec103Slaves.Select(slave => new SlavesListItem(slave)).ToList());
            // The selection is kept when that slave is still configured; otherwise the first slave
            // is chosen, or null if there are none. Example: slaves A, B, C with B selected; after
            // B is deleted the list is A, C and A becomes current.
            CurrentSlave = current.In(Slaves.Select(sl => sl.Slave).ToList()) ? Slaves.FirstOrDefault(sl => sl.Slave == current) : Slaves.FirstOrDefault();
        }


        //-------------------------------------------------------------------
        private void ExecuteAddSlaveCommand()
        {
            ExecuteCommand(Properties.Resources.AddSlaveCommand).
                WithArguments(CzgConfig.Iec103Slaves).
                Action(slaves =>
                {
                    var newSlave = new CzgIec103Slave(slaves);
                    // Picks the smallest positive suffix not already used by any slave's Ru, En or
                    // Es name built from the new slave's default names. Example: if the defaults
                    // with 1 and 2 are taken, num is 3 and 3 is appended to the Ru and En names.
                    var num = 1.UpTo(int.MaxValue).FirstOrDefault(x => !slaves.Any(s => s.Name_Param.Ru == newSlave.Name_Param.Ru + x.ToString()) && !slaves.Any(s => s.Name_Param.En == newSlave.Name_Param.En + x.ToString()) && !slaves.Any(s => s.Name_Param.Es == newSlave.Name_Param.Es + x.ToString()));
                    var prefix = num.ToString();
                    newSlave.Name_Param.Ru += prefix;
                    newSlave.Name_Param.En += prefix;
                    slaves.Add(newSlave);

                    // CurrentSlave is set to the last list item; the Update that the command
                    // wrapper runs afterwards rebuilds Slaves and keeps that selection when its
                    // slave is still configured.
                    CurrentSlave = Slaves.LastOrDefault();
                });
        }

        //-------------------------------------------------------------------
        private bool GetRemoveSelectedSlaveCommandEnabled()
        {
            // Removal is enabled whenever a slave is selected; the slave removed is the one held
            // by the current slave view model.
            return CurrentSlave != null;
        }

        //-------------------------------------------------------------------
        private void ExecuteRemoveSelectedSlaveCommand()
        {
            ExecuteCommand(Properties.Resources.RemoveSlaveCommand).
                WithArguments(new
                {
                    slaves = CzgConfig.Iec103Slaves,
                    removingSlave = CurrentSlaveViewModel.Slave
                }).
                Action(args =>
                {
                    args.slaves.Remove(args.removingSlave);

                    CurrentSlave = Slaves.FirstOrDefault();
                });
        }

        //-------------------------------------------------------------------
        private void ExecuteAddVarCommand(int vartype = 0)
        {
            if (CurrentSlave == null) return;
            ExecuteCommand(Properties.Resources.AddVarCommand).
                WithArguments(CurrentSlave).
                Action(args =>
                {
                    // vartype comes from AddVarCommand's parameter and defaults to 0; the new row
                    // goes to the end of the selected slave's variables.
                    args.Slave.Variables.Add(new CzgVariableTableItem(args.Slave, vartype));
                });
        }

        //-------------------------------------------------------------------
        private void ExecuteDeleteVarCommand()
        {
            // Selected rows are copied into a list first, so the set of targets is fixed before
            // the command runs; rows are removed from the slave's model collection by their
            // underlying VariableItem.
            var forDel = CurrentSlaveViewModel.Variables.Where(variable => variable.IsSelected).ToList();
            if (!forDel.Any()) return;
            // The command name is the RemovingVariables resource formatted with the current
            // slave's name.
            ExecuteCommand(string.Format(Properties.Resources.RemovingVariables, CurrentSlave.Name)).Action(() =>
            {
                foreach (var item in forDel)
                    CurrentSlaveViewModel.Slave.Variables.Remove(item.VariableItem);
            });
        }
        
        //-------------------------------------------------------------------
        private void ExecuteMoveUpVarCommand()
        {
            if (CurrentSlaveViewModel == null) return;
            var forMove = CurrentSlaveViewModel.Variables.Where(variable => variable.IsSelected).ToList();

            if (!forMove.Any()) return;

            ExecuteCommand(Properties.Resources.VariablesTableViewModelBase_MovingVariablesUpList).Action(() =>
            {
                foreach (var item in forMove)
                {
                    // Rows are processed top to bottom in view order, each moved up one place; the
                    // loop stops at the first row already at index 0, so if the topmost selected
                    // row is at the top, no row moves.
                    var index = CurrentSlaveViewModel.Variables.IndexOf(item);
                    if (index > 0)
                        CurrentSlaveViewModel.Slave.Variables.MoveTo(index - 1, item.VariableItem);
                    else
                    {
                        break;
                    }
                }
            });

            // The table is refreshed here, then the selection is restored by matching underlying
            // VariableItem objects, so rows stay selected even if the refresh produced new row
            // view models.
            Update();

            CurrentSlaveViewModel.Variables.ForEach(variable => variable.IsSelected = forMove.Select(m => m.VariableItem).Contains(variable.VariableItem));
            NotifyPropertyChanged("CurrentSlave");
        }

        //-------------------------------------------------------------------
        private void ExecuteMoveDownVarCommand()
        {
            if (CurrentSlaveViewModel == null) return;
            var forMove = CurrentSlaveViewModel.Variables.Where(variable => variable.IsSelected).ToList();

            if (!forMove.Any()) return;
            // Reversing makes the lowest selected row move first, so adjacent selected rows keep
            // their order. Example: rows 2 and 3 selected among five; row 3 moves to 4, then row 2
            // moves to 3.
            forMove.Reverse();
            ExecuteCommand(Properties.Resources.VariablesTableViewModelBase_MovingVariablesDownList).Action(() =>
            {
                foreach (var item in forMove)
                {
                    var index = CurrentSlaveViewModel.Variables.IndexOf(item);
                    // The loop stops at the first row already at the last index, so if the lowest
                    // selected row is at the bottom, no row moves.
                    if (index < CurrentSlaveViewModel.Variables.Count - 1)
                        CurrentSlaveViewModel.Slave.Variables.MoveTo(index + 1, item.VariableItem);
                    else
                    {
                        break;
                    }
                }
            });
            
            Update();

            CurrentSlaveViewModel.Variables.ForEach(variable => variable.IsSelected = forMove.Select(m => m.VariableItem).Contains(variable.VariableItem));
            NotifyPropertyChanged("CurrentSlave");
        }
        


        //-------------------------------------------------------------------
        // Объекты команд
        //-------------------------------------------------------------------

        /// <summary>
        /// Команда, добавляющая IEC103 переменную в коллекцию
        /// </summary>
        public ICommand AddVarCommand
        {
            get
            {
                // Runs the add and then Update, so the slave list and the table show the new row.
                return _addVarCommand ?? (_addVarCommand = new DelegateCommand<int>(
                    (int vartype) =>
                    {
                        ExecuteAddVarCommand(vartype);                        
                        Update();
                    }));
            }
        }

        /// <summary>
        /// Команда, удаляющая IEC103 переменную из коллекции
        /// </summary>
        //-------------------------------------------------------------------
        public ICommand DeleteVarCommand
        {
            get
            {
                return _deleteVarCommand ?? (_deleteVarCommand = new DelegateCommand(
                    () =>
                    {
                        ExecuteDeleteVarCommand();                        
                        Update();
                    }));
            }
        }

        /// <summary>
        /// Команда, переносящая выбранные IEC103 переменные вверх на одну строку в коллекции
        /// </summary>
        //-------------------------------------------------------------------
        public ICommand MoveUpVarCommand
        {
            get
            {
                return _moveUpVarCommand ?? (_moveUpVarCommand = new DelegateCommand(
                    ExecuteMoveUpVarCommand,
                    () =>
                    {
                        // Always enabled; the execute method returns when no slave view model or
                        // no selected row exists.
                        return true;
                    }));
            }
        }

        /// <summary>
        /// Команда, переносящая переменные вниз на одну строку в коллекции
        /// </summary>
        //-------------------------------------------------------------------
        public ICommand MoveDownVarCommand
        {
            get
            {
                return _moveDownVarCommand ?? (_moveDownVarCommand = new DelegateCommand(
                    ExecuteMoveDownVarCommand,
                    () =>
                    {
                        return true;
                    }));
            }
        }

        /// <summary>
        /// Команда, добавляющая ведомое IEC103 устройство в приборе РЗА
        /// </summary>
        //-------------------------------------------------------------------
        public ICommand AddSlaveCommand
        {
            get
            {
                return _addSlaveCommand ?? (_addSlaveCommand = new DelegateCommand(
                     () =>
                     {
                         ExecuteAddSlaveCommand();
                         Update();
                     },
                     () =>
                     {
                         // The slave limit comes from the SerialProtocols_Iec103Master_0 entry of
                         // the limits list: the count of its values when it is an
                         // LzgLimitFlagsSet, otherwise 32. Example: a flags set with 16 values
                         // allows adding slaves until 16 exist.
                         var maxActiveApIdsCount = CzgConfig?.LZGConfig.LimitsList[@"SerialProtocols_Iec103Master_0"].Maybe(limit =>
                             (limit as Melrevio.CZGLib.LZG2.LzgLimitFlagsSet)?.Values.Count ?? 32, 32) ?? 32;
                         // Without a configuration the command is disabled.
                         return
                             CzgConfig != null
                             && CzgConfig.Iec103Slaves.Count < maxActiveApIdsCount;

                     }));
            }
        }

        /// <summary>
        /// Команда, удаляющая выбранное IEC103 устройсвто из прибора РЗА
        /// </summary>
        //-------------------------------------------------------------------
        public ICommand RemoveSlaveCommand
        {
            get
            {
                return _removeSlaveCommand ?? (_removeSlaveCommand = new DelegateCommand(
                    () =>
                    {
                        ExecuteRemoveSelectedSlaveCommand();
                        Update();
                    },
                    GetRemoveSelectedSlaveCommandEnabled));
            }
        }
        //-------------------------------------------------------------------
        internal void NotifyCurrentSlaveNameChanged()
        {
            // A full Update rebuilds the Slaves list items, so a renamed slave shows its new name
            // and stays selected.
            Update();
        }
    }
}
