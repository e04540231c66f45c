/*
 * Edits the P child elements of an IEC 61850 Address in a two-column grid of type and value.
 * UpdateView wraps each P from PList in a PItem that is bound through a BindingSource. PItem
 * setters write through to the P and then call the editor's OnSnapshot delegate, as the add and
 * remove actions do after changing the Address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IEC61850;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Intefaces;
using Melrevio.CZGForms.Properties;
using Syrotec.AltFXtension;
using Address = IEC61850TreeModel.Classes.IEC61850Project.Address;

namespace Melrevio.CZGForms.Controls
{
    public partial class SCLAddressEditor : UserControl, IUpdatable, IDisposable
    {

        #region вспомогательный класс-обертка
        public delegate void SnapshotDelegate();
        /// <summary>
        /// The single hook raised after any edit; Snapshot does nothing while it is unset.
        /// </summary>
        public SnapshotDelegate OnSnapshot;
        private void Snapshot()
        {
            if (OnSnapshot != null)
                OnSnapshot();
        }
        #endregion

        /// <summary>
        /// Hides Control.Name: it always reads "Address", and every assignment, including the
        /// designer's, is discarded.
        /// </summary>
        public string Name
        {
            get { return "Address"; }
            set { }
        }

        /// <summary>
        /// With column generation off, only the two designer columns appear. Each is bound to a
        /// PItem property by the name taken from a lambda.
        /// </summary>
        public SCLAddressEditor()
        {
            InitializeComponent();
            dataGridViewPNodes.DataSource = null;
            dataGridViewPNodes.Rows.Clear();
            dataGridViewPNodes.AutoGenerateColumns = false;

            TypeColumn.DataPropertyName = StaticReflection.GetMemberName<PItem>(e => e.Type);
            ValueColumn.DataPropertyName = StaticReflection.GetMemberName<PItem>(e => e.Value);
        }
        
        /// <summary>
        /// A node that is not an Address sets Address to null, so the list shows empty.
        /// </summary>
        public BaseElement61850 Node { get { return Address; } set { Address = value as Address; } }

        public Address Address { get; set; }

        public void UpdateView()
        {
            var lst = PList;

            // The binding source is created once and reused; each call replaces its list with
            // fresh wrappers.
            bindingSource = bindingSource ?? new BindingSource();
            bindingSource.DataSource = lst.Select(x => new PItem(x) { SclAddressEditor = this }).ToList();
            dataGridViewPNodes.DataSource = bindingSource;
            // The type combo offers the predefined P type values.
            TypeColumn.DataSource = CidEnums.PredefinedPTypeEnumValueList.ToList();
        }

        public void Dispose()
        {
            // Controls is copied first because disposing a child removes it from the collection
            // being walked.
            foreach (Control c in Controls.Cast<Control>().ToList())
            {
                if (c != null)
                    c.Dispose();
            }
            base.Dispose();
        }

        public List<P> PList
        {
            get
            {
                return Address == null ? new List<P>() : Address.GetAllSubElements<P>().ToList();
            }
        }

        #region обработчики событий

        /// <summary>
        /// Handling the event, even with an empty body, suppresses the grid's default error dialog.
        /// </summary>
        private void dataGridViewPNodes_DataError(object sender, DataGridViewDataErrorEventArgs e)
        { }

        #region добавление\удаление элементов
        private void actAdd_Execute(object sender, EventArgs e)
        {
            if (Address == null)
                return;
            Address.AddElement(new P());
            Snapshot();
        }

        private void actRemove_Execute(object sender, EventArgs e)
        {
            if (dataGridViewPNodes.SelectedRows.Count == 0)
                return;
            // Indices are removed highest first so earlier removals don't shift the ones still to
            // go. For example, selected rows 1 and 3 give [3, 1].
            var toDelete = dataGridViewPNodes.SelectedRows.OfType<DataGridViewRow>()
                                        .Select(x => x.Index)
                                        .ToList();
            toDelete.Sort();
            toDelete.Reverse();
            toDelete.ForEach(x => Address.RemoveElement(x));
            Snapshot();
        }

        private void actRemove_Update(object sender, EventArgs e)
        {
            // Enabled only with a selection and more than one row, so the last P can't be removed.
            actRemove.Enabled = dataGridViewPNodes.RowCount > 1 && dataGridViewPNodes.SelectedRows.Count != 0;
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Adapts a P for grid binding. Each property set writes to the wrapped P and then raises the
    /// editor's snapshot.
    /// </summary>
    public class PItem
    {
        public P P_Item { get; private set; }
        public SCLAddressEditor SclAddressEditor { get; set; } 

        public PItem(P pItem)
        {
            P_Item = pItem;
        }

        public void Snapshot()
        {
            if (SclAddressEditor == null || SclAddressEditor.OnSnapshot == null)
                return;
            SclAddressEditor.OnSnapshot();
        }
        public string Type
        {
            get { return P_Item.Type; }
            set
            {
                P_Item.Type = value;
                Snapshot();
            }
        }
        public string Value
        {
            get { return P_Item.Value; }
            set
            {
                P_Item.Value = value;
                Snapshot();
            }
        }
    }

}
