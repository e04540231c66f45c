/*
 * Loads sensor descriptions from "LibDatch" together with the analog-input collections they refer
 * to, which are loaded from "LibChain". Each sensor owns its inputs; an input is created only
 * through AddSensorInput, keeps a link back to its sensor and takes its Index from the sensor's
 * list. When a sensor record is read, each input gets its analog collection by number from the
 * owning configuration's collection list, so that list must be loaded before the sensor list.
 * Lookups by input type filter the inputs in the order they were added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using System.Collections.ObjectModel;

namespace Melrevio.CZGLib.LZG
{
	[Serializable]
	public class LZGSensor : LzgElement
	{
		public int InputsCount
		{
			get { return m_Inputs.Count; }
		}

		/// <summary>
		/// A read-only wrapper made once over the live input list, so inputs added later show up in
		/// it.
		/// </summary>
		public ReadOnlyCollection<LZGSensorInput> Inputs { get; private set; }

		private List<LZGSensorInput> m_Inputs = new List<LZGSensorInput>();

		public LZGSensor(string name)
		{
			Name = name;
			Inputs = m_Inputs.AsReadOnly();
		}

		public LZGSensorInput GetInput(int index)
		{
			return m_Inputs[index];
		}

		/// <summary>
		/// Exact string equality; with duplicate names the first input wins, and null is returned
		/// when nothing matches.
		/// </summary>
		public LZGSensorInput GetInput(string inputName)
		{
			foreach (var sensorInput in m_Inputs)
			{
				if (sensorInput.Name == inputName)
					return sensorInput;
			}

			return null;
		}

		/// <summary>
		/// index counts only inputs of the given type, from 0: with inputs of types A, B, A, asking
		/// for type A at index 1 returns the third input. Negative or too large indices return
		/// null.
		/// </summary>
		public LZGSensorInput GetInputOfType(SensorInputType sensorInputType, int index)
		{
			int curIndex = 0;
			foreach (var sensorInput in GetInputsOfType(sensorInputType))
			{
				if (curIndex++ == index)
					return sensorInput;
			}

			return null;
		}

		/// <summary>
		/// Each call builds a new array; as a fixed-size array, the returned collection throws
		/// NotSupportedException on Add or Remove.
		/// </summary>
		public ICollection<LZGSensorInput> GetInputsOfType(SensorInputType sensorInputType)
		{
			var result = new List<LZGSensorInput>();
			foreach (var sensorInput in m_Inputs)
				if (sensorInput.InputType == sensorInputType)
					result.Add(sensorInput);

			return result.ToArray();
		}

		public bool ContainsInputsOfType(SensorInputType sensorInputType)
		{
			return InputsOfTypeCount(sensorInputType) > 0;
		}

		/// <summary>
		/// Filters the whole input list on every call.
		/// </summary>
		public int InputsOfTypeCount(SensorInputType sensorInputType)
		{
			return GetInputsOfType(sensorInputType).Count;
		}

		/// <summary>
		/// Names are not checked for duplicates; the new input goes to the end, so its position
		/// equals the previous InputsCount.
		/// </summary>
		public LZGSensorInput AddSensorInput(string name, SensorInputType sensorInputType, double inputValue, double outputValue, double minValue, double maxValue)
		{
			var input = new LZGSensorInput(this, name, sensorInputType, inputValue, outputValue, minValue, maxValue);
			m_Inputs.Add(input);
			return input;
		}

		public int IndexOfInput(LZGSensorInput sensorInput)
		{
			return m_Inputs.IndexOf(sensorInput);
		}
	}

#region SensorAnalogInput

	[Serializable]
	public class LzgSensorAnalogInputCollectionList : LzgElementListComponent<LzgSensorAnalogInputCollection>
	{
		public const string _ComponentName = "LibChain";

		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		public LzgSensorAnalogInputCollectionList(LZGConfig owner)
			: base(owner)
		{}

		public void Load(IETALReader lzgLoader)
		{
			int elementsCount = lzgLoader.GetElementsCount(ComponentName);
			for (int ilzgFuncInfo = 0; ilzgFuncInfo < elementsCount; ilzgFuncInfo++)
			{
				var number = ilzgFuncInfo + 1;
				var collection = new LzgSensorAnalogInputCollection();
				// The collection is added to this list before its inputs are read, so its owner is
				// already set.
				Add(collection);
	
				// Parameter 0 is the number of analog inputs, and their names follow at parameters
				// 1..count.
				var countOfAnalogInputs = lzgLoader.ReadElementParameterAsInt(ComponentName, number, 0, 0);
				int mlc = 1;
				for (int i = 0; i < countOfAnalogInputs; i++)
				{
					var analogInput = new LzgSensorAnalogInput();
					// Add sets the input's owner to this collection.
					collection.Add(analogInput);
					analogInput.Name = lzgLoader.ReadElementParameterAsString(ComponentName, number, mlc++, "");
				}
			}
		}

	}

	[Serializable]
	public class LzgSensorAnalogInputCollection
		: LzgElement<LzgSensorAnalogInputCollectionList>, IEnumerable<LzgSensorAnalogInput>
	{
		private List<LzgSensorAnalogInput> m_AnalogInputsList;

		public LzgSensorAnalogInput this[int index]
		{
			get { return m_AnalogInputsList[index]; }
		}

		public int Count
		{
			get {return m_AnalogInputsList.Count;}
		}

		public LzgSensorAnalogInputCollection()
		{
			m_AnalogInputsList = new List<LzgSensorAnalogInput>();
		}

		internal void Add(LzgSensorAnalogInput analogInput)
		{
			m_AnalogInputsList.Add(analogInput);
			// The owner is set here because the collection is the only place that adds analog
			// inputs.
			analogInput.Owner = this;
		}

		public IEnumerator<LzgSensorAnalogInput> GetEnumerator()
		{
			return m_AnalogInputsList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_AnalogInputsList.GetEnumerator();
		}
	}

	[Serializable]
	public class LzgSensorAnalogInput : LzgObject<LzgSensorAnalogInputCollection>
	{
		public LzgSensorAnalogInput()
		{
		}
	}
#endregion

	[Serializable]
	public class LZGSensorList : LzgElementListComponent<LZGSensor>
	{
		public const string _ComponentName = "LibDatch";

		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		public LZGSensor this[string sensorName]
		{
			get
			{
				// Ordinal, case-sensitive comparison; the first sensor with that name is returned,
				// or null when there is none.
				return Find(sensor => String.CompareOrdinal(sensor.Name, sensorName) == 0);
			}
		}

		public LZGSensorList(LZGConfig owner)
			: base(owner)
		{
		}

		public void Load(IETALReader lzgLoader)
		{
			IETALSectionReader section = lzgLoader.Section(ComponentName);
			1.UpTo(section.GetElementsCount())
				.Select((sensorKey) => section.Element(sensorKey))
				.Each(element =>
				{
					// Record layout: parameter 0 is the sensor name and 1 is the input count n,
					// then four parameters per input from 2 (name, input value, output value,
					// type), then two per input (minimum, maximum), then one per input (analog
					// collection number).
					string sensorName = element.ParameterAsString(0);
					LZGSensor sensor = new LZGSensor(sensorName);
					Add(sensor);

					int countOfInputs = element.ParameterAsInt(1);
					int index = 2;
					// Shifting by 2 multiplies by 4 and shifting by 1 by 2. With n = 3 the input
					// fields fill 2..13, the min/max pairs start at 14 (14..19) and the analog
					// numbers start at 20 (20..22).
					int valuesIndex = 2 + (countOfInputs << 2);
					int analogsIndex = 2 + (countOfInputs << 2) + (countOfInputs << 1);

					for (int input = 0; input < countOfInputs; input++)
					{
						string inputName = element.ParameterAsString(index++);
						double inputValue = element.ParameterAsDouble(index++, 5);
						double outputValue = element.ParameterAsDouble(index++, 2.37);
						var inputType = (SensorInputType)element.ParameterAsInt(index++, 0);

						double minOutput = element.ParameterAsDouble(valuesIndex++, 0.25);
						double max = element.ParameterAsDouble(valuesIndex++, 100);
						// Inputs are appended in order, so Inputs[input] on the next step is the
						// input just added.
						sensor.AddSensorInput(inputName, inputType, inputValue, outputValue, minOutput, max);

						//Аналоговый входной сигнал
						var val = element.ParameterAsInt(analogsIndex++, 0) - 1;
						// The stored number is 1-based: 0 or a missing value gives -1 and no
						// collection, while 1 picks the first loaded collection. A number larger
						// than the loaded count makes the indexer throw
						// ArgumentOutOfRangeException.
						sensor.Inputs[input].AnalogInputs = val < 0 ? null : Owner.SensorAnalogInputCollectionList[val];
					}
				});
		}
	}

	[Serializable]
	public class LZGSensorInput
	{
		public string Name
		{
			get;
			private set;
		}

		public LZGSensor Sensor
		{
			get;
			private set;
		}

		public int Index
		{
			get
			{
				// A linear search of the sensor's list, giving -1 if the input is not in it.
				return Sensor.IndexOfInput(this);
			}
		}

		public SensorInputType InputType
		{
			get;
			private set;
		}

		public double MaxValue
		{
			get;
			private set;
		}

		public double MinValue
		{
			get;
			private set;
		}

		/// <summary>
		/// <para>Возвращает базовое входное значение датчика.</para>
		/// <para>Значение в единицах измерения входной величины.</para>
		/// </summary>
		public double InputValue
		{
			get;
			private set;
		}

		/// <summary>
		/// <para>Возвращает базовое выходное значение датчика.</para>
		/// <para>Значение в единицах измерения выходной величины.</para>
		/// </summary>
		public double OutputValue
		{
			get;
			private set;
		}

		/// <summary>
		/// Set after construction by the sensor loader; null means the input has no analog
		/// collection.
		/// </summary>
		public LzgSensorAnalogInputCollection AnalogInputs { get; internal set; }

		public LZGSensorInput(LZGSensor owningSensor, string name, SensorInputType sensorInputType, double inputValue, double outputValue, double minValue, double maxValue)
		{
			Sensor = owningSensor;
			Name = name;
			InputType = sensorInputType;
			InputValue = inputValue;
			OutputValue = outputValue;
			MinValue = minValue;
			MaxValue = maxValue;
		}
	}
}
