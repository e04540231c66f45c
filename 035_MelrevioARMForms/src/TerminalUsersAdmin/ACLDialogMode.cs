namespace Melrevio.ARMForms.TerminalUsersAdmin
{
    /// <summary> Which fields ACLBufferDialog asks for: a buffer name, a password, or both. </summary>
    public enum ACLDialogMode
    {
        Name,
        Password,
        NameAndPassword
    }
}
