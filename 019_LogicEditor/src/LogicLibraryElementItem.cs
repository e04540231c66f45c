using System;
using System.Collections.Generic;
using System.Linq;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
    /// <summary>
    /// Элемент библиотеки. Предоставляет данные элемента библиотеки.
    /// </summary>
    public class LogicLibraryElementItem : LogicLibraryItem
    {
        /// <summary>
        /// Элемент логики.
        /// </summary>
        private readonly List<LogicSchemeElement> _logicSchemeElements = new List<LogicSchemeElement>();
        /// <summary>
        /// Элемент логики.
        /// </summary>
        public IList<LogicSchemeElement> GetLogicSchemeElements()
        {
            // This is a read-only view. Changes must go through SetLogicSchemeElements so that
            // ElementPresenter stays in step with the list.
            return _logicSchemeElements.AsReadOnly();
        }
        public void SetLogicSchemeElements(IEnumerable<LogicSchemeElement> elements)
        {
            if (elements == null) throw new ArgumentNullException("elements");
            // The input is materialized once, so a lazy sequence is enumerated only a single time.
            var a = elements.ToArray();

            // Empty input is rejected before Clear, so a failed call leaves the previous elements
            // and presenter untouched.
            if (a.Any() == false) throw new ArgumentException();

            _logicSchemeElements.Clear();
            _logicSchemeElements.AddRange(a);

            // A single element is its own preview. A set is previewed by a new 100x50 frame
            // instead.
            if (_logicSchemeElements.Count == 1)
            {
                ElementPresenter = _logicSchemeElements[0];
            }
            else
            {
                // OfType<Frame> keeps only Frame instances. The first one found supplies the
                // preview title, otherwise the first element does.
                var frame = a.Where(item => item is Frame || item is ProtectLogicBlock).OfType<Frame>().FirstOrDefault();

                var name = frame != null ? frame.Name_Param : a.First().Name_Param;

                var frame2 = new Frame
                {
                    Size = new System.Drawing.Size(100, 50)
                };

                // The three language values are copied, so the preview frame does not share the
                // source name parameter.
                frame2.Name_Param.En = name.En;
                frame2.Name_Param.Es = name.Es;
                frame2.Name_Param.Ru = name.Ru;


                ElementPresenter = frame2;
            }
        }

        /// <summary>
        /// Элемент логики для отрисовке на схеме и обеспечения функциональностей.
        /// </summary>
        public LogicSchemeObject ElementPresenter { get; private set; }

        /// <summary>
        /// Тип элемента.
        /// </summary>
        public LogicLibraryElementType ElementType
        {
            // The count is always at least one, so exactly one means an element and more means a
            // group.
            get { return _logicSchemeElements.Count == 1 ? LogicLibraryElementType.SingleElement : LogicLibraryElementType.ElementsBlock; }
        }

        /// <summary>
        /// Максимальное количество гибких портов.
        /// </summary>
        public int MaxFlexElements { get; set; }
        /// <summary>
        /// Доступное для подключения количество гибких портов.
        /// </summary>
        public int AvailableFlexElements { get; set; }

        /// <summary>
        /// Иниицирует новый экземпляр класса.
        /// </summary>
        /// <param name="title">Наименование элемента.</param>
        /// <param name="element">Элемент логики.</param>
        public LogicLibraryElementItem(string title, LogicSchemeElement element)
            : this(title, new[] { element })
        {
        }

        /// <summary>
        /// Иниицирует новый экземпляр класса.
        /// </summary>
        /// <param name="title">Наименование элемента.</param>
        /// <param name="elements">Элементы логики.</param>
        public LogicLibraryElementItem(string title, IEnumerable<LogicSchemeElement> elements)
            : base(title)
        {
            // Routing through the setter guarantees ElementPresenter is assigned from construction
            // on.
            this.SetLogicSchemeElements(elements);
        }

        /// <summary>
        /// Тип, к которому принадлежит данный элемент.
        /// </summary>
        public override LogicType Belonging
        {
            get
            {
                return base.Belonging;
            }
            set
            {
                base.Belonging = value;
                // The new value is pushed to the elements currently held.
                _logicSchemeElements.ForEach(e => e.Belonging = this.Belonging);
            }
        }

    }
}
