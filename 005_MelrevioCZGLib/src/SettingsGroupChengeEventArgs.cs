namespace Melrevio.CZGLib {
    using System;

    /// <summary>Информация о редактировании группы уставок</summary>
    public class SettingsGroupChengeEventArgs : EventArgs {
        /// <summary>Количество групп уставок</summary>
        public int GroupsCount { get; set; }

        /// <summary>Активная группа алгоритма МТЗ</summary>
        public byte ActiveGroupIndex { get; set; }

        /// <summary>
        /// The cast to byte keeps only the low 8 bits: 300 becomes 44, and -1 becomes 255.
        /// </summary>
        public SettingsGroupChengeEventArgs(int groupsCount, int activeGroupIndex)
        {
            GroupsCount = groupsCount;
            ActiveGroupIndex = (byte)activeGroupIndex;
        }

    }
}
