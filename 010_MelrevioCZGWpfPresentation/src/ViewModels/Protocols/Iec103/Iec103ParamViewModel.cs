/*
 * Supplies the choices and the validation for one IEC 103 address parameter in the variable table.
 * The choice list depends on whether the variable is discrete or analog, on the type code stored
 * in parameter slot 2, and on which parameter slot this is. Slots 3 and 4 of a discrete variable
 * with type 1 choose a VInput_Iec103 block and then one of its circuits, so slot 4's list follows
 * the value saved in slot 3. Validation checks that the value is an integer and that analog
 * offsets are spread apart across all slaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGWpfPresentation.Properties;
using Syrotec.AltFXtension;

namespace Melrevio.CZGWpfPresentation.ViewModels.Protocols.Iec103
{
    public class Iec103ParamViewModel : ParamViewModel
    {
        public override List<KeyValuePair<string, object>> Values
        {
            get
            {
                // If the text in slot 2 does not parse, variableType stays 0, so none of the
                // type-specific branches below match.
                int.TryParse(Owner.ParamValues[2].Value.ToString(), out int variableType);

                if (Owner.Owner.IsDiscrete && variableType == 1 && Index == 3)
                {
                    // Lists the VInput blocks whose LzgName matches VInput_Iec103, ignoring case,
                    // with each block name shown and its block index as the value stored in slot
                    // 3.
                    return Owner.Owner.Owner.Owner.Owner.BlockList.GetBlocksOfType(LzgBlockType2.Module_VInput)
                        .Where(vinput => vinput.LzgName.Equals("VInput_Iec103", StringComparison.OrdinalIgnoreCase))
                        .Select(v => new KeyValuePair<string, object>(v.Name, v.Index)).ToList();
                }
                else
                if (Owner.Owner.IsDiscrete && variableType == 1 && Index == 4)
                {
                    List<CzgDigitalBlock> digitalVoids = Owner.Owner.Owner.Owner.Owner
                       .BlockList.GetBlocksOfType(LzgBlockType2.Module_VInput)
                       .Where(vinput => vinput.LzgName.Equals("VInput_Iec103", StringComparison.OrdinalIgnoreCase)).Cast<CzgDigitalBlock>().ToList();

                    // Slot 3's saved block index picks the block whose circuits are offered. A
                    // negative or unmatched index gives an empty list.
                    int.TryParse(Owner.ParamValues[3].Value.ToString(), out int destOffset);
                    var digitalVoid = digitalVoids.FirstOrDefault(x => x.Index == destOffset);

                    return (digitalVoid != null && destOffset >= 0) ? digitalVoid.Circuits.Select(v => new KeyValuePair<string, object>(v.Name, v.Index)).ToList()
                                                                    : new List<KeyValuePair<string, object>>();
                }
                switch (Limit)
                {
                    // For discrete variables, entries with key 3 are hidden, and so are entries
                    // whose key is not an integer.
                    case LzgLimitEnumWithValue lzgLimitEnumWithValue when Owner.Owner.IsDiscrete:
                        return lzgLimitEnumWithValue.Maybe(l =>
                            l.Values.Where(v => int.TryParse(v.Value, out int enumKey) && enumKey != 3)
                                .Select(v => new KeyValuePair<string, object>(v.Name, l.StringToObj(v.Value))).ToList(), null);
                    // For analog variables, entries with keys 1 and 2 are hidden.
                    case LzgLimitEnumWithValue lzgLimitEnumWithValue when Owner.Owner.IsAnalog:
                        return lzgLimitEnumWithValue.Maybe(l =>
                            l.Values.Where(v => int.TryParse(v.Value, out int enumKey) && enumKey != 2 && enumKey != 1)
                                .Select(v => new KeyValuePair<string, object>(v.Name, l.StringToObj(v.Value))).ToList(), null);
                    case LzgLimitEnum lzgLimitEnum:
                        // A plain enum uses each string as both the label and the value.
                        return lzgLimitEnum.Maybe(l => l.Values.Select(v => new KeyValuePair<string, object>(v, v)).ToList(), null);
                    default:
                        return new List<KeyValuePair<string, object>>();
                }
            }
        }

        protected override string ValidateValue()
        {
            // The integer check runs only when the limit is not an enum or range type, and the
            // value is not one of the choices offered in slots 3 or 4.
            if (Limit.LimitType.NotIn(LzgLimitType.EnumWithValue, LzgLimitType.Enum, LzgLimitType.Range) &&
                (!Values.Any() || !Index.In(3, 4))
                && !int.TryParse(Value?.ToString(), out int val))
                return Resources.mustBeInt;

            // Gathers slot 3 of every analog variable in every slave. Values that do not parse
            // count as 0.
            List<int> offsets = Owner.Owner.Owner.Owner
                .SelectMany(slave => slave.Variables.Where(vrb => vrb.IsAnalog).Select(vrb => int.TryParse(vrb.AddressType.ParamValues[3].Value?.ToString(), out int offset) ? offset : 0))
                .ToList();

            int.TryParse(Owner.ParamValues[2].Value.ToString(), out int variableType);

            // Applies only to slot 3 of analog variables with type 3. A match count above one is
            // needed because the list can hold this variable's own offset. Otherwise any other
            // offset closer than 4 is rejected: value 10 fails against 12 (gap 2) but passes
            // against 14 (gap 4). A null result means the value is valid.
            return Owner.Owner.IsAnalog && variableType == 3 && Index == 3
                  && offsets.Count(x => Convert.ToInt32(x) == Convert.ToInt32(Value)) > 1
                ? string.Format(Resources.suchOffsetValueAlreadyExist, Convert.ToInt32(Value))
                : Owner.Owner.IsAnalog && variableType == 3 && Index == 3
                  && offsets.Where(offset => offset != Convert.ToInt32(Value)).Any(offset => Math.Abs(Convert.ToInt32(Value) - offset) < 4)
                ? Resources.theMinimumDistanceBetweenOffsetValues
                : null;
        }

        public Iec103ParamViewModel(LzgLimitBase limit, CzgVariableTableItemIec103Parameters owner) : base(limit, owner)
        {
        }
    }
}
