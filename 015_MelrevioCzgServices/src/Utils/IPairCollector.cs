namespace Melrevio.CzgServices.Utils
{
    /// <summary>
    /// Хочешь, будет генерироваться для тебя список
    /// </summary>
    interface IPairCollector<T1, T2>
    {
        /// <summary>
        /// Хочешь, будет забиваться список элементов.
        /// </summary>
        void Pair(T1 value1, T2 value2);
    }
}
