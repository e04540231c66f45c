/*
 * Adapts shared configuration views from the CZGForms library to the workstation's terminal
 * windows by subclassing each one and adding the ITerminalSupport and IFontSupport contracts. In
 * most classes a new configuration arrives through the explicit UpdateConfig, is cast to
 * ICzgConfig and handed to the base view's Initialize, so the base view rebuilds itself from it.
 * UserFont keeps the chosen font and pushes it into the control's Font at once. Two generic
 * wrappers instead create a view of their type argument on demand, keep it in a field, and
 * reinitialize that view while preserving its tab caption. Some constructors switch parts of a
 * view to read-only before any configuration is loaded.
 */
using System.Windows.Controls;
using Syrotec.WpfLibrary;

namespace Melrevio.ARM.ARMCZGForms
{
    //Аналоговые входы
    public class ARMCZGAnalogInputsForm2 : CZGForms.ARMVectorsForm2, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        /// <summary>
        /// Backing store for UserFont. It stays null until the setter first runs; until then Font
        /// keeps whatever the base control had.
        /// </summary>
        private System.Drawing.Font m_UserFont;

        /// <summary>
        /// The setter stores the font and applies it to the inherited Font in one step. The getter
        /// returns the stored value rather than reading Font back.
        /// </summary>
        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }
        /// <summary>
        /// Declared with new, so it hides any base member named Term. Code holding the object
        /// through the base view type reaches the base member, not this property, and nothing here
        /// keeps the two in step.
        /// </summary>
        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }
        /// <summary>
        /// This is an explicit interface implementation, reachable only through an ITerminalSupport
        /// reference. The explicit cast throws InvalidCastException when the configuration does not
        /// implement ICzgConfig. A null configuration passes the cast and reaches Initialize as
        /// null.
        /// </summary>
        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // All rebuilding happens in the base view; this class has no state of its own that a
            // new configuration would need to reset.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Входы
    public class ARMCZGDTForm : CZGForms.CZGDTListForm, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }
        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }
        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // Same hand-over as the analog inputs form: cast to ICzgConfig, then base Initialize.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Выключатели
    public class ARMCZGSwitchResourceForm : CZGForms.SwitchResourceForm, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }
        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // The switch resource view is reloaded the same way, with no extra steps before or
            // after Initialize.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Байт выходов ограничения оборудования (матрица выходов) "Отключение"
    public class ARMCZGOutMatrOffForm : CZGForms.CZGMatrixOffForm, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public ARMCZGOutMatrOffForm()
        {
            // The flag is set in the constructor, so it is already true before UpdateConfig first
            // calls Initialize.
            ImosReadOnly = true;
        }
        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }
        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Байт выходов ограничения оборудования (матрица выходов) "Отключение"
    public class ARMCZGOutMatrOffForm2 : CZGForms.OffMatrixView2, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public ARMCZGOutMatrOffForm2()
        {
            // The newer off-matrix view gets the same read-only flag as ARMCZGOutMatrOffForm, so
            // both variants start in the same mode.
            this.ImosReadOnly = true;
        }

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Переназначения
    public class ARMProgramLiningsForm : CZGForms.ProgramLiningsForm, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public ARMProgramLiningsForm()
        {
            // Of the three permissions, only value editing is granted. The number and the names of
            // program linings are not open to the user in this window.
            AllowUserToChangeProgramLiningsCount = false;
            AllowUserToChangeProgramLiningsNames = false;
            AllowUserToChangeProgramLiningsValues = true;
        }
        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }
        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }

    }

    //Системные настройки
    public class ARMSysSettingsForm : CZGForms.CZGConfigPropertiesForm, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Системные настройки
    public class ARMSysSettingsForm2 : CZGForms.TerminalSettingsView2, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }

        //2014-09-01 нужно закрывать ячейку до начала обновления
        public override void BeginUpdateConfig(object terminal)
        {
            // This overrides rather than extends: the base BeginUpdateConfig is not invoked.
            // Closing the check-combo cell is the entire step taken when an update begins.
            base.CloseCheckComboBoxCell();
        }
    }

    //Вычисленные уставки
    public class ARMCalcMeaSettingsForm : CZGForms.Views.CalculatedMeasuringSettingsForm, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // The calculated settings view receives the configuration directly from the terminal
            // through this call.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Логические уравнения
    public class ARMCZGLogicElementsForm2 : CZGForms.LogicElementsEditor2, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // The logic equations editor is rebuilt entirely by its base Initialize from the
            // supplied configuration.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Карта цепей
    public class ARMCZGChainsView2 : CZGForms.Views.ChainsView2, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // The chains map is reloaded the same way as the other single-view forms.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Расчитанные измерения
    public class ARMCZGCalculatedMeasuresForm2 : CZGForms.Views.CalculatedMeasuringsView, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // This wraps CalculatedMeasuringsView. ARMCZGCalculatedMeasuresForm_4503 below wraps
            // the variant named 4_5_0_3 and exposes the same terminal and font contract.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Расчитанные измерения
    public class ARMCZGCalculatedMeasuresForm_4503 : CZGForms.Views.CalculatedMeasuringsView_4_5_0_3, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // The 4_5_0_3 variant accepts the same ICzgConfig hand-over as the other
            // calculated-measurings wrapper.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Управление выключателями
    public class ARMCZGSwitchControlForm : CZGForms.SwitchControlForm, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // Switch control view; a configuration change goes straight to the base Initialize.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Программное управление
    public class ARMElectronicKeysControlView : CZGForms.Views.ElectronicKeysControlView, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // The electronic keys view is reinitialized from the new configuration with no added
            // steps.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //Данные пользователей
    public class ARMUserDataForm : CZGForms.UserDataForm, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // User data view; identical hand-over to the base Initialize.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }

    //МЭК61850
    public class ARMCZGIec61850View<T> : Common.BaseForm, ARMLib.ITerminalSupport, IWpfSupportForm, Common.IFontSupport
    {
        /// <summary>
        /// Holds the view built by CreateForm. It is null until then and is replaced on each later
        /// CreateForm call, so UpdateConfig, UserFont and IsUpdating act only on the most recently
        /// created view.
        /// </summary>
        CZGForms.CzgDocumentViewBase _form;

        /// <summary>
        /// Read-only access to the hosted view; it returns null before CreateForm has run.
        /// </summary>
        public CZGForms.CzgDocumentViewBase Form
        {
            get
            {
                return _form;
            }
        }

        /// <summary>
        /// true - пользователь просматривает данные
        /// false - пользователь изменяет данные
        /// </summary>
        public override bool IsUpdating
        {
            get
            {
                return base.IsUpdating;
            }
            set
            {
                // The value is stored in the base first and then read back. The view model
                // therefore receives whatever the base getter reports.
                base.IsUpdating = value;
                // Propagation happens only when the created view is a WpfViewHost whose WPF view
                // has a ViewModelBase as DataContext. For any other view, or before CreateForm,
                // only the base flag changes.
                Melrevio.CZGForms.Views.WpfViewHost host = Form as Melrevio.CZGForms.Views.WpfViewHost;
                if (host != null )
                    if (host.WpfView != null)
                        if (host.WpfView.DataContext != null)
                        {
                            Melrevio.CZGWpfPresentation.ViewModels.ViewModelBase vm = host.WpfView.DataContext as Melrevio.CZGWpfPresentation.ViewModels.ViewModelBase;
                            if (vm != null)
                            {
                                vm.IsUpdating = base.IsUpdating;
                            }
                        }
            }
        }
        private System.Drawing.Font m_UserFont;

        /// <summary>
        /// The font is also pushed into the hosted view when one exists. A font set before
        /// CreateForm reaches only this form, because CreateForm does not copy it to the new view.
        /// </summary>
        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; if (_form != null) _form.Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // Before CreateForm there is no view to refresh, so the incoming configuration is not
            // applied anywhere.
            if ( _form != null )
            {
                // The tab caption is captured before Initialize and written back after it.
                // Whatever text the tab showed survives reinitialization, even if Initialize sets
                // its own caption.
                string tabText = _form.TabText;
                _form.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
                _form.TabText = tabText;
            }
        }

        public CZGForms.CzgDocumentViewBase CreateForm()
        {
            // ViewType is built from the generic argument and asked for an instance. The as-cast
            // yields null when that instance is not a CzgDocumentViewBase, and that null is then
            // stored and returned.
            CZGForms.ViewType viewType = new CZGForms.ViewType(typeof(T));
            

            CZGForms.CzgDocumentViewBase czg = viewType.CreateInstance() as CZGForms.CzgDocumentViewBase;
            _form = czg;
            return czg;
        }
    }

    /// <summary>
    /// Same create-and-reinitialize wrapper as ARMCZGIec61850View, but without font support or
    /// forwarding of IsUpdating. Its factory method is GetForm rather than CreateForm.
    /// </summary>
    public class ARMWpfViewForm<T> : Common.BaseForm, ARMLib.ITerminalSupport
    {
        CZGForms.CzgDocumentViewBase _form;

        public CZGForms.CzgDocumentViewBase Form
        {
            get
            {
                // This is null until GetForm runs, and it then refers to the view from the latest
                // call.
                return _form;
            }
        }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            if (_form != null)
            {
                // The caption is saved and restored around Initialize here too, so a reload does
                // not change the tab text.
                string tabText = _form.TabText;
                _form.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
                _form.TabText = tabText;
            }
        }

        public CZGForms.CzgDocumentViewBase GetForm()
        {
            CZGForms.ViewType viewType = new CZGForms.ViewType(typeof(T));


            // If the created instance is not a CzgDocumentViewBase, both _form and the return
            // value become null.
            CZGForms.CzgDocumentViewBase czg = viewType.CreateInstance() as CZGForms.CzgDocumentViewBase;
            _form = czg;
            return czg;
        }
    }

    //Проверка прав
    public class ARMControlPermissionForm : CZGForms.ControlPermissionForm, ARMLib.ITerminalSupport, Common.IFontSupport
    {
        private System.Drawing.Font m_UserFont;

        public System.Drawing.Font UserFont { get { return m_UserFont; } set { m_UserFont = value; Font = value; } }

        public new ARMLib.Terminals.TerminalE3.Terminal Term { get; set; }

        void ARMLib.ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
        {
            // The permission check view is reloaded through the base Initialize like the other
            // single-view forms.
            base.Initialize((CZGLib.CZG.ICzgConfig)newconfig);
        }
    }
}
