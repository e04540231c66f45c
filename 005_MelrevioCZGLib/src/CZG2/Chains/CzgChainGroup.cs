/*
 * Groups chains that share nominal, transformation, chain mode and the vector harmonic and sample,
 * keeping its own child list next to the owner's flat chain list. AddChain(name) and RemoveChain
 * update both lists, while AddChain(chain), InsertChain and MoveChainToThisGroup change only the
 * group list. Every mutator requires the group to be attached to an owner. Sensor properties are
 * taken from the first chain, and name and parameter changes are reported to the owner. Default
 * vector harmonics depend on the configuration versions held by the owner's owner.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Chains
{
	[Serializable]
	public abstract class CzgChainGroup : CZGObject<CzgChainsList2>,
		ICzgProtectInputBinding
	{
		#region Fields
		/// <summary>
		/// Registered as child entities in the constructor and exposed read-only through Chains, so
		/// membership changes go through the methods here.
		/// </summary>
		private readonly CzgChildObjectList<CzgChain2> _chains;
		#endregion

		#region Propreties


		public abstract CzgChainFrequencyGroup2 FrequencyGroup { get; set; }

		#region Public Parameters

		public ICzgParameter<double> Nominal_Param { get; private set; }
		public ICzgParameter<double> Transformation_Param { get; private set; }
		public ICzgParameter<int> HarmonicForCreatingVector_Param { get; private set; }
		public ICzgParameter<int> SampleForCreatingVector_Param { get; private set; }
		public ICzgParameter<CzgChainMode> ChainMode_Param { get; private set; }

		#endregion Public Parameters
        
		/// <summary>
		/// Gets the index of the signalou proportional chain.
		/// </summary>
		/// <value>
		/// The index of the signalou proportional chain.
		/// </value>
		public int Index
		{
			get
			{
				// -1 marks a detached group; otherwise this is the group's position in the owner
				// list.
				if (Owner == null)
                    return -1;                
                return Owner.IndexOf(this);
			}
		}

		/// <summary>
		/// Список каналов, входящих в данную группу
		/// </summary>
		public ReadOnlyCollection<CzgChain2> Chains { get; private set; }

		/// <summary>
		/// Тип канала
		/// </summary>
		public CzgChainType2 ChainType { get; private set; }

		/// <summary>
		/// Режим каналов в группе.
		/// </summary>        
		public CzgChainMode ChainMode
		{
			get { return this.GetCzgParameterValue(this.ChainMode_Param); }
			set { this.SetCzgParameterValue(this.ChainMode_Param, value); }
		}
		public double Nominal
		{
			get { return this.GetCzgParameterValue(this.Nominal_Param); }
			set
			{
				// An equal value returns early, so neither the parameter write nor the owner
				// notification happens.
				if (value == this.Nominal_Param.Value)
					return;

				this.SetCzgParameterValue(this.Nominal_Param, value);
				// The owner is told after the write, so it sees the new value.
				if (Owner != null) Owner.OnChainNominalChanged(this);
			}
		}
		public double Transformation
		{
			get { return this.GetCzgParameterValue(this.Transformation_Param); }
			set
			{
				// Same early return and notification order as Nominal.
				if (value == this.Transformation_Param.Value)
					return;

				this.SetCzgParameterValue(this.Transformation_Param, value);
				if (Owner != null) Owner.OnChainTransformationChanged(this);
			}
		}




		/// <summary>
		/// Возвращает тип входного сигнала сенсора, связанного с блоком сенсора вывода
		/// </summary>
		public SensorInputType SensorInputType { get { return Chains.First().SensorInputType; } }

		/// <summary>
		/// Возвращает значение входного сигнала сенсора, связанного с блоком сенсора вывода
		/// </summary>
		public double SensorInputValue { get { return Chains.First().SensorInputValue; } }

		/// <summary>
		///     входного сигнала сенсора, связанного с блоком сенсора вывода
		/// </summary>
		public double SensorMinInputValue { get { return Chains.First().SensorMinInputValue; } }
		/// <summary>
		///     входного сигнала сенсора, связанного с блоком сенсора вывода
		/// </summary>
		public double SensorMaxInputValue { get { return Chains.First().SensorMaxInputValue; } }

		/// <summary>
		/// Возвращает значение выходного сигнала сенсора, связанного с блоком сенсора вывода
		/// </summary>
		public double SensorOutputValue { get { return Chains.First().SensorOutputValue; } }

		/// <summary>
		/// Возвращает режим сенсора, связанного с блоком сенсора вывода
		/// </summary>
		public InputSensorMode SensorInputMode { get { return Chains.Any() ? Chains.First().SensorInputMode : InputSensorMode.AC; } }

		public int ZeroHarmonicForCreatingVector
		{
			get { return Owner.Owner == null || Owner.Owner.Versions == null || Owner.Owner.CzgVersion < "4.5.0.0" ? 0 : -1; }
		}

		public int DefaultHarmonicForCreatingVector
		{
			get
			{
				return
					ZeroHarmonicForCreatingVector == -1 && (SensorInputMode == InputSensorMode.DC || ChainType == CzgChainType2.Telemetry ||
					ChainType == CzgChainType2.Calculated && Chains.Any() && (Chains.First() as CzgCalculatedChain2).SourceChain is CzgTelemetryChain)
						? 0
						: SensorInputMode == InputSensorMode.DC && Owner.Owner != null && Owner.Owner.AdvVersion < "4.3.0.0"
							? 0
							: 1;
			}
		}



		public int HarmonicForCreatingVector
		{
			get { return this.GetCzgParameterValue(this.HarmonicForCreatingVector_Param); }
			set { this.SetCzgParameterValue(this.HarmonicForCreatingVector_Param, value); }
		}

		public bool IsCreateVector { get { return HarmonicForCreatingVector != ZeroHarmonicForCreatingVector; } }

		public int SampleForCreatingVector
		{
			get { return this.GetCzgParameterValue(this.SampleForCreatingVector_Param); }
			set { this.SetCzgParameterValue(this.SampleForCreatingVector_Param, value); }
		}

		public LangStringParameter Name_Param { get; set; }

		public String Name
		{
			get { return GetCzgParameterValue(Name_Param); }
			set
			{
				// The previous name is captured before the write so that OnChangedGroupName can
				// pass it on.
				string preName = GetCzgParameterValue(Name_Param);
				SetCzgParameterValue(Name_Param, value);
				// The rename notification goes out first, followed by the call that carries the
				// old name.
				OnNameChanged();
				OnChangedGroupName(preName);
			}
		}
		#endregion Propreties

		#region Constructor
		protected CzgChainGroup(CzgChainType2 chainType, CzgChainMode chainMode)
		{
			// The callback routes parameter-level renames to OnNameChanged.
			this.Name_Param = CreateLangStringParameter("", "", "", this.OnNameChanged);
			this.ChainType = chainType;
			this.ChainMode_Param = this.CreateCzgParameter(chainMode);
			Nominal_Param = CreateCzgParameter(1.0);
			// Nominal and transformation start at 1.0; their change handlers rebuild display
			// strings that list each chain's group value.
			Nominal_Param.ChangedCZGParameterEvent += GetNominal;
			Transformation_Param = CreateCzgParameter(1.0);
			Transformation_Param.ChangedCZGParameterEvent += GetTransformation;
			// Harmonic and sample both start at 0.
			this.HarmonicForCreatingVector_Param = this.CreateCzgParameter<int>();
			this.SampleForCreatingVector_Param = this.CreateCzgParameter<int>();
			// Chains is a live read-only wrapper over the same list that is registered as child
			// entities.
			this.RegisterChildEntities(_chains = new CzgChildObjectList<CzgChain2>(this));
			this.Chains = _chains.AsReadOnly();
		}
		#endregion Constructor

		#region Methods

		#region Public Methods
		/// <summary>
		/// Добавляет канал к областям выборки
		/// </summary>
		/// <param name="name">имя канала</param>
		/// <returns>новый добавленный канал</returns>
		public CzgChain2 AddChain(String name = "")
		{
			// A detached group cannot add chains, because the new chain must also join the owner
			// list.
			if (Owner == null)
				throw new InvalidOperationException(Resources.CzgChain_AddChainException_ChainIsNotAttached);
			// CreateChain lets subclasses choose the concrete chain type.
			var chain = CreateChain();
			chain.Name = name;
			// ChainGroup is set before the chain enters either list, so forwarded properties such
			// as Nominal work from then on.
			chain.ChainGroup = this;
			_chains.Add(chain);
			Owner.Add(chain);
			return chain;
		}
		/// <summary>
		/// Добавляет канал к областям выборки
		/// </summary>
		/// <param name="chain">новый канал</param>
		/// <returns>новый добавленный канал</returns>
		public CzgChain2 AddChain(CzgChain2 chain)
		{
			if (Owner == null)
				throw new InvalidOperationException(Resources.CzgChain_AddChainException_ChainIsNotAttached);

			// Only the group list changes; chain.ChainGroup and the owner list are left as they
			// were.
			_chains.Add(chain);
			return chain;
		}
		/// <summary>
		/// вставляет канал к областям выборки
		/// </summary>
		/// <param name="index"></param>
		/// <param name="chain">новый канал</param>
		/// <returns>новый добавленный канал</returns>
		public CzgChain2 InsertChain(int index, CzgChain2 chain)
		{
			if (Owner == null)
				throw new InvalidOperationException(Resources.CzgChain_AddChainException_ChainIsNotAttached);

			// Inserts at index into the group list only; ChainGroup and the owner list are not
			// touched.
			_chains.Insert(index, chain);
			return chain;
		}
		/// <summary>
		/// Метод переноса канала в эту группу.
		/// Метод переносит канал из текущей группы в this
		/// </summary>
		/// <param name="chain">переносимый канал</param>
		/// <returns>перенесеный канал</returns>
		public CzgChain2 MoveChainToThisGroup(CzgChain2 chain)
		{
			if (Owner == null)
				throw new InvalidOperationException(Resources.CzgChain_AddChainException_ChainIsNotAttached);

			// Removes the chain from its old group's private list, re-points ChainGroup and
			// appends it here; the owner list is not touched.
			chain.ChainGroup._chains.Remove(chain);
			chain.ChainGroup = this;
			_chains.Add(chain);
			return chain;
		}
		/// <summary>
		/// Удаляет канал из области выборки
		/// </summary>
		/// <param name="chain">удаляемый канал</param>
		public void RemoveChain(CzgChain2 chain)
		{
			if (chain == null)
				throw new ArgumentNullException("chain");
			if (Owner == null)
				throw new InvalidOperationException(Resources.CzgChain_AddChainException_ChainIsNotAttached);

			// Removes the chain from both lists, mirroring AddChain(name).
			_chains.Remove(chain);
			Owner.Remove(chain);
		}
		/// <summary>
		/// Получает свободное имя канала
		/// </summary>
		/// <param name="name">свободное имя [текущая культура, СССР, МАР]</param>
		/// <param name="nameParameter">параметр имени канала</param>
		/// <param name="suffix">суффикс имени</param>
		public void GetFreeChainNameParam(String[] name, LangStringParameter nameParameter, string suffix = null)
		{
			if (nameParameter == null)
				throw new ArgumentNullException("nameParameter");
			// Needs entries in the order Ru, En, Es; fewer than three entries are rejected.
			if (name == null || name.Length<3)
				throw new ArgumentNullException("name");
			if (name.Any(string.IsNullOrWhiteSpace))
			{
				// Blank entries are replaced, in the caller's array, with the group's current
				// Name.
				if (String.IsNullOrWhiteSpace(name[0]))
					name[0] = Name;
				if (String.IsNullOrWhiteSpace(name[1]))
					name[1] = Name;
				if (String.IsNullOrWhiteSpace(name[2]))
					name[2] = Name;
		}
			string resultNameRu = name[0];
			string resultNameEn = name[1];
			string resultNameEs = name[2];
			int postfixRu = 1;
			int postfixEn = 1;
			int postfixEs = 1;
			// Each language probes base + suffix + "_" + n for the lowest free n, checked against
			// the ChainGroup name of every chain in Owner; each do-while leaves its counter one
			// past the number it settled on.
			while (true)
			{
				do
				{
					resultNameRu = String.Format(CultureInfo.InvariantCulture, "{0}{1}_{2}", name[0], suffix, postfixRu);
					postfixRu++;
				} while (Owner.Any(ch => ch.ChainGroup.Name_Param.Ru.Equals(resultNameRu)));


				do
				{
					resultNameEn = String.Format(CultureInfo.InvariantCulture, "{0}{1}_{2}", name[1], suffix, postfixEn);
					postfixEn++;
				} while (Owner.Any(ch => ch.ChainGroup.Name_Param.En.Equals(resultNameEn)));
				do
				{
					resultNameEs = String.Format(CultureInfo.InvariantCulture, "{0}{1}_{2}", name[2], suffix, postfixEs);
					postfixEs++;
				} while (Owner.Any(ch => ch.ChainGroup.Name_Param.Es.Equals(resultNameEs)));

				// Equal counters mean all three languages settled on the same number; only then
				// are the names written.
				if (postfixRu == postfixEn && postfixRu == postfixEs)
				{
					//Если все трое свободны 

					nameParameter.Ru = resultNameRu;
					nameParameter.En = resultNameEn;
					nameParameter.Es = resultNameEs;
                    return;			
				}

				// Otherwise all three counters restart from the largest number found. For example,
				// if "A_1" is taken, the counters end at 3, 2, 2; restarting at 2 gives "A_2",
				// "B_2" and "C_2", if these are free, and counters 3, 3, 3, which ends the loop.
				var pustfix = Math.Max(postfixRu, Math.Max(postfixEs, postfixEn)) - 1;
				postfixRu = pustfix;
				postfixEn = pustfix;
				postfixEs = pustfix;
			}
			

		}
		#endregion Public Methods

		#region Protected Methods
		protected abstract CzgChain2 CreateChain();
		/// <summary>
		/// Group renames are handled by the base and also reported to the owner.
		/// </summary>
		protected override void OnNameChanged()
		{
			base.OnNameChanged();
			if (Owner != null) Owner.OnChainGroupNameChanged(this);
		}
		protected void OnChangedGroupName(string prevValue)
		{
			if (Owner != null) Owner.OnChainChangedGroupName(this, prevValue);
		}
		/// <summary>
		/// Every parameter change of the group is forwarded to the owner after the base handling.
		/// </summary>
		protected override void OnCzgParameterChanged(ICzgParameter czgParameter)
		{
			base.OnCzgParameterChanged(czgParameter);
			if (Owner != null) Owner.OnChainGroupCzgParameterChanged(this);
		}

		#endregion Protected Methods

		#region Overriden Good Methods

		/// <summary>
		/// Lists the FullName of every chain, one per line; an empty group gives "".
		/// </summary>
		public override string GetPath()
		{
			return
				string.Join("\n",
					Chains.Select(a => a.FullName));
		}

        /// <summary>
        /// Joins the transformation value read through each chain's ChainGroup, one line per chain;
        /// e.g. three chains pointing to this group, changed from 1.0 to 2.0, give "1\n1\n1" and
        /// "2\n2\n2".
        /// </summary>
        private void GetTransformation(object sender, EventArgs e)
		{
			CZGParameter<double> czgP = sender as CZGParameter<double>;
			if (czgP == null) return;
			czgP.OldValueString = string.Join("\n", Chains.Select(a => a.ChainGroup.Transformation_Param.OldValue));
			czgP.ValueString = string.Join("\n", Chains.Select(a => a.ChainGroup.Transformation_Param.Value));

		}

		/// <summary>
		/// Same pattern as GetTransformation, applied to Nominal.
		/// </summary>
		private void GetNominal(object sender, EventArgs e)
		{
			CZGParameter<double> czgP = sender as CZGParameter<double>;
			if (czgP == null) return;
			czgP.OldValueString = string.Join("\n", Chains.Select(a => a.ChainGroup.Nominal_Param.OldValue));
			czgP.ValueString = string.Join("\n", Chains.Select(a => a.ChainGroup.Nominal_Param.Value));
		}
		#endregion Overriden Good Methods

		#endregion Methods
	}
}
