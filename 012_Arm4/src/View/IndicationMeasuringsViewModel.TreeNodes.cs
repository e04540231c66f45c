using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using HFTProtocols;
using Telerik.Windows.Controls;
using Melrevio.CZGLib.CZG2.Matrix;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Cfg.Properties;

namespace Arm4.View
{
    //Представляет в мнемосхеме и дереве измерений вершину для "Список узлов" и "Список защит"
    internal class MeasuringTreeNode : ViewModelBase
    {
        /// <summary>
        /// The identifier is built from LocalIndex. Two siblings with the same index therefore get
        /// the same id.
        /// </summary>
        public string ControlId
        {
            get
            {
                return String.Format("RadTreeViewItem_{0}", LocalIndex);
            }
        }

        /// <summary>
        /// Получает или задает ViewModel, которая
        /// владеет текущим MeasuringTreeNode-ом.
        /// </summary>
        public IndicationMeasuringsViewModel ViewModel { get; set; }

        /// <summary>
        /// Получает или задает локальный индекс измерения в контексте его родителя.
        /// Используется как свойство Tag.
        /// </summary>
        public int LocalIndex { get; set; }

        /// <summary>
        /// Получает или задает элементы-потомки.
        /// </summary>
        public ObservableCollection<MeasuringTreeNode> ChildItems { get; set; }

        /// <summary>
        /// Получает или задает заголовок для узла.
        /// </summary>
        public virtual string Header { get; set; }

