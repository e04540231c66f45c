using System;
using System.Linq;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;

namespace Melrevio.CZGLib.CZG.Matrix
{
    /// <summary>
    /// Представляет матрицу МР.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class CZGMatrix : CzgElementListComponent<CZGIMOS, CZGConfig>, ICzgMatrix
    {
        #region Константы
        public const string _ComponentName = "IMOS";
        #endregion

        #region Свойства

        #region Поля

        CzgChildObjectList<CZGMatrixRow> m_RowList;

        CzgList<CZGBlock> m_OutputBlocks;
        #endregion
        
        /// <summary>
        /// Получает ComponentName в CZG для принадлежства матриц МР.
        /// </summary>
        public override string ComponentName
        {
            get
            {
                return _ComponentName;
            }
        }

        /// <summary>
        /// Получает количество программных входов МР.
        /// </summary>
        public int FlexImosCount
        {
            get
            {
                // Same value as HardImosCount: both return the total input count, and there is no
                // split between the two kinds here.
                return ImosCount;
            }
        }

        /// <summary>
        /// Получает количество аппаратных входов МР.
        /// </summary>
        public int HardImosCount
        {
            get
            {
                return ImosCount;
            }
        }

        /// <summary>
        /// Получает сумму программных и аппаратных входов МР.
        /// </summary>
        public int ImosCount
        {
            get
            {
                return Count;
            }
            set
            {
                // Rejects negative counts. Growing adds unnamed inputs at the end and shrinking
                // removes from the end, one at a time, so every add or remove raises its own
                // events.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", value, Melrevio.CZGLib.Properties.Resources.CZGMatrix_ImosCount_Число_входов_матрицы_не_может_быть_отрицательным_);
                if (value > Count)
                {
                    while (Count != value)
                        AddIMOS(string.Empty);
                }
                else if (value < Count)
                {
                    while (Count != value)
                        RemoveIMOS(Count - 1);
                }
            }
        }
  
        /// <summary>
        /// Возвращает коллекцию блоков, которые могут выводиться сигналами данной матрицы МР.
        /// </summary>
        public IEnumerable<CZGBlock> OutputBlocks
        {
            get
            {
                return m_OutputBlocks;
            }
        }

        /// <summary>
        /// Возвращает индекс последнего из входов математрицы, отмеченного как являющийся осциллографируемым.
        /// Если таковых нет, возвращает -1.
        /// </summary>
        public int LastOscillographicIMOSIndex
        {
            get
            {
                // Scans from the end so the first match found is the highest index; for example,
                // with inputs 0 and 2 enabled it returns 2.
                for (int i = Count - 1; i >= 0; i--)
                    if (this[i].OscillographyEnable)
                        return i;
                return -1;
            }
        }
        #endregion
        #region Конструкторы
        public CZGMatrix(CZGConfig owner)
            : base(owner)
        {
            // The row list and the output block list are registered as children so they share
            // change tracking with the matrix.
            RegisterChildEntities(m_RowList = new CzgChildObjectList<CZGMatrixRow>(this), m_OutputBlocks = new CzgList<CZGBlock>(this));

            // A new matrix always starts with three named inputs followed by one unnamed input,
            // then commits that as the baseline.
            AddIMOS(Resources.CZGMatrix_CZGMatrix_Пуск_осциллографа);
            AddIMOS(Resources.CZGMatrix_CZGMatrix_Пуск_осцилл__от_клав_);
            AddIMOS(Resources.CZGMatrix_CZGMatrix_Отсутствие_Е1);
            AddIMOS(string.Empty);
            AcceptChanges();
        }
        #endregion
        #region Методы
        
        public CZGIMOS AddIMOS(string name)
        {
            return InsertIMOS(Count, name);
        }

        public CZGIMOS InsertIMOS(int imosIndex, string name)
        {
            CZGIMOS imos = new CZGIMOS(name, this);
            // Inputs and rows are kept at the same index. The row is inserted at the input's
            // position and given one cell per known output block, so GetRow(imos.Index) stays
            // aligned.
            Insert(imosIndex, imos);
            CZGMatrixRow row = new CZGMatrixRow(this);
            m_RowList.Insert(imosIndex, row);
            foreach (CZGBlock block in m_OutputBlocks)
                row.AddOutputBlock(block);
            OnIMOSCountChanged();
            return imos;
        }
               
        public void RemoveIMOS(int index)
        {
            // Subscribers are told before anything is removed, so the input and its row can still
            // be read. The row goes first, then the input, which keeps both lists the same length.
            var handler = BeforeRowRemoved;
            if (handler!=null)
                handler(this, new CzgElementEventArgs<CZGIMOS>(this[index]));
            m_RowList.RemoveAt(index);
            RemoveAt(index);
            OnIMOSCountChanged();
        }

        public void RemoveIMOS(CZGIMOS imos)
        {
            RemoveIMOS(imos.Index);
        }

        public void RemoveAllIMOS()
        {
            while (Count > 0)
                RemoveIMOS(0);
        }

        public void AddOutputBlock(CZGBlock block)
        {
            // Adding is idempotent. A block is added once to the matrix and then to every existing
            // row, so each row has a cell for every output block.
            if (!m_OutputBlocks.Contains(block))
            {
                m_OutputBlocks.Add(block);
                foreach (CZGMatrixRow row in m_RowList)
                    row.AddOutputBlock(block);
            }
        }

        public void RemoveOutputBlock(CZGBlock block)
        {
            if (m_OutputBlocks.Contains(block))
            {
                m_OutputBlocks.Remove(block);
                foreach (CZGMatrixRow row in m_RowList)
                    row.DeleteOutputBlock(block);
            }
        }

        public void RemoveAllOutputBlock()
        {
            // Always removes the first entry, because RemoveOutputBlock shrinks the list; this
            // also takes each block out of every row.
            while (m_OutputBlocks.Count > 0)
                RemoveOutputBlock(m_OutputBlocks[0]);
        }
        #endregion
        #region Методы для быстрого осуществления различных операций с матрицой МР

        /// <summary>
        /// Возвращает матричную строку, находящуюся на указанной позиции.
        /// </summary>
        /// <param name="imos">Индекс входа.</param>
        /// <returns>Матричная строка.</returns>
        public CZGMatrixRow GetRow(CZGIMOS imos)
        {
            return GetRow(imos.Index);
        }

        /// <summary>
        /// Возвращает матричную строку, находящуюся на указанной позиции.
        /// </summary>
        /// <param name="imosIndex">Индекс въода.</param>
        /// <returns>Матричная строка.</returns>
        public CZGMatrixRow GetRow(int imosIndex)
        {
            return m_RowList[imosIndex];
        }

        /// <summary>
        /// Возвращает входы МР, используемые смещенными матрицами.
        /// </summary>
        public IList<ICzgImos> GetImosUsedByOffMatrix()
        {
            return this.Where(imos => imos.UsedByOffMatrix).Cast<ICzgImos>().ToArray();
        }

        /// <summary>
        /// Сбрасывает все биты пересечения канала с блоком.
        /// </summary>
        public void ResetAllValues()
        {
            foreach (CZGBlock block in OutputBlocks)
            {
                for (int i = 0; i < ImosCount; i++)
                    this[i].MatrixRow[block].OutputBits = 0;
            }
        }
        #endregion
        #region Методы для расчета технологических данных
        public int GetDSPMemorySize()
        {
            // Size is one word plus, for each input, 2 plus 2 for each block whose low 16 bits are
            // non-zero and 2 more if the high 16 bits are non-zero. Example: two inputs, one with
            // one block using both halves: 1 + (2+4) + 2 = 9.
            return 1 + this.Select(imos => imos.MatrixRow).Select(matrixRow => (2 + OutputBlocks.Select(block => ((matrixRow[block].OutputBits & 0x0000FFFF) != 0 ? 2 : 0) + ((matrixRow[block].OutputBits & 0xFFFF0000) != 0 ? 2 : 0)).Sum())).Sum();
        }
        #endregion


        #region События
        /// <summary>
        /// The event backing fields are not serialized, so subscribers are not carried into a
        /// serialized copy.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgEventArgs> IMOSCountChanged;
        protected virtual void OnIMOSCountChanged()
        {
            var handler = IMOSCountChanged;
            if (handler != null)
                handler(this, new CzgEventArgs());
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGIMOS>> ImosNameChanged;
        internal virtual void OnImosNameChanged(CZGIMOS imos)
        {
            var handler = ImosNameChanged;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CZGIMOS>(imos));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGIMOS>> ImosOscillographyEnableChanged;
        internal void OnImosOscillographyEnableChanged(CZGIMOS imos)
        {
            var handler = ImosOscillographyEnableChanged;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CZGIMOS>(imos));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGIMOS>> BeforeRowRemoved;
        internal void OnRowReMoved(CZGIMOS imos)
        {
            var handler = BeforeRowRemoved;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CZGIMOS>(imos));
        }
        #endregion
        #region Реализация ICzgMatrix

        public bool GetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit)
        {
            // Casts to the concrete types, so only inputs and blocks from this model are accepted.
            // The circuit index selects a bit in the 32-bit cell and must be in 0..31.
            return GetRow((CZGIMOS)imos)[(CZGBlock)blockCircuit.Block][blockCircuit.Index];
        }

