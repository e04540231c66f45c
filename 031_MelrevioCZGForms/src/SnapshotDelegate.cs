namespace Melrevio.CZGForms
{
	/// <summary>
	/// Делегат на метод создания снимка.
	/// </summary>
	public delegate void SnapshotDelegate();
}
