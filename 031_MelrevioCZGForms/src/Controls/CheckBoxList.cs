/*
 * Keeps a row of WinForms check boxes inside a bordered user control and lets callers resize the
 * row through Count; the constructor starts it at three boxes. Every box the Count setter creates
 * is stored in one list, added to Controls and wired to two shared handlers. Those handlers
 * forward CheckedChanged and Click as the ItemChecked and ItemClick events, passing the box and
 * its list position. The indexer, CheckedCount and ClearCheck all read that same list, so list
 * order is also screen order and tab order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Controls
{
    // Объект наследник UserControl содержащий группу чекбоксов для определенных параметров
    public class CheckBoxList : UserControl
    {
        // объявление списка для хранения всех чекбоксов, используется как буфер для работы 
        // с любыми чекбоксами
        private List<CheckBox> m_CheckBoxList = new List<CheckBox>();
        /// <summary>
        /// Raises ItemChecked with the owner, the box and its position, which is found by searching
        /// the list; a box not in the list gets index -1.
        /// </summary>
        private void OnCheckBoxListItemChecked(CheckBox chkBx)
        {
            ItemChecked?.Invoke(this, new CheckBoxListItemCheckedArgs(this, chkBx, m_CheckBoxList.IndexOf(chkBx)));
        }
        // Событие используемое если состояние(Checked) хоть одного 
        // из чекбоксов в списке изменилось
        [Category("Behavior")]
        public event EventHandler<CheckBoxListItemCheckedArgs> ItemChecked;
        /// <summary>
        /// Works the same way as the checked path but raises ItemClick.
        /// </summary>
        private void OnCheckBoxListItemClick(CheckBox chkBx)
        {
            ItemClick?.Invoke(this, new CheckBoxListItemClickArgs(this, chkBx, m_CheckBoxList.IndexOf(chkBx)));
        }
        // Событие используемое при щелчке по одному 
        // из чекбоксов в списке
        [Category("Action")]
        public event EventHandler<CheckBoxListItemClickArgs> ItemClick;

        // геттеры и сеттеры необходимые для управления количеством активных чекбоксов в списке
        [Category("Data")]
        public int Count
        {
            get { return m_CheckBoxList.Count; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException(nameof(value), value, Resources.CheckBoxList_Count_Попытка_задания_отрицательного_значения_);

                // Growing appends boxes one at a time until the list reaches the requested size.
                // Layout is suspended meanwhile, so the new controls are arranged once at the end.
                if (value > Count)
                {                    
                    SuspendLayout();
                    
                    while (m_CheckBoxList.Count != value)
                    {
                        m_CheckBoxList.Add(new CheckBox());
                        int index = m_CheckBoxList.Count - 1;
                        Controls.Add(m_CheckBoxList[index]);
                        m_CheckBoxList[index].AutoSize = true;
                        // Boxes share one row at x = 2 + index * 15 and y = 2, so index 2 lands at
                        // x 32; TabIndex equals the list index.
                        m_CheckBoxList[index].TabIndex = index;
                        m_CheckBoxList[index].Location = new Point(2 + index * 15, 2);
                        // Both handlers are attached only here, so only boxes created by this
                        // setter raise the list's events.
                        m_CheckBoxList[index].CheckedChanged += CheckBoxList_CheckedChanged;
                        m_CheckBoxList[index].Click += CheckBoxList_Click;
                    }
                    ResumeLayout();
                }
                else if (value < Count)
                {
                    // Shrinking always takes the last box, so the remaining boxes keep their
                    // indexes. Each removed box leaves Controls, is disposed and is then dropped
                    // from the list. Setting the current value changes nothing.
                    SuspendLayout();
                    while (m_CheckBoxList.Count != value)
                    {
                        Controls.Remove(m_CheckBoxList[m_CheckBoxList.Count - 1]);
                        m_CheckBoxList[m_CheckBoxList.Count - 1].Dispose();
                        m_CheckBoxList.Remove(m_CheckBoxList[m_CheckBoxList.Count - 1]);
                    }
                    ResumeLayout();
                }
            }
        }        
        // обработчик событий хоть одного из чекбоксов
        private void CheckBoxList_CheckedChanged(object sender, EventArgs e)
        {
            OnCheckBoxListItemChecked(sender as CheckBox);
        }
        private void CheckBoxList_Click(object sender, EventArgs e)
        {
            OnCheckBoxListItemClick(sender as CheckBox);
        }
        // индексатор необходимый для доступа к отдельным чекбоксам в списке по их индексам
        public CheckBox this[int index]
        {
            // Reads straight from the list, so an index outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            get
            {
                return m_CheckBoxList[index];
            }
        }

        [Browsable(false)]
        public int CheckedCount
        {
            get
            {
                // Counted on every read by walking all boxes; nothing is cached.
                int count = 0;
                foreach (CheckBox chkBx in m_CheckBoxList)
                    if (chkBx.Checked) count++;
                return count;
            }
        }

        private System.ComponentModel.IContainer components = null;

        public CheckBoxList()
        {
            // Count = 3 below goes through the setter, so the initial boxes are created and wired
            // like any later ones.
            InitializeComponent();
            // для инициализации нам нужно 3 чекбокса
            Count = 3;
        }

        public void ClearCheck()
        {
            // A box that was checked raises CheckedChanged when cleared, so ItemChecked fires once
            // per box that actually changes.
            foreach (CheckBox chkBx in m_CheckBoxList)
                chkBx.Checked = false;
        }
            
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CheckBoxList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DoubleBuffered = true;
            this.Name = "CheckBoxList";
            this.Size = new System.Drawing.Size(157, 20);
            this.ResumeLayout(false);
        }
    }

    #region Параметры передаваемые из события ItemChecked
            public class CheckBoxListItemCheckedArgs : EventArgs
            {
                private CheckBox m_Item;
                private int m_ItemIndex;
                private CheckBoxList m_OwnerList;
                public CheckBox Item
                {
                    get { return m_Item; }
                }
                public int ItemIndex
                {
                    get { return m_ItemIndex; }
                }
                public CheckBoxList OwnerList
                {
                    get { return m_OwnerList; }
                }
                /// <summary>
                /// Event data for ItemChecked: the owning list, the box whose state changed and its
                /// index at event time, all set once here and exposed read-only.
                /// </summary>
                public CheckBoxListItemCheckedArgs(CheckBoxList chkBxList, CheckBox chkBx, int chkBxIndex)
                {
                    m_OwnerList = chkBxList;
                    m_Item = chkBx;
                    m_ItemIndex = chkBxIndex;
                }
            }
    #endregion

    #region Параметры передаваемые из события ItemClick
            public class CheckBoxListItemClickArgs : EventArgs
            {
                private CheckBox m_Item;
                private int m_ItemIndex;
                private CheckBoxList m_OwnerList;
                public CheckBox Item
                {
                    get { return m_Item; }
                }
                public int ItemIndex
                {
                    get { return m_ItemIndex; }
                }
                public CheckBoxList OwnerList
                {
                    get { return m_OwnerList; }
                }
                /// <summary>
                /// Same shape as the checked data, built for ItemClick.
                /// </summary>
                public CheckBoxListItemClickArgs(CheckBoxList chkBxList, CheckBox chkBx, int chkBxIndex)
                {
                    m_OwnerList = chkBxList;
                    m_Item = chkBx;
                    m_ItemIndex = chkBxIndex;
                }
            } 
    #endregion
}
