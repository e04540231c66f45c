/*
 * An input item of a slow-logic input list. It keeps its signal type, address, oscillography flag
 * and linked matrix row as CZG parameters, which the constructor creates. Setting the row first
 * detaches that row from another item in the same list, and the item's name is read from the
 * linked row.
 */
namespace Melrevio.CZGLib.CZG2.LogicOutputs
{
	using System.Linq;
	using CZG;
	using CZG2.Matrix;
	using CZG2.SlowLogic;

	public class CzgSlowLogicInputItem : CZG.CZGElement<CzgSlowLogicInputItemList>, IAddressable
	{
		public bool IsService { get; internal set; }

		public ICzgParameter<LogicSignalType> SignalType_Parameter;

		public LogicSignalType SignalType
		{
			get { return GetCzgParameterValue(SignalType_Parameter); }
			set { SetCzgParameterValue(SignalType_Parameter, value); }
		}


		public ICzgParameter<bool> Oscillography_Parameter;

		public bool Oscillography
		{
			get => GetCzgParameterValue(Oscillography_Parameter);
			set => SetCzgParameterValue(Oscillography_Parameter, value);
		}

        public ICzgParameter<CzgImos2> Imos_Parameter;

        public CzgImos2 Imos
		{
			get { return GetCzgParameterValue(Imos_Parameter); }
			set
			{
			    // Clears the link on the first item in the owning list that already points to this
			    // same row object, which may be this item itself. This keeps one row from being
			    // linked to two inputs.
			    if (Owner?.FirstOrDefault(x => ReferenceEquals(x.Imos, value)) is { } logicOutput)
			        SetCzgParameterValue(logicOutput.Imos_Parameter, null);

				SetCzgParameterValue(Imos_Parameter, value);
			}
		}

		public ICzgParameter<string> Address_Parameter;

		public string Address
		{
			get { return GetCzgParameterValue(Address_Parameter); }
			set { SetCzgParameterValue(Address_Parameter, value); }
		}

		/// <summary>
		/// Leaves the change to the owning list's ChangeAddress; an item with no owner keeps its
		/// address.
		/// </summary>
		public void SetAddress(string value)
		{
			Owner?.ChangeAddress(this, value);
		}

		/// <summary>
		/// Without a linked row the name is an empty string, not null.
		/// </summary>
		public string Name => Imos?.Name ?? string.Empty;

		/// <summary>
		/// A new item is of type bool unless told otherwise, with an empty address, oscillography
		/// off and no row.
		/// </summary>
		public CzgSlowLogicInputItem(LogicSignalType sType = LogicSignalType.@bool)
		{
			Imos_Parameter = CreateCzgParameter<CzgImos2>();
			SignalType_Parameter = CreateCzgParameter(sType);
			Address_Parameter = CreateCzgParameter(string.Empty);
			Oscillography_Parameter = CreateCzgParameter(false);
		}

		public CzgSlowLogicInputItem(bool isService, LogicSignalType sType = LogicSignalType.@bool) : this(sType)
		{
			IsService = isService;
		}
	}
}
