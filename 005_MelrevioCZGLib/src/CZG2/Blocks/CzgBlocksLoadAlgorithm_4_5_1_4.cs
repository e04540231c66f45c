/*
 * Loads sampled value input block settings when the config is of the CP SV kind, and otherwise
 * leaves the whole job to the base loader. Each element key in the section is either a block-wide
 * setting, which is handled and skipped, or a new ASDU that is built from its positional
 * parameters. An ASDU marked for reservation also gets a reserve ASDU. The base loader still runs
 * after the loop.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using ETAL;
    using LZG2.Blocks.SV;
    using SV;

    internal class CzgBlocksLoadAlgorithm_4_5_1_4 : CzgBlocksLoadAlgorithm_4_5_1_3
    {
        #region Methods

        protected override void LoadSVSensorBlockParams(IETALSectionReader section, CzgSvBlock sensorBlockSMV)
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(sensorBlockSMV);

            // The config is required for the version check, for the packet age limit and for the
            // interface list.
            if (config == null)
                throw new NullReferenceException("czg");

            if (!config.IsCpSvVersion())
            {
                base.LoadSVSensorBlockParams(section, sensorBlockSMV);
            }
            else
            {
                // Existing ASDUs are cleared, so the block is rebuilt only from the section.
                sensorBlockSMV.Clear();

                foreach (var elementKey in section.GetElementsKeys())
                {
                    // Keys are compared after trimming, but the element is still looked up by its
                    // raw key.
                    var tmpName = elementKey.Trim();
                    var elementReader = section.Element(elementKey);

                    if (tmpName == CzgFeaturesSv.PacketTtlLoadSave)
                    {
                        config.Soft.SmvPackageAgeLimit = elementReader.ParameterAsInt(0);
                        continue;
                    }

                    if (elementKey.Trim() == CzgFeaturesSv.DataSetLoadSave)
                    {
                        var side = 0;

                        foreach (var asdu in sensorBlockSMV.ASDUsOwners)
                        {
                            // Parameter positions follow the order of ASDUsOwners, so the first
                            // owner reads parameter 0, the second reads parameter 1, and so on.
                            var dataSetType = (SVDataSetType)elementReader.ParameterAsInt(side);

                            // An undefined data set value stops the load with an exception.
                            if (!Enum.IsDefined(typeof(SVDataSetType), dataSetType))
                                throw new InvalidEnumArgumentException("dataSet");

                            side++;
                            asdu.DataSetType = dataSetType;

                            // A reserve ASDU copies the data set type of its main ASDU.
                            if (asdu.ChildReservationSv != null)
                                asdu.ChildReservationSv.DataSetType = dataSetType;
                        }

                        continue;
                    }

                    if (tmpName == CzgFeaturesSv.ControlBlockLoadSave)
                    {
                        var side = 0;

                        // These loops run over the ASDUs that exist at this point, so they cover
                        // only ASDUs whose elements came earlier in the key order.
                        foreach (var asdu in sensorBlockSMV.ASDUs)
                        {
                            var controlBlock = elementReader.ParameterAsString(side);
                            side++;
                            asdu.ControlBlock = controlBlock;
                        }

                        continue;
                    }

                    if (tmpName == "SV_VIRTUAL_COUNT")
                    {
                        sensorBlockSMV.VirtualBlocksOnLoadingFromCzgCount = elementReader.ParameterAsInt(0);
                        continue;
                    }

                    if (tmpName == CzgFeaturesSv.AsduNameLoadSave)
                    {
                        var side = 0;

                        foreach (var asdu in sensorBlockSMV.ASDUs)
                            asdu.NameOfAsdu = elementReader.ParameterAsString(side++);

                        continue;
                    }

                    if (tmpName == "SV_ETHERNET_ID")
                    {
                        var czgInterfaces = config.InterfaceList.Where((x) => x.IsSmvInputBlock).ToArray();
                        // The stored value counts from 1 among interfaces flagged as SMV input
                        // blocks. A stored 0 or a value past the end makes the array index fail.
                        sensorBlockSMV.EhtInterface = czgInterfaces[elementReader.ParameterAsInt(0) - 1];
                        continue;
                    }

                    // Any key not matched above creates a new ASDU.
                    var sm = new CzgSvBlockASDU(sensorBlockSMV);
                    sensorBlockSMV.AddASDU(sm);
                    var macaddress = elementReader.ParameterAsString(0);
                    // The MAC address must match an existing identifier, and otherwise the load
                    // throws. The matched identifier object then gets its SMV_ID overwritten from
                    // parameter 1.
                    sm.SVID = sensorBlockSMV.Owner.Owner.SmvBlockAddressIdentifiers.FirstOrDefault(x => x.MAC_Address == macaddress);

                    if (sm.SVID == null)
                        throw new NullReferenceException("SVID");

                    sm.SVID.MAC_Address = macaddress;
                    sm.SVID.SMV_ID = elementReader.ParameterAsString(1);
                    var appid = elementReader.ParameterAsInt(2);
                    sm.AppIdDec = appid;
                    // The hex form has four digits, so 255 becomes "00FF" and 4096 becomes "1000".
                    sm.AppIdHex = appid.ToString("X4");
                    var sliceFreq = elementReader.ParameterAsInt(3);
                    // A stored frequency of 0 is loaded as 1.
                    sm.SliceFrequency = sliceFreq == 0 ? 1 : sliceFreq;
                    sm.SVConfigVersion = (UInt32)elementReader.ParameterAsInt(4);
                    sm.EnableVlan = elementReader.ParameterAsBool(5);
                    sm.IdVlan = elementReader.ParameterAsInt(6);
                    sm.DelayReturnToMainStream = elementReader.ParameterAsInt(7);
                    // Parameter 8 is not read here.
                    sm.CurrentMask = (UInt16)elementReader.ParameterAsInt(9);
                    sm.VoltageMask = (UInt16)elementReader.ParameterAsInt(10);
                    sm.TypeChannelMaskEnable = (UInt16)elementReader.ParameterAsInt(11);
                    sm.TypeChannelMask = (UInt16)elementReader.ParameterAsInt(12);
                    sm.FilterChannelMask = elementReader.ParameterAsUInt(13);
                    sm.ChainsUseSensorMask = (UInt16)elementReader.ParameterAsInt(14);
                    sm.LsbI = elementReader.ParameterAsInt(15);
                    sm.LsbU = elementReader.ParameterAsInt(16);
                    // Parameters 18 to 23 describe the reserve stream and are read only when this
                    // flag is set.
                    sm.IsReservationSV = elementReader.ParameterAsBool(17);

                    if (sm.IsReservationSV)
                    {
                        // The reserve ASDU is created with the main ASDU as its parent.
                        var smReserv = new CzgSvBlockASDU(sm);
                        sensorBlockSMV.AddASDU(smReserv);
                        var svId = sensorBlockSMV.Owner.Owner.SmvBlockAddressIdentifiers.FirstOrDefault(x => x.MAC_Address == elementReader.ParameterAsString(18));

                        if (svId == null)
                            throw new NullReferenceException("svId");

                        smReserv.SVID = svId;
                        // Parameter 19 is not read. The reserve stream's application id comes from
                        // parameter 20.
                        appid = elementReader.ParameterAsInt(20);
                        smReserv.AppIdDec = appid;
                        smReserv.AppIdHex = appid.ToString("X4");
                        smReserv.SVConfigVersion = (UInt32)elementReader.ParameterAsInt(21);
                        smReserv.EnableVlan = elementReader.ParameterAsBool(22);
                        smReserv.IdVlan = elementReader.ParameterAsInt(23);
                    }
                }

                // The base loader runs after the elements have been parsed.
                base.LoadSVSensorBlockParams(section, sensorBlockSMV);
            }
        }

        #endregion
    }
}
