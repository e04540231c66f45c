/*
 * Builds commands for editing the slow-logic outputs of the CzgConfig given to the constructor.
 * Every command's lambda calls one method on CzgConfig.SlowLogicOutputs with the captured
 * arguments, so the collection applies each change. Single-item edits reject a null item when the
 * command is built. Removing and moving take arrays of outputs and pass them whole. Each
 * description joins two resource texts with " - ".
 */
using System;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Commands
{
    public class LogicOutputsCommands: CzgCommandSuiteBase
    {
       
        #region Ctor

        /// <summary>
        /// Stores the configuration whose SlowLogicOutputs is read by each command's lambda when it
        /// runs.
        /// </summary>
        public LogicOutputsCommands(CzgConfig2 config)
            : base()
        {
            CzgConfig = config;
        }

        #endregion

        #region LogicOutputs

        /// <summary>
        /// Создает команду смены адреса выхода s-логики.
        /// </summary>
        public ICzgCommand ChangeAddress_CreateCommand(CzgSlowLogicOutputItem slowLogicOutput, String address)
        {
            // The null check happens at creation, so a null output never reaches the collection
            // through this command.
            if (slowLogicOutput == null) throw new ArgumentNullException("slowLogicOutput");
            
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicOutputs, Resources.SlowLogicEditingAddress),
                    () =>
                        {
                            CzgConfig.SlowLogicOutputs.ChangeAddress(slowLogicOutput, address);
                        });
        }

        /// <summary>
        /// Создает команду смены типа выхода
        /// </summary>
        public ICzgCommand ChangeTypes_CreateCommand(CzgSlowLogicOutputItem slowLogicOutput, LogicSignalType signalType)
        {
            if (slowLogicOutput == null) throw new ArgumentNullException("slowLogicOutput");
            
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicChange, Resources.SlowLogicOutputs),
                    () =>
                        {
                            CzgConfig.SlowLogicOutputs.ChangeType(slowLogicOutput, signalType);
                        });
        }

        /// <summary>
        /// Изменяет описание выхода sl - логики.
        /// </summary>
        public ICzgCommand ChangeDescription_CreateCommand(CzgSlowLogicOutputItem slowLogicOutput, String newDesc)
        {
            if (slowLogicOutput == null) throw new ArgumentNullException("slowLogicOutput");
            
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicOutputs, Resources.SlowLogicEditingDesc),
                    () =>
                        {
                            // The description text is captured as given and handed to the
                            // collection rather than set on the item.
                            CzgConfig.SlowLogicOutputs.ChangeDescription(slowLogicOutput, newDesc);
                        });
        }

        /// <summary>
        /// Создает команду на изменения выхода.
        /// </summary>
        public ICzgCommand ChangeSendToFP_CreateCommand(CzgSlowLogicOutputItem slowLogicOutput, Boolean value)
        {
            if (slowLogicOutput == null) throw new ArgumentNullException("slowLogicOutput");
            
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicOutputs, Resources.SlowLogigSendToFP),
                    () => 
                        {
                            CzgConfig.SlowLogicOutputs.ChangeSendToFP(slowLogicOutput, value);
                        });
        }

        /// <summary>
        /// Создает команду на удаление выходов из глубокой логики.
        /// </summary>
        public ICzgCommand Remove_CreateCommand(CzgSlowLogicOutputItem[] logicOutputs)
        {
            // The whole array goes to Remove in one call, so all listed outputs are removed within
            // a single command action.
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicOutputs, Resources.SlowLogicRemove),
                    () => { CzgConfig.SlowLogicOutputs.Remove(logicOutputs); });
        }

        /// <summary>
        /// Создает команду перемещения сигналов глубокой логики.
        /// </summary>
        public ICzgCommand Move_CreateCommand(CzgSlowLogicOutputItem[] logicOutputs, Int32 vector)
        {
            // vector is passed with the array, unchanged, to SlowLogicOutputs.Move, which decides
            // how the outputs are shifted.
            return CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicOutputs, Resources.SlowLogicMoveSignal),
                    () => { CzgConfig.SlowLogicOutputs.Move(logicOutputs, vector); });
        }

        

        /// <summary>
        /// Создает команду добавления выходного сигнала глубокой логики.
        /// </summary>
        public ICzgCommand AddNew_CreateCommand(LogicSignalType sType, int count = 1, int pos = -1)
        {
            // count defaults to 1 and pos to -1, and both are forwarded to AddNew together with
            // the signal type.
            return
                CreateCommand(
                    String.Format("{0} - {1}", Resources.SlowLogicOutputs, Resources.SlowLogicAddSignal),
                    () => { CzgConfig.SlowLogicOutputs.AddNew(sType, count, pos); });
        }

        #endregion
    }
}
