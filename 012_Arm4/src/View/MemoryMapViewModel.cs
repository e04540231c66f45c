/*
 * Edits and monitors a list of memory blocks whose values are read from the connected terminal on
 * the page timer. OnUpdate rebuilds Blocks from the user settings and selects the first block;
 * OnUpdateTimer then refreshes every block's value through the connection. Address, Size and Mode
 * act as an edit buffer: selecting a block copies its values in, and Set or Add write them back
 * after an overlap check, after which SaveSettings stores the list. _blocksLock keeps the timer's
 * reads apart from the code that replaces or extends Blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class MemoryMapViewModel : PageViewModel
    {
        /// <summary>
        /// Taken by OnUpdate, OnUpdateTimer, Add, SaveSettings and the SelBlock setter, so
        /// per-block updates never iterate Blocks while it is being swapped or grown.
        /// </summary>
        private readonly object _blocksLock = new object();

        private uint _address;
        /// <summary>
        /// Size is unsigned, so the Size &lt;= 0 checks in Set and Add reject only 0. Starting at 1
        /// lets a fresh page add a block at once.
        /// </summary>
        public ushort Size { get; set; } = 1;

        private MemBlockViewModel _selBlock;

        private bool _isCaptureChangeValue;

        public uint Address
        {
            get { return _address; }
            set
            {
                _address = value;
                OnPropertyChanged("Address");
                OnPropertyChanged("AddressHex");
            }
        }
        /// <summary>
        /// Shows Address as uppercase hex with no prefix, e.g. 4096 shows as 1000. The setter takes
        /// hex digits only, with no 0x. Text that fails to parse or exceeds the uint range raises
        /// ValidationException with a 0..FFFFFFFF range message and leaves Address unchanged.
        /// </summary>
        public string AddressHex
        {
            get { return _address.ToString("X"); }
            set
            {
                uint result;
                if (!uint.TryParse(value, NumberStyles.AllowHexSpecifier, null, out result))
                    throw new ValidationException(string.Format(Resources.PageViewModelBase_ValueNotIncludedInRange, 0, uint.MaxValue.ToString("X")));
                _address = result;
                OnPropertyChanged("Address");
                OnPropertyChanged("AddressHex");
            }
        }
        public MemMapMode Mode { get; set; }
        /// <summary>
        /// Pairs each MemMapMode name with its value for a selector. A new sequence is built on
        /// every read.
        /// </summary>
        public IEnumerable ModeItems => Enum.GetValues(typeof(MemMapMode)).Cast<MemMapMode>().Select(m => new Melrevio.Base.Extensions.NameValuePair<string, MemMapMode>(m.ToString(), m));

        public ObservableCollection<MemBlockViewModel> Blocks { get; private set; }
        /// <summary>
        /// Turning capture on snapshots each block's current Value into FixedValue as a baseline.
        /// Turning it off sets FixedValue to null, which also leaves those blocks out of
        /// ResetFixationCommand. No change notification is raised for this property.
        /// </summary>
        public bool IsCaptureChangeValue
        {
            get { return _isCaptureChangeValue; }
            set
            {
                foreach (MemBlockViewModel memBlock in Blocks)
                    memBlock.FixedValue = value ? memBlock.Value : null;
                _isCaptureChangeValue = value;
            }
        }

        public string OpenTdspNow => $"{Resources.Open} {Features.TdspNowMap}";

        /// <summary>
        /// Loads the file at the C: root named by Features.TdspNowMap through the terminal
        /// connection into the local Files data folder, creating that folder if needed. It then
        /// opens the file with its associated program. If the load returns false, nothing is
        /// opened; a launch failure is shown as an error message.
        /// </summary>
        public ICommand OpenTdspNowCommand => new DelegateCommand(o =>
        {
            var tempFolder = MainViewModel.Instance.TerminalBase.GetDataPath("Files");
            if (!Directory.Exists(tempFolder))
                Directory.CreateDirectory(tempFolder);

            string loadFile = Path.Combine(tempFolder, Features.TdspNowMap);
            if (!ProgressView.LoadFile(MainViewModel.Instance.TerminalBase.Connection, Path.Combine("C:\\", Features.TdspNowMap), loadFile, false, true))
                return;

            try
            {
                Process.Start(loadFile);
            }
            catch (Exception ex)
            {
                Message.Error(ex);
            }
        });

        /// <summary>
        /// Acts only on blocks that are capturing (FixedValue not null). Their baseline becomes the
        /// current Value, and ResetBoldString is called for each of them.
        /// </summary>
        public ICommand ResetFixationCommand => new DelegateCommand(o =>
        {
            foreach (MemBlockViewModel memBlock in Blocks.Where(x => x.FixedValue != null))
            {
                memBlock.FixedValue = memBlock.Value;
                memBlock.ResetBoldString();
            }
        });

        /// <summary>
        /// A null assignment is ignored while the current selection is still in Blocks, so a list
        /// control that clears its selection does not drop it. Null is accepted once the old block
        /// is gone, e.g. after OnUpdate replaces the collection. A non-null block copies its
        /// Address, Size and Mode into the edit fields.
        /// </summary>
        public MemBlockViewModel SelBlock
        {
            get { return _selBlock; }
            set
            {
                lock (_blocksLock)
                {
                    if (value == null && Blocks.Contains(_selBlock)) return;
                }
                _selBlock = value;
                if (_selBlock != null)
                {
                    Address = _selBlock.Address;
                    OnPropertyChanged("Address");

                    Size = _selBlock.Size;
                    OnPropertyChanged("Size");

                    Mode = _selBlock.Mode;
                    OnPropertyChanged("Mode");
                }
                OnPropertyChanged("SelBlock");
                OnPropertyChanged("SetEnabled");
            }
        }
        public bool SetEnabled => SelBlock != null;

        /// <summary>
        /// Builds a new collection from the saved MemoryItems instead of editing the old one in
        /// place, and does it under the lock. The first block, or null if there is none, becomes
        /// selected. The SelBlock setter locks again, which Monitor allows on the same thread.
        /// </summary>
        protected override void OnUpdate()
        {
            lock (_blocksLock)
            {
                Blocks = new ObservableCollection<MemBlockViewModel>(
                    MainViewModel.Instance.UserSettings.MemoryItems.Select(i => new MemBlockViewModel(i)));
                SelBlock = Blocks.FirstOrDefault();
            }
        }

        /// <summary>
        /// Each block reads its own value over the connection on every timer tick.
        /// </summary>
        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            lock (_blocksLock)
            {
                foreach (MemBlockViewModel memBlock in Blocks)
                    memBlock.UpdateValue(connection);
            }
        }

        /// <summary>
        /// Overwrites the selected block with the edit fields. The overlap test uses a throwaway
        /// block and skips the selection itself, so a block can be moved or resized over its own
        /// old range. With capture on, FixedValue restarts as an empty list rather than the current
        /// value. Settings are saved only when the update succeeds.
        /// </summary>
        public void Set()
        {
            // Проверка корректности значений
            if (SelBlock == null || Size <= 0)
                Message.Error(Resources.TheNumberOfWordsMustBeGreaterThan0);
            else
            {
                // Проверка блоков на пересечение
                MemBlockViewModel newMemBlock = new MemBlockViewModel { Address = Address, Size = Size, Mode = Mode };
                if (Blocks.Except(new[] { SelBlock }).FirstOrDefault(block => block.Intersect(newMemBlock)) != null)
                    Message.Error(Resources.BlockWithThisAddressHasAlreadyBeenAdded);
                else
                {
                    SelBlock.Address = Address;
                    SelBlock.Size = Size;
                    SelBlock.Mode = Mode;
                    SelBlock.FixedValue = IsCaptureChangeValue ? new List<KeyValuePair<string, bool>>() : null;
                    SaveSettings();
                }
            }
        }
        /// <summary>
        /// Checks the new block against every existing block, appends it, selects it and saves.
        /// With capture on, it starts with an empty FixedValue list.
        /// </summary>
        public void Add()
        {
            // Проверка корректности значений
            if (Size <= 0)
                Message.Error(Resources.TheNumberOfWordsMustBeGreaterThan0);
            else
            {
                MemBlockViewModel newMemBlock = new MemBlockViewModel
                {
                    Address = Address,
                    Size = Size,
                    Mode = Mode,
                    FixedValue = IsCaptureChangeValue ? new List<KeyValuePair<string, bool>>() : null
                };
                // Проверка блоков на пересечение
                if (Blocks.FirstOrDefault(block => block.Intersect(newMemBlock)) != null)
                    Message.Error(Resources.BlockWithThisAddressHasAlreadyBeenAdded);
                else
                {
                    lock (_blocksLock)
                    {
                        Blocks.Add(newMemBlock);
                    }
                    SelBlock = newMemBlock;
                    SaveSettings();
                }
            }
        }

        /// <summary>
        /// Only Address, Size and Mode are persisted. FixedValue and read values are not stored, so
        /// capture baselines are lost on the next OnUpdate.
        /// </summary>
        public void SaveSettings()
        {
            lock (_blocksLock)
            {
                MainViewModel.Instance.UserSettings.MemoryItems =
                    Blocks.Select(b => new MemoryItem { Address = b.Address, Size = b.Size, Mode = b.Mode }).ToList();
            }
        }
    }
}
