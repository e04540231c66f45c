/*
 * A rule applied to one CzgVariableTableItem, returning nothing.
 */
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
namespace Melrevio.CZGLib.CZG2.Protocols.VariableBusinessRules
{
    public interface IBusinessRule
    {
        void Apply(CzgVariableTableItem variable);
    }
}
