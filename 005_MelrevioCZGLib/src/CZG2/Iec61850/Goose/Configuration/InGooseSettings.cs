/*
 * Holds the incoming GOOSE packet configuration of a CZG config as the component
 * IEC61850_GOOSE_IN, whose packets live in PacketSettings. The constructor picks the list class
 * from the owning config's LZG version, so the list exists before any packet is loaded or pasted.
 * PasteData rebuilds copied packets one by one, keeping only values that pass the packet
 * validators and inserting each packet at consecutive positions. CreateInGoosePacketSettings
 * prepares a new packet with the highest unused application id. Data entry type changes reach
 * subscribers through OnChangedDataTypeHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration 
{
    [Serializable]
    public class InGooseSettings : CzgComponent2
    {
        public override string ComponentName
        {
            get { return "IEC61850_GOOSE_IN"; }
        }

        
        public PacketSettingsList PacketSettings { get; private set; }


        public event EventHandler<CzgDataEntryChangedTypeEventArgs> ChangedDataTypeHandler;

        public void OnChangedDataTypeHandler(InGoosePacketDataEntry inGoosePacketDataEntry, CzgDataEntryChangedTypeEventArgs czgDataEntryChangedTypeEventArgs)
        {
            // Copying to a local means the null check and the call use the same delegate.
            var handler = this.ChangedDataTypeHandler;
            if (handler != null) handler(inGoosePacketDataEntry, czgDataEntryChangedTypeEventArgs);
        }
        				        

        public bool IsInImport { get; set; }

        public InGooseSettings(CzgConfig2 owner)
            : base(owner)
        {
            var packetSettings = owner.LZGConfig != null && owner.LZGConfig.LZGVersion >= (CZGVersion)"5.0.0.0"
                                     ? new PacketSettingsList_5000(this)
                                     : new PacketSettingsList(this);

            PacketSettings = packetSettings;
            RegisterChildEntity(packetSettings);
        }
        



        /// <summary>
        /// Returns the new packets in paste order. Each one is inserted at pasteIndex and the index
        /// then advances, so pasting three items at 2 fills positions 2, 3 and 4.
        /// </summary>
        public List<InGoosePacketSettings> PasteData(List<InGoosePacketSettings> pasteList, int pasteIndex, bool isBindingDataEntry = false
            , CzgDigitalBlockCircuit firstAssignedDigitalBlockCircuit = null)
        {
            var packetSettingsList = new List<InGoosePacketSettings>();
            foreach (var item in pasteList)
            {
                String err; //Error message out variable
                var settings = new InGoosePacketSettings(this, null);

                // The MAC is normalized only for validation by trimming, removing hyphens and
                // lowercasing, so "01-0C-CD-01-00-00" is checked as "010ccd010000" while the
                // original text is what gets stored.
                string textMacAddress = (item.MulticastMacAddress ?? "").Trim().Replace("-", "").ToLower();
                if (item.MulticastMacAddress != null && settings.ValidatingMulticastMacAddress(textMacAddress, out err, false))
                    settings.MulticastMacAddress = item.MulticastMacAddress;
                int iedId; //Parsed value IedId out variable
                // When the copied application id is rejected, candidates count down starting one
                // below LimitsList.Iec61850GooseInParams1.Max, with at most 100 validator calls.
                // iedId keeps whatever the last validation call left in it.
                if (!settings.ValidatingApplicationId(item.ApplicationId.ToString(), false, out err, out iedId, false))
                {
                    int currentTry = 0;
                    iedId = Convert.ToInt32(item.Owner.Owner.LZGConfig.LimitsList.Iec61850GooseInParams1.Max);
                    while (!settings.ValidatingApplicationId((--iedId).ToString(), false, out err, out iedId, false) &&
                           ++currentTry < 100) ;
                }
                settings.ApplicationId = iedId;
                // Control block name, GOOSE id and configuration version are copied only when
                // valid, otherwise the new settings keep their defaults. DataSetName and the VLAN,
                // encoding and no-data fields are copied without checks.
                if (settings.ValidatingControlBlockName(item.ControlBlockName, out err))
                    settings.ControlBlockName=item.ControlBlockName;
                settings.DataSetName = item.DataSetName;
                if (settings.ValidatingGooseId(item.GooseId, out err))
                    settings.GooseId = item.GooseId;

                int version; //Parsed value Version out variable
                if (settings.ValidatingGooseConfigurationVersion(item.GooseConfigurationVersion.ToString(), out err, out version))
                    settings.GooseConfigurationVersion = version;
                settings.VLanEnabled = item.VLanEnabled;
                settings.VLanID = item.VLanID;
                settings.FixedEncoding = item.FixedEncoding;
                settings.NoDataBehaviour = item.NoDataBehaviour;
                                             
                // The packet is inserted before its data entries are built, so entry binding below
                // runs on a packet that is already in the list.
                PacketSettings.Insert(pasteIndex, settings);
                
                foreach (var dataEntry in item.DataEntries)
                {
                    var inGoosePacketDataEntry = new InGoosePacketDataEntry(settings)
                        {
                            PacketName = dataEntry.PacketName,
                            DataType = dataEntry.DataType,
                            DefaultValue = dataEntry.DefaultValue
                        };
                    inGoosePacketDataEntry.GenerationId();
                    settings.DataEntries.Add(inGoosePacketDataEntry);

                    // Binding to firstAssignedDigitalBlockCircuit happens only when the caller
                    // requests it and the entry allows a block link. Both operands are evaluated,
                    // because & does not short-circuit.
                    if (inGoosePacketDataEntry.AllowedLinkToBlock &
                        isBindingDataEntry)
                    {
                        settings.DataEntries.BindingDataEntry(inGoosePacketDataEntry, null, firstAssignedDigitalBlockCircuit);
                    }
                }
                pasteIndex++;
                packetSettingsList.Add(settings);
            }
            return packetSettingsList;
        }

        
        /// <summary>
        /// Does not add the result to PacketSettings. The new settings' default ApplicationId
        /// bounds the search: ids from that value down to 1 are tried, and the first one no
        /// existing packet uses wins. With a default of 5 and packets using 5 and 4, the result is
        /// 3; if all are taken, FirstOrDefault yields 0.
        /// </summary>
        public InGoosePacketSettings CreateInGoosePacketSettings()
        {
            var settings = new InGoosePacketSettings(this.Owner.Iec61850Settings.InGooseSettings, this.Owner);
            settings.ApplicationId = Enumerable.Range(1, settings.ApplicationId)
                                      .Reverse()
                                      .FirstOrDefault(x => this.PacketSettings.All(p => p.ApplicationId != x));
            return settings;
        }

        /// <summary>
        /// The path of this component is just its Name.
        /// </summary>
        public override string GetPath()
        {
            return this.Name;
        }
    }
}
