namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Тип коннектора
  /// </summary>
  public enum ConnectorType
  {
    /// <summary>
    /// None is 0, so a default-initialised connector has no direction.
    /// </summary>
    None = 0,
    In = 1,
    Out = 2,
    // named by 019 LogicEditor; only a name is known
    PinProtect = 3,
    // named by 031's logic views
    Discrete = 4,
    ExclusivelyPropertiesConnector = 5,
    Guid = 6,
  }
}
