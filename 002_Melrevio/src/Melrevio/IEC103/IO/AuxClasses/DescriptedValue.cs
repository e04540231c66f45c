/*
 * Pairs a value with a text description that is either fixed at construction or computed on demand
 * by a delegate from the value; equality against another DescriptedValue compares both value and
 * description, while equality against a bare T compares the value alone.
 */
using System;


namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Reperesents type <typeparamref name="T"/>.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    [Serializable]
    public class DescriptedValue<T>
    {
        /// <summary>
        /// The description.
        /// </summary>
        readonly string description;

        /// <summary>
        /// The descriptor.
        /// </summary>
        readonly DescriptorDelegate descriptor;

        /// <summary>
        /// The value.
        /// </summary>
        readonly T value;

        /// <summary>
        /// Initializes a new instance of the <see cref="DescriptedValue&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        /// <param name="value">The value.</param>
        public DescriptedValue(DescriptorDelegate descriptor, T value)
        {
            // With a descriptor the description field stays null, and every read of Description
            // calls the delegate afresh.
            this.descriptor = descriptor;
            this.value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DescriptedValue&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="value">The value.</param>
        public DescriptedValue(string description, T value)
        {
            // With a fixed description the descriptor stays null, so ToString returns this string
            // unchanged.
            this.description = description;
            this.value = value;
        }

        /// <summary>
        /// Description of data.
        /// </summary>
        public string Description => ToString();

        /// <summary>
        /// The value.
        /// </summary>
        public T Value => value;

        /// <summary>
        /// Performs an implicit conversion from <see cref="DescriptedValue&lt;T&gt;"/> to <typeparamref name="T"/>.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>The <typeparamref name="T"/>.</returns>
        public static implicit operator T(DescriptedValue<T> obj)
        {
            // Lets a DescriptedValue be used wherever a T is expected; a null obj makes the field
            // access throw NullReferenceException.
            return obj.value;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the two hashes as (17 * 23 + hash of Value) * 23 + hash of Description,
            // wrapping on int overflow in the default unchecked context, so objects that == treats
            // as equal get the same hash.
            var hash = 17;
            hash = hash * 23 + Value.GetHashCode();
            hash = hash * 23 + Description.GetHashCode();
            return hash;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // When a descriptor was supplied it is called on every call; otherwise the stored
            // description, possibly null, is returned.
            return descriptor != null ? descriptor(value) : description;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==(DescriptedValue<T> left, DescriptedValue<T> right)
        {
            // Casting to object avoids calling this operator recursively: the same reference or
            // two nulls give true, and exactly one null gives false.
            if ((object)left == (object)right) return true;
            if ((object)left == null || (object)right == null) return false;
            // object.Equals handles null values and otherwise calls the value's own Equals; the
            // descriptions are then compared as strings, which for a descriptor means calling it
            // on both sides.
            return Equals(left.value, right.value) && left.Description == right.Description;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=(DescriptedValue<T> left, DescriptedValue<T> right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==(DescriptedValue<T> left, T right)
        {
            // Both sides are compared as object references, so two nulls are equal when T is a
            // reference type; for a value type T the boxing creates a new object and this test is
            // false.
            if ((object)left == (object)right) return true;
            // The cast to DescriptedValue<T> sends this null test to the first == overload;
            // afterwards only the value is compared, so the description plays no part.
            if (left == (DescriptedValue<T>)null || (object)right == null) return false;
            return Equals(left.value, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=(DescriptedValue<T> left, T right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Descriptor delegate.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The string.</returns>
        public delegate string DescriptorDelegate(T value);
    }
}
