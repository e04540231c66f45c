namespace Cfg.Properties
{
	public partial class Resources
	{
		public static string TerminalModeRequired_
		{
			get
			{
				return ResourceManager.GetString("TerminalModeRequired_", resourceCulture);
			}
		}
		
		public static string TerminalNotLapnu
		{
			get
			{
				return ResourceManager.GetString("TerminalNotLapnu", resourceCulture);
			}
		}
		
		public static string TerminalNumber
		{
			get
			{
				return ResourceManager.GetString("TerminalNumber", resourceCulture);
			}
		}
		
		public static string TerminalParameters
		{
			get
			{
				return ResourceManager.GetString("TerminalParameters", resourceCulture);
			}
		}
		
		public static string TerminalParamsViewModel_SecurityParams
		{
			get
			{
				return ResourceManager.GetString("TerminalParamsViewModel_SecurityParams", resourceCulture);
			}
		}
		
		public static string Terminals
		{
			get
			{
				return ResourceManager.GetString("Terminals", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_GenerateReport2_BoardTemp
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_GenerateReport2_BoardTemp", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_GenerateReport2_CFFree
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_GenerateReport2_CFFree", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_GenerateReport2_CFSize
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_GenerateReport2_CFSize", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_GenerateReport2_CPUTemp
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_GenerateReport2_CPUTemp", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_GenerateReport2_FileinfoReport
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_GenerateReport2_FileinfoReport", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_GenerateReport2_MemFree
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_GenerateReport2_MemFree", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_GenerateReport2_MemSize
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_GenerateReport2_MemSize", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_GenerateReport2_StructVersion
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_GenerateReport2_StructVersion", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_GenerateReport2_TurnOffTime
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_GenerateReport2_TurnOffTime", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_GenerateReport2_TurnOntime
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_GenerateReport2_TurnOntime", resourceCulture);
			}
		}
		
		public static string TerminalSettingsTxtReportGenerator_ProgramAssemblyVersion
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsTxtReportGenerator_ProgramAssemblyVersion", resourceCulture);
			}
		}
		
		public static string TerminalSettingsValues
		{
			get
			{
				return ResourceManager.GetString("TerminalSettingsValues", resourceCulture);
			}
		}
		
		public static string TerminalSignals
		{
			get
			{
				return ResourceManager.GetString("TerminalSignals", resourceCulture);
			}
		}
		
		public static string TerminalSoftwareVersionIsNotSupported
		{
			get
			{
				return ResourceManager.GetString("TerminalSoftwareVersionIsNotSupported", resourceCulture);
			}
		}
		
		public static string TerminalsOptionsError
		{
			get
			{
				return ResourceManager.GetString("TerminalsOptionsError", resourceCulture);
			}
		}
		
		public static string TerminalState
		{
			get
			{
				return ResourceManager.GetString("TerminalState", resourceCulture);
			}
		}
		
		public static string TerminalStates
		{
			get
			{
				return ResourceManager.GetString("TerminalStates", resourceCulture);
			}
		}
		
		public static string TerminalWorkTime
		{
			get
			{
				return ResourceManager.GetString("TerminalWorkTime", resourceCulture);
			}
		}
		
		public static string TermInfo_GetFuncCodeCaption_AER
		{
			get
			{
				return ResourceManager.GetString("TermInfo_GetFuncCodeCaption_AER", resourceCulture);
			}
		}
		
		public static string TermInfo_GetFuncCodeCaption_BC
		{
			get
			{
				return ResourceManager.GetString("TermInfo_GetFuncCodeCaption_BC", resourceCulture);
			}
		}
		
		public static string TermInfo_GetFuncCodeCaption_ECS
		{
			get
			{
				return ResourceManager.GetString("TermInfo_GetFuncCodeCaption_ECS", resourceCulture);
			}
		}
		
		public static string TermInfo_GetFuncCodeCaption_ECS_LAPNU
		{
			get
			{
				return ResourceManager.GetString("TermInfo_GetFuncCodeCaption_ECS_LAPNU", resourceCulture);
			}
		}
		
		public static string TermInfo_GetFuncCodeCaption_RPA
		{
			get
			{
				return ResourceManager.GetString("TermInfo_GetFuncCodeCaption_RPA", resourceCulture);
			}
		}
		
		public static string TermInfo_GetFuncCodeCaption_RPA_6_35KV
		{
			get
			{
				return ResourceManager.GetString("TermInfo_GetFuncCodeCaption_RPA_6_35KV", resourceCulture);
			}
		}
		
		public static string TermRegGroups_DoubleBitTransmissionLogicSignals
		{
			get
			{
				return ResourceManager.GetString("TermRegGroups_DoubleBitTransmissionLogicSignals", resourceCulture);
			}
		}
		
		public static string TermRegGroups_IncomingGOOSEDiagnosticSignals
		{
			get
			{
				return ResourceManager.GetString("TermRegGroups_IncomingGOOSEDiagnosticSignals", resourceCulture);
			}
		}
		
		public static string TermRegGroups_SingleBitCPLogicsSignals
		{
			get
			{
				return ResourceManager.GetString("TermRegGroups_SingleBitCPLogicsSignals", resourceCulture);
			}
		}
		
		public static string TermRegGroups_Status_of_DDT1_sensors
		{
			get
			{
				return ResourceManager.GetString("TermRegGroups_Status_of_DDT1_sensors", resourceCulture);
			}
		}
		
		public static string TermRegGroups_Status_of_DDT2_sensors
		{
			get
			{
				return ResourceManager.GetString("TermRegGroups_Status_of_DDT2_sensors", resourceCulture);
			}
		}
		
		public static string Test
		{
			get
			{
				return ResourceManager.GetString("Test", resourceCulture);
			}
		}
		
		public static string TestBlockModeRequired
		{
			get
			{
				return ResourceManager.GetString("TestBlockModeRequired", resourceCulture);
			}
		}
		
		public static string Testing
		{
			get
			{
				return ResourceManager.GetString("Testing", resourceCulture);
			}
		}
		
		public static string TestingGoose
		{
			get
			{
				return ResourceManager.GetString("TestingGoose", resourceCulture);
			}
		}
		
		public static string TestingHfReceiver
		{
			get
			{
				return ResourceManager.GetString("TestingHfReceiver", resourceCulture);
			}
		}
		
		public static string TestingHfTransmitter
		{
			get
			{
				return ResourceManager.GetString("TestingHfTransmitter", resourceCulture);
			}
		}
		
		public static string TestingLogic_WriteSettingsToTerm
		{
			get
			{
				return ResourceManager.GetString("TestingLogic_WriteSettingsToTerm", resourceCulture);
			}
		}
		
		public static string TestingRelay
		{
			get
			{
				return ResourceManager.GetString("TestingRelay", resourceCulture);
			}
		}
		
		public static string TestingRelay_AttentiomMsg
		{
			get
			{
				return ResourceManager.GetString("TestingRelay_AttentiomMsg", resourceCulture);
			}
		}
		
		public static string TestingSv
		{
			get
			{
				return ResourceManager.GetString("TestingSv", resourceCulture);
			}
		}
		
		public static string TestLabelInWorkMode
		{
			get
			{
				return ResourceManager.GetString("TestLabelInWorkMode", resourceCulture);
			}
		}
		
		public static string TestLogic
		{
			get
			{
				return ResourceManager.GetString("TestLogic", resourceCulture);
			}
		}
		
		public static string TestMode
		{
			get
			{
				return ResourceManager.GetString("TestMode", resourceCulture);
			}
		}
		
		public static string TestModeDisabled
		{
			get
			{
				return ResourceManager.GetString("TestModeDisabled", resourceCulture);
			}
		}
		
		public static string TestModeSpace
		{
			get
			{
				return ResourceManager.GetString("TestModeSpace", resourceCulture);
			}
		}
		
		public static string TestPageViewModel__or_
		{
			get
			{
				return ResourceManager.GetString("TestPageViewModel__or_", resourceCulture);
			}
		}
		
		public static string TestRelay
		{
			get
			{
				return ResourceManager.GetString("TestRelay", resourceCulture);
			}
		}
		
		public static string Tests
		{
			get
			{
				return ResourceManager.GetString("Tests", resourceCulture);
			}
		}
		
		public static string TheAcceptableAgeOfOutdatedPackages
		{
			get
			{
				return ResourceManager.GetString("TheAcceptableAgeOfOutdatedPackages", resourceCulture);
			}
		}
		
		public static string TheCenterFrequency
		{
			get
			{
				return ResourceManager.GetString("TheCenterFrequency", resourceCulture);
			}
		}
		
		public static string TheConfigurationFileHasChangedClickOkToReloadTheConfiguration
		{
			get
			{
				return ResourceManager.GetString("TheConfigurationFileHasChangedClickOkToReloadTheConfiguration", resourceCulture);
			}
		}
		
		public static string TheConfigurationWillBeUpdatedFromTheTerminalAllChangesWillBeLost
		{
			get
			{
				return ResourceManager.GetString("TheConfigurationWillBeUpdatedFromTheTerminalAllChangesWillBeLost", resourceCulture);
			}
		}
		
		public static string TheGooseMessageSignalIsUsedInTheIncomingSignalMap
		{
			get
			{
				return ResourceManager.GetString("TheGooseMessageSignalIsUsedInTheIncomingSignalMap", resourceCulture);
			}
		}
		
		public static string TheGroupIsNotPermissinTo
		{
			get
			{
				return ResourceManager.GetString("TheGroupIsNotPermissinTo", resourceCulture);
			}
		}
		
		public static string TheMailClientIsNotConfigured
		{
			get
			{
				return ResourceManager.GetString("TheMailClientIsNotConfigured", resourceCulture);
			}
		}
		
		public static string ThemeBlueMenuItem
		{
			get
			{
				return ResourceManager.GetString("ThemeBlueMenuItem", resourceCulture);
			}
		}
		
		public static string ThemeButtonText
		{
			get
			{
				return ResourceManager.GetString("ThemeButtonText", resourceCulture);
			}
		}
		
		public static string ThemeButtonTooltip
		{
			get
			{
				return ResourceManager.GetString("ThemeButtonTooltip", resourceCulture);
			}
		}
		
		public static string ThemeDarkOneMenuItem
		{
			get
			{
				return ResourceManager.GetString("ThemeDarkOneMenuItem", resourceCulture);
			}
		}
		
		public static string ThemeDarkTwoMenuItem
		{
			get
			{
				return ResourceManager.GetString("ThemeDarkTwoMenuItem", resourceCulture);
			}
		}
		
		public static string ThemeGrayOneMenuItem
		{
			get
			{
				return ResourceManager.GetString("ThemeGrayOneMenuItem", resourceCulture);
			}
		}
		
		public static string ThemeGrayTwoMenuItem
		{
			get
			{
				return ResourceManager.GetString("ThemeGrayTwoMenuItem", resourceCulture);
			}
		}
		
		public static string ThemeLightMenuItem
		{
			get
			{
				return ResourceManager.GetString("ThemeLightMenuItem", resourceCulture);
			}
		}
		
		public static string TheNumberOfConfTheArchiveInShIni
		{
			get
			{
				return ResourceManager.GetString("TheNumberOfConfTheArchiveInShIni", resourceCulture);
			}
		}
		
		public static string TheNumberOfCountsPerPeriod
		{
			get
			{
				return ResourceManager.GetString("TheNumberOfCountsPerPeriod", resourceCulture);
			}
		}
		
		public static string TheNumberOfWordsMustBeGreaterThan0
		{
			get
			{
				return ResourceManager.GetString("TheNumberOfWordsMustBeGreaterThan0", resourceCulture);
			}
		}
		
		public static string TheOperationCompletedWithAnError
		{
			get
			{
				return ResourceManager.GetString("TheOperationCompletedWithAnError", resourceCulture);
			}
		}
		
		public static string ThePortMustBeAnIntegerNumberInTheRange
		{
			get
			{
				return ResourceManager.GetString("ThePortMustBeAnIntegerNumberInTheRange", resourceCulture);
			}
		}
		
		public static string TheRatingOfTheDriveCircuitForTheSensorMustBeNoLessThanTheBase
		{
			get
			{
				return ResourceManager.GetString("TheRatingOfTheDriveCircuitForTheSensorMustBeNoLessThanTheBase", resourceCulture);
			}
		}
		
		public static string ThereIsNoFileInTheArchive0
		{
			get
			{
				return ResourceManager.GetString("ThereIsNoFileInTheArchive0", resourceCulture);
			}
		}
		
		public static string ThereIsNoFlexibleLogicSchemaFileInTheArchive
		{
			get
			{
				return ResourceManager.GetString("ThereIsNoFlexibleLogicSchemaFileInTheArchive", resourceCulture);
			}
		}
		
		public static string ThereIsNoIec61850ModelFileInTheArchive0
		{
			get
			{
				return ResourceManager.GetString("ThereIsNoIec61850ModelFileInTheArchive0", resourceCulture);
			}
		}
		
		public static string ThereIsNoLogicFileInTheArchive0
		{
			get
			{
				return ResourceManager.GetString("ThereIsNoLogicFileInTheArchive0", resourceCulture);
			}
		}
		
		public static string ThereIsNoLogicSchemaFileInTheArchive0
		{
			get
			{
				return ResourceManager.GetString("ThereIsNoLogicSchemaFileInTheArchive0", resourceCulture);
			}
		}
		
		public static string ThereIsNoWayToExecuteACommand
		{
			get
			{
				return ResourceManager.GetString("ThereIsNoWayToExecuteACommand", resourceCulture);
			}
		}
		
		public static string TheRequestFailed
		{
			get
			{
				return ResourceManager.GetString("TheRequestFailed", resourceCulture);
			}
		}
		
		public static string TheRestOfTime
		{
			get
			{
				return ResourceManager.GetString("TheRestOfTime", resourceCulture);
			}
		}
		
		public static string TheSecondChainIsReducedToTheNominalValueOfTheFirst
		{
			get
			{
				return ResourceManager.GetString("TheSecondChainIsReducedToTheNominalValueOfTheFirst", resourceCulture);
			}
		}
		
		public static string TheSelectedFileIsEmpty
		{
			get
			{
				return ResourceManager.GetString("TheSelectedFileIsEmpty", resourceCulture);
			}
		}
		
		public static string TheSignal
		{
			get
			{
				return ResourceManager.GetString("TheSignal", resourceCulture);
			}
		}
		
		public static string TheSignalIsUsedSignalMap
		{
			get
			{
				return ResourceManager.GetString("TheSignalIsUsedSignalMap", resourceCulture);
			}
		}
		
		public static string TheSignOfDeterminingTheMomentOfInclusion
		{
			get
			{
				return ResourceManager.GetString("TheSignOfDeterminingTheMomentOfInclusion", resourceCulture);
			}
		}
		
		public static string TheTimeoutForWaitingCommand
		{
			get
			{
				return ResourceManager.GetString("TheTimeoutForWaitingCommand", resourceCulture);
			}
		}
		
		public static string TheValueIsNotADecNumber
		{
			get
			{
				return ResourceManager.GetString("TheValueIsNotADecNumber", resourceCulture);
			}
		}
		
		public static string TheValueIsNotAHexNumber
		{
			get
			{
				return ResourceManager.GetString("TheValueIsNotAHexNumber", resourceCulture);
			}
		}
		
		public static string TheValueIsNotInTheValidRange
		{
			get
			{
				return ResourceManager.GetString("TheValueIsNotInTheValidRange", resourceCulture);
			}
		}
		
		public static string TheValueIsNotInTheValidRange01
		{
			get
			{
				return ResourceManager.GetString("TheValueIsNotInTheValidRange01", resourceCulture);
			}
		}
		
		public static string TheValueIsNotMacAddress
		{
			get
			{
				return ResourceManager.GetString("TheValueIsNotMacAddress", resourceCulture);
			}
		}
		
		public static string TheValueMustBeAnInteger
		{
			get
			{
				return ResourceManager.GetString("TheValueMustBeAnInteger", resourceCulture);
			}
		}
		
		public static string TheValueMustBeInTheRange
		{
			get
			{
				return ResourceManager.GetString("TheValueMustBeInTheRange", resourceCulture);
			}
		}
		
		public static string TheValueMustBePositiveInteger
		{
			get
			{
				return ResourceManager.GetString("TheValueMustBePositiveInteger", resourceCulture);
			}
		}
		
		public static string ThisNameIsUsed
		{
			get
			{
				return ResourceManager.GetString("ThisNameIsUsed", resourceCulture);
			}
		}
		
		public static string ThresHoldDownErr
		{
			get
			{
				return ResourceManager.GetString("ThresHoldDownErr", resourceCulture);
			}
		}
		
		public static string ThresHoldDownWarn
		{
			get
			{
				return ResourceManager.GetString("ThresHoldDownWarn", resourceCulture);
			}
		}
		
		public static string ThresHoldUppErr
		{
			get
			{
				return ResourceManager.GetString("ThresHoldUppErr", resourceCulture);
			}
		}
		
		public static string ThresHoldUppWarn
		{
			get
			{
				return ResourceManager.GetString("ThresHoldUppWarn", resourceCulture);
			}
		}
		
		public static string Time
		{
			get
			{
				return ResourceManager.GetString("Time", resourceCulture);
			}
		}
		
		public static string TimeAfterCrash
		{
			get
			{
				return ResourceManager.GetString("TimeAfterCrash", resourceCulture);
			}
		}
		
		public static string TimeBeforeCrash
		{
			get
			{
				return ResourceManager.GetString("TimeBeforeCrash", resourceCulture);
			}
		}
		
		public static string TimeCorrectionEnabledName
		{
			get
			{
				return ResourceManager.GetString("TimeCorrectionEnabledName", resourceCulture);
			}
		}
		
		public static string TimeCorrectionName
		{
			get
			{
				return ResourceManager.GetString("TimeCorrectionName", resourceCulture);
			}
		}
		
		public static string TimeDashTime
		{
			get
			{
				return ResourceManager.GetString("TimeDashTime", resourceCulture);
			}
		}
		
		public static string TimeDelays
		{
			get
			{
				return ResourceManager.GetString("TimeDelays", resourceCulture);
			}
		}
		
		public static string TimeDelaysAndMonostableConstants
		{
			get
			{
				return ResourceManager.GetString("TimeDelaysAndMonostableConstants", resourceCulture);
			}
		}
		
		public static string TimeExitForCalibrationMode
		{
			get
			{
				return ResourceManager.GetString("TimeExitForCalibrationMode", resourceCulture);
			}
		}
		
		public static string TimeExitForChangeBlockMode
		{
			get
			{
				return ResourceManager.GetString("TimeExitForChangeBlockMode", resourceCulture);
			}
		}
		
		public static string TimeFormat
		{
			get
			{
				return ResourceManager.GetString("TimeFormat", resourceCulture);
			}
		}
		
		public static string TimeManipulation
		{
			get
			{
				return ResourceManager.GetString("TimeManipulation", resourceCulture);
			}
		}
		
		public static string TimeNextCycle
		{
			get
			{
				return ResourceManager.GetString("TimeNextCycle", resourceCulture);
			}
		}
		
		public static string TimeOnSwitchTo_0Name
		{
			get
			{
				return ResourceManager.GetString("TimeOnSwitchTo_0Name", resourceCulture);
			}
		}
		
		public static string TimeOnSwitchTo_1Name
		{
			get
			{
				return ResourceManager.GetString("TimeOnSwitchTo_1Name", resourceCulture);
			}
		}
		
		public static string TimeOut
		{
			get
			{
				return ResourceManager.GetString("TimeOut", resourceCulture);
			}
		}
		
		public static string TimeSlot
		{
			get
			{
				return ResourceManager.GetString("TimeSlot", resourceCulture);
			}
		}
		
		public static string TimeSlotSetting
		{
			get
			{
				return ResourceManager.GetString("TimeSlotSetting", resourceCulture);
			}
		}
		
		public static string TimeSynchronization
		{
			get
			{
				return ResourceManager.GetString("TimeSynchronization", resourceCulture);
			}
		}
		
		public static string TimeSyncSettingsViewModel_Response_threshold
		{
			get
			{
				return ResourceManager.GetString("TimeSyncSettingsViewModel_Response_threshold", resourceCulture);
			}
		}
		
		public static string TimeTag
		{
			get
			{
				return ResourceManager.GetString("TimeTag", resourceCulture);
			}
		}
		
		public static string ToContinueYouMustDeleteAllIncomingGooseMessages
		{
			get
			{
				return ResourceManager.GetString("ToContinueYouMustDeleteAllIncomingGooseMessages", resourceCulture);
			}
		}
		
		public static string ToDeleteAGroupExcludeAllUsersFromIt
		{
			get
			{
				return ResourceManager.GetString("ToDeleteAGroupExcludeAllUsersFromIt", resourceCulture);
			}
		}
		
		public static string ToDisplayAVectorSetItsColor
		{
			get
			{
				return ResourceManager.GetString("ToDisplayAVectorSetItsColor", resourceCulture);
			}
		}
		
		public static string ToFurtherZoomInReduceTheTimePeriod
		{
			get
			{
				return ResourceManager.GetString("ToFurtherZoomInReduceTheTimePeriod", resourceCulture);
			}
		}
		
		public static string Tools
		{
			get
			{
				return ResourceManager.GetString("Tools", resourceCulture);
			}
		}
		
		public static string ToolTipPressEnter
		{
			get
			{
				return ResourceManager.GetString("ToolTipPressEnter", resourceCulture);
			}
		}
		
		public static string ToPageColon
		{
			get
			{
				return ResourceManager.GetString("ToPageColon", resourceCulture);
			}
		}
		
		public static string ToReconnectionPressTheButton
		{
			get
			{
				return ResourceManager.GetString("ToReconnectionPressTheButton", resourceCulture);
			}
		}
		
		public static string ToWorkYouMustLogInAsAUserWithTheAppropriateRights
		{
			get
			{
				return ResourceManager.GetString("ToWorkYouMustLogInAsAUserWithTheAppropriateRights", resourceCulture);
			}
		}
		
		public static string ToZoomTheMouseWheel
		{
			get
			{
				return ResourceManager.GetString("ToZoomTheMouseWheel", resourceCulture);
			}
		}
		
		public static string TrackCmdDuration
		{
			get
			{
				return ResourceManager.GetString("TrackCmdDuration", resourceCulture);
			}
		}
		
		public static string TrackingCommand
		{
			get
			{
				return ResourceManager.GetString("TrackingCommand", resourceCulture);
			}
		}
		
		public static string TrackingCommandWithoutLimit
		{
			get
			{
				return ResourceManager.GetString("TrackingCommandWithoutLimit", resourceCulture);
			}
		}
		
		public static string Transceiver
		{
			get
			{
				return ResourceManager.GetString("Transceiver", resourceCulture);
			}
		}
		
		public static string TransceiverHF
		{
			get
			{
				return ResourceManager.GetString("TransceiverHF", resourceCulture);
			}
		}
		
		public static string TransferingDurationMs
		{
			get
			{
				return ResourceManager.GetString("TransferingDurationMs", resourceCulture);
			}
		}
		
		public static string TransferMethod
		{
			get
			{
				return ResourceManager.GetString("TransferMethod", resourceCulture);
			}
		}
		
		public static string TransferPeriodName
		{
			get
			{
				return ResourceManager.GetString("TransferPeriodName", resourceCulture);
			}
		}
		
		public static string TransferSetCount
		{
			get
			{
				return ResourceManager.GetString("TransferSetCount", resourceCulture);
			}
		}
		
		public static string TransformationCoeff
		{
			get
			{
				return ResourceManager.GetString("TransformationCoeff", resourceCulture);
			}
		}
		
		public static string TransformationCoeffShort
		{
			get
			{
				return ResourceManager.GetString("TransformationCoeffShort", resourceCulture);
			}
		}
		
		public static string TransmCentralFreq
		{
			get
			{
				return ResourceManager.GetString("TransmCentralFreq", resourceCulture);
			}
		}
		
		public static string Transmitter
		{
			get
			{
				return ResourceManager.GetString("Transmitter", resourceCulture);
			}
		}
		
		public static string TransmitterCommand
		{
			get
			{
				return ResourceManager.GetString("TransmitterCommand", resourceCulture);
			}
		}
		
		public static string TransmitterOn
		{
			get
			{
				return ResourceManager.GetString("TransmitterOn", resourceCulture);
			}
		}
		
		public static string TransmitterPower
		{
			get
			{
				return ResourceManager.GetString("TransmitterPower", resourceCulture);
			}
		}
		
		public static string TransmitterSignals
		{
			get
			{
				return ResourceManager.GetString("TransmitterSignals", resourceCulture);
			}
		}
		
		public static string TransmitterState
		{
			get
			{
				return ResourceManager.GetString("TransmitterState", resourceCulture);
			}
		}
		
		public static string TransmitterTestModeDisabled
		{
			get
			{
				return ResourceManager.GetString("TransmitterTestModeDisabled", resourceCulture);
			}
		}
		
		public static string TransmitterTestModeEnabled
		{
			get
			{
				return ResourceManager.GetString("TransmitterTestModeEnabled", resourceCulture);
			}
		}
		
		public static string TransmTelem
		{
			get
			{
				return ResourceManager.GetString("TransmTelem", resourceCulture);
			}
		}
		
		public static string TreeHierarchyPath
		{
			get
			{
				return ResourceManager.GetString("TreeHierarchyPath", resourceCulture);
			}
		}
		
		public static string TreeHierarchyPlace
		{
			get
			{
				return ResourceManager.GetString("TreeHierarchyPlace", resourceCulture);
			}
		}
		
		public static string TreeHierarchyPlaceStartDate
		{
			get
			{
				return ResourceManager.GetString("TreeHierarchyPlaceStartDate", resourceCulture);
			}
		}
		
		public static string TreeHierarchyStartDatePlace
		{
			get
			{
				return ResourceManager.GetString("TreeHierarchyStartDatePlace", resourceCulture);
			}
		}
		
		public static string Tripping
		{
			get
			{
				return ResourceManager.GetString("Tripping", resourceCulture);
			}
		}
		
		public static string TurnOnReciever
		{
			get
			{
				return ResourceManager.GetString("TurnOnReciever", resourceCulture);
			}
		}
		
		public static string TurnOnTransmitter
		{
			get
			{
				return ResourceManager.GetString("TurnOnTransmitter", resourceCulture);
			}
		}
		
		public static string TurnPort
		{
			get
			{
				return ResourceManager.GetString("TurnPort", resourceCulture);
			}
		}
		
		public static string TWFL_FileExistInArhFile
		{
			get
			{
				return ResourceManager.GetString("TWFL_FileExistInArhFile", resourceCulture);
			}
		}
		
		public static string TwoOSH
		{
			get
			{
				return ResourceManager.GetString("TwoOSH", resourceCulture);
			}
		}
		
		public static string Type
		{
			get
			{
				return ResourceManager.GetString("Type", resourceCulture);
			}
		}
		
		public static string Type0NotSuppoted
		{
			get
			{
				return ResourceManager.GetString("Type0NotSuppoted", resourceCulture);
			}
		}
		
		public static string TypeAk
		{
			get
			{
				return ResourceManager.GetString("TypeAk", resourceCulture);
			}
		}
		
		public static string TypeColon
		{
			get
			{
				return ResourceManager.GetString("TypeColon", resourceCulture);
			}
		}
		
		public static string TypeIsNotSupported
		{
			get
			{
				return ResourceManager.GetString("TypeIsNotSupported", resourceCulture);
			}
		}
		
		public static string TypePriority
		{
			get
			{
				return ResourceManager.GetString("TypePriority", resourceCulture);
			}
		}
		
		public static string TypeSignalization
		{
			get
			{
				return ResourceManager.GetString("TypeSignalization", resourceCulture);
			}
		}
		
		public static string UcfDataOptions
		{
			get
			{
				return ResourceManager.GetString("UcfDataOptions", resourceCulture);
			}
		}
		
		public static string UcfDataParameterA0
		{
			get
			{
				return ResourceManager.GetString("UcfDataParameterA0", resourceCulture);
			}
		}
		
		public static string UcfDataParameterG
		{
			get
			{
				return ResourceManager.GetString("UcfDataParameterG", resourceCulture);
			}
		}
		
		public static string UcfDataParameterM
		{
			get
			{
				return ResourceManager.GetString("UcfDataParameterM", resourceCulture);
			}
		}
		
		public static string UcfDataParameterN
		{
			get
			{
				return ResourceManager.GetString("UcfDataParameterN", resourceCulture);
			}
		}
		
		public static string UDF_AHeader
		{
			get
			{
				return ResourceManager.GetString("UDF_AHeader", resourceCulture);
			}
		}
		
		public static string UDF_BHeader
		{
			get
			{
				return ResourceManager.GetString("UDF_BHeader", resourceCulture);
			}
		}
		
		public static string UDF_MHeader
		{
			get
			{
				return ResourceManager.GetString("UDF_MHeader", resourceCulture);
			}
		}
		
		public static string UDF_NHeader
		{
			get
			{
				return ResourceManager.GetString("UDF_NHeader", resourceCulture);
			}
		}
		
		public static string UdfHelmMessage
		{
			get
			{
				return ResourceManager.GetString("UdfHelmMessage", resourceCulture);
			}
		}
		
		public static string Undo
		{
			get
			{
				return ResourceManager.GetString("Undo", resourceCulture);
			}
		}
		
		public static string UndoProgress
		{
			get
			{
				return ResourceManager.GetString("UndoProgress", resourceCulture);
			}
		}
		
		public static string UnitA
		{
			get
			{
				return ResourceManager.GetString("UnitA", resourceCulture);
			}
		}
		
		public static string UnitBitS
		{
			get
			{
				return ResourceManager.GetString("UnitBitS", resourceCulture);
			}
		}
		
		public static string UnitDB
		{
			get
			{
				return ResourceManager.GetString("UnitDB", resourceCulture);
			}
		}
		
		public static string UnitDBm
		{
			get
			{
				return ResourceManager.GetString("UnitDBm", resourceCulture);
			}
		}
		
		public static string UnitDBo
		{
			get
			{
				return ResourceManager.GetString("UnitDBo", resourceCulture);
			}
		}
		
		public static string UnitFull
		{
			get
			{
				return ResourceManager.GetString("UnitFull", resourceCulture);
			}
		}
		
		public static string UnitHour
		{
			get
			{
				return ResourceManager.GetString("UnitHour", resourceCulture);
			}
		}
		
		public static string UnitHz
		{
			get
			{
				return ResourceManager.GetString("UnitHz", resourceCulture);
			}
		}
		
		public static string UnitKHz
		{
			get
			{
				return ResourceManager.GetString("UnitKHz", resourceCulture);
			}
		}
		
		public static string UnitmA
		{
			get
			{
				return ResourceManager.GetString("UnitmA", resourceCulture);
			}
		}
		
		public static string UnitMb
		{
			get
			{
				return ResourceManager.GetString("UnitMb", resourceCulture);
			}
		}
		
		public static string UnitMs
		{
			get
			{
				return ResourceManager.GetString("UnitMs", resourceCulture);
			}
		}
		
		public static string UnitOm
		{
			get
			{
				return ResourceManager.GetString("UnitOm", resourceCulture);
			}
		}
		
		public static string UnitSec
		{
			get
			{
				return ResourceManager.GetString("UnitSec", resourceCulture);
			}
		}
		
		public static string UnitShort
		{
			get
			{
				return ResourceManager.GetString("UnitShort", resourceCulture);
			}
		}
		
		public static string UnitsShort
		{
			get
			{
				return ResourceManager.GetString("UnitsShort", resourceCulture);
			}
		}
		
		public static string UnitV
		{
			get
			{
				return ResourceManager.GetString("UnitV", resourceCulture);
			}
		}
		
		public static string UpaskFaultSecureSignalLevel
		{
			get
			{
				return ResourceManager.GetString("UpaskFaultSecureSignalLevel", resourceCulture);
			}
		}
		
		public static string UpaskReassigningCommand
		{
			get
			{
				return ResourceManager.GetString("UpaskReassigningCommand", resourceCulture);
			}
		}
		
		public static string UpaskSignalNoiseBlockingTime
		{
			get
			{
				return ResourceManager.GetString("UpaskSignalNoiseBlockingTime", resourceCulture);
			}
		}
		
		public static string UpButtonText
		{
			get
			{
				return ResourceManager.GetString("UpButtonText", resourceCulture);
			}
		}
		
		public static string UpButtonTooltip
		{
			get
			{
				return ResourceManager.GetString("UpButtonTooltip", resourceCulture);
			}
		}
		
		public static string Update
		{
			get
			{
				return ResourceManager.GetString("Update", resourceCulture);
			}
		}
		
		public static string UpdateCfgFile
		{
			get
			{
				return ResourceManager.GetString("UpdateCfgFile", resourceCulture);
			}
		}
		
		public static string UpdateCfgSuccess
		{
			get
			{
				return ResourceManager.GetString("UpdateCfgSuccess", resourceCulture);
			}
		}
		
		public static string UpdateConfigMenuItem
		{
			get
			{
				return ResourceManager.GetString("UpdateConfigMenuItem", resourceCulture);
			}
		}
		
		public static string UpdatePage
		{
			get
			{
				return ResourceManager.GetString("UpdatePage", resourceCulture);
			}
		}
	}
}
