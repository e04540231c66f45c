/*
 * Models analog sensor modules, their outputs, and a library of output parameter sets with
 * measuring ranges read from the LibSensorOut component. Each LzgSensor2 creates its outputs list
 * in its constructor, and outputs added through that list take it as owner, which is how
 * LzgSensorOutput2.Sensor reaches the sensor. LzgSensorOutputParametersList.Load builds one
 * parameter set per element with its ranges. LoadAdcCoefLimits then writes ADC limits into sets
 * that are already loaded, so it must run after Load. Sensor compatibility compares the input
 * types and modes of the outputs in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LZG2.Blocks
{
	[Serializable]
	public class LzgSensor2 : LzgBlock2
	{
		#region Public types

		public enum TypeSensor
		{
            LF, // Low Frequency
            HF, // High Frequency
		}

        public enum SoftwareConfVersion
        {
            NoRange,
            With8Range,
            WithSensor,
            With8RangeAndSensor
        }

		#endregion

		#region Public properties

		public LzgSensorOutputsList2 Outputs { get; private set; }

        /// <summary> Тип внешнего датчика </summary>
		public TypeSensor Type { get; set; }

        public SoftwareConfVersion SwConfVersion { get; set; }

        public bool IsTwflSensor { get; set; }
        public int Module_BinaryInputAddedNumberBlock { get; set; }
        public int Module_BinaryOutputAddedNumberBlock { get; set; }
        public int                          InputBlockNumber;
		#endregion

		#region .ctor

		protected LzgSensor2( LzgBlockType2 blockType )
			: base( blockType )
		{
			// Created with this sensor as owner so that outputs can reach the sensor through
			// Owner.Owner.
			Outputs = new LzgSensorOutputsList2( this );
		}

		public LzgSensor2()
			: this( LzgBlockType2.Module_AnalogInput )
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Beyond the base check, both sensors need the same number of outputs with equal input
		/// types and input modes at each position; SequenceEqual makes the order matter.
		/// </summary>
		public override bool CompatibleWith( LzgBlock2 lzgBlock )
		{
			var s2 = lzgBlock as LzgSensor2;

			return base.CompatibleWith( lzgBlock )
				&& s2 != null
				&& s2.Outputs.Select( item => item.Parameters.InputType ).SequenceEqual( Outputs.Select( item => item.Parameters.InputType ) )
				&& s2.Outputs.Select( item => item.Parameters.InputMode ).SequenceEqual( Outputs.Select( item => item.Parameters.InputMode ) );
		}

		#endregion
	}

	[Serializable]
	public class LzgSensorOutputsList2 : LzgObjectList< LzgSensorOutput2, LzgSensor2 >
	{
		#region .ctor

		public LzgSensorOutputsList2( LzgSensor2 owner )
			: base( owner )
		{
		}

		#endregion

		#region Methods

		protected internal void Add( LzgSensorOutput2 sensorOutput )
		{
			// The owner is set before adding so that the output's Sensor property resolves through
			// this list.
			sensorOutput.Owner = this;

			base.Add( sensorOutput );
		}

        public new void Clear()
        {
            base.Clear();
		}

		#endregion

	}

	[Serializable]
	public class LzgSensorOutput2 : LzgObject< LzgSensorOutputsList2 >
	{
		#region Public properties

		/// <summary> Параметры, общие для всех дочерних элементов классов. </summary>
		public LzgSensorOutputParameters Parameters { get; internal set; }

		/// <summary> Ссылка на корневой объект, содержащий данный объект. </summary>
		public LzgSensor2 Sensor { get { return Owner.Owner; } }

		/// <summary> Массив из входных АЦП. </summary>
		public LzgSensorAnalogInputCollection AnalogInputs { get; internal set; }

		public LzgSensorOutputRCValue RCValue { get; internal set; }

	    #endregion
	}

	[Serializable]
	public class LzgSensorOutputParameters : LzgElement
	{
		#region Public properties

		/// <summary> Тип входа. </summary>
		public SensorInputType InputType { get; set; }
		/// <summary> Количество каналов АЦП. </summary>
		public int AdcChannelsCount { get; set; }
		/// <summary> Признак наличия цифрового фильтра. </summary>
		public bool IsFilter { get; set; }
		/// <summary> Частота среза цифрового фильтра. </summary>
		public int FilterFrequency { get; set; }
        public bool SensorOutputEnabled { get; set; }
        /// <summary>
        /// A 0-based index into Diapasons, which Load computes as the file's 1-based value minus
        /// one. DefaultDiapason indexes with it, so an out-of-range value throws when read.
        /// </summary>
        public int DefaultDiapasonIndex { get; set; }

        /// <summary> Коэффициент, который определяет мин напряжение на входе АЦП. </summary>
        public double AdcCoeffMin { get; set; }

        /// <summary> Коэффициент, который определяет макс напряжение на входе АЦП. </summary>
        public double AdcCoeffMax { get; set; }

        /// <summary> Значение диапазона по умолчанию. </summary>
		public LzgSensorOutputDiapason DefaultDiapason { get { return Diapasons[DefaultDiapasonIndex]; } }

		/// <summary> Массив диапазонов. </summary>
		public IList< LzgSensorOutputDiapason > Diapasons { get; private set; }

		/// <summary> Режим входа датчика </summary>
		public InputSensorMode InputMode { get; set; }

		#endregion

		#region .ctor

		public LzgSensorOutputParameters()
		{
			Diapasons = new List< LzgSensorOutputDiapason >();
		}

		/// <summary>
		/// The given range becomes Diapasons[0].
		/// </summary>
		public LzgSensorOutputParameters( LzgSensorOutputDiapason defaultDiapason )
			: this()
		{
			Diapasons.Add( defaultDiapason );
		}

		#endregion
	}

	[Serializable]
	public class LzgSensorOutputDiapason
	{
		#region Public properties

		/// <summary> Максимальное значение на входе. </summary>
			public double InputValue { get; internal set; }
		/// <summary> Максимальное значение на выходе. </summary>
		public double OutputValue { get; internal set; }

		/// <summary> Минимальное значение на входе. </summary>
		public double MinInputValue { get; internal set; }

		/// <summary> Максимальное значение на входе. </summary>
		public double MaxInputValue { get; internal set; }

		/// <summary>
		/// The loader sets this to the owning configuration's LZGVersion.
		/// </summary>
		public CZG.Version.CZGVersion LzgVersion { get; set; }
		#endregion
	}

	[Serializable]
	public class LzgSensorOutputParametersList : LzgElementListComponent2< LzgSensorOutputParameters >
	{
		#region LzgElementListComponent overrides

		public override string ComponentName { get { return "LibSensorOut"; } }

		#endregion

		#region .ctor

		public LzgSensorOutputParametersList( LzgConfig2 owner )
			: base( owner )
		{
		}

		#endregion

		#region Load methods

		/// <summary>
		/// Elements are addressed by the 1-based text keys "1", "2" and so on, and each yields one
		/// parameter set, added in that order.
		/// </summary>
		internal void Load( ETAL.IETALReader lzgReader )
		{
			int count = lzgReader.GetElementsCount( ComponentName );

			for ( int i = 0; i < count; i++ )
			{
				string elementKey = ( i + 1 ).ToString( System.Globalization.CultureInfo.InvariantCulture );
				var sensorInput = new LzgSensorOutputParameters();
                // Position 0 is the input type: 1 is voltage and 2 is current. Any other value,
                // including a missing one, throws LzgLoadException and stops the load.
                switch ( lzgReader.ReadElementParameterAsInt( ComponentName, elementKey, 0, 0 ) )
				{
					case 1:
						sensorInput.InputType = SensorInputType.Voltage;
						break;
					case 2:
						sensorInput.InputType = SensorInputType.Current;
                        break;
                    default:
						throw new LzgLoadException( Resources.LzgSensorOutputParametersList_Load_Неизвестный_тип_входа_датчика_ );
				}

				// The first range, at positions 1 to 4, always becomes index 0.
				sensorInput.Diapasons.Add( LoadSensorOutputDiapason( lzgReader, elementKey, 1 ) );
				sensorInput.AdcChannelsCount = lzgReader.ReadElementParameterAsInt( ComponentName, elementKey, 5, 0 );
				sensorInput.IsFilter = lzgReader.ReadElementParameterAsBool( ComponentName, elementKey, 6, false );
				// The frequency is read only when the filter flag is set and is 0 otherwise.
				sensorInput.FilterFrequency = sensorInput.IsFilter ? lzgReader.ReadElementParameterAsInt( ComponentName, elementKey, 7, 0 ) : 0;
				sensorInput.InputMode = ( InputSensorMode ) lzgReader.ReadElementParameterAsInt( ComponentName, elementKey, 8, 0 );
                sensorInput.SensorOutputEnabled = lzgReader.ReadElementParameterAsBool( ComponentName, elementKey, 9, true );
                // Position 11 is 1-based with a default of 1, so a missing value selects the first
                // range. Position 10 is not read here.
                sensorInput.DefaultDiapasonIndex = lzgReader.ReadElementParameterAsInt( ComponentName, elementKey, 11, 1 ) - 1;
                // Position 12 counts the ranges after the first, and each one takes four positions
                // starting at 13. Example: a count of 2 reads positions 13–16 and 17–20 (index <<
                // 2 gives 0 and 4), leaving three ranges in total.
                var diapasonsCount = lzgReader.ReadElementParameterAsInt( ComponentName, elementKey, 12, 0 );
				foreach ( var index in Enumerable.Range( 0, diapasonsCount ) )
				{
					sensorInput.Diapasons.Add( LoadSensorOutputDiapason( lzgReader, elementKey, 13 + ( index << 2 ) ) );
				}

				Add( sensorInput );
			}
		}

		private LzgSensorOutputDiapason LoadSensorOutputDiapason( ETAL.IETALReader lzgReader, string elementKey, int paramIndex )
		{
            // Positions paramIndex through paramIndex+3 give the input, output, minimum and
            // maximum input values, each 0 when missing.
            return new LzgSensorOutputDiapason
            {
                InputValue = lzgReader.ReadElementParameterAsDouble( ComponentName, elementKey, paramIndex, .0 ),
                OutputValue = lzgReader.ReadElementParameterAsDouble( ComponentName, elementKey, paramIndex + 1, .0 ),
                MinInputValue = lzgReader.ReadElementParameterAsDouble(ComponentName, elementKey, paramIndex + 2, .0),
                MaxInputValue = lzgReader.ReadElementParameterAsDouble(ComponentName, elementKey, paramIndex + 3, .0),
                LzgVersion = Owner.LZGVersion,
            };
		}

        /// <summary>
        /// Each AdcCoefLimits key is parsed as an integer, and a non-numeric key throws
        /// FormatException. The key is the 1-based number of a loaded parameter set, and keys above
        /// Count are skipped. The minimum defaults to 0 and the maximum to 1.0.
        /// </summary>
        public void LoadAdcCoefLimits( ETAL.IETALReader lzgReader )
        {
            const string componentName = "AdcCoefLimits";
            int count = lzgReader.GetElementsCount( componentName );
            for ( int i = 0; i < count; i++ )
            {
                int index = Int32.Parse( lzgReader.ReadElementKey( componentName, i ) );
                if ( index> this.Count ) continue;
                this[ index - 1 ].AdcCoeffMin = lzgReader.ReadElementParameterAsDouble( componentName, index, 0, .0 );
                this[ index - 1 ].AdcCoeffMax = lzgReader.ReadElementParameterAsDouble( componentName, index, 1, 1.0 );
            }
        }

		#endregion
	}
}
