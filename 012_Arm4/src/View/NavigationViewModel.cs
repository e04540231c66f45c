/*
 * Browser-style history for menu pages: a back stack and a forward stack of earlier selections,
 * plus Up to the parent. Back and Forward only select the page on top of a stack. OnPageSelect
 * moves entries between the stacks and must run before the selection changes, because it pushes
 * the current SelectedPage. Invalidate refreshes the three enabled flags.
 */
using System.Collections.Generic;
using System.Linq;

namespace Arm4.View
{
    class NavigationViewModel : ViewModelBase<MainViewModel>
    {
        #region Vars

        readonly Stack<PageViewModelBase> _backStack = new Stack<PageViewModelBase>();
        readonly Stack<PageViewModelBase> _fwdStack = new Stack<PageViewModelBase>();

        #endregion

        #region Props

        /// <summary>
        /// Disabled on top-level pages, whose parent is the menu root.
        /// </summary>
        public bool UpEnabled => SelectedPage != null && SelectedPage.Parent != Owner.ManagerMenu.Menu;
        public bool BackEnabled => _backStack.Any();
        public bool ForwardEnabled => _fwdStack.Any();
        private PageViewModelBase SelectedPage
        {
            get => Owner.SelectedPage;
            set => MainViewModel.SelectionPage(value);
        }

        #endregion

        #region Ctor

        public NavigationViewModel(MainViewModel owner) : base(owner) { }

        #endregion

        #region Methods

        public void Up()
        {
            SelectedPage = SelectedPage.Parent;
        }

        public void Back()
        {
            // Peek leaves the stack unchanged here and throws when the stack is empty, which
            // BackEnabled reports.
            SelectedPage = _backStack.Peek();
        }

        public void Forward()
        {
            SelectedPage = _fwdStack.Peek();
        }

        public void Clear()
        {
            _backStack.Clear();
            _fwdStack.Clear();
            Invalidate();
        }

        /// <summary>
        /// Example: back stack [A] and current page B. Selecting A pops A and pushes B onto the
        /// forward stack. Selecting a page on top of neither stack clears the forward stack.
        /// </summary>
        public void OnPageSelect(PageViewModelBase newPage)
        {
            // The first selection, when no page is current yet, records nothing.
            if (SelectedPage == null)
                return;

            if (_fwdStack.Any() && newPage == _fwdStack.Peek())
            {
                _fwdStack.Pop();
                _backStack.Push(SelectedPage);
            }
            else if (_backStack.Any() && newPage == _backStack.Peek())
            {
                _backStack.Pop();
                _fwdStack.Push(SelectedPage);
            }
            else
            {
                _fwdStack.Clear();
                _backStack.Push(SelectedPage);
            }
        }

        public void Invalidate()
        {
            OnPropertyChanged(nameof(UpEnabled));
            OnPropertyChanged(nameof(BackEnabled));
            OnPropertyChanged(nameof(ForwardEnabled));
        }

        #endregion
    }
}
