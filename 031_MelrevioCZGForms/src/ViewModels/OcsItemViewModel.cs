/*
 * Exposes operational control setting items to editable views. A generic base gives each item its
 * one-based number, name and group, and three subclasses add the fields of matrix, virtual key and
 * variable items. Every setter returns early when the value is unchanged; otherwise it wraps the
 * write in a CzgCommand run by CommandManager, so CommandManager must be assigned before any edit.
 * Matrix size changes also call UpdateViewDelegate so the view can redraw.
 */
using System;
using Melrevio.CZGForms.Commands;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;

namespace Melrevio.CZGForms.ViewModels
{
    public abstract class OcsItemViewModel<T1, T2> where T1 : OcsItemBase<T2> where T2 : CZGLib.CZG2.CzgElementListComponent2<T1>
    {
        public delegate void UpdateDelegate();

        #region Public

        /// <summary>
        /// Item indices are zero-based; the first item shows as 1.
        /// </summary>
        public int Num { get { return item.Index + 1; } }

        public string Name
        {
            get { return (item as OcsItemBase<T2>).Name; }
            set
            {
                if (value == Name)
                    return;

                // Besides renaming, the command tells the owning configuration's
                // OperationalControlSettings that parameters changed. If either Owner link is
                // null, the notification is skipped but the rename still happens.
                CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
                {
                    (item as OcsItemBase<T2>).Name = value;
                    (item as OcsItemBase<T2>).Owner?.Owner?.OperationalControlSettings.OnParametersChanged();
                }));
            }
        }

        public OcsGroup Group
        {
            get { return (item as OcsItemBase<T2>).Group; }
            set
            {
                if (value == Group)
                    return;

                CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
                {
                    (item as OcsItemBase<T2>).Group = value;
                }));
            }
        }

        /// <summary>
        /// Set by the view; only the matrix row and column setters call it.
        /// </summary>
        public UpdateDelegate UpdateViewDelegate { get; set; }
        public CzgCommandManager CommandManager { get; set; }
        public OcsSettingsCommands Commands { get; set; }
        #endregion

        /// <summary>
        /// Typed as T1 so subclasses reach their own fields; the base reads Name and Group through
        /// OcsItemBase&lt;T2&gt;.
        /// </summary>
        protected T1 item;

        protected OcsItemViewModel(T1 _item)
        {
            item = _item;
        }
    }

    public class MatrixItemViewModel : OcsItemViewModel<MatrixOcsItem, MatrixOcsItemList>
    {
        public int RowCount
        {
            get { return item.RowCnt; }
            set
            {
                if (value == RowCount)
                    return;

                CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
                {
                    item.RowCnt = value;
                }));

                // Invoked after Execute returns and outside the command body, so the redraw
                // follows the new row count. Unchanged values return before reaching it.
                UpdateViewDelegate?.Invoke();
            }
        }

        public int ColCount
        {
            get { return item.ColumnCnt; }
            set
            {
                if (value == ColCount)
                    return;

                CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
                {
                    item.ColumnCnt = value;
                }));

                // Same order as RowCount: the command first, then the view refresh.
                UpdateViewDelegate?.Invoke();
            }
        }

        public MatrixItemViewModel(MatrixOcsItem item) : base(item) { }
    }

    public class VirtualKeyOcsItemViewModel : OcsItemViewModel<VirtualKeyOcsItem, VirtualKeyOcsItemList>
    {
        /// <summary>
        /// Picking the same item again issues no command.
        /// </summary>
        public CzgStringItem DefaultActiveOutput
        {
            get { return item.DefaultActiveOutput; }
            set
            {
                if (value == DefaultActiveOutput)
                    return;

                CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
                {
                    item.DefaultActiveOutput = value;
                }));
            }
        }

        public VirtualKeyOcsItemViewModel(VirtualKeyOcsItem item) : base(item) { }
    }

    public class VariableOcsItemViewModel : OcsItemViewModel<VariableOcsItem, VariableOcsItemList>
    {
        public float DefaultValue
        {
            get { return item.DefaultValue; }
            set
            {
                // Differences below float.Epsilon count as no change, so no command is issued for
                // them.
                if (Math.Abs(value - DefaultValue) < float.Epsilon)
                    return;

                CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
                {
                    item.DefaultValue = value;
                }));
            }
        }

        public float Min
        {
            get { return item.Min; }
            set
            {
                if (Math.Abs(value - Min) < float.Epsilon)
                    return;

                CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
                {
                    item.Min = value;
                }));
            }
        }

        public float Max
        {
            get { return item.Max; }
            set
            {
                if (value == Max)
                    return;

                CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
                {
                    item.Max = value;
                }));
            }
        }

        public string Unit
        {
            get { return item.Unit; }
            set
            {
                if (value == Unit)
                    return;

                CommandManager.Execute(new CzgCommand(Resources.OcsParameterChanging, () =>
                {
                    item.Unit = value;
                }));
            }
        }

        public VariableOcsItemViewModel(VariableOcsItem item) : base(item) { }
    }
}
