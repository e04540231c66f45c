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
	}
}
