/*
 * Maps a numeric write-status code to a localized message. Five known negative codes and zero each
 * get a fixed resource text; any other code is inserted into a generic formatted message.
 */
using Melrevio.CZGLib.CZG2.Switch;

namespace Arm4.View.Settings;

public class StatusWriteSettings
{
    public static string GetNameByCode(int code)
    {
        if (code == -20)
            return Melrevio.CZGLib.Properties.Resources.ECSRWaitingTimeout;
        if (code == -10)
            return Melrevio.CZGLib.Properties.Resources.ECSRNotSaveSettings;
        if (code == -2)
            return Melrevio.CZGLib.Properties.Resources.ECSRErrorState;
        if (code == -3)
            return Melrevio.CZGLib.Properties.Resources.ECSRErrorWriteDSP;
        if (code == -4)
            return Melrevio.CZGLib.Properties.Resources.ECSR_CfgCreatedFromOldCfg;
        if (code == 0)
            return Melrevio.CZGLib.Properties.Resources.ECSRUnknownError;
        // Example: code 7 or -1 falls through to here, and the number itself becomes the format
        // argument.
        return string.Format(Melrevio.CZGLib.Properties.Resources.ECSRCodeError, code);
    }
}
