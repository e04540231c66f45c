/*
 * Catalogues the views a document can open and the form types behind them. Each property returns
 * either a bare form Type or a ViewType that pairs a form type with a localized caption through
 * ViewType.For<T>().WithName. Several forms appear both ways under different property names: the
 * IEC 61850 outgoing and incoming GOOSE, report-block, data-set and node views, and the CID model
 * editor. A caller picks whichever kind its lookup needs. Every ViewType property is
 * expression-bodied, so each read builds a new instance rather than returning a shared one.
 */
using System;
using Melrevio.CZGForms.Views;
using Melrevio.CZGForms.Views.SettelemsCycle;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGWpfPresentation.Views;

namespace Melrevio.CZGForms
{
    public static class CzgDocumentViewTypes2
    {
        /// <summary>
        /// The generic argument is written with its full namespace, so it names the startup view in
        /// Melrevio.CZGWpfPresentation.Views. The caption comes from this project's Resources.
        /// </summary>
        public static ViewType CzgProjectStartupView =>
            ViewType.For<Melrevio.CZGWpfPresentation.Views.CzgProjectStartupView>().WithName(Resources.CzgDocumentViewTypes2_CzgProjectStartupView_О_проекте);
        public static ViewType BlocksView =>
            ViewType.For<BlocksView2>().WithName(Resources.CzgDocumentViewTypes2_BlocksView_Блоки);
        public static ViewType ChainsView =>
            ViewType.For<ChainsView2>().WithName(Resources.CzgDocumentViewTypes2_ChainsView_Аналоговые_входы);
        public static ViewType ArmChainsView =>
            ViewType.For<ARMVectorsForm2>().WithName(Resources.CzgDocumentViewTypes2_ArmChainsView_Векторы);
        public static ViewType MatrixView =>
            ViewType.For<MatrixView2>().WithName(Resources.CzgDocumentViewTypes2_MatrixView_Матрица_выходных_цепей);
        /// <summary>
        /// typeof and generic arguments accept only types, so a property named the same as its view
        /// class still resolves to the class.
        /// </summary>
        public static Type IndicationMatrixView => typeof(IndicationMatrixView);

        public static Type ProtectsView => typeof(ProtectsView2);
        public static ViewType ArmProtectsView =>
            ViewType.For<ARMProtectsView2>().WithName(Resources.CzgDocumentViewTypes2_ArmProtectsView_Защиты);
        public static Type RegistratorView => typeof(RegistratorView2);
        public static Type RegistratorParameters => typeof(RegistratorParameters);
        public static Type OscillographyView => typeof(OscillographyView2);
        public static Type HdrView => typeof(HdrView2);
        public static Type InfView => typeof(InfView2);
        public static Type SettlementCycleSettingsView => typeof(SettlementCycleSettingsView);
        public static Type TerminalSettingsView => typeof(TerminalSettingsView2);
        public static Type AsuSettingsView => typeof(AsuSettingsView2);
        /// <summary>
        /// The property name and the returned type differ here: CZGConfigPropertiesView returns
        /// CzgConfigSettingsView2.
        /// </summary>
        public static Type CZGConfigPropertiesView => typeof(CzgConfigSettingsView2);
        public static Type ReceptCircuitsView => typeof(ReceptCircuitsView2);
        public static Type ImosView => typeof(ImosView2);

        /// <summary>
        /// Separate editor types are kept for the FP and CP variants.
        /// </summary>
        public static Type LogicElementsEditorFP => typeof(LogicElementsEditorFP);
        public static Type LogicElementsEditorCP => typeof(LogicElementsEditorCP);

        public static Type ShkafDigitalOutputsView => typeof(ShkafOutputsView2);
        public static Type AnalogInputTerminalsView => typeof(AnalogInputTerminalsView2);

        public static Type MatrixOffView => typeof(OffMatrixView2);

        public static Type MnemoSchemeView => typeof(MnemoSchemeView);

        public static Type MnemoDialogsView => typeof(MnemoDialogsView);

        public static Type CalculatedMeasuringsView => typeof(CalculatedMeasuringsView);

        /// <summary>
        /// This entry is kept beside CalculatedMeasuringsView and returns its own distinct type.
        /// </summary>
        public static Type CalculatedMeasuringsView_4_5_0_3 => typeof(CalculatedMeasuringsView_4_5_0_3);

        public static Type VirtualInputsMappingForm => typeof(VirtualInputsMappingForm);

        public static Type CalculatedMeasuringsSettingsForm => typeof(CalculatedMeasuringSettingsForm);

        public static Type UpaskSettingsForm => typeof(UPASKSettingsForm);

        public static Type ElectronicKeysControlsView => typeof(ElectronicKeysControlView);

        public static Type UserDataView => typeof(UserDataForm);

        /// <summary>
        /// Each of the three logic view properties returns a different type: LogicView2,
        /// LogicViewFP and LogicViewCP.
        /// </summary>
        public static Type LogicViewType => typeof(LogicView2);

        public static Type LogicViewTypeFP => typeof(LogicViewFP);

        public static Type LogicViewTypeCP => typeof(LogicViewCP);

        public static Type LogicInputSignalsType => typeof(SlowLogicInputsForm);

        public static Type LogicOutputSignalsType => typeof(SlowLogicOutputsForm);

        public static Type OperationalControlSettingsFormType => typeof(OperationalControlSettingsForm);

