using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protocols.VariableBusinessRules;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using NLog;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec103Master
{
    internal class CzgIec103SlavesLoadAlgorithm_5_0_0_2 : CzgIec103SlavesLoadAlgorithm_4_5_0_9
    {
    }

    internal class CzgIec103SlavesSaveAlgorithm_5_0_0_2 : CzgIec103SlavesSaveAlgorithm_4_5_0_9
    {
    }

    /// <summary>
    /// Holds one slave's settings as CZG parameters whose defaults come from the LZG limits, plus
    /// its own variable list.
    /// </summary>
    [Serializable]
    public class CzgIec103Slave : CZGElement<CzgIec103SlaveList>
    {
        /// <summary> _Имя_ </summary>
        public LangStringParameter Name_Param { get; set; }

        public string Name
        {
            get => GetCzgParameterValue(Name_Param);
            set => SetCzgParameterValue(Name_Param, value);
        }

        /// <summary> _Сетевой_адрес_ </summary>
        public ICzgParameter<int> NetAddress_Param { get; private set; }

        public int NetAddress
        {
            get => this.GetCzgParameterValue(NetAddress_Param);
            set => this.SetCzgParameterValue(NetAddress_Param, value);
        }

        /// <summary> _Интервал_соединения_ </summary>
        public ICzgParameter<int> ConnectionInterval_Param { get; private set; }

        public int ConnectionInterval
        {
            get => this.GetCzgParameterValue(ConnectionInterval_Param);
            set => this.SetCzgParameterValue(ConnectionInterval_Param, value);
        }

        /// <summary> _Интервал_опроса_ </summary>
        public ICzgParameter<int> GeneralRequstPeriod_Param { get; private set; }

        public int GeneralRequstPeriod
        {
            get => this.GetCzgParameterValue(GeneralRequstPeriod_Param);
            set => this.SetCzgParameterValue(GeneralRequstPeriod_Param, value);
        }

        /// <summary> _Период_опроса_ </summary>
        public ICzgParameter<int> DataRequstInterval_Param { get; private set; }

        public int DataRequstInterval
        {
            get => this.GetCzgParameterValue(DataRequstInterval_Param);
            set => this.SetCzgParameterValue(DataRequstInterval_Param, value);
        }

        /// <summary> _Время_ожидания_ответа_ </summary>
        public ICzgParameter<int> RequestTimeout_Param { get; private set; }

        public int RequestTimeout
        {
            get => this.GetCzgParameterValue(RequestTimeout_Param);
            set => this.SetCzgParameterValue(RequestTimeout_Param, value);
        }

        /// <summary> _Время_на_выполнение_ </summary>
        public ICzgParameter<int> AnswerTimeout_Param { get; private set; }

        public int AnswerTimeout
        {
            get => this.GetCzgParameterValue(AnswerTimeout_Param);
            set => this.SetCzgParameterValue(AnswerTimeout_Param, value);
        }

        /// <summary> _Количество_повторов_ </summary>
        public ICzgParameter<int> RetryCount_Param { get; private set; }

        public int RetryCount
        {
            get => this.GetCzgParameterValue(RetryCount_Param);
            set => this.SetCzgParameterValue(RetryCount_Param, value);
        }

        public CzgVariableItems Variables { get; }

        /// <summary>
        /// Each slave gets its own rule instance, and the readonly field is never replaced.
        /// </summary>
        public readonly IBusinessRule BusinessRule = new Iec103VarBusinessRule();

        public CzgIec103Slave(CzgIec103SlaveList owner)
            : base(owner)
        {
            {
                // Each block looks up one limit by key and takes its default. For the name, all
                // three languages start from the same default text.
                var p = owner.Owner.LZGConfig.LimitsList["Iec103_Slave_0"];
                Name_Param = CreateLangStringParameter("", "", "", null);
                Name_Param.En = Name_Param.Es = Name_Param.Ru = p.Maybe(cfg => cfg.DefaultValue, null);
            }
            {
                var p = owner.Owner.LZGConfig.LimitsList["Iec103_Slave_1"];
                // The default string is converted with the limit's StringToObj and unboxed, so the
                // result must be a boxed int for the cast to succeed.
                NetAddress_Param = CreateCzgParameter(
                    (int) p.Maybe(cfg => cfg.StringToObj(cfg.DefaultValue), null));
            }
            {
                var p = owner.Owner.LZGConfig.LimitsList["Iec103_Slave_2"];
                ConnectionInterval_Param = CreateCzgParameter(
                    (int) p.Maybe(cfg => cfg.StringToObj(cfg.DefaultValue), null));
            }
            {
                var p = owner.Owner.LZGConfig.LimitsList["Iec103_Slave_3"];
                GeneralRequstPeriod_Param = CreateCzgParameter(
                    (int) p.Maybe(cfg => cfg.StringToObj(cfg.DefaultValue), null));
            }
            {
                var p = owner.Owner.LZGConfig.LimitsList["Iec103_Slave_4"];
                DataRequstInterval_Param = CreateCzgParameter(
                    (int) p.Maybe(cfg => cfg.StringToObj(cfg.DefaultValue), null));
            }
            {
                var p = owner.Owner.LZGConfig.LimitsList["Iec103_Slave_5"];
                RequestTimeout_Param = CreateCzgParameter(
                    (int) p.Maybe(cfg => cfg.StringToObj(cfg.DefaultValue), null));
            }
            {
                var p = owner.Owner.LZGConfig.LimitsList["Iec103_Slave_6"];
                AnswerTimeout_Param = CreateCzgParameter(
                    (int) p.Maybe(cfg => cfg.StringToObj(cfg.DefaultValue), null));
            }
            {
                var p = owner.Owner.LZGConfig.LimitsList["Iec103_Slave_7"];
                RetryCount_Param = CreateCzgParameter(
                    (int) p.Maybe(cfg => cfg.StringToObj(cfg.DefaultValue), null));
            }

            // Variables is assigned and registered as a child entity in one step, after all
            // parameters exist.
            RegisterChildEntity(Variables = new CzgVariableItems(this));
        }
    }

    internal class CzgIec103SlavesLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgIec103SlaveList, CzgIec103Slave>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgIec103SlaveList component)
        {
            // Creates one empty slave per element the section reports, through the list's own Add.
            componentReader.GetElementsCount()
                .Times(() => component.Add(new CzgIec103Slave(component)));
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgIec103Slave element)
        {
            // Columns 0 and 1 hold the Russian and English names, and columns 2 to 8 hold the
            // seven integer settings, in the order the saver writes them.
            element.Name_Param.Ru = elementReader.ParameterAsString(0);
            element.Name_Param.En = elementReader.ParameterAsString(1);
            element.NetAddress = elementReader.ParameterAsInt(2);
            element.ConnectionInterval = elementReader.ParameterAsInt(3);
            element.GeneralRequstPeriod = elementReader.ParameterAsInt(4);
            element.DataRequstInterval = elementReader.ParameterAsInt(5);
            element.RequestTimeout = elementReader.ParameterAsInt(6);
            element.AnswerTimeout = elementReader.ParameterAsInt(7);
            element.RetryCount = elementReader.ParameterAsInt(8);
            LoadElementVariablesData(elementReader, element);
        }

        protected virtual void LoadElementVariablesData(IETALElementReader elementReader, CzgIec103Slave element)
        {
            // Variables of all slaves live in one shared VariableTable section, so every row is
            // scanned for each slave.
            var varTableSection = elementReader.DocumentReader.Section("VariableTable");
            1.UpByCount(varTableSection.GetElementsCount()).Each((key) =>
            {
                var elemReader = varTableSection.Element(key);
                // Column 4 holds the owning slave's 1-based index, so the slave at Index 0 owns
                // rows with 1. Rows of other slaves, and rows whose address type column is 4, are
                // skipped.
                if (elemReader.ParameterAsInt(4) != element.Index + 1 || elemReader.ParameterAsInt(3) == 4)
                    return;

                var elem = new CzgVariableTableItem(element, -1);

                elem.Name_Param.Ru = elemReader.ParameterAsString(0);
                elem.Name_Param.En = elemReader.ParameterAsString(1);
                elem.VarType = elemReader.ParameterAsInt(2);

                var addressType = elemReader.ParameterAsInt(3);
                // The address type is a 1-based index into LZGConfig.AddressTypes. A value of 0, a
                // negative value or one above the count leaves AddressType unset.
                if (element.Owner.Owner.LZGConfig.AddressTypes.Count >= addressType && addressType > 0)
                {
                    elem.AddressType = new CzgVariableTableItemIec103Parameters(elem,
                        element.Owner.Owner.LZGConfig.AddressTypes[addressType - 1]);

                    // Parameter values start at column 5. For an address type with two parameters,
                    // columns 5 and 6 fill ParamValues[0] and [1], each converted by that
                    // parameter's StringToObj.
                    1.UpTo(elem.AddressType.AddressType.Parameters.Count).Each(num =>
                        elem.AddressType.ParamValues[num - 1].Value =
                            elem.AddressType.AddressType.Parameters[num - 1].StringToObj(
                                elemReader.ParameterAsString(4 + num)));
                }

                // Adding through Variables raises VariableItemAdded, which syncs the matrix if the
                // slave's handlers are subscribed. Initialize runs only after the item is in the
                // list.
                element.Variables.Add(elem);
                elem.Initialize();
            });
        }
    }

    internal class CzgIec103SlavesLoadAlgorithm_4_5_0_9 : CzgIec103SlavesLoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgIec103Slave element)
        {
            base.LoadElementData(elementReader, element);
            // After the plain Ru/En read, the name at parameter 0 is read again through the
            // resource mechanism into the same Name_Param.
            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.Name_Param);
        }

        protected override void LoadElementVariablesData(IETALElementReader elementReader, CzgIec103Slave element)
        {
            base.LoadElementVariablesData(elementReader, element);

            var varTableSection = elementReader.DocumentReader.Section("VariableTable");

            for (int i = 0; i < element.Variables.Count; i++)
            {
                // Rebuilds the variable's VariableTable key as its position, plus the variable
                // counts of all earlier slaves, plus 1. With earlier slaves holding 3 and 2
                // variables, the first variable here gets key 0 + 5 + 1 = 6. TakeWhile stops at
                // the first slave whose Index is not lower, so the list must be in Index order and
                // earlier slaves must already hold their variables.
                int varIndex = i + element.Owner.TakeWhile(x => x.Index < element.Index).Sum(x => x.Variables.Count) +
                               1;
                var elemReader = varTableSection.Element(varIndex);
                elemReader.ReadNamedParameterFromResource(0, string.Empty, element.Variables[i].Name_Param);
            }
        }
    }

    internal class CzgIec103SlavesSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgIec103SlaveList, CzgIec103Slave>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgIec103Slave element)
        {
            var czgSaver = elementWriter.DocumentWriter;
            var componentName = elementWriter.SectionName;
            var elementKey = elementWriter.ElementKey;
            // Parameter 0, the Russian name, is left-aligned in the output.
            czgSaver.SetElementParameterAlignment(elementWriter.SectionName, 0, ETALParameterAlignment.Left);
            czgSaver.WriteElementParameter(componentName, elementKey, 0, element.Name_Param.Ru);
            czgSaver.WriteElementParameter(componentName, elementKey, 1, element.Name_Param.En);
            czgSaver.WriteElementParameter(componentName, elementKey, 2, element.NetAddress);
            czgSaver.WriteElementParameter(componentName, elementKey, 3, element.ConnectionInterval);
            czgSaver.WriteElementParameter(componentName, elementKey, 4, element.GeneralRequstPeriod);
            czgSaver.WriteElementParameter(componentName, elementKey, 5, element.DataRequstInterval);
            czgSaver.WriteElementParameter(componentName, elementKey, 6, element.RequestTimeout);
            czgSaver.WriteElementParameter(componentName, elementKey, 7, element.AnswerTimeout);
            czgSaver.WriteElementParameter(componentName, elementKey, 8, element.RetryCount);
            var baseIndex = 1;
            0.UpTo(element.Index - 1).Each(num => baseIndex += element.Owner[num].Variables.Count);
            foreach (var variable in element.Variables)
            {
                SaveElementVariable(elementWriter, "VariableTable", baseIndex.ToString(), variable);
                baseIndex++;
            }
        }

        protected virtual void SaveElementVariable(IETALElementWriter elementWriter, string componentName,
            string elementKey, CzgVariableTableItem element)
        {
            var czgSaver = elementWriter.DocumentWriter;
            czgSaver.SetElementParameterAlignment(elementWriter.SectionName, 0, ETALParameterAlignment.Left);
            czgSaver.WriteElementParameter(componentName, elementKey, 0, element.Name_Param.Ru);
            czgSaver.WriteElementParameter(componentName, elementKey, 1, element.Name_Param.En);
            czgSaver.WriteElementParameter(componentName, elementKey, 2, element.VarType);
            // Both indices are written 1-based, which the loader undoes with its -1 and Index + 1
            // checks. AddressType must be set here, since it is dereferenced.
            czgSaver.WriteElementParameter(componentName, elementKey, 3, element.AddressType.AddressType.Index + 1);
            czgSaver.WriteElementParameter(componentName, elementKey, 4, element.Owner.Index + 1);

            // Parameter values go to columns 5 onward, mirroring the loader. Each Value must be
            // non-null for ToString.
            1.UpTo(element.AddressType.AddressType.Parameters.Count).Each(num =>
            {
                czgSaver.WriteElementParameter(componentName, elementKey, 4 + num,
                    element.AddressType.ParamValues[num - 1].Value.ToString()
                );
            });
        }
    }

    internal class CzgIec103SlavesSaveAlgorithm_4_5_0_9 : CzgIec103SlavesSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgIec103Slave element)
        {
            base.SaveElementData(elementWriter, element);
            // After the plain columns are written, the slave name is also written through the
            // resource mechanism at parameter 0.
            elementWriter.WriteNamedParameterToResource(0, element.Name_Param);
        }

        protected override void SaveElementVariable(IETALElementWriter elementWriter, string componentName,
            string elementKey, CzgVariableTableItem element)
        {
            base.SaveElementVariable(elementWriter, componentName, elementKey, element);
            var czgSaver = elementWriter.DocumentWriter;

            // Does the same for each variable row, using the VariableTable section and the row's
            // key.
            czgSaver.WriteElementNamedParameterToResource(componentName, elementKey, 0, element.Name_Param);
        }
    }
}
