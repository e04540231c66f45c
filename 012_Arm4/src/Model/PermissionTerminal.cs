/*
 * A permission named as the terminal reports it, compared by name with Terminal200Permissions
 * values. IsSettings marks names found in SettingsPermissions, and IsSave marks the save
 * permission.
 */
using System.Linq;

namespace Arm4.Model
{
    internal class PermissionTerminal
    {
        public string Name;

        public bool IsSettings => SettingsPermissions.Any(p => p.ToString().Equals(Name));

        public bool IsSave => Terminal200Permissions.S_Save.ToString().Equals(Name);

        public PermissionTerminal(string name) { Name = name; }

        /// <summary>
        /// UserTerminal.HasPermission adds S_Save to any check that includes one of these, so a
        /// settings permission alone is not enough without S_Save.
        /// </summary>
        public static Terminal200Permissions[] SettingsPermissions =
        {
            Terminal200Permissions.S_AnalogIn,
            Terminal200Permissions.S_EnDisInR,
            Terminal200Permissions.S_ProtR,
            Terminal200Permissions.S_ProtA,
            Terminal200Permissions.S_MatrixR,
            Terminal200Permissions.S_MatrixA,
            Terminal200Permissions.S_LogicR,
            Terminal200Permissions.S_LogicA,
            Terminal200Permissions.S_Osc,
            Terminal200Permissions.S_RegR,
            Terminal200Permissions.S_RegA,
            Terminal200Permissions.S_SwReg,
            Terminal200Permissions.S_Link,
            Terminal200Permissions.S_Smooth,
            Terminal200Permissions.S_AnalogModParamO,
            Terminal200Permissions.S_DInModParamO,
            Terminal200Permissions.S_ModParamR,
            Terminal200Permissions.S_ModParamA,
            Terminal200Permissions.S_ModCheck,
            Terminal200Permissions.S_Sync,
            Terminal200Permissions.S_Lang,
            Terminal200Permissions.S_CalcMea,
            Terminal200Permissions.S_IS_Settings,
            Terminal200Permissions.MmsControl,
            Terminal200Permissions.S_Ctrl
        };
    }
}
