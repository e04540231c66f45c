/*
 * Holds static lookup data for the settings view.
 */
namespace Melrevio.CZGForms
{
	using System.Windows.Forms;

	public partial class CzgConfigSettingsView2 : CzgDocumentView2
	{
		/// <summary>
		/// Typed as object[] so the "none" string can precede the ascending integer values.
		/// </summary>
		static readonly object[] VoltageClass = new object[] {"none", 6, 10, 15, 20, 35, 60, 110, 220, 330, 400, 500, 750, 1150};
		static readonly char[] InvalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
		
	}
}
