/*
 * Represents one SMV address as a pair of a MAC address and an SMV stream ID, each kept in a CZG
 * parameter that the constructor creates. Equality and hashing use both values and ignore letter
 * case when they are set.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Blocks.SV
{
    /// <summary>
    /// Адрес, определяющий SMV.
    /// Состоит из MAC-адреса и ID потока передачи SMV.
    /// </summary>
    [Serializable]
    public class CzgSmvBlockAddressIdentifier : CZGElement<CzgSmvBlockAddressIdentifierList>
    {
        
        /// <summary>
        /// The properties read and write through these parameters, which exist only after the
        /// constructor has run.
        /// </summary>
        private ICzgParameter<string> MAC_Adress_Param { get; set; } 
        private ICzgParameter<string> SMV_ID_Param { get; set; }
        
        /// <summary>
        /// MAC-адрес потока пердачи SMV.
        /// </summary>
        public string MAC_Address
        {
            get { return GetCzgParameterValue(MAC_Adress_Param); }
            set { SetCzgParameterValue(MAC_Adress_Param, value); }
        }
        
        /// <summary>
        /// ID потока передачи SMV.
        /// </summary>
        public string SMV_ID
        {
            get { return GetCzgParameterValue(SMV_ID_Param); }
            set { SetCzgParameterValue(SMV_ID_Param, value); }
        }

        public CzgSmvBlockAddressIdentifier(CzgSmvBlockAddressIdentifierList owner)
            : base(owner)
        {
            MAC_Adress_Param = CreateCzgParameter<string>();
            SMV_ID_Param = CreateCzgParameter<string>();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CzgSmvBlockAddressIdentifier)) return false;

            var other = (CzgSmvBlockAddressIdentifier) obj;
            // When both of this object's values are non-null, the comparison ignores case, so
            // "01-0C" equals "01-0c"; if either value is null, exact ordinal == is used instead.
            if (MAC_Address != null && SMV_ID != null)
                return MAC_Address.Equals(other.MAC_Address, StringComparison.OrdinalIgnoreCase)
                       && SMV_ID.Equals(other.SMV_ID, StringComparison.OrdinalIgnoreCase);
            return MAC_Address == other.MAC_Address
                   && SMV_ID == other.SMV_ID;
        }

        public override int GetHashCode()
        {
            // Each value is hashed case-insensitively, so objects that compare equal ignoring case
            // share a hash, and a null adds 0: with both values null the result is (17*23)*23 =
            // 8993.
            int hash = 17;
            hash = hash * 23 + (MAC_Address != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(MAC_Address) : 0);
            hash = hash * 23 + (SMV_ID != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(SMV_ID) : 0);
            return hash;
        }
    }
}
