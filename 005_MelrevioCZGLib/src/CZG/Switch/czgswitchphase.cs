/*
 * Represents one phase of a switch, holding its owning switch, analog input vectors, switching
 * conditions, Off and On start-switch lists, and four operation degree values. The constructor
 * seeds a single ImosAnalyzing condition. That condition's first two parameters are exposed as
 * OffImos and OnImos when they are matrix inputs of the config.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZGFileIO;

namespace Melrevio.CZGLib.CZG.Switch
{
	/// <summary>
	/// Фаза выключателя
	/// </summary>
    [Serializable]
	public class CZGSwitchPhase : CZGElement<CZGSwitchPhaseList>
	{
		/// <summary>
		/// Holds four double parameters, one per operation degree, created once in the constructor;
		/// indices outside 0–3 throw.
		/// </summary>
		private readonly ReadOnlyCollection<CZGParameter<double>> OperationDegreeParams;

		public const int OperationDegreesCount = 4;
		#region Fields

		private CZGSwitch m_OwningSwitch;
		private CZGSwitchVectorList m_SwitchVectors;
		private CZGSwitchConditionList m_SwitchConditions;
		private CZGSwitchStartSwitchesList m_SwitchStartSwitchesOff;
		private CZGSwitchStartSwitchesList m_SwitchStartSwitchesOn;

		#endregion

		#region Properties

		/// <summary>
		/// Выключатель, которому принадлежит данная фаза.
		/// </summary>
		public CZGSwitch OwningSwitch
		{
			get
			{
				return m_OwningSwitch;
			}
		}

		/// <summary>
		/// Коллекция входных аналоговых сигналов фазы.
		/// </summary>
		public CZGSwitchVectorList SwitchVectors
		{
			get
			{
				return m_SwitchVectors;
			}
		}

		/// <summary>
		/// Коллекция условий коммутации.
		/// </summary>
		public CZGSwitchConditionList SwitchConditions
		{
			get
			{
				return m_SwitchConditions;
			}
		}

		/// <summary>
		/// Коллекция определения количества аварийных коммутаций по условиям отключения.
		/// </summary>
		public CZGSwitchStartSwitchesList SwitchStartSwitchesOff
		{
			get
			{
				return m_SwitchStartSwitchesOff;
			}
		}

		/// <summary>
		/// Коллекция определения количества аварийных коммутаций по условиям включения.
		/// </summary>
		public CZGSwitchStartSwitchesList SwitchStartSwitchesOn
		{
			get
			{
				return m_SwitchStartSwitchesOn;
			}
		}

		/// <summary>
		/// Индекс фазы в Выключателе
		/// </summary>
		public int IndexInTheSwitch 
		{
			get { return OwningSwitch.IndexOf(this); }
		}

		public CzgImos2 OffImos
		{
			get { return getParameterImos(0); }
		}

		public CzgImos2 OnImos
		{
			get { return getParameterImos(1); }
		}
		#endregion
		#region Constructors

		public CZGSwitchPhase(CZGSwitchPhaseList owner, CZGSwitch owningSwitch)
			:base(owner)
		{
			if (owningSwitch == null)
				throw new ArgumentNullException("owningSwitch");

			// The owning switch is set only here and is never reassigned in this class.
			m_OwningSwitch = owningSwitch;
			RegisterChildEntities
				(
					m_SwitchVectors = new CZGSwitchVectorList(this),
					m_SwitchConditions = new CZGSwitchConditionList(this),
					m_SwitchStartSwitchesOff = new CZGSwitchStartSwitchesList(this),
					m_SwitchStartSwitchesOn = new CZGSwitchStartSwitchesList(this)
				);

			// The default condition's "0" strings resolve to null, so OffImos and OnImos return
			// null until real indices are loaded. AcceptChanges is called after this seeding.
			SwitchConditions.Add(new CZGSwitchCondition(SwitchConditions, SwitchConditionType.ImosAnalyzing, new object[] { "0", "0", "0", "0" }));
			AcceptChanges();

			OperationDegreeParams = new ReadOnlyCollection<CZGParameter<double>>
				(Enumerable.Range(0, OperationDegreesCount).Select(i => CreateCzgParameter<double>()).ToList());
		}

		#endregion
		#region Methods

		public CZGSwitchStartSwitchesList GetStartSwitchTable(SwitchTableInfoType switchTableType)
		{
			// Any value other than Off selects the On list.
			return switchTableType == SwitchTableInfoType.Off ? m_SwitchStartSwitchesOff : m_SwitchStartSwitchesOn;
		}

		public double GetOperationDegreeValue(int operationDegreeIndex)
		{
			return OperationDegreeParams[operationDegreeIndex].Value;
		}

		public void SetOperationDegreeValue(int operationDegreeIndex, double operationDegreeValue)
		{
			this.SetCzgParameterValue(OperationDegreeParams[operationDegreeIndex], operationDegreeValue);
		}

		private CzgImos2 getParameterImos(int parameterIndex)
		{
			var availableMatrixInputs = Owner.Owner.GetMatrixInputs().ToList();
			// Index 0 is the Off input and index 1 the On input of the first condition. A value
			// that is not among the config's current matrix inputs, including null, yields null;
			// with no conditions, or too few parameters, the indexers throw.
			return availableMatrixInputs.Contains(SwitchConditions[0].Parameters[parameterIndex]) 
				? (CzgImos2)SwitchConditions[0].Parameters[parameterIndex] 
				: null;
		}

		public override string GetPath()
		{
			// The path is the switch's path, then the Degree0 resource formatted with the 1-based
			// phase index, then the name; the first phase gets 1.
			return m_OwningSwitch.GetPath() + Features.PathSeparationSymbol +
				string.Format(Resources.Degree0, IndexInTheSwitch + 1) + Features.PathSeparationSymbol + Name;
		}
		#endregion
	}
}
