/*
 * View model for the operational-control page. OnUpdate copies groups, virtual keys, variables and
 * matrices out of the config, adds a "no group" entry and builds numbered item view models for the
 * selected group. Changing SelectedGroup clears the matrix selection and rebuilds those lists.
 * Setting SelectedMatrixVM rebuilds the MatrixBits row models, then calls UpdateView so the view
 * can rebuild its grid columns. UpdateDataSource reads the lists that OnUpdate fills, so group
 * changes rely on OnUpdate having run with a config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;

namespace Arm4.View
{
    /// <summary>
    /// Модель представления страницы упр. воздействиями      
    /// </summary> 
    class OpControlPageViewModel : PageViewModel
    {
        private CzgConfig2 _config;

        private List<VirtualKeyOcsItem> _vKeyList;
        private List<VariableOcsItem> _variableList;
        private List<MatrixOcsItem> _matrixList;

        public OcsGroup _selectedGroup;
        private MatrixOcsItem _selectedMatrix;

        public List<OcsGroup> Groups { get; private set; }

        public List<OpVKeyItemViewModel> VKeyDs { get; private set; }
        public List<OpVariableItemViewModel> VariableDs { get; private set; }
        public List<OpMatrixItemViewModel> MatrixDs { get; private set; }

        /// <summary>
        /// The property is write-only, and null clears the matrix; UpdateMatrix runs before
        /// UpdateView so the callback sees the new MatrixBits and column names.
        /// </summary>
        public OpMatrixItemViewModel SelectedMatrixVM
        {
            set
            {
                _selectedMatrix = value?.Matrix;
                UpdateMatrix();
                UpdateView?.Invoke();
                // ReSharper disable once ExplicitCallerInfoArgument
                OnPropertyChanged(nameof(MatrixVisibility));
            }
        }

        /// <summary>
        /// Both lists are null when no matrix is selected, and the view copes with that through a
        /// null-conditional call.
        /// </summary>
        public List<string> MatrixColNames => _selectedMatrix?.ColumnNames.Select(c => c.Name).ToList();
        public List<string> MatrixRowNames => _selectedMatrix?.Rows.Select(c => c.Name).ToList();

        public UpdateViewDelegate UpdateView { get; set; }

        public List<MatrixRowVM> MatrixBits { get; private set; }
        /// <summary>
        /// This is true only for a null selection, not for the NoGroup entry.
        /// </summary>
        public bool GroupVisible => SelectedGroup == null;

        public OcsGroup SelectedGroup
        {
            get
            {
                return _selectedGroup;
            }
            set
            {
                // Assigning the same group returns early, so the lists are not rebuilt and no
                // change events are raised.
                if (_selectedGroup == value)
                    return;
                _selectedGroup = value;
                // Clearing the matrix makes MatrixVisibility Hidden until a matrix in the new
                // group is chosen.
                _selectedMatrix = null;
                // ReSharper disable once ExplicitCallerInfoArgument
                OnPropertyChanged(nameof(SelectedGroup));
                // ReSharper disable once ExplicitCallerInfoArgument
                OnPropertyChanged(nameof(GroupVisible));
                // ReSharper disable once ExplicitCallerInfoArgument
                OnPropertyChanged(nameof(MatrixVisibility));
                UpdateDataSource();
            }
        }

        public Visibility MatrixVisibility => _selectedMatrix != null ? Visibility.Visible : Visibility.Hidden;


        private void UpdateMatrix()
        {
            if (_selectedMatrix == null)
            {
                MatrixBits=null;
                return;
            }
            // The existing list instance is reused and cleared, then gets one MatrixRowVM per row;
            // a three-row matrix gives rows 0, 1 and 2.
            MatrixBits = MatrixBits ?? new List<MatrixRowVM>();
            MatrixBits.Clear();
            for (int row = 0; row < _selectedMatrix.RowCnt; row++)
                MatrixBits.Add(new MatrixRowVM(_selectedMatrix, row));
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            _config = config;
            if (_config == null)
                return;
            // InitStates is called before the collections are copied.
            _config.OperationalControlSettings.InitStates();
            Groups = _config.OperationalControlSettings.Groups.ToList();
            // NoGroup is appended last and stands for the items that have no group.
            Groups.Add(OpControlItemViewModel<VirtualKeyOcsItemList>.NoGroup);
            _vKeyList = _config.OperationalControlSettings.VirtualKeys.ToList();
            _variableList = _config.OperationalControlSettings.Variables.ToList();
            _matrixList = _config.OperationalControlSettings.MatrixList.ToList();

            UpdateDataSource();
            UpdateView?.Invoke();
            OnPropertyChanged(nameof(Groups));
        }

        private void UpdateDataSource()
        {
            // The counter is captured by the Select lambdas and runs while each List constructor
            // enumerates, so items are numbered 1, 2, 3 in source order; it is reset before each
            // list.
            var num = 1;
            // && binds tighter than ||, so an item is kept when NoGroup is selected and the item
            // has no group, or when its group equals the selection; with a null selection,
            // ungrouped items also match through the second test.
            VKeyDs = new List<OpVKeyItemViewModel>(_vKeyList.Where(x => SelectedGroup == OpControlItemViewModel<VirtualKeyOcsItemList>.NoGroup && x.Group == null || x.Group == SelectedGroup)
                .Select(x => new OpVKeyItemViewModel(x) { Num = num++, ActiveOutput = x.DefaultActiveOutput }));
            num = 1;
            VariableDs = new List<OpVariableItemViewModel>(_variableList.Where(x => SelectedGroup == OpControlItemViewModel<VirtualKeyOcsItemList>.NoGroup && x.Group == null || x.Group == SelectedGroup)
                .Select(x => new OpVariableItemViewModel(x) { Num = num++, Value = x.DefaultValue }));
            num = 1;
            MatrixDs = new List<OpMatrixItemViewModel>(_matrixList.Where(x => SelectedGroup == OpControlItemViewModel<MatrixOcsItemList>.NoGroup && x.Group == null || x.Group == SelectedGroup)
                .Select(x => new OpMatrixItemViewModel(x) { Num = num++ }));

            // ReSharper disable once ExplicitCallerInfoArgument
            OnPropertyChanged(nameof(VKeyDs));
            // ReSharper disable once ExplicitCallerInfoArgument
            OnPropertyChanged(nameof(VariableDs));
            // ReSharper disable once ExplicitCallerInfoArgument
            OnPropertyChanged(nameof(MatrixDs));
            // ReSharper disable once ExplicitCallerInfoArgument
            OnPropertyChanged(nameof(MatrixVisibility));
        }

        #region Delegate
        public delegate void UpdateViewDelegate();
        #endregion

    }
}
