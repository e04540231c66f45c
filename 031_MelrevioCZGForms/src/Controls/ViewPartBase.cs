/*
 * A base user control for editor views that change the model through commands. ExecuteCommand
 * sends a command through CzgCommandManager when one is assigned, and otherwise runs it directly.
 * The string overloads either wrap an Action in a CzgCommand or return a CzgCommandBuilder, named
 * with the given text, that executes through the same path. UpdateView does nothing here, and
 * derived views override it to refresh their display.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Controls
{
    public class ViewPartBase : UserControl
    {
        private IContainer components = null;


        public ViewPartBase()
        {
            InitializeComponent();
        }

        public CzgCommandManager CzgCommandManager { get; set; }

        public virtual void UpdateView()
        {
            // do nothing;
        }

        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            // Without a manager the command still runs, through its own Execute.
            if (CzgCommandManager != null)
                CzgCommandManager.Execute(czgCommand);
            else
                czgCommand.Execute();
        }

        protected void ExecuteCommand(string commandName, Action executeAction)
        {
            ExecuteCommand(CreateCommand(commandName, executeAction));
        }

        protected static CzgCommand CreateCommand(string commandName, Action executeAction)
        {
            return new CzgCommand(commandName, executeAction);
        }

        protected CzgCommandBuilder ExecuteCommand(string name)
        {
            return new CzgCommandBuilder(ExecuteCommand).Name(name);
        }

        protected CzgCommandBuilder ExecuteCommand(string commandNameFormat, params object[] args)
        {
            // The name is formatted with the current culture before the builder is created.
            return ExecuteCommand(string.Format(CultureInfo.CurrentCulture, commandNameFormat, args));
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }


        #endregion
    }
}
