using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgMatrixLoadAlgorithm_4_5_1_3 : CzgMatrixLoadAlgorithm_4_5_1_2
	{
		protected const string settlementSignalsSection = "SettlementSignals";

		protected override void LoadImosPropertiesAfterMatrixValues(IETALElementReader elementReader, CzgImos2 imos, ref int paramIndex)
		{
			base.LoadImosPropertiesAfterMatrixValues(elementReader, imos, ref paramIndex);

			// The base call leaves paramIndex on the last slot it read. The pre-increment reads
			// the next slot, and because paramIndex is passed by ref, any further override
			// continues after this flag.
			imos.UsedByMatrixCommand = elementReader.ParameterAsBool(++paramIndex, false);
		}

		protected override void LoadImosProperties(IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig)
		{
			base.LoadImosProperties(elementReader, imos, czgConfig);

			imos.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
			imos.Name_Param.En = elementReader.ParameterAsString(1, string.Empty);
			// ChangeName is called only after both language variants are set.
			imos.ChangeName();

			// имос может не содержать сигнала
			var blockType = elementReader.ParameterAsInt(2, (int)DiscreteSignalLinkingObjectTypeEnum._undefined);
			var index = elementReader.ParameterAsInt(3, 0);

		    switch (blockType)
			{
                //Цикл самовключения
                case (int)DiscreteSignalLinkingObjectTypeEnum.DigProc_SettlementCycle:
                    {
                        // innerIndex is one-based within the chosen list. A missing value of 0
                        // fails every range check below, so signal stays null.
                        var innerIndex = elementReader.ParameterAsInt(4, 0);

                        CzgDiscreteSignal signal = null;

                        var upaskSettings = czgConfig.UpaskDigitalSettings;
                        var digBlock = czgConfig.LZGConfig.DigitalProcessBlock;
                        // The presence of the formation block decides, in cases 3 and 4, whether a
                        // new signal object is created instead of a list entry being used.
                        bool isFormationBlockPresent = imos.FSAddress.Contains(Resources.KS_FAddress);

                        switch (index)
                        {
                            //Полоса приемника
                            case 1:
                                // The accepted range is 1..Count, shifted to a zero-based index,
                                // so innerIndex 1 selects ReceiverServiceSignals[0].
                                if (innerIndex > digBlock.ReceiverServiceSignals.Count || innerIndex < 1)
                                    break;

                                var receiverService = digBlock.ReceiverServiceSignals[innerIndex - 1];

                                signal = new CzgReceiverServiceDiscreteSignal(receiverService);
                                break;
                                
                            // Полоса передатчика
                            case 2:
                                if (innerIndex > digBlock.TransmitterServiceSignals.Count || innerIndex < 1)
                                    break;

                                var transmitterService = digBlock.TransmitterServiceSignals[innerIndex - 1];

                                signal = new CzgTransmitterServiceDiscreteSignal(transmitterService);
                                break;
                                
                            case 3:

                                // The upper bound is Count + 1 because innerIndex 1 is reserved
                                // for a freshly created digital-process-unit signal. Values
                                // 2..Count+1 map to list positions 0..Count-1, so innerIndex 3
                                // selects Signals[1]. When the formation block is present, every
                                // accepted innerIndex yields a new signal.
                                if (innerIndex < 1 || innerIndex > (upaskSettings.Receiver.Signals.Count+1))
                                    break;

                                var receiver = isFormationBlockPresent || innerIndex == 1
                                               ? new UpaskReceiverSignal(UPASKTypeBlock.DigitalProcessUnit)
                                               : upaskSettings.Receiver.Signals[innerIndex - 2];

                                signal = new CzgReceiverDiscreteSignal(receiver);
                                break;

                            case 4:

                                // Same scheme as case 3, applied to the transmitter list with a
                                // new UpaskTransmitterSignal for slot 1.
                                if (innerIndex < 1 || innerIndex > (upaskSettings.Transmitter.Signals.Count+1))
                                    break;

                                var transmitter = isFormationBlockPresent || innerIndex == 1 
                                                  ? new UpaskTransmitterSignal()
                                                  : upaskSettings.Transmitter.Signals[innerIndex - 2];

                                signal = new CzgTransmitterDiscreteSignal(transmitter);
                                break;

                            case 5:
                                // A plain one-based lookup with no reserved slot: innerIndex 1
                                // selects Transmitter.Signals[0].
                                if (innerIndex < 1 || innerIndex > upaskSettings.Transmitter.Signals.Count)
                                    break;

                                var digTran = upaskSettings.Transmitter.Signals[innerIndex - 1];
    
                                signal = new CzgRecDigitalSignal(digTran);

                                break;

                            case 6:
                                // A plain one-based lookup into the receiver list: innerIndex 1
                                // selects Receiver.Signals[0].
                                if (innerIndex < 1 || innerIndex > upaskSettings.Receiver.Signals.Count)
                                    break;

                                var digRcvr = upaskSettings.Receiver.Signals[innerIndex - 1];
                                
                                signal = new CzgTransDigitalSignal(digRcvr);
                                break;
                            
                            // Полоса защиты
                            case 7:

                                if (innerIndex > digBlock.ProtectServiceSignals.Count || innerIndex < 1)
                                    break;

                                var prot = digBlock.ProtectServiceSignals[innerIndex - 1];

                                signal = new CzgDigitalProtectServiceDiscreteSignal(prot);

                                break;
                           
                        }

                        // This is assigned even when signal is null, so an out-of-range or unknown
                        // index clears any earlier link.
                        imos.DiscreteSignal = signal;
                        break;

                    }
                //Сигнал линейного интерфейса
				case (int)DiscreteSignalLinkingObjectTypeEnum.LiinterfaceProcessSignal:
					{
                        int innerIndex = elementReader.ParameterAsInt(4, 0);

                        CzgDiscreteSignal signal = null;
					    // settings[0] holds the general parameters of the first line interface and
					    // settings[1] those of the second. The bounds for cases 2, 3, 5 and 6 are
					    // checked against these.
					    var settings = czgConfig.UpaskInterfaceSettings.LineInterfaces.Select(x => x.GeneralParams).ToList();

					    switch (index)
					    {
                            // Служебная полоса интерфейса 1
                            case 1:
						        // The service signals are read through the imos owner chain's LZG
						        // config, not through czgConfig.
						        if (innerIndex > imos.Owner.Owner.LZGConfig.LineInterfaceBlock.FirstLineInterfaceServiceSignals.Count || innerIndex < 1) 
                                    break;

						        var liInterface1Service = imos.Owner.Owner.LZGConfig.LineInterfaceBlock.FirstLineInterfaceServiceSignals[innerIndex - 1];
                                
                                signal = new CzgLineInterface1DiscreteSignal(liInterface1Service);
						        break;

                            case 2:
                                if (innerIndex < 1 || innerIndex > settings[0]?.Signals.Count) 
                                    break;

                                // The bound allows Count, and the index here is innerIndex-1, so
                                // the top item is the last entry of the list.
                                signal = new CzgReceiverLineIface1DiscreteSignal(czgConfig.UpaskInterfaceSettings.LineInterfaces.FirstOrDefault()?.GeneralParams.Signals[innerIndex - 1]);
                                break;

                            case 3:
                                if (innerIndex < 1 || innerIndex > settings[0]?.Signals.Count) 
                                    break;

                                signal = new CzgTransmitterLineIface1DiscreteSignal(czgConfig.UpaskInterfaceSettings.LineInterfaces.FirstOrDefault()?.GeneralParams.Signals[innerIndex - 1]);
                                break;

						    
						    // Служебная полоса интерфейса 2
						    case 4:
						        // Same one-based range check as case 1, but against the second
						        // interface's service list.
						        if (innerIndex > imos.Owner.Owner.LZGConfig.LineInterfaceBlock.SecondLineInterfaceServiceSignals.Count || innerIndex < 1)
						            break;

                                var liInterface2Service = imos.Owner.Owner.LZGConfig.LineInterfaceBlock.SecondLineInterfaceServiceSignals[innerIndex - 1];
                                
                                signal = new CzgLineInterface2DiscreteSignal(liInterface2Service);
						        break;

                            case 5:
                                if (innerIndex < 1 || innerIndex > settings[1]?.Signals.Count)
                                    break;

                                // The bound uses settings[1], while the lookup uses LastOrDefault.
                                // With exactly two interfaces both refer to the same item.
                                signal = new CzgReceiverLineIface2DiscreteSignal(czgConfig.UpaskInterfaceSettings.LineInterfaces.LastOrDefault()?.GeneralParams.Signals[innerIndex - 1]);
                                break;

                             case 6:
                                if (innerIndex < 1 || innerIndex > settings[1]?.Signals.Count)
                                    break;

                                signal = new CzgTransmitterLineIface2DiscreteSignal(czgConfig.UpaskInterfaceSettings.LineInterfaces.LastOrDefault()?.GeneralParams.Signals[innerIndex - 1]);
                                break;
						        
						}

						imos.DiscreteSignal = signal;    
					break;
					}
			}
		}

		/// <summary>
		/// ElementsCreated is enough for the settlement list because LoadCPImosProperties only
		/// indexes into it. The UPASK and line-interface lists must be fully Loaded before their
		/// signals are wrapped. With a single line interface, FirstOrDefault and LastOrDefault name
		/// the same components.
		/// </summary>
		protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, CzgComponentLoadAlgorithmBase<CzgMatrix2, CzgConfig2>.IRequiredComponentForLoadAccepter required)
		{
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            required.ComponentWithState(czgConfig.SettlementCycle.AutoSettlementSignalsList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.UpaskDigitalSettings.Receiver.Signals, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.UpaskDigitalSettings.Transmitter.Signals, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.UpaskInterfaceSettings.LineInterfaces.FirstOrDefault()?.GeneralParams.Signals, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.UpaskInterfaceSettings.LineInterfaces.LastOrDefault()?.GeneralParams.Signals, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.UpaskInterfaceSettings.LineInterfaces.FirstOrDefault()?.SfpModuleParams, CzgComponentLoadState.Loaded);
		    required.ComponentWithState(czgConfig.UpaskInterfaceSettings.LineInterfaces.LastOrDefault()?.SfpModuleParams, CzgComponentLoadState.Loaded);
		}

		protected override void LoadCPImosProperties(IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig)
		{
			base.LoadCPImosProperties(elementReader, imos, czgConfig);

            // имос может не содержать сигнала
		    var signalType = elementReader.ParameterAsInt(2, (int)CzgDiscreteSignalType.None);
            var signalIndex = elementReader.ParameterAsInt(4, 0);

            switch ((CzgDiscreteSignalType)signalType)
            {
                //Цикл самовключения
                case CzgDiscreteSignalType.SettlementCycleSignal:
                case CzgDiscreteSignalType.ServiceSettlementCycleSignal:
                    // The index is one-based, so signalIndex 1 selects the first entry. Under the
                    // requirements above, that entry only needs to have been created.
                    var settlement = czgConfig.SettlementCycle.AutoSettlementSignalsList[signalIndex - 1];
                    imos.DiscreteSignal = CzgSettlementDiscreteSignal.CreateDiscreteSignal(settlement);
                    break;
                
                // ВЧПП ТЧ
                case CzgDiscreteSignalType.HFPP_Float:
                    // Math.Max clamps a missing or zero index to 1, so a stored 0 becomes channel
                    // 1.
                    imos.DiscreteSignal = new CzgHFPPAnalogSignal(Math.Max(1, signalIndex));
                    // The oscillography name and setting are copied from the digital process
                    // parameters onto the imos.
                    imos.OscillographyControlSignalName = czgConfig.UpaskDigitalSettings.DigitalProcessParams.AnalogInputControlSignalName;
                    imos.Oscillography = czgConfig.UpaskDigitalSettings.DigitalProcessParams.AnalogInputOsciilography;
                    break;
            }
        }
	}
}
