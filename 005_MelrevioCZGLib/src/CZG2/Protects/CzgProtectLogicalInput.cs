/*
 * Represents one logical input of a protect: it takes its name from the library input and holds
 * one tracked parameter with the matrix logical signal bound to it. Its path is the owner's path
 * followed by its own name.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Protects
{
    /// <summary>
    /// CZG элемент логического входа защиты.
    /// </summary>
    [Serializable]
    public class CzgProtectLogicalInput : CzgProtectChildElement<CzgProtectLogicalInputList>
    {
        #region Параметры

        public ICzgParameter<CzgImos2> IMOS_Param { get; private set; }

        #endregion

        #region Свойства

        /// <summary>
        /// Матричный лог. сигнал.
        /// </summary>
        public CzgImos2 IMOS
        {
            get { return GetCzgParameterValue(IMOS_Param); }
            set { SetCzgParameterValue(IMOS_Param, value); }
        }
        #endregion

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CzgProtectLogicalInput"/>
        /// </summary>
        /// <param name="lzgProtectLogicInput">The LZG protect logic input.</param>
        public CzgProtectLogicalInput(LzgProtectLogicInput lzgProtectLogicInput) 
        {
            // The parameter and the name are set before AcceptChanges, so the empty signal and the
            // library name form the unchanged baseline rather than pending edits.
            IMOS_Param = CreateCzgParameter<CzgImos2>();
            Name = lzgProtectLogicInput.Name;
            AcceptChanges();
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }

    }
}
