/*
 * Describes a document view as a view class plus a display name, and creates instances of it.
 * Equality and hash code use only the class, so two ViewTypes with different names count as the
 * same key. ToString returns the name. CreateInstance wraps WPF view classes in a WpfViewHost
 * titled with the name and creates any other class directly as an ICzgDocumentView.
 */
using System;
using Melrevio.CZGForms.Views;
using Melrevio.CZGWpfPresentation.Views;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Тип представления документа: класс формы (или WPF-представления) и его отображаемое имя.
    /// Два ViewType равны, если равны их типы; имя в сравнении не участвует.
    /// </summary>
    public sealed class ViewType : IEquatable<ViewType>
    {
        public ViewType(Type type) : this(type, null) { }

        public ViewType(Type type, string viewName)
        {
            Type = type ?? throw new ArgumentNullException(nameof(type));
            // A null name falls back to the short class name, e.g. typeof(WpfViewHost) gives
            // "WpfViewHost".
            ViewName = viewName ?? type.Name;
        }

        public Type Type { get; }

        public string ViewName { get; }

        public static ViewType For<T>() => new ViewType(typeof(T));

        public ViewType WithName(string viewName) => new ViewType(Type, viewName);

        /// <summary>
        /// Создаёт представление; WPF-представление помещается в WpfViewHost.
        /// </summary>
        public ICzgDocumentView CreateInstance()
        {
            if (typeof(WpfView).IsAssignableFrom(Type))
                return new WpfViewHost((WpfView)Activator.CreateInstance(Type)) { Text = ViewName };
            // Both branches need a parameterless constructor, and a non-WPF class that is not an
            // ICzgDocumentView fails this cast.
            return (ICzgDocumentView)Activator.CreateInstance(Type);
        }

        /// <summary>
        /// A null Type converts to a null ViewType instead of reaching the constructor's null
        /// check.
        /// </summary>
        public static implicit operator ViewType(Type type) => type == null ? null : new ViewType(type);

        public bool Equals(ViewType other) => !ReferenceEquals(other, null) && Type == other.Type;

        public override bool Equals(object obj) => Equals(obj as ViewType);

        public override int GetHashCode() => Type.GetHashCode();

        public static bool operator ==(ViewType a, ViewType b) => ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);

        public static bool operator !=(ViewType a, ViewType b) => !(a == b);

        public override string ToString() => ViewName;
    }
}
