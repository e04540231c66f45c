/*
 * Nested helper types for the protections view: fixed column positions for the inputs grid, and
 * small item classes that pair display text with a value for list controls. PhysOutputVM wraps an
 * optional physical output and reads its name once when built.
 */
#region using

using System.Drawing.Design;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGWpfPresentation;
using Melrevio.UUtils;

using WeifenLuo.WinFormsUI.Docking;

#endregion

namespace Melrevio.CZGForms
{
	public partial class ProtectsView2 : CzgDocumentView2
	{
		#region ProtectInputsGridColumnIndexes

		/// <summary>
		/// The inputs grid has the input name in column 0 and its binding in column 1.
		/// </summary>
		private static class ProtectInputsGridColumnIndexes
		{
			public const int InputName = 0;

			public const int InputBinding = 1;
		}

		#endregion

		#region ProtectEnableLogicSignalComboBoxItem

		private class ProtectEnableLogicSignalComboBoxItem
		{
			public string Title
			{
				get;
				set;
			}

			public CzgImos2 Value
			{
				get;
				set;
			}
		}

		#endregion

		#region ComboBoxItemModel

		private class ComboBoxItemModel
		{
			/// <summary>
			/// Display and Value can only be set here, so an item cannot change after it is
			/// created.
			/// </summary>
			public ComboBoxItemModel(string display, object value)
			{
				Display = display;
				Value = value;
			}

			public string Display
			{
				get;
				private set;
			}

			public object Value
			{
				get;
				private set;
			}
		}

		#endregion

		#region PhysOutputVM

		private class PhysOutputVM
		{
			public PhysOutputVM(IPhysicalValue output = null)
			{
				// With no output, Name becomes an empty string rather than null. The name is read
				// only at construction, so a later rename of the output does not update Name.
				Name = output != null ? output.Name : string.Empty;
				Output = output;
			}

			public string Name
			{
				get;
				private set;
			}

			public IPhysicalValue Output
			{
				get;
				private set;
			}
		}

		#endregion
	}
}