        bool m_IsExpanded;
        /// <summary>
        /// Получает или задает значение, указывающее, будет ли элемент TreeViewItem разворачиваться и отображать дочерние элементы. 
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return m_IsExpanded;
            }
            set
            {
                m_IsExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        public bool IsSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Метод возвращает измерения типа <see cref="IndicationMeasuring"/>, принадлежащие текущему объекту 
        /// <see cref="MeasuringTreeNode"/>.
        /// </summary>
        public virtual IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            // A leaf with no children contributes an empty array, so the recursive SelectMany
            // below stops at such nodes.
            if (ChildItems == null)
                return Enumerable.Empty<IndicationMeasuring>().ToArray();

            // Measurings are flattened from the whole subtree. Leaf types override this to return
            // their own single item.
            return ChildItems.SelectMany(item => item.GetIndicationMeasurings()).ToArray();
        }

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            ViewModel = null;
            // Children are disposed recursively before the collection is dropped, so one Dispose
            // on the root releases the whole tree.
            if (ChildItems != null)
            {
                foreach (var c in ChildItems)
                    c.Dispose();

                ChildItems = null;
            }
        }

        #endregion
    }


    // Вершина представляет корневой узел группы кнопок
    internal class ButtonRootTreeNode : MeasuringTreeNode
    {
        protected bool reentrancyCheck;
        public void UpdateRootState()
        {
            OnPropertyChanged("Enabled");
        }

        /// <summary>
        /// Three-state value for a group checkbox: true when every child group is enabled, false
        /// when all are disabled, and null when they are mixed. With no child groups, All returns
        /// true and so does this.
        /// </summary>
        public virtual bool? Enabled
        {
            get
            {
                // ChildItems must be set before Enabled is read, because the getter does not check
                // for null.
                if (ChildItems.OfType<ButtonRootTreeNode>().All(x => x.Enabled == true))
                    return true;

                if (ChildItems.OfType<ButtonRootTreeNode>().All(x => x.Enabled == false))
                    return false;

                return null;
            }

            // Setting null also reaches the children. Each ButtonTreeNode turns null into false.
            set
            {
                // The reentrancyCheck flag stops the loop in which a child calls UpdateRootState
                // on this node while the parent's own setter is still running.
                if (Enabled == value || reentrancyCheck)
                    return;

                reentrancyCheck = true;

                // Child notifications during this loop are swallowed by the flag. A single
                // notification is raised after the loop.
                ChildItems.OfType<ButtonRootTreeNode>().Each(x => x.Enabled = value);
                OnPropertyChanged("Enabled");

                reentrancyCheck = false;
            }
        }
    }

    //Представляет в дереве измерений вершину для команд, кнопок или клавиш
    internal class ButtonTreeNode : ButtonRootTreeNode
    {
        private ButtonRootTreeNode root { get; set; }

        public override bool? Enabled
        {
            // The state is read from EnabledTemp, not Enabled, so edits stay in the temporary flag
            // until they are applied elsewhere.
            get { return Button.EnabledTemp; }

            set
            {
                if (Enabled == value || reentrancyCheck)
                    return;

                reentrancyCheck = true;

                // A null value from a three-state checkbox is stored as disabled.
                Button.EnabledTemp = value == true;

                // The parent is told to recompute its aggregate state. The owner passed to the
                // constructor must not be null.
                root.UpdateRootState();

                OnPropertyChanged("Enabled");

                reentrancyCheck = false;
            }
        }


        /// <summary>
        /// Get the button that represents this tree node.
        /// </summary>
        public ButtonViewModel Button
        {
            get;
            set;
        }

        /// <summary>
        /// Create a new instance of <see cref="ButtonTreeNode"/>.
        /// </summary>
        /// <param name="button">button that is represented by this tree node.</param>
        public ButtonTreeNode(ButtonViewModel button, ButtonRootTreeNode owner)
        {
            root = owner;
            Button = button;
            // The header is taken once at construction, so later changes to Button.Name, such as
            // an Imos reindex, are not shown here.
            Header = button.Name;
        }

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // This node owns its button and disposes it together with itself.
            Button.Dispose();
            Button = null;
        }
        #endregion

    }
    // Вершина, представляющая пункт "Аналоговые входы" меню слева
    internal class AnalogInputListMeasuringTreeNode : MeasuringTreeNode
    {
        public AnalogInputListMeasuringTreeNode()
        {
            Header = Resources.AnalogInputs;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            // LocalIndex values 0 to 5 on the list nodes fix the section order and give unique
            // control ids among the top-level nodes.
            LocalIndex = 0;
        }

    }

    //Представляет в дереве измерений вершину аналогового входа
    internal class AnalogInputMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает аналоговый вход измерения, отображаемой в данном узле.
        /// </summary>
        public CzgChain2 AnalogInput
        {
            get;
            set;
        }

        public AnalogInputMeasuringTreeNode(CzgChain2 analogInput)
        {
            if (analogInput == null)
                throw new ArgumentNullException("analogInput");

            LocalIndex = analogInput.Index;
            AnalogInput = analogInput;

            // Trim removes the trailing space left when the input name is empty. ChainGroup must
            // not be null.
            Header = String.Format(CultureInfo.CurrentCulture, "{0}: {1} {2}", analogInput.Index + 1, analogInput.ChainGroup.Name, analogInput.Name).Trim();
        }

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            AnalogInput = null;
        }

        #endregion

    }

    // Вершина представляет пункт меню "Защиты"
    internal class ProtectListMeasuringTreeNode : MeasuringTreeNode
    {
        public ProtectListMeasuringTreeNode()
        {
            Header = Resources.Protects;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            LocalIndex = 1;
        }
    }



    // Вершина представляет отдельную защиту
    internal class ProtectMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает <see cref="CzgProtect2"/> , содержащуюся в данной вершине.
        /// </summary>
        public CzgProtect2 Protect { get; private set; }


        /// <summary>
        /// The parameterless constructor leaves Header null and LocalIndex at 0.
        /// </summary>
        public ProtectMeasuringTreeNode()
            : this(null)
        {
        }

        public ProtectMeasuringTreeNode(CzgProtect2 protect)
        {
            Protect = protect;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            // A null protect is allowed and gives an empty, untitled group node.
            if (protect != null)
            {
                LocalIndex = protect.Index;
                Header = protect.Name;
            }
        }

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Protect = null;
        }

        #endregion

    }


   

    // Вершина представляет измерение типа аналогового входа (<see cref="CzgProtectInput2"/>).
    internal class ProtectAnalogInputMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает <see cref="CzgProtectInput2"/>, содержащееся в данной вершине.
        /// </summary>
        public CzgProtectInput2 ProtectInput
        {
            get;
            set;
        }


        public ProtectAnalogInputMeasuringTreeNode()
            : this(null)
        {
        }

        /// <summary>
        /// Создает новый экземпляр <see cref="ProtectAnalogInputMeasuringTreeNode"/> c
        /// заголовком "Input *: имя".
        /// </summary>
        public ProtectAnalogInputMeasuringTreeNode(CzgProtectInput2 protectInput)
        {
            // With a null input, the node keeps a null Header and ProtectInput.
            if (protectInput != null)
            {
                LocalIndex = protectInput.Index;
                ProtectInput = protectInput;
                // The resource format takes a one-based number and a name. For example, index 0
                // named "Ia" is shown as input 1 with that name.
                Header = String.Format(CultureInfo.InvariantCulture, Resources.InputNum01, ProtectInput.Index + 1, ProtectInput.Name);
            }
        }

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ProtectInput = null;
        }
        #endregion
    }

    // Вершина представляет измерение типа выходное реле 1 - 8
    internal class ProtectOutputMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает <see cref="CzgProtectOutput2"/>, содержащееся в данной вершине.
        /// </summary>
        public CzgProtectOutput2 ProtectOutput
        {
            get;
            set;
        }


        public ProtectOutputMeasuringTreeNode(CzgProtectOutput2 protectOutput)
        {
            // Unlike the input node, this one does not accept null and fails at this line.
            LocalIndex = protectOutput.Index;
            ProtectOutput = protectOutput;
            Header = String.Format(CultureInfo.CurrentCulture, Resources.OutputNum01, protectOutput.Index + 1, protectOutput.Name);
        }

    }

    //Вершина, представляющая векторный вход (<see cref="CzgProtectVector"/>).
    internal class ProtectVectorMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает <see cref="CzgProtectVector"/>, содержащееся в данной вершине.
        /// </summary>
        public CzgProtectVector ProtectVector
        {
            get;
            set;
        }

        /// <summary>
        /// Создает новый экземпляр <see cref="ProtectVectorMeasuringTreeNode"/> c
        /// заголовком "Vector *: имя".
        /// </summary>
        public ProtectVectorMeasuringTreeNode(CzgProtectVector protectVector)
        {
            LocalIndex = protectVector.Index;
            ProtectVector = protectVector;
            // Trim drops the trailing space when PhaseName is empty.
            Header = String.Format(CultureInfo.InvariantCulture, Resources.VectorNum012, ProtectVector.Index + 1, ProtectVector.Name, ProtectVector.PhaseName).Trim();
        }

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ProtectVector = null;
        }
        #endregion
    }

    /// <summary>
    /// Вершина, представляющая рассчитанную величину.
    /// </summary>
    internal class ProtectCalculatedMeasureTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает <see cref="CzgProtectCalculatedMeasurand"/>, содержащееся в данной вершине.
        /// </summary>
        public CzgProtectCalculatedMeasurand CalculatedMeasurand
        {
            get;
            set;
        }

        /// <summary>
        /// Создает новый экземпляр <see cref="ProtectCalculatedMeasureTreeNode"/> c
        /// заголовком "CalculatedMeasurand *: имя".
        /// </summary>
        public ProtectCalculatedMeasureTreeNode(CzgProtectCalculatedMeasurand calculatedMeasurand)
        {
            LocalIndex = calculatedMeasurand.Index;
            CalculatedMeasurand = calculatedMeasurand;
            Header = String.Format(CultureInfo.InvariantCulture, Resources.CalculatedMeasurandNum01, CalculatedMeasurand.Index + 1, CalculatedMeasurand.Name).Trim();
        }

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            CalculatedMeasurand = null;
        }
        #endregion
    }

    /// <summary>
    /// Вершина, отвечающая за пункт "Рассчетные величины"
    /// </summary>
    internal class CalculatedMeasuringListTreeNode : MeasuringTreeNode
    {
        public CalculatedMeasuringListTreeNode()
        {
            Header = Resources.CalculatedValues;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            LocalIndex = 2;
        }
    }

    //Вершина, представляющая рассчитанную величину
    internal class CalculatedMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает <see cref="CalculatedMeasuring"/>, содержащееся в данной вершине.
        /// </summary>
        public CalculatedMeasuring CalculatedMeasuring
        {
            get;
            set;
        }

        /// <summary>
        /// Создает новый экземпляр <see cref="CalculatedMeasuringTreeNode"/> c
        /// заголовком "*: имя".
        /// </summary>
        public CalculatedMeasuringTreeNode(CalculatedMeasuring calculatedMeasuring)
        {
            LocalIndex = calculatedMeasuring.Index;
            CalculatedMeasuring = calculatedMeasuring;
            Header = String.Format(CultureInfo.CurrentCulture, "{0}: {1}", calculatedMeasuring.Index + 1, calculatedMeasuring.Name);
        }

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            CalculatedMeasuring = null;
        }
        #endregion
    }

    /// <summary>
    /// Вершина, отвечающая пункту "Мнемосхема"
    /// </summary>
    internal class MnemoschemeMeasuringListTreeNode : MeasuringTreeNode
    {
        public MnemoschemeMeasuringListTreeNode()
        {
            Header = Cfg.Properties.Resources.Mnemoscheme;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            LocalIndex = 3;
        }
    }

    //Вершина, представляющая мнемосхему
    internal class MnemoschemeMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает <see cref="IndicationMnemoScheme"/>, содержащееся в данной вершине.
        /// </summary>
        public IndicationMnemoScheme IndicationMnemoScheme { get; private set; }

        /// <summary>
        /// Создает новый экземпляр <see cref="MnemoschemeMeasuringTreeNode"/> c
        /// заголовком "Page X", где X - номер страницы <see cref="IndicationMnemoScheme.Page"/>, начиная с 1.
        /// </summary>
        /// <param name="indicationMnemoScheme">Измерение мнемосхемы..</param>
        public MnemoschemeMeasuringTreeNode(IndicationMnemoScheme indicationMnemoScheme)
        {
            IndicationMnemoScheme = indicationMnemoScheme;
            // A negative Page falls back to the generic title. Page 0 is shown as page 1.
            if (indicationMnemoScheme.Page >= 0)
                Header = string.Format(Cfg.Properties.Resources.PageSpace0, indicationMnemoScheme.Page + 1);
            else Header = Cfg.Properties.Resources.Mnemoscheme;
            // LocalIndex copies Page as it is, including negative values.
            LocalIndex = indicationMnemoScheme.Page;
        }

        /// <summary>
        /// Метод возвращает измерения типа <see cref="IndicationMnemoScheme"/>, принадлежащие текущему объекту 
        /// <see cref="MeasuringTreeNode"/>.
        /// </summary>
        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new[] { IndicationMnemoScheme };
        }

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            IndicationMnemoScheme = null;
        }
        #endregion
    }

    //Вершина, представляющая пункт меню "Меню ЭКЛ"
    internal class ECKMenuItemsMeasuringListTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Создает новый экземпляр <see cref="ECKMenuItemsMeasuringListTreeNode"/>.
        /// </summary>
        public ECKMenuItemsMeasuringListTreeNode()
        {
            Header = Cfg.Properties.Resources.MenuItems;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            LocalIndex = 4;
        }

    }

    //Вершина, представляющая структуру меню ЭКЛ
    internal class ECKMenuItemMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает <see cref="IndicationECKMenuItemMeasuring"/>, содержащееся в данной вершине.
        /// </summary>
        public IndicationECKMenuItemMeasuring EckMenuItemMeasuring
        {
            get;
            set;
        }

        /// <summary>
        /// Создает новый экземпляр <see cref="ECKMenuItemMeasuringTreeNode"/> c
        /// заголовком по имени пункта меню на языке интерфейса.
        /// </summary>
        public ECKMenuItemMeasuringTreeNode(IndicationECKMenuItemMeasuring eckMenuItem)
        {
            LocalIndex = eckMenuItem.Index;
            EckMenuItemMeasuring = eckMenuItem;
            // Any UI culture beginning with "ru" gets the Russian name. Every other culture gets
            // the English one.
            Header = System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ru") ? eckMenuItem.Name : eckMenuItem.EnglishName;
        }

        /// <summary>
        /// Метод возвращает измерения типа <see cref="IndicationECKMenuItemMeasuring"/>, принадлежащие текущему объекту 
        /// <see cref="MeasuringTreeNode"/>.
        /// </summary>
        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new[] { EckMenuItemMeasuring };
        }

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            EckMenuItemMeasuring = null;
        }
        #endregion
    }

    /// <summary>
    /// Вершина, представляющая пункт меню "Команды"
    /// </summary>
    internal class ECKCommandsMeasuringListTreeNode : MeasuringTreeNode
    {
        public ECKCommandsMeasuringListTreeNode()
        {
            Header = Cfg.Properties.Resources.Commands;
            ChildItems = new ObservableCollection<MeasuringTreeNode>();
            LocalIndex = 5;
        }
    }

    /// <summary>
    /// Вершина, представляющая команду ЭКЛ
    /// </summary>
    internal class ECKCommandMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает <see cref="IndicationECKCommandMeasuring"/>, содержащееся в данной вершине.
        /// </summary>
        public IndicationECKCommandMeasuring EckCommandMeasuring
        {
            get;
            set;
        }

        /// <summary>
        /// Создает новый экземпляр <see cref="ECKCommandMeasuringTreeNode"/> c
        /// заголовком по имени команды на языке интерфейса.
        /// </summary>
        public ECKCommandMeasuringTreeNode(IndicationECKCommandMeasuring ECKMenuItem)
        {
            LocalIndex = ECKMenuItem.Index;
            EckCommandMeasuring = ECKMenuItem;
            Header = System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ru") ? ECKMenuItem.Name : ECKMenuItem.EnglishName;
        }

        /// <summary>
        /// Метод возвращает измерения типа <see cref="IndicationECKCommandMeasuring"/>, принадлежащие текущему объекту 
        /// <see cref="MeasuringTreeNode"/>.
        /// </summary>
        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new[] { EckCommandMeasuring };
        }

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            EckCommandMeasuring = null;
        }
        #endregion
    }

    //Представляет в мнемосхеме и дереве измерений соответствующий
    //элемент в качестве вершины.
    internal class IndicationAnalogMeasuringTreeNode : MeasuringTreeNode
    {
        /// <summary>
        /// Получает или задает расчетное измерение.
        /// </summary>
        public AnalogMeasuringComponent MeasuringComponent
        {
            get
            {
                return _measuringComponent;
            }
            set
            {
                // Reassigning the same value does not fire the change hook, so a binding that
                // echoes back the value does not trigger a redundant update.
                if (value != _measuringComponent)
                {
                    _measuringComponent = value;
                    OnMeasuringComponentChangedByView();
                }
            }
        }

        /// <summary>
        /// Получает список расчетных измерений.
        /// </summary>
        public IList<AnlogMeasuringComponentListItem> MeasuringComponentList { get; private set; }

        /// <summary>
        /// Конструктор по умолчанию. 
        /// </summary>
        /// <param name="viewModel">Модель представления, владеющая вершиной.</param>
        public IndicationAnalogMeasuringTreeNode(IndicationMeasuringsViewModel viewModel)
        {
            ViewModel = viewModel;
            // The list offers every value of AnalogMeasuringComponent, in enum declaration order.
            MeasuringComponentList = Enum.GetValues(typeof(AnalogMeasuringComponent)).Cast<AnalogMeasuringComponent>()
                                          .Select(item => new AnlogMeasuringComponentListItem(item)).ToList();
        }

        /// <summary>
        /// The default is Value. Subclasses overwrite the field directly in the constructor so that
        /// the change hook is not triggered.
        /// </summary>
        protected AnalogMeasuringComponent _measuringComponent = AnalogMeasuringComponent.Value;

        /// <summary>
        /// Метод вызывается, когда пользователь меняетв графическом интерфейсе расчетное измерение.
        /// </summary>
        protected virtual void OnMeasuringComponentChangedByView()
        {
        }

        /// <summary>
        /// Edits go through the owning view model. Calling this on a node built without one throws
        /// instead of silently losing the change.
        /// </summary>
        protected IndicationMeasuringsViewModel GetViewModelThatShouldBeAssigned()
        {
            if (ViewModel == null)
                throw new InvalidOperationException("ViewModel is not assigned.");
            return ViewModel;
        }
        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            MeasuringComponentList = null;
        }
        #endregion
    }

    // Вершина, представляющая аналоговый вход
    internal class IndicationAnalogInputTreeNode : IndicationAnalogMeasuringTreeNode
    {

        /// <summary>
        /// Получает аналоговое измерение в графаческом интерфейсе пользователя.
        /// </summary>
        public IndicationAnalogInput IndicationAnalogInput { get; private set; }

        /// <summary>
        /// Создает новый экземпляр <see cref="IndicationAnalogInputTreeNode"/>.
        /// </summary>
        /// <param name="indicationAnalogInput">Аналоговое измерение в графическом интерфейсе пользователя.</param>
        /// <param name="viewModel">Модель представления, владеющая вершиной.</param>
        public IndicationAnalogInputTreeNode(IndicationAnalogInput indicationAnalogInput, IndicationMeasuringsViewModel viewModel)
            : base(viewModel)
        {
            if (indicationAnalogInput == null)
                throw new ArgumentNullException("indicationAnalogInput");

            IndicationAnalogInput = indicationAnalogInput;
            LocalIndex = indicationAnalogInput.AnalogInput.Index;
            // The field is written directly, not through the property, so building the node does
            // not write back to the view model.
            _measuringComponent = indicationAnalogInput.AnalogMeasuringComponent;
        }

        /// <summary>
        /// Метод возвращает измерения типа <see cref="IndicationAnalogInput"/>, принадлежащие текущему объекту 
        /// <see cref="MeasuringTreeNode"/>.
        /// </summary>
        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new[] { this.IndicationAnalogInput };
        }

        /// <summary>
        /// Обрабатывает пользовательский выбор в меню "Конфигурация/Аналоговый вход".
        /// </summary>
        protected override void OnMeasuringComponentChangedByView()
        {
            base.OnMeasuringComponentChangedByView();
            GetViewModelThatShouldBeAssigned().SetIndicationAnalogInputMeasuringComponent(this.IndicationAnalogInput, this.MeasuringComponent);
        }

        /// <summary>
        /// Получает или задает имя на русском.
        /// </summary>
        public string NameRu
        {
            get
            {
                // A blank Russian parameter falls back to the default name.
                return string.IsNullOrEmpty(IndicationAnalogInput.Name_Param.Ru) ? IndicationAnalogInput.Name : IndicationAnalogInput.Name_Param.Ru;
            }
            set
            {
                // The setter trims its input, and a null value throws here. OnPropertyChanged runs
                // only after the view model accepts the change.
                GetViewModelThatShouldBeAssigned().SetLangStringParameterRu(this.IndicationAnalogInput.Name_Param, value.Trim());
                OnPropertyChanged("NameRu");
            }
        }

        /// <summary>
        /// Получает или задает имя на английском.
        /// </summary>
        public string NameEn
        {
            get
            {
                // A blank English parameter falls back to EnglishName.
                return string.IsNullOrEmpty(IndicationAnalogInput.Name_Param.En) ? IndicationAnalogInput.EnglishName : IndicationAnalogInput.Name_Param.En;
            }
            set
            {
                GetViewModelThatShouldBeAssigned().SetLangStringParameterEn(this.IndicationAnalogInput.Name_Param, value.Trim());
                OnPropertyChanged("NameEn");
            }
        }

        public string ToolTip
        {
            get
            {
                // This uses the same "N: group name" format as the analog input node header, with
                // a one-based index.
                return string.Format(CultureInfo.CurrentCulture,"{0}: {1} {2}", IndicationAnalogInput.AnalogInput.Index + 1, IndicationAnalogInput.AnalogInput.ChainGroup.Name, IndicationAnalogInput.AnalogInput.Name).Trim();
            }
        }
        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            IndicationAnalogInput = null;
        }

        #endregion
    }
}
