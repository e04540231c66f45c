namespace Melrevio.CZGGenerator
{
    /// <summary>
    /// Порядок узлов в дереве проекта.
    /// </summary>
    public enum ProjectTreeSortMode
    {
        /// <summary>
        /// В порядке построения дерева.
        /// </summary>
        NoSort,

        /// <summary>
        /// По функциональным группам.
        /// </summary>
        ByFuncGroup
    }
}
