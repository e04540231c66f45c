/*
 * Plain mutable struct of eight int size fields with no behaviour. Being a struct, it is copied on
 * assignment, so changing a copy leaves the original untouched.
 */
namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    /// <summary>
    /// Структура с размерами конфигурации (внутренние переменные конфигератора).
    /// </summary>
    public struct OpcDataSizes
    {
        public int OpcServerDateTimeBlockSize;
        public int OpcServerImosBlockSize;
        public int OpcServerInOutZaBlockSize;
        public int OpcServerInOutZaUstSize;
        public int OpcServerOutMatrSize;
        public int OpcServerPswSize;
        public int OpcServerPrcBlockSize;
        public int OpcServerDspStateFlagsSize;
    }
}
