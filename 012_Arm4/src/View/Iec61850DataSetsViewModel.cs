/*
 * Lists the IEC 61850 data sets of the loaded configuration and keeps that list in step with the
 * configuration's data set and report block collections. OnUpdate rebuilds the item list from the
 * config. Add and Delete change the shared static configuration first, then the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Arm4.View
{
	class Iec61850DataSetsViewModel : ItemListViewModel
	{
		#region Properties

		/// <summary>
		/// Rebuilt on each update, with one localized label per data set type.
		/// </summary>
		public Dictionary<IecDataSetType, string> DsNames { get; set; }

		public bool AddEnabled => IsMenuEnabled;

		#endregion

		#region Inherited

		protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
		{
			DsNames = new Dictionary<IecDataSetType, string>
			{
				{IecDataSetType.Дискретный, Resources.Iec61850DataSetsViewModel_Digital},
				{IecDataSetType.Аналоговый, Resources.Iec61850DataSetsViewModel_Analog},
				{IecDataSetType.Вспомогательный, Resources.Iec61850DataSetsViewModel_Auxiliary},
				{IecDataSetType.Смешанный, Resources.Iec61850DataSetsViewModel_Mixed},
			};

			Items = new ObservableCollection<ItemViewModel>(config.Iec61850Settings.DataSets.Select(ds => new Iec61850DataSetViewModel(ds)));

			UpdateAddEnabled();
		}

		public override void Add(object val)
		{
			// Any other argument, or a call before OnUpdate has built Items, is ignored.
			if (!(val is KeyValuePair<IecDataSetType, string>) || Items == null)
				return;

			var defaultNameAdd = (KeyValuePair<IecDataSetType, string>)val;

			// The default name is derived from the type's enum name.
			var dataSet = new IecDataSet(defaultNameAdd.Key) { Name = GetDefaultName(defaultNameAdd.Key.ToString()) };
			
			MainViewModel.T200Static.Config.Iec61850Settings.DataSets.Add(dataSet);

			Add(new Iec61850DataSetViewModel(dataSet));
		}

		public override void Delete()
		{
			if (!(SelectedItem is Iec61850DataSetViewModel dsViewModel))
				return;
			var settings = MainViewModel.T200Static.Config.Iec61850Settings;
			// Report blocks without a data set are skipped; ToList takes a snapshot so the loop
			// below can remove from ReportBlocks.
			var reports = settings.ReportBlocks.Where(r => r.DataSet != null && r.DataSet.Equals(dsViewModel.DataSet)).ToList();

			// The prompt appears only when reports depend on this data set, and declining leaves
			// everything unchanged.
			if (reports.Any() && !Message.Question(Resources.ReportBlocksUsingThisDatasetWillBeDeletedProceed)) return;
			
			foreach (var rpt in reports) settings.ReportBlocks.Remove(rpt);
			settings.DataSets.Remove(dsViewModel.DataSet);

			base.Delete();
		}

		#endregion
	}
}
