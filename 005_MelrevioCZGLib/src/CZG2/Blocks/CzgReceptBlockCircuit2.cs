using System;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration.Input;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration.Input;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Сигнальный элемент блока приёма
    /// </summary>    
    [Serializable] 
    public class CzgReceptBlockCircuit2 : CzgDigitalInputBlockCircuit, ICzgBlockReceptCircuit, ISwitchControlSignalSource
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        public static readonly TimeSpan DefaultWorkDt = TimeSpan.FromMilliseconds(15d);
        /// <summary>
        /// These defaults feed the delay parameters built in the constructor.
        /// </summary>
        public static readonly TimeSpan DefaultReturnDt = TimeSpan.FromMilliseconds(6d);

        private CzgCabinetElement _cabinetDigitalInputSwitch;

        #region CzgParameters

        /// <summary>
        /// Параметр индикации входного элемента на шкафу 
        /// </summary>
        public ICzgParameter<bool> DeactivateEnable_Param { get; private set; }

        /// <summary>
        /// Флаг деактивации
        /// </summary>
        /// <remarks>Параметр появился в версии не ниже 4.1.0.0</remarks>
        public bool DeactivateEnable
        {
            get { return this.GetCzgParameterValue(DeactivateEnable_Param); }
            set { this.SetCzgParameterValue(DeactivateEnable_Param, value); }
        }

        /// <summary>
        /// Параметр активации входного элемента
        /// </summary>
        public ICzgParameter<bool> Activated_Param { get; private set; }

        /// <summary>
        /// Входное значение
        /// </summary>
        /// <remarks>Параметр появился в версии не ниже 4.1.0.0</remarks>
        public bool Activated
        {
            get { return this.GetCzgParameterValue(Activated_Param); }
            set { this.SetCzgParameterValue(Activated_Param, value); }
        }

        /// <summary>
        /// Чему равен входной сигнал при значении "Неактивирован" параметра "Активация входа"
        /// </summary>
        public ICzgParameter<bool> ValueOnDeactivate_Param { get; private set; }

        /// <summary>
        /// Значение при деактивации
        /// </summary>
        public bool ValueOnDeactivate
        {
            get { return this.GetCzgParameterValue(ValueOnDeactivate_Param); }
            set { this.SetCzgParameterValue(ValueOnDeactivate_Param, value); }
        }

        /// <summary>
        /// Идентификатор входного элемента для подтверждения
        /// </summary>
        public ICzgParameter<int> Id_Param { get; private set; }

        /// <summary>
        /// Идентификатор входного элемента для подтверждения
        /// </summary>
        public int Id
        {
            get { return this.GetCzgParameterValue(Id_Param); }
            set { this.SetCzgParameterValue(Id_Param, value); }
        }

        ///<summary>
        ///Добавить импульсный режим для GOOSE
        ///</summary>
        public ICzgParameter<bool> Impulse_Param { get; private set; }

        /// <summary>
        /// Добавить импульсный режим для GOOSE
        /// </summary>
        public bool Impulse
        {
            get { return this.GetCzgParameterValue(Impulse_Param); }
            set { this.SetCzgParameterValue(Impulse_Param, value); }
        }

        /// <summary>
        /// Источник сигнала
        /// </summary>
        public ICzgParameter<ISignalSource> Source_Param { get; private set; }

        /// <summary>
        /// Источник сигнала
        /// </summary>
        public ISignalSource Source
        {
            get { return GetCzgParameterValue(Source_Param); }
            set 
            {
                // The source type is stored next to the source so that the equality checks can
                // tell how to compare it; a null source resets the type to None.
                SetCzgParameterValue(Source_Param, value);

                SetCzgParameterValue(SignalSourceType_Param, value != null ? value.SourceType : SignalSourceType.None);
            }
        }

        /// <summary>
        /// Источник сигнала
        /// </summary>
        public ICzgParameter<int> SourceParam_Param { get; private set; }

        /// <summary>
        /// Источник сигнала
        /// </summary>
        public int SourceParam
        {
            get { return GetCzgParameterValue(SourceParam_Param); }
            set { SetCzgParameterValue(SourceParam_Param, value); }
        }

        /// <summary>
        /// Идентификатор источника сигнала
        /// </summary>
        public string IdSource => $"{Source.IdSource},{SourceParam}";

        /// <summary>
        /// Тип источника сигнала
        /// </summary>
        public ICzgParameter<SignalSourceType> SignalSourceType_Param { get; private set; }

        /// <summary>
        /// Проверка источника сигнала
        /// </summary>
        /// <param name="source">Источник для проверки</param>
        /// <returns>True - источник непротиворечивый.</returns>
        public bool EqualsSource(ISignalSource source)
        {
            // GOOSE quality and validity sources are compared by the entry or setting they wrap,
            // not by reference. Casting assumes the argument has the same wrapper type; any other
            // type throws InvalidCastException.
            if (SignalSourceType_Param.Value == SignalSourceType.QualityGoose)
                return ((InQualityGoosePacketDataEntry)Source).DataEntry == ((InQualityGoosePacketDataEntry)source).DataEntry;
            if (SignalSourceType_Param.Value == SignalSourceType.ValidityGoose)
                return ((InValidityGoosePacketSettings)Source).PacketSetting == ((InValidityGoosePacketSettings)source).PacketSetting;
            return Source == source;
        }

        /// <summary>
        /// Проверка источника сигнала
        /// </summary>
        /// <param name="sourceData">Источник для проверки</param>
        /// <returns>True - источник непротиворечивый.</returns>
        public bool EqualsSourceData(object sourceData)
        {
            // Like EqualsSource, but the raw entry or setting is compared against sourceData by
            // reference.
            if (SignalSourceType_Param.Value == SignalSourceType.QualityGoose)
                return ((InQualityGoosePacketDataEntry)Source).DataEntry == sourceData;
            if (SignalSourceType_Param.Value == SignalSourceType.ValidityGoose)
                return ((InValidityGoosePacketSettings)Source).PacketSetting == sourceData;
            return Source == sourceData;
        }

        /// <summary>
        /// Дискретный элемент шкафа, по умолчанию - клавиша
        /// </summary>
        public ICzgParameter<CzgDigitalCabinetInput> DigitalCabinetInput_Param { get; private set; }

        /// <summary>
        /// Дискретный элемент шкафа, по умолчанию - клавиша
        /// </summary>
        public CzgDigitalCabinetInput DigitalCabinetInput
        {
            get { return GetCzgParameterValue(DigitalCabinetInput_Param); }
            set
            {
                // The owner's owner is told only on a real change, so setting the same value again
                // raises no notice.
                if (DigitalCabinetInput_Param.Value != value)
                {
                    SetCzgParameterValue(DigitalCabinetInput_Param, value);

                    if(Owner != null && Owner.Owner != null)
                        Owner.Owner.OnReceptCircuitDititalCabinetInputChanged(this);
                }
            }
        }

        /// <summary>
        /// Имя источника сигнала
        /// </summary>
        public string SourceName
        {
            get
            {
                // A null source shows the literal "none".
                if (Source == null)
                    return "none";

                var sourceName = Source.SourceName;
                switch (Source.SourceType)
                {
                    case SignalSourceType.Goose:
                        // For GOOSE-based sources the parameter number is appended only when it is
                        // positive.
                        if (SourceParam > 0)
                            sourceName += SourceParam.ToString();
                        break;

                    case SignalSourceType.QualityGoose:
                        if (SourceParam > 0)
                            sourceName = Resources.CzgReceptBlockCircuit2_SourceName__Quality_ + sourceName + SourceParam.ToString();
                        break;

                    case SignalSourceType.ValidityGoose:
                        if (SourceParam > 0)
                            sourceName = Resources.CzgReceptBlockCircuit2_SourceName__Validity_ + sourceName + SourceParam.ToString();
                        break;

                    case SignalSourceType.Switch:
                        sourceName = Resources.CzgReceptBlockCircuit2_SourceName__Switch + sourceName;
                        // For switch sources, parameter 1 adds " On" and 2 adds " Off"; any other
                        // value adds nothing.
                        switch (SourceParam)
                        {
                            case 1:
                                sourceName += " On";
                                break;
                            case 2:
                                sourceName += " Off";
                                break;
                        }
                        break;
                }
                return sourceName;
            }
        }

        /// <summary>
        /// Имя функционального символа
        /// </summary>
        public ICzgParameter<string> FSName_Param { get; private set; }
        /// <summary>
        /// Имя функционального символа
        /// </summary>
        public string FSName
        {
            get { return GetCzgParameterValue(FSName_Param); }
            set { SetCzgParameterValue(FSName_Param, value); }
        }

        /// <summary>
        /// Состояние, при котором появляется сигнал об обрыве цепи дискретного элемента
        /// </summary>
        public ICzgParameter<LzgCabinetElementState> ShakfDigitalInputActiveState_Param { get; private set; }

        /// <summary>
        /// Имя слота блока
        /// </summary>
        public ICzgParameter<string> BlockSlotName_Param { get; private set; }

        /// <summary>
        /// Имя слота блока
        /// </summary>
        public string BlockSlotName
        {
            get { return this.GetCzgParameterValue(BlockSlotName_Param); }
            set { this.SetCzgParameterValue(BlockSlotName_Param, value); }
        }

        /// <summary>
        /// Номер разъёма в слоте блоке
        /// </summary>
        public ICzgParameter<int> ConnectorNumberInBlockSlot_Param { get; private set; }

        /// <summary>
        /// Номер разъёма в слоте блоке
        /// </summary>
        public int ConnectorNumberInBlockSlot
        {
            get { return this.GetCzgParameterValue(ConnectorNumberInBlockSlot_Param); }
            set { this.SetCzgParameterValue(ConnectorNumberInBlockSlot_Param, value); }
        }

        /// <summary>
        /// Задержка срабатывания входного сигнала
        /// </summary>
        public ICzgParameter<TimeSpan> WorkDt_Param { get; private set; }

        /// <summary>
        /// Задержка срабатывания
        /// </summary>
        public TimeSpan WorkDt
        {
            get { return this.GetCzgParameterValue(WorkDt_Param); }
            set { this.SetCzgParameterValue(WorkDt_Param, value); }
        }

        /// <summary>
        /// Задержка срабатывания входного сигнала в условных единицах контроллера
        /// </summary>
        public ICzgParameter<double> WorkDt_UUK_Param { get; private set; }

        /// <summary>
        /// Задержка срабатывания входного сигнала в условных единицах контроллера
        /// </summary>
        public double WorkDt_UUK
        {
            get { return this.GetCzgParameterValue(WorkDt_UUK_Param); }
            set { this.SetCzgParameterValue(WorkDt_UUK_Param, value); }
        }

        /// <summary>
        /// Максимальная задержка срабатывания входного сигнала в условных единицах контроллера
        /// </summary>
        public ICzgParameter<double> MaxWorkDt_UUK_Param { get; private set; }

        /// <summary>
        /// Максимальная задержка срабатывания входного сигнала в условных единицах контроллера
        /// </summary>
        public double MaxWorkDt_UUK
        {
            get { return this.GetCzgParameterValue(MaxWorkDt_UUK_Param); }
            set { this.SetCzgParameterValue(MaxWorkDt_UUK_Param, value); }
        }
        
        /// <summary>
        /// Задержка отпускания входного сигнала
        /// </summary>
        public ICzgParameter<TimeSpan> ReturnDt_Param { get; private set; }

        /// <summary>
        /// Задержка отпускания сигнала
        /// </summary>
        public TimeSpan ReturnDt
        {
            get { return this.GetCzgParameterValue(ReturnDt_Param); }
            set { this.SetCzgParameterValue(ReturnDt_Param, value); }
        }

        /// <summary>
        /// Инвертировать сигнал
        /// </summary>
        public ICzgParameter<bool> Inverse_Param { get; private set; }

        /// <summary>
        /// Инвертировать сигнал
        /// </summary>
        public bool Inverse
        {
            get { return this.GetCzgParameterValue(Inverse_Param); }
            set { this.SetCzgParameterValue(Inverse_Param, value); }
        }

        /// <summary>
        /// Разрешение включения инверсии сигнала
        /// </summary>
        public ICzgParameter<bool> EnableInverse_Param { get; private set; }

        /// <summary>
        /// Разрешение включения инверсии сигнала
        /// </summary>
        public bool EnableInverse
        {
            get { return this.GetCzgParameterValue(EnableInverse_Param); }
            set { this.SetCzgParameterValue(EnableInverse_Param, value); }
        }

        /// <summary>
        /// Ошибка входа
        /// </summary>
        public bool InputError { get; set; }
        #endregion

        #region Часть функционального символа

        /// <summary>
        /// Элемент шкафа на АРМ разъединителя, отвечающий за Опасность
        /// </summary>
        public CzgCabinetElement CabinetDigitalInputSwitch
        {
            get { return _cabinetDigitalInputSwitch; }
            set
            {
                // The old element is unregistered before the new one is registered, so that only
                // the current element is a child entity.
                if (value != _cabinetDigitalInputSwitch)
                {
                    if (_cabinetDigitalInputSwitch != null) UnregisterChildEntity(_cabinetDigitalInputSwitch);

                    _cabinetDigitalInputSwitch = value;

                    if (_cabinetDigitalInputSwitch != null) RegisterChildEntities(_cabinetDigitalInputSwitch);
                }
            }
        }

        /// <summary>
        /// Состояние, при котором появляется сигнал об обрыве цепи дискретного элемента
        /// </summary>
        public LzgCabinetElementState ShakfDigitalInputActiveState
        {
            get { return GetCzgParameterValue(ShakfDigitalInputActiveState_Param); }
            set { SetCzgParameterValue(ShakfDigitalInputActiveState_Param, value); }
        }
        #endregion
        
        #region Доп функционал

        /// <summary>
        /// Электронный ключ, в котором используется входной элемент
        /// </summary>
        public ElectronicKey GetElectronicKey
        {
            get
            {
                var projectItem = OwnerHelper.GetOwner<CzgConfig2>(Owner);
                var electronicKey = projectItem?.ElectronicKeysSettings.ElectronicKeyList.FirstOrDefault(eKey => eKey.Circuit == this);
                return electronicKey;
            }
        }

        /// <summary>
        /// Матричный комментарий
        /// </summary>
        public CzgImos2 GetImos
        {
            get
            {
                var projectItem = OwnerHelper.GetOwner<CzgConfig2>(Owner);
                if (projectItem != null)
                {
                    var imosList = projectItem.Matrix.ImosList.Where(imos => imos.DiscreteSignal is CzgReceptCircuitDiscreteSignal && (imos.DiscreteSignal as CzgReceptCircuitDiscreteSignal).ReceptCircuit == this).ToList();
                    // When several comments point to this element, one with a direct discrete
                    // signal is preferred; otherwise the first one is used.
                    var imos = imosList.Count() <= 1 ? imosList.FirstOrDefault() : imosList.FirstOrDefault(x => x.DiscreteSignal is CzgReceptCircuitDirectDiscreteSignal) ?? imosList.FirstOrDefault();
                    return imos;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Ссылка на объект регистратора
        /// </summary>
        public ICZGRegistratorEvent RegistratratorEvent { get; internal set; }


        /// <summary>
        /// Список загруженных из конфигурации параметров
        /// </summary>
        public List<int> LoadedParamsList = new List<int>();//список загруженных параметров

        #endregion

        #region Constructor
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public CzgReceptBlockCircuit2()
        {
            DeactivateEnable_Param = this.CreateCzgParameter<bool>(true);
            Activated_Param = this.CreateCzgParameter<bool>(true);
            ValueOnDeactivate_Param = this.CreateCzgParameter<bool>(false);

            DigitalCabinetInput_Param = this.CreateCzgParameter<CzgDigitalCabinetInput>();

            FSName_Param = this.CreateCzgParameter(string.Empty);

            ShakfDigitalInputActiveState_Param = this.CreateCzgParameter<LzgCabinetElementState>();

            BlockSlotName_Param = this.CreateCzgParameter<string>();
            ConnectorNumberInBlockSlot_Param = this.CreateCzgParameter<int>();

            WorkDt_Param = this.CreateCzgParameter<TimeSpan>(DefaultWorkDt);
            // Both delay parameters share one handler that keeps their value strings in
            // milliseconds.
            WorkDt_Param.ChangedCZGParameterEvent += GetDt;

            ReturnDt_Param = this.CreateCzgParameter<TimeSpan>(DefaultReturnDt);
            ReturnDt_Param.ChangedCZGParameterEvent += GetDt;

            Inverse_Param= this.CreateCzgParameter<bool>(false);
            //V2.60.PP2.244 BEGIN Parameter added - New initial state of the inverse check box
            EnableInverse_Param = this.CreateCzgParameter<bool>(false);
            //V2.60.PP2.244 END

            Id_Param = this.CreateCzgParameter<int>(0);

            SignalSourceType_Param = this.CreateCzgParameter<SignalSourceType>(SignalSourceType.None);
            Source_Param = this.CreateCzgParameter<ISignalSource>(null);
            Impulse_Param = this.CreateCzgParameter<bool>(false);
            SourceParam_Param = this.CreateCzgParameter<int>(0);

            // The controller-unit delay and its maximum both start at 100.
            WorkDt_UUK_Param = this.CreateCzgParameter<double> (100d);
            MaxWorkDt_UUK_Param = this.CreateCzgParameter<double>(100d);
        }

        #endregion

        public override string GetPath()
        {
            // The element number is shown 1-based.
            return Owner.GetPath() + Features.PathSeparationSymbol + Resources.ReceptionCircuit + (this.Index + 1) + ' ' + Name;
        }

        private void GetDt(object sender, EventArgs e)
        {
            var par = sender as CZGParameter<TimeSpan>;
            if (par == null)
                return;

            // Turns the old and new TimeSpan values into millisecond strings with the invariant
            // culture. Example: 15 ms becomes "15".
            var ts = TimeSpan.Parse((par.OldValue.ToString()), CultureInfo.InvariantCulture);
            par.OldValueString = ts.TotalMilliseconds.ToString(CultureInfo.InvariantCulture);
            ts = TimeSpan.Parse((par.Value.ToString()), CultureInfo.InvariantCulture);
            par.ValueString = ts.TotalMilliseconds.ToString(CultureInfo.InvariantCulture);
        }
    }
}
