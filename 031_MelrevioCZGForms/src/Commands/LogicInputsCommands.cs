/*
 * Builds commands for editing the slow-logic inputs held by the CzgConfig given to the
 * constructor. Almost every edit is routed through CzgConfig.SlowLogicInputs, which is read when
 * the lambda runs, so the collection applies the change to its item. Only the oscillography flag
 * is set directly on the item. Descriptions join the SlowLogicInputs resource and an action
 * resource with " - ". The two combined edits call OnInputListChanged explicitly after their
 * steps.
 */
using System;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Commands
{
    public class LogicInputsCommands : CzgCommandSuiteBase
    {
        #region Ctor

        /// <summary>
        /// Stores the configuration whose SlowLogicInputs every command in this class works on.
        /// </summary>
        public LogicInputsCommands(CzgConfig2 config)
            : base()
        {
            CzgConfig = config;
        }

        #endregion

        #region LogicInputs
        /// <summary>
        /// Создает команду смены адреса входы sl-логики.
        /// </summary>
        public ICzgCommand ChangeAddress_CreateCommand(CzgSlowLogicInputItem slowLogicInput, String address)
        {
            if (slowLogicInput == null) throw new ArgumentNullException("slowLogicInput");

            return 
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicInputs, Resources.SlowLogicEditingAddress),
                    () => 
                        {
                            // The address is handed to the collection rather than assigned on the
                            // item, so SlowLogicInputs decides how it is applied.
                            CzgConfig.SlowLogicInputs.ChangeAddress(slowLogicInput, address);
                        });
        }


        /// <summary>
        /// Создает команду смены ИМО которые видят вход sl- логики
        /// </summary>
        public ICzgCommand ChangeImos_CreateCommand(CzgSlowLogicInputItem slowLogicInput, CzgImos2 imos)
        {
            if (slowLogicInput == null) throw new ArgumentNullException("slowLogicInput");
            
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicInputs, Resources.SlowLogicEditingTableInputs),
                    () =>
                        {
                            CzgConfig.SlowLogicInputs.ChangeImos(slowLogicInput, imos);
                        });
        }


        /// <summary>
        /// Создает команду изменения записи на осцилограмму при срабатывании входа.
        /// </summary>
        public ICzgCommand ChangeOscillography_CreateCommand(CzgSlowLogicInputItem slowLogicInput, Boolean value)
        {
            if (slowLogicInput == null) throw new ArgumentNullException("slowLogicInput");
            
            return 
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicInputs, Resources.SlowLogicEditingTableInputs),
                    () =>
                        {
                            // Unlike the other edits, this one sets the property on the item
                            // directly.
                            slowLogicInput.Oscillography = value;
                        });
        }


        /// <summary>
        /// Создает команду на изменение типа входного сигнала
        /// </summary>
        public ICzgCommand ChangeTypes_CreateCommand(CzgSlowLogicInputItem slowLogicInput, LogicSignalType signalType)
        {
            if (slowLogicInput == null) throw new ArgumentNullException("slowLogicInput");
            
            return
                CreateCommand(
                    String.Format("{0}", Resources.SlowLogicInputs),
                    () =>
                        {
                            CzgConfig.SlowLogicInputs.ChangeType(slowLogicInput, signalType);
                        });
        }

        /// <summary>
        /// Создает команду на изменение типа и адреса входного сигнала
        /// </summary>
        public ICzgCommand ChangeTypeAndAddress_CreateCommand(CzgSlowLogicInputItem slowLogicInput, LogicSignalType signalType, String addr)
        {
            if (slowLogicInput == null) throw new ArgumentNullException("slowLogicInput");
            
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicInputs, Resources.SlowLogicEditingAddress),
                    () =>
                        {
                            // The type is changed before the address. The list-changed
                            // notification is then raised once, after both, all inside one command
                            // action.
                            CzgConfig.SlowLogicInputs.ChangeType(slowLogicInput, signalType);
                            CzgConfig.SlowLogicInputs.ChangeAddress(slowLogicInput, addr);
                            CzgConfig.SlowLogicInputs.OnInputListChanged();
                        });
        }

        /// <summary>
        /// Создает команду удаления входа из сл-логики
        /// </summary>
        public ICzgCommand Remove_CreateCommand(CzgSlowLogicInputItem slowLogicInput)
        {
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicInputs, Resources.SlowLogicRemove),
                    () =>
                        {
                            // The item is passed to Remove as given, when the command runs.
                            CzgConfig.SlowLogicInputs.Remove(slowLogicInput);
                        });
        }

        /// <summary>
        /// Создает команду авто привязки
        /// </summary>
        public ICzgCommand AutoLink_CreateCommand()
        {
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicInputs, Resources.SlowLogicAutoLink),
                    () =>
                        {
                            // AutoLink takes no arguments, so it works from whatever state
                            // SlowLogicInputs holds when the command runs.
                            CzgConfig.SlowLogicInputs.AutoLink();
                        });
        }

        /// <summary>
        /// Создает команду добавления входа глубокой логики.
        /// </summary>
        public ICzgCommand AddNew_CreateCommand(LogicSignalType sType, int count = 1, int pos = -1)
        {
            // count defaults to 1 and pos to -1, and both are passed to AddNew unchanged.
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicInputs, Resources.SlowLogicAddSignal),
                    () => { CzgConfig.SlowLogicInputs.AddNew(sType, count, pos); });
        }

        /// <summary>
        /// Создает команду на перемешения входа в глубокой логике 
        /// </summary>
        public ICzgCommand Move_CreateCommand(CzgSlowLogicInputItem slowLogicInput, int _to)
        {
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicInputs, Resources.LogicInputsCommands_InputMoved),
                    () => 
                    {
                        // MoveTo takes the target position first and the item second.
                        // OnInputListChanged is raised after the move completes.
                        CzgConfig.SlowLogicInputs.MoveTo(_to, slowLogicInput);
                        CzgConfig.SlowLogicInputs.OnInputListChanged();
                    });
        }

        #endregion
    }
}
