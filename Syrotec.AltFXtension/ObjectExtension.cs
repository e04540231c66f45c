// Part of Syrotec.AltFXtension, the maker's own library, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syrotec.AltFXtension
{
    /// <summary>
    /// Null-safe calls and membership tests on any object.
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>Result of <paramref name="func"/> on the object, or <paramref name="defaultValue"/> when the object is null.</summary>
        public static TResult Maybe<T, TResult>(this T obj, Func<T, TResult> func, TResult defaultValue = default(TResult))
        {
            return obj == null ? defaultValue : func(obj);
        }

        /// <summary>Calls <paramref name="action"/> with the object unless it is null.</summary>
        public static void IfNotNull<T>(this T obj, Action<T> action)
        {
            if (obj != null) action(obj);
        }

        /// <summary>Result of <paramref name="func"/> on the object, or <paramref name="defaultValue"/> when the object is null.</summary>
        public static TResult IfNotNull<T, TResult>(this T obj, Func<T, TResult> func, TResult defaultValue)
        {
            return obj == null ? defaultValue : func(obj);
        }

        /// <summary>True when the object is not null and <paramref name="predicate"/> holds for it.</summary>
        public static bool NotIsNull<T>(this T obj, Func<T, bool> predicate)
        {
            return obj != null && predicate(obj);
        }

        /// <summary>Result of <paramref name="func"/> on the object, or <paramref name="defaultValue"/> when the object is null.</summary>
        public static TResult NotIsNull<T, TResult>(this T obj, Func<T, TResult> func, TResult defaultValue)
        {
            return obj == null ? defaultValue : func(obj);
        }

        public static bool IsNotNull<T>(this T obj)
        {
            return obj != null;
        }

        /// <summary>The object cast with "as"; null when it is not a <typeparamref name="T"/>.</summary>
        public static T As<T>(this object obj) where T : class
        {
            return obj as T;
        }

        /// <summary>The object cast to <typeparamref name="T"/>; throws InvalidCastException when it is not one.</summary>
        public static T To<T>(this object obj)
        {
            return (T)obj;
        }

        public static bool IsNot<T>(this object obj)
        {
            return !(obj is T);
        }

        /// <summary>Calls <paramref name="action"/> on the object and returns the object.</summary>
        public static T Self<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }

        /// <summary>Calls <paramref name="action"/> on the object and returns the object.</summary>
        public static T Doing<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }

        /// <summary>Calls <paramref name="action"/> when the object is not null; returns the object.</summary>
        public static T IfIs<T>(this T obj, Action<T> action)
        {
            if (obj != null) action(obj);
            return obj;
        }

        /// <summary>Calls <paramref name="action"/> when the object is a <typeparamref name="T"/>: obj.IfIs&lt;T&gt;(x =&gt; ...).</summary>
        public static object IfIs<T>(this object obj, Action<T> action)
        {
            if (obj is T value) action(value);
            return obj;
        }

        /// <summary>Calls <paramref name="action"/> when the object is a <typeparamref name="T"/>; returns the object, so calls chain.</summary>
        public static TSource IfIs<TSource, T>(this TSource obj, Action<T> action)
        {
            if (obj is T value) action(value);
            return obj;
        }

        /// <summary>True when the object is an instance of one of <paramref name="types"/> (derived types included).</summary>
        public static bool IsAnyOfType(this object obj, IEnumerable<Type> types)
        {
            return obj != null && types.Any(type => type.IsInstanceOfType(obj));
        }

        /// <summary>Throws ArgumentNullException naming <paramref name="paramName"/> when the object is null.</summary>
        public static T RequireNotNull<T>(this T obj, string paramName)
        {
            if (obj == null) throw new ArgumentNullException(paramName);
            return obj;
        }

        /// <summary>True when the value equals one of <paramref name="values"/>.</summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return values != null && values.Contains(value);
        }

        /// <summary>True when the value equals one of <paramref name="values"/>.</summary>
        public static bool In<T>(this T value, IEnumerable<T> values)
        {
            return values != null && values.Contains(value);
        }

        public static bool NotIn<T>(this T value, params T[] values)
        {
            return !value.In(values);
        }

        public static bool NotIn<T>(this T value, IEnumerable<T> values)
        {
            return !value.In(values);
        }
    }
}
