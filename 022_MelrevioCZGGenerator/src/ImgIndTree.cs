namespace Melrevio.CZGGenerator
{
    /// <summary>
    /// Indexes of the project tree pictures in ProjectTreeForm's image list (10 DT, 11 switch,
    /// 12 interface, 13 control panel, 14 workgroup, 15 GOOSE, 16 UPASK block, 17 calculator,
    /// 18 network share, 19 project, 20 net, 21 client, 22 data, 23 settings, 24 protect,
    /// 25 electricity metering, 26 IEC 104 server; 0-9 carry no names).
    /// </summary>
    internal static class ImgIndTree
    {
        public const int CabinetIndex = 0;
        public const int PanelIndex = 1;
        public const int ParamsIndex = 2;
        public const int MatrixIndex = 3;
        public const int PropTreeIndex = 4;
        public const int registratorIdx = 5;
        public const int ProgramIndex = 6;
        public const int MnemonicIndex = 7;
        public const int ImosOverIndex = 8;
        public const int VIndIndex = 9;
        public const int UserDataErrorIndex = 9;
        public const int VariableTableViewIndex = 4;
        public const int DelayTimeIndex = 10;
        public const int SwitchesIndex = 11;
        public const int CloseSwitchPowerIndex = 11;
        public const int Iec104Idx = 12;
        public const int ESKPIdx = 13;
        public const int iec61850InGOOSEIdx = 15;
        public const int iec61850OutGOOSEIdx = 15;
        public const int MeasurementsIdx = 17;
        public const int IEC61850Idx = 18;
        public const int ModbusClientTreeIndex = 21;
        public const int iec61850DataSetIdx = 22;
        public const int MeasSettingsIndex = 23;
        public const int ProtectIndex = 24;
        public const int EnergeticIndex = 25;
        public const int Iec104ServerIdx = 26;
    }

    /// <summary>
    /// Pictures of single tree branches, in the same image list as <see cref="ImgIndTree"/>.
    /// </summary>
    internal static class ImgInd
    {
        public enum ImgIdxESKeyPanel { Node = ImgIndTree.ESKPIdx }

        public static class ImgIdxTXTree
        {
            public const int UpaskSettings = 16;
            public const int DigitalProcessSettings = ImgIndTree.Iec104Idx;
        }
    }

    /// <summary>
    /// Application-wide paths.
    /// </summary>
    internal static class Globals
    {
        /// <summary>Folder under which the configurator makes its temporary folders.</summary>
        public static string TempDir => System.IO.Path.GetTempPath();
    }
}
