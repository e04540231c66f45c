/*
 * Holds three ProtectParameterExpression values, Ru, En and Es, each with its own getter and
 * setter, so an implementer keeps one expression per property.
 */
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2
{
    public interface IExpressionLocalizable
    {
        ProtectParameterExpression Ru
        {
            get;
            set;
        }
        ProtectParameterExpression En
        {
            get;
            set;
        }
        ProtectParameterExpression Es
        {
            get;
            set;
        }
    }
}
