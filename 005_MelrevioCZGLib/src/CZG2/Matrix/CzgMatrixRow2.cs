/*
 * Represents one matrix row tied to a CzgImos2, holding one value entry per output block plus one
 * per extended block of that block. The entries are registered as child entities of the row.
 * Subscribe, unsubscribe and copy calls are passed on to every entry in list order. Lookups match
 * entries by block reference.
 */
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	[System.Serializable]
	 public class CzgMatrixRow2 : CZGElement<CzgMatrix2>
	{
		public CzgImos2 Imos { get; private set; }
		readonly CzgChildObjectList<CzgOutputBlockMatrixRowValues> m_MatrixValues;

		public CzgMatrixRow2(CzgImos2 imos)
		{
			Imos = imos;
			RegisterChildEntities(m_MatrixValues = new CzgChildObjectList<CzgOutputBlockMatrixRowValues>(this));
		}

		internal void AddOutputBlock(CzgDigitalBlock outputBlock)
		{
			// Owner is set on the entry before it is added to the list.
			var outputBlockValues = new CzgOutputBlockMatrixRowValues(outputBlock) { Owner = this };
			m_MatrixValues.Add(outputBlockValues);

			// Добавление расширенных блоков выходных реле
			if (outputBlock.ExtendedBlocks.Any())
				outputBlock.ExtendedBlocks.Each(x => m_MatrixValues.Add(new CzgOutputBlockMatrixRowValues(x){ Owner = this }));

			// Values are subscribed here only when each setting group has its own matrix.
			var czg2 = OwnerHelper.GetOwner<CzgConfig2>(this);
			if (!czg2.SettingSuiteList.CommonMatrixForAllSettingGroups)
				outputBlockValues.SubscribeValues();
		}

		public void SubscribeValues()
		{
			foreach (var value in m_MatrixValues)
				value.SubscribeValues();
		}

		public void UnsubscribeValues()
		{
			foreach (var value in m_MatrixValues)
				value.UnsubscribeValues();
		}

		public void CopyRowValuesSettings(int _from, int _to)
		{
			foreach (var value in m_MatrixValues)
				value.CopyRowValuesSettings(_from, _to);
		}

		internal void RemoveOutputBlock(CzgDigitalBlock outputBlock)
		{
			m_MatrixValues.RemoveAll(blockValues => blockValues.Block == outputBlock);
		}

		public CzgOutputBlockMatrixRowValues GetBlockMatrixValues(CzgDigitalBlock outputBlock)
		{
			// Returns null when no entry's Block is the given block.
			return m_MatrixValues?.FirstOrDefault(blockValues => blockValues.Block == outputBlock);
		}

		public bool HasActiveLinks(CzgDigitalBlock block)
		{
			// True only if an entry for this block reports active links.
			return m_MatrixValues.Any(mValue => mValue.Block == block && mValue.HasActiveLinks);
		}

		public override string GetPath() { return Imos.ToString(); }
	}
}
