/*
 * Four-part version number packed into one uint, one byte per part with the first part in the most
 * significant byte, so equality and ordering reduce to comparing the packed integers, while
 * GetBytes and ToString unpack it back into the four parts.
 */
using System;


namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Хранит номер версии, состоящей из четырех частей: основной, дополнительной, целого
    /// числа, содержащегося в формате версии функциональности, и целого числа, содержащегося
    /// в формате реализации.<para/>
    /// Ограничения размеров компонентов: основная: 0..255; дополнительная: 0..255;
    /// целое: 0..255; дополнительное: 0..255.
    /// </summary>
    [Serializable]
    public struct AuxVersion
    {
        /// <summary>
        /// Хранит значение текущей версии.
        /// </summary>
        public readonly uint Value;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="value">Значение версии.</param>
        public AuxVersion(uint value)
        {
            // The raw value is taken as is; its top byte becomes the first part shown by ToString.
            Value = value;
        }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="value1">Значение первой компоненты версии.</param>
        /// <param name="value2">Значение второй компоненты версии.</param>
        /// <param name="value3">Значение третьей компоненты версии.</param>
        /// <param name="value4">Значение четвертой компоненты версии.</param>
        public AuxVersion(byte value1, byte value2, byte value3, byte value4)
        {
            // Each part is shifted into its own byte: for 1, 2, 3, 4 the value is 0x01020304, that
            // is 16909060. Byte arguments keep each part within 0..255, so the additions never
            // carry into a neighbouring part.
            Value = ((uint)value1 << 24) + ((uint)value2 << 16) + ((uint)value3 << 8) + value4;
        }

        /// <summary>
        /// Возвращает текущую структру в виде значений байтов.
        /// </summary>
        public byte[] GetBytes()
        {
            // BitConverter returns the bytes in machine byte order; reversing them gives the most
            // significant part first on a little-endian machine, for example 1, 2, 3, 4 for
            // 0x01020304.
            var bytes = BitConverter.GetBytes(Value);
            return new[] { bytes[3], bytes[2], bytes[1], bytes[0] };
        }

        /// <summary>
        /// Конвертирует текущий экземпляр к эквиваленту объекта типа <see cref="String"/>.
        /// </summary>
        /// <returns>Строковое представление текущего экземпляра.</returns>
        public override string ToString()
        {
            var bytes = GetBytes();
            // Prints the parts as decimal numbers joined with dots, for example 1.2.3.4.
            return string.Format("{0}.{1}.{2}.{3}", bytes[0], bytes[1], bytes[2], bytes[3]);
        }

        /// <summary>
        /// Определяет равенство двух объектов.
        /// </summary>
        /// <param name="version1">Первый объект для сравнения.</param>
        /// <param name="version2">Второй объект для сравнения.</param>
        /// <returns><c>true</c>, если объекты равны, в противном случае <c>false</c>.</returns>
        public static bool operator ==(AuxVersion version1, AuxVersion version2)
        {
            // Two versions are equal exactly when all four parts match, since only then do the
            // packed values match.
            return version1.Value == version2.Value;
        }

        /// <summary>
        /// Определяет неравенство двух объектов.
        /// </summary>
        /// <param name="version1">Первый объект для сравнения.</param>
        /// <param name="version2">Второй объект для сравнения.</param>
        /// <returns><c>true</c>, если объекты не равны, в противном случае <c>false</c>.</returns>
        public static bool operator !=(AuxVersion version1, AuxVersion version2)
        {
            return !(version1 == version2);
        }

        /// <summary>
        /// Сравнивает два объекта на большинство величин.
        /// </summary>
        /// <param name="version1">Первый объект для сравнения.</param>
        /// <param name="version2">Второй объект для сравнения.</param>
        /// <returns><c>true</c>, если первый объект больше второго, в противном случае <c>false</c>.</returns>
        public static bool operator >(AuxVersion version1, AuxVersion version2)
        {
            return version1.Value > version2.Value;
        }

        /// <summary>
        /// Сравнивает два объекта на меньшинство величин.
        /// </summary>
        /// <param name="version1">Первый объект для сравнения.</param>
        /// <param name="version2">Второй объект для сравнения.</param>
        /// <returns><c>true</c>, если первый объект меньше второго, в противном случае <c>false</c>.</returns>
        public static bool operator <(AuxVersion version1, AuxVersion version2)
        {
            return version1.Value < version2.Value;
        }

        /// <summary>
        /// Определяет равенство двух объектов типа <see cref="AuxVersion"/>.
        /// </summary>
        /// <param name="obj">Второй объект для сравнения.</param>
        /// <returns><c>true</c>, если первый объект равен второму, в противном случае <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // Only a boxed AuxVersion can be equal; any other object or null gives false, and
            // otherwise the packed values are compared.
            return obj is AuxVersion && this == (AuxVersion)obj;
        }

        /// <summary>
        /// Служит хэш-функцией для структуры.
        /// </summary>
        /// <returns>Хэш-код текущей структуры.</returns>
        public override int GetHashCode()
        {
            // The hash comes from the default ValueType implementation rather than from Value
            // directly.
            return base.GetHashCode();
        }
    }
}
