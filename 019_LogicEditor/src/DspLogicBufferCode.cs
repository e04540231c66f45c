using System.Collections.Generic;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
	/// <summary>
	/// Кодирование буферов логики
	/// </summary>
	public static class DspLogicBufferCode
	{
		//Значени кодов логической привязки элемента в зависимости от версии logic.cfg
		private static readonly Dictionary<LogicBufferType, int> m_LogicBuffersCodes = new Dictionary<LogicBufferType, int>()
        {
            {LogicBufferType.None, -1},

            //базовые бефера
            {LogicBufferType.Constant, 0},              //G0
            {LogicBufferType.Input, 1},           //G1
            {LogicBufferType.Output, 2},          //G2
            {LogicBufferType.InputBufferEx, 3},         //G3
            {LogicBufferType.OutputBufferEx, 4},        //G4
            {LogicBufferType.SwitchBuffer, 5},          //G5
            {LogicBufferType.TempBuffer, 6},            //G6
            {LogicBufferType.Macrobuffer, 7},           //G7
            {LogicBufferType.Parameter, 8},             //G8
            {LogicBufferType.DtBuffer, 9},              //G9

			//доп. 
            {LogicBufferType.InputBufferExX, 4},
            {LogicBufferType.OutputBufferExX, 5},
            {LogicBufferType.TempBufferEx, 8},       //G8
            {LogicBufferType.BOIMessages, 11},       //G11 //Буфер дополнительных сообщений (байты 51-52) блока БОИ-32.

            {LogicBufferType.Variables, 10},            //G10
            {LogicBufferType.OutputVariables, 11},      //G11
            {LogicBufferType.OutputMessages, 12},       //G12
            {LogicBufferType.ExternalModule, 13},		//G13
            {LogicBufferType.ExternalModuleOut, 15},    //G15
            {LogicBufferType.ExtensionVariables, 16},	//G16
			{LogicBufferType.ExtensionTempBuffer, 17},	//G17
			{LogicBufferType.SynchroVariables, 18},		//G18
			{LogicBufferType.SynchroCounter, 19},		//G19
			{LogicBufferType.RuntimeMessage, 20},		//G20
			{LogicBufferType.ModeMessage, 21},			//G21
			{LogicBufferType.Matrix, 22},				//G22
			{LogicBufferType.ModulesMessages, 23},	//G23
            {LogicBufferType.BOIVariables, 24},      //G24 //Сигналы передающие внутренние данные устройства из ПЛК в блок БОИ-32.
            {LogicBufferType.TempBoiVariables, 25},  //G25
            {LogicBufferType.ReservedBuffer, 26},    //G26

            {LogicBufferType.ExtBuffer, 27},    //G27
            {LogicBufferType.DoutBuffer, 28},    //G28
            {LogicBufferType.DinBuffer, 29},    //G29
            {LogicBufferType.Tm5Buffer, 30},    //G30
            {LogicBufferType.ExtInputBuffer, 31},    //G31
            {LogicBufferType.MutedError, 32},        //G32
            {LogicBufferType.Tm5TransitErrors, 33},  //G33
            {LogicBufferType.SybenorBus2Errors, 34},    //G34
            {LogicBufferType.SybenorBus3Errors, 34},    //G34

            {LogicBufferType.NoCalcDac103, 35},   //G35
            {LogicBufferType.NoCalcNetworkVolt, 36},   //G36
            {LogicBufferType.NoCalcPhaseVolt, 37},   //G37
            {LogicBufferType.NoCalcSeqVolt, 38},   //G38
            {LogicBufferType.NoCalcFreq, 39},   //G39
            {LogicBufferType.NoCalcUcontrol, 40},   //G40
            {LogicBufferType.PL2303_Errors, 41},   //G41
            {LogicBufferType.SybenorBus5Errors, 42},   //G42
            {LogicBufferType.SybenorBus7Errors, 42},   //G42
            {LogicBufferType.SybenorBus6Errors, 42},   //G42
            {LogicBufferType.SybenorBus8Errors, 42},   //G42
            {LogicBufferType.NoCalcDac105, 43},   //G43
            {LogicBufferType.NoCalcDac102, 43},   //G43
            {LogicBufferType.NoCalcDac104, 44},   //G44
            {LogicBufferType.SybenorBusNI_SCPIErrors, 45},   //G45
            {LogicBufferType.Dac101ErrohrsMask, 46},   //G46
            {LogicBufferType.Dac101ExtErrohrsMask, 46},   //G46
            {LogicBufferType.Dac101Aux3ErrohrsMask, 47},   //G47
            {LogicBufferType.NoCalcFreq76, 45},   //G45
            {LogicBufferType.RealConstantBuffer, 48},   //G48
            {LogicBufferType.FunctionBlockBuffer, 49},   //G49
            {LogicBufferType.EthernetBuffer, 50},   //G50
		};

		/// <summary> Закодировать буфер логики </summary>
		public static int OfLogicBuffer(LogicBufferType logicBufferType)
		{
			// None maps to -1, which callers must not format as an address. A buffer of the
			// terminal's own list (up to BlockExtStateBuffer) that the table does not name is coded
			// by its number, as LogHelper writes it into the log and the terminal's models (012,
			// 034) number it; any other buffer throws KeyNotFoundException.
			int code;
			if (m_LogicBuffersCodes.TryGetValue(logicBufferType, out code))
				return code;
			if (logicBufferType > LogicBufferType.BlockExtStateBuffer)
				throw new KeyNotFoundException(logicBufferType.ToString());
			return (int)logicBufferType;
		}
    }
}