        public bool GetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit, int group)
        {
            // The group argument is ignored; this matrix has a single group.
            return GetMatrixValue(imos, blockCircuit);
        }

        public void SetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit, bool value)
        {
            GetRow((CZGIMOS)imos)[(CZGBlock)blockCircuit.Block][blockCircuit.Index] = value;
        }

        public void SetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit, bool value, int group)
        {
            SetMatrixValue(imos, blockCircuit, value);
        }

        ICzgImos ICzgMatrix.GetImos(int index)
        {
            return this[index];
        }

        ICzgImos ICzgMatrix.GetHardImos(int index)
        {
            return this[index];
        }

        ICzgImos ICzgMatrix.GetFlexImos(int index)
        {
            return this[index];
        }

        bool ICzgMatrix.ContainsImos(ICzgImos imos)
        {
            return Contains((CZGIMOS)imos);
        }

        IEnumerable<ICzgImos> ICzgMatrix.Imoses
        {
            get
            {
                return this.Cast<ICzgImos>();
            }
        }
        #endregion
    }

    /// <summary>
    /// Представляет алгоритм перечитывания данных компонента CZGMatrix.
    /// </summary>
    internal class CZGMatrixLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CZGMatrix, CZGIMOS>
    {
        /// <summary>
        /// Возвращает количество физических адресов, с одним из которых может быть связан вход МР.
        /// </summary>
        protected virtual int BlockAddressCount
        {
            get
            {
                // Older format: 8 block-address columns. Block columns start at parameter 5, so
                // the control-system flags sit at 13 and 14.
                return 8;
            }
        }

        //Создаёт соответствующие входы МР.
        protected sealed override void CreateElements(IETALReader czgLoader, string componentName, CZGMatrix component)
        {
            CZGMatrix matrix = component;
            // Existing inputs are cleared first, so the loaded list replaces the defaults from the
            // constructor. Elements use keys "1" to "N", and parameter 0 holds the name.
            matrix.RemoveAllIMOS();

            for (int i = czgLoader.GetElementsCount(componentName), j = 0; j < i; j++)
            {
                string elementKey = (j + 1).ToString(CultureInfo.InvariantCulture);
                string name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, string.Empty);
                matrix.AddIMOS(name);
            }
        }

        //Читает параметры, относящиеся к отдельным входам МР.
        protected sealed override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGIMOS element)
        {
            CZGIMOS imos = element;
            LoadIMOS(czgLoader, componentName, elementKey, imos);
            LoadMatrixRow(czgLoader, componentName, elementKey, imos);
        }

        /// <summary>
        /// Читает параметры входа МР для текущего эшелона из секции компонента CZG.
        /// </summary>
        /// <param name="czgLoader">Загрузчик ePro.</param>
        /// <param name="componentName">Название секции компонента CZG для текущего эшелона.</param>
        /// <param name="imosKey">Строковый ключ входа МР.</param>
        /// <param name="imos">Перезагружаемый вход МР.</param>
        protected virtual void LoadIMOS(IETALReader czgLoader, string componentName, string imosKey, CZGIMOS imos)
        {
            bool registrationEnable = czgLoader.ReadElementParameterAsBool(componentName, imosKey, 1, true);
            imos.RegistrationEnable = registrationEnable;

            bool registration = czgLoader.ReadElementParameterAsBool(componentName, imosKey, 2, true);
            imos.Registration = registration;

            // Commits the registration flags before the remaining fields are read. The flags set
            // after this point stay as pending changes against that baseline.
            imos.AcceptChanges();

            bool oscillographyEnable = czgLoader.ReadElementParameterAsBool(componentName, imosKey, 3, true);
            imos.OscillographyEnable = oscillographyEnable;

            bool oscillographyStart = czgLoader.ReadElementParameterAsBool(componentName, imosKey, 4, false);
            imos.OscillographyStart = oscillographyStart;

            // The control-system flags follow the block columns. Their position depends on
            // BlockAddressCount, so the load and save variants of the same version must agree.
            bool asuEnable = czgLoader.ReadElementParameterAsBool(componentName, imosKey, 5 + BlockAddressCount, true);
            imos.ASUEnable = asuEnable;

            bool asuFixing = czgLoader.ReadElementParameterAsBool(componentName, imosKey, 5 + BlockAddressCount + 1, false);
            imos.ASUFixing = asuFixing;
        }

        /// <summary>
        /// Читает параметры строки входа МР для текущего эшелона из секции компонента CZG.
        /// </summary>
        /// <param name="czgLoader">Загрузчик ePro.</param>
        /// <param name="componentName">Название секции компонента CZG для текущего эшелона.</param>
        /// <param name="imosKey">Строковый ключ входа МР.</param>
        /// <param name="imos">Перезагружаемый вход МР.</param>
        protected virtual void LoadMatrixRow(IETALReader czgLoader, string componentName, string imosKey, CZGIMOS imos)
        {
            CZGMatrix matrix = imos.Owner;
            CZGMatrixRow matrixRow = imos.MatrixRow;
            foreach (CZGBlock block in matrix.OutputBlocks)
            {
                // The block at address A is stored in column 5 + A - 1. A missing value defaults
                // to zero, and text that is not hex is read as zero.
                string text = czgLoader.ReadElementParameterAsString(componentName, imosKey, 5 + block.Address - 1, "0x00000000");
                uint outputBits = 0;
                if (!string.IsNullOrEmpty(text))
                {
                    try
                    {
                        outputBits = Convert.ToUInt32(text, 16);
                    }
                    catch (FormatException)
                    {
                        outputBits = 0;
                    }
                }
                // Masks with the block's enabled outputs, so bits for circuits the block does not
                // have are dropped.
                matrixRow[block].OutputBits = outputBits & block.OutputEnableMask;
            }
        }

        //Определяет запрос компонент, необходимых для загрузки дочерних объектов.
        protected override void DefineComponentsRequiredForLoad(CZGConfig czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            // Blocks must be loaded first, because rows are filled from matrix.OutputBlocks and
            // block addresses.
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
        }
    }
    
    /// <summary>
    /// Представляет алгоритм перечитывания данных компонента CZGMatrix для эшелонов с родителем приборов версии 4.0.1.3.
    /// </summary>
    internal class CZGMatrixLoadAlgorithm_4_0_1_3 : CZGMatrixLoadAlgorithm
    {
        /// <summary>
        /// Возвращает количество физических адресов, с одним из которых может быть связан вход МР.
        /// </summary>
        protected override int BlockAddressCount
        {
            get
            {
                return 12;
            }
        }
    }

    /// <summary>
    /// Представляет алгоритм сохранения компонента CZGMatrix.
    /// </summary>
    internal class CZGMatrixSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGMatrix, CZGIMOS>
    {
        /// <summary>
        /// Возвращает количество физических адресов, с одним из которых может быть связан вход МР.
        /// </summary>
        protected virtual int BlockAddressCount
        {
            get
            {
                return 8;
            }
        }

        //Сохраняет параметры входа МР в ePro XML.
        protected override void SaveElementData(IETALElementWriter elementWriter, CZGIMOS element)
        {
            IETALWriter etalSaver = elementWriter.DocumentWriter;
            string componentName = elementWriter.SectionName;
            string imosKey = elementWriter.ElementKey;
            CZGIMOS imos = element;

            etalSaver.WriteElementParameter(componentName, imosKey, 0, imos.Name);
            SaveIMOS(etalSaver, componentName, imosKey, imos);
            SaveMatrixRow(etalSaver, componentName, imosKey, imos.MatrixRow);
        }

        /// <summary>
        /// Заполняет секции компонента CZG текстом параметров входа МР для текущего эшелона.
        /// </summary>
        /// <param name="etalSaver">ePro-сохранятель.</param>
        /// <param name="componentName">Имя секции компонента CZG для текущего эшелона.</param>
        /// <param name="imosKey">Строковый ключ входа МР.</param>
        /// <param name="imos">Сохраняемый вход МР.</param>
        protected virtual void SaveIMOS(IETALWriter etalSaver, string componentName, string imosKey, CZGIMOS imos)
        {
            etalSaver.WriteElementParameter(componentName, imosKey, 1, imos.RegistrationEnable);
            etalSaver.WriteElementParameter(componentName, imosKey, 2, imos.Registration);
            etalSaver.WriteElementParameter(componentName, imosKey, 3, imos.OscillographyEnable);
            etalSaver.WriteElementParameter(componentName, imosKey, 4, imos.OscillographyStart);
            etalSaver.WriteElementParameter(componentName, imosKey, 5 + BlockAddressCount, imos.ASUEnable);
            etalSaver.WriteElementParameter(componentName, imosKey, 5 + BlockAddressCount + 1, imos.ASUFixing);
        }

        /// <summary>
        /// Заполняет секции компонента CZG текстом параметров строки входа МР для текущего эшелона.
        /// </summary>
        /// <param name="etalSaver">ePro-сохранятель.</param>
        /// <param name="componentName">Имя секции компонента CZG для текущего эшелона.</param>
        /// <param name="imosKey">Строковый ключ входа МР.</param>
        /// <param name="matrixRow">Сохраняемая строка входа МР.</param>
        void SaveMatrixRow(IETALWriter etalSaver, string componentName, string imosKey, CZGMatrixRow matrixRow)
        {
            // Writes every address from 1 to BlockAddressCount, with zero for addresses that have
            // no block, so the flag columns after them stay at fixed positions.
            for (int blockAddress = 1; blockAddress <= BlockAddressCount; blockAddress++)
            {
                uint bits = (uint)(matrixRow[blockAddress] != null ? matrixRow[blockAddress].OutputBits : 0);
                // Written as 0x plus 8 upper-case hex digits, for example 0x0000000F, which the
                // loader reads back with base 16.
                string hexBits = string.Format(CultureInfo.InvariantCulture, "0x{0:X8}", bits);
                etalSaver.WriteElementParameter(componentName, imosKey, 5 + blockAddress - 1, hexBits);
            }
        }

        //Переписанный метод, который выравнивает параметры компонента CZG для обратной совместимости.
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
        }
    }

    /// <summary>
    /// Представляет алгоритм сохранения компонента CZGMatrix для эшелонов с родителем приборов версии 4.0.1.3.
    /// </summary>
    internal class CZGMatrixSaveAlgorithm_4_0_1_3 : CZGMatrixSaveAlgorithm
    {
        /// <summary>
        /// Возвращает количество физических адресов, с одним из которых может быть связан вход МР.
        /// </summary>
        protected override int BlockAddressCount
        {
            get
            {
                return 12;
            }
        }
    }
}
