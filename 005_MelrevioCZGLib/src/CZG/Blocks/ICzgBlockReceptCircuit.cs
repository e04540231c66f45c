using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Blocks {
    /// <summary>
    /// Интерфейс к элементу цепи квитирования блока
    /// </summary>
    public interface ICzgBlockReceptCircuit {

        /// <summary>
        /// Название цепи квитирования
        /// </summary>
        string Name {
            // Name shown for the acknowledgement circuit.
            get;
            set;
        }

        /// <summary>
        /// Разрешена ли деактивизация цепи квитирования
        /// </summary>
        bool DeactivateEnable {
            // When false, the circuit is not meant to be deactivated.
            get;
            set;
        }

        /// <summary>
        /// Внутреннее состояние цепи квитирования: активирована
        /// </summary>
        bool Activated {
            // Current activation state, separate from the input and switch it is bound to.
            get;
            set;
        }

        /// <summary>
        /// Значение, которое принимает выбранный сигнал при деактивизации цепи
        /// </summary>
        bool ValueOnDeactivate {
            // The value the selected signal takes while the circuit is deactivated.
            get;
            set;
        }

        /// <summary>
        /// Цифровой вход шкафа
        /// </summary>
        CzgDigitalCabinetInput DigitalCabinetInput {
            // Cabinet digital input bound to the circuit.
            get;
            set;
        }

        /// <summary>
        /// Ключ шкафа для цифрового входа
        /// </summary>
        CzgCabinetElement CabinetDigitalInputSwitch {
            // Cabinet switch associated with the digital input.
            get;
            set;
        }

        /// <summary>
        /// Активное состояние ключа шкафа для цифрового входа
        /// </summary>
        LzgCabinetElementState ShakfDigitalInputActiveState {
            // Switch state that counts as active for the digital input.
            get;
            set;
        }
    }
}
