namespace Arm4.View
{
    /// <summary>
    /// Режим поиска по шиблону в ПЛК
    /// </summary>
    internal enum SearchLogicMode
    {
        /// <summary>
        /// Искать по элементу
        /// </summary>
        SearchByElement,
        /// <summary>
        /// Искать по метке
        /// </summary>
        SearchByLabel
    }
}
