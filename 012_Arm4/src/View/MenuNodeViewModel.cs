/*
 * Describes one menu entry that builds its page lazily through a supplied factory. CreatePage
 * invokes the factory only on the first call, stamps the node's title onto the page and passes the
 * page to the optional add-child callback. Later calls return the cached page and ignore their
 * argument. Dispose drops the page and all delegates.
 */
using System;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class MenuNodeViewModel : ViewModelBase
    {
        public string Title { get; set; }
        public string Desc { get; }
        private Func<T200, PageViewModelBase> CreatePageAction { get; set; }
        public Action<T200, PageViewModelBase> AddChildAction { get; set; }
        public Func<T200, bool> CheckAddedFunc { get; set; }
        public MenuNodeViewModel(string title, string desc, Func<T200, PageViewModelBase> createPageAction, Action<T200, PageViewModelBase> addChildAction = null)
        {
            Title = title;
            Desc = desc;
            CreatePageAction = createPageAction;
            AddChildAction = addChildAction;
        }

        private PageViewModelBase _page;

        public PageViewModelBase CreatePage(T200 term)
        {
            // Because of this cache, AddChildAction runs at most once per node.
            if (_page != null) return _page;
            _page = CreatePageAction.Invoke(term);
            _page.Title = Title;
            AddChildAction?.Invoke(term, _page);
            return _page;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _page = null;
            CreatePageAction = null;
            AddChildAction = null;
            CheckAddedFunc = null;
        }
    }
}
