using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// ViewModel дополнительных параметров стека протокола МЭК-104
    /// </summary>
    public class ProtocolIec104AdditionalParametersViewModel : ViewModelBase
    {
        /// <summary>
        /// Главная VM протокола МЭК-104
        /// </summary>
        public ProtocolIec104ViewModel ViewModel { get; set; }

        /// <summary>
        /// Модель дополнительных параметров
        /// </summary>
        public ProtocolIec104AdditionalParameters AdditionalParametersModel { get; set; }

        /// <summary>
        /// Размер адреса ASDU
        /// </summary>
        public short AddrsASDUSize
        {
            // Getters read the model directly, so the value shown is the model's current value,
            // including after an undo or redo.
            get { return AdditionalParametersModel.AddrsASDUSize; }
            set
            {
                // Setters never assign the model themselves. The change goes through a command
                // created by the main protocol view model, so it can be undone. ViewModel must be
                // set before the first assignment.
                ExecuteCommand(ViewModel.Commands.ChangeAddrsASDUSize_CreateCommand(AdditionalParametersModel, value));
            }
        }

        /// <summary>
        /// Размер поля
        /// </summary>
        public short FieldSize
        {
            get { return AdditionalParametersModel.FieldSize; }
            set
            {
                ExecuteCommand(ViewModel.Commands.ChangeFieldSize_CreateCommand(AdditionalParametersModel, value));
            }
        }

        /// <summary>
        /// Размер адреса объекта информации
        /// </summary>
        public short AddrObjectInfoSize
        {
            get { return AdditionalParametersModel.AddrObjectInfoSize; }
            set
            {
                ExecuteCommand(ViewModel.Commands.ChangeAddrObjectInfoSize_CreateCommand(AdditionalParametersModel, value));
            }
        }

        /// <summary>
        /// APDU их подтверждения не принимается, макс число
        /// </summary>
        public short APDUNoAcceptMaxCount
        {
            get { return AdditionalParametersModel.APDUNoAcceptMaxCount; }
            set
            {
                ExecuteCommand(ViewModel.Commands.ChangeAPDUNoAcceptMaxCount_CreateCommand(AdditionalParametersModel, value));
            }
        }

        /// <summary>
        /// Отправить подтверждение по приему APDU
        /// </summary>
        public short DispatchACKUponReceiptAPDU
        {
            get { return AdditionalParametersModel.DispatchACKUponReceiptAPDU; }
            set
            {
                ExecuteCommand(ViewModel.Commands.ChangeDispatchACKUponReceiptAPDU_CreateCommand(AdditionalParametersModel, value));
            }
        }

        /// <summary>
        /// Тайм аут соединение с сервером, во сугнения мс
        /// </summary>
        public short TimeOutEstablishedConnected
        {
            get { return AdditionalParametersModel.TimeOutEstablishedConnected; }
            set
            {
                ExecuteCommand(ViewModel.Commands.ChangeTimeOutEstablishedConnected_CreateCommand(AdditionalParametersModel, value));
            }
        }

        /// <summary>
        /// Тайм аут на отправку передачи или формирования APDU, в сугнения мс 
        /// </summary>
        public short TimeOutOnSenderOrTestingAPDU
        {
            get { return AdditionalParametersModel.TimeOutOnSenderOrTestingAPDU; }
            set
            {
                ExecuteCommand(ViewModel.Commands.ChangeTimeOutOnSenderOrTestingAPDU_CreateCommand(AdditionalParametersModel, value));
            }
        }

        /// <summary>
        /// Тайм аут на подтверждения в случае простоя
        /// </summary>
        public short TimeoutOnAcknowledgementIfNoDataMessagePresent
        {
            get { return AdditionalParametersModel.TimeoutOnAcknowledgementIfNoDataMessagePresent; }
            set
            {
                ExecuteCommand(ViewModel.Commands.ChangeTimeoutOnAcknowledgementIfNoDataMessagePresent_CreateCommand(AdditionalParametersModel, value));
            }
        }

        /// <summary>
        /// Тайм аут отправки тестовых блоков в случае простоя, в сугнения мс
        /// </summary>
        public short TimeoutForSendingTestBlocksInCaseOfLongIdleTime
        {
            get { return AdditionalParametersModel.TimeoutForSendingTestBlocksInCaseOfLongIdleTime; }
            set
            {
                ExecuteCommand(ViewModel.Commands.ChangeTimeoutForSendingTestBlocksInCaseOfLongIdleTime_CreateCommand(AdditionalParametersModel, value));
            }
        }

        /// <summary>
        /// Бит недействия в записи
        /// </summary>
        public bool FlagOfInvalidity
        {
            get { return AdditionalParametersModel.FlagOfInvalidity; }
            set
            {
                // Unlike the other setters, this one passes its factory method's result straight
                // to ExecuteCommand without the _CreateCommand suffix. It still routes the change
                // through ViewModel.Commands.
                ExecuteCommand(ViewModel.Commands.ChangeFlagOnInvalidity(AdditionalParametersModel, value));
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="model">Дополнительные параметры стека протокола МЭК-104</param>
        public ProtocolIec104AdditionalParametersViewModel(ProtocolIec104AdditionalParameters model)
        {
            // Only the model is set here. ViewModel is assigned afterwards by the creator, and
            // every setter dereferences it.
            AdditionalParametersModel = model;
        }
    }
}
