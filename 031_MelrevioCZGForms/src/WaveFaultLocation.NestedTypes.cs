using System.Drawing;

namespace Melrevio.CZGForms
{
	/// <summary>
	/// Настройки определителя места повреждения
	/// </summary>
	public partial class WaveFaultLocation : CzgDocumentViewBase
	{
		private static readonly Color ChangedCellForeColor = Color.Red ;

		#region Nested Classes
		public class ComboBoxItemModel
		{
			public  string Display { get; private set; }
			public object Value { get; private set; }
			public ComboBoxItemModel(string display, object value)
			{
				Display = display;
				Value = value;
			}
		}

		private struct TitledValue
		{
			public object Value { get; set; }
			public string Title { get; set; }
			public TitledValue(object value, string title)
				: this()
			{
				Value = value;
				Title = title;
			}

			public override bool Equals(object obj)
			{
				// Equality ignores Title and compares Value with object.Equals, so two separately
				// boxed equal numbers are equal.
				return obj is TitledValue ? object.Equals(Value, ((TitledValue)obj).Value) : false;
			}

			public override int GetHashCode()
			{
				// Value must be non-null whenever this struct is hashed.
				return Value.GetHashCode();
			}
		}
		#endregion
	}
}
