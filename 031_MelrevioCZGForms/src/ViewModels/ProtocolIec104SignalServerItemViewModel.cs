using System;
using System.Collections.Generic;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGForms.Commands;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// ViewModel элемента параметров МЭК-104 (IEC-60870-5-104) - Сигнал телесигнализации
    /// </summary>
    public class ProtocolIec104SignalServerItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Флаги
        /// </summary>
        public CzgChildObjectList<FlagBoolSignal> Flags;

        /// <summary>
        /// Имя сигнала
        /// </summary>
        public string SignalName
        {
            get { return SignalServerModel.SignalName; }
        }

        /// <summary>
        /// Тип сигнала
        /// </summary>
        public SignalType TypeSignal
        {
            get { return SignalServerModel.TypeSignal; }
        }

        /// <summary>
        /// Адреса сигнала
        /// </summary>
        public int AddressSignal
        {
            get { return SignalServerModel.AddressSignal; }
        }

        /// <summary>
        /// Модель сигнала телесигнализации
        /// </summary>
        public ProtocolIec104SignalServer SignalServerModel { get; set; }

        /// <summary>
        /// Главная VM протокола МЭК-104
        /// </summary>
        public ProtocolIec104ViewModel ViewModel { get; set; }

        /// <summary>
        /// Изменить флаги
        /// </summary>
        /// <param name="flags"></param>
        /// <param name="commandName"></param>
        public void ChangeFlags(List<bool> flags, string commandName)
        {
            // Without a selected server, nothing changes, neither the displayed flags nor the
            // model.
            if (ViewModel.SelectServer == null)
                return;

            //Изменить флаги в модели чтобы визуально отображались изменения
            for (int i = 0; i < flags.Count; i++)
                Flags[i].Flag = flags[i];

            //Выполнение операции через командный менеджер
            ExecuteCommand(ViewModel.Commands.ChangeFlagSignalServer_CreateCommand(SignalServerModel, flags, commandName));
        }

        /// <summary>
        /// Изменить тип
        /// </summary>
        /// <param name="type"></param>
        /// <param name="commandName"></param>
        public void ChangeType(SignalType type, string commandName)
        {
            //Выполнение операции через командный менеджер
            ExecuteCommand(ViewModel.Commands.ChangeTypeSignalServer_CreateCommand(SignalServerModel, type, commandName));
        }

        /// <summary>
        /// Изменить имя
        /// </summary>
        /// <param name="name"></param>
        /// <param name="commandName"></param>
        public void ChangeName(string name, string commandName)
        {
            //Выполнение операции через командный менеджер
            ExecuteCommand(ViewModel.Commands.ChangeNameSignalServer_CreateCommand(SignalServerModel, name, commandName));
        }

        /// <summary>
        /// Изменить адрес
        /// </summary>
        /// <param name="addrs"></param>
        /// <param name="commandName"></param>
        public void ChangeAddress(int addrs, string commandName)
        {
            //Выполнение операции через командный менеджер
            ExecuteCommand(ViewModel.Commands.ChangeAddressSignalServer_CreateCommand(SignalServerModel, addrs, commandName));
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="model">Модель сигнала телесигнализации</param>
        public ProtocolIec104SignalServerItemViewModel(ProtocolIec104SignalServer model)
        {
            // With a null model the instance stays with Flags and SignalServerModel null, and
            // every getter will throw on access.
            if (model == null)
                return;

            Flags = new CzgChildObjectList<FlagBoolSignal>(model);
            // Each flag is copied into a new FlagBoolSignal. Later edits to Flags do not reach the
            // model except through the command in ChangeFlags.
            model.Flags.Each(x => Flags.Add(new FlagBoolSignal(model, x.Flag, x.NameFlag)));
            SignalServerModel = model;
        }
    }
}
