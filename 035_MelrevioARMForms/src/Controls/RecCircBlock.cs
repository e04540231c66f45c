/*
 * Shows one block's circuits as a column of signal indicators: assigning a block builds a
 * SignalsPanel1 with 32 slots labelled by circuit name, docks it to fill this panel and widens the
 * panel for a vertical scroll bar.
 */
using System.Drawing;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.ARMForms.Controls
{
	public class RecCircBlock : Panel
	{
		const int MaxBlockLedCount = 32;

		private CZGBlock m_CZGBlock;

		public CZGBlock CZGBlock
		{
			get
			{
				return m_CZGBlock;
			}
			set
			{
				// Reassigning the same block does nothing. Slots past the block's circuit count
				// keep a null name. The width is the signal panel's width plus one scroll bar, so
				// the column fits without a horizontal bar.
				if (value != m_CZGBlock)
				{
					m_CZGBlock = value;
					if (m_CZGBlock != null)
					{
						var names = new string[MaxBlockLedCount];
						// Получить заголовок каждой окружности
						int i = 0;
						foreach (CZGBlockCircuit czgblckcircuit in m_CZGBlock.Circuits)
						{
							names[i++] = czgblckcircuit.Name;
						}
						SignalPanel =
							new SignalsPanel1(MaxBlockLedCount, 1,
							                  new[] { Color.Lime }, new[] { Color.Green }, names)
							{
								AutoScroll = true
							};
						this.Controls.Add(SignalPanel);
						this.AutoScroll = true;
						SignalPanel.Dock = DockStyle.Fill;
						this.Width = SignalPanel.Width + SystemInformation.VerticalScrollBarWidth;
					}
				}
			}
		}

		public SignalsPanel1 SignalPanel;

		public RecCircBlock() {}
		public RecCircBlock(CZGBlock czgblock)
		{
			CZGBlock = czgblock;
		}
	}
}
