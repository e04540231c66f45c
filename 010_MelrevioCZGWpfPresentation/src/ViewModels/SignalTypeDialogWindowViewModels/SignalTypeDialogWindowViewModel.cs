/*
 * Builds the tree for a signal type filter dialog and writes the user's choice back into a list
 * owned by the caller. The constructor puts one node per given type under a single select-all root
 * and nests the slow logic types under the slow logic header node. It checks each node whose type
 * is already in the caller's list. OK clears that list and refills it from the checked nodes
 * before calling the close action; Cancel only closes, so the list stays as it was.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Properties;
using static IEC61850.CidEnums;
using Syrotec.AltFXtension;

namespace Melrevio.CZGWpfPresentation.ViewModels.SignalTypeDialogWindowViewModels
{
	public class SignalTypeDialogWindowViewModel : ViewModelBase
	{
		private Action _closeWindow;
		private List<ObjectTypesEnum> _returnFilterTypes;
		private TreeNodeViewModel _mainNodeViewModel;

		const string ImosImage = "Imos.png";
		const string CalcImage = "Calc.png";
		const string ChainImage = "Chain.png";
		const string SwitchImage = "Switch.png";
		const string KeyImage = "Key.png";
		const string LedGreenOrRadImage = "LedGreenOrRad.png";
		const string GooseImage = "Goose.png";
		const string LedGreenImage = "LedGreen.png";
		const string SlowImage = "Slow.png";

		/// <summary>
		/// Each node's image file name is appended to this folder. A type with no image gets only
		/// the folder as its source.
		/// </summary>
		const string PathImage = "pack://application:,,,/Melrevio.CZGWpfPresentation;component/Images/SignalTypeDialogWindow/";

		private ObservableCollection<TreeNodeViewModel> _mainNodes;
		public ObservableCollection<TreeNodeViewModel> MainNodes
		{
			get { return _mainNodes; }
			set
			{
				_mainNodes = value;
				NotifyPropertyChanged("MainNodes");
			}
		}

		public SignalTypeDialogWindowViewModel(ObjectTypesEnum[] filterTypes, Action closeWindow, List<ObjectTypesEnum> returnFilterTypes)
		{
			if (filterTypes == null) throw new NullReferenceException("filterTypes");
			if (returnFilterTypes == null) throw new NullReferenceException("returnFilterTypes");

			_closeWindow = closeWindow;
			_returnFilterTypes = returnFilterTypes;

			MainNodes = new ObservableCollection<TreeNodeViewModel>();

			// The root starts checked only when the counts match, for example 5 types and 5
			// entries in the caller's list. The last argument lets checking the root cascade to
			// every node beneath it.
			_mainNodeViewModel = new TreeNodeViewModel(Resources.SelectAll, filterTypes.Length == returnFilterTypes.Count, string.Empty, true)
			{
				IsExpanded = true
			};

			foreach (var signalType in filterTypes)
			{
				var node = new TreeNodeViewModel(GetSignalTypeDescription(signalType), returnFilterTypes.Contains(signalType), PathImage + GetImage(signalType))
				{
					TypeSourceSignal = signalType
				};

				switch (signalType)
				{
					case ObjectTypesEnum.SlowLogicHeader:
						node.IsExpanded = true;
						// The header passes its check state down to the slow logic nodes placed
						// beneath it.
						node.isEnableCheckedAll = true;
						_mainNodeViewModel.Node.Add(node);
						break;
					case ObjectTypesEnum.SlowLogicBool:
					case ObjectTypesEnum.SlowLogicDBit:
					case ObjectTypesEnum.SlowLogicAnalog:
						// These nodes are attached only if the header came earlier in filterTypes.
						// Otherwise the ?. skips them and they do not appear in the tree.
						var groupIndicationNode = _mainNodeViewModel.Node.FirstOrDefault(x => x.TypeSourceSignal == ObjectTypesEnum.SlowLogicHeader);
						groupIndicationNode?.Node.Add(node);
						break;
					default:
						_mainNodeViewModel.Node.Add(node);
						break;
				}
			}

			MainNodes.Add(_mainNodeViewModel);
		}

		public ICommand OkCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					// The caller's list is cleared in place rather than replaced, so the caller
					// sees the new selection through the same reference.
					_returnFilterTypes.Clear();
					SetIsCheckedSignals(_mainNodeViewModel);
					_closeWindow();
				});
			}
		}

		/// <summary>
		/// Walks the tree depth first from the root's children and adds each checked node's type
		/// after its children's types, so the root never contributes a type. For example, a checked
		/// header with checked Bool and Analog children yields Bool, Analog, SlowLogicHeader.
		/// </summary>
		private void SetIsCheckedSignals(TreeNodeViewModel nodeViewModel)
		{
			foreach (var subNode in nodeViewModel.Node)
			{
				if(!subNode.Node.IsEmpty()) SetIsCheckedSignals(subNode);
				if (subNode.IsChecked) _returnFilterTypes.Add(subNode.TypeSourceSignal);
			}
		}

		public ICommand CancelCommand
		{
			get
			{
				return new DelegateCommand(() => _closeWindow());
			}
		}

		private string GetImage(ObjectTypesEnum typeSourceSignal)
		{
			switch (typeSourceSignal)
			{
				case ObjectTypesEnum.Imos:
				case ObjectTypesEnum.SSF:
				case ObjectTypesEnum.DSPSSF:
				case ObjectTypesEnum.SignalAux:
					return ImosImage;
				case ObjectTypesEnum.CalcMeas:
				case ObjectTypesEnum.CalcMeasBool:
				case ObjectTypesEnum.CalcMeasAnalog:
					return CalcImage;
				case ObjectTypesEnum.Chain:
				case ObjectTypesEnum.ChainFreq:
				case ObjectTypesEnum.ChainAng:
					return ChainImage;
				case ObjectTypesEnum.Switch:
				case ObjectTypesEnum.SwitchWithoutPhase:
					return SwitchImage;
				case ObjectTypesEnum.ElKey:
					return KeyImage;
				case ObjectTypesEnum.Led:
				case ObjectTypesEnum.Block:
					return LedGreenOrRadImage;
				case ObjectTypesEnum.GooseIn:
					return GooseImage;
				case ObjectTypesEnum.BinInputs:
				case ObjectTypesEnum.BinOutputs:
					return LedGreenImage;
				case ObjectTypesEnum.SlowLogicHeader:
				case ObjectTypesEnum.SlowLogicBool:
				case ObjectTypesEnum.SlowLogicDBit:
				case ObjectTypesEnum.SlowLogicAnalog:
					return SlowImage;
				default:
					return string.Empty;
			}
		}
	}
}
