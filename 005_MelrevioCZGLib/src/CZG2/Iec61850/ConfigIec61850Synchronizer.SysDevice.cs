/*
 * Builds or updates the SYS logical device of the IEC 61850 model from the device configuration.
 * CreateLogicalDeviceSYS finds or adds the "SYS" device and stores it in _sys. It then binds LN0
 * status attributes to a matched Imos entry and sets a control model. SyncLPHD reads _sys and
 * returns when it is null, so it has to run after CreateLogicalDeviceSYS. It creates the LPHD node
 * and links its reset status. It then sizes the I/O unit data objects through SyncBlocks from
 * counts of configured module blocks, and fills the nameplate through SettAttributeValue, whose
 * ref flag decides whether a vendor value is written.
 */
using IEC61850TreeModel.Classes;
namespace Melrevio.CZGLib.CZG2.Iec61850
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.Properties;
    using static IEC61850.CidEnums;
    using static IEC61850TreeModel.Classes.IEC61850Project.IEC61850StructureBuilder;
    using IEC61850TreeModel.Classes.IEC61850Project;
    using IEC61850TreeModel.Classes;
    using IEC61850TreeModel.Enums;
    using LN = IEC61850TreeModel.Classes.IEC61850Project.LN;
    using LzgBlocks = Melrevio.CZGLib.LZG2.Blocks;

    public partial class ConfigIec61850Synchronizer
    {
        /// <summary>
        /// Returns early, with _sys already set, when the device has no LN0 node. No Imos binding
        /// or control model change happens in that case.
        /// </summary>
        private void CreateLogicalDeviceSYS()
        {
            // Precondition: _server must be set. Otherwise a NullReferenceException carrying the
            // field name is thrown.
            if (_server == null)
                throw new NullReferenceException(nameof(_server));
            _sys = _server?.GetElements<LogicalDevice>().FirstOrDefault(x => x.Name == "SYS");

            if (_sys == null)
            {
                // The lookup is repeated after adding, so _sys refers to the element now present
                // in the server tree. If nothing named "SYS" appears, _sys stays null and the next
                // check returns.
                AddElementByType(_server, Node61850Type.LD, "SYS", 1);
                _sys = _server?.GetElements<LogicalDevice>().FirstOrDefault(x => x.Name == "SYS");
            }

            if (_sys?.Ln0Node == null)
                return;

            var sys = _sys;

            // The Imos entry is matched by name against a resource string, ignoring case. When
            // none matches, existing LocKey and Loc links are left as they are and nothing is
            // removed.
            var local = _config.Matrix.ImosList.FirstOrDefault(x =>
                string.Equals(x.Name, Resources.ConfigIec61850Synchronizer_CreateLogicalDeviceSYS_Local_control,
                    StringComparison.InvariantCultureIgnoreCase));
            if (local != null)
            {
                var locKey = sys?.Ln0Node?.GetAllSubElements<DO>().FirstOrDefault(x => x.Name == "LocKey");
                var stVal = locKey?.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.IsStVal);
                if (stVal != null)
                {
                    // An existing link is found by reference equality with the stVal attribute. If
                    // there is none, a new Signal is added to LN0, so repeated runs do not
                    // duplicate links.
                    var link = sys?.Ln0Node?.SignalsContainer?.GetAllSubElements<LinkPrivate>().FirstOrDefault(x => x.Attribute == stVal);
                    if (link == null)
                    {
                        link = new Signal { AttrType = AttrType.stVal, Attribute = stVal };
                        sys.Ln0Node.AddElement(link);
                    }

                    // Type and value are rewritten only when the link points elsewhere, so an
                    // already correct link is left unchanged.
                    if (link.ObjectValue != local)
                    {
                        link.Type = ObjectTypesEnum.Imos;
                        link.ObjectValue = local;
                    }
                }

                // Loc gets the same treatment as LocKey, and both stVal links end up pointing at
                // the same Imos entry.
                var locSta = sys?.Ln0Node?.GetAllSubElements<DO>().FirstOrDefault(x => x.Name == "Loc");
                var stValLoc = locSta?.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.IsStVal);
                if (stValLoc != null)
                {
                    var link = sys?.Ln0Node?.SignalsContainer?.GetAllSubElements<LinkPrivate>().FirstOrDefault(x => x.Attribute == stValLoc);
                    if (link == null)
                    {
                        link = new Signal { AttrType = AttrType.stVal, Attribute = stValLoc };
                        sys.Ln0Node.AddElement(link);
                    }

                    if (link.ObjectValue != local)
                    {
                        link.Type = ObjectTypesEnum.Imos;
                        link.ObjectValue = local;
                    }
                }
            }

            // This runs whether or not a local-control entry was found. The LocSta ctlModel string
            // is taken from the lookup for directWithNormalSecurity.
            var locStat = sys?.Ln0Node?.GetAllSubElements<DO>().FirstOrDefault(x => x.Name == "LocSta");
            var ctlModel = locStat?.GetAllSubElements<EDAttribute>().FirstOrDefault(x => x.IsCtlModel);
            if (ctlModel != null)
                ctlModel.Value = CtlModelStringValues[CtlModelValues.directWithNormalSecurity];
        }

        private void SyncLPHD()
        {
            if (_sys == null)
                return;
            // This is null when the library or its LN types are absent. It is still passed on, and
            // inside SyncBlocks a null type gives a null DO class to match on.
            var lNodeType = Melrevio.CZGLib.IEC61850Model.IEDContainer.Library?.LnTypes?.FirstOrDefault(x => x.LnClass == LPHD);
            var lphdLn = CreateLnInSys(LPHD, lNodeType);
            if (lphdLn == null)
                return;
            CreateDoInLn(lphdLn, "OutOv", lNodeType);
            CreateDoInLn(lphdLn, "InOv", lNodeType);
            CreateDoInLn(lphdLn, "OpTmh", lNodeType);

            // Like the local-control entry, the reset module is matched by resource name, ignoring
            // case. With no match, any existing RsStat link is left untouched.
            var resetModule = _config.Matrix.ImosList.FirstOrDefault(x =>
                string.Equals(x.Name, Resources.ConfigIec61850Synchronizer_SyncLPHD_Reset,
                    StringComparison.InvariantCultureIgnoreCase));
            if (resetModule != null)
            {
                var rsStat = lphdLn.GetAllSubElements<DO>().FirstOrDefault(x => x.Name == "RsStat");
                var stVal = rsStat?.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.IsStVal);
                // When a reset module exists but RsStat has no stVal, only the reset link is skipped.
                // The Sim control model, the I/O unit entries and the nameplate are still synced.
                if (stVal != null)
                {
                    var link = lphdLn.SignalsContainer?.GetAllSubElements<LinkPrivate>().FirstOrDefault(x => x.Attribute == stVal);
                    if (link == null)
                    {
                        link = new Signal
                        {
                            AttrType = AttrType.stVal,
                            Attribute = stVal,
                        };
                        lphdLn.AddElement(link);
                    }

                    if (link.ObjectValue != resetModule)
                    {
                        link.Type = ObjectTypesEnum.Imos;
                        link.ObjectValue = resetModule;
                    }
                }
            }

            var simulation = lphdLn.GetAllSubElements<DO>().FirstOrDefault(x => x.Name == "Sim");
            var ctlModel = simulation?.GetAllSubElements<EDAttribute>().FirstOrDefault(x => x.IsCtlModel);
            if (ctlModel != null)
                ctlModel.Value = CtlModelStringValues[CtlModelValues.directWithNormalSecurity];

            // Example: three binary input, one in/out and two binary output blocks give six
            // DIOunitSt objects.
            var countDioModules = _config.BlockList.Count(x => x.LzgBlock.BlockType == LzgBlocks.LzgBlockType2.Module_BinaryInput
                                                    || x.LzgBlock.BlockType == LzgBlocks.LzgBlockType2.Module_BinaryInOut
                                                    || x.LzgBlock.BlockType == LzgBlocks.LzgBlockType2.Module_BinaryOutput);
            SyncBlocks(lphdLn, "DIOunitSt", countDioModules, lNodeType);
            var countAioModules = _config.BlockList.Count(x => x.LzgBlock.BlockType == LzgBlocks.LzgBlockType2.Module_AnalogInput ||
                                                               x.LzgBlock.BlockType == LzgBlocks.LzgBlockType2.Module_SmvInput);
            // Blocks in the wave-fault list are counted separately and added. For example, two
            // analog and one SMV block plus one wave block give four AIunitSt objects.
            var waveAioRelModules = _config.BlockList.WaveFaultIzmerBlocks.Count(x => x.LzgBlock.BlockType == LzgBlocks.LzgBlockType2.Module_AnalogInput ||
                                                x.LzgBlock.BlockType == LzgBlocks.LzgBlockType2.Module_AnalogInput_Twfl);
            SyncBlocks(lphdLn, "AIunitSt", countAioModules + waveAioRelModules, lNodeType);

            // At most one AuxIOUnitSt exists, present only when an indication block is configured.
            var auxModules = _config.BlockList.IndicationBlock == null ? 0 : 1;
            SyncBlocks(lphdLn, "AuxIOUnitSt", auxModules, lNodeType);

            var phyNam = lphdLn.GetAllSubElements<DO>().FirstOrDefault(x => x.Name == "PhyNam");
            if (phyNam != null)
            {
                // The flag starts true, and SettAttributeValue clears it whenever it removes an
                // existing attribute because its value is empty. The vendor value is then written
                // only if no such removal happened in this pass.
                var needVendor = true;

                // hwRev comes from the first additional-information entry whose Atrib61850IEC is
                // 2. Without one the value is empty, which removes hwRev.
                var additional = _config.AdditionalInformationList.FirstOrDefault(x => x.Atrib61850IEC == 2);
                var value = additional != null ? additional.ParameterValue : string.Empty;
                SettAttributeValue(phyNam, "hwRev", value, ref needVendor);

                // swRev is only created when it is missing, and its value is never set here.
                var attribute = phyNam.GetAllSubElements<AttributeString>().FirstOrDefault(x => x.Name == "swRev");
                if (attribute == null)
                    AddDA(phyNam, "swRev");

                SettAttributeValue(phyNam, "serNum", _config.Client.Num.ToString(CultureInfo.CurrentCulture), ref needVendor);
                SettAttributeValue(phyNam, "model", _config.Client.Name, ref needVendor);
                SettAttributeValue(phyNam, "location", _config.Client.DeliveryName, ref needVendor);
                // The value is taken from the parameter at index 5 only when more than five
                // parameters exist. If Iec61850 is null, the lifted comparison is false and the
                // empty string removes "name".
                var namplIEd = _config.EthernetProtocols.Iec61850?.AdditionalParameters.Count > 5 ?
                                _config.EthernetProtocols.Iec61850?.AdditionalParameters[5].Value.ToString() :
                                string.Empty;
                SettAttributeValue(phyNam, "name", namplIEd, ref needVendor);
                SettAttributeValue(phyNam, "owner", _config.Client.SubElEnIndustry, ref needVendor);
                SettAttributeValue(phyNam, "ePSName", _config.Client.TerEnSystem, ref needVendor);

                var vendor = phyNam.GetAllSubElements<AttributeString>().FirstOrDefault(x => x.Name == "vendor");
                // With needVendor false the vendor attribute is kept but emptied rather than
                // removed.
                if (vendor != null)
                    vendor.Value = needVendor ? "SYBENOR" : string.Empty;
            }
        }

        /// <summary>
        /// For a null or empty value, an existing attribute is removed and needVendor is cleared.
        /// If the attribute is already absent, the flag is left unchanged. For any other value, the
        /// attribute is added when missing, then looked up again so the newly added one receives
        /// the value.
        /// </summary>
        private void SettAttributeValue(DO phyNam, string attributeName, string value, ref bool needVendor)
        {
            var attribute = phyNam.GetAllSubElements<AttributeString>().FirstOrDefault(x => x.Name == attributeName);
            if (string.IsNullOrEmpty(value))
            {
                if (attribute != null)
                {
                    attribute.Remove();
                    needVendor = false;
                }
            }
            else
            {
                if (attribute == null)
                    AddDA(phyNam, attributeName);
                attribute = phyNam.GetAllSubElements<AttributeString>().FirstOrDefault(x => x.Name == attributeName);
                if (attribute != null) attribute.Value = value;
            }
        }

        /// <summary>
        /// Makes the number of DOs whose class matches DoType equal ioBlocksCount, keeping the
        /// earliest ones and giving each a dU attribute. Example: five existing and a count of
        /// three removes indices 4 and 3, while a count of seven creates two more.
        /// </summary>
        private static void SyncBlocks(LN ln, string DoType, int ioBlocksCount, Lib61850LNodeType nt)
        {
            var doType = nt?.GetDoTypeByName(DoType);
            var elementsEnumerable = ln.GetAllSubElements<DO>().Where(x => x.DoClass == doType);
            // The query is materialized first, so removing elements does not disturb enumeration
            // and indices stay stable.
            DO[] dos = elementsEnumerable as DO[] ?? elementsEnumerable.ToArray();

            // Trimming runs from the end, so the surviving DOs are the first ones found.
            for (var i = dos.Length - 1; i >= ioBlocksCount; i--)
                dos[i].Remove();

            for (var i = 0; i < ioBlocksCount; i++)
            {
                DO dO = null;
                if (i < dos.Length)
                {
                    dO = dos[i];
                }
                else
                {
                    dO = CreateDO(ln, doType);
                    if (dO != null) ln.AddElement(dO);

                }

                // Existing and newly created DOs alike get a dU attribute when they lack one.
                var du = dO?.SubElements.OfType<Attribute61850>()
                    .FirstOrDefault(x => x.Name == "dU");
                if (du == null)
                    AddDA(dO, "dU");
            }

            // When the count is zero, the dU attribute is also removed from the first DO found
            // before trimming, if it has one.
            if (ioBlocksCount != 0) return;
            {
                var dO = dos.FirstOrDefault();
                if (dO == null) return;
                var du = dO.SubElements.OfType<Attribute61850>()
                    .FirstOrDefault(x => x.Name == "dU");
                if (du == null) return;
                du.Remove();
            }
        }
    }
}
