/*
 * Holds a static catalogue of the choices and limits offered when a digital processing unit is set
 * up. Enums name the line types, remote devices and stripe placements. Lists pair each choice with
 * a display text from Resources, and LzgLimitEnumWithValue and LzgLimitRange objects carry string
 * codes, numeric bounds and defaults. Static fields are built once, in textual order, on first use
 * of the class, and each instance is shared by every reader. The three properties instead build a
 * new object or sequence on every get.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
    /// <summary>
    /// Every member is static, so an instance carries no data of its own.
    /// </summary>
    public class DigitalProcessingData
    {
        /// <summary>
        /// Members take the implicit values 0 to 4. The three line-type lists below offer only the
        /// first three; UHF and TwoFullDuplex appear in none of them.
        /// </summary>
        public enum LineType
        {
            DoubleEndCombine,
            DoubleEndSpiced,
            ThreeEnd,
            // Named by the configurator's views (031).
            UHF,
            TwoFullDuplex
        }

        /// <summary>
        /// The member order sets the underlying int values, 0 for SYBENOR up to 9 for HFTO. Append
        /// new devices at the end so any value already stored as an int keeps its meaning.
        /// </summary>
        public enum RemoteDevice
        {
            SYBENOR,
            AVZK_80,
            PVZ_90,
            PVZL,
            PVZ_AK,
            PVZ_AKM,
            STO_SOST,
            ANKA_AVPA,
            AKPA_B,
            HFTO,
            // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
            CabinetHFT = 10,
            CabinetIACMISDUvK = 11,
            CabinetMTmini = 12,
            CabinetPKMHF = 13,
            CabinetPKMLF = 14,
            HardCabinetLF = 15,
            /// <summary>
            /// NONE is 16, not 0, so default(RemoteDevice) or a zeroed field reads as SYBENOR. Code
            /// that needs "no device" must set NONE explicitly.
            /// </summary>
            NONE = 16,
            PP01 = 17,
            PP02 = 18,
            /// <summary>
            /// PVZ90 (19) and PVZ_90 (2) are separate members, as are PVZAKM (20) and PVZ_AKM (5),
            /// and they never compare equal. Only the underscored forms appear in the lists below.
            /// </summary>
            PVZ90 = 19,
            PVZAKM = 20,
            RTFrunzenskaya3 = 21,
            // Named by the configurator's views (031).
            PVZLK = 22,
            MessagePVZL = 23,
            StrelaAdn = 24,
            IpatnFixedFrequency = 25,
            IpatnMovableFrequency = 26,
            IpatnFixedWithDelay = 27,
            Vzpi = 28,
            StrelaMain = 29
        }

        /// <summary>
        /// Adjacent is 0, Spaced is 1 and INS_1030_MHz_3_std is 2. LocStripes offers only the first
        /// two.
        /// </summary>
        public enum LocationStripes
        {
            Adjacent,
            Spaced,
            // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
            INS_1030_MHz_3_std
        }

        /// <summary>
        /// Enumerable.Range(1, 3) yields 1, 2 and 3. Each get returns a fresh lazy sequence, so
        /// enumerating it twice gives the same values.
        /// </summary>
        public static IEnumerable<int> LineAkLimit
        {
            get { return Enumerable.Range(1, 3); }
        }

        /// <summary>
        /// A new LzgLimitRange is built on every read, so a caller that changes Min or Max alters
        /// only its own copy. The default "1" is a string and equals Min.
        /// </summary>
        public static LzgLimitRange DeviceNum
        {
            get
            {
                return new LzgLimitRange { DefaultValue = "1", Max = 3, Min = 1, Step = 1 };
            }
        }

        /// <summary>
        /// Allowed values run from 3 to 15 in steps of 1. The default "15" sits at the upper bound.
        /// As with DeviceNum, each read yields a separate object.
        /// </summary>
        public static LzgLimitRange TransferDurationCmdLimit
        {
            get
            {
                return new LzgLimitRange { DefaultValue = "15", Max = 15, Min = 3, Step = 1 };
            }
        }

        /// <summary>
        /// Maps three UPASKFunction values to texts from the TrancieverBlockView resource keys. The
        /// field is readonly, but the list it holds can still be changed by any caller, and the
        /// change is seen by all.
        /// </summary>
        public static readonly List<KeyValuePair<UPASKFunction, string>> UpaskFunctions =
            new List<KeyValuePair<UPASKFunction, string>>
                {
                    new KeyValuePair<UPASKFunction, string>(UPASKFunction.Receiver, Resources.TrancieverBlockView_Reciever),
                    new KeyValuePair<UPASKFunction, string>(UPASKFunction.Transmitter,
                                                            Resources.TrancieverBlockView_Transmitter),
                    new KeyValuePair<UPASKFunction, string>(UPASKFunction.Transceiver,
                                                            Resources.TrancieverBlockView_Tranciever)
                };

        /// <summary>
        /// Repeats Receiver, Transmitter and Transceiver with the UPASK_ resource texts and adds
        /// HFT_K and HFT. The same function can therefore show different text depending on which
        /// list a view binds to.
        /// </summary>
        public static readonly List<KeyValuePair<UPASKFunction, string>> UpaskDigitalFunctions =
         new List<KeyValuePair<UPASKFunction, string>>
                {
                    new KeyValuePair<UPASKFunction, string>(UPASKFunction.Receiver, Resources.UPASK_Receiver),
                    new KeyValuePair<UPASKFunction, string>(UPASKFunction.Transmitter,
                                                            Resources.UPASK_Transmitter),
                    new KeyValuePair<UPASKFunction, string>(UPASKFunction.Transceiver,
                                                            Resources.UPASK_Transceiver),
                    new KeyValuePair<UPASKFunction, string>(UPASKFunction.HFT_K,
                                                            Resources.UPASK_HFPPK),
                    new KeyValuePair<UPASKFunction, string>(UPASKFunction.HFT,
                                                            Resources.UPASK_HFPP)
                };

        /// <summary>
        /// Each Value is the entry's zero-based position as a string, from "0" to "8". For example,
        /// choosing ProtectType_NZPK20 stores "4", and reading "4" back finds that same entry.
        /// </summary>
        public static LzgLimitEnumWithValue ProtectTypes = new LzgLimitEnumWithValue
            {
                Values = new List<EnumWithValue>
                    {
                        new EnumWithValue
                            {
                                 Name = Resources.ProtectType_DFZPK20, Value = "0"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.ProtectType_DFZPK20NPM, Value = "1"
                            },
                        new EnumWithValue
                            {
                                Name = Resources.ProtectType_DFZPK10, Value = "2"
                            },
                        new EnumWithValue
                            {
                                Name = Resources.ProtectType_DFZPK10NPM, Value = "3"
                            },
                        new EnumWithValue
                            {
                                Name = Resources.ProtectType_NZPK20, Value = "4"
                            },
                        new EnumWithValue
                            {
                                Name = Resources.ProtectType_NZPK10, Value = "5"
                            },
                        new EnumWithValue
                            {
                                Name = Resources.ProtectType_PPZ, Value = "6"
                            },
                        new EnumWithValue
                            {
                                Name = Resources.ProtectType_DFZ, Value = "7"
                            },
                        new EnumWithValue
                            {
                                Name = Resources.ProtectType_NZ, Value = "8"
                            }
                    },
                ParamName = Resources.ProtectType,
            };

        /// <summary>
        /// Offers the seven devices with values 0 to 6, in enum order. The field is not readonly,
        /// so assigning a new list replaces it for every later reader.
        /// </summary>
        public static List<KeyValuePair<RemoteDevice, string>> RemoteDevicesHFPP =
            new List<KeyValuePair<RemoteDevice, string>>
                {
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.SYBENOR, Resources.RemoteDevice_SYBENOR),
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.AVZK_80, Resources.RemoteDevice_AVZK_80),
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.PVZ_90, Resources.RemoteDevice_PVZ_90),
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.PVZL, Resources.RemoteDevice_PVZL),
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.PVZ_AK, Resources.RemoteDevice_PVZ_AK),
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.PVZ_AKM, Resources.RemoteDevice_PVZ_AKM),
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.STO_SOST, Resources.RemoteDevice_STO_SOST),
                };

        /// <summary>
        /// Offers only SYBENOR and STO_SOST, the two devices shared by all three remote-device
        /// lists.
        /// </summary>
        public static List<KeyValuePair<RemoteDevice, string>> RemoteDevicesTransc =
            new List<KeyValuePair<RemoteDevice, string>>
                {
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.SYBENOR, Resources.RemoteDevice_SYBENOR),
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.STO_SOST, Resources.RemoteDevice_STO_SOST)
                };

        /// <summary>
        /// Shares SYBENOR and STO_SOST with the other lists and adds the three devices that appear
        /// in no other list.
        /// </summary>
        public static List<KeyValuePair<RemoteDevice, string>> RemoteDevicesRT =
            new List<KeyValuePair<RemoteDevice, string>>
                {
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.SYBENOR, Resources.RemoteDevice_SYBENOR),
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.STO_SOST, Resources.RemoteDevice_STO_SOST),
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.ANKA_AVPA, Resources.RemoteDevice_ANKA_AVPA),                                    
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.AKPA_B, Resources.RemoteDevice_AKPA_B),                                    
                    new KeyValuePair<RemoteDevice, string>(RemoteDevice.HFTO, Resources.RemoteDevice_HFTO),                                    
                };

        /// <summary>
        /// Codes "0" to "2" follow list order, and ParamName labels the parameter.
        /// </summary>
        public static LzgLimitEnumWithValue TransferMethod = new LzgLimitEnumWithValue
            {
                Values = new List<EnumWithValue>
                    {
                        new EnumWithValue
                            {
                                 Name = Resources.OneFrequency, Value = "0"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.TwoFrequencyCons, Value = "1"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.TwoFrequencyParall, Value = "2"
                            }                        
                    },
                ParamName = Resources.TransferMethod
            };

        /// <summary>
        /// The four AutoMode lists share ParamName Resources.AutoMode and agree that "0" means
        /// Disconnected, but higher codes differ. Here "2" is OneWay, while in AutoModeSTO and
        /// AutoModeHFPPK "2" is Accelerated, so a stored code must be read back with the list that
        /// wrote it.
        /// </summary>
        public static LzgLimitEnumWithValue AutoModePVZL = new LzgLimitEnumWithValue
            {
                Values = new List<EnumWithValue>
                    {
                        new EnumWithValue
                            {
                                 Name = Resources.Disconnected, Value = "0"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.Automatic, Value = "1"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.OneWay, Value = "2"
                            }                                               
                    },
                ParamName = Resources.AutoMode                
            };

        /// <summary>
        /// This is the only AutoMode list with four entries; "3" maps to Fluent.
        /// </summary>
        public static LzgLimitEnumWithValue AutoModeSTO = new LzgLimitEnumWithValue
            {
                Values = new List<EnumWithValue>
                    {
                        new EnumWithValue
                            {
                                 Name = Resources.Disconnected, Value = "0"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.Automatic, Value = "1"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.Accelerated, Value = "2"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.Fluent, Value = "3"
                            }                       
                    },
                ParamName = Resources.AutoMode
            };

        /// <summary>
        /// There are only two codes, and "1" maps to Resources.On rather than Automatic.
        /// </summary>
        public static LzgLimitEnumWithValue AutoModeTransc = new LzgLimitEnumWithValue
            {
                Values = new List<EnumWithValue>
                    {
                        new EnumWithValue
                            {
                                 Name = Resources.Disconnected, Value = "0"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.On, Value = "1"
                            }                                                                   
                    },
                ParamName = Resources.AutoMode
            };

        /// <summary>
        /// Matches the first three entries of AutoModeSTO, without Fluent.
        /// </summary>
        public static LzgLimitEnumWithValue AutoModeHFPPK = new LzgLimitEnumWithValue
            {
                Values = new List<EnumWithValue>
                    {
                        new EnumWithValue
                            {
                                 Name = Resources.Disconnected, Value = "0"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.Automatic, Value = "1"
                            },
                        new EnumWithValue
                            {
                                 Name = Resources.Accelerated, Value = "2"
                            }                
                    },
                ParamName = Resources.AutoMode
            };          

        /// <summary>
        /// Name holds the text shown and Value the stored code, which is the list index. For
        /// example, code "2" displays "5". No ParamName is set here.
        /// </summary>
        public static LzgLimitEnumWithValue AutoPeriod1 = new LzgLimitEnumWithValue
            {
                Values = new List<EnumWithValue>
                    {
                        new EnumWithValue
                            {
                                 Name = "0.5", Value = "0"
                            },
                        new EnumWithValue
                            {
                                 Name = "2", Value = "1"
                            },
                        new EnumWithValue
                            {
                                 Name = "5", Value = "2"
                            },                
                    }
            };

        /// <summary>
        /// The same code means a different display here than in AutoPeriod1: "1" shows "3" here but
        /// "2" there. Code "3" shows "12".
        /// </summary>
        public static LzgLimitEnumWithValue AutoPeriod2 = new LzgLimitEnumWithValue
            {
                Values = new List<EnumWithValue>
                    {
                        new EnumWithValue
                            {
                                 Name = "1", Value = "0"
                            },
                        new EnumWithValue
                            {
                                 Name = "3", Value = "1"
                            },
                        new EnumWithValue
                            {
                                 Name = "6", Value = "2"
                            },
                        new EnumWithValue
                            {
                                 Name = "12", Value = "3"
                            },
                        new EnumWithValue
                            {
                                 Name = "24", Value = "4"
                            }               
                    }
            };  

        /// <summary>
        /// Offers the first three LineType members in enum order.
        /// </summary>
        public static List<KeyValuePair<LineType, string>> HFPPLineTypes =
            new List<KeyValuePair<LineType, string>>
                {
                    new KeyValuePair<LineType, string>(LineType.DoubleEndCombine, Resources.DoubleEndCombine),
                    new KeyValuePair<LineType, string>(LineType.DoubleEndSpiced, Resources.DoubleEndSpiced),
                    new KeyValuePair<LineType, string>(LineType.ThreeEnd, Resources.ThreeEnd)
                };

        /// <summary>
        /// Omits DoubleEndCombine, so a stored DoubleEndCombine value has no matching entry in this
        /// list.
        /// </summary>
        public static List<KeyValuePair<LineType, string>> LineTypes =
            new List<KeyValuePair<LineType, string>>
                {
                    new KeyValuePair<LineType, string>(LineType.DoubleEndSpiced, Resources.DoubleEndSpiced),
                    new KeyValuePair<LineType, string>(LineType.ThreeEnd, Resources.ThreeEnd),
                };

        /// <summary>
        /// Holds a single entry, DoubleEndCombine, which leaves only one choice.
        /// </summary>
        public static List<KeyValuePair<LineType, string>> LineTypes_Remote_PVZL =
            new List<KeyValuePair<LineType, string>>
                {
                    new KeyValuePair<LineType, string>(LineType.DoubleEndCombine, Resources.DoubleEndCombine),
                };

        /// <summary>
        /// Keys are plain ints, not an enum: 0 maps to InterraptionWithOut and 1 to
        /// InterraptionWith.
        /// </summary>
        public static List<KeyValuePair<int, string>> TypePriority =
            new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(0, Resources.InterraptionWithOut),
                    new KeyValuePair<int, string>(1, Resources.InterraptionWith)                    
                };

        /// <summary>
        /// Key 0 selects manual and key 1 automatic, using the same Automatic text as the AutoMode
        /// lists.
        /// </summary>
        public static List<KeyValuePair<int, string>> UnBlocked =
            new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(0, Resources.Manuall),
                    new KeyValuePair<int, string>(1, Resources.Automatic)                    
                };

        /// <summary>
        /// Direct is "0" and Reverse is "1". No ParamName is set.
        /// </summary>
        public static LzgLimitEnumWithValue ManipulationTypes = new LzgLimitEnumWithValue
        {
            Values = new List<EnumWithValue>
                {
                    new EnumWithValue
                        {
                             Name = Resources.Direct, Value = "0"
                        },
                    new EnumWithValue
                        {
                             Name = Resources.Reverse, Value = "1"
                        }
                }
        };

        /// <summary>
        /// For codes "0" to "4" the shown number is six times the code; for example, "3" displays
        /// "18". Code "5" shows the Resources.Of text instead of a number.
        /// </summary>
        public static LzgLimitEnumWithValue StepRoughLimit= new LzgLimitEnumWithValue
        {
            Values = new List<EnumWithValue>
                {
                    new EnumWithValue
                        {
                             Name = "0", Value = "0"
                        },
                    new EnumWithValue
                        {
                             Name = "6", Value = "1"
                        },
                    new EnumWithValue
                        {
                             Name = "12", Value = "2"
                        },
                    new EnumWithValue
                        {
                             Name = "18", Value = "3"
                        },
                    new EnumWithValue
                        {
                             Name = "24", Value = "4"
                        },
                    new EnumWithValue
                        {
                             Name = Resources.Of, Value = "5"
                        }
                }
        };

        /// <summary>
        /// Fast is "0" and Slow is "1". TypesAc below uses Slow "1" too but moves Fast to "2", so
        /// the same code can mean different things across the two lists.
        /// </summary>
        public static LzgLimitEnumWithValue ExchangeProtocols = new LzgLimitEnumWithValue
        {
            Values = new List<EnumWithValue>
                {
                    new EnumWithValue
                        {
                             Name = Resources.Fast, Value = "0"
                        },
                    new EnumWithValue
                        {
                             Name = Resources.Slow, Value = "1"
                        }
                }
        };

        /// <summary>
        /// Normal takes "0" here, which pushes Fast to "2".
        /// </summary>
        public static LzgLimitEnumWithValue TypesAc = new LzgLimitEnumWithValue
        {
            Values = new List<EnumWithValue>
                {
                    new EnumWithValue
                        {
                             Name = Resources.Normal, Value = "0"
                        },
                    new EnumWithValue
                        {
                             Name = Resources.Slow, Value = "1"
                        },
                    new EnumWithValue
                        {
                            Name = Resources.Fast, Value = "2"
                        }
                }
        };

        /// <summary>
        /// Computes -0.5 * x + 3 for x = 0 to 12, giving 13 values from 3 down to -3 in steps of
        /// 0.5. For example, x = 6 gives 0 and x = 12 gives -3. The field holds a deferred query,
        /// so the arithmetic reruns on each enumeration.
        /// </summary>
        public static IEnumerable<double> PowerOutputBuildLimit =
            from x in Enumerable.Range(0, 13)
            select -0.5 * x + 3;

        /// <summary>
        /// The entries are copied into the list from an array. There are four codes, "0" to "3", in
        /// list order, and no ParamName is set.
        /// </summary>
        public static readonly LzgLimitEnumWithValue DPU_ParameterType = new LzgLimitEnumWithValue
            {
                Values = new List<EnumWithValue>(
                        new[]
                            {
                                new EnumWithValue
                                    {
                                         Name = Resources.RemoteDevice, 
                                         Value = "0"
                                    },
                                 new EnumWithValue
                                    {
                                         Name = Resources.AutocontrolMode,
                                         Value = "1"
                                    },
                              new EnumWithValue
                                    {
                                         Name = Resources.DeviceNumber,
                                         Value = "2"
                                    },
                               new EnumWithValue
                                    {
                                         Name = Resources.ProtectionType,
                                         Value = "3"
                                    }
                            })
            };

        /// <summary>
        /// "0" means no priority and "1" means with priority. ParamName labels it as the command
        /// transfer mode.
        /// </summary>
        public static LzgLimitEnumWithValue TransmitterCommandTransferMode = new LzgLimitEnumWithValue
            {
                Values = new List<EnumWithValue>
                    {
                        new EnumWithValue
                            {
                                 Name = Resources.NoPriority, Value = "0"
                            },
                        new EnumWithValue
                            {
                                 Name =Resources.WithPriority,
                                Value = "1"
                            }
                    },

                ParamName = Resources.TransferModeCommand
            };

        /// <summary>
        /// Accepts 40 to 100 in steps of 1, with default "50". Unlike the properties above, this is
        /// one shared instance: readonly stops the field being reassigned, but not changes to its
        /// Min, Max or DefaultValue.
        /// </summary>
        public static readonly LzgLimitRange TransmDelayCommandLimit = new LzgLimitRange
            {
                DefaultValue = "50",
                Min = 40,
                Max = 100,
                Step = 1
            };

        /// <summary>
        /// Spaced (1) is listed before Adjacent (0), so an entry's position in this list is not its
        /// enum value.
        /// </summary>
        public static readonly List<KeyValuePair<LocationStripes, string>> LocStripes =
            new List<KeyValuePair<LocationStripes, string>>
                {
                    new KeyValuePair<LocationStripes, string>(LocationStripes.Spaced, Resources.Spaced),
                    new KeyValuePair<LocationStripes, string>(LocationStripes.Adjacent, Resources.Adjacent)
                };

        /// <summary>
        /// Keys run from 0 to 3, but the texts skip "1": key 0 shows "0", and any key k above 0
        /// shows k + 1. For example, key 2 shows "3".
        /// </summary>
        public static readonly List<KeyValuePair<int, string>> CommandCount =
            new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(0 , "0"),
                    new KeyValuePair<int, string>(1 , "2"),
                    new KeyValuePair<int, string>(2 , "3"),
                    new KeyValuePair<int, string>(3 , "4")                   
                };

        /// <summary>
        /// Matches CommandCount key for key and adds key 4, shown as "5".
        /// </summary>
        public static readonly List<KeyValuePair<int, string>> DefaultCommandCount =
           new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(0 , "0"),
                    new KeyValuePair<int, string>(1 , "2"),
                    new KeyValuePair<int, string>(2 , "3"),
                    new KeyValuePair<int, string>(3 , "4"),
                    new KeyValuePair<int, string>(4 , "5")
                };

        /// <summary>
        /// Covers -30 to 40 in steps of 1, which is 71 possible values. The default "0" lies inside
        /// that range.
        /// </summary>
        public static readonly LzgLimitRange SignStockWarningLevelLimit = new LzgLimitRange
        {
            DefaultValue = "0",
            Min = -30,
            Max = 40,
            Step = 1
        };
    }
}
