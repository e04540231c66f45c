/*
 * Command tied to one block, storing the block and the index it had in its list when the command
 * was created.
 */
using System;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGForms
{
    internal class CzgBlockCommand : CzgCommand
    {
        /// <summary>
        /// Индекс блока в коллекции блоков.
        /// </summary>
        public int BlockIndex { get; protected set; }

        /// <summary>
        /// Блок, к которому относится команда.
        /// </summary>
        public CZGBlock Block { get; protected set; }

        public CzgBlockCommand(string name, CZGBlock block)
            : base(name)
        {
            // Checked first so a null block fails here rather than at the Index read below.
            if (block == null) throw new ArgumentNullException("block");
            Block = block;
            // Read once and stored, so this index does not follow later reordering of the list.
            BlockIndex = ((CZGElement<CZGBlockList>)block).Index;
        }
    }
}
