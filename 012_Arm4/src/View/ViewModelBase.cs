/*
 * Telerik view-model base extended with a read-only Owner fixed at construction; the parameterless
 * constructor leaves it null.
 */
using System.ComponentModel;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    public class ViewModelBase<T> : ViewModelBase where T : class
    {
        [Browsable(false)]
        public T Owner { get; }

        public ViewModelBase(T owner)
        {
            Owner = owner;
        }

        public ViewModelBase()
        {
        }
    }
}
