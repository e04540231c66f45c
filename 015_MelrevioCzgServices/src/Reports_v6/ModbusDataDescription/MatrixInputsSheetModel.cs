/*
 * Holds the per-input data that MatrixInputsSheetGenerator writes, taken from a CzgConfig2 by
 * Initialize, which must run before any getter. Every getter takes a zero-based position in the
 * matrix input list, and each input's bit index equals that position. Word numbers, bit numbers
 * and Modbus addresses are derived from that index by division and remainder by 16. Base addresses
 * for the plain and OPC tables and the OPC block size come from ModBusAddresses.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class MatrixInputsSheetModel : ExcelReportSheetModel
    {
        private int _imosModBusAddress;
        private int _imosModBusAddressOpc;
        private CZGRegistratorGroup _imosRegistratioGroup;
        private List<ImosDescription> _imosDescriptionList;

        public int OpcServerImosBlockSize { get; private set; }

        public override string SheetName
        {
            get { return Resources.ModbusSheetName_ProtectionSignalsAndInputCi; }
        }

        public int MatrixInputCount { get; private set; }

        public int GetMatrixInputNumber(int matrixInputIndex)
        {
            return _imosDescriptionList[matrixInputIndex].Number;
        }

        public string GetMatrixInputFSAddress(int matrixInputIndex)
        {
            return _imosDescriptionList[matrixInputIndex].Imos.FSAddress;
        }

        public string GetMatrixInputName(int matrixInputIndex)
        {
            return _imosDescriptionList[matrixInputIndex].Imos.Name;
        }

        public int GetMatrixInputEventNumber(int matrixInputIndex)
        {
            return _imosDescriptionList[matrixInputIndex].ImosIndex;
        }

        public int GetMatrixInputEventWordNumber(int matrixInputIndex)
        {
            // Sixteen inputs per word, e.g. index 37 falls in word 2, and the method below gives
            // it bit 5.
            return _imosDescriptionList[matrixInputIndex].ImosIndex / 16;
        }

        public int GetMatrixInputEventBitNumberInWord(int matrixInputIndex)
        {
            return (_imosDescriptionList[matrixInputIndex].ImosIndex) % 16;
        }

        public string GetMatrixInputModBusAddress(int matrixInputIndex)
        {
            // Base address plus word number as four uppercase hex digits, culture-independent;
            // e.g. base 256 and index 37 give 256 + 2 = 258, written "0102".
            return string.Format(CultureInfo.InvariantCulture, "{0:X4}", _imosModBusAddress + _imosDescriptionList[matrixInputIndex].ImosIndex / 16);
        }

        public string GetMatrixInputModBusAddressOps(int matrixInputIndex)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:X4}", _imosModBusAddressOpc + _imosDescriptionList[matrixInputIndex].ImosIndex / 16);
        }

        /// <summary>
        /// Same sum as the hex form but unformatted, used by the generator to compute the PLC
        /// address column.
        /// </summary>
        public int GetMatrixInputModBusAddressToInt(int matrixInputIndex)
        {
            return _imosModBusAddress + _imosDescriptionList[matrixInputIndex].ImosIndex / 16;
        }

        public int GetMatrixInputModBusAddressToIntOps(int matrixInputIndex)
        {
            return _imosModBusAddressOpc + _imosDescriptionList[matrixInputIndex].ImosIndex / 16;
        }

        public string GetMatrixInputRegistration(int matrixInputIndex)
        {
            // A missing registrator event counts as not registered and gives "-".
            return CzgConfig.Matrix.ImosList[matrixInputIndex].RegistratorEvent?.RegistrationState.GetRegistration() == true ? "+" : "-";
        }

        public string GetRegistratorGroupName { get { return _imosRegistratioGroup.Name; } }

        public CzgConfig2 CzgConfig { get; private set; }

        public override void Initialize(CzgConfig2 czgConfig)
        {
            MatrixInputCount = czgConfig.Matrix.ImosList.Count;

            CzgConfig = czgConfig;

            // Looked up by the "IMOS" key; its Name is passed to the OPC table by the generator.
            _imosRegistratioGroup = czgConfig.Registrator["IMOS"];

            var modBusAddresses = ModBusAddresses.From(czgConfig);

            _imosModBusAddress = modBusAddresses.ImosAddress;
            _imosModBusAddressOpc = modBusAddresses.ImosAddressOpc;

            OpcServerImosBlockSize = modBusAddresses.OpcSizes.OpcServerImosBlockSize;

            _imosDescriptionList = new List<ImosDescription>();
            ReadOnlyCollection<CzgImos2> imosList = czgConfig.Matrix.ImosList;
            // Number is the one-based display number and ImosIndex the zero-based bit index; both
            // follow list order.
            for (int imosIndex = 0; imosIndex < imosList.Count; imosIndex++)
            {
                CzgImos2 imos = imosList[imosIndex];
                _imosDescriptionList.Add(new ImosDescription { Imos = imos, Number = imosIndex + 1, ImosIndex = imosIndex });
            }
        }

        private class ImosDescription
        {
            public int Number { get; set; }
            public int ImosIndex { get; set; }
            public CzgImos2 Imos { get; set; }
        }
    }
}
