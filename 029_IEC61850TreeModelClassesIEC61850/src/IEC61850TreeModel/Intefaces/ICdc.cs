/*
 * Contract for an element exposing a CDCEnum value, three settable type-name strings and a
 * read-only IsRangeCDbSupport flag.
 */
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Intefaces {
    public interface ICdc {
        CDCEnum Cdc { get;set; }
        string FinalType { get; set; }
        string Type { get; set; }
        string LibType { get; set; }
        bool IsRangeCDbSupport { get; }
    }
}
