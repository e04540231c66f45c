/*
 * Base view model for a page in the navigation tree. Each page holds its child pages, a parent
 * link set by Add, and an ErrorPageManager for its own errors. Expansion state is persisted in
 * user settings keyed by title, and favorites are keyed by path, so pages sharing a title share
 * expansion state. Update runs the overridable OnUpdate once until ResetUpdatedFlag is called,
 * unless IsAlwaysUpdate is set, while ForceUpdate always runs it. Failures in either are logged
 * and reported rather than thrown. Static helpers validate ranges, MAC addresses and identifiers
 * by throwing ValidationException.
 */
using Arm4.Utilites;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.Base;

namespace Arm4.View
{
    internal class PageViewModelBase : ViewModelBase
    {
        [Browsable(false)] public PageViewModelBase Parent { get; private set; }

        protected bool IsUpdated = false;
        private bool _isExpanded;
        [Browsable(false)] public ErrorPageManager ErrorManager;
        protected string _title;
        [Browsable(false)]
        public string Title { get => _title; set {
                _title = value;
                if (BaseUserSettings.Instance.ExpandedMenuItems.Contains(value))
                    _isExpanded = true;
                else if (_isExpanded && BaseUserSettings.Instance.ExpandedMenuItems.Any())
                    _isExpanded = false;
            }
        }

        [Browsable(false)] public string PagePath => GetPath();

        /// <summary>Whether the page's signal list shows the signalization column (alarm/warning).</summary>
        [Browsable(false)] public virtual bool HasSignalizatioColumn => false;

        [Browsable(false)]
        public string PagePathWithoutTitle
        {
            get
            {
                string path = GetPath();
                // Cuts off the title and the two characters before it; for a top-level page the
                // path is just the title, the index becomes -2, and the empty string is returned.
                int index = GetPath().Length - Title.Length - 2;

                if (index < 0 || index >= path.Length)
                    return string.Empty;

                return path.Remove(path.Length - Title.Length - 2);
            }
        }


        [Browsable(false)] public ObservableCollection<PageViewModelBase> Pages { get; protected set; }
        [Browsable(false)] public bool HasPages => Pages.Any();
        [Browsable(false)] public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // The field is set even for an untitled page, but only titled pages are written to
                // the settings list, without duplicates.
                _isExpanded = value;
                if (string.IsNullOrEmpty(Title))
                    return;

