/*
 * Declares the handler signatures for terminal events; each takes the sending object plus an
 * argument object of its own type, in the usual .NET event shape.
 */
namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    // Events of a terminal, its lists and wait objects; the arguments are the classes beside them.

    public delegate void InitEventHandler(object sender, InitEventHandlerArgs e);

    public delegate void VerifyEventHandler(object sender, VerifyEventHandlerArgs e);

    public delegate void UpdateConfigEventHandler(object sender, UpdateConfigEventHandlerArgs e);

    /// <summary>
    /// The argument type here orders its words differently from the delegate name
    /// (AfterLoadConfigHandlerEventArgs), so both names must be written exactly as declared.
    /// </summary>
    public delegate void AfterLoadConfigEventHandler(object sender, AfterLoadConfigHandlerEventArgs e);

    public delegate void LedResetCompleteEventHandler(object sender, LedResetCompleteEventArgs e);

    public delegate void GetAttributesShIniCompleteEventHandler(object sender, GetAttributesShIniCompleteEventArgs e);

    public delegate void FindIcdCompleteEventHandler(object sender, FindIcdCompleteEventArgs e);

    public delegate void OscStateChangeEventHandler(object sender, OscStateEventArgs e);

    /// <summary>
    /// Unlike the others, this delegate has no EventHandler suffix; subscribers and raisers must
    /// use this exact name.
    /// </summary>
    public delegate void ConfigWaitComplete(object sender, ConfigWaitCompleteEventArgs e);

    public delegate void FileErrorEventHandler(object sender, FileErrorHandleEventArgs e);
}
