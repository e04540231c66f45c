/*
 * Base dialog for editing a LogicSchemeObject. Subclasses register property names, and each
 * registered public string property is copied into the text box named after it when
 * LogicSchemeElement is assigned. The values are copied back when the form closes with OK. Closing
 * with OK first calls ValidateProperties, and a non-empty message cancels the close with nothing
 * saved. Subclasses extend loading, saving and validation by overriding the three virtual methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;
using Syrotec.AltFXtension;
using System.Reflection;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public class ElementPropertiesViewBase : BaseElementLabelsPropertiesForm, ILogicSchemeElementPropertiesView
    {
        private readonly List<string> _registredPropertyNames = new List<string>();
        private LogicSchemeObject _element;
        public LogicSchemeObject LogicSchemeElement
        {
            get { return _element; }
            set
            {
                // Loading runs inside the setter, so property names must be registered before the
                // element is assigned.
                _element = value;
                LoadElementProperties(_element);
            }
        }

        /// <summary>
        /// Валидация полей форму перед закрытием, если необходимо отменить закрытие формы следует установить <see cref="FormClosingEventArgs.Cancel"/> в true
        /// </summary>
        /// <param name="e">аргументы события</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // Any result other than OK closes without validating or saving; the validation message
            // itself is not shown here.
            if (DialogResult != DialogResult.OK)
                return;

            var errorMsg = ValidateProperties();
            if (errorMsg.IsNotEmpty())
            {
                e.Cancel = true;
                return;
            }

            SaveElementProperties(_element);
        }

        /// <summary>
        /// Загружает свойства
        /// </summary>
        /// <param name="element">элемент</param>
        protected virtual void LoadElementProperties(LogicSchemeObject element)
        {
            LoadRegistredProperties();
        }

        private void LoadRegistredProperties()
        {
            Type type = _element.GetType();
            foreach (string registredPropertyName in _registredPropertyNames)
            {
                PropertyInfo propertyInfo = type.GetProperty(registredPropertyName);
                if (propertyInfo == null || propertyInfo.PropertyType != typeof(string))
                    continue;
                // The whole property name is lower-cased before the suffix, so "ShortName" maps to
                // "shortnameTextBox", and the match is ordinal, so the text box name must use
                // exactly that case. Properties that are missing or not of type string, and names
                // with no matching box, are skipped.
                string textBoxName = registredPropertyName.ToLower() + "TextBox";
                TextBox textBox = GetTextBoxByName(textBoxName);
                if (textBox != null)
                    textBox.Text = (string) propertyInfo.GetValue(_element, null);
            }
        }

        /// <summary>
        /// Сохраняет значения свойств
        /// </summary>
        /// <param name="element">элемент</param>
        protected virtual void SaveElementProperties(LogicSchemeObject element)
        {
            SaveRegistredProperties();
        }

        private void SaveRegistredProperties()
        {
            Type type = _element.GetType();
            foreach (string registredPropertyName in _registredPropertyNames)
            {
                PropertyInfo propertyInfo = type.GetProperty(registredPropertyName);
                if (propertyInfo == null || propertyInfo.PropertyType != typeof(string))
                    continue;
                string textBoxName = registredPropertyName.ToLower() + "TextBox";
                TextBox textBox = GetTextBoxByName(textBoxName);
                propertyInfo.SetValue(_element, textBox.Text, null);
            }
        }

        /// <summary>
        /// Валидация полей формы
        /// </summary>
        /// <returns>Сообщение о неправильном вводе или <c>null</c>, если ошибок нет.</returns>
        protected virtual string ValidateProperties()
        {
            return null;
        }

        /// <summary>
        /// Регистрация полей формы
        /// </summary>
        protected void RegisterElementProperties(params string[] propertyNames)
        {
            // Duplicates are kept, so a name registered twice is loaded and saved twice.
            _registredPropertyNames.AddRange(propertyNames);
        }

        private TextBox GetTextBoxByName(string textBoxName)
        {
            // Takes the first match of a depth-first walk over the control tree.
            return GetAllTextBoxesInControl(this).FirstOrDefault(x => String.CompareOrdinal(x.Name, textBoxName) == 0);
        }

        private static IEnumerable<TextBox> GetAllTextBoxesInControl(Control parent)
        {
            var textBox = parent as TextBox;
            // Recursion stops at a TextBox, so controls inside a text box are not searched.
            return textBox == null ? parent.Controls.OfType<Control>().SelectMany(GetAllTextBoxesInControl) : new[] { textBox };
        }

        DialogResult ILogicSchemeElementPropertiesView.ShowDialog()
        {
            // Lets callers that hold only the interface show the form modally through
            // Form.ShowDialog.
            return ShowDialog();
        }
    }
}
