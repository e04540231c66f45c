/*
 * Keeps the IEC 61850 logical nodes of classes IHMI, ILED and IHND in _sys in line with the
 * configuration: the indication block, the electronic key list, the e-switch key blocks and the
 * matrix outputs. Each method removes every node of its class when the blocks it depends on are
 * absent. Otherwise it trims surplus nodes and calls CreateLnInSys for each wanted node. It then
 * ties a data attribute to a configuration object through a Signal link, reusing any link already
 * on that attribute and only re-pointing its ObjectValue.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.Properties;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;

#pragma warning disable 1591

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public partial class ConfigIec61850Synchronizer
    {
        #region Private Methods

        /// <summary>
        /// Ties the Loc and LocKey boolean attributes of one IHMI node to the matrix output whose
        /// name equals the local-control resource string.
        /// </summary>
        private void SyncIHMI()
        {
            if (_config.BlockList.IndicationBlock == null)
            {
                foreach (LN ln in _sys.GetAllSubElements<LN>().Where(x => x.LnClass.Equals(IHMI)).ToList())
                    _sys.RemoveElement(ln);
            }
            else
            {
                if(_server == null || _sys == null) throw new NullReferenceException(nameof(_server));

                Lib61850LNodeType lNodeTypeIhmi = IEC61850Model.IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == IHMI);
                // The instance name is the class text with "1" appended, so there is one IHMI node
                // at most.
                LN ln14 = CreateLnInSys(IHMI, lNodeTypeIhmi, string.Format("{0}1",IHMI), -1);
                CzgImos2 imos2 = _config.Matrix.ImosList.FirstOrDefault(x => x.Name.Equals(Resources.CZGConfigConverter_ConvertTo_4_5_0_8_Local_control));
                AttributeBool attribLoc = ln14.GetAllSubElements<AttributeBool>()?
                    .FirstOrDefault(x => x.Parent.Name.Equals("Loc"));
                LinkPrivate link = ln14.GetAllSubElements<LinkPrivate>().FirstOrDefault(x => x.Attribute.Equals(attribLoc));
                // Leaving here creates and updates no link, so a missing local-control output also
                // leaves LocKey unbound.
                if (imos2 == null || attribLoc == null)
                    return;
                // Looking up the link by attribute first means repeated syncs refresh the existing
                // link instead of adding a second one.
                if (link == null)
                {
                    link = new Signal
                    {
                        AttrType = AttrType.BYNAME,
                        ObjectValue = imos2,
                        Type = ObjectTypesEnum.Imos
                    };
                    link.Attribute = attribLoc;
                    ln14.AddElement(link);
                }
                if (link.ObjectValue != imos2)
                    link.ObjectValue = imos2;
                AttributeBool attribLocKey = ln14.GetAllSubElements<AttributeBool>()?
                    .FirstOrDefault(x => x.Parent.Name.Equals("LocKey"));
                if (attribLocKey == null)
                    return;
                // Same reuse-or-create step for LocKey, pointing at the same output as Loc.
                link = ln14.GetAllSubElements<LinkPrivate>().FirstOrDefault(x => x.Attribute.Equals(attribLocKey));
                if (link == null)
                {
                    link = new Signal
                    {
                        AttrType = AttrType.BYNAME,
                        ObjectValue = imos2,
                        Type = ObjectTypesEnum.Imos
                    };
                    link.Attribute = attribLocKey;

                    ln14.AddElement(link);
                }
                if (link.ObjectValue != imos2)
                    link.ObjectValue = imos2;
            }
        }

        /// <summary>
        /// Creates one ILED node per circuit and binds its LedSt attribute to the matrix output at
        /// the same index, using indexed addressing.
        /// </summary>
        private void SyncILED()
        {
            if (_config.BlockList.IndicationBlock == null)
            {
                foreach (LN li in _sys.GetAllSubElements<LN>().Where(x => x.LnClass.Equals(ILED)).ToList())
                    _sys.RemoveElement(li);
            }
            else
            {
                if (_server == null || _sys == null) throw new NullReferenceException(nameof(_server));

                Lib61850LNodeType lNodeTypeIled = IEC61850Model.IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == ILED);
                // Surplus ILED nodes past the electronic key count are dropped, keeping the first
                // ones in tree order; with 5 nodes and 3 keys, the last 2 go.
                if (_sys.GetAllSubElements<LN>().Count(x => x.LnClass.Equals(ILED)) >
                    _config.ElectronicKeysSettings.ElectronicKeyList.Count)
                    foreach (LN li in _sys.GetAllSubElements<LN>().Where(x => x.LnClass.Equals(ILED))
                        .Skip(_config.ElectronicKeysSettings.ElectronicKeyList.Count).ToList())
                        _sys.RemoveElement(li);

                // The bound is the circuit count of the first ESwitchKeysBlocksNotInd block; with
                // no such block the nullable comparison is false and the loop does not run.
                for (int i = 0; i < _config.BlockList.ESwitchKeysBlocksNotInd.FirstOrDefault()?.CountAllCircust; i++)
                {
                    LN ln25 = CreateLnInSys(ILED, lNodeTypeIled, ILED, i);
                    // Looks up the matrix output by circuit number; a missing output yields null.
                    CzgImos2 imos3 = _config.Matrix.ImosList.ElementAtOrDefault(i);
                    EDAttribute attribLedSt = ln25.GetAllSubElements<EDAttribute>()?
                        .FirstOrDefault(x => x.Parent.Name.Equals("LedSt"));
                    LinkPrivate link = ln25.GetAllSubElements<LinkPrivate>().FirstOrDefault(x => x.Attribute.Equals(attribLedSt));
                    // return ends the whole loop, so the first index without an output or
                    // attribute stops node creation for all later indexes.
                    if (imos3 == null || attribLedSt == null)
                        return;

                    if (link == null)
                    {
                        link = new Signal()
                        {
                            AttrType = AttrType.INDEXED,
                            ObjectValue = imos3,
                            Type = ObjectTypesEnum.ImosMatrix
                        };
                        link.Attribute = attribLedSt;

                        ln25.AddElement(link);
                    }

                    if (link.ObjectValue != imos3)
                        link.ObjectValue = imos3;
                }
            }
        }

        /// <summary>
        /// Builds IHND nodes: first one per electronic key with a KeySt signal, then one per
        /// circuit of the non-LCD e-switch key blocks, numbered after the keys.
        /// </summary>
        private void SyncIHND()
        {
            // All IHND nodes go only when both the indication block and the e-switch key blocks
            // are absent.
            if (_config.BlockList.IndicationBlock == null &&
                _config.BlockList.ESwitchKeyBlockList.IsEmpty()
            )
            {
                foreach (LN li in _sys.GetAllSubElements<LN>().Where(x => x.LnClass.Equals(IHND)).ToList())
                    _sys.RemoveElement(li);
            }
            else
            {
                // Without an indication block, or with more nodes than keys, nodes past the key
                // count are removed.
                if (_config.BlockList.IndicationBlock == null ||
                    _sys.GetAllSubElements<LN>().Count(x => x.LnClass.Equals(IHND)) >
                    _config.ElectronicKeysSettings.ElectronicKeyList.Count)
                {
                    foreach (LN li in _sys.GetAllSubElements<LN>().Where(x => x.LnClass.Equals(IHND))
                        .Skip(_config.ElectronicKeysSettings.ElectronicKeyList.Count).ToList())
                        _sys.RemoveElement(li);
                }

                // A second trim caps the nodes at the total circuits of the non-LCD blocks; with
                // no e-switch key blocks it still runs, skipping that total.
                if (_config.BlockList.ESwitchKeyBlockList.IsEmpty() || _sys.GetAllSubElements<LN>().Count(x => x.LnClass.Equals(IHND)) > _config.BlockList.ESwitchKeysBlocksNotLcd.Sum(x => x.CountAllCircust))
                {
                    foreach (LN li in _sys.GetAllSubElements<LN>().Where(x => x.LnClass.Equals(IHND)).Skip(_config.BlockList.ESwitchKeysBlocksNotLcd.Sum(x => x.CountAllCircust)).ToList())
                        _sys.RemoveElement(li);
                }

                if (_server == null || _sys == null) throw new NullReferenceException(nameof(_server));
                Lib61850LNodeType lNodeTypeIhnd = IEC61850Model.IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == IHND);

                // After the trims, any count other than the key count clears every IHND node
                // before the loops below call CreateLnInSys.
                if (_sys.GetAllSubElements<LN>().Count(x => x.LnClass.Equals(IHND)) != _config.ElectronicKeysSettings.ElectronicKeyList.Count)
                {
                    foreach (LN li in _sys.GetAllSubElements<LN>().Where(x => x.LnClass.Equals(IHND)).ToList())
                        _sys.RemoveElement(li);
                }

                // Key nodes take indexes 0 to key count minus one; with 2 keys they are 0 and 1.
                for (int i = 0; i < _config.ElectronicKeysSettings.ElectronicKeyList.Count; i++)
                {
                    LN ln = CreateLnInSys(IHND, lNodeTypeIhnd, IHND, i, "Eck");
                    // KeySt is created in the node before its boolean attribute is looked up by
                    // that parent name.
                    DO doKeySt = CreateDoInLn(ln, "KeySt", lNodeTypeIhnd);
                    AttributeBool attribKeySt = ln.GetAllSubElements<AttributeBool>()?
                        .FirstOrDefault(x => x.Parent.Name.Equals("KeySt"));
                    ElectronicKey eKey = _config.ElectronicKeysSettings.ElectronicKeyList[i];
                    LinkPrivate link = ln.GetAllSubElements<LinkPrivate>().FirstOrDefault(x => x.Attribute.Equals(attribKeySt));
                    // A null key or missing attribute returns from the method, skipping the
                    // remaining keys and the e-switch key loop.
                    if (eKey == null || attribKeySt == null)
                        return;

                    if (link == null)
                    {
                        link = new Signal()
                        {
                            AttrType = AttrType.BYNAME,
                            ObjectValue = eKey,
                            Type = ObjectTypesEnum.EckKeySt,
                        };
                        link.Attribute = attribKeySt;
                        ln.AddElement(link);
                    }

                    if (link.ObjectValue != eKey)
                        link.ObjectValue = eKey;
                }

                // E-switch key nodes continue the numbering and get no signal; with 2 keys and
                // blocks of 3 and 1 circuits, indexes 2 to 5 are created.
                for (int i = _config.ElectronicKeysSettings.ElectronicKeyList.Count; i < _config.BlockList.ESwitchKeysBlocksNotLcd.Sum(x => x.CountAllCircust) + _config.ElectronicKeysSettings.ElectronicKeyList.Count; i++)
                    CreateLnInSys(IHND, lNodeTypeIhnd, IHND, i, "ESwitchKey");
            }
        }


        #endregion Private Methods
    }
}
