namespace Melrevio.ARMLib
{
    /// <summary>
    /// Asked before a connection sends a task; the handler's answer is returned to the sender.
    /// </summary>
    public delegate int BeforeSendEventHandler(object sender, BeforeSendEventArgs e);

    public delegate void RemoveTaskEventHandler(object sender, ARMTaskRemoveEventArgs e);

    public delegate void WriteSettingEventHandler(object sender, WriteSettingEventArgs e);

    public delegate void RefreshEventsHandler(object sender, RefreshEventsEventArgs e);

    public delegate void ArhOperationCompleteEventHandler(object sender, ArhOperationCompleteEventArgs e);
}

namespace Melrevio.ARM
{
    public delegate void NewFileReadWriterTaskEventHandler(object sender, NewFileReadWriterTaskEventArgs e);
}
