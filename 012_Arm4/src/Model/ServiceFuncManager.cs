/*
 * Controls which optional functions are unlocked by service keys kept in isolated storage.
 * SaveServiceKey writes each key with its first-run date as its own file, and ReadAllServiceKeys
 * reads all such records back. InitKeys turns each record into a KeyInfo, dropping any that fail
 * validation, and UpdateFlags then merges the flags of unexpired keys into _currentFlags.
 * FuncAllowed only tests that shared value, so nothing beyond FuncExtentions.None is allowed until
 * InitKeys or SaveServiceKey has run, and expiry is only noticed on the next InitKeys.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;


namespace Arm4.Model
{
    public static class ServiceFuncManager
    {
        private static FuncExtentions _currentFlags = FuncExtentions.None;
        private const string hexChars = "0123456789ABCDEF";

        /// <summary>
        /// Позволяет получить информацию о том, разрешено ли использование функции
        /// </summary>
        /// <param name="func">Extention FuncExtentions</param>
        /// <returns></returns>
        public static bool FuncAllowed(FuncExtentions func)
        {
            return _currentFlags.HasFlag(func);
        }
        /// <summary>
        /// Инициализирует внутренние компоненты в соответствии с введыми ключами (при первом запуске ничего активного нет)
        /// </summary>
        public static void InitKeys()
        {
            var keys = ReadAllServiceKeys();
            Keys.Clear();
            Keys.AddRange(keys.Select(x =>
            {
                try
                {
                    return new KeyInfo(x);
                }
                catch
                {
                    return null;
                }
            }).Where(x => x != null));
            UpdateFlags();
        }
        /// <summary>
        /// Обновляет информацию обо всех ключах, в случае отсутствия активных ключей - все блокируется
        /// </summary>
        private static void UpdateFlags()
        {
            // Resets to None first so that a key which has expired since the last call loses its
            // functions; the flags of several live keys are OR-ed together.
            _currentFlags = FuncExtentions.None;
            Keys.Where(x => x.DaysLeft > 0).ToList().
                ForEach(x => _currentFlags |= (FuncExtentions)x.Flags);
        }
        /// <summary>
        /// Проверяет был ли ключ уже введен (Проверяется именно строковое представление)
        /// </summary>
        /// <param name="key">Строковое представление ключа (40 HEX-знаков)</param>
        /// <returns></returns>
        public static bool KeyAlreadyActivated(string key)
        {
            return Keys.Any(x => x.Key == key);
        }
        /// <summary>
        /// Принимает строковое представление сервисного ключа, 
        /// преобразует его в бинарное представление и выполняет валидацию ключа
        /// </summary>
        /// <param name="key">Строковое представление сервисного ключа</param>
        /// <param name="bytes">Чистый бинарный ключ (не строковый), При невалидности основного ключа будет равен null</param>
        /// <returns></returns>
        public static bool TryParseServiceFuncKey(string key, out byte[] bytes)
        {
            // Returns false if the text is not even-length hex or does not decode to exactly 20
            // bytes (40 characters). After a failed check byte, the out value still holds the 20
            // decoded bytes.
            bytes = GetBytesFromHex(key);
            if (bytes == null || bytes.Length != 20) return false;
            // Bytes 15 to 19 are check bytes: each must equal the sum of every byte before it,
            // with the sum wrapping at 256. The sum for byte 16 therefore includes byte 15.
            for (var i = 15; i < 20; i++)
            {
                byte sum = 0;
                for (var j = 0; j < i; j++)
                    sum += bytes[j];
                if (bytes[i] != sum) return false;
            }
            // Bytes 10 to 14 become the payload by subtracting bytes j and 5+j with byte
            // wraparound, so 0x02 minus 0x05 minus 0x01 gives 0xFC.
            for (var j = 0; j < 5; j++)
            {
                // Вычитаем значения двух первых блоков из третьего
                for (var k = 0; k < 2; k++)
                    bytes[10 + j] -= bytes[k * 5 + j];
            }
            var result = new byte[5];
            Array.Copy(bytes, 10, result, 0, 5);
            bytes = result;
            return true;
        }
        /// <summary>
        /// Преобразование строкового представления HEX-числа в байтовый класс
        /// </summary>
        /// <param name="hexString">Входное строковое представление</param>
        /// <returns>Результат парсинга</returns>
        private static byte[] GetBytesFromHex(string hexString)
        {
            // Only the uppercase characters in hexChars pass, so lowercase input returns null; an
            // empty string yields an empty array.
            if (hexString.Any(x => !hexChars.Contains(x)) || hexString.Length % 2 != 0) return null;
            var array = new byte[hexString.Length >> 1];
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = GetByteFromHex(hexString.Substring(i << 1, 2));
            }
            return array;
        }
        private static byte GetByteFromHex(string hex)
        {
            return (byte)((hexChars.IndexOf(hex[0]) << 4) + (hexChars.IndexOf(hex[1])));
        }
        /// <summary>
        /// Сохраняет ключ и дату первого запуска в хранилище
        /// </summary>
        /// <param name="key">Строковое представление ключа</param>
        public static void SaveServiceKey(string key)
        {
            using (IsolatedStorageFile iStore = HiddenStorage.GetIsolatedStorageFile())
            {
                // Stores "key#date" with the date in the current culture's short format, and every
                // byte is bit-inverted before writing. ReadAllServiceKeys reverses both steps and
                // parses the date with the current culture.
                var content = key + '#' + DateTime.Now.ToString("d");
                var bytes = Encoding.Unicode.GetBytes(content);
                for (var i = 0; i < bytes.Length; i++)
                    bytes[i] = (byte)~bytes[i];
                // Each call gets a fresh GUID file name, so saving the same key twice leaves two
                // records; KeyAlreadyActivated can detect this beforehand.
                HiddenStorage.WriteAllBytes(iStore, Guid.NewGuid().ToString(), bytes);
            }
            InitKeys();
        }
        /// <summary>
        /// Читает все доступные сервисные ключи и даты их первого запуска
        /// </summary>
        /// <returns>Список информации по всем прочитанным сервисным ключам</returns>
        public static List<KeyValuePair<string, DateTime>> ReadAllServiceKeys()
        {
            var res = new List<KeyValuePair<string, DateTime>>();
            // When Utility.DateTimeIsFake() returns true no records are read, so every function
            // stays locked.
            if (Utility.DateTimeIsFake()) return res;
            using (IsolatedStorageFile iStore = HiddenStorage.GetIsolatedStorageFile())
            {
                var filesName = iStore.GetFileNames().ToList();
                filesName.ForEach(x =>
                {
                    try
                    {
                        var content = HiddenStorage.ReadAllBytes(iStore, x);
                        for (var i = 0; i < content.Length; i++)
                            content[i] = (byte)~content[i];
                        var info = Encoding.Unicode.GetString(content).Split('#');
                        res.Add(new KeyValuePair<string, DateTime>(info[0], DateTime.Parse(info[1])));
                    }
                    catch { }
                });
            }
            return res;
        }
        private class KeyInfo
        {
            public string Key { get; private set; }
            public DateTime StartDate { get; private set; }
            public byte TotalDays { get; private set; }
            public uint Flags { get; private set; }
            public int DaysLeft
            {
                get
                {
                    // Subtracts whole elapsed days from the term. For example, 30 total days with
                    // a start 12 days and 5 hours ago leaves 18, and after expiry the result is
                    // clamped to 0.
                    var daysLeft = TotalDays - (DateTime.Now - StartDate).Days;
                    return Math.Max(daysLeft, 0);
                }
            }
            public KeyInfo(KeyValuePair<string, DateTime> keyRecord)
            {
                StartDate = keyRecord.Value;
                Key = keyRecord.Key;
                if (!TryParseServiceFuncKey(Key, out var bytes))
                    throw new Exception("KeyInfo");
                // The first four payload bytes form the flag mask in BitConverter order, and the
                // fifth gives the term in days, from 0 to 255.
                Flags = BitConverter.ToUInt32(bytes, 0);
                TotalDays = bytes[4];
            }
        }
        /// <summary>
        /// Список всех ключей и дат их активации
        /// </summary>
        private static readonly List<KeyInfo> Keys = new List<KeyInfo>();
    }
}
