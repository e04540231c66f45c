namespace Comtrade
{
	/// <summary>
	/// Качество синхронизации устройства, измеряющего сигнал, и источника синхронизации.
	/// </summary>
	public enum TimeQualityRecordingDevice : byte
	{
		/// <summary>
		/// Таймер находится в режиме синхронизации.
		/// </summary>
		TimerSynchronized = 0,
		
		/// <summary>
		/// 0000000001 секунда
		/// </summary>
		TimerOutOfSync0000000001Sec = 1,
		
		/// <summary>
		/// 000000001 секунда
		/// </summary>
		TimerOutOfSync000000001Sec = 2,
		
		/// <summary>
		/// 00000001 секунда
		/// </summary>
		TimerOutOfSync00000001Sec = 3,
		
		/// <summary>
		/// 0000001 секунда
		/// </summary>
		TimerOutOfSync0000001Sec = 4,
		
		/// <summary>
		/// 000001 секунда.
		/// </summary>
		TimerOutOfSync000001Sec = 5,
		
		/// <summary>
		/// 00001 секунда.
		/// </summary>
		TimerOutOfSync00001Sec = 6,
		
		/// <summary>
		/// 0001 секунда.
		/// </summary>
		TimerOutOfSync0001Sec = 7,
		
		/// <summary>
		/// 001 секунда.
		/// </summary>
		TimerOutOfSync001Sec = 8,
		
		/// <summary>
		/// 01 seconds.
		/// </summary>
		TimerOutOfSync01Sec = 9,
		
		/// <summary>
		/// 1 секунда.
		/// </summary>
		TimerOutOfSync1Sec = 10,
		
		/// <summary>
		/// 10 секунд.
		/// </summary>
		TimerOutOfSync10Sec = 11,

		/// <summary>
		/// Сбой синхронизации.
		/// </summary>
		TimerFailure = 15
	}
}
