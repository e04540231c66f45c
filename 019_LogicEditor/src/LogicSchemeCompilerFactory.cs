/*
 * Maps a logic scheme version to the compiler and the DSP formatter that handle it. The two
 * switches are independent, so versions sharing a compiler can still get different formatters.
 */
namespace LogicEditor
{
	/// <summary>
	/// Фабрика для получения последней версии компилятора логики
	/// </summary>
	static internal class LogicSchemeCompilerFactory
	{
		public static LogicSchemeCompiler CreateLogicSchemeCompiler(LogicSchemeVersion logicLogicSchemeVersion)
		{
			switch (logicLogicSchemeVersion)
			{
				case LogicSchemeVersion.Version_3:
					return new LogicSchemeCompiler_3_0_0_2();
				case LogicSchemeVersion.Version_4:
					return new LogicSchemeCompiler_4();
				case LogicSchemeVersion.Version_4_1:
				// Versions 4.1 and 4.2 share a compiler, but the formatter switch below gives them
				// different formatters.
				case LogicSchemeVersion.Version_4_2:
					return new LogicSchemeCompiler_4_1();
				case LogicSchemeVersion.Version_4_3:
					return new LogicSchemeCompiler4103();
				case LogicSchemeVersion.Version_4_4:
				// Version 4.4 shares its compiler with 4.5 and 4.6, yet its formatter is the 4.2
				// one.
				case LogicSchemeVersion.Version_4_5:
				case LogicSchemeVersion.Version_4_6:
					return new LogicSchemeCompiler4104();
				case LogicSchemeVersion.Version_5_0:
					return new LogicSchemeCompiler32Bit();
				// Versions without a case fall back to the base compiler instead of throwing.
				default:
					return new LogicSchemeCompiler();
			}
		}

		public static CompiledLogicSchemeDspFormatter CreateCompiledLogicSchemeDspFormatter(LogicSchemeVersion logicLogicSchemeVersion)
		{
			switch (logicLogicSchemeVersion)
			{
				case LogicSchemeVersion.Version_4:
				case LogicSchemeVersion.Version_4_1:
					return new CompiledLogicSchemeDspFormatter_4();
				case LogicSchemeVersion.Version_4_2:
				case LogicSchemeVersion.Version_4_3:
				case LogicSchemeVersion.Version_4_4:
					return new CompiledLogicSchemeDspFormatter_4_2();
				case LogicSchemeVersion.Version_4_5:
				case LogicSchemeVersion.Version_4_6:
					return new CompiledLogicSchemeDspFormatter_4_5();
				case LogicSchemeVersion.Version_5_0:
					return new CompiledLogicSchemeDspFormatter_5_0();
				// Version_3 has no case here, so it pairs the base formatter with
				// LogicSchemeCompiler_3_0_0_2 from above, and unlisted versions get the base
				// formatter as well.
				default:
					return new CompiledLogicSchemeDspFormatter();
			}
		}
	}
}
