/*
 * Lists the document views this class knows and the form types that show them. BlocksView alone is
 * a ViewType that also carries a localized caption; every other property returns a bare Type. Each
 * property is recomputed on every read, so BlocksView yields a new ViewType each time.
 */
using Melrevio.CZGForms.Views;
using Melrevio.CZGForms.Properties;
using System;
using Melrevio.CZGWpfPresentation.Views;

namespace Melrevio.CZGForms
{
	public class CzgDocumentViewTypes
	{
		public static ViewType BlocksView => ViewType.For<BlocksForm>().WithName(Resources.CzgDocumentViewTypes_BlocksView_Блоки);

		public static Type ChainsView => typeof(AnalogInputsForm);
		public static Type ProtectsView => typeof(CZGProtectsForm);
		public static Type ArmProtectsView => typeof(ARMProtectsForm);
		public static Type MatrixView => typeof(CZGMatrixForm);
		public static Type MatrixOffView => typeof(CZGMatrixOffForm);
		public static Type RegistratorView => typeof(CZGRegistratorForm);
		public static Type OscillographyView => typeof(CZGOscillographyForm);
		public static Type ReceptCircuitsView => typeof(CzgReceptCircuitsForm);
		public static Type ArmVectorsView => typeof(ARMVectorsForm);
		public static Type ADCChannelsView => typeof(CZGADCChannelsForm);
		public static Type CZGConfigPropertiesView => typeof(CZGConfigPropertiesForm);
		public static Type DTListView => typeof(CZGDTListForm);
		public static Type SwitchResourceView => typeof(SwitchResourceForm);
		public static Type ProgramLiningsView => typeof(ProgramLiningsForm);
		/// <summary>
		/// typeof resolves its argument only as a type, so the names used here refer to the view
		/// classes and not to the properties of the same name.
		/// </summary>
		public static Type AnalogInputTerminalsView => typeof(AnalogInputTerminalsView);
		public static Type ShkafDigitalOutputsView => typeof(DigitalCabinetOutputsView);
		public static Type ShkafDigitalInputsView => typeof(DigitalCabinetInputsView);
		/// <summary>
		/// LogicViewType and LogicViewFPType both return LogicViewForm, so a caller comparing these
		/// two values cannot tell them apart.
		/// </summary>
		public static Type LogicViewType => typeof(LogicViewForm);
		public static Type LogicViewFPType => typeof(LogicViewForm);
		public static Type LogicViewPCType => typeof(LogicViewCP);
        public static Type RegistratorPcapView => typeof(RegistratorPcap);
    }
}
