/*
 * Builds a command whose action writes a new string value into a Hirschmann parameter and then
 * calls UpdateHirschmanParameter on it, so the update step sees the new value. The description
 * embeds the parameter's Name_Param, read when the command is created.
 */
using System;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Commands
{
    public class CzgHirschmannCommands : CzgCommandSuiteBase
    {
        #region IEC61850 Hirshmann configuration

        public ICzgCommand ChangeHirschmannParam_CreateCommand(CzgHirshmanParameter param,string newValue)
        {
            return
                CreateCommand(
                    String.Format(Resources.CzgHirschmannCommands_ChangeHirschmannParam, param.Name_Param),
                    () =>
                    {
                        param.Value = newValue;
                        param.UpdateHirschmanParameter();
                    });
        }

        #endregion
    }
}
