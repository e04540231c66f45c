/*
 * Models a Modbus client's settings as a tree of parameters: a client holds data sets, each data
 * set holds requests, and each request holds data items. Each data item has a source and a
 * receiver, and each of those carries a type and two text parameters. Every setting is a parameter
 * object created in a constructor and read or written through GetCzgParameterValue and
 * SetCzgParameterValue. Requests, data items, sources and receivers all take the client itself as
 * owner, so ParameterIndex and GetIndexesForData search down from the client rather than up
 * through a parent. Edits to names, element types and list contents are reported through
 * OnModbusClientChanged to the client collection, and ModbusElementList folds bulk edits into one
 * report. Validation runs per request and checks each data item's address, mask, offset, factor
 * and destination strings according to its function code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using static IEC61850.CidEnums;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.Blocks;
using Syrotec.AltFXtension;
using System.Text.RegularExpressions;
using System.Collections;
using System.Globalization;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Root of the client's settings. It is owned by a CzgModbusClients collection, which receives
    /// the change reports sent by OnModbusClientChanged.
    /// </summary>
    [Serializable]
    public class CzgModbusClient : CZGElement<CzgModbusClients>
    {
        /// <summary>
        /// Наименование сервера
        /// </summary>
        public LangStringParameter ServerName_Param { get; private set; }
        /// <summary>
        /// Наименование сервера
        /// </summary>
        public string ServerName
        {
            get { return GetCzgParameterValue(ServerName_Param); }
            set
            {
                // Writing the current name again returns here, so a write that changes nothing
                // raises no change report.
                if (ServerName == value)
                    return;
                SetCzgParameterValue(ServerName_Param, value);
                // The report is sent after the value is stored, so the owner already sees the new
                // name.
                OnModbusClientChanged();
            }
        }

        /// <summary>
        /// The setters from TerminalAdress through Endian store the value without calling
        /// OnModbusClientChanged. At this level only ServerName reports changes.
        /// </summary>
        public ICzgParameter<int> TerminalAdress_Param { get; private set; }
        /// <summary>
        /// Адресс терминала
        /// </summary> 
        public int TerminalAdress
        {
            get { return GetCzgParameterValue<int>(TerminalAdress_Param); }
            set { SetCzgParameterValue(TerminalAdress_Param, value); }
        }

        public ICzgParameter<int> ResponseTime_Param { get; private set; }
        /// <summary>
        /// Период опроса в мс
        /// </summary> 
        public int ResponseTime
        {
            get { return GetCzgParameterValue<int>(ResponseTime_Param); }
            set { SetCzgParameterValue(ResponseTime_Param, value); }
        }

        public ICzgParameter<int> ReconnectPeriod_Param { get; private set; }
        /// <summary>
        /// Период повторного соединения в секундах
        /// </summary>    
        public int ReconnectPeriod
        {
            get { return GetCzgParameterValue<int>(ReconnectPeriod_Param); }
            set { SetCzgParameterValue(ReconnectPeriod_Param, value); }
        }

        public ICzgParameter<int> ErrorRequestCountBeforeDisconnect_Param { get; private set; }
        /// <summary>
        /// Количество последовательных неудачных попыток опроса до разрыва соединения
        /// </summary>    
        public int ErrorRequestCountBeforeDisconnect
        {
            get { return GetCzgParameterValue<int>(ErrorRequestCountBeforeDisconnect_Param); }
            set { SetCzgParameterValue(ErrorRequestCountBeforeDisconnect_Param, value); }
        }

        public ICzgParameter<int> Endian_Param { get; private set; }
        /// <summary>
        /// Порядок байтов. 0 - Big endian; 1 - Low Endian.
        /// </summary>    
        public int Endian
        {
            get { return GetCzgParameterValue<int>(Endian_Param); }
            set { SetCzgParameterValue(Endian_Param, value); }
        }

        /// <summary>
        /// Набор опрашиваемых данных
        /// </summary>
        public readonly ModbusElementList<ModbusClientDataSet> DataSetList;


        public CzgModbusClient()
        {
            // A new client starts with terminal address 1, a 3000 ms polling period, a 10 s
            // reconnect period, a disconnect after 3 failed requests and byte order 0.
            ServerName_Param = CreateLangStringParameter(string.Empty, "", "", null);
            TerminalAdress_Param = CreateCzgParameter(1);
            ResponseTime_Param = CreateCzgParameter(3000);
            ReconnectPeriod_Param = CreateCzgParameter(10);
            ErrorRequestCountBeforeDisconnect_Param = CreateCzgParameter(3);
            Endian_Param = CreateCzgParameter(0);

            // The list itself is registered here, but data sets added to it later are not.
            // RegisterChildEntityDataSetList registers those.
            RegisterChildEntity(DataSetList = new ModbusElementList<ModbusClientDataSet>(this));
        }
        /// <summary>
        /// Forwards the change report to the owning collection, and does nothing while the client
        /// has no owner.
        /// </summary>
        public void OnModbusClientChanged()
        {
            if (Owner != null) Owner.OnModbusClientChanged(this);
        }

        /// <summary>
        /// Registers each data set now in DataSetList as a child entity. Data sets added afterwards
        /// are not covered until this is called again.
        /// </summary>
        public void RegisterChildEntityDataSetList()
        {
            foreach (var ds in DataSetList)
            {
                RegisterChildEntity(ds);
            }
        }

        /// <summary>
        /// Registers any given entity as a child of this client, with no check that the entity sits
        /// in one of its lists.
        /// </summary>
        public void RegisterChildEntityData(CzgEntity czgEntity)
        {
            RegisterChildEntity(czgEntity);
        }

        /// <summary>
        /// Locates a data item as four indexes: the client's Index, the data set, the request, and
        /// the item's position in that request. The item's Owner is the client, not a request, so
        /// every data set's requests are searched for the one whose DataList holds it. Returns null
        /// for a null item, an item without an owner, or an item in no request. Example: the second
        /// item of the first request in the third data set of client 0 gives {0, 2, 0, 1}.
        /// </summary>
        public static int[] GetIndexesForData(ModbusClientData mcd)
        {
            var owner = mcd != null ? mcd.Owner : null;
            if (owner == null) return null;

            var dataSets = owner.DataSetList;

            var dataSet = dataSets.FirstOrDefault(x => x.Requests.Any(r => r.DataList.Contains(mcd)));
            if (dataSet == null) return null;

            // The chosen data set is searched again for the first request containing the item. If
            // the item sits in several requests, the first match in list order wins.
            var request = dataSet.Requests.FirstOrDefault(r => r.DataList.Contains(mcd));
            if (request == null) return null;

            return new[] { owner.Index, owner.DataSetList.IndexOf(dataSet), dataSet.Requests.IndexOf(request), request.DataList.IndexOf(mcd) };
        }
    }
    #region DataSet

    /// <summary>
    /// A named group of requests with its own retry period and error count. Its owner is the
    /// client.
    /// </summary>
    [Serializable]
    public class ModbusClientDataSet : CZGObject<CzgModbusClient>
    {
        /// <summary>
        /// Наименование набора данных  
        /// </summary>
        public LangStringParameter DataSetName_Param { get; private set; }
        /// <summary>
        /// Наименование набора данных  
        /// </summary>
        public string DataSetName
        {
            get { return GetCzgParameterValue(DataSetName_Param); }
            set { SetCzgParameterValue(DataSetName_Param, value); }
        }

        public ICzgParameter<int> RetryPeriod_Param { get; private set; }
        /// <summary>
        /// Периодичность запроса после ошибки в мс      
        /// </summary>
        public int RetryPeriod
        {
            get { return GetCzgParameterValue<int>(RetryPeriod_Param); }
            set { SetCzgParameterValue(RetryPeriod_Param, value); }
        }

        public ICzgParameter<int> RepeatCountOnError_Param { get; private set; }
        /// <summary>
        /// Количество последовательных неудачных попыток чтения сигнала , после чего считается нарушением связи   
        /// </summary>
        public int RepeatCountOnError
        {
            get { return GetCzgParameterValue<int>(RepeatCountOnError_Param); }
            set { SetCzgParameterValue(RepeatCountOnError_Param, value); }
        }

        public readonly ModbusElementList<ModbusClientRequest> Requests;


        public ModbusClientDataSet(CzgModbusClient owner)
            : base(owner)
        {
            // A new data set retries after 2000 ms and allows two failed reads before the link
            // counts as broken.
            DataSetName_Param = CreateLangStringParameter("", "", "", null);
            RetryPeriod_Param = CreateCzgParameter(2000);
            RepeatCountOnError_Param = CreateCzgParameter(2);

            // As in the client, only the list is registered here. RegisterChildEntityRequests
            // registers the requests themselves.
            RegisterChildEntity(Requests = new ModbusElementList<ModbusClientRequest>(this));
        }

        /// <summary>
        /// Registers each request now in the list as a child entity.
        /// </summary>
        public void RegisterChildEntityRequests()
        {
            foreach (var request in Requests)
                RegisterChildEntity(request);
        }

        public void RegisterChildEntityData(CzgEntity czgEntity)
        {
            RegisterChildEntity(czgEntity);
        }
    }
    #endregion
    #region Request

    /// <summary>
    /// One Modbus request: a fixed function code plus the data items it handles. Its owner is the
    /// client, not the data set that lists it.
    /// </summary>
    [Serializable]
    public class ModbusClientRequest : CZGObject<CzgModbusClient>
    {
        /// <summary>
        /// Функция Modbus
        /// </summary>
        public ICzgParameter<int> ModbusFunction_Param { get; private set; }
        /// <summary>
        /// Функция Modbus
        /// </summary>
        public int ModbusFunction
        {
            get { return GetCzgParameterValue<int>(ModbusFunction_Param); }
            // The setter is private, so the function code is fixed by the constructor and cannot
            // be changed from outside.
            private set { SetCzgParameterValue(ModbusFunction_Param, value); }
        }

        private ModbusElementList<ModbusClientData> dataList;
        public ModbusElementList<ModbusClientData> DataList { get { return dataList; } }

        public ModbusClientRequest(CzgModbusClient owner, int function)
            : base(owner)
        {
            // The parameter is created holding 0 and is then overwritten with the function passed
            // in.
            ModbusFunction_Param = CreateCzgParameter<int>(0);
            ModbusFunction = function;
            // Registers the data list as a child entity. Items put into it later are registered by
            // RegisterChildEntityDataList.
            RegisterChildEntities(new CzgEntity[] { dataList = new ModbusElementList<ModbusClientData>(this) });
        }

        /// <summary>
        /// Checks every data item and builds one message per kind of error, listing the 1-based
        /// ParameterIndex values of the items that failed. The errors list is never null on return,
        /// and the result is true only when that list is empty. Example: items 3 and 7 with bad
        /// source addresses yield a single source-address message containing "3, 7".
        /// </summary>
        public bool Validate(out List<string> errors)
        {
            errors = new List<string>();
            //validate source addresses

            var incorrectSourceAddress = new List<int>();
            var incorrectSourceMask = new List<int>();
            var incorrectDestinationAddress = new List<int>();
            var incorrectDataOffset = new List<int>();
            var incorrectDataExpression = new List<int>();


            // Each item goes through all five checks, so one item can appear in several messages.
            foreach (var data in DataList)
            {
                if (!data.ValidateSourceAddress())
                    incorrectSourceAddress.Add(data.ParameterIndex);
                if (!data.ValidateSourceMask())
                    incorrectSourceMask.Add(data.ParameterIndex);
                if (!data.ValidateOffset())
                    incorrectDataOffset.Add(data.ParameterIndex);
                if (!data.ValidateFactor())
                    incorrectDataExpression.Add(data.ParameterIndex);
                if (!data.ValidateDestinationAddress())
                    incorrectDestinationAddress.Add(data.ParameterIndex);
            }

            // Messages come from resources and are formatted with the current culture. They appear
            // in a fixed order: source address, source mask, offset, factor, destination address.
            if (incorrectSourceAddress.Any())
                errors.Add(string.Format(CultureInfo.CurrentCulture, Resources.ModbusClientRequest_Validate_Incorrect_source_address_in_the_parameters___0_, String.Join(", ", incorrectSourceAddress)));
            if (incorrectSourceMask.Any())
                errors.Add(string.Format(CultureInfo.CurrentCulture, Resources.ModbusClientRequest_Validate_Incorrect_source_mask_in_the_parameters__0_, String.Join(", ", incorrectSourceMask)));
            if (incorrectDataOffset.Any())
                errors.Add(string.Format(CultureInfo.CurrentCulture, Resources.ModbusClientRequest_Validate_Incorrect_offset_in_the_parametes___0_, String.Join(", ", incorrectDataOffset)));
            if (incorrectDataExpression.Any())
                errors.Add(string.Format(CultureInfo.CurrentCulture, Resources.ModbusClientRequest_Validate_Incorrect_factor_in_the_parameters__0_, String.Join(", ", incorrectDataExpression)));
            if (incorrectDestinationAddress.Any())
                errors.Add(string.Format(CultureInfo.CurrentCulture, Resources.ModbusClientRequest_Validate_Incorrect_destination_address_in_the_parameters__0_, String.Join(", ", incorrectDestinationAddress)));

            // Function codes 5 and 6 allow one item per request, and 15 allows up to 1968; codes
            // other than 5, 6 and 15 get no count limit here. Example: function 6 with two items
            // adds an error naming function 6 and the limit 1.
            var maxCountParam = ModbusFunction.In(new[] { 5, 6 }) ? 1 : 1968;
            if (ModbusFunction.In(new[] { 5, 6, 15 }) && DataList.Count > maxCountParam)
                errors.Add(string.Format(CultureInfo.CurrentCulture, Resources.ModbusClientRequest_ValidateFunction, ModbusFunction, maxCountParam));

            return !errors.Any();
        }

        private int _format;
        public int Format { get { return _format; } }

        /// <summary>
        /// Stores the format and copies it to each item now in DataList. Items added later keep
        /// their own Format until this is called again.
        /// </summary>
        public void SetFormat(int format)
        {
            _format = format;
            foreach (var item in DataList) item.Format = _format;
        }
        /// <summary>
        /// Registers each item now in DataList as a child entity.
        /// </summary>
        public void RegisterChildEntityDataList()
        {
            foreach (var data in DataList)
                RegisterChildEntity(data);
        }

        public void RegisterChildEntityData(CzgEntity czgEntity)
        {
            RegisterChildEntity(czgEntity);
        }
    }


    /// <summary>
    /// One value handled by a request. It has a name, an element type, a function code, a source, a
    /// receiver and four text parameters, and it also serves as a settlement-cycle input.
    /// </summary>
    [Serializable]
    public class ModbusClientData : CZGObject<CzgModbusClient>, ISettlementCycleSignalInput
    {
        /// <summary>
        /// A plain property outside the parameter mechanism. ModbusClientRequest.SetFormat
        /// overwrites it for the items that request lists.
        /// </summary>
        public int Format { get; set; }
        /// <summary>
        /// Наименование параметра.
        /// </summary>
        public LangStringParameter DataElementName_Param { get; private set; }
        /// <summary>
        /// Наименование параметра.
        /// </summary>
        public string DataElementName
        {
            get { return GetCzgParameterValue(DataElementName_Param); }
            set
            {
                if (DataElementName == value)
                    return;
                SetCzgParameterValue(DataElementName_Param, value);
                // Name edits are reported through the client, so the client collection learns of
                // changes to any data item.
                if (Owner != null) Owner.OnModbusClientChanged();
            }
        }

        public ICzgParameter<int> ElementType_Param { get; private set; }
        /// <summary>
        /// Тип элемента данных.
        /// </summary>
        public int ElementType
        {
            get { return GetCzgParameterValue<int>(ElementType_Param); }
            set
            {
                // Uses the same no-op guard as the name. Element type changes matter to listeners
                // because they switch SettlementCycleTypeSignal between discrete and analog.
                if (ElementType == value)
                    return;
                SetCzgParameterValue(ElementType_Param, value);
                if (Owner != null) Owner.OnModbusClientChanged();
            }
        }

        public ICzgParameter<int> ModbusFunction_Param { get; private set; }
        /// <summary>
        /// Функция Modbus
        /// </summary>
        public int ModbusFunction
        {
            get { return GetCzgParameterValue<int>(ModbusFunction_Param); }
            private set { SetCzgParameterValue(ModbusFunction_Param, value); }
        }

        public ICzgParameter<ModbusClientDataSource> DataSource_Param { get; private set; }
        /// <summary>
        /// Источник данных
        /// </summary>
        public ModbusClientDataSource DataSource
        {
            get { return GetCzgParameterValue(DataSource_Param); }
            set { SetCzgParameterValue(DataSource_Param, value); }
        }

        public ICzgParameter<ModbusClientDataRecivier> DataRecivier_Param { get; private set; }
        /// <summary>
        /// Приемник данных
        /// </summary>
        public ModbusClientDataRecivier DataReceiver
        {
            get { return GetCzgParameterValue<ModbusClientDataRecivier>(DataRecivier_Param); }
            set { SetCzgParameterValue(DataRecivier_Param, value); }
        }


        /// <summary>
        /// For function codes 3 and 4, ValidateOffset checks this parameter and ValidateFactor
        /// checks FunctionParameter2.
        /// </summary>
        public ICzgParameter<string> FunctionParameter1_Param { get; private set; }

        public string FunctionParameter1
        {
            get { return FunctionParameter1_Param.Value; }
            set { SetCzgParameterValue(FunctionParameter1_Param, value); }
        }


        public ICzgParameter<string> FunctionParameter2_Param { get; private set; }

        public string FunctionParameter2
        {
            get { return FunctionParameter2_Param.Value; }
            set { SetCzgParameterValue(FunctionParameter2_Param, value); }
        }


        public ICzgParameter<string> FunctionParameter3_Param { get; private set; }

        public string FunctionParameter3
        {
            get { return FunctionParameter3_Param.Value; }
            set { SetCzgParameterValue(FunctionParameter3_Param, value); }
        }


        public ICzgParameter<string> FunctionParameter4_Param { get; private set; }

        public string FunctionParameter4
        {
            get { return FunctionParameter4_Param.Value; }
            set { SetCzgParameterValue(FunctionParameter4_Param, value); }
        }

        /// <summary>
        /// The 1-based position of this item among all the client's items, taken across every data
        /// set and request in list order with duplicates removed; it is 0 when the item is in no
        /// request. Example: data set A has a request with two items and data set B a request with
        /// three, so B's second item is number 4. The lists are rebuilt on every read.
        /// </summary>
        public int ParameterIndex
        {
            get
            {
                var dataSets = Owner.DataSetList;
                // Distinct stops a request or item that is listed twice from shifting the numbers
                // of those after it.
                var allRequests = dataSets.SelectMany(x => x.Requests).Distinct().ToList();
                var allDatas = allRequests.SelectMany(x => x.DataList).Distinct().ToList();

                return allDatas.IndexOf(this) + 1;
            }
        }

        public string SettlementCycleInputName
        {
            // Gives a label such as "Srv: 4: U1", built from the client's name, this item's
            // ParameterIndex and its name.
            get { return string.Format("{0}: {1}: {2}", Owner.ServerName, this.ParameterIndex, this.DataElementName); }
        }

        public TypeSignal SettlementCycleTypeSignal
        {
            get
            {
                // Element types 0 to 2, and any lower value, count as discrete; anything above 2
                // is analog. ValidateSourceMask treats the same 0 to 2 range as discrete.
                if (ElementType <= 2)
                    return TypeSignal.Discrete;
                else
                    return TypeSignal.Analog;
            }
        }

        public ModbusClientData(CzgModbusClient owner, int modbusFunction)
            : base(owner)
        {
            DataElementName_Param = CreateLangStringParameter("", "", "", null);
            ElementType_Param = CreateCzgParameter(0);
            ModbusFunction_Param = CreateCzgParameter(0);
            // The source and receiver parameters start empty and are filled in below once the
            // function code is stored.
            DataSource_Param = CreateCzgParameter<ModbusClientDataSource>();
            DataRecivier_Param = CreateCzgParameter<ModbusClientDataRecivier>();
            FunctionParameter1_Param = CreateCzgParameter(string.Empty);
            FunctionParameter2_Param = CreateCzgParameter(string.Empty);
            FunctionParameter3_Param = CreateCzgParameter(string.Empty);
            FunctionParameter4_Param = CreateCzgParameter(string.Empty);

            // The function code is stored first because the branch below reads it back through the
            // property.
            ModbusFunction = modbusFunction;

            // The source and receiver take the client as owner, just like the item itself.
            DataSource = new ModbusClientDataSource(owner);
            DataReceiver = new ModbusClientDataRecivier(owner);

            // For function codes 1 to 4 the source gets type 1; for every other code the receiver
            // does. The other side keeps type 0.
            if (ModbusFunction.InRange(1, 4))
                DataSource.Type = 1;
            else
                DataReceiver.Type = 1;
        }

        /// <summary>
        /// The constructor does not register the source and receiver; this method registers both as
        /// child entities.
        /// </summary>
        public void RegisterChildEntityData()
        {
            RegisterChildEntities(new CzgEntity[] { DataSource, DataReceiver });
        }

        /// <summary>
        /// Parses hexadecimal text into an int and returns false instead of throwing on a bad
        /// format, an overflow or a bad argument. Convert.ToInt32 with base 16 accepts an optional
        /// 0x prefix, so "0x1A" and "1A" both give 26. "FFFFFFFF" gives -1, which the callers'
        /// positive range checks reject.
        /// </summary>
        private static bool TryParseHex(string text, out int value)
        {
            try { value = Convert.ToInt32(text, 16); return true; }
            catch (FormatException) { value = 0; return false; }
            catch (OverflowException) { value = 0; return false; }
            catch (ArgumentException) { value = 0; return false; }
        }

        /// <summary>
        /// Checks the receiver's text parameters against the item's function code, and returns true
        /// for any code not listed. Codes 5, 6, 15 and 16 always need a hex address in Param1.
        /// Codes 1 to 4 are checked only when the receiver type is 3 or 4.
        /// </summary>
        public bool ValidateDestinationAddress()
        {
            // Finds the first "0x" followed by one to six hex digits anywhere in the text,
            // ignoring case, and parses the captured digits as an unsigned number. Example:
            // "0x00A0" captures "00A0", which is 160.
            var regex = new Regex("0x([a-f0-9]{1,6})", RegexOptions.IgnoreCase);

            switch (ModbusFunction)
            {
                case 5:
                case 6:
                    {
                    var allCorrectParam = regex.Match(DataReceiver.Param1);
                    uint iDestinationDigCoil;
                    if (!allCorrectParam.Success || !UInt32.TryParse(allCorrectParam.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iDestinationDigCoil))
                        return false;
                    }
                    break;
                case 1:
                case 2:
                    // Param1 is a 1-based hex index into the configuration's BlockList, and that
                    // block must be a virtual-inputs block flagged IsVInputModbus. Param2 is a
                    // 1-based hex index into that block's Circuits. Example: Param1 "0x3" selects
                    // BlockList[2], and Param2 "2" then needs at least two circuits.
                    if (DataReceiver.Type == 3)    //Virtual inputs
                    {
                        // The configuration is found by walking the owner chain up from this item.
                        var owner = OwnerHelper.GetOwner<CzgConfig2>(this);
                        if (string.IsNullOrEmpty(DataReceiver.Param1)) return false;
                        int ostrNom;
                        if (!TryParseHex(DataReceiver.Param1, out ostrNom)) return false;
                        // This range check protects the lookup below: an ostrNom of zero or less,
                        // or past the end of the list, returns false before BlockList[ostrNom - 1]
                        // is read.
                        if (ostrNom <= 0 || ostrNom > owner.BlockList.Count) return false;

                        var vInputModbusBlocks = owner.BlockList.OfType<CzgVirtualInputsBlock>()
                            .Where(x => x.IsVInputModbus).ToList();

                        var ostrVInputBlock = owner.BlockList[ostrNom - 1] as CzgVirtualInputsBlock;
                        // The cast yields null for blocks of another type. Contains then also
                        // rejects virtual-inputs blocks that lack the Modbus flag.
                        if (ostrVInputBlock == null || !vInputModbusBlocks.Contains(ostrVInputBlock)) return false;

                        int circuitNom;
                        if (string.IsNullOrEmpty(DataReceiver.Param2) ||
                            !TryParseHex(DataReceiver.Param2, out circuitNom) ||
                            circuitNom <= 0 ||
                            circuitNom > ostrVInputBlock.Circuits.Count)
                            return false;
                    }
                    // This is not an else branch: types 3 and 4 are checked separately, and a
                    // receiver of any other type passes with no checks.
                    if (DataReceiver.Type == 4) //Аналоговый тип данных
                    {
                        uint iDestinationDigCoil;
                        var matchDestinationAddress = regex.Match(DataReceiver.Param1);
                        if (!matchDestinationAddress.Success || !UInt32.TryParse(matchDestinationAddress.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iDestinationDigCoil))
                            return false;
                    }
                    break;
                case 3:
                case 4:
                    {
                        // For codes 3 and 4, only an analog receiver (type 4) needs an address;
                        // other receiver types pass.
                        if (DataReceiver.Type == 4) //Аналоговый тип данных
                        {
                            uint iDestinationDigCoil;
                            var matchDestinationAddress = regex.Match(DataReceiver.Param1);
                            if (!matchDestinationAddress.Success || !UInt32.TryParse(matchDestinationAddress.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iDestinationDigCoil))
                                return false;
                        }
                    }
                    break;
                case 15:
                case 16:
                    {
                        uint iDestinationDigCoil;
                        var allCorrectParam = regex.Match(DataReceiver.Param1);
                        if (!allCorrectParam.Success || !UInt32.TryParse(allCorrectParam.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iDestinationDigCoil))
                            return false;
                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Checks the source's Param1 address with the same hex pattern as the destination check.
        /// Codes 1 to 4 always need it. Codes 5, 6, 15 and 16 need it only when the source type is
        /// 4, and other codes pass.
        /// </summary>
        public bool ValidateSourceAddress()
        {
            var regex = new Regex("0x([a-f0-9]{1,6})", RegexOptions.IgnoreCase);
            switch (ModbusFunction)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    {
                        uint iSourceDigCoil;
                        var matchSourceAddress = regex.Match(DataSource.Param1);
                        if (!matchSourceAddress.Success || !UInt32.TryParse(matchSourceAddress.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iSourceDigCoil))
                            return false;

                    }
                    break;
                case 5:
                case 6:
                case 15:
                case 16:
                    if ((DataSource.Type == 4)) //Диапазон
                    {
                        uint iSourceDigCoil;
                        var matchSourceAddress = regex.Match(DataSource.Param1);
                        if (!matchSourceAddress.Success || !UInt32.TryParse(matchSourceAddress.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iSourceDigCoil))
                            return false;
                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Checks the source's Param2 mask with the hex pattern. Codes 1 and 2 always need it, and
        /// codes 3 and 4 need it only for discrete element types 0 to 2. Codes 5, 6, 15 and 16 need
        /// it only for source type 4, and other codes pass.
        /// </summary>
        public bool ValidateSourceMask()
        {
            var regex = new Regex("0x([a-f0-9]{1,6})", RegexOptions.IgnoreCase);
            switch (ModbusFunction)
            {
                case 1:
                case 2:
                    {
                        uint iSourceDigMask;
                        var matchSourceMask = regex.Match(DataSource.Param2);
                        if (!matchSourceMask.Success || !UInt32.TryParse(matchSourceMask.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iSourceDigMask))
                            return false;
                    }
                    break;
                case 3:
                case 4:
                    if (ElementType == 0 || ElementType == 1 || ElementType == 2)//Discrete
                    {
                        uint iSourceDigMask;
                        var matchSourceMask = regex.Match(DataSource.Param2);
                        if (!matchSourceMask.Success || !UInt32.TryParse(matchSourceMask.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iSourceDigMask))
                            return false;
                    }
                    break;
                case 5:
                case 6:
                case 15:
                case 16:
                    if ((DataSource.Type == 4)) //Диапазон
                    {
                        uint iSourceDigMask;
                        var matchSourceMask = regex.Match(DataSource.Param2);
                        if (!matchSourceMask.Success || !UInt32.TryParse(matchSourceMask.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iSourceDigMask))
                            return false;
                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// For codes 3 and 4, FunctionParameter2 must contain a run of decimal digits, and the
        /// first one to nine of them are parsed. The digits may stand anywhere in the text, so
        /// "k=10" matches 10. Every other code passes.
        /// </summary>
        public bool ValidateFactor()
        {
            switch (ModbusFunction)
            {
                // Putting default first changes nothing, because C# selects a case by its value,
                // not by its position.
                default:
                    break;
                case 3:
                case 4:
                    {
                        var regex = new Regex("([0-9]{1,9})", RegexOptions.IgnoreCase);
                        var matchFactor = regex.Match(FunctionParameter2);
                        uint iDestinationAddress;
                        if (!matchFactor.Success || !UInt32.TryParse(matchFactor.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out iDestinationAddress))
                            return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Applies the same digit check as ValidateFactor to FunctionParameter1 for codes 3 and 4;
        /// every other code passes.
        /// </summary>
        public bool ValidateOffset()
        {
            switch (ModbusFunction)
            {
                case 3:
                case 4:
                    {
                        var regex = new Regex("([0-9]{1,9})", RegexOptions.IgnoreCase);
                        var matchOffset = regex.Match(FunctionParameter1);
                        uint iDestinationAddress;
                        if (!matchOffset.Success || !UInt32.TryParse(matchOffset.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out iDestinationAddress))
                            return false;
                    }
                    break;
            }
            return true;
        }
    }
    /// <summary>
    /// Shared base for a data item's source and receiver: a numeric type plus two text parameters.
    /// As the ModbusClientData checks show, what those texts must hold depends on the type and the
    /// item's function code.
    /// </summary>
    [Serializable]
    public abstract class ModbusClientDataSourceReceiver : CZGObject<CzgModbusClient>
    {
        /// <summary>
        /// Тип источника/приемника
        /// </summary>
        public ICzgParameter<int> Type_Param { get; private set; }
        public int Type
        {
            get { return GetCzgParameterValue<int>(Type_Param); }
            set { SetCzgParameterValue(Type_Param, value); }
        }
        /// <summary>
        /// Параметр 1
        /// </summary>
        public ICzgParameter<string> Param1_Param { get; private set; }
        public string Param1
        {
            get { return GetCzgParameterValue<string>(Param1_Param); }
            set { SetCzgParameterValue(Param1_Param, value); }
        }
        /// <summary>
        /// Параметр 2
        /// </summary>
        public ICzgParameter<string> Param2_Param { get; private set; }
        public string Param2
        {
            get { return GetCzgParameterValue<string>(Param2_Param); }
            set { SetCzgParameterValue(Param2_Param, value); }
        }
        protected ModbusClientDataSourceReceiver(CzgModbusClient owner) :
            base(owner)
        {
            // All three start at 0 or empty; ModbusClientData's constructor then gives one side
            // type 1.
            Type_Param = CreateCzgParameter(0);
            Param1_Param = CreateCzgParameter(string.Empty);
            Param2_Param = CreateCzgParameter(string.Empty);
        }
    }
    /// <summary>
    /// Adds nothing to the base; the separate class only distinguishes a source from a receiver.
    /// </summary>
    [Serializable]
    public class ModbusClientDataSource : ModbusClientDataSourceReceiver
    {
        public ModbusClientDataSource(CzgModbusClient owner) : base(owner)
        {
        }
    }
    [Serializable]
    public class ModbusClientDataRecivier : ModbusClientDataSourceReceiver
    {
        public ModbusClientDataRecivier(CzgModbusClient owner) : base(owner)
        {
        }
    }
    #endregion
    #region EtnernetElements
    /// <summary>
    /// A list that reports adds, inserts and removals to the client that owns the item, so the
    /// client collection learns of structural edits. These methods hide the base ones with new
    /// rather than overriding them. Calls made through a CzgList&lt;TItem&gt; reference therefore
    /// reach the base versions and send no report.
    /// </summary>
    [Serializable]
    public class ModbusElementList<TItem> : CzgList<TItem> where TItem : CZGObject
    {
        public ModbusElementList(CZGObject owner) : base(owner) { }

        /// <summary>
        /// While this is true, per-item reports are skipped, so a bulk operation can send a single
        /// report at the end.
        /// </summary>
        private bool ignoreCalback = false;
        public new void Add(TItem item)
        {
            base.Add(item);
            if (!ignoreCalback)
            {
                // The client is found from the item's owner chain; an item with no client owner
                // produces no report.
                var modbusClient = OwnerHelper.GetOwner<CzgModbusClient>(item);

                if (modbusClient != null)
                    modbusClient.OnModbusClientChanged();
            }
        }

        /// <summary>
        /// Returns without a report for an empty collection. Otherwise it adds the items with
        /// per-item reports suppressed and sends one report through the first item's client. The
        /// collection is enumerated up to three times (Any, AddRange, FirstOrDefault), so it must
        /// yield the same items each time.
        /// </summary>
        public new void AddRange(IEnumerable<TItem> collection)
        {
            if (!collection.Any()) return;

            this.ignoreCalback = true;
            base.AddRange(collection);
            this.ignoreCalback = false;

            var modbusClient = OwnerHelper.GetOwner<CzgModbusClient>(collection.FirstOrDefault());

            if (modbusClient != null)
                modbusClient.OnModbusClientChanged();
        }

        public new void Insert(int index, TItem item)
        {
            base.Insert(index, item);
            if (!ignoreCalback)
            {
                var modbusClient = OwnerHelper.GetOwner<CzgModbusClient>(item);
                if (modbusClient != null)
                    modbusClient.OnModbusClientChanged();
            }
        }

        /// <summary>
        /// The report is sent whether or not the item was in the list; the return value tells
        /// which.
        /// </summary>
        public new bool Remove(TItem item)
        {
            bool ret = base.Remove(item);
            if (!ignoreCalback)
            {
                var modbusClient = OwnerHelper.GetOwner<CzgModbusClient>(item);
                if (modbusClient != null)
                    modbusClient.OnModbusClientChanged();
            }
            return ret;
        }

        public new void RemoveAt(int index)
        {
            // An index outside the list is ignored silently instead of throwing.
            if (index < 0 || index >= Count) return;

            // The item is read before removal because the client is looked up from it afterwards.
            var removedItem = this[index];
            base.RemoveAt(index);
            if (!ignoreCalback)
            {
                var modbusClient = OwnerHelper.GetOwner<CzgModbusClient>(removedItem);
                if (modbusClient != null)
                    modbusClient.OnModbusClientChanged();
            }
        }


        /// <summary>
        /// Removes each given item through Remove with per-item reports suppressed, then sends one
        /// report through the first item's client. An empty list sends none, and items not in this
        /// list are passed over by Remove.
        /// </summary>
        public void RemoveItems(IList<TItem> items)
        {
            if (!items.Any()) return;
            ignoreCalback = true;
            foreach (var item in items) Remove(item);
            this.ignoreCalback = false;

            var modbusClient = OwnerHelper.GetOwner<CzgModbusClient>(items.FirstOrDefault());
            if (modbusClient != null) modbusClient.OnModbusClientChanged();
        }
    }
    #endregion
}
