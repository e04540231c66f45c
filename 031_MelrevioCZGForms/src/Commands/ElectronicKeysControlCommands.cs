/*
 * Wraps single-property edits of an ElectronicKey, such as its name, flags, description texts and
 * password, into commands. Each method rejects a null key at once. It then passes CreateCommand a
 * resource text from Melrevio.Common and a lambda that assigns the captured new value to one
 * property of that key when run.
 */
using System;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Commands
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    class ElectronicKeysControlCommands: CzgCommandSuiteBase
    {
        #region ElectronicKeysList\ElectronicKey

        public ICzgCommand ChangeElectronicKeyName_CreateCommand(ElectronicKey electronicKey, String newValue)
        {
            // The check runs while the command is being built, so no command is created for a
            // missing key.
            if (electronicKey == null) throw new ArgumentNullException("electronicKey");

            return
                CreateCommand(
                    Melrevio.Common.Properties.Resources.ElectronicKeysControlCommands_ChangeElectronicKeyName_Command,
                    () => electronicKey.Name = newValue);
        }

        public ICzgCommand ChangeElectronicKeyState_CreateCommand(ElectronicKey electronicKey, Boolean newValue)
        {
            if (electronicKey == null) throw new ArgumentNullException("electronicKey");

            return
                CreateCommand(
                    Melrevio.Common.Properties.Resources.ElectronicKeysControlCommands_ChangeElectronicKeyState_Command,
                    () => electronicKey.State = newValue);
        }

        /// <summary>
        /// String values are not checked; whatever text is given, null included, is assigned when
        /// the command runs.
        /// </summary>
        public ICzgCommand ChangeElectronicKeyDescActive_CreateCommand(ElectronicKey electronicKey, String newValue)
        {
            if (electronicKey == null) throw new ArgumentNullException("electronicKey");

            return
                CreateCommand(
                    Melrevio.Common.Properties.Resources.ElectronicKeysControlCommands_ChangeElectronicKeyDescActive_Command,
                    () => electronicKey.DescActive = newValue);
        }

        public ICzgCommand ChangeElectronicKeyDescPassive_CreateCommand(ElectronicKey electronicKey, String newValue)
        {
            if (electronicKey == null) throw new ArgumentNullException("electronicKey");

            return
                CreateCommand(
                    Melrevio.Common.Properties.Resources.ElectronicKeysControlCommands_ChangeElectronicKeyDescPassive_Command,
                    () => electronicKey.DescPassive = newValue);
        }

        public ICzgCommand ChangeElectronicKeyChangeState_CreateCommand(ElectronicKey electronicKey, Boolean newValue)
        {
            if (electronicKey == null) throw new ArgumentNullException("electronicKey");

            return
                CreateCommand(
                    Melrevio.Common.Properties.Resources.ElectronicKeysControlCommands_ChangeElectronicKeyDescPassive_Command,
                    () => electronicKey.ChangeState = newValue);
        }

        /// <summary>
        /// The new password is captured exactly as given and written to the key only when the
        /// command's action runs.
        /// </summary>
        public ICzgCommand ChangeElectronicKeyPassword_CreateCommand(ElectronicKey electronicKey, String newValue)
        {
            if (electronicKey == null) throw new ArgumentNullException("electronicKey");

            return
                CreateCommand(
                    Melrevio.Common.Properties.Resources.ElectronicKeysControlCommands_ChangeElectronicKeyDescPassive_Command,
                    () => electronicKey.Password = newValue);
        }
        

        #endregion
    }
}
