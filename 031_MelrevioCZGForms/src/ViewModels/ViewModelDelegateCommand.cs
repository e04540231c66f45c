/*
 * A command whose enabled state and actions come from settable delegates. Each Execute overload
 * calls its own delegate and does nothing when that delegate is null.
 */
using System;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// Класс для обработки комманд View
    /// </summary>
    public class ViewModelDelegateCommand : IViewModelCommand
    {
        public Func<bool> EnabledDelegate { get; set; }
        public Action ExecuteDelegate { get; set; }

        public Action<object> ExecuteDelegateParam { get; set; }

        public bool Enabled
        { 
            // With no EnabledDelegate set, the command counts as enabled.
            get { return EnabledDelegate == null || EnabledDelegate(); }
        }

        public void Execute()
        {
            if (ExecuteDelegate != null) 
                ExecuteDelegate();
        }

		public void Execute(object param)
		{
			if (ExecuteDelegateParam != null)
				ExecuteDelegateParam(param);
		}
    }
}
