namespace ProjectDataProvider.Enums
{
    /// <summary>
    /// Keys of the eventsSettings messages: the number of setting groups and the active one.
    /// </summary>
    public enum EventsSettings { NumOfSGs, ActiveSg }
}
