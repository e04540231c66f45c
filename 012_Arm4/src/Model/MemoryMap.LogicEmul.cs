/*
 * Exposes the memory blocks used for logic emulation. Only the discrete input block is fetched
 * from the memory map by its buffer id. Every other block is a settable property that holds
 * whatever a caller assigns to it and has no value until then.
 */
namespace Arm4.Model
{
    /// <summary>
    /// Буферы эмуляции логики (страница эмуляции логики, LogicEmulationViewModel): значения и маски
    /// эмулируемых сигналов. Эмуляция дискретных входов - блок DiscreteInputsEmul; номера блоков
    /// остальных буферов в описании карты памяти не указаны, их задаёт тот, кто их знает.
    /// </summary>
    internal partial class MemoryMap
    {
        /// <summary>
        /// The getter runs the map's indexer on every read, so it always returns whatever block is
        /// registered under DiscreteInputsEmul at that moment.
        /// </summary>
        public MemoryBlock LogicEmulDI => this[MemoryMapBuffers.DiscreteInputsEmul];

        /// <summary>
        /// Unlike LogicEmulDI, these are plain stored properties. Setting one changes only that
        /// property and does not register anything in the map's indexer.
        /// </summary>
        public MemoryBlock LogicEmulCprRs4851 { get; set; }
        public MemoryBlock LogicEmulCprRs4852 { get; set; }
        public MemoryBlock LogicEmulI { get; set; }
        public MemoryBlock LogicEmulL3L4 { get; set; }
        public MemoryBlock LogicEmulLamp1 { get; set; }
        public MemoryBlock LogicEmulLaunchTu1 { get; set; }
        public MemoryBlock LogicEmulLaunchTu2 { get; set; }
        public MemoryBlock LogicEmulRO { get; set; }
        public MemoryBlock LogicEmulRouteTablePositionUpdate1 { get; set; }
        public MemoryBlock LogicEmulRouteTablePositionUpdate2 { get; set; }
        public MemoryBlock LogicEmulStepPermMatric1 { get; set; }
        public MemoryBlock LogicEmulStepPermMatric2 { get; set; }
        public MemoryBlock LogicEmulSynchKeys { get; set; }
        public MemoryBlock LogicEmulVXN { get; set; }
        public MemoryBlock LogicEmulVXNFlex { get; set; }
        public MemoryBlock LogicEmulVirtualFIKR { get; set; }
        public MemoryBlock LogicEmulVirtualFIKR8 { get; set; }
        public MemoryBlock LogicEmulVirtualInputPult { get; set; }
        public MemoryBlock LogicEmulVirtualInputPult10 { get; set; }
        public MemoryBlock LogicEmulVirtualPermMatrix { get; set; }
        public MemoryBlock LogicEmulVirtualPosSwitching { get; set; }
        public MemoryBlock LogicEmulVirtualPosSwitching1 { get; set; }
        public MemoryBlock LogicEmulVirtualReady1 { get; set; }
        public MemoryBlock LogicEmulVirtualUPR { get; set; }
        public MemoryBlock LogicEmulVirtualV7 { get; set; }
    }
}
