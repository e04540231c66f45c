/*
 * Binds an incoming GOOSE packet data entry to a registrator group. The constructor rejects a null
 * entry, sets the entry's back-reference to this event, takes the name and calls AcceptChanges.
 * GetPath appends the entry's path to the owner's path.
 */
using System;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    [Serializable]
    public class CzgGooseInRegistratorEvent2 : CzgRegistratorEvent2
    {
        #region PROPERTIES

        public InGoosePacketDataEntry DataEntry { get; private set; }

        #endregion PROPERTIES


        #region CONSTRUCTORS
        public CzgGooseInRegistratorEvent2(CzgRegistratorGroup2 owner,
            InGoosePacketDataEntry dataEntry)
            : base(owner)
        {

            DataEntry = dataEntry ??
                        throw new ArgumentNullException("dataEntry");

            DataEntry.RegistratratorEvent = this;
            Name = GetEventName(dataEntry);
            AcceptChanges();
        }
        #endregion CONSTRUCTORS

        #region METHODS

        /// <summary>
        /// The name is the entry's PacketName as it stands now; OnUpdate reads it again, so a
        /// renamed packet shows only after OnUpdate runs.
        /// </summary>
        private static String GetEventName(Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntry dataEntry)
        {
           return dataEntry.PacketName;
        }

        public void OnUpdate()
        {
            Name = GetEventName(DataEntry);
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + DataEntry.GetPath();
        }

        
        #endregion METHODS
    }
}
