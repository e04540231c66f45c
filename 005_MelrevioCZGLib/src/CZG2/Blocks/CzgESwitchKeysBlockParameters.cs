/*
 * Keeps the IMOS matrix rows of electronic key buttons in step with the configuration's block
 * list, working on the owner's Matrix and BlockList held in Config. ConvertingVirtualToDigital
 * swaps the "VInput_OpKeys" virtual input blocks for digital blocks and then calls
 * SortImosConsoleEck, which moves key button rows so that they follow the service rows and the
 * circuits of earlier digital blocks, in console address order. The DisableSignalEckLcd overloads
 * remove LCD key rows, and EnableSignalEckLcd inserts them again. The indication matrix value is
 * saved on the button first and written back later, so that disabling and then enabling a key
 * brings the value back. Each group of row changes runs inside BegindEndBathchChangingAction.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Syrotec.AltFXtension;

    using Melrevio.CZGLib.CZG2.ElectronicKeys;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.LZG2;
    using Melrevio.CZGLib.LZG2.Blocks;

    using JetBrains.Annotations;

    #endregion

    /// <summary>
    /// Блок уставок электронного ключа
    /// </summary>
    public class CzgESwitchKeysBlockParameters : CzgComponent2
    {
        /// <summary>
        /// Идентификатор ИНД
        /// </summary>
        public const int IndBlockID = 99;

        /// <summary>
        /// Индексы параметров строки блока ключей в файле конфигурации (the loader reads the same
        /// positions: names 0 and 1, command 7, section type 8, radio position 10, return time 13).
        /// </summary>
        public enum Id
        {
            KeySectionName = 0,
            KeySectionName_en = 1,
            ObtainStateCommandN = 7,
            EnableInOutState = 8,
            CountButtonEnable = 9,
            PossitionRadioButton = 10,
            CountKeyInSection = 11,
            FirstKey = 12,
            ReturnDt = 13,
            SignalFixing = 14,
            SignalSettingChangeEnabled = 15
        }

        /// <summary>
        /// Имя компонента
        /// </summary>
        public override string ComponentName
        {
            get
            {
                // The block reports no component name of its own.
                return string.Empty;
            }
        }

        /// <summary>
        /// Родительский объект
        /// </summary>
        public CzgConfig2 Config { get; }

        /// <summary>
        /// Конструктор блока
        /// </summary>
        /// <param name="owner">родительский объект</param>
        public CzgESwitchKeysBlockParameters(CzgConfig2 owner)
            : base(owner)
        {
            this.Config = owner;
        }

        /// <summary>
        /// Конвертация виртуального ключа управления в цифровой
        /// </summary>
        public void ConvertingVirtualToDigital()
        {
            // Nothing is converted unless the configuration has an indication block and at least
            // one virtual block named "VInput_OpKeys".
            var indBlock = this.Config.BlockList.IndicationBlock;

            var vBlocks = new List<CzgDigitalBlock>();
            // The matching blocks are copied into a list first, because the loop below removes
            // them from the BlockList that the query enumerates.
            vBlocks.AddRange(
                this.Config.BlockList.OfType<CzgVirtualInputsBlock>()
                    .Where(x => x.LzgName.Equals("VInput_OpKeys")));

            if (indBlock == null || vBlocks.IsEmpty())
            {
                return;
            }

            foreach (var vBlock in vBlocks)
            {
                // If the test relay belongs to a block that is about to be removed, it is cleared
                // so that Soft does not keep a reference to a block that is no longer in the list.
                if (this.Config.Soft?.TestRelay?.Owner == vBlock)
                {
                    this.Config.Soft.TestRelay = null;
                }

                this.Config.BlockList.Remove(vBlock);
            }


            // The removed virtual blocks are handed to the block list together with the indication
            // block, and the rows are then re-sorted so they match the new block layout.
            this.Config.BlockList.AddingDigitalBlockWithEck(indBlock, vBlocks);
            SortImosConsoleEck();
        }

        /// <summary>
        /// Сортировка консоли ЭКЛ
        /// </summary>
        public void SortImosConsoleEck()
        {
            // This is the row just after the last service signal row, or 0 if there are no service
            // rows; for example, if the last service row has Index 4, this gives 5.
            var firstIndexReceptionSignal  =
                this.Config.Matrix.ImosList.LastOrDefault(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ServiceSignal)?.Index + 1 ?? 0;

            var firstIndexEckSignal = this.Config.BlockList.FirstOrDefault(x => x.IsESwitchKey)?.Index;
            // If the list has no blocks, there are no service rows, or there is no electronic key
            // block, the LCD key button rows cannot be placed, so all of them are removed.
            if (!(this.Config.BlockList.Count > 0 && firstIndexReceptionSignal != 0) || firstIndexEckSignal == null)
            {
                this.Config.Matrix.BegindEndBathchChangingAction(() =>
                    {
                        // ToList takes a snapshot so that RemoveRow can change ImosList while the
                        // loop runs.
                        var buttonLcdList = this.Config.Matrix.ImosList
                            .Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ButtonLcdEckKeySignal).ToList();
                        foreach (var imos2 in buttonLcdList)
                        {
                            this.Config.Matrix.RemoveRow(imos2);
                        }
                    });
            }
            else
            {
                // Every block before the first electronic key block adds its circuit count, and a
                // block that is not digital adds 0; for example, 5 plus blocks with 8 and 16
                // circuits gives a start row of 29.
                for (var indexBlock = 0; indexBlock < firstIndexEckSignal; indexBlock++)
                {
                    firstIndexReceptionSignal +=
                        (this.Config.BlockList[indexBlock] as CzgDigitalBlock)?.CircuitCount ?? 0;
                }

                var eSwitchKeyBlocks = this.Config.BlockList.ESwitchKeyBlockList.OfType<CzgESwitchKeysBlock>();

                if (!eSwitchKeyBlocks.Any())
                {
                    return;
                }

                this.Config.Matrix.BegindEndBathchChangingAction(() =>
                    {
                        // This counter numbers only the non-IND consoles, because it is raised
                        // only in the else branch, so an IND block does not take a console number.
                        var indexEck = 1;
                        foreach (var cEBlock in eSwitchKeyBlocks.OrderBy(x => x.ConsoleAddress))
                        {
                            var buttonSettings = new List<CzgImos2>();
                            var buttons = cEBlock.GetButtons(true, true);

                            // For the IND block, every LCD key row in the matrix is taken and
                            // renamed by position from the button list, so buttons must have at
                            // least as many entries as there are such rows.
                            if ((cEBlock.LzgBlock as LzgESwitchKeyBlock)?.ID == IndBlockID)
                            {
                                buttonSettings = this.Config.Matrix.ImosList
                                    .Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ButtonLcdEckKeySignal)
                                    .ToList();

                                for (var index = 0; index < buttonSettings.Count; index++)
                                {
                                    buttonSettings[index].Name = buttons[index].Owner.SectionButtonKeyName;
                                }
                            }
                            else
                            {
                                // For other consoles, a row belongs to console N if its address
                                // starts with the console name prefix plus N, or with "E" plus N,
                                // and it carries an ordinary key button signal.
                                buttonSettings = this.Config.Matrix.ImosList.Where(
                                    x =>
                                        (x.FSAddress.StartsWith(
                                             $"{Features.ImosNameConsoleEck}{indexEck}")
                                         || x.FSAddress.StartsWith(
                                             $"E{indexEck}"))
                                        && x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ButtonEckKeySignal)
                                    .ToList();
                                indexEck++;
                            }

                            foreach (var imos2 in buttonSettings)
                            {
                                // Each row goes to the position of its address in the console's
                                // button order, offset by the running start; for example, with
                                // start 29 and addresses [A, B, C], the row for B moves to row 30.
                                this.Config.Matrix.MoveRow(
                                    imos2.Index,
                                    buttons.Select(x => x.ImosAddress).ToList().IndexOf(imos2.FSAddress)
                                    + firstIndexReceptionSignal);
                            }

                            // The next console's rows start right after this console's rows.
                            firstIndexReceptionSignal += buttonSettings.Count;
                        }
                    });
            }
        }

        /// <summary>
        /// Отключить сигнал Эккл ЖК
        /// </summary>
        /// <param name="index">индекс ИМОС</param>
        /// <param name="indexSection">индекс секции</param>
        /// <param name="eSwitchKeys">модель окна электронных ключей</param>
        public void DisableSignalEckLcd(int index, int indexSection, [NotNull] ESwitchSectionList eSwitchKeys)
        {
            // Here index is a position in ImosList and not the row's Index field; a value out of
            // range leaves everything unchanged.
            if (index < 0 || this.Config.Matrix.ImosList.Count <= index)
            {
                return;
            }

            // Without binding settings the indication column cannot be found, so the method
            // returns before changing any button or row.
            var indicationBinding = this.GetIndicationBinding();

            if (indicationBinding == null)
            {
                return;
            }

            eSwitchKeys.ESwitchKeysButton[indexSection].Buttons.Each(
                x =>
                    {
                        // The indication column offset counts all buttons of earlier sections,
                        // as in the overload that takes a button.
                        var previousEckLcd =
                            eSwitchKeys.ESwitchKeysButton.Take(indexSection)
                                .Sum(
                                    s =>
                                    s
                                        .Buttons.Count);

                        // The row is read once for each button, but it is the same row each time,
                        // because it is removed only after the loop.
                        var matrixRow = this.Config.Matrix[this.Config.Matrix.ImosList[index].Index];

                        // The value is stored on each button before the row is removed, so that
                        // EnableSignalEckLcd can write it back to the same column; for example,
                        // binding 3, 4 earlier buttons and ID 2 give column 7.
                        x.InpOutPosition = false;
                        // The binding column and button ID are one-based, so 2 is subtracted. Each
                        // button of the section stores the value from its own column.
                        x.IndicationMatrixValue =
                            matrixRow.GetBlockMatrixValues(this.Config.BlockList.IndicationBlock)
                            [indicationBinding.TypeElementWhichBindingLCD + previousEckLcd + x.ID - 2];
                    });

            this.Config.Matrix.RemoveRow(this.Config.Matrix.ImosList[index]);
        }

        /// <summary>
        /// Отключить сигнал Эккл ЖК
        /// </summary>
        /// <param name="indexSection">индекс секции</param>
        /// <param name="eSwitchKeys">модель окна электронных ключей</param>
        /// <param name="button"> Имя электронного ключа EКП-02 на лицевой панели корпуса ЛСТЗ</param>
        public void DisableSignalEckLcd(int indexSection, [NotNull] ESwitchSectionList eSwitchKeys,
            [NotNull] ESwitchKeyButtonName button)
        {
            // The row is found by the button's address, so only the row of this one button is
            // affected.
            var imos = this.Config.Matrix.ImosList.FirstOrDefault(x => x.FSAddress == button.ImosAddress);
            if (imos == null)
            {
                return;
            }

            // When there is no row or no binding, the method returns early, and InpOutPosition
            // stays as it was.
            var indicationBinding = this.GetIndicationBinding();
            if (indicationBinding == null)
            {
                return;
            }

            // The column offset is the number of buttons in all earlier sections, just as in the
            // overload that takes an index.
            var previousEckLcd = eSwitchKeys.ESwitchKeysButton.Take(indexSection).Sum(s => s.Buttons.Count);

            var matrixRow = this.Config.Matrix[imos.Index];
            button.IndicationMatrixValue =
                matrixRow.GetBlockMatrixValues(this.Config.BlockList.IndicationBlock)
                [indicationBinding.TypeElementWhichBindingLCD + previousEckLcd + button.ID - 2];
            // The value is read from the matrix before the row is removed, because RemoveRow drops
            // that row's values.
            button.InpOutPosition = false;

            this.Config.Matrix.RemoveRow(imos);
        }

        /// <summary>
        /// Включить сигнал Эккл ЖК
        /// </summary>
        /// <param name="index">индекс ИМОС</param>
        /// <param name="eSwitchKeys">модель окна электронных ключей</param>
        public void EnableSignalEckLcd(int index, [NotNull] ESwitchSectionList eSwitchKeys)
        {
            // Whether the owner is an IND block decides how far to look back in the button list
            // and whether the key names are cleared.
            var isIndicationBlock = (eSwitchKeys.Owner.LzgBlock as LzgESwitchKeyBlock)?.IsINDBlock ?? false;
            var firstEckImosIndex =
                this.Config.Matrix.ImosList.LastOrDefault(
                    x =>
                    x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ServiceSignal)?
                    .Index + 1 ?? 0;
            // This counts the already enabled buttons in front of this section, so the new rows go
            // after them; for an IND block it takes two button entries for each earlier section.
            var numberPreviousIndexes =
                eSwitchKeys.Owner.GetButtons(true, false)
                    .Take(isIndicationBlock ? index * 2 : index)
                    .Count(x => x.InpOutPosition);
            // Both this line and electronicKey below read the same list entry, so index must be
            // inside ElectronicKeyList as well as ESwitchKeysButton.
            var communication = this.Config.ElectronicKeysSettings.ElectronicKeyList[index];

            if (!isIndicationBlock)
            {
                var section = eSwitchKeys.ESwitchKeysButton[index];
                var electronicKey = this.Config.ElectronicKeysSettings.ElectronicKeyList[index];

                // For a non-IND block, the section name, the key name and both descriptions are
                // all cleared, so the rows inserted below get an empty name.
                section.SectionButtonKeyName = electronicKey.Name =
                    communication.DescActive =
                        communication.DescPassive = string.Empty;
            }

            var indicationBinding = this.GetIndicationBinding();

            eSwitchKeys.ESwitchKeysButton[index].Buttons.Each(
                x =>
                    {
                        x.NamePositionKey = string.Empty;
                        x.InpOutPosition = true;
                        // This gives the same column offset that DisableSignalEckLcd used when it
                        // saved IndicationMatrixValue.
                        var indexButton = eSwitchKeys.ESwitchKeysButton.Take(index)
                                .Sum(s => s.Buttons.Count);

                        this.Config.Matrix.BegindEndBathchChangingAction(
                            () =>
                            {
                                // The post-increment makes each button of the section go to the
                                // next row down; numberPreviousIndexes was counted before this
                                // loop, so setting InpOutPosition above does not change it.
                                var item =
                                    this.Config.Matrix.InsertRow(firstEckImosIndex + numberPreviousIndexes ++, false)
                                        .Imos;

                                item.FSAddress = x.ImosAddress;
                                item.Name = eSwitchKeys.ESwitchKeysButton[index].SectionButtonKeyName;
                                item.DiscreteSignal = new CzgEckDigitalSignal(x, CzgDiscreteSignalType.ButtonLcdEckKeySignal);

                                var matrixRow = this.Config.Matrix[item.Index];
                                // If there is no binding, the row is still inserted, but the saved
                                // indication value is not written back.
                                if (indicationBinding != null)
                                {
                                    matrixRow.GetBlockMatrixValues(this.Config.BlockList.IndicationBlock)
                                        [indicationBinding.TypeElementWhichBindingLCD + indexButton + x.ID - 2] =
                                        x.IndicationMatrixValue;
                                }
                            });
                    });

            // The block list is notified once, after all rows of the section have been inserted.
            this.Config.BlockList.OnESwitchUpdate();
        }

        /// <summary>
        /// Буфер привязки
        /// </summary>
        /// <returns>возвращает буфер привязки</returns>
        [CanBeNull]
        private ModuleIndicationBindingSettings GetIndicationBinding()
        {
            // The block's binding key is used as a one-based index into the binding list. The
            // method needs an indication block, and it returns null when the entry has no
            // settings.
            return
                this.Config.LZGConfig.ModuleIndicationBinding.ModuleIndicationBinding[
                    this.Config.BlockList.IndicationBlock.LzgBlock.ModuleIndicationBindingKey - 1]
                    .ModuleIndicationBindingSettings.FirstOrDefault();
        }
    }
}
