/*
 * Shows only pcapng files from a fixed local folder, with directories and the delete, upload and
 * rename menus hidden. OnUpdate takes the terminal from the main view model and sets an expanded
 * root at NetLogPath whose file filter is FilterFileNameFunc.
 */
using System;

namespace Arm4.View
{
    internal class PcapFilesViewModel : FileManagerViewModel
    {
        private const string NetLogPath = @"C:\NetLog\";
        private const string PcapngExt = "pcapng";

        public override bool DirsVisible
        {
            get { return false; }
        }

        public virtual bool DeleteMenuVisible
        {
            get { return false; }
        }

        public virtual bool UploadMenuVisible
        {
            get { return false; }
        }

        public virtual bool RenameMenuVisible
        {
            get { return false; }
        }

        protected override void OnUpdate()
        {
            _term = MainViewModel.Instance.TerminalBase;
            SelectedDir = new FileViewModel(null, NetLogPath)
            {
                IsExpanded = true,
                FilterFileNameFunc = FilterFileNameFunc
            };
        }

        private bool FilterFileNameFunc(string fileName)
        {
            // Exact, case-sensitive match against the extension returned by GetExt.
            return String.Equals(FileViewModel.GetExt(fileName), PcapngExt);
        }
    }
}
