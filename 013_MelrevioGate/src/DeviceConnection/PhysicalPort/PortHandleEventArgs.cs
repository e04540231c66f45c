namespace Melrevio.Gate.DeviceConnection.PhysicalPort
{
    /// <summary>
    /// Информация о событии работы порта
    /// </summary>
    internal class PortHandleEventArgs : System.EventArgs
    {
        /// <summary>
        /// Описание события
        /// </summary>
        public string Description;

        /// <summary>
        /// Состояние работы порта
        /// </summary>
        public Melrevio.Gate.DeviceConnection.PhysicalPort.PortHandleState State;

        /// <summary>
        /// Конструктор
        /// </summary>
        public PortHandleEventArgs(Melrevio.Gate.DeviceConnection.PhysicalPort.PortHandleState state, string description)
        {
            // Both values are stored as given; a null description is passed on to handlers
            // unchanged.
            State = state;
            Description = description;
        }
    }
}
