/*
 * Groups the settings of one line interface into one list element: general, command-set, time-slot
 * and SFP-module parameters, each built from the same configuration and line-interface index.
 * GetReason returns a resource text naming which of three conditions is not met.
 * LineInterfaceSettingsList holds these elements.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.Common.Properties;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    public class LineInterfaceSettings : CZGElement<LineInterfaceSettingsList>
    {
        public bool Enable;

        public LineInterfaceSettings(CzgConfig2 owner, int index)
        {
            // The four parameter components are registered as children so that they belong to this
            // element.
            this.RegisterChildEntities(
            GeneralParams = new LineInterfaceParams(owner,index),
            CommandSetParams = new LineInterfaceCommandSetParams(owner,index),
            TimeSlotParams = new LineInterfaceTimeSlotList(owner,index),
            SfpModuleParams = new LineInterfaceSfpModule(owner, index));
            this.Enable = false;
        }

        public LineInterfaceParams GeneralParams { get; private set; }

        public LineInterfaceCommandSetParams CommandSetParams { get; private set; }

        public LineInterfaceTimeSlotList TimeSlotParams { get; private set; }

        /// <summary>
        /// Параметры SFP-модуля
        /// </summary>
        public LineInterfaceSfpModule SfpModuleParams { get; private set; }
        
        public string GetReason
        {
            get
            {
                // The result is empty only when the line interface is enabled, SFP is supported
                // and the DDM function is on. Otherwise the first failed check picks the message,
                // in this order: disabled interface, then unsupported module, then disabled DDM.
                return GeneralParams.EnableLineInterface && GeneralParams.IsSFPModuleSupported &&
                       SfpModuleParams.DDMInOutFunctionEnabled ? string.Empty :
                    (!GeneralParams.EnableLineInterface ?
                    Resources.LineInterfaceDisable :
                        (!GeneralParams.IsSFPModuleSupported ? Resources.LineInterfaceNotSupported : Resources.DDMFunctionDisabled)
                    );
            }
        }
    }



    public class LineInterfaceSettingsList : CzgElementListComponent2<LineInterfaceSettings>
    {
        public override string ComponentName
        {
            get { return string.Empty; }
        }
        public LineInterfaceSettingsList(CzgConfig2 owner)
            : base(owner)
        {
        }

        public void Add(LineInterfaceSettings item)
        {
            base.Add(item);
        }

        public void Remove(LineInterfaceSettings item)
        {
            base.Remove(item);
        }
    }
}
