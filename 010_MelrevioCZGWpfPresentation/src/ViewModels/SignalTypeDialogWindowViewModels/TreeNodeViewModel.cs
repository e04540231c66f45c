/*
 * Holds one node of the signal type tree: its name, image, check and expand state, and child
 * nodes. Every property change raises a change notice. When isEnableCheckedAll is set, setting
 * IsChecked pushes the same value down to every descendant through AllCheckedNode.
 */
using System.Collections.ObjectModel;
using static IEC61850.CidEnums;
using Syrotec.AltFXtension;

namespace Melrevio.CZGWpfPresentation.ViewModels.SignalTypeDialogWindowViewModels
{
	public class TreeNodeViewModel : ViewModelBase
	{
		public ObjectTypesEnum TypeSourceSignal;
		public bool isEnableCheckedAll = false;
		private string _name;
		private bool _isChecked;
		private string _imageSource;
		private bool _isExpanded;
		private ObservableCollection<TreeNodeViewModel> _node;

		public string Name
		{
			get { return _name; }
			set {
				_name = value;
				NotifyPropertyChanged("Name");
			}
		}

		public bool IsChecked
		{
			get { return _isChecked; }
			set {
				_isChecked = value;
				if(isEnableCheckedAll) AllCheckedNode(value);
				NotifyPropertyChanged("IsChecked");
			}
		}

		public string ImageSource
		{
			get { return _imageSource; }
			set {
				_imageSource = value;
				NotifyPropertyChanged("ImageSource");
			}
		}

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set {
				_isExpanded = value;
				NotifyPropertyChanged("IsExpanded");
			}
		}

		public ObservableCollection<TreeNodeViewModel> Node
		{
			get { return _node; }
			set {
				_node = value;
				NotifyPropertyChanged("Node");
			}
		}

		public TreeNodeViewModel(string name, bool isChecked, string imageSource)
		{
			Name = name;
			// The field is set directly, so the initial state never cascades to children, which do
			// not exist yet at this point.
			_isChecked = isChecked;
			ImageSource = imageSource;
			Node = new ObservableCollection<TreeNodeViewModel>();
		}

		public TreeNodeViewModel(string name, bool isChecked, string imageSource, bool isEnableCheckedAll)
			: this(name, isChecked, imageSource)
		{
			this.isEnableCheckedAll = isEnableCheckedAll;
		}

		public void AllCheckedNode(bool isChecked)
		{
			foreach (var subNode in Node)
			{
				// Grandchildren are set first, then the child itself. A child that also has
				// isEnableCheckedAll repeats the cascade for its own subtree.
				if(!subNode.Node.IsEmpty()) subNode.AllCheckedNode(isChecked);
				subNode.IsChecked = isChecked;
			}
		}
	}
}
