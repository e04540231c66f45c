using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Arm4.View
{
    /// <summary>
    /// Observable collection of the view models of a page (filled at once from a configuration).
    /// </summary>
    public class CustomObservableCollection<T> : ObservableCollection<T>
    {
        public CustomObservableCollection()
        {
        }

        public CustomObservableCollection(IEnumerable<T> items) : base(items)
        {
        }
    }
}
