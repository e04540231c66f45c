/*
 * Binds values to IEC 61850 attributes of a logical node as Signal elements, and runs the
 * synchronization steps for the SYS device. A value is bound either to a given attribute or to one
 * found by data object class name and path suffix. A non-null value creates or updates the node's
 * signal for that attribute, while null removes it. Two switches translate a switch signal source
 * type into the attribute type and object type for such signals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEC61850;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public partial class ConfigIec61850Synchronizer
    {
        private void LinkAttributeValue(LN ln, Attribute61850 attribute, Object value, ObjectTypesEnum objectType, AttrType attrType)
        {
            // Without a signals container the lookup yields null, so a non-null value adds a new
            // signal and a null value changes nothing.
            var signal = ln.SignalsContainer?
                .GetAllSubElements<Signal>()
                .FirstOrDefault(x => x.Attribute == attribute);

            if (value != null)
            {
                if (signal == null)
                {
                    signal = new Signal
                    {
                        AttrType = attrType,
                        Attribute = attribute
                    };
                    ln.AddElement(signal);
                }

                // Type and attribute type are rewritten only together with a changed value; an
                // unchanged value leaves an existing signal's types as they are.
                if (signal.ObjectValue != value)
                {
                    signal.Type = objectType;
                    signal.AttrType = attrType;
                    signal.ObjectValue = value;
                }
                return;
            }

            // A null value unlinks the attribute by removing its signal.
            if (signal != null)
                signal.Remove();
        }

        private void LinkAttributeValue(LN ln, String doName, String attrPath, Object value, ObjectTypesEnum objectType, AttrType attrType)
        {
            var doAnalogValue = ln
                .GetAllSubElements<DO>()
                .FirstOrDefault(x => x.DoClassName == doName);

            // Takes the first attribute whose path ends with the suffix. If the data object or
            // attribute is missing, nothing happens, so even a null value then leaves an existing
            // signal in place.
            var attribute = doAnalogValue?.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.Path.EndsWith(attrPath));

            if (attribute != null)
                LinkAttributeValue(ln, attribute, value, objectType, attrType);
        }

        private AttrType GetAttrType(SwitchSignalSourceType sourceType)
        {
            switch (sourceType)
            {
                case SwitchSignalSourceType.Imos:
                case SwitchSignalSourceType.Sl_Bool:
                case SwitchSignalSourceType.InGoose_Bool:
                    return AttrType.BOOLEAN;

                case SwitchSignalSourceType.InGoose_Dp:
                case SwitchSignalSourceType.Sl_Dp:
                    return AttrType.Enum;

                // Unlisted source types fall back to Unknown.
                default:
                    return AttrType.Unknown;
            }
        }

        private ObjectTypesEnum GetObjectTypesEnum(SwitchSignalSourceType sourceType)
        {
            switch (sourceType)
            {
                case SwitchSignalSourceType.Imos:
                    return ObjectTypesEnum.Ind;

                case SwitchSignalSourceType.Sl_Bool:
                    return ObjectTypesEnum.SpsCfg;

                case SwitchSignalSourceType.Sl_Dp:
                    return ObjectTypesEnum.DpsCfg;

                case SwitchSignalSourceType.InGoose_Dp:
                case SwitchSignalSourceType.InGoose_Bool:
                    return ObjectTypesEnum.Sps;

                default:
                    return ObjectTypesEnum.Unknown;
            }
        }

        private void SyncDeviceSys()
        {
            // Uses the first Server of the first IED, or null if there is none. It is set before
            // the device and node steps run in this fixed order.
            _server = _config.IEDContainer.DevContainer.IEDs.FirstOrDefault()?.GetElements<Server>()?.FirstOrDefault();
            CreateLogicalDeviceSYS();
            SyncLPHD();
            SyncLCCH();
            SyncGSAL();
            SyncLTIM();
            SyncLTMS();
            SyncCALH();
            SyncIHMI();
            SyncILED();
            SyncIHND();
            SyncLGOS();
            SyncLSVS();
        }
    }
}