                List<string> list = BaseUserSettings.Instance.ExpandedMenuItems;
                if (value && !list.Contains(Title))
                    list.Add(Title);
                else if (!value && list.Contains(Title))
                    list.Remove(Title);
            }
        }
        [Browsable(false)] public string ImageFile { get; set; }
        /// <summary>
        /// Resource path under the Images folder of the assembly named by Utility.AppName.
        /// </summary>
        [Browsable(false)] public string ImageSource => $"/{Utility.AppName};component/Images/{ImageFile}";
        [Browsable(false)] public bool IsAutorization { get; set; } = false;
        [Browsable(false)] public bool IsTestPage { get; set; } = false;
        [Browsable(false)] public bool HasClipboard { get; set; } = false;
        [Browsable(false)] public bool IsLogic { get; set; } = false;
        [Browsable(false)] public bool IsLogicFlex { get; set; } = false;
        [Browsable(false)] public bool IsSlowLogic { get; set; } = false;
        [Browsable(false)] public bool IsAlwaysUpdate { get; set; } = false;
        [Browsable(false)] public bool HasSelectDisplayMode { get; set; } = false;
        [Browsable(false)] public bool IsForceUpdateAllowed { get; set; } = false;
        [Browsable(false)] public bool IsFavorite { get; set; } = false;
        protected Action DeactivateAction = null;

        public PageViewModelBase()
        {
            Pages = new ObservableCollection<PageViewModelBase>();
            ErrorManager = new ErrorPageManager(this);
        }

        public PageViewModelBase(bool expand) : this()
        {
            _isExpanded = expand;
        }

        public void Add(PageViewModelBase page)
        {
            Pages.Add(page);
            page.Parent = this;
        }

        public virtual void Update()
        {
            Logging.TraceUser("Page selected: " + Title);

            // The flag is set before OnUpdate runs, so a failing update is not retried until
            // ResetUpdatedFlag is called or IsAlwaysUpdate is set.
            if (IsUpdated && !IsAlwaysUpdate)
                return;
            IsUpdated = true;

            try
            {
                OnUpdate();
            }
            catch (Exception e)
            {
                Logging.ErrorVisible(string.Format(Resources.ErrorUpdatingNodes01, Title, e.Message), e);
                // Exceptions marked with INotSendServerException are only logged, not sent.
                if (!(e is INotSendServerException))
                    SendServer.Send(e, false, null);
            }
        }

        public void ForceUpdate()
        {
            Logging.TraceUser("Page force update: " + Title);

            try
            {
                // Runs regardless of the IsUpdated flag and leaves that flag unchanged.
                OnUpdate();
            }
            catch (Exception e)
            {
                Logging.ErrorVisible(string.Format(Resources.ErrorRepeatUpdatingNode, Title, e.Message), e);
                if (!(e is INotSendServerException))
                    SendServer.Send(e, false, null);
            }
        }

        protected virtual void OnUpdate() { }
        public virtual void OnUpdateTimer(ITerminal term) { }
        public virtual bool CheckReadonly() => false;

        public virtual void Deactivate(bool isClose = false)
        {
            if (DeactivateAction == null)
                return;
            // On close the action runs directly; otherwise it runs inside ProgressView.Execute
            // with the processing caption.
            if (isClose)
            {
                DeactivateAction();
            }
            else
            {
                ProgressView.Execute(Resources.Processing,
                    DeactivateAction,
                    false, false, null);
            }
        }

        public virtual void LoadPage() { }
        public override string ToString() => Title;

        public static void ValidateRange(double value, double min, double max, double step = 0)
        {
            bool b = (value < min) || (value > max);
            if (step > 0)
            {
                // A value outside min..max always throws. When step rounds to 1, the distance from
                // min must also be whole: with min 0, step 1 and value 2.5, the remainder is 0.5
                // and it throws.
                if (((int)Math.Round(step) == 1 && (value - min) % step > 0) || b)
                    throw new ValidationException(string.Format(Resources.PageViewModelBase_ValidateStep_ErrorMessage, min, max, step));
            }
            else if (b)
            {
                throw new ValidationException(string.Format(Resources.PageViewModelBase_ValueNotIncludedInRange, min, max));
            }
        }

        public static void ValidateMacAddress(string address)
        {
            // Accepts six hex byte pairs, each after the first optionally preceded by a hyphen,
            // such as 00-1A-2B-3C-4D-5E or 001A2B3C4D5E.
            Regex r = new Regex("^([0-9a-fA-F]{2}(?:[-]?[0-9a-fA-F]{2}){5})$");
            if (!r.IsMatch(address))
            {
                throw new ValidationException(Resources.TheValueIsNotMacAddress);
            }
        }

        /// <summary>
        /// Проверка корректности префикса идентификатора отчета(LDName).
        /// </summary>
        /// <param name="str">Префикс идентификатора отчета(LDName)</param>
        public static void ValidIDReportBlockValue(string str)
        {
            // Matches any character other than an ASCII letter, digit or underscore, so one such
            // character rejects the whole value.
            Regex r = new Regex("[^0-9a-zA-Z_]");
            if (r.IsMatch(str))
            {
                throw new ValidationException(Resources.PageViewModelBase_ValidIDReportBlockValue);
            }
        }

        public static int WordsCount(int a, int b = 16)
        {
            // Ceiling division: a = 33, b = 16 gives count 2, and since 32 < 33 the result is 3; a
            // = 32 gives exactly 2. b must be non-zero.
            int count = a / b;
            return b * count < a ? ++count : count;
        }

        public string GetPath()
        {
            string str = Title;
            // Stops at the node without a parent, so the root's title is left out: for Root > A >
            // B the result is "A / B".
            for (PageViewModelBase p = Parent; p?.Parent != null; p = p.Parent)
            {
                str = p.Title + " / " + str;
            }

            return str;
        }

        public List<PageViewModelBase> GetPathFromPage()
        {
            List<PageViewModelBase> str = new List<PageViewModelBase>();
            str.Add(this);
            // Collects this page and its ancestors up to but not including the root, then reverses
            // them so the list runs from the top-level page down to this one.
            for (PageViewModelBase p = Parent; p.Parent != null; p = p.Parent)
            {
                str.Add(p);
            }

            str.Reverse();
            return str;
        }

        public List<int> GetPathFromIndex()
        {
            List<int> str = new List<int>();
            // Each entry is a page's index in its parent's Pages; reversed, the list gives the
            // child index at each level from the top level down.
            str.Add(Parent.Pages.IndexOf(this));
            for (PageViewModelBase p = Parent; p.Parent != null; p = p.Parent)
            {
                str.Add(p.Parent.Pages.IndexOf(p));
            }

            str.Reverse();
            return str;
        }

        public void Expand()
        {
            IsExpanded = true;
            // Raises the change notification explicitly because the IsExpanded setter does not.
            OnPropertyChanged("IsExpanded");
        }

        public void ExpandSubtree()
        {
            IsExpanded = true;
            OnPropertyChanged("IsExpanded");
            foreach (PageViewModelBase model in Pages)
                model.ExpandSubtree();
        }

        public void ChangeIsFavoriteFlag()
        {
            IsFavorite = !IsFavorite;
            // Favorites are stored by page path, so the entry is added or removed using the string
            // GetPath returns now.
            if (IsFavorite)
                Arm4UserSettings.Inst.FavoritePages.Add(GetPath());
            else
                Arm4UserSettings.Inst.FavoritePages.Remove(GetPath());

            BaseUserSettings.Save();
            UpdateMainViewModelTree();
        }

        private void UpdateMainViewModelTree()
        {
            // Finds MainViewModel by name and calls its UpdateTreeItem through reflection, only
            // when its Instance is set and ViewBookmarks is true; a missing type, property or
            // method makes this a no-op.
            Type mainViewModelType = Type.GetType("Arm4.View.MainViewModel");
            if (mainViewModelType != null)
            {
                System.Reflection.PropertyInfo instancePropInfo = mainViewModelType.GetProperty("Instance");
                object mainViewModelTypeInstance = instancePropInfo?.GetValue(null, null);
                if (mainViewModelTypeInstance != null)
                {
                    System.Reflection.PropertyInfo viewBookmarksInfo =
                        mainViewModelType.GetProperty("ViewBookmarks");
                    if (viewBookmarksInfo?.GetValue(mainViewModelTypeInstance, null) as bool? == true)
                    {
                        System.Reflection.MethodInfo updateTreeMethodInfo =
                            mainViewModelType.GetMethod("UpdateTreeItem");
                        updateTreeMethodInfo?.Invoke(mainViewModelTypeInstance, null);
                    }
                }
            }
        }

        public void ResetUpdatedFlag()
        {
            IsUpdated = false;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ErrorManager?.Dispose();
            ErrorManager = null;
            Pages = null;
        }
    }
}
