/*
 * Defines two event argument types, one carrying a functional block element with a dock panel and
 * one carrying a collection of scheme elements. It also adds two nested enums to the partial
 * editor form: search modes and keyboard accelerators. The argument types only hold the values
 * passed to their constructors.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.Common;
using LogicEditor.Graph.LogicElements;
using NLog;
using WeifenLuo.WinFormsUI.Docking;

namespace LogicEditor
{
    #region Event args' classes

    /// <summary>
    /// Список аргументов для события открытия окон функциональных блоков
    /// </summary>
    public class OpenFuncBlockPropsWindowsEventArgs : EventArgs
    {
        /// <summary>
        /// Both properties have public setters, so a handler can replace the element or window
        /// after construction.
        /// </summary>
        public FunctionalBlockElement Element { get; set; }
        public DockPanel ContentWindow { get; set; }

        public OpenFuncBlockPropsWindowsEventArgs(FunctionalBlockElement element, DockPanel contentWindow)
        {
            Element = element;
            ContentWindow = contentWindow;
        }
    }

    /// <summary>
    /// Список аргументов для события вызова редактирования пользовательского элемента
    /// </summary>
    public class EditUserElementSettingsEventArgs : EventArgs
    {
        public IEnumerable<LogicSchemeElement> Elements { get; set; }

        /// <summary>
        /// The constructor does no null check and stores the sequence reference as given.
        /// </summary>
        public EditUserElementSettingsEventArgs(IEnumerable<LogicSchemeElement> elements)
        {
            Elements = elements;
        }
    }

    #endregion

    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {

        public enum SearchMode
        {
            SearchByElement = 0,
            /// <summary>
            /// This member and the next take the implicit values 1 and 2, following the explicit 0
            /// above.
            /// </summary>
            SearchByLabel,
            SearchByNotConnectedInputs
        }
        private enum Accelerators
        {
            /// <summary>
            /// Не определено
            /// </summary>
            Unspecified = 0,
            /// <summary>
            /// Ctrl+F - искать
            /// </summary>
            Find = 1,
        }

    }
}
