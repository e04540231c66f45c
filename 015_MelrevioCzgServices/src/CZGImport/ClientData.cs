/*
 * Holds three public string fields, each starting empty rather than null.
 */
namespace Melrevio.CzgServices.CZGImport
{
    public class ClientData
    {
        public string Caption = string.Empty;
        public string Name = string.Empty;
        public string ProtectObject = string.Empty;
    }
}
