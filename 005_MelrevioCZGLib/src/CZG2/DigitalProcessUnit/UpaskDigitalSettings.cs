/*
 * Holds the settings of a digital process unit. The constructor creates seven child entities,
 * registers them with the owning config, and subscribes to the owner's block list. When a
 * CzgDigitalProcessBlock is added, its function is copied here, and the receiver, transmitter and
 * protection flags are derived from it. The receiver and transmitter are then reinitialized, and
 * the block-parameter child is wired to the block's signal-count and function events. Removing
 * such a block clears the flags, resets the function and detaches those same handlers.
 */
using System;
using System.Xml.Serialization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.UPASK;
using Syrotec.AltFXtension;
using System.Linq;


namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
    /// <summary>
    /// Binary-serializable; the FunctionChanged event field is marked NonSerialized so its
    /// subscribers are left out of the serialized state.
    /// </summary>
    [Serializable]
    public class UpaskDigitalSettings: CzgComponent2
    {
        public const string RxComponentName = "DigitalProcessUnit_RX_Cmd";
        public const string TxComponentName = "DigitalProcessUnit_TX_Cmd";

        /// <summary>
        /// Функция блока
        /// </summary>
        public UPASKFunction Function;

        /// <summary>
        /// Имя компонента
        /// </summary>
        public override string ComponentName
        {
            // Always reports the RX name, whichever of the two constants is involved.
            get { return RxComponentName; }
        }

        public int Frequency = 12000;

        /// <summary>
        /// Настройки
        /// </summary>
        public UpaskDigitalSettings(CzgConfig2 owner):base(owner)
        {
            // The properties are assigned inside the array initializer, so each child is stored on
            // this object and registered with the owner in one step.
            RegisterChildEntities(new CzgEntity[]
            {
                Receiver = new UpaskReceiver(owner, UPASKTypeBlock.DigitalProcessUnit),
                Transmitter = new UpaskTransmitter(owner, UPASKTypeBlock.DigitalProcessUnit),
                DigitalProcessParams = new DigitalProcessBlockParams(owner),
                DigitalProcessAutoParams = new DigitalProcessBlockAutoParams(owner),
                HfProtect = new UpaskHfProtect(owner),
                Settings = new DigitalProcessSettings(owner),
                Compatable = new DigitalProcessUnitCompatable(owner)
            });
            // These handlers fire for every block added to or removed from the owner's list; the
            // handlers themselves skip anything that is not a CzgDigitalProcessBlock.
            owner.BlockList.BlockAdded += BlockAdded;
            owner.BlockList.BlockRemoved += BlockRemoved;
        }

        /// <summary>
        /// Приемник.
        /// </summary>
        public UpaskReceiver Receiver { get; private set; }
        /// <summary>
        /// Передатчик.
        /// </summary>
        public UpaskTransmitter Transmitter { get; private set; }
        /// <summary>
        /// Параметры конфигурации блока цифрового сигнала.
        /// </summary>
        public DigitalProcessBlockParams DigitalProcessParams { get; private set; }
        /// <summary>
        /// Параметры автоматики блока цифрового сигнала.
        /// </summary>
        public DigitalProcessBlockAutoParams DigitalProcessAutoParams { get; private set; }
        /// <summary>
        /// Защита
        /// </summary>
        public UpaskHfProtect HfProtect { get; private set; }
        /// <summary>
        /// Настройки блока цифрового сигнала.
        /// </summary>
        public DigitalProcessSettings Settings { get; private set; }
        public DigitalProcessUnitCompatable Compatable { get; private set; }

        /// <summary>
        /// Функция изменилась
        /// </summary>
        [field: NonSerialized]
        public event EventHandler FunctionChanged;

        /// <summary>
        /// Есть ли приемник в блоке
        /// </summary>
        public bool HasReceiver { get; set; }
        /// <summary>
        /// Есть ли передатчик в блоке
        /// </summary>
        public bool HasTransmitter { get; set; }
        /// <summary>
        /// Есть ли защита в блоке
        /// </summary>
        public bool HasProtect { get; set; }


        public void OnFunctionChanged()
        {
            // Raised with a null sender and null event args, so subscribers cannot tell the source
            // from the arguments.
            FunctionChanged?.Invoke(null, null);
        }

        public void BlockAdded(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // A failed cast yields null, which makes the handler ignore blocks of other kinds.
            var block = e.Element as CzgDigitalProcessBlock;

            if (block is null)
                return;

            Function = block.Function;
            // For example, Transceiver sets receiver and transmitter but not protect, HFT sets
            // only protect, and HFT_K sets all three.
            HasReceiver = Function.In(UPASKFunction.Receiver, UPASKFunction.Transceiver, UPASKFunction.HFT_K);
            HasTransmitter = Function.In(UPASKFunction.Transmitter, UPASKFunction.Transceiver, UPASKFunction.HFT_K);
            HasProtect = Function.In(UPASKFunction.HFT, UPASKFunction.HFT_K);

            // Reinitialization runs after Function and the flags have already been updated for the
            // new block.
            if (Receiver != null)
            {
                Receiver.InitData(false);
                // Default digital signal names are applied only when the receiver has at least one
                // signal.
                if (Receiver.Signals.Any())
                    Receiver.Signals.SetDefaultDigitalSignalName(false);
            }
            if (Transmitter != null)
            {
                Transmitter.InitData(false);
                if (Transmitter.Signals.Any())
                    Transmitter.Signals.SetDefaultDigitalSignalName(false);
            }
            if (DigitalProcessParams != null)
            {
                // These subscriptions let later signal-count and function changes on the block
                // reach the parameters. BlockRemoved detaches the same two handlers.
                block.SignalsCountChanged += DigitalProcessParams.OnDigitalSignalsCountChanged;
                DigitalProcessParams.UpdateSignals(false);
                block.FunctionChanged += DigitalProcessParams.OnDigitalBlockFunctionChanged;
            }
        }

        public void BlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            var block = e.Element as CzgDigitalProcessBlock;

            if (block is null)
                return;

            // Any removed digital process block resets all three flags and sets the function back
            // to None.
            HasReceiver = HasTransmitter = HasProtect = false;
            Function = UPASKFunction.None;
            if (DigitalProcessParams != null)
            {
                block.SignalsCountChanged -= DigitalProcessParams.OnDigitalSignalsCountChanged;
                block.FunctionChanged -= DigitalProcessParams.OnDigitalBlockFunctionChanged;
                // After unhooking, the parameters are notified so that they reflect the removal.
                DigitalProcessParams.OnSettingChanged();
            }
        }
    }
}
