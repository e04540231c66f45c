using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    /// <summary>
    /// Изображение элемента схемы
    /// </summary>
    [Serializable]
    public abstract class SchemeElementImage
    {
        /// <summary>
        /// Кэш 
        /// </summary>
        private IEnumerable<Shape>[] _shapes;

        /// <summary>
        /// Количество состояний данного объекта.
        /// </summary>
        public int StateCount { get; private set; }

        /// <summary>
        /// Ширина картинки.
        /// </summary>
        public int Width { get { return Bounds.Width; } }

        /// <summary>
        /// Высота картинки.
        /// </summary>
        public int Height { get { return Bounds.Height; } }

        /// <summary>
        /// Фигуры.
        /// </summary>
        public IEnumerable<Shape> Shapes { get { return GetShapes(StateIndex); } }

        /// <summary>
        /// Оптимальные границы фигур.
        /// </summary>
        public Size Bounds { get { return GetBounds(); } }

        /// <summary>
        /// Индекс состояния данного объекта.
        /// </summary>
        public int StateIndex { get; set; }

        /// <summary>
        /// Отступы для фигур.
        /// </summary>
        public Padding Padding { get { return DefinePadding(); } }

        /// <summary>
        /// Создает новый экземпляр класса <see cref="SchemeElementImage"/>.
        /// </summary>
        protected SchemeElementImage()
            : this(1)
        {
            // The chained constructor has already allocated a one-slot cache; this repeats that
            // allocation.
            _shapes = new IEnumerable<Shape>[1];
        }

        /// <summary>
        /// Создает новый экземпляр класса <see cref="SchemeElementImage"/>.
        /// </summary>
        /// <param name="stateCount">Количество состояний данного объекта.</param>
        protected SchemeElementImage(int stateCount)
        {
            StateCount = stateCount;
            _shapes = new IEnumerable<Shape>[stateCount];
        }

        /// <summary>
        /// Получает фигуры объекта для определенного состояния.
        /// </summary>
        /// <param name="stateIndex">Индекс состояния объекта.</param>
        /// <returns>Коллекция фигур объекта.</returns>
        public IEnumerable<Shape> GetShapes(int stateIndex)
        {
            // Indices at or past the cache length grow the array instead of throwing, so
            // StateCount does not limit which states can be requested.
            if (stateIndex >= _shapes.Count())
            {
                Array.Resize(ref _shapes, stateIndex + 1);
            }
            // DefineShapes is materialised with ToList once per state, so later reads reuse the
            // same Shape objects instead of rerunning the iterator.
            return _shapes[stateIndex] ?? (_shapes[stateIndex] = DefineShapes(stateIndex).ToList());
        }

        /// <summary>
        /// Очищает фигуры элемента.
        /// </summary>
        public void ClearShapes()
        {
            // Only states that were actually built hold shapes; unbuilt slots are null and
            // skipped.
            foreach (var shapes in _shapes)
            {
                if (shapes == null)
                {
                    continue;
                }
                // Only UserFigure instances are disposed; the cached lists are then cleared,
                // so GetShapes rebuilds the shapes on the next read.
                foreach (var figure in shapes.SelectMany(sh => sh.Figures.OfType<UserFigure>()))
                {
                    figure.Dispose();
                }
            }
            Array.Clear(_shapes, 0, _shapes.Length);
        }

        /// <summary>
        /// Получает копию данного объекта, вписанного в заданные границы.
        /// </summary>
        /// <param name="width">Заданная ширина.</param>
        /// <param name="height">Заданная высота.</param>
        /// <returns>Новый экземпляр объекта <see cref="SchemeElementImage"/>.</returns>
        public SchemeElementImage GetFittedToSize(int width, int height)
        {
            // The copy wraps this instance rather than duplicating its shapes.
            return new ResizedSchemeElementImage(this, width, height);
        }

        /// <summary>
        /// Определяет отступы для фигур.
        /// </summary>
        /// <returns>Данные об отступах для фигур объекта.</returns>
        protected virtual Padding DefinePadding()
        {
            // Default of no padding, so Bounds equals the far right and bottom edges of the
            // shapes.
            return new Padding(0);
        }

        /// <summary>
        /// Определяет фигуры объекта для определенного состояния.
        /// </summary>
        /// <param name="stateIndex">Индекс состояния объекта.</param>
        /// <returns>Коллекция фигур объекта.</returns>
        protected virtual IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            // Empty by default, which makes Bounds return Size.Empty.
            yield break;
        }

        /// <summary>
        /// Вычисляет границы объекта.
        /// </summary>
        /// <returns>Границы объекта.</returns>
        private Size GetBounds()
        {
            // Uses the current StateIndex, so the size can differ between states.
            var shapes = Shapes.ToArray();
            if (!shapes.Any()) return Size.Empty;

            // Only Right and Bottom are taken, so any offset from the origin counts as width; a
            // shape starting at x = 5 with width 10 gives 15.
            var maxWidth = shapes.Max(item => item.Bounds.Right);
            var maxHeight = shapes.Max(item => item.Bounds.Bottom);

            // Example: TwoWindings with padding 2 and a shape reaching 20 by 30 gives 24 by 34.
            var padding = DefinePadding();

            return new Size(
                padding.Left + maxWidth + padding.Right,
                padding.Top + maxHeight + padding.Bottom);
        }
    }
}
