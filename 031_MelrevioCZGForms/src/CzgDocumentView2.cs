using System;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.CZGForms
{	
	/// <summary>
	/// View for CzgDocument2. It narrows the configuration and the document to their
	/// second-generation types.
	/// </summary>
	public class CzgDocumentView2 : CzgDocumentViewBase
	{
		#region Constructors

        public CzgDocumentView2()
		{		
		}
		#endregion

		#region ConfigProperties

		/// <summary>
        /// Возвращает текущую конфигурацию базы устройств, ассоциированную с данным документом.
        /// </summary>
        public new CzgConfig2 CZGConfig
        {
            // The cast assumes the view belongs to a second-generation document. Any other
            // configuration throws InvalidCastException.
            get { return (CzgConfig2)base.CZGConfig; }
        }

        public new CzgDocument2 CzgDocument
        {
            // The same cast rule applies to the document.
            get { return (CzgDocument2)base.CzgDocument; }
        }

        #endregion

        /// <summary>
        /// Перевод уставки в индивидуальную (своё значение в каждой группе уставок конфигурации)
        /// или общую (одно значение, значение активной группы).
        /// </summary>
        protected void ApplySettings<T>(CZGParameter<T> param, SettingsCommand command)
        {
            param.ValuesCount = command == SettingsCommand.Individual ? CZGConfig.SettingsGroupCount : 1;
        }

        /// <summary>
        /// Выбор источника значения уставки: индивидуальные значения в каждой группе уставок (Да) или одно общее
        /// значение для всех групп (Нет). Возвращает null при отказе, иначе true, если значения не изменились, и false,
        /// если уставка переведена (сетка должна перечитать значение). predicate решает, можно ли сделать значение общим;
        /// android вызывается, когда уставка стала общей. secondParam (например, номинальное значение) переводится вместе с param.
        /// transformation и signal служат только для показа и здесь не нужны.
        /// </summary>
        protected object SourсeSettingsExecute(ICzgParameter param, Func<ICzgParameter, bool> predicate = null, bool individualAllowed = true,
            object transformation = null, object signal = null, ICzgParameter secondParam = null, Action android = null)
        {
            if (param == null) return null;
            var answer = MessageBox.Show("Задать уставку индивидуально для каждой группы уставок (Да) или общей для всех групп (Нет)?",
                ViewName, individualAllowed ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Cancel) return null;
            var command = answer == DialogResult.Yes ? SettingsCommand.Individual : SettingsCommand.General;
            if (command == SettingsCommand.General && predicate != null && !predicate(param)) return true;
            var count = command == SettingsCommand.Individual ? CZGConfig.SettingsGroupCount : 1;
            var changed = false;
            foreach (var p in new[] { param, secondParam }.Where(p => p != null))
            {
                var valuesCount = p.GetType().GetProperty("ValuesCount");
                if (valuesCount == null || (int)valuesCount.GetValue(p) == count) continue;
                valuesCount.SetValue(p, count);
                changed = true;
            }
            if (command == SettingsCommand.General) android?.Invoke();
            return !changed;
        }
	}
}
