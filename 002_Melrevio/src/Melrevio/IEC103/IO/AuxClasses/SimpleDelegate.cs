namespace Melrevio.IEC103.IO.AuxClasses
{
	/// <summary>
	/// Простой делегат без параметров.
	/// </summary>
	public delegate void SimpleDelegate();
}
