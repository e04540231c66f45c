using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    /// <summary>
    /// CZG элемент для функций защиты.
    /// </summary>
    [System.Serializable]
    public class CzgProtectCalledFunction : CzgProtectChildElement<CzgProtectCalledFunctionList>
    {
        #region Параметры

        readonly LzgProtectCalledFunction _lzgCalledFunction;
        #endregion

        public CzgProtectCalledFunction(LzgProtectCalledFunction lzgCalledFunction)
        {
            // Every read-only property below forwards to this object, so it must exist from
            // construction.
            if (lzgCalledFunction == null)
                throw new System.ArgumentNullException("lzgCalledFunction");

            _lzgCalledFunction = lzgCalledFunction;
            // Oscillography starts off; AcceptChanges then marks that default as the saved state.
            Oscillography_Param = this.CreateCzgParameter<bool>(false);
            Name = lzgCalledFunction.Name;
            AcceptChanges();
        }

        public ICzgParameter<bool> Oscillography_Param { get; private set; }
        
        /// <summary>
        /// Производить ли осцилограмму по величине.
        /// </summary>
        public bool Oscillography
        {
            get { return GetCzgParameterValue(Oscillography_Param); }
            set { SetCzgParameterValue(Oscillography_Param, value); }
        }

        /// <summary>
        /// Значение означающее конструктор убирать в меню сигналов и в осциллограммы
        /// </summary>
        public bool OscillographyEnabled
        {
            get { return _lzgCalledFunction.OscillographyEnabled; }
        }

        /// <summary>
        /// Максимальное значение функции.
        /// </summary>
        public double Max
        {
            get { return _lzgCalledFunction.Max; }
        }

        /// <summary>
        /// Минимальное значение функции.
        /// </summary>
        public double Min
        {
            get { return _lzgCalledFunction.Min; }
        }

        /// <summary>
        /// Возвращает тип результата защиты.
        /// </summary>
        public int FunctionResultSize
        {
            get { return _lzgCalledFunction.LibFunction.Type.Size; }
        }

        /// <summary>
        /// Возвращает индекс типа защиты в библиотеке функций.
        /// </summary>
        public int TypeIndex
        {
            // Library type indices start at 0; the shifted value starts at 1, so index 0 in the
            // library gives 1 here.
            get { return _lzgCalledFunction.LibFunction.Type.Index + 1; }
        }

        /// <summary>
        /// получает имя функции для показа в списках
        /// </summary>
        public string ResultName
        {
            get { return _lzgCalledFunction.ResultName; }
        }

        /// <summary>
        /// Единица измерения при осцилографировании
        /// </summary>
        public LZGUnit OscillographyUnit
        {
            get { return _lzgCalledFunction.OscillographyUnit; }
        }

        public override string GetPath()
        {
            // The path uses ResultName, not Name, so two functions with the same name but
            // different results stay distinct.
            return Owner.GetPath() + Features.PathSeparationSymbol + ResultName;
        }
    }
}
