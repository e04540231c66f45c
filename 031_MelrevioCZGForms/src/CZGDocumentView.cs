using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGForms.Commands;

namespace Melrevio.CZGForms
{	
	/// <summary>
	/// View for first-generation documents. It exposes the configuration as CZGConfig.
	/// </summary>
	public class CZGDocumentView : CzgDocumentViewBase
	{
		#region Constructors

        public CZGDocumentView()
		{		
		}
		#endregion

		#region ConfigProperties

        /// <summary>
        /// Возвращает текущую конфигурацию базы устройств, ассоциированную с данным документом.
        /// </summary>
        public new CZGConfig CZGConfig
        {
            // The cast throws InvalidCastException if the base configuration is not a CZGConfig.
            get { return (CZGConfig)base.CZGConfig; }
        }

		#endregion
	}
}
