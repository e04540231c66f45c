using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.UUtils;

namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
    /// Shows one memory watch (MemMapInfo) of the memory map: a title line with its name, address,
    /// length and state, and the memory text its DataParser makes of the data read.
    /// </summary>
    public class MemMapUC : UserControl
    {
        /// <summary>Raised when the user clicks the control; tells which watch it shows.</summary>
        public class SelectControlEventArgs : EventArgs
        {
            public MemMapInfo MemInfo { get; private set; }

            public SelectControlEventArgs(MemMapInfo memInfo)
            {
                MemInfo = memInfo;
            }
        }

        private readonly Label _title = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 18 };
        private readonly TextBox _data = new TextBox
        {
            Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, WordWrap = false,
            Font = new Font(FontFamily.GenericMonospace, 9f), BackColor = SystemColors.Window
        };
        private MemMapInfo _memInfo;

        public event EventHandler<SelectControlEventArgs> SelectControlHandler;
        public event EventHandler DoubleClickControlHandler;

        public MemMapUC()
        {
            Height = 120;
            Controls.Add(_data);
            Controls.Add(_title);
            foreach (Control control in new Control[] { this, _title, _data })
            {
                control.Click += (s, e) => OnSelect();
                control.DoubleClick += (s, e) => DoubleClickControlHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        public MemMapInfo MemInfo
        {
            get { return _memInfo; }
            set
            {
                _memInfo = value;
                ChangeInterface();
            }
        }

        /// <summary>Shows the watch's name, address, length and state again after one of them changed.</summary>
        public void ChangeInterface()
        {
            if (_memInfo == null)
                return;
            ControlUtils.InvokeControlAction(this, uc => uc._title.Text = string.Format("{0}  [0x{1:X6}, {2}]  {3}", _memInfo.Name, _memInfo.Adress, _memInfo.Count, _memInfo.State));
        }

        /// <summary>Shows the data read for the watch, turned into text by its parser.</summary>
        public void ParseData(List<byte> data)
        {
            if (_memInfo == null || data == null)
                return;
            var parser = _memInfo.DataParser ?? MemMapDataConverter.GetParser(_memInfo.DataMode);
            var text = parser != null ? parser(data, _memInfo.Adress) : string.Empty;
            ControlUtils.InvokeControlAction(this, uc => uc._data.Text = text);
        }

        private void OnSelect()
        {
            SelectControlHandler?.Invoke(this, new SelectControlEventArgs(_memInfo));
        }
    }
}
