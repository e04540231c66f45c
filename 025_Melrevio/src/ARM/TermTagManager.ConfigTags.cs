/*
 * Builds the tag lists that expose a terminal's configuration: protection switches, settings and
 * outputs, logic elements, analogue measurements, hardware blocks and the active settings group.
 * Each builder clears a list field of this class, walks the terminal's configuration and appends
 * TermTagInfo entries. Each entry's name is a bracketed path such as "group.[protect].[setting]",
 * its second constructor argument is a running counter, and its value is read for the active
 * settings suite. Methods ending in 2 run only when m_Terminal.IsADSP2191 is true and read
 * Config91 or MapMeasurements, while CreateLogicTags and CreateAnalogueTags run only when it is
 * false. Most builders return the field itself, so a caller holds the same list that the next call
 * clears and refills.
 */
using Melrevio.CZGLib.CZG.Program;
using static Melrevio.ARM.Classes.CommFunc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.ARMLib.Classes;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Debug;


namespace Melrevio.ARM
{
    /// <summary>
    /// Класс для работы с тегами, связанными с указанным объектом TERMINAL
    /// </summary>
    public partial class TermTagManager : ISubscriber, ISubscriberWrite, IAnMeasuresSubscriber, IDisposable
    {
        #region Методы
        /// <summary>
        /// Rebuilds the protection tags from Config91. For each protect it adds an on/off switch,
        /// then a value tag and a nominal-mode flag for each setting, then one tag for each output.
        /// Any exception is logged rather than thrown, so a failure part-way leaves ProtectTags and
        /// ProtectOutputTags holding only the tags added before it.
        /// </summary>
        private List<TermTagInfo<object>> CreateProtectTags2()
        {
            try
            {
                // All three lists are emptied before the terminal check, so a terminal that is
                // null, has no Config or is not IsADSP2191 ends up with empty lists rather than
                // stale ones.
                ProtectTags.Clear();
                ProtectOutputTags.Clear();
                // ProtectInputTags is only emptied here. This method adds nothing to it.
                ProtectInputTags.Clear();
                // k runs across every protect, setting, flag and output in one sequence. For
                // example, a first protect with two settings and one output gets 0 for its switch,
                // 1 to 4 for its settings and flags, and 5 for its output, and the next protect
                // starts at 6.
                int k = 0;
                if (m_Terminal != null && m_Terminal.Config != null && m_Terminal.IsADSP2191)
                {
                    CzgConfig2 serialized_info = m_Terminal.Config91;
                    // One timestamp is taken for the whole pass, so every tag built here carries
                    // the same Date.
                    DateTime now = DateTime.Now;
                    foreach (CzgProtect2 czgprotect in serialized_info.ProtectList)
                    {
                        // The switch value is ProtectEnabled_Param at the active settings index.
                        // Turning the bool into 1 or 0 and comparing it with 0 gives the same bool
                        // back. The tag is read-only when the protect does not allow its enable
                        // state to change.
                        TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", ProtectGroupName, TerminalEncoding.GetString(czgprotect.Name), ProtectOnOffName), k++, ((czgprotect.ProtectEnabled_Param.GetValue(serialized_info.SettingSuiteList.ActiveSettingsIndex) ? 1 : 0) != 0))
                        {
                            Category = (int)ARM1TagCategories.Protect,
                            Date = now,
                            MeasureUnit = String.Empty,
                            Range = "False or True",
                            TagType = (int)TagTypes.BINARY,
                            IsReadOnly = !czgprotect.ProtectEnableChangeAllowed
                        };
                        ProtectTags.Add(option);
                        foreach (CzgProtectSetting2 czgsetting in czgprotect.Settings)
                        {
                            // A setting's value is likewise taken for the active settings suite
                            // only. Other suites are not exposed as tags.
                            double num1 = czgsetting.Value_Param.GetValue(serialized_info.SettingSuiteList.ActiveSettingsIndex);
                            // The range text uses F5 with the current culture, so a minimum of 1
                            // and a maximum of 10 read "1.00000..10.00000" or use a comma
                            // separator, depending on the culture. Minimum and Maximum also carry
                            // the numbers themselves.
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", ProtectGroupName, TerminalEncoding.GetString(czgprotect.Name), czgsetting.Name), k++, num1)
                            {
                                Category = (int)ARM1TagCategories.Protect,
                                Date = now,
                                MeasureUnit = czgsetting.Unit.Name,
                                Range = String.Format("{0:F5}..{1:F5}", czgsetting.Minimum, czgsetting.Maximum),
                                Minimum = czgsetting.Minimum,
                                Maximum = czgsetting.Maximum,
                                TagType = (int)TagTypes.REAL
                            };
                            ProtectTags.Add(option);
                            // The flag is true when the setting is currently in Nominal unit mode.
                            // It is writable only when AvailableUnitModes equals NominalOrAbsolute
                            // exactly, so a setting that offers a single mode gets a read-only
                            // flag.
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}].{3}", ProtectGroupName, TerminalEncoding.GetString(czgprotect.Name), czgsetting.Name, ProtectSettingIsNominalName), k++, ((czgsetting.UnitMode == UnitMode.Nominal) ? true : false))
                            {
                                Category = (int)ARM1TagCategories.Protect,
                                Date = now,
                                MeasureUnit = czgsetting.Unit.Name,
                                Range = String.Format(String.Format("True,False", new object[0])),
                                TagType = (int)TagTypes.BINARY,
                                IsReadOnly = !(czgsetting.AvailableUnitModes == UnitMode.NominalOrAbsolute)
                            };
                            ProtectTags.Add(option);
                        }
                        foreach (CzgProtectOutput2 czgoutput in czgprotect.Outputs)
                        {
                            // An output is named "O" plus its Index plus one, so Index 0 becomes
                            // "O1". It starts as false and still takes a number from k.
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", ProtectGroupName, TerminalEncoding.GetString(czgprotect.Name), ("O" + (czgoutput.Index + 1))), k++, false)
                            {
                                Category = (int)ARM1TagCategories.Protect,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Format(String.Format("False or True", new object[0])),
                                TagType = (int)TagTypes.BINARY
                            };
                            TermTagInfo<object> info = option;
                            // Output tags go to ProtectOutputTags, not ProtectTags, so the
                            // returned list does not contain them. Callers reach them through the
                            // field.
                            ProtectOutputTags.Add(info);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // The message and stack trace are written to the debug log at the
                // TagDeviceDriverMessage level. The method then returns normally.
                DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, (err.Message + Environment.NewLine) + err.StackTrace), DebugLevel.TagDeviceDriverMessage);
            }
            return ProtectTags;
        }
        /// <summary>
        /// Rebuilds the logic tags for terminals that are not IsADSP2191. Each DT entry becomes a
        /// real-valued tag and each program lining becomes a binary tag, numbered in one sequence
        /// by k.
        /// </summary>
        private List<TermTagInfo<object>> CreateLogicTags()
        {
            try
            {
                LogicTags.Clear();
                int k = 0;
                // The terminal check is the reverse of CreateLogicTags2. Both methods fill the
                // same LogicTags field, so only one of them produces tags for a given terminal.
                if (m_Terminal != null && m_Terminal.Config != null && !m_Terminal.IsADSP2191)
                {
                    // If Config is not a CZGConfig, the cast yields null and LogicTags stays empty
                    // without any error being logged.
                    CZGConfig serialized_info = m_Terminal.Config as CZGConfig;
                    if (serialized_info != null)
                    {
                        DateTime now = DateTime.Now;
                        foreach (CZGDT czgdt in serialized_info.DTList)
                        {
                            // DT tags share the Protect category with protection tags. They use
                            // the fixed limits 0 and 9999, and their range text is formatted with
                            // F5 in the current culture.
                            TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.[{1}]", LogicGroupName, czgdt.Name), k++, czgdt.DTValue)
                            {
                                Category = (int)ARM1TagCategories.Protect,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Format("{0:F5}..{1:F5}", 0, 9999.0),
                                Minimum = 0.0,
                                Maximum = 9999.0,
                                TagType = (int)TagTypes.REAL
                            };
                            LogicTags.Add(option);
                        }
                        foreach (CzgProgramLining czgPL in serialized_info.ProgramLinings)
                        {
                            // Program linings follow the DT entries, so their numbers continue
                            // from where the DT loop left k. With three DT entries, the first
                            // lining gets 3.
                            TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.[{1}]", LogicGroupName, czgPL.Name), k++, czgPL.Value)
                            {
                                Category = (int)ARM1TagCategories.Protect,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Format("False or True"),
                                TagType = (int)TagTypes.BINARY
                            };
                            LogicTags.Add(option);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Failures are logged as in the other builders, and LogicTags keeps whatever was
                // added before the exception.
                DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, (err.Message + Environment.NewLine) + err.StackTrace), DebugLevel.TagDeviceDriverMessage);
            }
            return LogicTags;
        }
        /// <summary>
        /// Rebuilds the logic tags from the logic elements of Config91. ChRom elements get five
        /// fixed tags. Every other element gets one tag per setting, with values read for the
        /// active settings suite.
        /// </summary>
        private List<TermTagInfo<object>> CreateLogicTags2()
        {
            try
            {
                LogicTags.Clear();
                int k = 0;
                if (m_Terminal != null && m_Terminal.Config != null && m_Terminal.IsADSP2191)
                {
                    CzgConfig2 serialized_info = m_Terminal.Config91;
                    DateTime now = DateTime.Now;
                    foreach (CzgLogicElement2 czglogic in serialized_info.LogicElements)
                    {
                        // The as-cast separates ChRom elements from the rest. Anything else,
                        // including null entries in the cast sense, falls to the generic
                        // per-setting branch.
                        ChRom czgdt = czglogic as ChRom;
                        if (czgdt != null)
                        {
                            // The five ChRom tags are named Setting0 to Setting4 and hold NMax,
                            // NMin, NStart, DeadLevelCount and the dead levels, taking five
                            // consecutive numbers from k.
                            LogicTags.Add(new TermTagInfo<object>(String.Format("{0}.[{1}].Setting{2}", LogicGroupName, czglogic.Name, 0), k++, czgdt.NMax)
                            {
                                Category = (int)ARM1TagCategories.Protect,
                                Date = now,
                                MeasureUnit = String.Empty,
                                TagType = (int)TagTypes.UINT,
                                IsReadOnly = !czgdt.SettingChangeable
                            });
                            LogicTags.Add(new TermTagInfo<object>(String.Format("{0}.[{1}].Setting{2}", LogicGroupName, czglogic.Name, 1), k++, czgdt.NMin)
                            {
                                Category = (int)ARM1TagCategories.Protect,
                                Date = now,
                                MeasureUnit = String.Empty,
                                TagType = (int)TagTypes.UINT,
                                IsReadOnly = !czglogic.SettingChangeable
                            });
                            LogicTags.Add(new TermTagInfo<object>(String.Format("{0}.[{1}].Setting{2}", LogicGroupName, czglogic.Name, 2), k++, czgdt.NStart)
                            {
                                Category = (int)ARM1TagCategories.Protect,
                                Date = now,
                                MeasureUnit = String.Empty,
                                TagType = (int)TagTypes.UINT,
                                IsReadOnly = !czglogic.SettingChangeable
                            });
                            // DeadLevelCount is always read-only, whatever SettingChangeable says.
                            // The other four tags follow the element's SettingChangeable flag.
                            LogicTags.Add(new TermTagInfo<object>(String.Format("{0}.[{1}].Setting{2}", LogicGroupName, czglogic.Name, 3), k++, czgdt.DeadLevelCount)
                            {
                                Category = (int)ARM1TagCategories.Protect,
                                Date = now,
                                MeasureUnit = String.Empty,
                                TagType = (int)TagTypes.UINT,
                                IsReadOnly = true
                            });
                            // The dead levels are fetched for the active settings suite and typed
                            // UINT_MAS, so this tag's value is the collection GetDeadLevels
                            // returns rather than a single number.
                            LogicTags.Add(new TermTagInfo<object>(String.Format("{0}.[{1}].Setting{2}", LogicGroupName, czglogic.Name, 4), k++, czgdt.GetDeadLevels(serialized_info.SettingSuiteList.ActiveSettingsIndex))
                            {
                                Category = (int)ARM1TagCategories.Protect,
                                Date = now,
                                MeasureUnit = String.Empty,
                                TagType = (int)TagTypes.UINT_MAS,
                                IsReadOnly = !czglogic.SettingChangeable
                            });
                        }
                        else
                        {
                            // An element with SettingCount 0 adds no tags and does not advance k.
                            for (int i = 0; i < czglogic.SettingCount; i++)
                            {
                                // A single setting gets the plain name "group.[element]" with no
                                // Setting suffix, and its value comes from SettingValue_Param
                                // rather than SettingValue_Params.
                                if (czglogic.SettingCount == 1)
                                {
                                    TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.[{1}]", LogicGroupName, czglogic.Name), k++, czglogic.SettingValue_Param.GetValue(serialized_info.SettingSuiteList.ActiveSettingsIndex))
                                    {
                                        Category = (int)ARM1TagCategories.Protect,
                                        Date = now,
                                        MeasureUnit = String.Empty,
                                        TagType = (int)TagTypes.REAL,
                                        IsReadOnly = !czglogic.SettingChangeable
                                    };
                                    LogicTags.Add(option);
                                }
                                else
                                {
                                    // With several settings, each one is named by its position.
                                    // SettingCount 3 yields Setting0, Setting1 and Setting2, read
                                    // from SettingValue_Params[0] to [2], so that array must hold
                                    // at least SettingCount entries.
                                    TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.[{1}].Setting{2}", LogicGroupName, czglogic.Name, i), k++, czglogic.SettingValue_Params[i].GetValue(serialized_info.SettingSuiteList.ActiveSettingsIndex))
                                    {
                                        Category = (int)ARM1TagCategories.Protect,
                                        Date = now,
                                        MeasureUnit = String.Empty,
                                        TagType = (int)TagTypes.REAL,
                                        IsReadOnly = !czglogic.SettingChangeable
                                    };
                                    LogicTags.Add(option);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
               // Errors are logged, and LogicTags keeps the tags built before the failure.
               DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, (err.Message + Environment.NewLine) + err.StackTrace), DebugLevel.TagDeviceDriverMessage);
            }
            return LogicTags;
        }
        /// <summary>
        /// Создает и обновляет набор тегов, привязанных к аналоговым сигналам
        /// </summary>
        private List<TermTagInfo<object>> CreateAnalogueTags()
        {
            // The lock keeps other code that locks AnalogueTags from seeing the list half rebuilt.
            // This method has no try/catch, so an exception releases the lock and reaches the
            // caller.
            lock (AnalogueTags)
            {
                AnalogueTags.Clear();
                int k = 0;
                // Besides the shared checks, this path needs Config81. Without it the list is
                // simply left empty.
                if (m_Terminal?.Config != null && !m_Terminal.IsADSP2191 && m_Terminal.Config81 != null)
                {
                    CZGConfig serialized_info = m_Terminal.Config81;
                    DateTime now = DateTime.Now;
                    foreach (CZGVector czgvector in serialized_info.VectorList)
                    {
                        // The value tag takes the current k without advancing it, and the angle or
                        // frequency tag below then takes the same number through k++. For the
                        // first vector, value and angle are both 0 and the nominal tag is 1. The
                        // second vector uses 2, 2 and 3.
                        TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.[{1}].{2}", AnalogueGroupName, czgvector.Name, AnalogueValueTagName), k, 0.0)
                        {
                            Category = (int)ARM1TagCategories.Analogue,
                            Date = now
                        };
                        // Only voltage, current and resistance vectors get a unit. Any other
                        // measurand type leaves MeasureUnit as the constructor left it.
                        switch (czgvector.MeasurandType)
                        {
                            case VectorMeasurandType.Voltage:
                                option.MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Voltage;
                                break;
                            case VectorMeasurandType.Current:
                                option.MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Current;
                                break;
                            case VectorMeasurandType.Resistance:
                                option.MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Resistance;
                                break;
                            default:
                                break;
                        }
                        option.Range = String.Format("Any double");
                        option.TagType = (int)TagTypes.REAL;
                        AnalogueTags.Add(option);
                        // Average vectors get a frequency tag in hertz, and other vectors get an
                        // angle tag in degrees. Both variants carry the same -360..360 limits.
                        option = new TermTagInfo<object>(String.Format("{0}.[{1}].{2}", AnalogueGroupName, czgvector.Name, (czgvector.VectorType == CZGVectorType.Average) ? AnalogueAvgFreqTagName : AnalogueAngleTagName), k++, 0.0)
                        {
                            Category = (int)ARM1TagCategories.Analogue,
                            Date = now,
                            MeasureUnit = (czgvector.VectorType == CZGVectorType.Average) ? Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Hz : Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Grad,
                            Range = String.Format("-360..360"),
                            TagType = (int)TagTypes.REAL,
                            Minimum = -360.0,
                            Maximum = 360.0
                        };
                        AnalogueTags.Add(option);
                        // The nominal tag holds the configured Nominal of the vector and has no
                        // unit or range text.
                        option = new TermTagInfo<object>(String.Format("{0}.[{1}].{2}", AnalogueGroupName, czgvector.Name, AnalogueNominalTagName), k++, czgvector.Nominal)
                        {
                            Category = (int)ARM1TagCategories.Analogue,
                            Date = now,
                            MeasureUnit = String.Empty,
                            Range = String.Empty,
                            TagType = (int)TagTypes.REAL
                        };
                        AnalogueTags.Add(option);
                    }
                }
            }
            return AnalogueTags;
        }
        /// <summary>
        /// Rebuilds the analogue tags for IsADSP2191 terminals from four sources in order: analogue
        /// inputs, protect vectors, calculated measurings and protect-level calculated measures.
        /// Names come from TerminalEncoding. It runs under the same lock and exception rules as
        /// CreateAnalogueTags.
        /// </summary>
        private List<TermTagInfo<object>> CreateAnalogueTags2()
        {
            lock (AnalogueTags)
            {
                AnalogueTags.Clear();
                int k = 0;
                if (m_Terminal != null && m_Terminal.Config != null && m_Terminal.IsADSP2191)
                {
                    DateTime now = DateTime.Now;
                    // Inputs come from MapMeasurements, not from Config91, so MapMeasurements and
                    // its AnaloguesDescription must already be set.
                    foreach (AnInputDesc andesc in m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs)
                    {
                        TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.[{1}].{2}", AnalogueGroupName, TerminalEncoding.GetString(andesc.Name), AnalogueValueTagName), k, 0.0)
                        {
                            Category = (int)ARM1TagCategories.Analogue,
                            Date = now
                        };
                        // MeasureType is an int, so it is compared with the enum values cast to
                        // int. Only voltage and current are matched here, and any other value
                        // leaves the unit unset.
                        switch (andesc.MeasureType)
                        {
                            case (int)VectorMeasurandType.Voltage:
                                option.MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Voltage;
                                break;
                            case (int)VectorMeasurandType.Current:
                                option.MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Current;
                                break;
                            default:
                                break;
                        }
                        option.Range = String.Format("Any double");
                        option.TagType = (int)TagTypes.REAL;
                        AnalogueTags.Add(option);

                        // The angle tag shares its number with the preceding value tag, following
                        // the same k pattern as CreateAnalogueTags.
                        option = new TermTagInfo<object>(String.Format("{0}.[{1}].{2}", AnalogueGroupName, TerminalEncoding.GetString(andesc.Name), AnalogueAngleTagName), k++, 0.0)
                        {
                            Category = (int)ARM1TagCategories.Analogue,
                            Date = now,
                            MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Grad,
                            Range = String.Format("-360..360"),
                            TagType = (int)TagTypes.REAL,
                            Minimum = -360.0,
                            Maximum = 360.0
                        };
                        AnalogueTags.Add(option);
                        // The nominal tag's unit is voltage for voltage inputs and current for
                        // every other type, including types that got no unit on their value tag.
                        option = new TermTagInfo<object>(String.Format("{0}.[{1}].{2}", AnalogueGroupName, TerminalEncoding.GetString(andesc.Name), AnalogueNominalTagName), k++, andesc.Nominal)
                        {
                            Category = (int)ARM1TagCategories.Analogue,
                            Date = now,
                            MeasureUnit = (andesc.MeasureType == (int)VectorMeasurandType.Voltage) ? 
                            Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Voltage : 
                            Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Current,
                            Range = String.Format("Any double"),
                            TagType = (int)TagTypes.REAL
                        };
                        AnalogueTags.Add(option);
                    }
                    // Protect vector tags add a level to the name,
                    // "group.[protect].[vector].suffix", so vectors that share a name under
                    // different protects stay distinct.
                    foreach (ProtectDesc protectDesc in m_Terminal.MapMeasurements.ProtectsDescription.Protects)
                    {
                        foreach (ProtectVectorInfo protectVectorDesc in protectDesc.ProtectVectors)
                        {
                            TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}].{3}", AnalogueGroupName, TerminalEncoding.GetString(protectDesc.Name), TerminalEncoding.GetString(protectVectorDesc.VectorName), AnalogueValueTagName), k, 0.0)
                            {
                                Category = (int)ARM1TagCategories.Analogue,
                                Date = now
                            };
                            switch (protectVectorDesc.VectorMeasureType)
                            {
                                case (int)VectorMeasurandType.Voltage:
                                    option.MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Voltage;
                                    break;
                                case (int)VectorMeasurandType.Current:
                                    option.MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Current;
                                    break;
                                default:
                                    break;
                            }
                            option.Range = String.Format("Any double");
                            option.TagType = (int)TagTypes.REAL;
                            AnalogueTags.Add(option);

                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}].{3}", AnalogueGroupName, TerminalEncoding.GetString(protectDesc.Name), TerminalEncoding.GetString(protectVectorDesc.VectorName), AnalogueAngleTagName), k++, 0.0)
                            {
                                Category = (int)ARM1TagCategories.Analogue,
                                Date = now,
                                MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Grad,
                                Range = String.Format("-360..360"),
                                TagType = (int)TagTypes.REAL,
                                Minimum = -360.0,
                                Maximum = 360.0
                            };
                            AnalogueTags.Add(option);
                            // The nominal comes from VectorNominal, and the unit follows the same
                            // voltage-else-current rule as the inputs.
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}].{3}", AnalogueGroupName, TerminalEncoding.GetString(protectDesc.Name), TerminalEncoding.GetString(protectVectorDesc.VectorName), AnalogueNominalTagName), k++, protectVectorDesc.VectorNominal)
                            {
                                Category = (int)ARM1TagCategories.Analogue,
                                Date = now,
                                MeasureUnit = (protectVectorDesc.VectorMeasureType == (int)VectorMeasurandType.Voltage) ?
                                Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Voltage :
                                Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Current,
                                Range = String.Format("Any double"),
                                TagType = (int)TagTypes.REAL
                            };
                            AnalogueTags.Add(option);
                        }
                    }
                    // Calculated measurings come from Config91 and are named under the
                    // CalcMeasureName level. Each gets only a value tag, and k is not advanced, so
                    // every tag in this loop carries the number k had after the protect vectors.
                    foreach (CalculatedMeasuring czgCalcMeasure in m_Terminal.Config91.CalculatedMeasuringList)
                    {
                        TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.{1}.[{2}].{3}", AnalogueGroupName, CalcMeasureName, TerminalEncoding.GetString(czgCalcMeasure.Name), AnalogueValueTagName), k, 0.0)
                        {
                            // A calculated measuring without a MeasuringUnit gets an empty unit
                            // instead of causing a null dereference.
                            Category = (int)ARM1TagCategories.Analogue,
                            Date = now,
                            MeasureUnit = czgCalcMeasure.MeasuringUnit != null ? czgCalcMeasure.MeasuringUnit.Name : string.Empty,
                            Range = String.Format("Any double"),
                            TagType = (int)TagTypes.REAL
                        };
                        AnalogueTags.Add(option);
                    }

                    // Protects are walked a second time so that their calculated measures come
                    // after all calculated measurings. Only a value tag is added here too, again
                    // at the current k without advancing it.
                    foreach (ProtectDesc protectDesc in m_Terminal.MapMeasurements.ProtectsDescription.Protects)
                    {
                        foreach (ProtectCalcMeasuresInfo calcMeasureInfo in protectDesc.CalcMeasures)
                        {
                            TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}].{3}",
                                AnalogueGroupName, TerminalEncoding.GetString(protectDesc.Name), TerminalEncoding.GetString(calcMeasureInfo.Name), AnalogueValueTagName), k, 0.0)
                            {
                                Category = (int)ARM1TagCategories.Analogue,
                                Date = now
                            };
                            // The unit follows the same voltage or current match, and other types
                            // stay without a unit.
                            switch (calcMeasureInfo.MeasureType)
                            {
                                case (int)VectorMeasurandType.Voltage:
                                    option.MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Voltage;
                                    break;
                                case (int)VectorMeasurandType.Current:
                                    option.MeasureUnit = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateAnalogueTags_Current;
                                    break;
                                default:
                                    break;
                            }
                            
                            option.Range = String.Format("Any double");
                            option.TagType = (int)TagTypes.REAL;
                            AnalogueTags.Add(option);
                        }
                    }
                }
            }
            // The field itself is returned, so later rebuilds change the list this caller holds.
            return AnalogueTags;
        }
        /// <summary>
        /// Builds one list of nine read-only string tags for each physical block in Config91. Name
        /// and type come from the configuration, and the other seven tags start as empty strings.
        /// </summary>
        private List<List<TermTagInfo<object>>> CreateHardwareConfigTags()
        {
            try
            {
                // The lock is taken inside the try, so on an exception the lock is released before
                // the error is logged.
                lock (HardwareModulesTags)
                {
                    HardwareModulesTags.Clear();
                    if (m_Terminal != null && m_Terminal.Config != null && m_Terminal.IsADSP2191)
                    {
                        CzgConfig2 serialized_info = m_Terminal.Config91;
                        DateTime now = DateTime.Now;
                        List<TermTagInfo<object>> res = null;
                        int i = 0;
                        // Non-physical blocks are skipped and do not advance i. With blocks that
                        // are physical, non-physical, physical, the two physical ones are named
                        // with indices 0 and 1.
                        foreach (var b in serialized_info.BlockList.Where(item => item.IsPhysical))
                        {
                            // j restarts at 0 for each block, so tag numbers run 0 to 8 within
                            // every inner list rather than across the whole result.
                            int j = 0;
                            res = new List<TermTagInfo<object>>();
                            // The first tag holds the block's configured Name.
                            TermTagInfo<object> option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", HardwareModuleName, HardwareModuleBlockName + i.ToString(), HardwareModuleNameName), j++, b.Name)
                            {
                                Category = (int)ARM1TagCategories.Hardware,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Empty,
                                TagType = (int)TagTypes.STRING,
                                IsReadOnly = true
                            };
                            res.Add(option);
                            // The second tag holds the name of the block's LzgBlock, which must
                            // not be null or the whole rebuild stops at this block.
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", HardwareModuleName, HardwareModuleBlockName + i.ToString(), HardwareModuleTypeName), j++, b.LzgBlock.Name)
                            {
                                Category = (int)ARM1TagCategories.Hardware,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Empty,
                                TagType = (int)TagTypes.STRING,
                                IsReadOnly = true
                            };
                            res.Add(option);
                            // The bar code and the six tags after it are created empty here.
                            // Nothing in this method gives them a value.
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", HardwareModuleName, HardwareModuleBlockName + i.ToString(), HardwareModuleBarCodeName), j++, String.Empty)
                            {
                                Category = (int)ARM1TagCategories.Hardware,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Empty,
                                TagType = (int)TagTypes.STRING,
                                IsReadOnly = true
                            };
                            res.Add(option);
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", HardwareModuleName, HardwareModuleBlockName + i.ToString(), HardwareModuleCodeName), j++, String.Empty)
                            {
                                Category = (int)ARM1TagCategories.Hardware,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Empty,
                                TagType = (int)TagTypes.STRING,
                                IsReadOnly = true
                            };
                            res.Add(option);
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", HardwareModuleName, HardwareModuleBlockName + i.ToString(), HardwareModuleGroupNoName), j++, String.Empty)
                            {
                                Category = (int)ARM1TagCategories.Hardware,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Empty,
                                TagType = (int)TagTypes.STRING,
                                IsReadOnly = true
                            };
                            res.Add(option);
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", HardwareModuleName, HardwareModuleBlockName + i.ToString(), HardwareModuleVersionSpecifName), j++, String.Empty)
                            {
                                Category = (int)ARM1TagCategories.Hardware,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Empty,
                                TagType = (int)TagTypes.STRING,
                                IsReadOnly = true
                            };
                            res.Add(option);
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", HardwareModuleName, HardwareModuleBlockName + i.ToString(), HardwareModuleCardVersionName), j++, String.Empty)
                            {
                                Category = (int)ARM1TagCategories.Hardware,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Empty,
                                TagType = (int)TagTypes.STRING,
                                IsReadOnly = true
                            };
                            res.Add(option);
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", HardwareModuleName, HardwareModuleBlockName + i.ToString(), HardwareModuleLoaderVersionName), j++, String.Empty)
                            {
                                // The loader version tag is the only one whose range text is set,
                                // and it reads "hex".
                                Category = (int)ARM1TagCategories.Hardware,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = "hex",
                                TagType = (int)TagTypes.STRING,
                                IsReadOnly = true
                            };
                            res.Add(option);
                            option = new TermTagInfo<object>(String.Format("{0}.[{1}].[{2}]", HardwareModuleName, HardwareModuleBlockName + i.ToString(), HardwareModuleVersionAKUnitName), j++, String.Empty)
                            {
                                Category = (int)ARM1TagCategories.Hardware,
                                Date = now,
                                MeasureUnit = String.Empty,
                                Range = String.Empty,
                                TagType = (int)TagTypes.STRING,
                                IsReadOnly = true
                            };
                            res.Add(option);

                            // Each block's inner list is added only after all nine tags are built,
                            // so a failure inside a block drops that block entirely.
                            HardwareModulesTags.Add(res);
                            i++;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, (err.Message + Environment.NewLine) + err.StackTrace), DebugLevel.TagDeviceDriverMessage);
            }
            // The flag is cleared after the try/catch, so it is reset both after a successful
            // rebuild and after a logged failure.
            hardwareConfigurtionOfBlocksReaded = false;
            return HardwareModulesTags;
        }
        /// <summary>
        /// Создает и обновляет набор тегов, привязанных к группам уставок
        /// </summary>
        private List<TermTagInfo<object>> CreateGroupSettingTags()
        {
            // Each call replaces the ActiveGroupSettingsTag field with a new tag. It has number 0
            // and the int value 0, and its range text is taken from ActiveSettingsGroup.
            ActiveGroupSettingsTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", GroupSettingsUnit, "ActiveSettingsGroup"), 0, 0)
            {
                Category = (int)ARM1TagCategories.SettGR,
                Date = DateTime.Now,
                MeasureUnit = string.Empty,
                Range = ActiveSettingsGroup,
                TagType = (int)TagTypes.UINT,
                IsReadOnly = true
            };
            // Unlike the other builders, this returns a new one-element list that is not stored in
            // any field.
            return new List<TermTagInfo<object>> { ActiveGroupSettingsTag };
        }
        #endregion Методы
    }
}
