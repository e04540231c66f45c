/*
 * Records which client a protection belongs to, with its index and group name.
 */
#region Using directives


#endregion

namespace Melrevio.CzgServices.CZGImport
{
    /// <summary>
    /// Информация о защите
    /// </summary>
    public class ProtectData
    {
        public string ClientName { get; set; }

        public int LzgProtectIndex { get; set; }

        public string ProtectGroupName { get; set; }

        /// <summary>
        /// Returns only ClientName, which is null until it is set.
        /// </summary>
        public override string ToString()
        {
            return ClientName;
        }
    }
}
