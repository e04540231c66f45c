/*
 * Edits the GooseInMsgItem entries of one GooseInMsg in a grid, with one row per item. UpdateView
 * wraps each item in a GooseInMsgSourceItem and binds the list through a BindingSource. The
 * wrapper's setters write straight into the item and raise the editor's OnSnapshot. The toolbar
 * actions add or remove items on GooseInMsg, renumber every item's num from 1, and also raise
 * OnSnapshot. GooseInMsg (or Node) must be set and UpdateView called before the grid shows
 * anything, and the add and remove handlers change the model without rebinding the grid
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IEC61850;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Intefaces;
using Syrotec.AltFXtension;
using GooseInMsgItemType = IEC61850.CidEnums.GooseInMsgItemType;
namespace Melrevio.CZGForms.Controls
{
    public partial class SCLGooseInMsgEditor : UserControl, IDisposable, IUpdatable
    {
        // Единая функция Снимка.  Происходит при любом изменении.
        public delegate void SnapshotDelegate();

        /// <summary>
        /// Invokes the subscriber if there is one; with no handler assigned, a change still reaches
        /// the model but nobody is notified.
        /// </summary>
        private void Snapshot()
        {
            if (OnSnapshot != null)
                OnSnapshot();
        }

        /// <summary>
        /// A public delegate field rather than an event, so assigning it replaces any earlier
        /// handler instead of adding one; GooseInMsgSourceItem calls it on every cell edit.
        /// </summary>
        public SnapshotDelegate OnSnapshot;

        public IEC61850TreeModel.Classes.IEC61850Project.GooseInMsg GooseInMsg { get; set; }

        /// <summary>
        /// Column bindings are set here in code after InitializeComponent, because the designer
        /// leaves every DataPropertyName empty.
        /// </summary>
        public SCLGooseInMsgEditor()
        {
            InitializeComponent();

            // DataGridView отключен от источника данных (DataSource = null)
            dataGridViewGooseInMsg.DataSource = null;
            // Строки удаляются методом Rows.Clear
            dataGridViewGooseInMsg.Rows.Clear();
            // Колонки не определяются автоматически, мы их определяем 
            // в наших методах
            dataGridViewGooseInMsg.AutoGenerateColumns = false;

            // Назначение источников данных для столбцов

            typeColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.Type);
            // Property names come from lambdas over GooseInMsgSourceItem rather than string
            // literals, so renaming a wrapper property fails to compile instead of silently
            // leaving a column unbound.
            param0Column.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.Param0);
            param1Column.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.Param1);
            param2Column.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.Param2);
            param3Column.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.Param3);
            param4Column.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.Param4);
            param5Column.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.Param5);

            iedNameColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.IedName);
            ldInstColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.LdInst);
            prefixColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.Prefix);
            lnClassColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.LnClass);
            lnInstColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.LnInst);
            doNameColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.DoName);
            daNameColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.DaName);
            descColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.Desc);

            serviceTypeColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.ServiceType);
            srcLDInstColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.SrcLDInst);
            srcPrefixColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.SrcPrefix);
            srcLNClassColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.SrcLNClass);
            srcLNInstColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.SrcLNInst);
            srcCBNameColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.SrcCBName);
            intAddrColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.IntAddr);
            mmsNameColumn.DataPropertyName = StaticReflection.GetMemberName((GooseInMsgSourceItem e) => e.MmsName);
        }

        #region IUpdate Элементы
        /// <summary>
        /// The setter uses an as-cast, so any BaseElement61850 that is not a GooseInMsg stores
        /// null. That leaves the editor with an empty list and makes the add action do nothing.
        /// </summary>
        public IEC61850TreeModel.Classes.IEC61850Project.BaseElement61850 Node
        {
            get { return GooseInMsg; }
            set { GooseInMsg = value as IEC61850TreeModel.Classes.IEC61850Project.GooseInMsg; }
        }

        /// <summary>
        /// Explicit implementation that maps IUpdatable.Name onto the control's own Name.
        /// </summary>
        string IUpdatable.Name
        {
            get => this.Name;
            set => this.Name = value;
        }

        #endregion

        #region Методы для обновления источника данных и/или его столбцов

        /// <summary>
        /// Builds fresh wrappers from the current items on each call, so wrappers from an earlier
        /// call are dropped rather than updated.
        /// </summary>
        public void UpdateView()
        {
            var itemList = GooseInMsgItemList;

            // The BindingSource is created once and reused; later calls only replace its
            // DataSource.
            bindingSource = bindingSource ?? new BindingSource();

            // Each wrapper gets a back-reference to this editor so that its setters can reach
            // OnSnapshot.
            bindingSource.DataSource = itemList.Select(x => new GooseInMsgSourceItem(x) { SclGooseInMsgEditor = this }).ToList();
            ;

            // After binding, the combo column's value list is set to every GooseInMsgItemType
            // except SubstitutionLN and SubstitutionLNdoda. An item already holding one of those
            // has a cell value outside the list, which DataGridView reports through DataError.
            dataGridViewGooseInMsg.DataSource = bindingSource;

            // типы назначения
            typeColumn.DataSource = Enum.GetValues(typeof(GooseInMsgItemType))
                .Cast<GooseInMsgItemType>()
                .Where(a => a!= GooseInMsgItemType.SubstitutionLN && a!= GooseInMsgItemType.SubstitutionLNdoda).ToList();
        }

        /// <summary>
        /// Copies Controls to a list first, because disposing a child removes it from Controls, and
        /// that would change the collection during the loop.
        /// </summary>
        public void Dispose()
        {
            foreach (Control c in Controls.Cast<Control>().ToList())
                c?.Dispose();
            base.Dispose();
        }
        #endregion

        /// <summary>
        /// Returns a new list on each read, or an empty one when no GooseInMsg is set; grid rows
        /// follow the order GetAllSubElements yields.
        /// </summary>
        public List<GooseInMsgItem> GooseInMsgItemList => GooseInMsg == null
                                ? new List<GooseInMsgItem>()
                                : GooseInMsg.GetAllSubElements<GooseInMsgItem>().ToList();




        #region Обработчики событий для кнопок панели инструментов

        // Добавить элемент
        private void actAdd_Execute(object sender, EventArgs e)
        {
            // Without a GooseInMsg there is nowhere to add the item, so the action silently does
            // nothing.
            if (GooseInMsg == null)
                return;

            // After the add, every item's num is rewritten to its 1-based position in
            // GooseInMsgItems. For example, items at positions 0, 1 and 2 get 1, 2 and 3, so the
            // new last item gets the highest number.
            GooseInMsg.AddElement(new GooseInMsgItem());

            // Обновляем порядковый номер
            GooseInMsg.GooseInMsgItems.ForEach(x => x.num = (uint)(GooseInMsg.GooseInMsgItems.IndexOf(x) + 1));

            // Raised once per toolbar action, after both the model change and the renumbering.
            Snapshot();
        }

        // Удалить элемент
        private void actRemove_Execute(object sender, EventArgs e)
        {
            // Only whole selected rows count, so a selected cell alone removes nothing.
            if (dataGridViewGooseInMsg.SelectedRows.Count == 0)
            {
                return;
            }

            // Row indexes are passed directly as element indexes to RemoveElement, which relies on
            // grid order matching the item order bound in UpdateView.
            var indexes = dataGridViewGooseInMsg.SelectedRows.OfType<DataGridViewRow>().Select(x => x.Index).ToList();
            indexes.Sort();
            // Removing in descending order keeps the remaining indexes valid. With rows 1 and 3
            // selected, removing 3 first leaves row 1 in place; removing 1 first would shift the
            // old row 3 to index 2.
            indexes.Reverse();

            indexes.ForEach(x => GooseInMsg.RemoveElement(x));

            // Обновляем порядковый номер
            GooseInMsg.GooseInMsgItems.ForEach(x => x.num = (uint)(GooseInMsg.GooseInMsgItems.IndexOf(x) + 1));

            // By this point the items are renumbered; for example, removing positions 1 and 3 from
            // four items leaves two items numbered 1 and 2.
            Snapshot();
        }

        // Обновить состояние
        private void actRemove_Update(object sender, EventArgs e)
        {
            // Enabled only when there is more than one row and a selection, so the last remaining
            // row can never be removed and a single-row or empty grid keeps the button disabled.
            actRemove.Enabled = dataGridViewGooseInMsg.RowCount > 1 && dataGridViewGooseInMsg.SelectedRows.Count != 0;
        }

        #endregion

        /// <summary>
        /// Handling DataError stops DataGridView from showing its default error dialog. A value
        /// that fails to parse, such as text in an int column, or that falls outside the type list,
        /// is dropped without a message, and the setter is not called.
        /// </summary>
        private void dataGridViewGooseInMsg_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

    }


    /// <summary>
    /// Row adapter between the grid and one GooseInMsgItem. Getters read the item's fields directly
    /// and setters write into the same item, so grid edits change the model at once, with no copy
    /// to save back.
    /// </summary>
    public class GooseInMsgSourceItem
    {
        public GooseInMsgItem GooseInMsgItem { get; private set; }

        /// <summary>
        /// Set by UpdateView; while it is null, the setters still change the item but raise no
        /// snapshot.
        /// </summary>
        public SCLGooseInMsgEditor SclGooseInMsgEditor { get; set; }

        public GooseInMsgSourceItem(GooseInMsgItem gooseInMsgItem)
        {
            GooseInMsgItem = gooseInMsgItem;
        }

        /// <summary>
        /// Called by every setter after its field is written, so subscribers see the new value.
        /// </summary>
        public void Snapshot()
        {
            if (SclGooseInMsgEditor == null)
                return;

            SclGooseInMsgEditor.OnSnapshot();
        }


        /// <summary>
        /// Bound to the combo column, whose value list leaves out the two substitution types,
        /// although an item loaded from elsewhere may still carry one.
        /// </summary>
        public GooseInMsgItemType Type
        {
            get { return GooseInMsgItem.type; }
            set
            {
                GooseInMsgItem.type = value;
                Snapshot();
            }
        }

        /// <summary>
        /// The grid parses the cell text into an int before this setter runs.
        /// </summary>
        public int Param0
        {
            get { return GooseInMsgItem.param0; }
            set
            {
                GooseInMsgItem.param0 = value;
                Snapshot();
            }
        }

        public int Param1
        {
            get { return GooseInMsgItem.param1; }
            set
            {
                GooseInMsgItem.param1 = value;
                Snapshot();
            }
        }

        public int Param2
        {
            get { return GooseInMsgItem.param2; }
            set
            {
                GooseInMsgItem.param2 = value;
                Snapshot();
            }
        }

        public int Param3
        {
            get { return GooseInMsgItem.param3; }
            set
            {
                GooseInMsgItem.param3 = value;
                Snapshot();
            }
        }

        public int Param4
        {
            get { return GooseInMsgItem.param4; }
            set
            {
                GooseInMsgItem.param4 = value;
                Snapshot();
            }
        }

        public int Param5
        {
            get { return GooseInMsgItem.param5; }
            set
            {
                GooseInMsgItem.param5 = value;
                Snapshot();
            }
        }


        /// <summary>
        /// String fields are stored exactly as entered, with no trimming or validation.
        /// </summary>
        public string IedName
        {
            get { return GooseInMsgItem.iedName; }
            set
            {
                GooseInMsgItem.iedName = value;
                Snapshot();
            }
        }

        public string LdInst
        {
            get { return GooseInMsgItem.ldInst; }
            set
            {
                GooseInMsgItem.ldInst = value;
                Snapshot();
            }
        }

        public string Prefix
        {
            get { return GooseInMsgItem.prefix; }
            set
            {
                GooseInMsgItem.prefix = value;
                Snapshot();
            }
        }

        public string LnClass
        {
            get { return GooseInMsgItem.lnClass; }
            set
            {
                GooseInMsgItem.lnClass = value;
                Snapshot();
            }
        }

        public string LnInst
        {
            get { return GooseInMsgItem.lnInst; }
            set
            {
                GooseInMsgItem.lnInst = value;
                Snapshot();
            }
        }

        public string DoName
        {
            get { return GooseInMsgItem.doName; }
            set
            {
                GooseInMsgItem.doName = value;
                Snapshot();
            }
        }

        public string DaName
        {
            get { return GooseInMsgItem.daName; }
            set
            {
                GooseInMsgItem.daName = value;
                Snapshot();
            }
        }

        public string Desc
        {
            get { return GooseInMsgItem.desc; }
            set
            {
                GooseInMsgItem.desc = value;
                Snapshot();
            }
        }

        public string ServiceType
        {
            get { return GooseInMsgItem.serviceType; }
            set
            {
                GooseInMsgItem.serviceType = value;
                Snapshot();
            }
        }

        public string SrcLDInst
        {
            get { return GooseInMsgItem.srcLDInst; }
            set
            {
                GooseInMsgItem.srcLDInst = value;
                Snapshot();
            }
        }


        public string SrcPrefix
        {
            get { return GooseInMsgItem.srcPrefix; }
            set
            {
                GooseInMsgItem.srcPrefix = value;
                Snapshot();
            }
        }

        public string SrcLNClass
        {
            get { return GooseInMsgItem.srcLNClass; }
            set
            {
                GooseInMsgItem.srcLNClass = value;
                Snapshot();
            }
        }

        public string SrcLNInst
        {
            get { return GooseInMsgItem.srcLNInst; }
            set
            {
                GooseInMsgItem.srcLNInst = value;
                Snapshot();
            }
        }

        public string SrcCBName
        {
            get { return GooseInMsgItem.srcCBName; }
            set
            {
                GooseInMsgItem.srcCBName = value;
                Snapshot();
            }
        }

        /// <summary>
        /// An int, like the Param properties, unlike the string naming fields around it.
        /// </summary>
        public int IntAddr
        {
            get { return GooseInMsgItem.intAddr; }
            set
            {
                GooseInMsgItem.intAddr = value;
                Snapshot();
            }
        }

        /// <summary>
        /// Like every setter here, this one reports a change even when the value is the same,
        /// because nothing compares the old and new values.
        /// </summary>
        public string MmsName
        {
            get { return GooseInMsgItem.mmsName; }
            set
            {
                GooseInMsgItem.mmsName = value;
                Snapshot();
            }
        }

    }
}
