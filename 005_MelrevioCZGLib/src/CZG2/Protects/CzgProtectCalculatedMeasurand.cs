using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    /// <summary>
    /// CZG элемент для расчетного измерения защиты.
    /// </summary>
    [System.Serializable]
    public class CzgProtectCalculatedMeasurand : CzgProtectChildElement<CzgProtectCalculatedMeasurandList>
    {
        readonly LzgProtectCalculatedMeasurand _lzgCalculatedMeasurand;

        public CzgProtectCalculatedMeasurand(LzgProtectCalculatedMeasurand lzgCalculatedMeasurand)
        {
            _lzgCalculatedMeasurand = lzgCalculatedMeasurand;
        }

        /// <summary>
        /// Имя измерения.
        /// </summary>
        public string Name
        {
            get { return EvaluateName(null); }
        }

        /// <summary>
        /// Единицы измерения.
        /// </summary>
        public string Unit
        {
            //-1 т.к. значения отличаются на 1. В библиотеке значения начинаются с 0. А для формул начинаюся с 1.
            get
            {
                // The unit formula counts from 1 while the library unit list counts from 0; a
                // result of 3 reads entry 2. Zero and negatives are not shifted.
                int unit = (int)EvaluateUnit(null);
                if (unit > 0) unit--;
                return _lzgCalculatedMeasurand.Owner.Owner.Owner.UnitList[unit].LCDName;
            }
        }

        /// <summary>
        /// True - видимо, false - невидимо.
        /// </summary>
        public bool Visible
        {
            // Any non-zero result counts as visible; with default 1 passed to the evaluator, a
            // missing formula yields visible.
            get { return EvaluateVisible(null) != 0; }
        }

        /// <summary>
        /// Возвращает имя измерения.
        /// </summary>
        internal string EvaluateName(ProtectParameterExpressionEvaluationContext context)
        {
            // Passing a null context, as the properties do, evaluates against the protect's
            // current state only.
            return ProtectParameterExpressionEvaluator.EvaluateStringTemplate(
                _lzgCalculatedMeasurand.NameExpression.Formula, Protect, context);
        }

        /// <summary>
        /// Возвращает состояние видимости измерения.
        /// </summary>
        internal double EvaluateVisible(ProtectParameterExpressionEvaluationContext context)
        {
            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(
                _lzgCalculatedMeasurand.Visible.Formula, Protect, context, 1);
        }

        /// <summary>
        /// Возвращает индекс единицы измерения.
        /// </summary>
        internal double EvaluateUnit(ProtectParameterExpressionEvaluationContext context)
        {
            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(
                _lzgCalculatedMeasurand.Unit.Formula, Protect, context, 1);
        }
    }
}
