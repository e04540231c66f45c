namespace LogicEditor
{
    /// <summary>
    /// Хранитель состояния логической схемы (для отмены и повтора действий).
    /// Схема создает его (GetMemento) и восстанавливается из него (RestoreFromMemento);
    /// прочие держат его, не заглядывая внутрь.
    /// </summary>
    public interface ILogicSchemeMemento
    {
    }
}
