/*
 * Works out which communication interfaces of the configuration are usable from the CPU,
 * wave-fault, indication and sampled-value sensor blocks present in BlockList, and releases the
 * configuration's event subscriptions and data providers on disposal. UpdateInterfacesPresence
 * starts from every interface in InterfaceList and strikes out each one a present block claims.
 * Whatever is left is disabled, and every disabled interface is then flagged for service use.
 * Dispose detaches handlers and providers before handing over to the base class.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using IEC61850TreeModel.Classes.IEC61850Project;
using MementoMaster.Classes;
using ProjectDataProvider.Classes;



#endregion

namespace Melrevio.CZGLib.CZG2
{
    public partial class CzgConfig2 : CzgConfigBase
    {
        /// <summary>
        /// Sets Enable on each interface in InterfaceList from the blocks currently in BlockList,
        /// with a separate pass for the sampled-value inputs.
        /// </summary>
        public void UpdateInterfacesPresence()
        {

            // Working copy of all interfaces. Each block pass removes the interfaces it claims,
            // and whatever is still here at the end is switched off, so an interface no block
            // claims ends up disabled.
            var notsupportedIntrefaces = InterfaceList.ToList();


            //Поддержка интерфейсов модулем ЦПУ
            CzgCpuBlock cpu = BlockList.CpuBlock;

            if (cpu != null)
            {
                CZGInterface[] supportedInterfaces = cpu.SupportedInterfaces().ToArray();

                foreach (var supported in InterfaceList.Where(x => x.In(supportedInterfaces)))
                {
                    supported.Enable = true;

                    notsupportedIntrefaces.Remove(supported);
                }
            }


            //Поддержка интерфейсов модулем регистратора аварийных событий
            CzgWaveFaultCalcBlock waveFault = BlockList.WaveFaultBlock;

            if (waveFault != null)
            {
                CZGInterface[] supportedInterfaces = waveFault.SupportedInterfaces().ToArray();

                // Takes its candidates from WaveFaultLocationParameters.InterfaceList rather than
                // InterfaceList, so the Remove below only changes the working copy for items that
                // also appear in InterfaceList.
                foreach (var supported in WaveFaultLocationParameters.InterfaceList.Where(x => x.In(supportedInterfaces)))
                {
                    supported.Enable = true;

                    notsupportedIntrefaces.Remove(supported);
                }

                // Only the first interface that is both wave-fault-only and allowed in system sync
                // parameters is enabled here.
                var wfSync = InterfaceList.FirstOrDefault(x => x.IsOnlyWaveFaultBlock && x.IsAllowInSystemSyncParameters);

                if (wfSync != null)
                {
                    wfSync.Enable = true;

                    notsupportedIntrefaces.Remove(wfSync);



                }
            }


            //Поддержка интерфейсов модулем индикации
            CzgIndicationBlock indication = BlockList.IndicationBlock;

            if (indication != null)
            {
                CZGInterface[] supportedInterfaces = indication.SupportedInterfaces().ToArray();

                foreach (var supported in InterfaceList.Where(x => x.In(supportedInterfaces)))
                {
                    supported.Enable = true;

                    notsupportedIntrefaces.Remove(supported);
                }
            }

            //Поддержка интерфейсов BusSamples
            var svBlocks = BlockList.SVSensorBlocks.FirstOrDefault();

            // Runs only when at least one SV sensor block exists. Otherwise the SMV inputs stay in
            // the working copy and are disabled at the end. The Smv2 checks below look only at
            // this first block.
            if (svBlocks != null)
            {
                foreach (var smvInput in InterfaceList.Where(x => x.IsSmvInputBlock))
                {
                    // An input is enabled when some SV sensor block is bound to that exact
                    // interface object and the first block meets the Smv2 requirements. Because
                    // this pass runs after the CPU and indication passes, its result replaces any
                    // Enable set earlier for an SMV input.
                    bool smvEnable = BlockList.SVSensorBlocks.Any(x => ReferenceEquals(x.EhtInterface, smvInput))
                                       && svBlocks.LzgBlock is LzgSensorSmv2 sm &&
                                           sm.HirshmannExists &&
                                           sm.SynchronizationCPAvailable;

                    smvInput.Enable = smvEnable;

                    if (this.IsCpSvVersion())
                    {
                        // && binds tighter than ||. With smvEnable false and SyncInterface being
                        // this same input, enable is still true through the second operand.
                        bool enable = smvEnable && InterfaceList?.SyncInterface?.IsSmvInputBlock == true ||
                                            ReferenceEquals(InterfaceList?.SyncInterface, smvInput);

                        smvInput.TurnEnable = enable;
                        smvInput.SyncEnable = enable;
                    }


                    // Removed whether or not it was enabled, so the final pass leaves the Enable
                    // value computed above untouched.
                    notsupportedIntrefaces.Remove(smvInput);
                }
            }



            //Неподдерживаемые
            notsupportedIntrefaces.Each(x => x.Enable = false);

            //ServiceEnable
            InterfaceList.Where(x => !x.Enable)
                .Each(x => x.ServiceEnable = true);
        }

        protected override void Dispose(bool disposing)
        {
            // Makes a repeated Dispose call do nothing.
            if (_disposed)
                return;

            

            // ToList takes a snapshot of the controls before unsubscribing each one.
            SwitchControls?.ToList().ForEach(c => c.UnsubscibeAllHandlers());

            Matrix?.UnsubscribeHandlers();

            if (DataProvider != null)
            {
                // Each provider is unlinked from the container before being disposed. Setting it
                // to null afterwards keeps a later pass from disposing it twice.
                DataProviderContainer.UnLink(DataProvider);
                DataProvider.Dispose();
                DataProvider = null;
            }


            if (this.IEDDataProvider != null)
            {
                DataProviderContainer.UnLink(IEDDataProvider);
                this.IEDDataProvider.Dispose();
                this.IEDDataProvider = null;
            }


            IEDContainer?.Dispose();

            Iec61850Settings?.DataSets?.UnsubscribeIec104ClientAllComponents();
            Iec61850Settings?.DataSets?.UnsubscribeIec103SlaveAllComponents();

           
           
            CalculatedMeasuringList?.Dispose();

            Iec104CommandList?.UnsubscribeAllHandlers();
            Iec104ClientList?.UnsubscribeComponentsHandlers();

            BlockStateDiagSignalList?.UnSubscribeHandlers();

            BlockExtStateSignalList?.UnSubscribeHandlers();

            CzgIec104ClientSettings?.UnsubscribeComponentHandlers();
            Iec61850Settings?.DataSets?.UnsubscribeComponentHandlers();
            ControlModeSource?.UnsubscribeComponentHandlers();
            Iec103Slaves?.UnSubscribeComponentHandlers();
            InterfaceList?.UnsubscribeComponentHandlers();
            EthernetProtocols?.UnsubscribeComponentHandlers();
            ServiceSignalsAssignment?.UnsubscribeHandlers();
            UserData?.UnsubscribeHandlers();

            // The base cleanup runs last, after this class has released everything it holds.
            base.Dispose(disposing);
        }





        public delegate Root GetRoot();


        public delegate CZGParameter<IEDContainer> GetIEDRootParam();

        public delegate CZGParameter<MMSClient> GetMMSRootParam();
    }
}
