using System;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGGenerator
{
    public partial class MainForm
    {
        private void actEnableFlexLogic_Execute(object sender, EventArgs e)
        {
            // Flex logic is switched on or off as an undoable change of the configuration.
            var config = (CzgConfig2)ActiveDocument.CzgConfig;
            ExecuteCommand(() => config.UseFlexLogic = !config.UseFlexLogic, actEnableFlexLogic.Text);
            UpdateFlexLogicControls();
        }

        private void actEnableFlexLogic_Update(object sender, EventArgs e)
        {
            actEnableFlexLogic.Enabled = ActiveDocument?.CzgConfig is CzgConfig2;
        }

        private void actEnableHardLogic_Execute(object sender, EventArgs e)
        {
            // Editing of the fixed (hard) logic is switched on or off; the button turns red while it is on.
            var project = ((CzgConfig2)ActiveDocument.CzgConfig).Project;
            ExecuteCommand(() => project.EditHardLogic = !project.EditHardLogic, actEnableHardLogic.Text);
            UpdateUserCommandsAvailability();
        }

        private void actOnOffbackup_Execute(object sender, EventArgs e)
        {
            // Turns the document's undo/redo history on or off.
            var manager = ActiveDocument.CzgCommandManager;
            manager.UndoRedoEnabled = !manager.UndoRedoEnabled;
            actOnOffbackup.Checked = manager.UndoRedoEnabled;
        }

        private void actOnOffbackup_Update(object sender, EventArgs e)
        {
            actOnOffbackup.Enabled = ActiveDocument?.CzgCommandManager != null;
        }
    }
}
