/*
 * Reads the limits section into a limits list, with one entry per element in the order of the
 * section's keys. Parameter 12 of each element selects the limit type, which decides how
 * parameters 13 onward are read. Range and Flag use fixed numbers, Enum uses a count followed by
 * strings, and EnumWithValue and FlagsSet use a count followed by triples of Russian name, English
 * name and value or mask. Parameters 0 to 11 hold settings common to all types and are read only
 * once a limit object exists, so an element of an unrecognised type adds nothing. Units are looked
 * up by index in the owner's unit list, so that list should already be loaded or every unit comes
 * out null.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2
{
    internal class LzgLimitListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            // Entry point from the component interface; the cast throws InvalidCastException if
            // the component is of any other type.
            Load(lzgReader, (LzgLimitsList)component);
        }

        protected virtual void Load(IETALReader lzgLoader, LzgLimitsList limitsList)
        {
            string componentName = limitsList.ComponentName;
            int count = lzgLoader.GetElementsCount(componentName);
            for (int i = 0; i < count; i++)
            {
                // Keys are taken by position, so the order of limits in the list follows the order
                // of elements in the section.
                string key = lzgLoader.Section(componentName).ElementKey(i);
                // A missing parameter 12 reads as 0 and is cast as it is; a value that matches
                // none of the cases below leaves lzgLimitBase null.
                LzgLimitType limitType = (LzgLimitType)lzgLoader.ReadElementParameterAsInt(componentName, key, 12, 0);
                LzgLimitBase lzgLimitBase = null;
                switch (limitType)//Если тип элемента перечисления - Enum, считываем количество значений функции
                {
                    // Parameters 13, 14 and 15 hold the maximum, minimum and step in that order,
                    // and each defaults to 0.
                    case LzgLimitType.Range:
                        lzgLimitBase = new LzgLimitRange
                        {
                            Max = lzgLoader.ReadElementParameterAsDouble(componentName, key, 13, 0),
                            Min = lzgLoader.ReadElementParameterAsDouble(componentName, key, 14, 0),
                            Step = lzgLoader.ReadElementParameterAsDouble(componentName, key, 15, 0),
                        };
                        break;
                    case LzgLimitType.Enum:
                        List<string> ie = new List<string>();
                        // Parameter 13 gives the number of strings, and each string has its own
                        // parameter from 14 on; for a count of 3 the values are read from 14, 15
                        // and 16.
                        int ieCount = lzgLoader.ReadElementParameterAsInt(componentName, key, 13, 0);
                        for (int j = 0; j < ieCount; j++)
                            ie.Add(lzgLoader.ReadElementParameterAsString(componentName, key, 14 + j, ""));
                        lzgLimitBase = new LzgLimitEnum { Values = ie };
                        break;
                    case LzgLimitType.EnumWithValue:
                        List<EnumWithValue> iewv = new List<EnumWithValue>();
                        int iewvCount = lzgLoader.ReadElementParameterAsInt(componentName, key, 13, 0);
                        // Each value takes three parameters (Russian name, English name and
                        // value), so item j starts at 14 + 3j; with a count of 2 the reads cover
                        // 14–16 and then 17–19.
                        int iewvParamIndex = 14;
                        for (int j = 0; j < iewvCount; j++)
                        {
                            iewv.Add(new EnumWithValue
                            {
                                Name_Param =
                                {
                                    Ru = lzgLoader.ReadElementParameterAsString(componentName, key, iewvParamIndex, string.Empty),
                                    En = lzgLoader.ReadElementParameterAsString(componentName, key, iewvParamIndex + 1, string.Empty)
                                },
                                Value = lzgLoader.ReadElementParameterAsString(componentName, key, iewvParamIndex + 2, "")
                            });
                            iewvParamIndex = iewvParamIndex + 3;
                        }
                        lzgLimitBase = new LzgLimitEnumWithValue { Values = iewv };
                        break;
                    case LzgLimitType.Flag:
                        // Parameter 13 is the value used when unchecked, and 14 the value used
                        // when checked.
                        LimitFlagValue value = new LimitFlagValue
                        {
                            UncheckValue = lzgLoader.ReadElementParameterAsDouble(componentName, key, 13, 0),
                            CheckValue = lzgLoader.ReadElementParameterAsDouble(componentName, key, 14, 0)
                        };
                        lzgLimitBase = new LzgLimitFlag { Value = value };
                        break;
                    case LzgLimitType.String:
                        // Both string flags default to true when their parameters are missing,
                        // unlike the shared flags below, which default to false.
                        lzgLimitBase = new LzgLimitString { AllowUseRusChars = lzgLoader.ReadElementParameterAsBool(componentName, key, 13, true), AllowUseDigits = lzgLoader.ReadElementParameterAsBool(componentName, key, 14, true) };
                        break;
                    case LzgLimitType.IPAdress:
                        // A missing parameter 13 allows a zero address.
                        lzgLimitBase = new LzgLimitIPAdress { AllowUseZeroIP = lzgLoader.ReadElementParameterAsBool(componentName, key, 13, true) };
                        break;
                    case LzgLimitType.MacAdress:
                        // MAC address and radio button limits read no type-specific parameters.
                        lzgLimitBase = new LzgLimitMacAdress();
                        break;
                    case LzgLimitType.FlagsSet:
                        List<LimitFlagsSetValue> values = new List<LimitFlagsSetValue>();
                        int valCount = lzgLoader.ReadElementParameterAsInt(componentName, key, 13, 0);
                        // Same three-parameter layout as EnumWithValue, but the third parameter is
                        // read as an unsigned 64-bit mask rather than as a string.
                        int paramIndex = 14;
                        for (int j = 0; j < valCount; j++)
                        {
                            values.Add(new LimitFlagsSetValue
                            {
                                Name_Param =
                                {
                                    Ru = lzgLoader.ReadElementParameterAsString(componentName, key, paramIndex, string.Empty),
                                    En = lzgLoader.ReadElementParameterAsString(componentName, key, paramIndex + 1, string.Empty)
                                },
                                AddingMask = lzgLoader.ReadElementParameterAsULong(componentName, key, paramIndex + 2, 0)
                            });
                            paramIndex = paramIndex + 3;
                        }
                        lzgLimitBase = new LzgLimitFlagsSet { Values = values };
                        break;
                    case LzgLimitType.RadioButton:
                        lzgLimitBase = new LzgLimitRadioButton();
                        break;
                }

                // Shared settings are read only for recognised types; an element of any other type
                // leaves no entry in the list.
                if (lzgLimitBase != null)
                {
                    lzgLimitBase.Owner = limitsList;
                    // Both language names start out as the element key; parameters 10 and 11 below
                    // fill a separate parameter name.
                    lzgLimitBase.Name_Param.Ru = lzgLimitBase.Name_Param.En = key;
                    lzgLimitBase.DefaultValue = lzgLoader.ReadElementParameterAsString(componentName, key, 0, string.Empty);
                    // Parameter 1 is a 1-based unit index with default 1. After subtracting 1, a
                    // value of 3 selects UnitList[2], while 0, a negative value or a value past
                    // the end of the list leaves the unit null.
                    int unitIndex = lzgLoader.ReadElementParameterAsInt(componentName, key, 1, 1) - 1;
                    lzgLimitBase.Unit = unitIndex >= 0 && unitIndex < limitsList.Owner.UnitList.Count ? limitsList.Owner.UnitList[unitIndex] : null;
                    lzgLimitBase.IsEditable = lzgLoader.ReadElementParameterAsBool(componentName, key, 2, false);
                    lzgLimitBase.IsVisible = lzgLoader.ReadElementParameterAsBool(componentName, key, 3, false);
                    // The limit's current OrderNumber is the default, so a missing parameter 5
                    // keeps the value the new limit starts with.
                    lzgLimitBase.OrderNumber = lzgLoader.ReadElementParameterAsInt(componentName, key, 5, lzgLimitBase.OrderNumber);
                    lzgLimitBase.IsEditableInCZGGenerator = lzgLoader.ReadElementParameterAsBool(componentName, key, 6, false);
                    lzgLimitBase.ParamName_Param.Ru = lzgLoader.ReadElementParameterAsString(componentName, key, 10, string.Empty);
                    lzgLimitBase.ParamName_Param.En = lzgLoader.ReadElementParameterAsString(componentName, key, 11, string.Empty);

                    lzgLimitBase.LimitType = limitType;
                    // The limit is added only after all of its fields, including the type, are
                    // set.
                    limitsList.Add(lzgLimitBase);
                }
            }
        }
    }
}
