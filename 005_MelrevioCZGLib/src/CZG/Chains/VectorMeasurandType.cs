/*
 * Enumerates vector measurand kinds; None is -1, and the values skip from 1 to 3.
 */
namespace Melrevio.CZGLib.CZG.Chains {

    public enum VectorMeasurandType {None = -1, Voltage = 0, Current = 1, Resistance = 3, DimensionlessQuantity = 4}
}
