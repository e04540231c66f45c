/*
 * Enumerates element kinds from LD to SubDAInstance with implicit values 0 to 12, so adding a
 * member anywhere but the end renumbers those after it.
 */
using IEC61850;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850.Types;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public enum Lib61850Class {
        LD,
        LN,
        LN0,
        DO,
        EDA,
        BDA,
        SDA,
        SDO,
        // Named by the configurator's views (031).
        LNode,
        LNodeRef,
        DA,
        DAInstance,
        SubDAInstance
    }
}
