namespace Melrevio.Gate
{
    /// <summary>
    /// Base for a single editable value with accept and undo; the explicit IChangable members below
    /// only forward to the abstract ones, so subclasses override those.
    /// </summary>
    public abstract class BaseParameter : IChangable
    {
        // ReSharper disable once InconsistentNaming
        protected BaseParameter() { }
        /// <summary>
        /// Возвращает истину, если параметр изменился
        /// </summary>
        public abstract bool IsChanged { get; }

        /// <summary>
        /// Подтверждает изменения параметра
        /// </summary>
        public abstract void AcceptChanges();

        /// <summary>
        /// Отменяет изменения параметра
        /// </summary>
        public abstract void DeclineChanges();

        void IChangable.AcceptChanges()
        {
            AcceptChanges();
        }

        void IChangable.DeclineChanges()
        {
            DeclineChanges();
        }

        bool IChangable.IsChanged
        {
            get { return IsChanged; }
        }
    }
}
