/*
 * Keeps a registrator group's block-error events in step with the block list. Each block whose
 * type is in the error-buffer ordering rules gets one event per possible error code, 16 per
 * error-code word. Events are ordered by the block's place in GetBlocksOrderedByErrorBuffer and
 * then by code. Block list events drive inserts, removals, re-sorting and renaming. Handlers are
 * attached only when the device supports block diagnostics registration; otherwise _blocksList
 * stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Registrator.Events;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Registrator.Groups
{
    /// <summary>
    /// Группа регистрывателя - ошибки блоков
    /// </summary>
    [Serializable]
    internal class CzgBlocksErrorsRegistratorGroup : CzgRegistratorGroup2
    {
        /// <summary>
        /// Блоки ЦЗГ.
        /// </summary>
        protected CzgBlocksList2 _blocksList;

        /// <summary>
        /// Количество 32х битных слов для записи данного блока в регистратор.
        /// </summary>
        public override int Mask32Count
        {
            // Packs two error-code words per 32-bit word, rounding up: blocks with 3 and 2 words
            // give 5 / 2.0 = 2.5, which becomes 3. Without a block list the count is 0.
            get { return (int) Math.Ceiling((_blocksList?.GetBlocksOrderedByErrorBuffer().Sum(x => x.LzgBlock.BlockTypeDescription.ErrorCodesCountWords) ?? 0) / 2.0); }
        }

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="owner">Владелец - регистратор.</param>
        /// <param name="lzgRegistratorGroup">Группа регистратора ЛЗГ.</param>
        /// <param name="blocksList">Список блоков ЦЗГ.</param>
        public CzgBlocksErrorsRegistratorGroup(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegistratorGroup, CzgBlocksList2 blocksList)
            : base(owner, lzgRegistratorGroup)
        {
            // When unsupported, no handlers are attached and a null blocksList is not rejected.
            if (!owner.Owner.IsBlockDiagnosticsRegistrationSupported())
                return;

            _blocksList = blocksList ?? throw new ArgumentNullException("blocksList");
            _blocksList.BlockAdded += BlocksListOnBlockAdded;
            _blocksList.BlockRemoved += BlocksListOnBlockRemoved;
            _blocksList.ElementsReorderedTrigger += BlocksListOnElementsReorderedTrigger;
            _blocksList.BlockNameChanged += BlocksListOnBlockNameChanged;
            _blocksList.BlockCassetteChangedTrigger += BlocksListOnBlockCassetteChangedTrigger;
        }

        /// <summary>
        /// Re-sorts so the events follow the current block order.
        /// </summary>
        private void BlocksListOnBlockCassetteChangedTrigger(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            SortEvents();
        }

        private void BlocksListOnBlockNameChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // Renames every event, not only the renamed block's. Each event must be a
            // CzgBlocksErrorsRegistratorEvent2 or the cast throws.
            foreach (CzgRegistratorEvent2 regEvent in _registratorEvents)
            {
                ((CzgBlocksErrorsRegistratorEvent2)(object)regEvent).OnUpdate();
            }
        }

        private void BlocksListOnElementsReorderedTrigger(object sender, EventArgs e)
        {
            SortEvents();
        }

        private void SortEvents()
        {
            BeginUpdate();
            // The finally block makes sure EndUpdate runs even if a comparison throws.
            try
            {
                _registratorEvents.Sort(CompareGroups);
            }
            finally
            {
                EndUpdate();
            }
        }

        private int CompareGroups(ICZGRegistratorEvent ev1, ICZGRegistratorEvent ev2)
        {
            CzgBlocksErrorsRegistratorEvent2 event1 = (CzgBlocksErrorsRegistratorEvent2)ev1;
            CzgBlocksErrorsRegistratorEvent2 event2 = (CzgBlocksErrorsRegistratorEvent2)ev2;
            if (event1.CzgBlock2 != event2.CzgBlock2)
            {
                // Different blocks compare by position in the error-buffer order; indices 2 and 0
                // give 2, so the first event sorts after the second. A block missing from that
                // order gets -1 and sorts first. The ordered list is fetched again on each
                // comparison.
                List<CzgBlock2> blocks = this._blocksList.GetBlocksOrderedByErrorBuffer();

                return blocks.IndexOf(event1.CzgBlock2) - blocks.IndexOf(event2.CzgBlock2);
            }
            // Within one block, events sort by ascending error code.
            return event1.ErrorCode - event2.ErrorCode;
        }

        /// <summary>
        /// обработчик события после удаления блока
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BlocksListOnBlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            BeginUpdate();
            try
            {
                // Matching events are collected into a list first, so removing them does not alter
                // the sequence being iterated.
                List<CzgBlocksErrorsRegistratorEvent2> blocksErrorsRegEvents = this.OfType<CzgBlocksErrorsRegistratorEvent2>().ToList();
                foreach (CzgBlocksErrorsRegistratorEvent2 regEvent in blocksErrorsRegEvents)
                {
                    if (regEvent.CzgBlock2 == e.Element)
                        RemoveRegistratorEvent(regEvent);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// обработчик добавления блока
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BlocksListOnBlockAdded(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // A block whose type has no error-buffer rule gets no events.
            if (BlocksErrorsBufferHelper.BlocksOrderByErrorsBufferRules.All(x => x.LzgBlockType != e.Element.BlockType))
                return;

            //Определяем позицию для вставки событий
            //subEventsCountBeforeInsertPosition = Позиция блока * кол-во событий
            BeginUpdate();
            try
            {
                //Бит по которому вставлять события нового блока
                IEnumerable<CzgBlock2> prevBlocks = _blocksList.GetBlocksOrderedByErrorBuffer().TakeWhile(x => x != e.Element);
                // Each earlier block occupies 16 events per error-code word. With earlier blocks
                // of 1 and 2 words, the new block's first event lands at 48, and a 1-word block
                // then fills 48 to 63. If the new block is absent from the order, TakeWhile counts
                // every block.
                int subEventsCountBeforeInsertPosition = prevBlocks.Sum(x => x.LzgBlock.BlockTypeDescription.ErrorCodesCountWords * 16);
                for (int errorCode = 0; errorCode < e.Element.LzgBlock.BlockTypeDescription.ErrorCodesCountWords * 16; errorCode++)
                {
                    // The position is clamped to the current event count, so when it exceeds that
                    // count the event is appended at the end.
                    int resultInsertPosition = Math.Min(subEventsCountBeforeInsertPosition + errorCode, EventCount);

                    //Находим конкретную ошибку
                    LzgBlockErrorCode lzgErrorCode = e.Element.LzgBlock.ErrorCodes.FirstOrDefault(x => x.Code == (errorCode + 1));

                    // Error codes are 1-based. A code without LZG error info still gets an event,
                    // with an empty message and no registration settings, and that event reports
                    // Enabled, ShowInARM and RegistrationAllowed as false.
                    CzgBlocksErrorsRegistratorEvent2 regEvent = new CzgBlocksErrorsRegistratorEvent2(this, e.Element, lzgErrorCode, errorCode + 1);
                    // For a known code, the default registration comes from RegisterDefault, with
                    // a journal flag of 0 when the owner has the reg journal enabled.
                    // AcceptChanges is called only after these defaults are set.
                    if (lzgErrorCode != null)
                    {
                        //устанавливаем рег и журнал
                        if (_blocksList.Owner.IsRegJournalEnabled())
                            regEvent.RegistrationState.SetJournalRegistration(lzgErrorCode.RegisterDefault, (byte) 0);
                        else
                            regEvent.RegistrationState.SetRegistration(lzgErrorCode.RegisterDefault);

                        if (e.Element.Owner.Owner.IsBlockDiagnosticsRegistrationSupported())
                        {
                            // Флаг не зря обновляется только в случае если регистрация на ошибку не разрешена.
                            if (!lzgErrorCode.AllowChangeRegister)
                                regEvent.RegistrationState.SetRegistrationEnable(false);
                        }

                        regEvent.AcceptChanges();
                    }

                    this.InsertRegistratorEvent(resultInsertPosition, regEvent);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        #region события регистратора

        /// <summary>
        /// Кол-во разрешенных "регистратору" событий
        /// </summary>
        public override int EnabledRegistratorEventsCount
        {
            // Enabled on these events follows the error info's AllowChangeRegister and is false
            // without info, so events for codes without LZG error info are not counted.
            get { return this.RegistratorEvents.Count(regEvent => regEvent.Enabled); }
        }

        /// <summary>
        /// События регистратора (разрешенные для регистратора)
        /// </summary>
        public override IEnumerable<ICZGRegistratorEvent> EnabledRegistratorEvents
        {
            // Returns a materialized list, so later changes to the group do not alter it.
            get { return this.RegistratorEvents.Where(regEvent => regEvent.Enabled).ToList(); }
        }

        #endregion
    }
}
