using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG.Protects
{
    /// <summary>
    /// Ряд уставок LZG-аспекта "Protect".
    /// </summary>
    [Serializable]
    public class LZGProtectUstavka
    {
        private readonly LZGProtectUstavkaList m_Owner;

        public string Name { get; private set; }

        /// <summary>
        /// Единицы измерения
        /// </summary>
        public Melrevio.CZGLib.LZG.Units.LZGUnit Unit { get; set; }

        /// <summary>
        /// Заданное максимальное значение.
        /// </summary>
        public double Max { get; set; }

        /// <summary>
        /// Заданное минимальное значение.
        /// </summary>
        public double Min { get; set; }

        /// <summary>
        /// Заданный шаг.
        /// </summary>
        public double Step { get; set; }

        /// <summary>
        /// Значение по умолчанию.
        /// </summary>
        public double DefaultValue { get; set; }

        /// <summary>
        /// Указание на возможность/запрет редактирования уставки.
        /// </summary>
        public ProtectUstavkaEditPermission EditPermission { get; set; }

        /// <summary>
        /// Тип единицы измерения.
        /// </summary>
        public ProtectUstavkaUnitType UnitType { get; set; }

        /// <summary>
        /// Индекс уставки в списке.
        /// </summary>
        public int Index
        {
            // Linear search in the owning list; -1 if the setting is not in it.
            get { return m_Owner.IndexOf(this); }
        }
        
        /// <summary>
        /// New settings default to editable and to nominal-or-absolute units; Max, Min, Step and
        /// DefaultValue stay 0 until set.
        /// </summary>
        public LZGProtectUstavka(LZGProtectUstavkaList owner, string name)
        {
            UnitType = ProtectUstavkaUnitType.NominalOrAbsolute;
            EditPermission = ProtectUstavkaEditPermission.Enable;
            
            m_Owner = owner;
            Name = name;
        }
    }

    /// <summary>
    /// Представляет список уставок в LZG-аспекте "Protect"
    /// </summary>
    [Serializable]
    public class LZGProtectUstavkaList : IEnumerable<LZGProtectUstavka>
    {
        LZGProtect m_Owner;

        /// <summary>
        /// Количество описаний уставок в списке.
        /// </summary>
        public int Count
        {
            get { return m_UstavkaList.Count; }
        }

        public LZGProtectUstavka this[int index]
        {
            get { return GetUstavka(index); }
        }

        List<LZGProtectUstavka> m_UstavkaList = new List<LZGProtectUstavka>();

        public LZGProtectUstavkaList(LZGProtect owner)
        {
            m_Owner = owner;
        }

        /// <summary>
        /// Возвращает модель уставки
        /// </summary>
        /// <param name="index">Индекс уставки в файле сведений о составе дискретов, соотносимых битам ТС1 РО</param>
        /// <returns>Модель уставки</returns>
        public LZGProtectUstavka GetUstavka(int index)
        {
            return m_UstavkaList[index];
        }

        /// <summary>
        /// Appends in load order, so a setting's Index equals its position in the description file.
        /// </summary>
        internal LZGProtectUstavka AddUstavka(string name)
        {
            LZGProtectUstavka item = new LZGProtectUstavka(this, name);
            m_UstavkaList.Add(item);
            return item;
        }

        /// <summary>
        /// Возвращает индекс уставки в списке.
        /// </summary>
        /// <param name="ustavka"></param>
        public int IndexOf(LZGProtectUstavka ustavka)
        {
            return m_UstavkaList.IndexOf(ustavka);
        }

        public IEnumerator<LZGProtectUstavka> GetEnumerator()
        {
            return m_UstavkaList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_UstavkaList.GetEnumerator();
        }
    }
}
