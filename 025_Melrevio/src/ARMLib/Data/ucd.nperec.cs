/*
 * Holds a terminal group's access rights as five flag sets, one per right group. Each set has a
 * Get method that tests bits and a Set method that adds or clears them, while SetRights overwrites
 * all five at once. Settings viewing and settings editing share the SettingsRights enum but live
 * in separate fields.
 */
namespace Melrevio.ARMLib.Data
{
    public class TermAccessRights
    {
        public MeasureShow MeasureShowRights = MeasureShow.None;
        public SettingsRights SettingsEditRights = SettingsRights.None;
        public SettingsRights SettingsShowRights = SettingsRights.None;
        public UserEditParam UserEditParamRights = UserEditParam.None;
        public OtherRightParam OtherRights = OtherRightParam.None;

        /// <summary>
        /// True only when every bit of the argument is present in the stored set. For a combined
        /// argument such as A|B against rights holding only A, the result is false.
        /// </summary>
        public bool GetMeasureShowRight(MeasureShow measureshow)
        {
            return ((MeasureShowRights & measureshow) == measureshow);
        }

        public bool GetSettingShowRight(SettingsRights settingright)
        {
            return ((SettingsShowRights & settingright) == settingright);
        }

        public bool GetSettingEditRight(SettingsRights settingright)
        {
            return ((SettingsEditRights & settingright) == settingright);
        }

        public bool GetUserEditParamRight(UserEditParam usereditparam)
        {
            return ((UserEditParamRights & usereditparam) == usereditparam);
        }

        public bool GetOtherRight(OtherRightParam otherright)
        {
            return ((OtherRights & otherright) == otherright);
        }

        /// <summary>
        /// Adding ORs the bits in and clearing ANDs with their complement, so bits outside the
        /// argument never change.
        /// </summary>
        public void SetMeasureShowRight(MeasureShow measureshow, bool value)
        {
            if (value)
                MeasureShowRights |= measureshow;
            else
                MeasureShowRights &= (~measureshow);
        }

        public void SetSettingShowRight(SettingsRights settingright, bool value)
        {
            if (value)
                SettingsShowRights |= settingright;
            else
                SettingsShowRights &= (~settingright);
        }

        public void SetSettingEditRight(SettingsRights settingright, bool value)
        {
            if (value)
                SettingsEditRights |= settingright;
            else
                SettingsEditRights &= (~settingright);
        }

        public void SetUserEditParamRight(UserEditParam usereditparam, bool value)
        {
            if (value)
                UserEditParamRights |= usereditparam;
            else
                UserEditParamRights &= (~usereditparam);
        }

        public void SetOtherRight(OtherRightParam otherright, bool value)
        {
            if (value)
                OtherRights |= otherright;
            else
                OtherRights &= (~otherright);
        }

        /// <summary>
        /// Replaces all five sets. The parameter order puts settings-show before settings-edit, the
        /// reverse of the field declaration order.
        /// </summary>
        public void SetRights(MeasureShow measureshow, SettingsRights settingshowright, SettingsRights settingeditright, UserEditParam usereditparam, OtherRightParam otherright)
        {
            MeasureShowRights = measureshow;
            SettingsShowRights = settingshowright;
            SettingsEditRights = settingeditright;
            UserEditParamRights = usereditparam;
            OtherRights = otherright;
        }
    }
}
