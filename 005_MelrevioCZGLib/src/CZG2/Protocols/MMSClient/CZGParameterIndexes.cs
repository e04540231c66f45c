namespace Melrevio.CZGLib.CZG2.Protocols.MMSClient
{
    /// <summary>
    /// Номера параметров строк, которые пишет клиент MMS. Строки таблицы переменных лежат в общей
    /// секции VariableTable (0, 1 - имя, 2 - тип, 3 - тип элемента, 4 - номер владельца, 5 - адрес,
    /// как у переменных МЭК 103 и вычисляемых величин); селекторы адреса и маска отчётов идут в
    /// MmsClientInst после 15 столбцов GetMmsClientInstTable, время буферизации - в MmsClientRcb
    /// после 18 столбцов GetMmsClientRcbTable.
    /// </summary>
    public static class CZGParameterIndexes
    {
        public enum MmsClientVarTableId
        {
            Name = 0,
            Library = 1,
            DataManagerID = 2,
            Address = 4,
            CodeAddress = 5
        }

        public enum MMSClient
        {
            RCBAddressSelector = 15,
            ReportEnableBitMask = 18
        }

        public enum MmsClientRcb
        {
            BufferTimeMs = 18
        }
    }
}
