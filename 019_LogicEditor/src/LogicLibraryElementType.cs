namespace LogicEditor
{
    /// <summary>
    /// Тип элемента библиотеки.
    /// </summary>
    public enum LogicLibraryElementType
    {
        /// <summary>
        /// None means the library entry has no element type.
        /// </summary>
        None,
        SingleElement,
        ElementsBlock
    }
}
