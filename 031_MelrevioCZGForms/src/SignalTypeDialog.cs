/*
 * Lets the user tick discrete signal types in a checked list that holds every
 * CzgDiscreteSignalType value in enum order. The caller sets Types before showing the form to
 * pre-tick entries. After OK, the caller reads Types to get the ticked values back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Фильтр по типам дискретных сигналов: список всех типов с флажками; Types — отмеченные типы
    /// (задаётся до показа, читается после OK).
    /// </summary>
    public class SignalTypeDialog : Form
    {
        private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public SignalTypeDialog()
        {
            Text = "Типы сигналов";
            StartPosition = FormStartPosition.CenterParent;
            Width = 360;
            Height = 480;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            // Items are the enum values themselves, so the Types getter casts them back without
            // any lookup.
            foreach (CzgDiscreteSignalType type in Enum.GetValues(typeof(CzgDiscreteSignalType)))
                _list.Items.Add(type);
            Controls.Add(_list);
            Controls.Add(cancel);
            Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public List<CzgDiscreteSignalType> Types
        {
            get { return _list.CheckedItems.OfType<CzgDiscreteSignalType>().ToList(); }
            set
            {
                // Every item is rewritten, so a type missing from value is unticked, and a null
                // value unticks all of them.
                for (var i = 0; i < _list.Items.Count; i++)
                    _list.SetItemChecked(i, value != null && value.Contains((CzgDiscreteSignalType)_list.Items[i]));
            }
        }
    }
}