        /// <summary>
        /// These five Type entries point to the same view classes that the ViewType properties
        /// further down wrap with captions.
        /// </summary>
        public static Type Iec61850OutGooseSettings => typeof(Iec61850OutGooseSettingsView);
        public static Type Iec61850InGooseSettings => typeof(Iec61850InGooseSettingsView);
        public static Type Iec61850ReportBlock => typeof(Iec61850ReportBlockView);
        public static Type Iec61850DataSet => typeof(Iec61850DataSetView);
        public static Type Iec61850Nodes => typeof(Iec61850NodesView);
        public static Type CidModelEditor => typeof(CidModelEditorForm);

        /// <summary>
        /// This returns a Type, whereas CzgProjectStartupView above returns a captioned ViewType.
        /// </summary>
        public static Type CzgStartupView => typeof(CzgProjectStartupView);
        /// <summary>
        /// RegistratorPcapView and SwitchResourceView return the same types as the same-named
        /// properties in CzgDocumentViewTypes.
        /// </summary>
        public static Type RegistratorPcapView => typeof(RegistratorPcap);

        public static Type ESwitchKeys => typeof(ESwitchKeysForm);
        public static ViewType IndicationMeasuringsView =>
            ViewType.For<IndicationMeasuringsView>().WithName(Resources.CzgDocumentViewTypes2_IndicationMeasuringsView_Display_Output);
        public static Type SwitchResourceView => typeof(SwitchResourceForm);

        /// <summary>
        /// Each of these captioned entries wraps a view class that also has a bare Type entry above
        /// under a name without the View suffix.
        /// </summary>
        public static ViewType Iec61850OutGooseSettingsView =>
            ViewType.For<Iec61850OutGooseSettingsView>().WithName(Resources.CzgDocumentViewTypes2_Iec61850OutGooseSettingsView_Исходящие_GOOSE);
        public static ViewType Iec61850InGooseSettingsView =>
            ViewType.For<Iec61850InGooseSettingsView>().WithName(Resources.CzgDocumentViewTypes2_Iec61850InGooseSettingsView_Входящие_GOOSE);
        public static ViewType Iec61850ReportBlockView =>
            ViewType.For<Iec61850ReportBlockView>().WithName(Resources.CzgDocumentViewTypes2_Iec61850ReportBlockView_Блоки_отчётов);
        public static ViewType Iec61850DataSetView =>
            ViewType.For<Iec61850DataSetView>().WithName(Resources.CzgDocumentViewTypes2_Iec61850DataSetView_Наборы_данных);
        public static ViewType Iec61850NodesView =>
            ViewType.For<Iec61850NodesView>().WithName(Resources.CzgDocumentViewTypes2_Iec61850NodesView_Дополнительные_узлы);
        public static ViewType MMSClientSettingsFormType =>
            ViewType.For<MMSClientSettingsForm>().WithName(Resources.CzgDocumentViewTypes2_MMSClientSettingsFormType_MMS_клиент);
        /// <summary>
        /// The property and the generic argument share the name CidModelEditorForm; in the type
        /// argument it resolves to the form class.
        /// </summary>
        public static ViewType CidModelEditorForm => 
            ViewType.For<CidModelEditorForm>().WithName(Resources.CzgDocumentViewTypesDataModel);
        public static Type ModbusClientsView => typeof(ModbusClientsView);

            public static Type SwitchControlsView => typeof(SwitchControlForm);

        public static ViewType SystemEventsView =>
            ViewType.For<SystemEventsView>().WithName(Resources.CzgDocumentViewTypes2_SystemEventsView_Title);

        /// <summary>
        /// The generic type is VariablesTableView, and its caption comes from the Iec103MasterTitle
        /// resource.
        /// </summary>
        public static ViewType VariableTableView => 
            ViewType.For<VariablesTableView>().WithName(Resources.Iec103MasterTitle);

        public static Type DifferenceSettingsView => typeof(DifferenceSettingsView);

        public static Type ControlPermissionView => typeof(ControlPermissionForm);

        public static Type DDTSensorsView => typeof(DDTSensorsView);

        public static Type WaveFaultLocation => typeof(WaveFaultLocation);

        /// <summary>
        /// This caption is read from the CZGLib project's Resources, not from this project's
        /// Resources.
        /// </summary>
        public static ViewType SVInputsView => ViewType.For<SVInputsView>().WithName(Melrevio.CZGLib.Properties.Resources.CzgDocumentViewTypes2_Incoming_SV);

        public static Type ElectricityMeter => typeof(ElectricityMetering);
        /// <summary>
        /// The telealarm entry returns TelealarmSignalFormBase, while the telemetry entry returns
        /// TelemetrySignalForm.
        /// </summary>
        public static Type TelealarmSignalView => typeof(TelealarmSignalFormBase);
        public static Type TelemetrySignalView => typeof(TelemetrySignalForm);
        public static Type DigitalProcessSettingsForm => typeof(DigitalProcessSettingsForm);
        public static Type LineInterfaceForm => typeof(LineInterfaceSettingsForm);
        public static Type MeasurementLoggerForm => typeof(MeasurementLoggerForm);

        public static Type ProtocolIec104ClientView => typeof(ProtocolIec104ClientView);

        /// <summary>
        /// This is qualified so the name binds to the Iec104ServerView in Melrevio.CZGForms.Views.
        /// </summary>
        public static Type Iec60870_5_104Server => typeof(Melrevio.CZGForms.Views.Iec104ServerView);

        // Named by 022's project tree builder (SBN editions only).
        public static Type FunctionIndexSettingsView => typeof(FunctionIndexSettingsView);
    }
}
