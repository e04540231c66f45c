using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.DZG
{
    internal class DZGSaveAlgorithm_3201 : DZGSaveAlgorithm_3200
    {
        protected override void SaveComPortsAndNet(DZGFile dzgFile, CZGConfig czgConfig)
        {
            // Each port entry is a port number byte, the terminal address byte, two zero pad bytes
            // and a uint speed. Both entries use the same terminal address.
            var stream = dzgFile.AddRecord(32);

            stream.Write((byte)0);
            stream.Write((byte)czgConfig.Soft.TerminalAddress);
            stream.Write(new byte[2]);
            stream.Write((uint)czgConfig.Soft.GetComPort(COMPortIndex.COM1).Speed);

            stream.Write((byte)1);
            stream.Write((byte)czgConfig.Soft.TerminalAddress);
            stream.Write(new byte[2]);
            stream.Write((uint)czgConfig.Soft.GetComPort(COMPortIndex.COM2).Speed);
        }

        protected override void SaveCabinetMeasurands(DZGFile dzgFile, CZGConfig czgConfig)
        {
            // Each measurand is sized as 4 bytes: one type byte plus three data bytes. Example:
            // five measurands reserve 20 bytes.
            int length = czgConfig.CallIzmList.Count * 4;
            var stream = dzgFile.AddRecord((ushort)length);
            foreach (var item in czgConfig.CallIzmList)
            {
                stream.Write((byte)item.CallIzmType);
                if (item.CallIzmType == CZG.Protects.CZGCallIzmType.Analog)
                {
                    var analItem = item as CZGAnalogCallIzm;

                    // An analog entry holds the vector index followed by two zero pad bytes.
                    stream.Write((byte)analItem.Vector.Index);
                    stream.Write(new byte[2]);
                }
                else if (item.CallIzmType == CZG.Protects.CZGCallIzmType.Protect)
                {
                    var protItem = item as CZGProtectCallIzm;
                    int protectIndex = protItem.Protect.Index;
                    int izmIndex = -1;

                    switch (protItem.ProtectCallIzmType)
                    {
                        case CZGProtectCallIzmType.ProtectOutput:
                            // Output indices get one more than measuring and input indices. After
                            // the +1 at the write, IzmIndex 0 is stored as 2 for an output and as
                            // 1 otherwise.
                            izmIndex = protItem.IzmIndex + 1;
                            break;
                        case CZGProtectCallIzmType.ProtectMeasuring:
                            izmIndex = protItem.IzmIndex;
                            break;
                        case CZGProtectCallIzmType.ProtectInput:
                            izmIndex = protItem.IzmIndex;
                            break;
                        default:
                            break;
                    }

                    // Protect and measurand indices are written one-based. If no case matches,
                    // izmIndex stays -1 and is written as 0.
                    stream.Write((byte)(protectIndex + 1));
                    stream.Write((byte)protItem.ProtectCallIzmType);
                    stream.Write((byte)(izmIndex + 1));
                }
            }
        }
    }
}
