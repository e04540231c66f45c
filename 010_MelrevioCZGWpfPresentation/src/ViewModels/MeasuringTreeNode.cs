/*
 * Defines the nodes of a bindable tree used to select indication measurings. Fixed group nodes
 * (analog inputs, protects, calculated, mnemoscheme, ECK menu items, ECK commands) hold ChildItems
 * built from the CZG2 configuration objects. GetIndicationMeasurings walks the tree and gathers
 * measurings from the leaves that override it. A separate button tree pairs ButtonRootTreeNode
 * groups with ButtonTreeNode leaves. Checkbox state there flows down from a root to its children.
 * A leaf reports each change back up through its owner's UpdateRootState so that the aggregate
 * tri-state is re-read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class MeasuringTreeNode : INotifyPropertyChanged
    {
        private bool m_IsExpanded;

        public IndicationMeasuringsViewModel ViewModel { get; set; }

        public int LocalIndex { get; set; }                

        public ObservableCollection<MeasuringTreeNode> ChildItems { get; set; }

        public virtual string Header { get; set; }

        public bool IsExpanded
        {
            get { return m_IsExpanded; }
            set
            {
                m_IsExpanded = value;
                NotifyPropertyChanged("IsExpanded");
            }
        }

        public bool IsSelected { get; set; }

        /// <summary>
        /// Recurses through ChildItems and flattens the results. A node with null ChildItems
        /// contributes an empty array unless a subclass overrides this method to return its own
        /// measuring.
        /// </summary>
        public virtual IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return ChildItems == null ? Enumerable.Empty<IndicationMeasuring>().ToArray() : ChildItems.SelectMany(item => item.GetIndicationMeasurings()).ToArray();
        }

        /// <summary>
        /// The no-op handler means PropertyChanged is never null, so NotifyPropertyChanged can call
        /// it without a check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = new PropertyChangedEventHandler((a, b) => { });

        protected void NotifyPropertyChanged(string propName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }

    public class ButtonRootTreeNode : MeasuringTreeNode
    {
        protected bool reentrancyCheck = false;

        public void UpdateRootState()
        {
            NotifyPropertyChanged("Enabled");
        }

        /// <summary>
        /// Tri-state aggregate over the ButtonRootTreeNode children. Children [true, true] give
        /// true, [true, false] give null, and no children give null. ChildItems must be assigned
        /// before this is read.
        /// </summary>
        public virtual bool? Enabled
        {
            get
            {
                var childs = ChildItems.OfType<ButtonRootTreeNode>().ToList();
                var first = childs.FirstOrDefault();
                if (first == null || childs.Any(x => x.Enabled != first.Enabled)) return null;
                return first.Enabled;
            }
            set
            {
                // Assigning a value equal to the current aggregate does nothing. So setting null
                // while the children are mixed leaves them untouched. The flag also blocks nested
                // calls while children are being updated.
                if (Enabled == value || reentrancyCheck) return;
                reentrancyCheck = true;
                // Each child's setter calls UpdateRootState on its owner. That raises the owner's
                // Enabled notification once per child, in addition to the one below.
                ChildItems.OfType<ButtonRootTreeNode>().Each(x => x.Enabled = value);
                NotifyPropertyChanged("Enabled");
                reentrancyCheck = false;
            }
        }
    }

    public class ButtonTreeNode : ButtonRootTreeNode
    {
        CzgConfig2 _config2 = null;
        private ButtonRootTreeNode root { get; set; }

        /// <summary>
        /// Leaf state comes from Button.EnabledTemp, so it is always true or false and never null.
        /// </summary>
        public override bool? Enabled
        {
            get
            {
                return Button.EnabledTemp;
            }
            set
            {
                if (Enabled == value || reentrancyCheck) return;
                reentrancyCheck = true;
                // Only true enables the button. Both false and null store false. For example,
                // setting a root from all-true to null unticks every leaf.
                Button.EnabledTemp = value == true;
                // Tells the owning group to re-raise Enabled, so its tri-state checkbox reflects
                // the new mix of children.
                root.UpdateRootState();
                NotifyPropertyChanged("Enabled");
                reentrancyCheck = false;
            }
        }

        public ButtonViewModel Button { get; set; }

        public ButtonTreeNode(ButtonViewModel button, ButtonRootTreeNode owner, CzgConfig2 config = null)
        {
            root = owner;
            Button = button;
            // Header copies the button name once here and does not follow later name changes.
            Header = button.Name;
            _config2 = config;
        }
    }

    public class AnalogInputListMeasuringTreeNode : MeasuringTreeNode
    {
        public AnalogInputListMeasuringTreeNode()
        {
            Header = Resources.AnalogInputListMeasuringTreeNode_AnalogInputListMeasuringTreeNode_Аналоговые_входы;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            // Group nodes take fixed LocalIndex values 0 to 5, one per group kind, in the order
            // these classes are declared.
            LocalIndex = 0;
        }
    }

    public class AnalogInputMeasuringTreeNode : MeasuringTreeNode
    {
        public CzgChain2 AnalogInput { get; set; }

        public AnalogInputMeasuringTreeNode(CzgChain2 analogInput)
        {
            if (analogInput == null)
                throw new ArgumentNullException("analogInput");
            LocalIndex = analogInput.Index;
            AnalogInput = analogInput;
            // With Index 0, group "G" and an empty name, the text "1: G " is trimmed to "1: G".
            Header =
                string.Format(
                    CultureInfo.CurrentCulture, 
                    "{0}: {1} {2}",
                    AnalogInput.Index + 1,
                    AnalogInput.ChainGroup.Name, 
                    AnalogInput.Name).Trim();
        }
    }

    public class ProtectListMeasuringTreeNode : MeasuringTreeNode
    {        
        public ProtectListMeasuringTreeNode()
        {
            Header = Resources.ProtectListMeasuringTreeNode_ProtectListMeasuringTreeNode_Защиты;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            LocalIndex = 1;
        }        
    }

    public class ProtectMeasuringTreeNode : MeasuringTreeNode
    {
        public CzgProtect2 Protect { get; private set; }

        public ProtectMeasuringTreeNode() : this(null) { }

        /// <summary>
        /// A null protect is accepted. Header then stays null and LocalIndex stays 0, but
        /// ChildItems is still created.
        /// </summary>
        public ProtectMeasuringTreeNode(CzgProtect2 protect)
        {
            Protect = protect;            
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            if (protect != null)
            {
                LocalIndex = protect.Index;
                Header = protect.Name;
            }
        }
    }

    public class ProtectAnalogInputMeasuringTreeNode : MeasuringTreeNode
    {
        public CzgProtectInput2 ProtectInput { get; set; }

        public ProtectAnalogInputMeasuringTreeNode() : this(null) { }

        /// <summary>
        /// A null input is accepted and leaves every property at its default. ChildItems is never
        /// created, so this node yields no measurings.
        /// </summary>
        public ProtectAnalogInputMeasuringTreeNode(CzgProtectInput2 protectInput)
        {
            if (protectInput != null)
            {
                LocalIndex = protectInput.Index;
                ProtectInput = protectInput;
                Header = string.Format(CultureInfo.InvariantCulture, Resources.ProtectAnalogInputMeasuringTreeNode_ProtectAnalogInputMeasuringTreeNode_Вход___0____1_, ProtectInput.Index + 1, ProtectInput.Name);
            }
        }
    }

    public class ProtectOutputMeasuringTreeNode : MeasuringTreeNode
    {
        public CzgProtectOutput2 ProtectOutput { get; set; }

        public ProtectOutputMeasuringTreeNode(CzgProtectOutput2 protectOutput)
        {
            // The output argument is dereferenced immediately, so it must not be null.
            LocalIndex = protectOutput.Index;
            ProtectOutput = protectOutput;
            Header = string.Format(CultureInfo.CurrentCulture, Resources.ProtectOutputMeasuringTreeNode_ProtectOutputMeasuringTreeNode_Выход___0____1_, protectOutput.Index + 1, protectOutput.Name);
        }
    }

    public class ProtectVectorMeasuringTreeNode : MeasuringTreeNode
    {
        public CzgProtectVector ProtectVector { get; set; }

        public ProtectVectorMeasuringTreeNode(CzgProtectVector protectVector)
        {
            LocalIndex = protectVector.Index;
            ProtectVector = protectVector;
            // Trim drops trailing blanks when PhaseName is empty.
            Header = string.Format(CultureInfo.InvariantCulture, Resources.ProtectVectorMeasuringTreeNode_ProtectVectorMeasuringTreeNode_Вектор___0____1___2_, ProtectVector.Index + 1, ProtectVector.Name, ProtectVector.PhaseName).Trim();
        }
    }

    public class ProtectCalculatedMeasureTreeNode : MeasuringTreeNode
    {
        public CzgProtectCalculatedMeasurand CalculatedMeasurand { get; set; }

        public ProtectCalculatedMeasureTreeNode(CzgProtectCalculatedMeasurand calculatedMeasurand)
        {
            LocalIndex = calculatedMeasurand.Index;
            CalculatedMeasurand = calculatedMeasurand;
            Header = string.Format(CultureInfo.InvariantCulture, Resources.ProtectCalculatedMeasureTreeNode_ProtectCalculatedMeasureTreeNode_Вычисляемое_Измерение___0____1_, CalculatedMeasurand.Index + 1, CalculatedMeasurand.Name).Trim();
        }
    }

    public class CalculatedMeasuringListTreeNode : MeasuringTreeNode
    {
        public CalculatedMeasuringListTreeNode()
        {
            Header = Resources.CalculatedMeasuringListTreeNode_CalculatedMeasuringListTreeNode_Вычисляемые_измерения;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            LocalIndex = 2;
        }
    }

    public class CalculatedMeasuringTreeNode : MeasuringTreeNode
    {
        public CalculatedMeasuring CalculatedMeasuring { get; set; }

        public CalculatedMeasuringTreeNode(CalculatedMeasuring calculatedMeasuring)
        {
            LocalIndex = calculatedMeasuring.Index;
            CalculatedMeasuring = calculatedMeasuring;
            Header = string.Format(
                CultureInfo.CurrentCulture,
                "{0}: {1}",
                calculatedMeasuring.Index + 1,
                calculatedMeasuring.Name);
        }
    }

    public class MnemoschemeMeasuringListTreeNode : MeasuringTreeNode
    {        
        public MnemoschemeMeasuringListTreeNode()
        {
            Header = Resources.MnemoschemeMeasuringTreeNode_MnemoschemeMeasuringTreeNode_Мнемосхема;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            LocalIndex = 3;
        }
    }

    public class MnemoschemeMeasuringTreeNode : MeasuringTreeNode
    {
        public IndicationMnemoScheme IndicationMnemoScheme { get; private set; }

        public MnemoschemeMeasuringTreeNode(IndicationMnemoScheme indicationMnemoScheme)
        {
            IndicationMnemoScheme = indicationMnemoScheme;

            // Page 0 shows as page 1. A negative page gets the general mnemoscheme title, yet is
            // still stored as LocalIndex.
            if (indicationMnemoScheme.Page >= 0)
                Header = string.Format(Resources.MnemoschemeMeasuringTreeNode_MnemoschemeMeasuringTreeNode_Страница__0_, indicationMnemoScheme.Page + 1);
            else
                Header = Resources.MnemoschemeMeasuringTreeNode_MnemoschemeMeasuringTreeNode_Мнемосхема;
            LocalIndex = indicationMnemoScheme.Page;
        }

        /// <summary>
        /// Returns its single mnemoscheme as the only measuring, so group nodes collect it through
        /// the base recursion.
        /// </summary>
        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new[] { IndicationMnemoScheme };
        }
    }

    public class ECKMenuItemsMeasuringListTreeNode : MeasuringTreeNode
    {
        public ECKMenuItemsMeasuringListTreeNode()
        {
            Header = Resources.MnemoschemeMeasuringTreeNode_ECKMenuItems;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            LocalIndex = 4;
        }
    }

    public class ECKMenuItemMeasuringTreeNode : MeasuringTreeNode
    {
        public IndicationECKMenuItemMeasuring EckMenuItemMeasuring { get; set; }
        public ECKMenuItemMeasuringTreeNode(IndicationECKMenuItemMeasuring eckMenuItem)
        {
            LocalIndex = eckMenuItem.Index;
            EckMenuItemMeasuring = eckMenuItem;
            // A UI culture name starting with "ru", such as "ru-RU", shows Name. Any other
            // culture, such as "en-US", shows EnglishName.
            Header = System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ru") ? eckMenuItem.Name : eckMenuItem.EnglishName;
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            // Leaf contribution to the base recursion: exactly this menu-item measuring.
            return new[] { EckMenuItemMeasuring };
        }
    }

    public class ECKCommandsMeasuringListTreeNode : MeasuringTreeNode
    {
        public ECKCommandsMeasuringListTreeNode()
        {
            Header = Resources.MnemoschemeMeasuringTreeNode_ECKCommands;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            LocalIndex = 5;
        }
    }

    public class ECKCommandMeasuringTreeNode : MeasuringTreeNode
    {
        public IndicationECKCommandMeasuring EckCommandMeasuring { get; set; }
        public ECKCommandMeasuringTreeNode(IndicationECKCommandMeasuring ECKMenuItem)
        {
            LocalIndex = ECKMenuItem.Index;
            EckCommandMeasuring = ECKMenuItem;
            // Same culture rule as the menu-item node: "ru" cultures show Name, others show
            // EnglishName.
            Header = System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ru") ? ECKMenuItem.Name : ECKMenuItem.EnglishName;
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            // Leaf contribution to the base recursion: exactly this command measuring.
            return new[] { EckCommandMeasuring };
        }
    }

    public class IndicationAnalogMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Holds one list item per AnalogMeasuringComponent value, in enum order, for a selector in
        /// the view.
        /// </summary>
        public IList<AnlogMeasuringComponentListItem> MeasuringComponentList { get; private set; }

        protected AnalogMeasuringComponent _measuringComponent = AnalogMeasuringComponent.MagnitudeInAbsolute;
        public AnalogMeasuringComponent MeasuringComponent
        {
            get
            {
                return _measuringComponent;
            }
            set
            {
                // The hook runs only on an actual change. No PropertyChanged is raised here, so
                // subclasses must notify the view themselves if they need to.
                if (value != _measuringComponent)
                {
                    _measuringComponent = value;
                    OnMeasuringComponentChangedByView();
                }
            }
        }        

        public IndicationAnalogMeasuringTreeNode(IndicationMeasuringsViewModel viewModel)
        {
            ViewModel = viewModel;
            MeasuringComponentList = ((AnalogMeasuringComponent[])Enum.GetValues(typeof(AnalogMeasuringComponent))).
                Cast<AnalogMeasuringComponent>().
                Select(item => new AnlogMeasuringComponentListItem(item)).ToList();
        }

        protected virtual void OnMeasuringComponentChangedByView()
        {
        }

        /// <summary>
        /// Throws InvalidOperationException when ViewModel is null. The constructor assigns it, but
        /// the public setter can clear it later.
        /// </summary>
        protected IndicationMeasuringsViewModel GetViewModelThatShouldBeAssigned()
        {
            if (ViewModel == null)
            {
                throw new InvalidOperationException("ViewModel is not assigned.");
            }
            return ViewModel;
        }
    }
}
