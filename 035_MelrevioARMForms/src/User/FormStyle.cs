namespace Melrevio.ARMForms.User
{
    /// <summary>
    /// What a user-side dialog (UserForm, UserGroupForm, AccessRightForm, UserZForm) is opened for.
    /// </summary>
    public enum FormStyle
    {
        Add,
        Mod,
        Del,
        Edit,
        Delete,
        Create,
        AdminVerify,
        DisableCancelButton,
        Pass,
        SettingsWrite,
        AddUserZDialog,
        DelUserZDialog,
        ModUserZDialog
    }
}
