namespace LogicEditor
{
    /// <summary>
    /// Тип проекта, в который входит схема.
    /// </summary>
    public enum LogicSchemeOwnerProjectType
    {
        /// <summary>
        /// None marks a scheme that belongs to no project.
        /// </summary>
        None,
        Arh
    }
}
