/*
 * Builds IPAddress objects from slices of a byte list and compares addresses with raw bytes or
 * with each other by handing the bytes from GetAddressBytes to the element-wise comparisons of
 * AuxArray.
 */
using System.Net;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Вспомогательный класс для работы с объектами типа <see cref="IPAddress"/>.
    /// </summary>
    public static class AuxIPAddress
    {
        /// <summary>
        /// Возвращает объект типа <see cref="IPAddress"/> из списка с байтами.
        /// </summary>
        /// <param name="bytes">Список с байтами.</param>
        /// <param name="start">Индекс, с которого начинается чтение байтов из списка.</param>
        /// <param name="count">Количество байтов для формирования объекта <see cref="IPAddress"/>.</param>
        /// <returns>Объект типа <see cref="IPAddress"/>.</returns>
        public static IPAddress From(IList<byte> bytes, int start, int count)
        {
            // Copies bytes[start] to bytes[start+count-1] into a new array; with start 2 and count
            // 4 the address is made from bytes 2 to 5. The IPAddress constructor accepts 4 bytes
            // for IPv4 or 16 for IPv6 and throws for other lengths.
            var buffer = new byte[count];

            for (var i = 0; i < count; i++)
            {
                buffer[i] = bytes[start + i];
            }
            return new IPAddress(buffer);
        }

        /// <summary>
        /// Определяет равенство объекта типа <see cref="IPAddress"/> и байтов по определенному индексу.
        /// </summary>
        /// <param name="ipAddress1">Первый объект для сравнения.</param>
        /// <param name="bytesAddress2">Второй объект для сравнения.</param>
        /// <param name="startIndex">Индекс, с которого надо начать сравнение.</param>
        /// <returns><c>true</c>, если объекты равны, в противном случае <c>false</c>.</returns>
        public static bool Equals(IPAddress ipAddress1, IList<byte> bytesAddress2, int startIndex)
        {
            if (ipAddress1 == null) return false;
            IList<byte> buffer = ipAddress1.GetAddressBytes();
            // Only as many bytes as the address has (4 or 16) are compared, taken from startIndex
            // onwards; a null list or a range running past its end gives false through the range
            // overload of IsEqualLists.
            return AuxArray.IsEqualLists(buffer, 0, bytesAddress2, startIndex, buffer.Count);
        }

        /// <summary>
        /// Определяет равенство объекта типа <see cref="IPAddress"/> и байтов.
        /// </summary>
        /// <param name="ipAddress1">Первый объект для сравнения.</param>
        /// <param name="bytesAddress2">Второй объект для сравнения.</param>
        /// <returns><c>true</c>, если объекты равны, в противном случае <c>false</c>.</returns>
        public static bool Equals(IPAddress ipAddress1, IList<byte> bytesAddress2)
        {
            if (ipAddress1 == null) return false;
            // Here the whole list is compared, so its length must equal the address length
            // exactly.
            return AuxArray.IsEqualLists(ipAddress1.GetAddressBytes(), bytesAddress2);
        }

        /// <summary>
        /// Определяет равенство двух объектов типа <see cref="IPAddress"/>.
        /// </summary>
        /// <param name="ipAddress1">Первый объект для сравнения.</param>
        /// <param name="ipAddress2">Второй объект для сравнения.</param>
        /// <returns><c>true</c>, если объекты равны, в противном случае <c>false</c>.</returns>
        public static bool Equals(IPAddress ipAddress1, IPAddress ipAddress2)
        {
            // Two null addresses are reported as unequal, unlike AuxArray.IsEqualLists, which
            // treats two null lists as equal; an IPv4 and an IPv6 address always differ because
            // their lengths differ.
            if (ipAddress1 == null || ipAddress2 == null) return false;
            return AuxArray.IsEqualLists(ipAddress1.GetAddressBytes(), ipAddress2.GetAddressBytes());
        }
    }
}
