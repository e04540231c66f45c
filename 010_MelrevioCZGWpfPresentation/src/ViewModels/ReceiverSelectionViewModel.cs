/*
 * Lets the user pick logical nodes from a configuration's device model as receivers. UpdateTree
 * builds a logical device to logical node tree for display, and SelectedLns holds the paths of the
 * chosen nodes. The configuration constructor first seeds the selection from the given paths and
 * then builds the tree. AddCommand adds the path of a tree node, and RemoveCommand removes a
 * selected path string.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.Commands;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class ReceiverSelectionViewModel : ViewModelBase
    {
        CzgConfig2 Config { get; }
        public ObservableCollection<string> SelectedLns { get; set; }
        public List<LdNode> LogicDevices { get; set; }

        /// <summary>
        /// Creates empty collections with no configuration. The other constructor chains here so
        /// that both collections exist before they are filled.
        /// </summary>
        public ReceiverSelectionViewModel()
        {
            SelectedLns = new ObservableCollection<string>();
            LogicDevices = new List<LdNode>();
        }

        public ReceiverSelectionViewModel(CzgConfig2 config, List<string> selectedLns) : this()
        {
            Config = config;
            UpdateSelectedLns(selectedLns);
            UpdateTree();
        }

        /// <summary>
        /// Keeps only paths that match a logical node in the device container, so unknown paths are
        /// dropped. The result follows container order, not the order of lns. With no IED
        /// container, nothing is selected.
        /// </summary>
        private void UpdateSelectedLns(List<string> lns)
        {
            if (Config.IEDContainer != null)
            {
                foreach (AnyLN anyLn in Config.IEDContainer.DevContainer.GetAllSubElements<AnyLN>())
                {
                    if ( lns.Contains(anyLn.Path) )
                        SelectedLns.Add(anyLn.Path);
                }
            }
            NotifyPropertyChanged(nameof(SelectedLns));
        }
        
        private void UpdateTree()
        {
            LogicDevices.Clear();
            // Because of null-conditional access, a missing config, IED container or device
            // container just leaves the tree empty.
            var logicDevices = Config?.IEDContainer?.DevContainer?.GetAllSubElements<LogicalDevice>();
            if (logicDevices != null)
            {
                foreach (var logicalDevice in logicDevices)
                {
                    var ldNode = new LdNode(logicalDevice);
                    foreach (var ln in logicalDevice.GetAllSubElements<AnyLN>())
                    {
                        ldNode.LnNodes.Add(new LnNode(ln));
                    }
                    LogicDevices.Add(ldNode);
                }
            }
            // LogicDevices is a plain List, so the view only sees the rebuilt contents after this
            // notification.
            NotifyPropertyChanged("LogicDevices");
        }

        ICommand _addCommand;
        /// <summary>
        /// Обработчик команды для кнопки добавить
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                return _addCommand ?? (_addCommand = new DelegateCommand<object>(AddCommandExecute, CanExecuteAdd));
            }
        }
        /// <summary>
        /// Реализация AddCommand 
        /// </summary>
        /// <param name="item"></param>
        private void AddCommandExecute(object item)
        {
            var ln = item as LnNode;
            if (ln == null) return;
            var lnPath = ln.Ln.Path;
            // A path that is already selected is ignored, so this command never adds a path twice.
            if (SelectedLns.Contains(lnPath)) return;
            SelectedLns.Add(lnPath);
            NotifyPropertyChanged(nameof(SelectedLns));
        }

        private bool CanExecuteAdd(object item)
        {
            return item is LnNode;
        }

        ICommand _removeCommand;

        /// <summary>
        /// Обработчик команды для кнопки удалить
        /// </summary>
        public ICommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new DelegateCommand<object>(RemoveCommandExecute, CanExecuteRemove));
            }
        }

        /// <summary>
        /// Реализация RemoveCommand 
        /// </summary>
        /// <param name="item"></param>
        private void RemoveCommandExecute(object item)
        {
            // The parameter is the path string itself, as listed in SelectedLns, not an LnNode.
            // Anything that is not a string is ignored, even though CanExecuteRemove accepts any
            // non-null item.
            var str = item as string;
            var lnPath = str;
            if (str == null || !SelectedLns.Contains(lnPath)) return;
            SelectedLns.Remove(lnPath);
            NotifyPropertyChanged(nameof(SelectedLns));
        }

        private bool CanExecuteRemove(object item)
        {
            return item != null;
        }
    }

    /// <summary>
    /// Tree item for one logical device; UpdateTree fills its LnNodes.
    /// </summary>
    public class LdNode
    {
        LogicalDevice LD { get; set; }

        public LdNode(LogicalDevice ld)
        {
            LD = ld;
            LnNodes = new ObservableCollection<LnNode>();
        }

        public string Name { get { return LD.Name; } }

        public ObservableCollection<LnNode> LnNodes { get; set; }
    }

    /// <summary>
    /// Tree item for one logical node. Ln is public so that AddCommandExecute can read its path.
    /// </summary>
    public class LnNode
    {
        public AnyLN Ln { get; set; }

        public LnNode(AnyLN ln)
        {
            Ln = ln;
        }

        public string Name { get { return Ln.Name; } }
    }
}
