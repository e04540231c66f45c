/*
 * Check-box items whose checked state lives in the shared user settings, addressed by an index
 * fixed at construction. The abstract base owns the Checked logic and leaves storage to
 * subclasses: one reads and writes group checks through accessor methods, the other indexes the
 * registrator journal check array. Setting Checked writes to settings, raises the change
 * notification and then asks the owning page to re-run its filter. SetCheckedWithoutUpdate does
 * the same without the filter call.
 */
using System;
using System.Windows;
using Arm4.Model;
using Melrevio.Registrator;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal abstract class CheckValueViewModel : ViewModelBase<RegistratorPageViewModel>
    {
        public int Index => _index;
        public string Name { get; }
        /// <summary>
        /// The value is never cached here: each get reads settings again, so a change made
        /// elsewhere shows after the next notification.
        /// </summary>
        public bool Checked
        {
            get
            {
                return this.GetValue(_index);
            }
            set
            {
                this.SetValue(_index, value);
                this.OnPropertyChanged(() => Checked);
                // Runs on every user toggle, after the settings write, so the filter sees the new
                // value.
                Owner.FilterUpdate();
            }
        }

        protected readonly int _index;
        protected abstract bool GetValue(int index);
        protected abstract void SetValue(int index, bool value);

        public CheckValueViewModel(RegistratorPageViewModel owner, string name, int index) :
            base(owner)
        {
            _index = index;
            Name = name;
        }

        /// <summary>
        /// Skips Owner.FilterUpdate, so a caller that changes several items this way must refresh
        /// the filter itself.
        /// </summary>
        public void SetCheckedWithoutUpdate(bool? value)
        {
            // Null counts as checked: null → true, true → true, only false → false.
            this.SetValue(_index, value != false);
            this.OnPropertyChanged(() => Checked);
        }
    }

    internal class RegCatViewModel : CheckValueViewModel
    {
        protected override bool GetValue(int index)
        {
            return MainViewModel.Instance.UserSettings.GetGroupCheck(index);
        }
        protected override void SetValue(int index, bool value)
        {
            // Uses the field rather than the parameter; the base always passes _index, so both are
            // the same.
            MainViewModel.Instance.UserSettings.SetGroupCheck(_index, value);
        }

        public RegCatViewModel(RegistratorPageViewModel owner, string name, int index) :
            base(owner, name, index)
        {

        }
    }

    internal class RegJournalSettingsViewModel : CheckValueViewModel
    {
        protected override bool GetValue(int index)
        {
            // Indexes the settings array directly, so an index beyond its length throws.
            return MainViewModel.Instance.UserSettings.RegJournalsChecks[_index];
        }
        protected override void SetValue(int index, bool value)
        {
            MainViewModel.Instance.UserSettings.RegJournalsChecks[_index] = value;
        }

        public RegJournalSettingsViewModel(RegistratorPageViewModel owner, string name, int index) :
            base(owner, name, index)
        {

        }
    }
}
