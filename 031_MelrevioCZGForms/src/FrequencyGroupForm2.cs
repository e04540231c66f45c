using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZGConceptModel.Chains;
using Melrevio.CZGLib.CZG.Version;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGForms
{
	/// <summary>
	/// Окно создания групп частотных каналов для конфигурации ЦЗГ
	/// </summary>
	public class FrequencyGroupForm2 : FrequencyGroupForm
	{
		/// <summary>
		/// Контейнер необходимый для дизайнера формы
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Конструктор
		/// </summary>
		public FrequencyGroupForm2()
		{
			//
			// Обязательный вызов для поддержки конструктора форм Windows
			//
			InitializeComponent();
		}

		/// <summary>
		/// Проверка возможности создания новой группы частотных каналов
		/// </summary>
		/// <returns>Результат проверки</returns>
		protected override bool NewFrequencyGroupMayBeAdded()
		{
			// Only a CzgConfig2 configuration supports frequency groups here, so no group may be
			// added for any other configuration.
			var czgConfig = m_CZGConfig as CzgConfig2;
			if (czgConfig == null)
				return false;
			int maxFreqGroupsCount;
			if (!(czgConfig.LZGConfig != null && czgConfig.LZGConfig.LimitsList != null
				&& czgConfig.LZGConfig.LimitsList["MaxFreqGroupsCount"] != null
				&& int.TryParse(czgConfig.LZGConfig.LimitsList["MaxFreqGroupsCount"].DefaultValue, out maxFreqGroupsCount)))
				maxFreqGroupsCount = czgConfig.CzgVersion >= (CZGVersion)"4.5.1.2" ? 16 : 5;
			// The tree holds one node beyond the groups, so Nodes.Count - 1 is the group count;
			// with a limit of 5 and 6 nodes, no new group may be added.
			return trVwFrequencyGroup.Nodes.Count - 1 < maxFreqGroupsCount;
		}

		/// <summary>
		/// Проверка возможности вставки канала в группу частотных каналов
		/// </summary>
		/// <param name="trNFrequencyGroup">Узел в дереве группы частотных каналов</param>
		/// <param name="trNChain">Вставляемый узел в дереве канала</param>
		/// <returns>Результат проверки</returns>
		protected override bool FrequencyGroupAcceptChain(System.Windows.Forms.TreeNode trNFrequencyGroup,
			System.Windows.Forms.TreeNode trNChain)
		{
			// Any chain is accepted in any group; limits are enforced elsewhere.
			return true;
		}

		/// <summary>
		/// Преобразование перечисления групп частотных каналов
		/// </summary>
		/// <param name="czgConfig">Конфигурация ЦЗГ</param>
		/// <returns>Перечисление групп частотных каналов</returns>
		protected override IEnumerable<ICzgChainFrequencyGroup> GetNotNullFrequencyGroups(CzgConfigBase czgConfig)
		{
			// @formatter:off
			return ((CzgConfig2) czgConfig).FrequecyGroupList.Cast<ICzgChainFrequencyGroup>();
			// @formatter:on
		}

		/// <summary>
		/// Преобразование перечисления реальных каналов
		/// </summary>
		/// <param name="czgConfig">Конфигурация ЦЗГ</param>
		/// <returns>Перечисление реальных каналов</returns>
		protected override IEnumerable<ICzgChain> GetRealChains(CzgConfigBase czgConfig)
		{
			// @formatter:off
			return ((CzgConfig2) czgConfig).ChainList.OfType<CzgRealChain2>();
			// @formatter:on
		}

		/// <summary>
		/// Получение причастности канала к группе частотных каналов
		/// </summary>
		/// <param name="chain">Канал</param>
		/// <returns>Причастность канала к группе частотных каналов</returns>
		protected override int GetChainFrequencyGroupNumber(ICzgChain chain)
		{
			// Only real chains can belong to a frequency group.
			var realChain = chain as CzgRealChain2;
			if (realChain == null)
				return -1;

			var frequencyGroup = realChain.FrequencyGroup;
			// @formatter:off
			return (frequencyGroup != null && realChain.HarmonicForCreatingVector != 0) 
				? frequencyGroup.Index+1 
				: 0;
			// @formatter:on
		}

		/// <summary>
		/// Получение перечисления базисных каналов
		/// </summary>
		/// <param name="freqGroup">Группу частотных каналов</param>
		/// <returns>Перечисление базисных каналов</returns>
		protected override IEnumerable<ICzgChain> GetBaseChannels(ICzgChainFrequencyGroup freqGroup)
		{
			// @formatter:off
			return freqGroup == null ? new ICzgChain[0] : ((CzgChainFrequencyGroup2) freqGroup).BaseChannels.Cast<ICzgChain>();
			// @formatter:on
		}

		/// <summary>
		/// Получение заголовка канала
		/// </summary>
		/// <param name="chain">Канал</param>
		/// <returns>Заголовок канала</returns>
		protected override string GetChainTitle(ICzgChain chain)
		{
			// Every chain shown here is expected to be a CzgChain2; any other type makes this cast
			// throw.
			var czgChain2 = (CzgChain2) chain;
			// The number is padded to four characters, so chain 7 reads "7:  " and titles line up.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture,
				// @formatter:off
				"{0,-4} {1} {2}"
				// @formatter:on
				, (chain.Index + 1).ToString(System.Globalization.CultureInfo.CurrentCulture) + ":"
				, czgChain2.ChainGroup.Name
				, czgChain2.Name
				);
		}

		/// <summary>
		/// Сохранение групп частотных каналов в конфигурацию ЦЗГ
		/// </summary>
		/// <param name="czgConfig">Конфигурация ЦЗГ</param>
		/// <param name="notNullFreqGroupsCount">Количество непустых групп частотных групп</param>
		/// <param name="freqGroupNames">Список названий частотных групп</param>
		/// <param name="freqGroupChains">Список списков каналов частотных групп</param>
		/// <param name="baseChannels">Список списков базовых каналов частотных групп</param>
		/// <param name="isLinearBaseChannels">Список флагов линейных базовых каналов частотных групп</param>
		protected override void AcceptFrequencyGroups(CzgConfigBase czgConfig, int notNullFreqGroupsCount,
			List<string> freqGroupNames, List<List<ICzgChain>> freqGroupChains, List<List<ICzgChain>> baseChannels, List<bool> isLinearBaseChannels)
		{
			var convertCzgConfig = (CzgConfig2)czgConfig;
			var chainsList = convertCzgConfig.ChainList;
			var frequencyGroupList = convertCzgConfig.FrequecyGroupList;
			// Every real chain group is detached first, so a chain left out of all groups ends up
			// with no frequency group.
			foreach (var chainGroup in chainsList.ChainGroups.OfType<CzgRealChainGroup>())
				chainGroup.FrequencyGroup = null;
			// The list is resized before filling so that only the first notNullFreqGroupsCount
			// groups remain; the name, flag and chain lists must each hold at least that many
			// entries.
			frequencyGroupList.Count = notNullFreqGroupsCount;
			for (int i = 0; i < notNullFreqGroupsCount; i++)
			{
				var freqGroup = (CzgChainFrequencyGroup2) frequencyGroupList[i];
				freqGroup.Name = freqGroupNames[i];
				freqGroup.IsPhaseSignalsRecalcToLinear = isLinearBaseChannels[i];
				foreach (var chain in freqGroupChains[i].OfType<CzgRealChain2>())
					chain.FrequencyGroup = freqGroup;
				// Base channels are replaced rather than merged, so a channel dropped in the
				// editor does not remain a base channel.
				freqGroup.ClearBaseChannels();
				foreach (var baseChannel in baseChannels[i].OfType<CzgRealChain2>())
					freqGroup.AddBaseChannel(baseChannel);
			}
		}

		/// <summary>
		/// Корректировка выбранных базисных каналов в группе частотных каналов при удалении канала из данной группы
		/// </summary>
		/// <param name="trNFreqGroup">Узел в дереве каналов группы частотных каналов</param>
		/// <param name="trNLastChangedChain">Узел в дереве каналов последнего измененного канала</param>
		/// <param name="isLinear">Использовать в группе линейные сигналы</param>
		protected override void CorrectBaseChannelsInFraquencyGroup(System.Windows.Forms.TreeNode trNFreqGroup,
			System.Windows.Forms.TreeNode trNLastChangedChain, bool isLinear)
		{
			// An empty group has no base channels to correct.
			if (trNFreqGroup.Nodes.Count == 0)
				return;
			// Image indexes 1 and 3 mark a chain chosen as a base channel; 0 marks one that is not
			// chosen.
			int selectedNodesCount =
				trNFreqGroup.Nodes.Cast<System.Windows.Forms.TreeNode>().Count(trN => (trN.ImageIndex == 1) || (trN.ImageIndex == 3));
			if (selectedNodesCount == 0)
			{
				// Ни одного выбранного канала в группе нет, выбор базисных каналов в группе осуществляется по умолчанию 
				base.CorrectBaseChannelsInFraquencyGroup(trNFreqGroup, trNLastChangedChain, isLinear);
				return;
			}
			// Exactly one base channel is already a valid choice, so nothing changes.
			if (selectedNodesCount <= 1)
				return;
			// Выбрано больше одного базисного канала, выбранным остается только последний измененный канал
			System.Windows.Forms.TreeNode trBaseNode = trNLastChangedChain ?? trNFreqGroup.Nodes[0];
			foreach (System.Windows.Forms.TreeNode trN in trNFreqGroup.Nodes)
			{
				// The chain being kept and chains that are not chosen are left as they are; only
				// the other chosen chains are reset to 0.
				if ((trN == trBaseNode) || ((trN.ImageIndex != 1) && (trN.ImageIndex != 3)))
					continue;
				// @formatter:off
				trN.ImageIndex = trN.SelectedImageIndex = 0;
				// @formatter:on
			}
		}

		/// <summary>
		/// Проверка соответствия типа узла в дереве - соответствию с выбранной версией устройства
		/// </summary>
		/// <param name="_treeNode">Узел в дереве</param>
		/// <returns>Соотвествие типа узла в дереве - соответствию с выбранной версией устройства</returns>
		protected override bool IsCorrectForVersion(System.Windows.Forms.TreeNode _treeNode)
		{
			// @formatter:off
			return (m_CZGConfig != null) 
				&& ((m_CZGConfig.CzgVersion < (CZGVersion)"4.5.0.2") 
					|| ((_treeNode.Tag is CzgRealChain2) && (((CzgRealChain2) _treeNode.Tag).ChainGroup
						.Chains.FirstOrDefault() == _treeNode.Tag)));
			// @formatter:on
		}

		/// <summary>
		/// Проверка причастности узла в дереве - трехфазному каналу
		/// </summary>
		/// <param name="_treeNode">Узел в дереве</param>
		/// <returns>Результат проверки</returns>
		protected override bool Is3PhaseChain(System.Windows.Forms.TreeNode _treeNode)
		{
			// A chain counts as three-phase when its chain group holds exactly three chains.
			return (_treeNode != null)
				   && (_treeNode.Tag is CzgRealChain2)
				   // @formatter:off
					&& (((CzgRealChain2)_treeNode.Tag).ChainGroup.Chains.Count == 3);
				// @formatter:on
		}

		/// <summary>
		/// Проверка линейности использования сигналов для частотных групп
		/// </summary>
		/// <param name="frequencyGroup">Группа частотных каналов</param>
		/// <returns>Результат проверки</returns>
		public override bool IsLinear(ICzgChainFrequencyGroup frequencyGroup)
		{
			// Groups of any other type never use linear signals.
			var czgChainFrequencyGroup2 = frequencyGroup as CzgChainFrequencyGroup2;
			if (czgChainFrequencyGroup2 != null)
			{
				return czgChainFrequencyGroup2.IsPhaseSignalsRecalcToLinear;
			}
			return false;
		}

		/// <summary>
		/// Освобождение используемых ресурсов.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте 
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// FrequencyGroupForm2
			// 
			components = new System.ComponentModel.Container();
		}
	}
}
