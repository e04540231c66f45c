using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    class SoftwareSynchronizationVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czgConfig2 = czgConfig as CzgConfig2;
            if (czgConfig2 == null) return;

            if (!(czgConfig.CzgVersion >= "5.0.0.1"))
                return;

            var syncInterface = czgConfig2.InterfaceList.SyncInterface;
            var syncProtocol = czgConfig2.EthernetProtocols.ProgramSyncProtocol;
            if (syncProtocol != null)
            {
                if (syncProtocol.Is61850_SV_IN)
                    verificationResult.AddErrorMessage(string.Format(Properties.Resources.SoftwareSynchronizationVerificationRule_Verify_SoftTimeSyncWrongProtocol, syncProtocol.Name));

                if (syncInterface == null) return;
                
                // Interfaces are matched by Index + 1 because the protocol's Interfaces list holds
                // 1-based numbers. An interface with Index 0 matches the entry 1.
                var allowedInterfaces = czgConfig2.InterfaceList
                            .Where(x => x.Enable && syncProtocol.LzgProgramProtocol.Interfaces.Contains(x.Index + 1));

                if (!allowedInterfaces.Contains(syncInterface))
                    verificationResult.AddErrorMessage(string.Format(Properties.Resources.SoftwareSynchronizationVerificationRule_Verify_SoftTimeSyncWrongInterface, syncProtocol.Name, syncInterface.Name));

                if (syncProtocol.IsPTP)
                {
                    // The PTP interface is chosen through an enum limit: the parameter value is a
                    // name, the matching entry's Value parses to an int, and that int is a 0-based
                    // position in GetEthernetInterfaces(). Any missing link in this chain ends the
                    // check without a message.
                    var interfaceParameter =
                        syncProtocol.AdditionalParameters.FirstOrDefault(
                            x => x.Name.Equals("EthernetProtocols_PTP_17"));

                    if (interfaceParameter == null)
                        return;

                    var interfasceParameterLimit = interfaceParameter.Limit as LzgLimitEnumWithValue;
                    if (interfasceParameterLimit == null)
                        return;

                    var enumValue = interfasceParameterLimit.Values.FirstOrDefault(
                        enumWithValue => enumWithValue.Name.Equals(interfaceParameter.Value));

                    if (enumValue == null)
                        return;
                    var selectedIndex = int.Parse(enumValue.Value.ToString());
                    var ptpInterface = czgConfig2.InterfaceList.GetEthernetInterfaces()[selectedIndex];
                    // On a mismatch, the resolver offered sets the sync interface to the PTP
                    // interface; it does not change the PTP parameter.
                    if (syncInterface != czgConfig2.InterfaceList.GetEthernetInterfaces()[selectedIndex])
                        verificationResult.AddErrorMessage(string.Format(Properties.Resources.SoftwareSynchronizationVerificationRule_Verify_PTPInterfaceANdTimeSyncInterfaceMustMatch,
                                                                        ptpInterface.Name, syncInterface.Name), new SoftwareSynchronizationInterfaceResolver(ptpInterface), resolverCancel: true);

                }
            }
            else if (syncInterface != null && !syncInterface.Enable)
            {
                // With no sync protocol, a sync interface that is disabled is reported under the
                // name of the serial protocol matched by its 1-based SerialProtocolIndex; if none
                // matches, the interface name is reported instead.
                var allprotocols = czgConfig2.SerialProtocols;
                var findedprotocol = allprotocols.FirstOrDefault(x => x.Index + 1 == syncInterface.SerialProtocolIndex);
                verificationResult.AddErrorMessage(string.Format(Properties.Resources.SoftwareSynchronizationVerificationRule_Verify_SoftTimeSyncWrongProtocol, findedprotocol != null ? findedprotocol.Name : syncInterface.Name));
            }
        }

        /// <summary>
        /// Resolver that makes a fixed interface the config's sync interface. It keeps the
        /// interface given at construction and applies it to whatever config is passed to Resolve.
        /// </summary>
        private class SoftwareSynchronizationInterfaceResolver : CzgConfigVerificationErrorResolver
        {
            private readonly CZG.CZGInterface _czgInterface;
            public override string Description
            {
                get
                {
                    return string.Format(Properties.Resources.SoftwareSynchronizationInterfaceResolver_Description_SetInterfaceTimeSynchronisation, _czgInterface.Name);
                }
            }

            public SoftwareSynchronizationInterfaceResolver(CZG.CZGInterface czgInterface)
            {
                _czgInterface = czgInterface;
            }

            public override void Resolve(CZG.ICzgConfig czgConfig)
            {
                // The direct cast throws if Resolve receives anything other than a CzgConfig2.
                var czgConfig2 = (CzgConfig2)czgConfig;
                czgConfig2.InterfaceList.SyncInterface = _czgInterface;
            }
        }
    }
}
