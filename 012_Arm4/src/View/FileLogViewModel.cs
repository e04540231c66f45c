/*
 * Holds one log for display: its tab name, the device file info, and the whole local file, read
 * eagerly in Windows code page 1251 when constructed.
 */
using System.IO;
using System.Text;
using Cfg.Modbus;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class FileLogViewModel : ViewModelBase
    {
        public string Name { get; }
        public string Text { get; }
        public Cfg.Modbus.FileInfo FileInfo { get; }

        public FileLogViewModel(string name, string fileName, Cfg.Modbus.FileInfo fileInfo)
        {
            Name = name;
            Text = File.ReadAllText(fileName, Encoding.GetEncoding(1251));
            FileInfo = fileInfo;
        }
    }
}
