/*
 * Keeps the subscription logical nodes of the IEC 61850 model in step with the device
 * configuration: LGOS nodes follow the incoming GOOSE packet settings, and LSVS nodes follow the
 * sampled-value ASDUs of the SV sensor blocks. Each sync pass first removes surplus nodes from
 * _sys. It then finds or creates one LN per configured item through CreateLnInSys and adds the
 * data objects it needs through CreateDoInLn. Finally it writes the item name into St.dU and
 * builds the setSrcRef object references. CreateLnInSys stores the configuration object in the
 * node's Tag, and the LSVS pass later uses that Tag to decide which nodes to delete.
 */
using System;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public partial class ConfigIec61850Synchronizer
    {
        private void SyncLGOS()
        {
            var inGooseSettingsCount = _config.Iec61850Settings.InGooseSettings.PacketSettings.Count;
            // Trims LGOS nodes from the end when they outnumber the packet settings. For example,
            // 2 settings and 4 nodes remove the third and fourth in model order. With zero
            // settings, Skip(0) selects every LGOS node, so all of them are removed.
            if (inGooseSettingsCount <= 0 || inGooseSettingsCount < _sys.GetAllSubElements<LN>().Count(x => x.LnClass.Equals(LGOS)))
            {
                var removed = _sys.GetAllSubElements<LN>().Where(x => x.LnClass.Equals(LGOS)).Skip(inGooseSettingsCount).ToList();
                foreach (var lGOS in removed)
                {
                    _sys.RemoveElement(lGOS);
                }
            }

            if (_server == null || _sys == null) throw new NullReferenceException("_server");
            
            // The library template is passed to every create call so nodes and data objects follow
            // the LGOS type. It is null if the library holds no LGOS class.
            var lGOSLib = Melrevio.CZGLib.IEC61850Model.IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == LGOS);

            int i = 0;
            foreach (var goosePacketSettings in _config.Iec61850Settings.InGooseSettings.PacketSettings)
            {
                // i starts at 0, and CreateLnInSys adds 1 for non-LSVS classes, so the first
                // packet is matched as LGOS1 and the second as LGOS2. A missing node is built with
                // index 0 and appended.
                var dataRev = CreateLnInSys(LGOS, lGOSLib, LGOS, i++, goosePacketSettings);
                CreateDoInLn(dataRev, "RxConfRevNum", lGOSLib);
                CreateDoInLn(dataRev, "LastStNum", lGOSLib);

                var stDo = dataRev.GetAllSubElements<DO>().FirstOrDefault(x => x.Name.Equals("St"));
                // The presence check looks for an AttributeString named dU, but the write below
                // only happens if a dU of type AttributeUnicode255 exists.
                if (stDo.GetAllSubElements<AttributeString>().FirstOrDefault(x => x.Name.Equals("dU")) == null)
                    IEC61850StructureBuilder.AddDA(stDo, "dU");
                var dt255 = stDo.GetAllSubElements<AttributeUnicode255>().FirstOrDefault(x => x.Name.Equals("dU"));
                if (dt255 != null) dt255.Value = goosePacketSettings.Name;

                var objRef = dataRev.GetAllSubElements<AttributeObjRef>().FirstOrDefault(x => x.Name.Equals("setSrcRef"));
                var externalReference = goosePacketSettings.DataEntries.FirstOrDefault()?.ExternalReference;

                // Both IedName and LdInst are required, plus SrcLDInst or SrcCBName. For example,
                // IedName "IED1", LdInst "LD0", an empty SrcLDInst and SrcCBName "gcb01" give
                // "IED1LD0/LLN0.gcb01".
                if (objRef != null && externalReference != null && !string.IsNullOrWhiteSpace(externalReference.IedName) && !string.IsNullOrWhiteSpace(externalReference.LdInst) && (!string.IsNullOrWhiteSpace(externalReference.SrcLDInst) || !string.IsNullOrWhiteSpace(externalReference.SrcCBName)))
                    objRef.Value = string.Format("{0}{1}/LLN0.{2}", externalReference.IedName, string.IsNullOrWhiteSpace(externalReference.SrcLDInst) ? externalReference.LdInst : externalReference.SrcLDInst, externalReference.SrcCBName); ;
            }
        }

        private void SyncLSVS()
        {
            if (_config.IsMelrevio00())
                return;

            // Sorts by the numeric suffix after the SV name prefix, so suffixes 2 and 10 order as
            // 2 then 10 rather than by text. A suffix that is not a number makes double.Parse
            // throw.
            var lSVSAsduList = _config.BlockList.SVSensorBlocks.SelectMany(x => x.ASDUsOnOwnersAndReservs).OrderBy(x =>
                                                      double.Parse(x.NameOfAsdu.Substring(CzgFeaturesSv.PrefixSvNameLength), NumberStyles.Float,
                                                          CultureInfo.InvariantCulture)).ToList();

            var lSVSOnSys = _sys.GetAllSubElements<LN>().Where(x => x.LnClass.Equals(LSVS)).ToList();
            
            foreach (var lSVOnSys in lSVSOnSys)
            {
                // The Tag is compared with the current ASDU objects, so any node whose Tag is not
                // one of them, including untagged nodes, is removed.
                if (!lSVSAsduList.Contains(lSVOnSys.Tag))
                {
                    _sys.RemoveElement(lSVOnSys);
                }
            }

            var lSVSLib = Melrevio.CZGLib.IEC61850Model.IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == LSVS);

            LN lSVSOwnerPrevious = null;
            var insertIndex = 0;
            foreach (var asduBlock in lSVSAsduList)
            {
                // insertIndex becomes the position just after the node created in the previous
                // iteration, counted among the AnyLN elements of _sys. The value carries over to
                // later iterations until it is recomputed.
                if (lSVSOwnerPrevious != null && asduBlock.IsReservationSV)
                    insertIndex = _sys.GetElements<AnyLN>().ToList().IndexOf(lSVSOwnerPrevious) + 1;

                // The suffix is parsed again and truncated to int for the call below. LSVS lookups
                // use this index without adding 1, so suffix 3 matches a name ending in 3.
                var index = double.Parse(asduBlock.NameOfAsdu.Substring(CzgFeaturesSv.PrefixSvNameLength), CultureInfo.InvariantCulture);

                // ASDUs without an owner are appended without a prefix. Those with an owner get
                // LSVSPrefix and are inserted at insertIndex.
                lSVSOwnerPrevious = asduBlock.OwnerReservationSv == null ?
                                        CreateLnInSys(LSVS, lSVSLib, LSVS, (int)index, asduBlock) :
                                        CreateLnInSys(LSVS, lSVSLib, LSVS, (int)index, asduBlock, LSVSPrefix, insertIndex);

                var lSVS = lSVSOwnerPrevious;

                CreateDoInLn(lSVS, "RxConfRevNum", lSVSLib);
                DO redLSVS = null;

                var svCBRef = lSVS.GetAllSubElements<DO>().FirstOrDefault(x => x.Name.Equals("SvCBRef"));

                // Only reservation ASDUs get ActStrm, PairNum and RedSvCBRef. Otherwise redLSVS
                // stays null and the redundant-reference block below is skipped.
                if (asduBlock.IsReservationSV)
                {
                    CreateDoInLn(lSVS, "ActStrm", lSVSLib);
                    CreateDoInLn(lSVS, "PairNum", lSVSLib);
                    redLSVS = CreateDoInLn(lSVS, "RedSvCBRef", lSVSLib);
                }

                var stDo = lSVS.GetAllSubElements<DO>().FirstOrDefault(x => x.Name.Equals("St"));
                // dU is created when missing, so the cast and write that follow find it and set it
                // to the ASDU name.
                if (stDo.GetAllSubElements<AttributeString>().FirstOrDefault(x => x.Name.Equals("dU")) == null)
                    IEC61850StructureBuilder.AddDA(stDo, "dU");
                ((ValueAttribute<string>)stDo.GetAllSubElements<AttributeString>().FirstOrDefault(x => x.Name.Equals("dU"))).Value = asduBlock.NameOfAsdu;

                var externalReference = asduBlock.ExternalReferences.FirstOrDefault();
                var objRef = svCBRef.GetAllSubElements<AttributeObjRef>().FirstOrDefault(x => x.Name.Equals("setSrcRef"));
                if (objRef != null && externalReference != null && !string.IsNullOrWhiteSpace(externalReference.IedName) && !string.IsNullOrWhiteSpace(externalReference.LdInst) && (!string.IsNullOrWhiteSpace(externalReference.SrcLDInst) || !string.IsNullOrWhiteSpace(externalReference.SrcCBName)))
                {
                    objRef.Value = string.Format("{0}{1}/LLN0.{2}", externalReference.IedName, string.IsNullOrWhiteSpace(externalReference.SrcLDInst) ? externalReference.LdInst : externalReference.SrcLDInst, externalReference.SrcCBName);
                }

                if (redLSVS != null)
                {
                    // The redundant reference comes from the paired stream: the child reservation
                    // first, otherwise the owner.
                    externalReference = asduBlock.ChildReservationSv != null ? asduBlock.ChildReservationSv.ExternalReferences.FirstOrDefault() :
                                        asduBlock.OwnerReservationSv != null ? asduBlock.OwnerReservationSv.ExternalReferences.FirstOrDefault() : null;
                    objRef = redLSVS.GetAllSubElements<AttributeObjRef>().FirstOrDefault(x => x.Name.Equals("setSrcRef"));
                    if (objRef != null && externalReference != null && !string.IsNullOrWhiteSpace(externalReference.IedName) && !string.IsNullOrWhiteSpace(externalReference.LdInst) && (!string.IsNullOrWhiteSpace(externalReference.SrcLDInst) || !string.IsNullOrWhiteSpace(externalReference.SrcCBName)))
                    {
                        objRef.Value = string.Format("{0}{1}/LLN0.{2}", externalReference.IedName, string.IsNullOrWhiteSpace(externalReference.SrcLDInst) ? externalReference.LdInst : externalReference.SrcLDInst, externalReference.SrcCBName);
                    }  
                }
            }
        }

        /// <summary>
        /// Creates a node from the library type with an empty prefix and index 0 and adds it to ld.
        /// There is no lookup for an existing node, so each call adds a new one, and null is
        /// returned if the builder result is not an LN.
        /// </summary>
        private LN CreateLnInLd(LogicalDevice ld, string type)
        {
            var lnType = Melrevio.CZGLib.IEC61850Model.IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass.Equals(type));
            var ln = IEC61850StructureBuilder.CreateLN(ld, lnType, "", 0) as LN;

            if (ln != null) ld.AddElement(ln);

            return ln;
        }

        /// <summary>
        /// Finds an existing node of this class and creates one if none is found. The node is
        /// reused when name is blank, when its name is prefix+name+(index+1), when it has no prefix
        /// and its name is name+(index+1), or when its Tag matches. LSVS nodes use index in place
        /// of index+1.
        /// </summary>
        private LN CreateLnInSys(string type, Lib61850LNodeType nodeType = null, string name = "", int index = -1, object tag = null, string prefix = "", int insertIndex = 0)
        {
            bool isNotPrefix = string.IsNullOrEmpty(prefix);

            var lnType = nodeType ?? Melrevio.CZGLib.IEC61850Model.IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass.Equals(type));
            // Non-LSVS names carry index+1, while LSVS names carry index itself. For example,
            // index 0 looks up LGOS1 but LSVS0.
            var lookupIndex = lnType?.LnClass == LSVS ? index : index + 1;

            // A blank name matches the first node of the class. The Tag test uses reference
            // equality because both operands are object.
            var ln = _sys.GetAllSubElements<LN>().FirstOrDefault(x =>
                x.LnClass.Equals(type) &&
                (string.IsNullOrWhiteSpace(name) ||
                x.Name?.Equals($"{prefix + name}{lookupIndex}") == true ||
                isNotPrefix && x.Name?.Equals($"{name}{lookupIndex}") == true ||
                x.Tag == tag));

            if (ln == null)
            {
                // LSVS nodes keep the caller's index. For other classes, no prefix gives index 0
                // and a prefix gives index+1 (2 becomes 3), which matches the lookup name.
                if (lnType?.LnClass == LSVS)
                {
                    ln = IEC61850StructureBuilder.CreateLN(_sys, lnType, prefix, index) as LN;
                }
                else
                {
                    ln = isNotPrefix ? IEC61850StructureBuilder.CreateLN(_sys, lnType, prefix, 0) as LN :
                        IEC61850StructureBuilder.CreateLN(_sys, lnType, prefix, ++index) as LN;
                }

                if (ln != null)
                {
                    // Prefixed nodes are inserted at insertIndex so they sit at the position the
                    // caller chose. All others are appended.
                    if (isNotPrefix)
                        _sys.AddElement(ln);
                    else
                        _sys.InsertElement(ln, insertIndex);
                }
            }
            else
            {
                // A found LSVS node has its properties updated from the type, prefix and index.
                // Found nodes of other classes are left as they are.
                if (lnType?.LnClass == LSVS)
                    IEC61850StructureBuilder.UpdatePropertyLN(ln, lnType, prefix, index);
            }

            // The Tag is overwritten on every call, including for found nodes, so the node is
            // linked to the current configuration object.
            ln.Tag = tag;

            return ln;
        }

        /// <summary>
        /// Matches a data object by Name and, when none exists, builds one from the DO type of that
        /// name in nodeType. The containment check then returns a data object already inside ln and
        /// attaches a new one, so nothing is added twice.
        /// </summary>
        private DO CreateDoInLn(LN ln, string name, Lib61850LNodeType nodeType)
        {
            var curDO = ln.GetAllSubElements<DO>().FirstOrDefault(x => x.Name.Equals(name));
            if (curDO == null)
            {
                curDO = IEC61850StructureBuilder.CreateDO(ln, nodeType?.GetDoTypeByName(name));
            }

            if (ln.GetAllSubElements().FirstOrDefault(x => x.Equals(curDO)) != null) return curDO;

            ln.AddElement(curDO);

            return curDO;
        }

        /// <summary>
        /// This variant matches by DoClassName and resolves the library type from the node's own
        /// LnClass. Creation and attachment work as in the overload above.
        /// </summary>
        private DO CreateDoInLn(LN ln, string doClassName)
        {
            var lnType = Melrevio.CZGLib.IEC61850Model.IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == ln.LnClass);
            var curDO = ln.GetAllSubElements<DO>().FirstOrDefault(x => x.DoClassName.Equals(doClassName));
            if (curDO == null)
            {
                curDO = IEC61850StructureBuilder.CreateDO(ln, lnType?.GetDoTypeByName(doClassName));
            }

            if (ln.GetAllSubElements().FirstOrDefault(x => x.Equals(curDO)) != null) return curDO;

            ln.AddElement(curDO);

            return curDO;
        }
    }
}
