// Stand-in for Telerik UI for WinForms (not served by any registry): the Rad controls are the
// WinForms controls with the Telerik members the parts call. RootElement stands for the control's
// element tree; BeginInit/EndInit suspend and resume layout.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel() { RootElement = new RadElement(this); AutoSize = true; }
        public RadElement RootElement { get; }
        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public RadTextBox() { RootElement = new RadElement(this); }
        public RadElement RootElement { get; }
        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        public RadGroupBox() { RootElement = new RadElement(this); }
        public RadElement RootElement { get; }
        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }

    public class RadPanel : Panel, ISupportInitialize
    {
        public RadPanel() { RootElement = new RadElement(this); }
        public RadElement RootElement { get; }
        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }

    /// <summary>
    /// TextWrap is only stored in this stub and changes nothing, so the button wraps long text as
    /// any WinForms button does; in Telerik's RadButton the text stays on one line unless TextWrap
    /// is true.
    /// </summary>
    public class RadButton : Button, ISupportInitialize
    {
        public RadButton() { RootElement = new RadElement(this); }
        public RadElement RootElement { get; }

        /// <summary>A WinForms button already wraps its text; false keeps it on one line.</summary>
        public bool TextWrap { get; set; }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        public RadCheckBox() { RootElement = new RadElement(this); }
        public RadElement RootElement { get; }

        public System.Drawing.ContentAlignment CheckAlignment
        {
            get { return CheckAlign; }
            set { CheckAlign = value; }
        }

        public bool IsChecked
        {
            get { return Checked; }
            set { Checked = value; }
        }

        public ToggleState ToggleState
        {
            get { return CheckState == CheckState.Checked ? ToggleState.On : CheckState == CheckState.Indeterminate ? ToggleState.Indeterminate : ToggleState.Off; }
            set { CheckState = value == ToggleState.On ? CheckState.Checked : value == ToggleState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked; }
        }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }

    public class RadDateTimePicker : DateTimePicker, ISupportInitialize
    {
        public RadDateTimePicker() { RootElement = new RadElement(this); }
        public RadElement RootElement { get; }
        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }

    public class RadForm : Form, ISupportInitialize
    {
        public RadForm() { RootElement = new RadElement(this); }
        public RadElement RootElement { get; }
        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }

    /// <summary>A page of a page view: a scrollable container with a caption.</summary>
    public class RadPageViewPage : Panel
    {
        public RadPageViewPage() { }

        public RadPageViewPage(string text)
        {
            Text = text;
        }
    }

    public enum ScrollState
    {
        AutoHide,
        AlwaysHide,
        AlwaysShow
    }

    public enum RadSortOrder
    {
        None,
        Ascending,
        Descending
    }

    public enum EditMode
    {
        OnValidate,
        OnValueChange
    }

    /// <summary>Print layout of a scheduler day view.</summary>
    public class SchedulerDailyPrintStyle
    {
        public DateTime DateStartRange { get; set; }
        public DateTime DateEndRange { get; set; }
        public System.Drawing.Font AppointmentFont { get; set; }
        public System.Drawing.Font DateHeadingFont { get; set; }
        public System.Drawing.Font PageHeadingFont { get; set; }
    }

    /// <summary>
    /// Scheduler: only its settings are kept (the parts place one but never add appointments).
    /// </summary>
    public class RadScheduler : Control, ISupportInitialize
    {
        public RadScheduler() { RootElement = new RadElement(this); }
        public RadElement RootElement { get; }
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public SchedulerDailyPrintStyle PrintStyle { get; set; }
        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(); }
    }
}
