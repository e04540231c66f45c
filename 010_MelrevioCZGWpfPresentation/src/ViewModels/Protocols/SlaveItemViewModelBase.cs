/*
 * Presents the settings of one slave for editing: its names in three languages, network address,
 * intervals, timeouts and retry count. Assigning Slave triggers Update, and the UpdateProperties
 * override copies the slave's values through the property setters and builds the variable list, or
 * hides the view when there is no slave. Each setter checks its input: numbers must be positive,
 * and names are trimmed, non-empty, at most 30 characters and unique among the other slaves in
 * Slave.Owner. Rejected input is dropped without notice. Only when FromUser is set is the write to
 * the slave wrapped in an ExecuteCommand action with a localized description. SlaveProperties
 * describes each editable property for a property grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGWpfPresentation.Properties;

namespace Melrevio.CZGWpfPresentation.ViewModels.Protocols
{
    public abstract class SlaveItemViewModelBase<T> : ViewModelBase
        where T : CzgVariableTableItemBaseParameters
    {
        #region Constructor

        /// <summary>
        /// Upper bound on a trimmed name's length, checked in all three name setters; a longer name
        /// is ignored without any message.
        /// </summary>
        private const int maxNameLenghtSize = 30;
        private CzgIec103Slave _slave;
        /// <summary>
        /// Local copies returned by the numeric getters; they follow the slave only after
        /// UpdateProperties or an accepted edit.
        /// </summary>
        private int _netAddress;
        private int _connectionInterval;
        private int _generalRequstPeriod;
        private int _dataRequstInterval;
        private int _requestTimeout;
        private int _answerTimeout;
        private int _retryCount;

        /// <summary>
        /// One descriptor per editable property, in display order. Each From call names the
        /// property through a lambda and gives a localized caption; the numeric entries also pass a
        /// second text from the Common resources.
        /// </summary>
        public List<PropertyViewModel> SlaveProperties { get; private set; }

        /// <summary>
        /// Table view model that the name setters call NotifyCurrentSlaveNameChanged on once a name
        /// has been changed.
        /// </summary>
        private VariablesTableViewModelBase<T> _owner;

        public SlaveItemViewModelBase(VariablesTableViewModelBase<T> owner)
        {
            _owner = owner;

            SlaveProperties = new List<PropertyViewModel>
            {
                PropertyViewModel.From(this, x => x.RuName, Properties.Resources.SlaveItemViewModel_SlaveItemViewModel_Имя_на_русском, false),
                PropertyViewModel.From(this, x => x.EnName, Properties.Resources.SlaveItemViewModel_SlaveItemViewModel_Имя_на_английском, false),
                PropertyViewModel.From(this, x => x.EsName, Properties.Resources.SlaveItemViewModel_SlaveItemViewModel_Имя_на_испанском, false),
                PropertyViewModel.From(this, x => x.NetAddress, Properties.Resources.SlaveItemViewModel_SlaveItemViewModel_Сетевой_адрес, false,
                    Common.Properties.Resources.SlaveAddress),
                PropertyViewModel.From(this, x => x.ConnectionInterval, Properties.Resources.SlaveItemViewModel_SlaveItemViewModel_Интервал_между_установлением_связи,
                    false, Common.Properties.Resources.IntervalBetweenConnectionCommands),
                PropertyViewModel.From(this, x => x.GeneralRequstPeriod, Properties.Resources.SlaveItemViewModel_SlaveItemViewModel_Период_общего_опроса__сек_, false,
                    Common.Properties.Resources.IntervalBetweenGeneralSurvey),
                PropertyViewModel.From(this, x => x.DataRequstInterval, Properties.Resources.SlaveItemViewModel_SlaveItemViewModel_Интервал_опроса_данных__мс_, false,
                    Common.Properties.Resources.IntervalBetweenDataRequest),
                PropertyViewModel.From(this, x => x.RequestTimeout, Properties.Resources.SlaveItemViewModel_SlaveItemViewModel_Тайм_аут_подтверждения_запроса__мс_, false,
                    Common.Properties.Resources.MaxConfirmTime),
                PropertyViewModel.From(this, x => x.AnswerTimeout, Properties.Resources.SlaveItemViewModel_SlaveItemViewModel_Тайм_аут_ответа__сек_, false,
                    Common.Properties.Resources.MaxSlaveTimeout),
                PropertyViewModel.From(this, x => x.RetryCount, Properties.Resources.SlaveItemViewModel_SlaveItemViewModel_Кол_во_повторных_попыток_запроса, false,
                    Common.Properties.Resources.MaxConnectionTryCount),
            };
        }

        #endregion


        #region Auxilliary methods

        protected override void UpdateProperties()
        {
            // The base work runs first. With no slave the view is hidden and the backing fields
            // keep their previous values.
            base.UpdateProperties();
            if (Slave == null)
            {
                Visibility = Visibility.Hidden;
                return;
            }
            // Stored names pass through the setters, which validate them again and raise change
            // notices; the name getters read the slave directly either way.
            RuName = Slave.Name_Param.Ru;
            EnName = Slave.Name_Param.En;
            EsName = Slave.Name_Param.Es;
            // Numbers also pass through the setters. A stored value of zero or less fails the
            // value > 0 check, so the field keeps its old value; for example, a slave RetryCount
            // of 0 leaves _retryCount unchanged.
            NetAddress = Slave.NetAddress;
            GeneralRequstPeriod = Slave.GeneralRequstPeriod;
            ConnectionInterval = Slave.ConnectionInterval;
            GeneralRequstPeriod = Slave.GeneralRequstPeriod;
            DataRequstInterval = Slave.DataRequstInterval;
            RequestTimeout = Slave.RequestTimeout;
            AnswerTimeout = Slave.AnswerTimeout;
            RetryCount = Slave.RetryCount;
            // The variable list is rebuilt by the subclass on every update.
            Variables = GetVariables();
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The subclass builds the item view models for the current slave's variables.
        /// </summary>
        public abstract List<VariableItemViewModelBase<T>> GetVariables();

        #endregion


        #region Public properties

        public CzgIec103Slave Slave
        {
            get { return _slave;}
            set
            {
                // Assigning the same instance again skips Update, so it does not refresh the view.
                if (_slave != value)
                {
                    _slave = value;
                    Update();
                }
            }
        }

        public string Name
        {
            get { return Slave.Maybe(s => s.Name); }
        }

        public String RuName
        {
            get { return Slave.Maybe(s => s.Name_Param.Ru); }
            set
            {
                // Trimming comes first, so "  Relay 1 " is checked and stored as "Relay 1" (7
                // characters). The duplicate test compares the trimmed names of the other slaves
                // in Slave.Owner with case-sensitive string equality, so "relay 1" does not clash
                // with "Relay 1".
                var name = value.Trim();
                if (Slave == null || name.Length > maxNameLenghtSize || name == String.Empty ||
                    Slave.Owner.Any(s => s.Name_Param.Ru.Trim() == name && s != Slave))
                    return;
                // Only user-driven changes reach the slave, through an undoable command. The
                // notices below fire in both cases, so the view re-reads the getter, which returns
                // the slave's actual name.
                if (FromUser)
                {
                    ExecuteCommand(Resources.ChangingRuName).Action(() =>
                    {
                        Slave.Name_Param.Ru = name;
                        // The table is told about the rename from inside the action, so it reacts
                        // only when the change is really applied.
                        _owner.NotifyCurrentSlaveNameChanged();
                        
                    });
                }
                NotifyPropertyChanged("RuName");
                NotifyPropertyChanged("Name");
            }
        }

        public String EnName
        {
            get { return Slave.Maybe(s => s.Name_Param.En); }
            set
            {
                // Same checks as RuName, applied to the English names of the other slaves.
                var name = value.Trim();
                if (Slave == null || name.Length > maxNameLenghtSize || name == String.Empty ||
                    Slave.Owner.Any(s => s.Name_Param.En.Trim() == name && s != Slave)) 
                    return;
                if (FromUser)
                {
                    ExecuteCommand(Resources.ChangingEnName).Action(() =>
                    {
                        Slave.Name_Param.En = name;
                        _owner.NotifyCurrentSlaveNameChanged();
                    });
                }
                NotifyPropertyChanged("EnName");
                NotifyPropertyChanged("Name");
            }
        }

        public String EsName
        {
            get { return Slave.Maybe(s => s.Name_Param.Es); }
            set
            {
                // Same checks as RuName, applied to the Spanish names of the other slaves.
                var name = value.Trim();
                if (Slave == null || name.Length > maxNameLenghtSize || name == String.Empty ||
                    Slave.Owner.Any(s => s.Name_Param.Es.Trim() == name && s != Slave)) 
                    return;
                if (FromUser)
                {
                    ExecuteCommand(Resources.ChangingEsName).Action(() =>
                    {
                        Slave.Name_Param.Es = name;
                        _owner.NotifyCurrentSlaveNameChanged();
                    });
                }
                NotifyPropertyChanged("EsName");
                NotifyPropertyChanged("Name");
            }
        }

        public Int32 NetAddress
        {
            get { return _netAddress; }
            set
            {
                // Unlike the names, the address is only checked for being positive; there is no
                // upper bound or uniqueness test.
                if (Slave == null || value <= 0) return;
                _netAddress = value;
                if (FromUser)
                {
                    ExecuteCommand(Resources.ChangingNetAddress).Action(() =>
                    {
                        Slave.NetAddress = value;
                    });
                }
                NotifyPropertyChanged("NetAddress");
            }
        }

        public Int32 ConnectionInterval
        {
            get { return _connectionInterval; }
            set
            {
                // Same pattern as NetAddress, written as a guarded block: a value of zero or less,
                // or a missing slave, changes nothing and raises no notice.
                if (Slave != null && value > 0)
                {
                    _connectionInterval = value;
                    if (FromUser)
                    {
                        // Only a user edit is written to the slave, inside an undoable command;
                        // the local copy is updated in both cases.
                        ExecuteCommand(Resources.ChangingConnectionInterval).Action(() =>
                        {
                            Slave.ConnectionInterval = value;
                        });
                    }
                    NotifyPropertyChanged("ConnectionInterval");
                }
            }
        }

        public Int32 GeneralRequstPeriod
        {
            get { return _generalRequstPeriod; }
            set
            {
                // A period of zero or less is ignored in the same way.
                if (Slave != null && value > 0)
                {
                    _generalRequstPeriod = value;
                    if (FromUser)
                    {
                        ExecuteCommand(Resources.ChangingGeneralRequestPeriod).Action(() =>
                        {
                            Slave.GeneralRequstPeriod = value;
                        });
                    }
                    NotifyPropertyChanged("GeneralRequstPeriod");
                }
            }
        }

        public Int32 DataRequstInterval
        {
            get { return _dataRequstInterval; }
            set
            {
                // Same positivity check; an accepted value is kept locally and reaches the slave
                // only through a user command.
                if (Slave != null && value > 0)
                {
                    _dataRequstInterval = value;
                    if (FromUser)
                    {
                        ExecuteCommand(Resources.ChangingDataRequestIntervalCommand).Action(() =>
                        {
                            Slave.DataRequstInterval = value;
                        });
                    }
                    NotifyPropertyChanged("DataRequstInterval");
                }
            }
        }

        public Int32 RequestTimeout
        {
            get { return _requestTimeout; }
            set
            {
                // Same positivity check as the other timing values.
                if (Slave != null && value > 0)
                {
                    _requestTimeout = value;
                    if (FromUser)
                    {
                        ExecuteCommand(Resources.ChangingRequestTimeoutCommand).Action(() =>
                        {
                            Slave.RequestTimeout = value;
                        });
                    }
                    NotifyPropertyChanged("RequestTimeout");
                }
            }
        }

        public Int32 AnswerTimeout
        {
            get { return _answerTimeout; }
            set
            {
                // Same positivity check as the other timing values.
                if (Slave != null && value > 0)
                {
                    _answerTimeout = value;
                    if (FromUser)
                    {
                        ExecuteCommand(Resources.ChangingAnswerTimeoutCommand).Action(() =>
                        {
                            Slave.AnswerTimeout = value;
                        });
                    }
                    NotifyPropertyChanged("AnswerTimeout");
                }
            }
        }

        public Int32 RetryCount
        {
            get { return _retryCount; }
            set
            {
                // Same positivity check: zero retries is rejected, and at least one is required.
                if (Slave != null && value > 0)
                {
                    _retryCount = value;
                    if (FromUser)
                    {
                        ExecuteCommand(Resources.ChangingRetryCountCommand).Action(() =>
                        {
                            Slave.RetryCount = value;
                        });
                    }
                    NotifyPropertyChanged("RetryCount");
                }
            }
        }

        /// <summary>
        /// Plain auto property without change notification; it is set by UpdateProperties.
        /// </summary>
        public Visibility Visibility { get; set; }

        /// <summary>
        /// Replaced as a whole by UpdateProperties from GetVariables.
        /// </summary>
        public List<VariableItemViewModelBase<T>> Variables { get; set; }

        #endregion
    }
}
