/*
 * Wraps a Category for a checkbox list, exposing its name, id and the wrapped object, with a
 * checked state that starts as true.
 */
using System.Linq.Expressions;
using Melrevio.CZGWpfPresentation.ViewModels;
using Syrotec.WpfLibrary.EventService;

namespace Syrotec.WpfLibrary.ViewModels
{
    public class RegCatViewModel: ViewModelBase
    {
        private readonly TimelineTabViewModel _owner;
        private bool _checked;

        private readonly Category _category;

        public string Name
        {
            get
            {
                return _category.Name;
            }
        }
        public int Id
        {
            get
            {
                return _category.Id;
            }
        }
        public Category CategoryInfo
        {
            get
            {
                return _category;
            }
        }

        /// <summary>
        /// Setting this runs the owner's UpdateEventList, so toggling one category refilters the
        /// whole event table and signal list. UpdateEventList skips any event whose category is
        /// unchecked.
        /// </summary>
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                _checked = value;
                RaisePropertyChanged(() => Checked);
                _owner.UpdateEventList();
            }
        }
        
        public RegCatViewModel(TimelineTabViewModel owner, Category category)
        {
            _owner = owner;
            _checked = true;
            _category = category;
        }
    }
}
