/*
 * Exposes the base document's configuration as a CZGConfig and passes it to static editor methods
 * on three form classes.
 */
namespace Melrevio.CZGForms
{
	using System.Windows.Forms;
	using Melrevio.CZGLib.CZG;
	using Melrevio.MnemoArt;
	using Melrevio.Comtrade;

	public class CzgDocument : CzgDocumentBase
	{
		public CZGConfig CzgConfig {
			// This direct cast throws InvalidCastException if the base class holds a configuration
			// of another type.
			get {return (CZGConfig)base.CzgConfig;}
		}

		public CzgDocument(ICzgDocumentHostApplication czgApplication) : base(czgApplication)
		{
		}
		
		public void ExecuteCzgConfigDiagnosticBitsEditor() {
			BlocksForm.ExecuteDiagnosticBitsEditor(CzgConfig);
		}
		
		public void ExecuteCzgConfigCallIzmEditor() {
			CZGProtectsForm.ExecutCallIzmEditor(CzgConfig);
		}

		public void ExecuteCzgConfigImosListEditor() {
			CZGMatrixForm.ExecuteImosListEditor(CzgConfig);
		}

	}
}
