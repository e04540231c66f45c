/*
 * Backs a WPF page for choosing which configuration values appear on the indication display for
 * each call button. The call buttons are ECK buttons, IMOS buttons and a fixed default button.
 * OnUpdate rebuilds everything from a CzgConfig2: the tree of available measurings, the button
 * list, the grouped button source tree, and the tree of measurings already assigned to the
 * selected button. Each assigned IndicationMeasuring is tied to a button by its ButtonIndex and
 * Imos pair, which CheckIndicationMeasuringOfButton compares. The add, remove and move methods
 * edit CzgConfig.IndicationMeasurings directly, call MainViewModel.Instance.NotifyConfigChanged,
 * and then rebuild the assigned tree.
 */
using Arm4;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Arm4.View
{
	/// <summary>
	/// Most state is derived from CzgConfig, so OnUpdate must run before the properties and
	/// commands are used.
	/// </summary>
	internal class IndicationMeasuringsViewModel : PageViewModel
	{
		/// <summary>
		/// Replaced on every OnUpdate; many members dereference it without a null check.
		/// </summary>
		public CzgConfig2 CzgConfig;

		private IList<MeasuringTreeNode> _measurings;
		/// <summary>
		/// Backing field of SelectedInidcationMeasuring; the move and remove commands act on this
		/// node.
		/// </summary>
		public MeasuringTreeNode _selectedInidcationMeasuring;
		/// <summary>
		/// Holds the last requested button; the SelectedItemButton getter resolves it again by
		/// Source against the current AllButtonList.
		/// </summary>
		public ButtonViewModel _selectedItemButton;

		/// <summary>
		/// Group nodes for the assigned tree are created lazily and kept, so each rebuild re-adds
		/// the same instances instead of new ones.
		/// </summary>
		private CalculatedMeasuringListTreeNode m_IndicationCalculatedMeasuringListTreeNode;
		private AnalogInputListMeasuringTreeNode m_IndicationAnalogInputListMeasuringTreeNode;
		private ProtectListMeasuringTreeNode m_IndicationProtectListTreeNode;
		private MeasuringTreeNode m_MnemoschemeMeasuringListTreeNode;
		private ECKMenuItemsMeasuringListTreeNode m_IndicationECKMenuItemsMeasuringListTreeNode;
		private ECKCommandsMeasuringListTreeNode m_IndicationECKCommandsMeasuringListTreeNode;

		// Список кнопок
		public ObservableCollection<ButtonViewModel> AllButtonList { get; set; }

		/// <summary>
		/// Always the first entry of AllButtonList and the fallback whenever no other button is
		/// selected or found.
		/// </summary>
		public ButtonViewModel CallButtonDefault = new ButtonViewModel() { Name = Resources.Call, Enabled = true };

		/// <summary>
		/// Tree of everything that can be added to indication, rebuilt by UpdateMeasuringTree.
		/// </summary>
		public IList<MeasuringTreeNode> Measurings
		{
			get
			{
				return _measurings;
			}
			set
			{
				_measurings = value;
				OnPropertyChanged("Measurings");
			}
		}

		public bool AllowImosSource
		{
			get { return CzgConfig != null && CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.9" && CzgConfig.CzgVersion != (CZGVersion)"5.0.0.0" && CzgConfig.CzgVersion != (CZGVersion)"5.0.0.1"; }
		}

		/// <summary>
		/// The same collection instance is cleared and refilled by UpdateIndicationMeasuringTree
		/// rather than replaced.
		/// </summary>
		private ObservableCollection<MeasuringTreeNode> _indicationMeasurings = new ObservableCollection<MeasuringTreeNode>();

		public ObservableCollection<MeasuringTreeNode> IndicationMeasurings
		{
			get { return _indicationMeasurings; }
			set
			{
				_indicationMeasurings = value;
				OnPropertyChanged("IndicationMeasurings");
			}
		}

		private ObservableCollection<MeasuringTreeNode> _indicationMeasuringsSource = new ObservableCollection<MeasuringTreeNode>();

		public ObservableCollection<MeasuringTreeNode> IndicationMeasuringsSource
		{
			get { return _indicationMeasuringsSource; }
			set
			{
				_indicationMeasuringsSource = value;
				OnPropertyChanged("IndicationMeasuringsSource");
			}
		}

		/// <summary>
		/// Also raises change notifications for the three command properties, so the UI fetches new
		/// commands and re-queries whether they can execute.
		/// </summary>
		public MeasuringTreeNode SelectedInidcationMeasuring
		{
			get { return _selectedInidcationMeasuring; }
			set
			{
				_selectedInidcationMeasuring = value;
				OnPropertyChanged("SelectedInidcationMeasuring");
				OnPropertyChanged("RemoveSelectedIndicationMeasuringCommand");
				OnPropertyChanged("MoveUpSelectedIndicationMeasuringCommand");
				OnPropertyChanged("MoveDownSelectedIndicationMeasuringCommand");
			}
		}

		public ButtonViewModel SelectedItemButton
		{
			get
			{
				// The lookup is by Source, so after UpdateRunButtonList builds new button
				// instances, the new button with the same Source is returned.
				var button = AllButtonList != null && _selectedItemButton != null
				   ? AllButtonList.FirstOrDefault(x => x.Source == _selectedItemButton.Source)
				   : null;
				// If the list is missing or no button matches, the default call button is used.
				return button ?? CallButtonDefault;
			}
			set
			{
				// A null value leaves the stored button unchanged, but the tree is still rebuilt
				// and notifications still fire.
				if (value != null)
				{
					// A disabled button resolves to null here, which makes selection fall back to
					// CallButtonDefault.
					ButtonViewModel button = AllButtonList != null && value.Enabled
				   ? AllButtonList.FirstOrDefault(x => x.Source == value.Source)
				   : null;

					// Keeps at most one highlighted button besides the new one by clearing
					// IsSelected on every other button.
					AllButtonList?.Where(butt => butt.IsSelected && !Equals(butt, button)).Each(b => b.IsSelected = false);
					_selectedItemButton = button ?? CallButtonDefault;
				}

				// The assigned-measuring tree always shows the selected button's measurings, so it
				// is rebuilt on every set.
				UpdateIndicationMeasuringTree();
				OnPropertyChanged("SelectedItemButton");
				OnPropertyChanged("IsRemovableButtonSelect");
				OnPropertyChanged("ReplaceButtonEnable");
				OnPropertyChanged("DeleteButtonEnable");
			}
		}

		/// <summary>
		/// Creates a new list on each read from the current IsSelected flags, so callers get a
		/// snapshot.
		/// </summary>
		public List<ButtonViewModel> SelectedItems => AllButtonList != null ? AllButtonList.Where(x => x.IsSelected).ToList() : new List<ButtonViewModel>();

		/// <summary>
		/// An ECK is hidden if the switch group source is SettingSuites and some setting suite uses
		/// this key's index as its source signal, or if control mode is SwitchGroupCommand and the
		/// key's index is 0.
		/// </summary>
		private bool AccessibleECK(ElectronicKey eKey)
		{
			return (CzgConfig.SettingSuiteList.SwitchGroupSource != CzgSwitchGroupSourceMode.SettingSuites ||
						 !CzgConfig.SettingSuiteList.Any(setting => setting.SourceSignalIndex == eKey.Index))
						 && (CzgConfig.ControlModeSource.ControlMode != CzgControlSourceMode.SwitchGroupCommand || eKey.Index != 0);
		}

		/// <summary>
		/// Called back from a button view model: enables the button and makes it the selected one.
		/// </summary>
		public void AddButtonToList(ButtonViewModel bvm)
		{
			bvm.Enabled = true;
			OnPropertyChanged("AllButtonList");
			SelectedItemButton = bvm;
		}

		/// <summary>
		/// Moves every measuring of the selected button onto bvm, disables the old button and
		/// enables bvm. It does nothing while the default button is selected.
		/// </summary>
		public void RemapButton(ButtonViewModel bvm)
		{
			if (!IsRemovableButtonSelect) return;

			// The list is materialised first, so the edits below do not change what the filter
			// sees.
			var buttonMeasurings = CzgConfig.IndicationMeasurings.Where(x => CheckIndicationMeasuringOfButton(x, SelectedItemButton)).ToList();

			// For an ECK target, Imos becomes null because the as cast fails; for an IMOS target,
			// ButtonIndex becomes 0.
			buttonMeasurings.ForEach(x =>
			{
				x.ButtonIndex = EckIndexOfButton(bvm);
				x.Imos = bvm.Source as CzgImos2;
			});

			SelectedItemButton.Enabled = false;
			bvm.Enabled = true;
			SelectedItemButton = bvm; // required for property-dependent commands
		}

		/// <summary>
		/// Maps a button to the ButtonIndex stored in measurings. An ECK with Index 2 gives 3;
		/// every non-ECK button gives 0.
		/// </summary>
		private int EckIndexOfButton(ButtonViewModel button)
		{
			if (button == null) throw new ArgumentNullException("button");

			var eck = button as ECKButtonViewModel;
			return eck != null ? eck.ECK.Index + 1 : 0;
		}

		/// <summary>
		/// A measuring belongs to a button only when both ButtonIndex and Imos match. An ECK button
		/// therefore matches only measurings whose Imos is null, and an IMOS button only measurings
		/// with ButtonIndex 0.
		/// </summary>
		public bool CheckIndicationMeasuringOfButton(IndicationMeasuring measuring, ButtonViewModel button)
		{
			if (button == null) throw new ArgumentNullException("button");
			if (measuring == null) throw new ArgumentNullException("measuring");

			return measuring.ButtonIndex == EckIndexOfButton(button) && measuring.Imos == (button.Source as CzgImos2);
		}

		/// <summary>
		/// This is a reference comparison; because the getter falls back to CallButtonDefault, any
		/// unresolved selection counts as not removable.
		/// </summary>
		public bool IsRemovableButtonSelect
		{
			get { return !(SelectedItemButton == CallButtonDefault); }
		}
		/// <summary>
		/// Replace needs exactly one selected button and at least one disabled button to move to.
		/// </summary>
		public bool ReplaceButtonEnable
		{
			get { return IsRemovableButtonSelect && SelectedItems.Count == 1 && AllButtonList.Any(x => !x.Enabled); }
		}
		/// <summary>
		/// The default call button cannot be deleted, so any selection that contains it disables
		/// deletion.
		/// </summary>
		public bool DeleteButtonEnable
		{
			get { return SelectedItems.Count > 0 && !SelectedItems.Contains(CallButtonDefault); }
		}

		/// <summary>
		/// Свойство: Наличие любого источника вывода индикации
		/// </summary>
		public bool ExistAnySource
		{
			// Indication output is possible when at least one ECK exists or IMOS sources are
			// allowed for this version.
			get { return CzgConfig != null && (CzgConfig.ElectronicKeysSettings.ElectronicKeyList.Any() || AllowImosSource); }
		}

		public Visibility AddMenuVisibility
		{
			get { return CzgConfig != null && CzgConfig.CzgVersion == (CZGVersion)"4.5.0.8" ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Reads CzgConfig without a null check, so it is meaningful only after OnUpdate; OnUpdate
		/// raises its change notification.
		/// </summary>
		public bool CfgVer4508 { get => CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.8"; }

		/// <summary>
		/// The order matters. UpdateSourceTree reads the AllButtonList built by
		/// UpdateRunButtonList, and UpdateIndicationMeasuringTree filters by SelectedItemButton,
		/// which resolves against that list.
		/// </summary>
		protected override void OnUpdate(CzgConfig2 config)
		{
			CzgConfig = config;
			UpdateMeasuringTree();
			UpdateRunButtonList();
			UpdateSourceTree();
			UpdateIndicationMeasuringTree();
			OnPropertyChanged("CfgVer4508");
		}

		/// <summary>
		/// Обновляет список кнопок вызова
		/// </summary>
		private void UpdateRunButtonList()
		{
			// предотвращает вызов с нулевыми параметрами
			if (CzgConfig != null && CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.8")
			{
				// The old list is kept so that Enabled flags can be carried over to the new button
				// instances by Source.
				var oldAllButtonList = AllButtonList;
				var btns = new List<ButtonViewModel>
				{
					// адрес непереходного отображения
					CallButtonDefault
				};
				// Button view models receive AddButtonToList and RemapButton as callbacks into
				// this class.
				btns.AddRange(CzgConfig.ElectronicKeysSettings.ElectronicKeyList.Where(AccessibleECK).Select(eck => new ECKButtonViewModel(eck, CzgConfig, AddButtonToList, RemapButton)));
				// The IMOS button index comes from the IMOS entry's own Index.
				if (AllowImosSource) btns.AddRange(CzgConfig.Matrix.ImosList.Select(imos => new ImosButtonViewModel(imos, CzgConfig, AddButtonToList, RemapButton, imos.Index)));

				// Для смены данных на объекте VM, которая остается активной при смене объекта CzgConfig
				AllButtonList = new ObservableCollection<ButtonViewModel>(btns);

				// update button enabled if have measuring on old button list
				foreach (var button in AllButtonList)
				{
					// A button is enabled if the config already holds measurings for it, or if the
					// button with the same Source was enabled in the previous list.
					if (CzgConfig.IndicationMeasurings.Any(x => CheckIndicationMeasuringOfButton(x, button)))
						button.Enabled = true;

					// On the first build there is no previous list, so only the measuring check
					// applies.
					if (oldAllButtonList == null) continue;
					if (oldAllButtonList.Any(x => x.Source == button.Source && x.Enabled))
						button.Enabled = true;
				}

				// SelectedItemButton is re-raised because its getter now resolves against the new
				// instances.
				OnPropertyChanged("AllButtonList");
				OnPropertyChanged("SelectedItemButton");
				OnPropertyChanged("IsRemovableButtonSelect");
				OnPropertyChanged("ReplaceButtonEnable");
			}
		}

		/// <summary>
		/// Обновляет список уставок защит и измерений
		/// </summary>
		private void UpdateMeasuringTree()
		{
			// Groups are added only when their source list is non-empty, so the tree has no empty
			// top-level nodes.
			var newMeasuringTree = new ObservableCollection<MeasuringTreeNode>();
			if (CzgConfig.ChainList.Any())
			{
				newMeasuringTree.Add(new AnalogInputListMeasuringTreeNode
				{
					ChildItems = new ObservableCollection<MeasuringTreeNode>(
						CzgConfig.ChainList.Select(
							item => new AnalogInputMeasuringTreeNode(item)))
				});
			}
			if (CzgConfig.ProtectList.Any())
			{
				newMeasuringTree.Add(new ProtectListMeasuringTreeNode
				{
					ChildItems = new ObservableCollection<MeasuringTreeNode>(
						CzgConfig.ProtectList.Select(
							protect => new ProtectMeasuringTreeNode(protect)
							{
								ChildItems = new ObservableCollection<MeasuringTreeNode>(
								  GetProtectMeasuringTreeNodes(protect))
							}))
				});
			}
			if (CzgConfig.CalculatedMeasuringList.Any())
			{
				newMeasuringTree.Add(new CalculatedMeasuringListTreeNode
				{
					ChildItems = new ObservableCollection<MeasuringTreeNode>(
						CzgConfig.CalculatedMeasuringList.Select(
							item => new CalculatedMeasuringTreeNode(item)))
				});
			}

			if (CzgConfig.MnemoSchemeElements.Pages.Any())
			{
				if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.1")
					newMeasuringTree.Add(new MnemoschemeMeasuringListTreeNode
					{
						ChildItems = new ObservableCollection<MeasuringTreeNode>(CzgConfig.MnemoSchemeElements.Pages.Select(item => new MnemoschemeMeasuringTreeNode(new IndicationMnemoScheme(CzgConfig.MnemoSchemeElements.Pages.IndexOf(item), 0)))),
					});
				else
					newMeasuringTree.Add(new MnemoschemeMeasuringTreeNode(new IndicationMnemoScheme(-1, 0)));
			}
			// Enabled = 4.5.0.008
			if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.8" && CzgConfig.BlockList.IndicationBlock != null && CzgConfig.BlockList.IndicationBlock.LzgBlock.IsHorizontal)
			{
				newMeasuringTree.Add(new ECKMenuItemsMeasuringListTreeNode
				{
					ChildItems = new ObservableCollection<MeasuringTreeNode>(CzgConfig.LZGConfig.ECKMenuItems.Select(item => new ECKMenuItemMeasuringTreeNode(new IndicationECKMenuItemMeasuring(item, 0)))),
				});
				newMeasuringTree.Add(new ECKCommandsMeasuringListTreeNode
				{
					ChildItems = new ObservableCollection<MeasuringTreeNode>(CzgConfig.LZGConfig.ECKCommands.Select(item => new ECKCommandMeasuringTreeNode(new IndicationECKCommandMeasuring(item, 0)))),
				});
			}

			// Assigning through the property raises the change notification for the whole new
			// tree.
			Measurings = newMeasuringTree;
		}

		private void UpdateSourceTree()
		{
			// Without IMOS support, IndicationMeasuringsSource keeps whatever it held before. When
			// supported, AllButtonList is already set because UpdateRunButtonList ran at the same
			// version threshold.
			if (AllowImosSource)
			{
				var list = new ObservableCollection<MeasuringTreeNode>();

				// ECK and IMOS buttons go under separate root nodes, and a root is added only if
				// it has children.
				var eckBtns = AllButtonList.OfType<ECKButtonViewModel>().ToList();
				if (eckBtns.Any())
				{
					var eckRoot = new ButtonRootTreeNode() { Header = Resources.Eck };
					eckRoot.ChildItems = new ObservableCollection<MeasuringTreeNode>(eckBtns.Select(item => new ButtonTreeNode(item, eckRoot)));
					list.Add(eckRoot);
				}

				var imosBtns = AllButtonList.OfType<ImosButtonViewModel>().ToList();
				if (imosBtns.Any())
				{
					var imosRoot = new ButtonRootTreeNode() { Header = Resources.TerminalSignals };
					imosRoot.ChildItems = new ObservableCollection<MeasuringTreeNode>(imosBtns.Select(item => new ButtonTreeNode(item, imosRoot)));
					list.Add(imosRoot);
				}

				IndicationMeasuringsSource = list;
			}
		}

		/// <summary>
		/// Обновляет список задействованных в индикации уставок
		/// </summary>
		public void UpdateIndicationMeasuringTree()
		{
			// Returns early before OnUpdate has supplied a config.
			if (CzgConfig == null || CzgConfig.IndicationMeasurings == null) return;

			// Clearing the existing collection in place keeps any binding to this instance valid.
			ObservableCollection<MeasuringTreeNode> newIndicationMeasurings = IndicationMeasurings;
			// очищение
			newIndicationMeasurings.Clear();

			// выбор только уставок текущего сигнала
			var indicationMeasurings = CzgConfig.IndicationMeasurings.Where(i => CheckIndicationMeasuringOfButton(i, SelectedItemButton)).ToList();
			// Distinct keeps the order of first appearance, so group nodes follow the order of
			// types in the config list.
			IEnumerable<MeasuringType> indicationMeasuringTypes = indicationMeasurings.Select(x => x.MeasuringType).Distinct();

			// Four measuring types share the one protect group node; this flag stops that node
			// from being added a second time.
			bool hasNewIndicationProtectListTreeNode = false;
			// создание и привязка данных о уставках
			foreach (MeasuringType indicationMeasuringType in indicationMeasuringTypes)
			{
				// Each case keeps only the measurings of its subtype via OfType and sets them as
				// children of a cached group node.
				switch (indicationMeasuringType)
				{
					case MeasuringType.Protect:
					case MeasuringType.CtrlCommand:
					case MeasuringType.MeasuringElement:
					case MeasuringType.CalculatedMeasuring:
						{
							// Here break only leaves the switch, which skips this type because its
							// measurings were already collected with the first of the four.
							if (hasNewIndicationProtectListTreeNode)
								break;

							// Every IndicationProtectMeasuring of the button is taken at once,
							// regardless of which of the four types triggered this case.
							List<IndicationProtectMeasuring> indicationProtectMeasurings = indicationMeasurings.OfType<IndicationProtectMeasuring>().ToList();
							ProtectListMeasuringTreeNode newIndicationProtectListTreeNode = GetIndicationProtectListTreeNode();
							newIndicationProtectListTreeNode.ChildItems = new ObservableCollection<MeasuringTreeNode>(
								GetProtectIndicationMeasuringTreeNodes(indicationProtectMeasurings));

							newIndicationMeasurings.Add(newIndicationProtectListTreeNode);
							hasNewIndicationProtectListTreeNode = true;
						}
						break;
					case MeasuringType.MeasuringCanal:
						{
							List<IndicationAnalogInput> indicationAnalogInputs = indicationMeasurings.OfType<IndicationAnalogInput>().ToList();
							AnalogInputListMeasuringTreeNode newIndicationAnalogInputListMeasuringTreeNode = GetIndicationAnalogInputListMeasuringTreeNode();
							newIndicationAnalogInputListMeasuringTreeNode.ChildItems = new ObservableCollection<MeasuringTreeNode>(indicationAnalogInputs.Select(item => new IndicationAnalogInputTreeNode(item, this)));

							newIndicationMeasurings.Add(newIndicationAnalogInputListMeasuringTreeNode);
						}
						break;
					case MeasuringType.CDMeasuring:
						{
							List<IndicationCalculatedMeasuring> indicationCalculatedMeasurings = indicationMeasurings.OfType<IndicationCalculatedMeasuring>().ToList();
							CalculatedMeasuringListTreeNode newIndicationCalculatedMeasuringListTreeNode = m_IndicationCalculatedMeasuringListTreeNode ??
							  (m_IndicationCalculatedMeasuringListTreeNode = new CalculatedMeasuringListTreeNode());
							newIndicationCalculatedMeasuringListTreeNode.ChildItems = new ObservableCollection<MeasuringTreeNode>(
									indicationCalculatedMeasurings.Select(
										item =>
											new IndicationCalculatedMeasuringTreeNode(item)));

							newIndicationMeasurings.Add(newIndicationCalculatedMeasuringListTreeNode);
						}
						break;
					case MeasuringType.MnemoScheme:
						{
							List<IndicationMnemoScheme> indicationMnemoSchemes = indicationMeasurings.OfType<IndicationMnemoScheme>().ToList();
							if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.1")
							{
								MeasuringTreeNode newIndicationMnemoSchemeMeasuringListTreeNode = m_MnemoschemeMeasuringListTreeNode ??
								  (m_MnemoschemeMeasuringListTreeNode = new MnemoschemeMeasuringListTreeNode());
								newIndicationMnemoSchemeMeasuringListTreeNode.ChildItems = new ObservableCollection<MeasuringTreeNode>(indicationMnemoSchemes.Select(item => new IndicationMnemoSchemeMeasuringTreeNode(item)));
								newIndicationMeasurings.Add(newIndicationMnemoSchemeMeasuringListTreeNode);
							}
							else
								newIndicationMeasurings.Add(new IndicationMnemoSchemeMeasuringTreeNode(indicationMnemoSchemes.First()));
						}
						break;
					case MeasuringType.ECKMenuItem:
						{
							List<IndicationECKMenuItemMeasuring> indMeasuring = indicationMeasurings.OfType<IndicationECKMenuItemMeasuring>().ToList();
							// Like the other group nodes, this one is reused and only its children
							// are replaced.
							var newIndicationProtectListTreeNode = m_IndicationECKMenuItemsMeasuringListTreeNode ??
								(m_IndicationECKMenuItemsMeasuringListTreeNode = new ECKMenuItemsMeasuringListTreeNode());
							newIndicationProtectListTreeNode.ChildItems = new ObservableCollection<MeasuringTreeNode>(
								indMeasuring.Select(item => new IndicationECKMenuItemsMeasuringTreeNode(item)));

							newIndicationMeasurings.Add(newIndicationProtectListTreeNode);
						}
						break;
					case MeasuringType.ECKCommand:
						{
							List<IndicationECKCommandMeasuring> indMeasuring = indicationMeasurings.OfType<IndicationECKCommandMeasuring>().ToList();
							var newIndicationCommandsListTreeNode = m_IndicationECKCommandsMeasuringListTreeNode ??
								(m_IndicationECKCommandsMeasuringListTreeNode = new ECKCommandsMeasuringListTreeNode());
							newIndicationCommandsListTreeNode.ChildItems = new ObservableCollection<MeasuringTreeNode>(
								indMeasuring.Select(item => new IndicationECKCommandsMeasuringTreeNode(item)));

							newIndicationMeasurings.Add(newIndicationCommandsListTreeNode);
						}
						break;
				}
			}

			// Raised explicitly because the collection instance did not change.
			OnPropertyChanged("IndicationMeasurings");
		}

		/// <summary>
		/// DeleteButtonEnable is computed from IsSelected flags, so outside code calls this after
		/// changing them.
		/// </summary>
		public void UpdateDeleteButtonEnabled()
		{
			OnPropertyChanged("DeleteButtonEnable");
		}

		/// <summary>
		/// Union concatenates inputs, outputs, vectors and calculated measurands in that order and
		/// drops nodes that are equal under their Equals.
		/// </summary>
		private static IEnumerable<MeasuringTreeNode> GetProtectMeasuringTreeNodes(CzgProtect2 protect)
		{
			return Enumerable.Empty<MeasuringTreeNode>().Union(
			  protect.Inputs.Select(protectInput => new ProtectAnalogInputMeasuringTreeNode(protectInput))).Union(
				protect.Outputs.Select(output => new ProtectOutputMeasuringTreeNode(output))).Union(
				protect.Vectors.Select(vector => new ProtectVectorMeasuringTreeNode(vector))).Union(
				protect.CalculatedMeasurands.Select(vector => new ProtectCalculatedMeasureTreeNode(vector))
			);
		}

		/// <summary>
		/// Groups measurings by protect in order of first appearance. Each protect reuses its
		/// cached node with fresh children.
		/// </summary>
		private IEnumerable<MeasuringTreeNode> GetProtectIndicationMeasuringTreeNodes(IEnumerable<IndicationProtectMeasuring> indicationProtectMeasurings)
		{
			return indicationProtectMeasurings.GroupBy(item => item.Protect).Select(
			  item =>
			  {
				  ProtectMeasuringTreeNode treeNode = GetInidcationProtectTreeNode(item.Key);
				  treeNode.ChildItems = new ObservableCollection<MeasuringTreeNode>(GetProtectIndicationMeasuringListTreeNodes(item));
				  return treeNode;
			  });
		}

		/// <summary>
		/// Each measuring is mapped to the node type of its concrete subtype; measurings of any
		/// other subtype get no node.
		/// </summary>
		private IEnumerable<MeasuringTreeNode> GetProtectIndicationMeasuringListTreeNodes(IEnumerable<IndicationProtectMeasuring> protectMeasurings)
		{
			var res = Enumerable.Empty<MeasuringTreeNode>().ToList();
			List<IndicationProtectMeasuring> measurings = protectMeasurings.ToList();
			measurings.ForEach(im =>
			{
				// The nodes receive this view model so their edits can call back into the setter
				// methods below.
				if (im is IndicationProtectAnalogInput)
					res.Add(new IndicationProtectAnalogInputTreeNode((IndicationProtectAnalogInput)im, this));
				else if (im is IndicationProtectOutput)
					res.Add(new IndicationProtectOutputTreeNode((IndicationProtectOutput)im, this));
				else if (im is IndicationProtectVector)
					res.Add(new IndicationProtectVectorTreeNode((IndicationProtectVector)im, this));
				else if (im is IndicationProtectCalculatedMeasurand)
					res.Add(new IndicationProtectCmTreeNode((IndicationProtectCalculatedMeasurand)im, this));
			});

			return res;
		}

		/// <summary>
		/// Creates the analog input group node on first use and returns the same instance
		/// afterwards.
		/// </summary>
		private AnalogInputListMeasuringTreeNode GetIndicationAnalogInputListMeasuringTreeNode()
		{
			return m_IndicationAnalogInputListMeasuringTreeNode ?? (m_IndicationAnalogInputListMeasuringTreeNode = new AnalogInputListMeasuringTreeNode());
		}

		private ProtectListMeasuringTreeNode GetIndicationProtectListTreeNode()
		{
			return m_IndicationProtectListTreeNode ?? (m_IndicationProtectListTreeNode = new ProtectListMeasuringTreeNode());
		}

		/// <summary>
		/// One node per protect instance, created on first request and kept for the view model's
		/// lifetime.
		/// </summary>
		private readonly Dictionary<CzgProtect2, ProtectMeasuringTreeNode> _protectMeasuringTreeNodeDict =
		  new Dictionary<CzgProtect2, ProtectMeasuringTreeNode>();

		private ProtectMeasuringTreeNode GetInidcationProtectTreeNode(CzgProtect2 protect)
		{
			ProtectMeasuringTreeNode result;
			if (!_protectMeasuringTreeNodeDict.TryGetValue(protect, out result))
			{
				_protectMeasuringTreeNodeDict[protect] = result = new ProtectMeasuringTreeNode(protect);
			}
			return result;
		}

		/// <summary>
		/// Starts an edit session by copying each button's Enabled into EnabledTemp, which the UI
		/// then edits.
		/// </summary>
		public void RefreshEnableTempButtons()
		{
			foreach (ButtonViewModel button in AllButtonList)
				button.EnabledTemp = button.Enabled;
		}

		/// <summary>
		/// Commits the session. Every button switched from enabled to disabled loses all its
		/// measurings in the config before its flag is updated.
		/// </summary>
		public void ApplyEnableTempButtons()
		{
			foreach (ButtonViewModel button in AllButtonList)
			{
				if (button.Enabled && !button.EnabledTemp)
				{
					List<IndicationMeasuring> btnMeasurings = CzgConfig.IndicationMeasurings.Where(x => CheckIndicationMeasuringOfButton(x, button)).ToList();
					if (btnMeasurings.Any())
						CzgConfig.IndicationMeasurings.RemoveRange(btnMeasurings);
				}

				button.Enabled = button.EnabledTemp;
			}

			// If the selected button ended up disabled, selection falls back to the default call
			// button.
			if (!SelectedItemButton.Enabled)
				SelectedItemButton = CallButtonDefault;
		}

		/// <summary>
		/// The new measuring is appended for the selected button's source. It is then moved just
		/// after the last measuring of the same runtime type, from any button, so same-typed
		/// entries stay together; e.g. if that last one has Index 4, the new one goes to 5.
		/// </summary>
		public void AddAnalogInputToIndication(AnalogInputMeasuringTreeNode analogInput)
		{
			var meas = CzgConfig.IndicationMeasurings.AddMeasuring(analogInput.AnalogInput, SelectedItemButton.Source);
			// The new measuring is excluded so the search finds the previous one of its type; with
			// none, it stays where AddMeasuring placed it.
			var lastOfType =
			  CzgConfig.IndicationMeasurings.LastOrDefault(x => x != meas && x.GetType() == meas.GetType());
			if (lastOfType != null)
				CzgConfig.IndicationMeasurings.MoveTo(lastOfType.Index + 1, meas);

			MainViewModel.Instance.NotifyConfigChanged();
			UpdateIndicationMeasuringTree();
		}

		/// <summary>
		/// Перемещение измерений защит и дискретов в конец списка 
		/// для оптимизации вывода индикации на экран (группируется каждые 10 защит в отдельные списки)
		/// </summary>
		private void MoveIndicationProtectMeasuring(IndicationProtectMeasuring meas)
		{
			// Other protect measurings are searched across all buttons, excluding the new one; if
			// none exist the measuring stays where it was added.
			var exceptMeas = CzgConfig.IndicationMeasurings.OfType<IndicationProtectMeasuring>().Where(x => x != meas).ToList();
			if (!exceptMeas.Any())
				return;

			// It goes after the last measuring of the same protect, or else after the last protect
			// measuring of any protect.
			var lastMeasOfProtect = exceptMeas.LastOrDefault(x => x.Protect == meas.Protect);
			if (lastMeasOfProtect != null)
				CzgConfig.IndicationMeasurings.MoveTo(lastMeasOfProtect.Index + 1, meas);
			else
				CzgConfig.IndicationMeasurings.MoveTo(exceptMeas.LastOrDefault().Index + 1, meas);
		}

		/// <summary>
		/// The four protect add methods differ only in which protect part they add; each then
		/// regroups through MoveIndicationProtectMeasuring.
		/// </summary>
		public void AddProtectAnalogInputToIndication(ProtectAnalogInputMeasuringTreeNode protectAnalogInputMeasuringItem)
		{
			var meas = CzgConfig.IndicationMeasurings.AddMeasuring(protectAnalogInputMeasuringItem.ProtectInput, SelectedItemButton.Source);
			MoveIndicationProtectMeasuring(meas);

			MainViewModel.Instance.NotifyConfigChanged();
			UpdateIndicationMeasuringTree();
		}

		public void AddProtectOutputToIndication(ProtectOutputMeasuringTreeNode protectOutputMeasuringItem)
		{
			var meas = CzgConfig.IndicationMeasurings.AddMeasuring(protectOutputMeasuringItem.ProtectOutput, SelectedItemButton.Source);
			MoveIndicationProtectMeasuring(meas);

			MainViewModel.Instance.NotifyConfigChanged();
			UpdateIndicationMeasuringTree();
		}

		public void AddProtectVectorToIndication(ProtectVectorMeasuringTreeNode protectVectorMeasuringItem)
		{
			var meas = CzgConfig.IndicationMeasurings.AddMeasuring(protectVectorMeasuringItem.ProtectVector, SelectedItemButton.Source);
			MoveIndicationProtectMeasuring(meas);

			MainViewModel.Instance.NotifyConfigChanged();
			UpdateIndicationMeasuringTree();
		}

		public void AddProtectCmToIndication(ProtectCalculatedMeasureTreeNode protectCmMeasuringItem)
		{
			var meas = CzgConfig.IndicationMeasurings.AddMeasuring(protectCmMeasuringItem.CalculatedMeasurand, SelectedItemButton.Source);
			MoveIndicationProtectMeasuring(meas);

			MainViewModel.Instance.NotifyConfigChanged();
			UpdateIndicationMeasuringTree();
		}

		/// <summary>
		/// Same placement rule as analog inputs: directly after the last measuring of the same
		/// runtime type.
		/// </summary>
		public void AddCalculatedMeasuringToIndication(CalculatedMeasuringTreeNode calculatedMeasuringItem)
		{
			var meas = CzgConfig.IndicationMeasurings.AddMeasuring(calculatedMeasuringItem.CalculatedMeasuring, SelectedItemButton.Source);
			var lastOfType =
			  CzgConfig.IndicationMeasurings.LastOrDefault(x => x != meas && x.GetType() == meas.GetType());
			if (lastOfType != null)
				CzgConfig.IndicationMeasurings.MoveTo(lastOfType.Index + 1, meas);

			MainViewModel.Instance.NotifyConfigChanged();
			UpdateIndicationMeasuringTree();
		}

		/// <summary>
		/// Adds the page of the node's mnemoscheme to the selected button and keeps mnemoscheme
		/// entries contiguous.
		/// </summary>
		public void AddMnenoSchemeToIndication(MnemoschemeMeasuringTreeNode mnemoNode)
		{
			var meas = CzgConfig.IndicationMeasurings.AddMnemoSchemeMeasuring(mnemoNode.IndicationMnemoScheme.Page, SelectedItemButton.Source);
			var lastOfType = CzgConfig.IndicationMeasurings.LastOrDefault(x => x != meas && x.GetType() == meas.GetType());
			if (lastOfType != null)
				CzgConfig.IndicationMeasurings.MoveTo(lastOfType.Index + 1, meas);

			MainViewModel.Instance.NotifyConfigChanged();
			UpdateIndicationMeasuringTree();
		}

		/// <summary>
		/// Adds the node's ECK menu item to the selected button; AllowedAddToEckMeasuring decides
		/// beforehand whether this is permitted.
		/// </summary>
		public void AddECKMenuItemToIndication(ECKMenuItemMeasuringTreeNode mnemoNode)
		{
			var meas = CzgConfig.IndicationMeasurings.AddECKMenuItemMeasuring(mnemoNode.EckMenuItemMeasuring.MenuItemMeasuring, SelectedItemButton.Source);
			var lastOfType = CzgConfig.IndicationMeasurings.LastOrDefault(x => x != meas && x.GetType() == meas.GetType());
			if (lastOfType != null)
				CzgConfig.IndicationMeasurings.MoveTo(lastOfType.Index + 1, meas);

			MainViewModel.Instance.NotifyConfigChanged();
			UpdateIndicationMeasuringTree();
		}

		/// <summary>
		/// Adds the node's ECK command to the selected button and places it after the last ECK
		/// command.
		/// </summary>
		public void AddECKCommandToIndication(ECKCommandMeasuringTreeNode mnemoNode)
		{
			var meas = CzgConfig.IndicationMeasurings.AddECKCommandMeasuring(mnemoNode.EckCommandMeasuring.CommandMeasuring, SelectedItemButton.Source);
			var lastOfType = CzgConfig.IndicationMeasurings.LastOrDefault(x => x != meas && x.GetType() == meas.GetType());
			if (lastOfType != null)
				CzgConfig.IndicationMeasurings.MoveTo(lastOfType.Index + 1, meas);

			MainViewModel.Instance.NotifyConfigChanged();
			UpdateIndicationMeasuringTree();
		}

		/// <summary>
		/// The selected node may be a group, in which case all measurings it yields are removed.
		/// The command's CanExecute ensures a node is selected.
		/// </summary>
		public void RemoveSelectedIndicationMeasuring(object o)
		{
			CzgConfig.IndicationMeasurings.RemoveRange(SelectedInidcationMeasuring.GetIndicationMeasurings());

			MainViewModel.Instance.NotifyConfigChanged();
			UpdateIndicationMeasuringTree();
		}

		public void TreeToConfig(CzgConfig2 config)
		{
			// Collects the displayed button's measurings in tree order, which can differ from
			// config order after a move.
			IEnumerable<IndicationMeasuring> indicationMeasurings = IndicationMeasurings.SelectMany(treeNode => treeNode.GetIndicationMeasurings());
			config.IndicationMeasurings.RemoveRange(indicationMeasurings);
			// After removal and re-append, these measurings sit at the end of the config list in
			// tree order, while other buttons' measurings keep their relative order in front.
			foreach (IndicationMeasuring indicationMeasuring in indicationMeasurings) config.IndicationMeasurings.Add(indicationMeasuring);
		}

		/// <summary>
		/// Depth-first search for the sibling collection that directly holds treeNode; returns null
		/// when the node is not in the tree.
		/// </summary>
		private static ObservableCollection<MeasuringTreeNode> GetTreeNodeOwner(ObservableCollection<MeasuringTreeNode> collection, MeasuringTreeNode treeNode)
		{
			if (collection.Contains(treeNode))
				return collection;

			// Skips null nodes and leaves so the recursion only descends into real child
			// collections.
			foreach (MeasuringTreeNode node in collection.Where(x => x != null && x.ChildItems != null))
			{
				ObservableCollection<MeasuringTreeNode> childTreeNodeOwner = GetTreeNodeOwner(node.ChildItems, treeNode);
				if (childTreeNodeOwner != null)
					return childTreeNodeOwner;
			}

			return null;
		}

		/// <summary>
		/// The move happens only among siblings, so a node never leaves its group. The changed tree
		/// order is then written back to the config.
		/// </summary>
		public void MoveUpSelectedIndicationMeasuring(object o)
		{
			ObservableCollection<MeasuringTreeNode> owner = GetTreeNodeOwner(IndicationMeasurings, SelectedInidcationMeasuring);
			if (owner == null)
				return;
			int index = owner.IndexOf(SelectedInidcationMeasuring);
			// The first sibling cannot move up; this also covers a missing node, since IndexOf
			// returns -1.
			if (index <= 0)
				return;
			// The tree is not rebuilt afterwards, so the moved node keeps its place and selection.
			owner.Move(index, index - 1);
			TreeToConfig(CzgConfig);
			MainViewModel.Instance.NotifyConfigChanged();
			OnPropertyChanged("IndicationMeasurings");
		}

		public void MoveDownSelectedIndicationMeasuring(object o)
		{
			ObservableCollection<MeasuringTreeNode> owner = GetTreeNodeOwner(IndicationMeasurings, SelectedInidcationMeasuring);
			if (owner == null)
				return;
			int index = owner.IndexOf(SelectedInidcationMeasuring);
			// The last sibling cannot move down.
			if (index >= owner.Count - 1)
				return;
			owner.Move(index, index + 1);
			TreeToConfig(CzgConfig);
			MainViewModel.Instance.NotifyConfigChanged();
			OnPropertyChanged("IndicationMeasurings");
		}

		/// <summary>
		/// CanExecute shared by the remove, move-up and move-down commands.
		/// </summary>
		public bool SelectedIndicationMeasuringCommandEnabled(object o)
		{
			return SelectedInidcationMeasuring != null;
		}

		/// <summary>
		/// The setters below change one field of a measuring owned by the config and report the
		/// change; none of them rebuilds the tree.
		/// </summary>
		public void SetIndicationAnalogInputMeasuringComponent(IndicationAnalogInput indicationAnalogInput, AnalogMeasuringComponent measuringComponent)
		{
			if (indicationAnalogInput == null) throw new ArgumentNullException("indicationAnalogInput");
			indicationAnalogInput.AnalogMeasuringComponent = measuringComponent;

			MainViewModel.Instance.NotifyConfigChanged();
		}

		/// <summary>
		/// The text is trimmed before it is stored.
		/// </summary>
		public void SetLangStringParameterRu(LangStringParameter langStringParameter, string param1)
		{
			langStringParameter.Ru = param1.Trim();
			MainViewModel.Instance.NotifyConfigChanged();
		}

		public void SetLangStringParameterEn(LangStringParameter langStringParameter, string param1)
		{
			langStringParameter.En = param1.Trim();
			MainViewModel.Instance.NotifyConfigChanged();
		}

		public void SetIndicationProtectAnalogInputMeasuringComponent(IndicationProtectAnalogInput indicationProtectAnalogInput, AnalogMeasuringComponent analogMeasuringComponent)
		{
			if (indicationProtectAnalogInput == null) throw new ArgumentNullException("indicationProtectAnalogInput");
			indicationProtectAnalogInput.AnalogMeasuringComponent = analogMeasuringComponent;

			MainViewModel.Instance.NotifyConfigChanged();
		}

		/// <summary>
		/// Stores the chosen phase index on the protect analog input measuring.
		/// </summary>
		public void SetIndicationProtectAnalogInputPhase(IndicationProtectAnalogInput indicationProtectAnalogInput, int phase)
		{
			if (indicationProtectAnalogInput == null) throw new ArgumentNullException("indicationProtectAnalogInput");
			indicationProtectAnalogInput.PhaseIndex = phase;
			MainViewModel.Instance.NotifyConfigChanged();
		}

		public void SetIndicationProtectVectorMeasuringComponent(IndicationProtectVector indicationProtectVector, AnalogMeasuringComponent analogMeasuringComponent)
		{
			if (indicationProtectVector == null) throw new ArgumentNullException("indicationProtectVector");
			indicationProtectVector.AnalogMeasuringComponent = analogMeasuringComponent;

			MainViewModel.Instance.NotifyConfigChanged();
		}

		public void SetIndicationProtectCmMeasuringComponent(IndicationProtectCalculatedMeasurand indicationProtectCm, AnalogMeasuringComponent analogMeasuringComponent)
		{
			if (indicationProtectCm == null) throw new ArgumentNullException("indicationProtectCm");
			indicationProtectCm.AnalogMeasuringComponent = analogMeasuringComponent;

			MainViewModel.Instance.NotifyConfigChanged();
		}

		/// <summary>
		/// True when the selected button already shows this mnemoscheme page, presumably so the UI
		/// can mark or block it.
		/// </summary>
		public bool HasMnemoIndication(MnemoschemeMeasuringTreeNode node)
		{
			if (CzgConfig == null)
				return false;
			return CzgConfig.IndicationMeasurings.OfType<IndicationMnemoScheme>().Any(item => item.Page == node.IndicationMnemoScheme.Page && CheckIndicationMeasuringOfButton(item, SelectedItemButton));
		}
		public bool HasCalculatedMeasuring(CalculatedMeasuring measuring)
		{
			if (CzgConfig == null)
				return false;
			return CzgConfig.IndicationMeasurings.OfType<IndicationCalculatedMeasuring>().Any(x => x.CalculatedMeasuring == measuring && CheckIndicationMeasuringOfButton(x, SelectedItemButton));
		}

		/// <summary>
		/// Without a node, it reports whether the selected button has any ECK menu item measuring
		/// at all; with a node, whether it has that specific item.
		/// </summary>
		public bool HasECKMenuItemsMeasuring(ECKMenuItemMeasuringTreeNode eckMenuItemMeasuring = null)
		{
			if (CzgConfig == null)
				return false;
			if (eckMenuItemMeasuring == null)
				return CzgConfig.IndicationMeasurings.OfType<IndicationECKMenuItemMeasuring>().Any(x => CheckIndicationMeasuringOfButton(x, SelectedItemButton));

			return CzgConfig.IndicationMeasurings.OfType<IndicationECKMenuItemMeasuring>().Any(x => x.MenuItemMeasuring == eckMenuItemMeasuring.EckMenuItemMeasuring.MenuItemMeasuring && CheckIndicationMeasuringOfButton(x, SelectedItemButton));
		}

		/// <summary>
		/// Reports whether the selected button has any ECK command measuring.
		/// </summary>
		public bool HasECKCommandsMeasuring()
		{
			if (CzgConfig == null)
				return false;
			return CzgConfig.IndicationMeasurings.OfType<IndicationECKCommandMeasuring>().Any(x => CheckIndicationMeasuringOfButton(x, SelectedItemButton));
		}

		/// <summary>
		/// ECK menu items and commands are exclusive on a button. Once either is present nothing
		/// more may be added, and they may only be added to a button that has no measurings yet.
		/// </summary>
		public bool AllowedAddToEckMeasuring(MeasuringTreeNode measuringTreeNode)
		{
			if (CzgConfig == null)
				return false;
			if (HasECKMenuItemsMeasuring())
				return false;
			if (HasECKCommandsMeasuring())
				return false;

			if (CzgConfig.IndicationMeasurings.Any(x => CheckIndicationMeasuringOfButton(x, SelectedItemButton)) &&
				(measuringTreeNode is ECKMenuItemMeasuringTreeNode || measuringTreeNode is ECKCommandMeasuringTreeNode))
				return false;

			return true;
		}


		/// <summary>
		/// Each read builds a new command. It removes the measurings of all selected buttons,
		/// disables those buttons, and selects a neighbouring button.
		/// </summary>
		public ICommand RemoveButtonCommand
		{
			get
			{
				return new DelegateCommand(
				  o =>
				  {
					  // The measurings are gathered into a list before RemoveRange, so the filter
					  // does not run over the list being changed.
					  if (SelectedItems.Count > 0)
					  {
						  // удаляем уставки со всех выбранных кнопок
						  List<IndicationMeasuring> indMeasuring = CzgConfig.IndicationMeasurings.Where(x => SelectedItems.Any(but => CheckIndicationMeasuringOfButton(x, but))).ToList();
						  if (indMeasuring.Any())
							  CzgConfig.IndicationMeasurings.RemoveRange(indMeasuring);
					  }
					  // очищение кнопок
					  foreach (ButtonViewModel item in SelectedItems)
						  item.Enabled = false;
					  // переход к выбору ранее зарегистрированной кнопки
					  ButtonViewModel btn = AllButtonList.FirstOrDefault(x => x.Enabled && x.Index == SelectedItemButton.Index - 1);
					  // Picks the enabled button whose Index is one below the selected one, e.g. 3
					  // after removing 4; if there is none, it picks the default call button.
					  SelectedItemButton = btn ?? CallButtonDefault;
				  });
			}
		}

		/// <summary>
		/// A new command is built on each read; the SelectedInidcationMeasuring setter raises this
		/// property so the UI fetches a fresh command.
		/// </summary>
		public ICommand RemoveSelectedIndicationMeasuringCommand
		{
			get { return new DelegateCommand(RemoveSelectedIndicationMeasuring, SelectedIndicationMeasuringCommandEnabled); }
		}

		public ICommand MoveUpSelectedIndicationMeasuringCommand
		{
			get { return new DelegateCommand(MoveUpSelectedIndicationMeasuring, SelectedIndicationMeasuringCommandEnabled); }
		}

		public ICommand MoveDownSelectedIndicationMeasuringCommand
		{
			get { return new DelegateCommand(MoveDownSelectedIndicationMeasuring, SelectedIndicationMeasuringCommandEnabled); }
		}

		/// <summary>
		/// Marks every button as selected, including the default one, which keeps
		/// DeleteButtonEnable false.
		/// </summary>
		public ICommand SelectButtonAllCommand
		{
			get
			{
				return new DelegateCommand(o => { foreach (var button in AllButtonList) { button.IsSelected = true; } });
			}
		}

		/// <summary>
		/// Disposes the tree nodes and buttons it holds and drops its references; CallButtonDefault
		/// is null afterwards, so no other member may be used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The base part is disposed first, and the config reference is dropped before the
			// collections are torn down.
			base.Dispose(disposing);

			CzgConfig = null;

			if (IndicationMeasuringsSource != null)
			{
				foreach (MeasuringTreeNode item in IndicationMeasuringsSource)
				{
					item.Dispose();
				}
				IndicationMeasuringsSource = null;
			}

			if (IndicationMeasurings != null)
			{
				foreach (MeasuringTreeNode indMeasurging in IndicationMeasurings)
				{
					indMeasurging.Dispose();
				}
				IndicationMeasurings = null;
			}

			if (AllButtonList != null)
			{
				foreach (ButtonViewModel button in AllButtonList)
				{
					button.Dispose();
				}
				AllButtonList = null;
			}

			// SelectedItems reads AllButtonList, which was set to null just above, so it yields an
			// empty list here.
			if (SelectedItems.Any())
			{
				foreach (ButtonViewModel item in SelectedItems)
				{
					item.Dispose();
				}
			}
			CallButtonDefault.Dispose();
			CallButtonDefault = null;

			SelectedInidcationMeasuring?.Dispose(); SelectedInidcationMeasuring = null;
			_selectedItemButton = null;

			// The cached group nodes are disposed separately because they outlive the tree
			// rebuilds.
			m_IndicationCalculatedMeasuringListTreeNode?.Dispose();
			m_IndicationAnalogInputListMeasuringTreeNode?.Dispose();
			m_IndicationProtectListTreeNode?.Dispose();
			m_MnemoschemeMeasuringListTreeNode?.Dispose();
			m_IndicationECKMenuItemsMeasuringListTreeNode?.Dispose();
			m_IndicationECKCommandsMeasuringListTreeNode?.Dispose();
			Measurings?.Clear();
		}
	}
}
