using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using Melrevio.Registrator;

namespace Arm4.Model
{
    /// <summary>
    /// Элемент логической схемы
    /// Содержит в себе всю основную информацию об элементе схемы, включая координаты на схеме, размеры, название, ассоциированный элемент Епро и т.д.
    /// </summary>
    internal class LogicSchemeElement
    {
        public CzgLogicElement2 _czgElement; // элемент Епро
        public LogicSchemeElement Parent;

        /// <summary>
        /// Логическое имя элемента на логической схеме (может быть пустым или не уникальным)
        /// </summary>
        public LZGLangStringParameter Name_Param = new LZGLangStringParameter("", "", "");

        /// <summary>
        /// тип элемента логической схемы
        /// </summary>
        public string Type;
        /// <summary>
        /// флаг является ли элемент контролируемым (имеются в виду аналоговые и дискретные сигналы), может меняться
        /// </summary>
        public bool Visible = true;
        /// <summary>
        /// учавтсвует ли элемент в подсхеме
        /// </summary>
        public bool Subscheme;
        /// <summary>
        /// координата Х элемента
        /// </summary>
        public int PosX;
        /// <summary>
        /// координата У
        /// </summary>
        public int PosY;
        /// <summary>
        /// ширина элемента
        /// </summary>
        public int Width;
        /// <summary>
        /// высота элемента
        /// </summary>
        public int Height;
        /// <summary>
        /// Масштабирование элемента
        /// </summary>
        public double ScaleX;
        /// <summary>
        /// масштабирование элемента
        /// </summary>
        public double ScaleY;
        public bool IsFlex;
        public bool IsCP;
        private LogicSchemeElement _frame;
        /// <summary>
        /// Рамка элемента (если он принадлежит какой-то рамке)
        /// </summary>
        public LogicSchemeElement Frame
        {
            get { return _frame; }
            set
            {
                _frame = value;
                // Keeps FrameName of the associated element in sync with the frame name, or empty
                // when there is no frame.
                if (_czgElement != null)
                    _czgElement.FrameName = _frame?.ToString() ?? string.Empty;
            }
        }
        /// <summary>
        /// Логическое имя элемента на логической схеме (может быть пустым или не уникальным) (Параметр)
        /// </summary>
        public string LogicSchemeName
        {
            get
            {
                return Name_Param.GetValue();
            }
            set
            {
                Name_Param.SetValue(value);
            }
        }
        /// <summary>
        /// ID элемента
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// флаг, означающий что элемент был исправлен
        /// </summary>
        public bool IsChangedName { get; set; }
        /// <summary>
        /// список атрибутов элемента
        /// </summary>
        public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();
        /// <summary>
        /// Ассоциированный элемент Епро (при компиляции используется именно он, если он не равен null)
        /// </summary>
        public CzgLogicElement2 CzgElement
        {
            get { return _czgElement; }
            internal set
            {
                // A detached element loses its frame name, so only the current element carries
                // this frame.
                if (_czgElement != null)
                    _czgElement.FrameName = string.Empty;
                _czgElement = value;
                if (_czgElement != null)
                    _czgElement.FrameName = Frame?.ToString() ?? string.Empty;
            }
        }
        /// <summary>
        /// Имя элемента, заключенного в элемент Епро
        /// </summary>
        public string Name { get { return CzgElement?.Name ?? LogicSchemeName; } }
        /// <summary>
        /// Атрибут LogicElementIndex
        /// </summary>
        public string LogicElementIndex { get { return Attributes.ContainsKey("LogicElementIndex") ? Attributes["LogicElementIndex"] : null; } }
        /// <summary>
        /// является ли элемент линией
        /// </summary>
        public bool IsComplexLine { get { return Type == "ComplexLine"; } }
        /// <summary>
        /// Геометрическое описание элемента (координаты и положение)
        /// </summary>
        public Rect Rect { get; private set; }
        /// <summary>
        /// метод, возвращающий значение атрибута по имени
        /// </summary>
        /// <param name="name">имя атрибута</param>
        /// <returns></returns>
        public string GetAttributeValueByName(string name)
        {
            // A missing attribute gives an empty string, while LogicElementIndex gives null.
            return Attributes.ContainsKey(name) ? Attributes[name] : string.Empty;
        }
        /// <summary>
        /// геометрическое описание
        /// </summary>
        /// <returns></returns>
        private Rect GetRect()
        {
            if (!IsComplexLine)
            {
                try
                {
                    // Width and height are scaled, but the position is not.
                    return new Rect(PosX, PosY, Width * ScaleX, Height * ScaleY);
                }
                catch
                {
                    return Rect.Empty;
                }
            }

            try
            {
                // Points are relative steps: the first pair is absolute and each following pair is
                // added to the previous one, for example 10,20,5,5 gives the points (10,20) and
                // (15,25), and the rectangle is their bounds.
                var points = Attributes["Points"].Split(',').Select(p => int.Parse(p)).ToList();
                for (int i = 0; i < points.Count - 2; i += 2)
                {
                    points[i + 2] = points[i] + points[i + 2];
                    points[i + 3] = points[i + 1] + points[i + 3];
                }
                var posx = points.Where((x, i) => i % 2 == 0).ToList();
                var posy = points.Where((x, i) => i % 2 != 0).ToList();
                return new Rect(new Point(posx.Min(), posy.Min()), new Point(posx.Max(), posy.Max()));
            }
            catch
            {
                // A missing or bad Points attribute gives a 1x1 rectangle at the element position.
                return new Rect(PosX, PosY, 1, 1);
            }
        }
        /// <summary>
        /// строковое представление элемента - его имя
        /// </summary>
        /// <returns></returns>
        public override string ToString() => Name;
        /// <summary>
        /// вызов метода рассчета координат элемента
        /// </summary>
        public void CalcRect()
        {
            // Rect is not updated automatically; call this after changing position, size, scale or
            // Points.
            Rect = GetRect();
        }
    }
}
