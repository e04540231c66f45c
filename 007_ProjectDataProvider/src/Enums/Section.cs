/*
 * Names data sections; ActiveSettingGroup and activeSettingGroup differ only in case but are
 * separate values.
 */
namespace ProjectDataProvider.Enums
{
    public enum Section { Settings, ActiveSettingGroup, Imos, CalcMeasBool, CalcMeasAnalog, Chain, SwitchControl, ElKey, Led, GooseIn, BinInputs, BinOutputs, Block, ExtRef, Ln, Thresholds, DeadBand, Nominal,
        AnyLn, AnyLnPath, SignalDb, SignalDbRef, SignalMax, activeSettingGroup, eventSettings }
}
