/*
 * Converts formulas between $-prefixed tag words such as $delta and the symbols shown to users,
 * with fromTag choosing the direction.
 */
namespace Melrevio.CZGLib {
    using System;

    public static class SpecHelpers {
        public static string ReplaceSpecSymbols(string formula, bool fromTag)
        {
            // $sqrt is replaced before $sqr, since otherwise "$sqrt" would turn into "²t"; a null
            // formula throws NullReferenceException.
            return fromTag ? formula.Replace("$delta", "Δ").Replace("$sqrt", "√").Replace("$fi", "ϕ").Replace("$sqr", "²").Replace("$cube", "³")
                           : formula.Replace("Δ", "$delta").Replace("√", "$sqrt").Replace("ϕ", "$fi").Replace("²", "$sqr").Replace("³", "$cube");
        }
    }
}
