/*
 * Sets the editability, fixed values and some values of an IEC 60870-5-103 variable's address
 * parameters. These depend on the variable type (discrete input or spontaneous measuring), the
 * addressing type, the variable's place among same-type variables in the owning slave, and whether
 * a VInput_Iec103 module block exists. Apply(variable) runs the per-parameter rule for each
 * parameter index in order, so a rule that touches another parameter can be overridden when that
 * parameter is handled later. The enums below name the parameter indices and addressing values
 * taken from CzgVariableTableItemIec103Parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Protocols.VariableBusinessRules
{
    /// <summary>
    /// Бизнес-правила для редактирования строки переменной протокола МЭК 60870-5-103
    /// </summary>
    internal class Iec103VarBusinessRule : IBusinessRule
    {
        /// <summary>
        /// Обработать все параметры
        /// </summary>
        /// <param name="variable">параметр</param>
        public void Apply(CzgVariableTableItem variable)
        {
            // Runs the overload for indices from 0 up to ParamValues.Count - 1. Any index outside
            // AddressType.Parameters is filtered out by the overload's guard.
            0.UpTo(variable.AddressType.ParamValues.Count - 1).Each((index) => Apply(variable, index));
        }

        /// <summary>
        /// Обработать конкретный параметр
        /// </summary>
        /// <param name="variable">Строка переменной</param>
        /// <param name="paramIndex">индекс строки параметра переменной</param>
        private static void Apply(CzgVariableTableItem variable, int paramIndex)
        {
            // A null variable or an out-of-range index is ignored.
            if (variable != null && paramIndex >= 0 && paramIndex < variable.AddressType.AddressType.Parameters.Count)
            {
                CzgIec103Slave iec103Slave = variable.Owner;
                var varsListFunctionType = iec103Slave.Variables.Where(v => v.VarType == variable.VarType).ToList();
                var varsListFunctionTypeWoDefault = iec103Slave.Variables.Where(v => v.VarType == variable.VarType).ToList();
                int indexOfVariable = varsListFunctionTypeWoDefault.IndexOf(variable);
                // The previous variable is the same-VarType variable just before this one in the
                // slave's Variables order. It is null for the first such variable.
                CzgVariableTableItem prevVariable = indexOfVariable > 0 ? varsListFunctionTypeWoDefault[indexOfVariable - 1] : null;
                switch (variable.VarType)
                {
                    case (int)VariableType.Input:
                    {
                        if ((Iec103Parameter)paramIndex == Iec103Parameter.Plugin)
                        {
                            // With sequential addressing, Plugin is the previous same-type
                            // variable's Plugin plus 3, so a previous value of 4 gives 7. The
                            // first variable keeps its own value.
                            if (prevVariable != null && 
                                Convert.ToInt32(variable.AddressType.ParamValues[(int)Iec103Parameter.AddrType].Value) == (int)Iec103AddressType.Sequential)
                                variable.AddressType.ParamValues[paramIndex].Value = 
                                    Convert.ToInt32(prevVariable.AddressType.ParamValues[paramIndex].Value) + 3;
                        }

                        switch ((Iec103Parameter)paramIndex)
                        {
                            // Both FixedValue and Value are set, so any earlier value is
                            // overwritten.
                            case Iec103Parameter.VInputPos: // Значение всегда 1. Не редактируется
                                variable.AddressType.ParamValues[paramIndex].IsEditable = false;
                                variable.AddressType.ParamValues[paramIndex].IsFixedValue = true;
                                variable.AddressType.ParamValues[paramIndex].FixedValue = 1;
                                variable.AddressType.ParamValues[paramIndex].Value = 1;
                                break;
                            case Iec103Parameter.Plugin:
                            case Iec103Parameter.BlockPos:
                                // Plugin and BlockPos are editable only under VInput addressing.
                                // Even then, the owning config needs at least one Module_VInput
                                // block whose LzgName equals VInput_Iec103, ignoring case.
                                variable.AddressType.ParamValues[paramIndex].IsEditable =
                                    Convert.ToInt32(variable.AddressType.ParamValues[(int)Iec103Parameter.AddrType].Value) == (int)Iec103AddressType.Vinput;
                                if (iec103Slave.Owner.Owner.BlockList.GetBlocksOfType(LzgBlockType2.Module_VInput)
                                    .Where(vinput => vinput.LzgName.Equals("VInput_Iec103", System.StringComparison.OrdinalIgnoreCase))
                                    .Select(v => new KeyValuePair<string, object>(v.Name, v.Index)).ToList().IsEmpty())
                                    // Если не настроен VInput для МЭК 103, то параметр неактивен.
                                    variable.AddressType.ParamValues[paramIndex].IsEditable = false;
                                break;
                            case Iec103Parameter.AddrType: // Если адресация - тип данных "Выбор конфигурации", то последующие парметры неактивны.
                                // Sets both flags from value != 0. When Apply covers all indices,
                                // whichever of AddrType, Plugin or BlockPos is handled later
                                // decides the final flag, and the checks after this switch can
                                // override both.
                                int value = Convert.ToInt32(variable.AddressType.ParamValues[paramIndex].Value);
                                variable.AddressType.ParamValues[(int)Iec103Parameter.Plugin].IsEditable =
                                    variable.AddressType.ParamValues[(int)Iec103Parameter.BlockPos].IsEditable = value != 0;
                                
                                break;
                        }
                    }
                        break;
                    // Spontaneous measurings follow their own rules: in this branch VInputPos is
                    // made editable and BlockPos is locked.
                    case (int)VariableType.SpontaneousMeasuring:
                        switch ((Iec103Parameter)paramIndex)
                        {
                            case Iec103Parameter.VInputPos:
                                variable.AddressType.ParamValues[paramIndex].IsEditable = true;
                                break;
                            case Iec103Parameter.BlockPos:
                                variable.AddressType.ParamValues[paramIndex].IsEditable = false;
                                break;
                            case Iec103Parameter.AddrType:
                                // VInput addressing is not kept for measurings; the value is
                                // reverted to the parameter's previous value.
                                if ((int)variable.AddressType.ParamValues[paramIndex].Value == (int)Iec103AddressType.Vinput)
                                    variable.AddressType.ParamValues[paramIndex].Value =
                                        variable.AddressType.ParamValues[paramIndex].Value_Param.OldValue; // Возвращаем старое значение из-за возможной проблемы при инициализации параметра.
                                break;
                            case Iec103Parameter.Plugin:
                                variable.AddressType.ParamValues[paramIndex].IsEditable =
                                    Convert.ToInt32(variable.AddressType.ParamValues[(int)Iec103Parameter.AddrType].Value) == (int)Iec103AddressType.CalcMeas;
                                break;
                        }
                        break;
                }

                // Runs after the type-specific switch, so it takes precedence: under
                // ConfigSelectMode, Plugin and BlockPos are locked for both variable types.
                if (((Iec103Parameter)paramIndex == Iec103Parameter.Plugin || (Iec103Parameter)paramIndex == Iec103Parameter.BlockPos)
                    && Convert.ToInt32(variable.AddressType.ParamValues[(int)Iec103Parameter.AddrType].Value) == (int)Iec103AddressType.ConfigSelectMode)
                    // Если адресация - тип данных "Выбор конфигурации", то последующие парметры неактивны.
                    variable.AddressType.ParamValues[paramIndex].IsEditable = false;

                // The first variable of its VarType gets Plugin locked with a fixed value of 0
                // unless it uses VInput addressing. Value itself is not changed here.
                if ((Iec103Parameter)paramIndex == Iec103Parameter.Plugin && Convert.ToInt32(variable.AddressType.ParamValues[(int)Iec103Parameter.AddrType].Value) !=
                    (int)Iec103AddressType.Vinput && varsListFunctionType.Count > 0 && varsListFunctionType[0] == variable)
                {
                    // Для первой переменной тосолько адресация Выбор варианта, если другая адресация, то параметр неактивен и равен 0.
                    variable.AddressType.ParamValues[paramIndex].IsEditable = false;
                    variable.AddressType.ParamValues[paramIndex].IsFixedValue = true;
                    variable.AddressType.ParamValues[paramIndex].FixedValue = 0;
                }
            }
        }
    }

    /// <summary>
    /// Тип переменной (VarType): 1 - дискретная (БСк), 2 - аналоговая (ИАк), как в CzgVariableTableItem.IsDiscrete/IsAnalog.
    /// </summary>
    internal enum VariableType
    {
        /// <summary>
        /// These numbers match the VarType values compared in the switch. Any other VarType gets
        /// only the checks after that switch.
        /// </summary>
        Input = 1,
        SpontaneousMeasuring = 2
    }

    /// <summary>
    /// Индексы параметров адреса переменной МЭК 103 (см. CzgVariableTableItemIec103Parameters).
    /// </summary>
    internal enum Iec103Parameter
    {
        /// <summary>
        /// Each member reuses a CzgVariableTableItemIec103Parameters constant, so casting a
        /// ParamValues index to this enum names that parameter.
        /// </summary>
        AddrType = CzgVariableTableItemIec103Parameters.DestParam,
        Plugin = CzgVariableTableItemIec103Parameters.DestOffsetParam,
        BlockPos = CzgVariableTableItemIec103Parameters.DestIndexParam,
        VInputPos = CzgVariableTableItemIec103Parameters.CountParam
    }

    /// <summary>
    /// Значения параметра адресации (AddrType), см. CzgVariableTableItemIec103Parameters.
    /// </summary>
    internal enum Iec103AddressType
    {
        /// <summary>
        /// Compared against the AddrType parameter value after it is converted to int.
        /// </summary>
        ConfigSelectMode = CzgVariableTableItemIec103Parameters.MasterValueParam,
        Vinput = CzgVariableTableItemIec103Parameters.BlockValueParam,
        Sequential = CzgVariableTableItemIec103Parameters.DiscreteBufferValueParam,
        CalcMeas = CzgVariableTableItemIec103Parameters.AnalogBufferValueParam
    }
}
