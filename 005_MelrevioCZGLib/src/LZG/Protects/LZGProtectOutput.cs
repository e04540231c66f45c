using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG.Protects
{
    /// <summary>
    /// Абстракция выходного дискрета LZG аспекта "Protect"
    /// </summary>
    [Serializable]
    public class LZGProtectOutput
    {
        /// <summary>
        /// Owning list; set once in the constructor and used to reach the protect model.
        /// </summary>
        private LZGProtectOutputList m_Owner;

        public LZGProtectOutputList Owner
        {
            get { return m_Owner; }
        }

        /// <summary>
        /// Имя выходного сигнала
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        /// <summary>
        /// Соответствующий бит в ТУ1
        /// </summary>
        public int SRAB_ZA_Bit
        {
            get { return m_SRAB_ZA_Bit; }
            set { m_SRAB_ZA_Bit = value; }
        }
        /// <summary>
        /// Метка выходного сигнала
        /// </summary>
        public string FSLabel
        {
            get { return m_FSLabel; }
            set { m_FSLabel = value; }
        }
        /// <summary>
        /// Тип выходного сигнала.
        /// </summary>
        public ProtectOutputType OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        /// <summary>
        /// Режим отображения выходного сигнала в ЛИ.
        /// </summary>
        public ProtectOutputLCDShowing LCDShowing
        {
            get { return m_LCDShowing; }
            set { m_LCDShowing = value; }
        }

        string m_Name = string.Empty;
        int m_SRAB_ZA_Bit;
        string m_FSLabel = string.Empty;
        /// <summary>
        /// New outputs default to a real output shown on the display until the loader overrides
        /// them.
        /// </summary>
        ProtectOutputType m_OutputType = ProtectOutputType.Real;
        ProtectOutputLCDShowing m_LCDShowing = ProtectOutputLCDShowing.Show;

        /// <summary>
        /// Создает экземпляр описания выходного сигнала
        /// </summary>
        /// <param name="owner">Модель аспекта - владелец</param>
        /// <param name="name">Имя выходного сигнала</param>
        public LZGProtectOutput(LZGProtectOutputList owner, string name)
        {
            m_Owner = owner;
            m_Name = name;
        }
    }

    /// <summary>
    /// Представляет список выходных дискретных сигналов LZG аспекта "Protect"
    /// </summary>
    [Serializable]
    public class LZGProtectOutputList : IEnumerable<LZGProtectOutput>
    {
        LZGProtect m_Owner;
        public LZGProtect Owner
        {
            get { return m_Owner; }
        }

        /// <summary>
        /// Количество описаний выходных дискретов в списке.
        /// </summary>
        public int Count
        {
            get { return m_OutputList.Count; }
        }

        /// <summary>
        /// Index is passed straight to List, so out-of-range values throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public LZGProtectOutput this[int index]
        {
            get { return GetOutput(index); }
        }

        List<LZGProtectOutput> m_OutputList = new List<LZGProtectOutput>();

        /// <summary>
        /// Создает экземпляр списка выходных дискретов LZG аспекта "Protect"
        /// </summary>
        /// <param name="owner">Вязывающий список с моделью LZG аспекта "Protect"</param>
        public LZGProtectOutputList(LZGProtect owner)
        {
            m_Owner = owner;
        }

        /// <summary>
        /// Возвращает модель выходного дискрета
        /// </summary>
        /// <param name="index">Индекс выходного дискрета</param>
        /// <returns>Модель дискрета</returns>
        public LZGProtectOutput GetOutput(int index)
        {
            return m_OutputList[index];
        }

        /// <summary>
        /// The only way to add an output, which keeps Owner pointing at this list for every item.
        /// </summary>
        internal LZGProtectOutput AddOutput(string name)
        {
            LZGProtectOutput input = new LZGProtectOutput(this, name);
            m_OutputList.Add(input);
            
            return input;
        }

        /// <summary>
        /// Проверяет наличие выходного дискрета, соотносимого битом ТУ1 с заданным битом.
        /// </summary>
        /// <param name="bit">Индекс бита ТУ1</param>
        /// <returns>True, если бит присутсвует; false - в противном случае</returns>
        public bool ContainsSrabBit(int bit)
        {
            foreach (LZGProtectOutput output in this)
                if (output.SRAB_ZA_Bit == bit)
                    return true;

            return false;
        }

        public IEnumerator<LZGProtectOutput> GetEnumerator()
        {
            return m_OutputList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_OutputList.GetEnumerator();
        }
    }
}
