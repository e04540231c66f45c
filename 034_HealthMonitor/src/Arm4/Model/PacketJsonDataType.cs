namespace Arm4.Model
{
    // ReSharper disable once InconsistentNaming
    internal enum PacketJsonDataType
    {
        /// <summary>
        /// Values are explicit, starting with 0.
        /// </summary>
        ExceptionFatal = 0,
        Exception = 1,
        Mail = 2,
        Install = 3
    }
}
