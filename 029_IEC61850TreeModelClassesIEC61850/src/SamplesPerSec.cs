/*
 * Wraps an unsigned samples-per-second value as a tree element, exposes it as an editable property
 * and copies it into CidSamplesPerSec objects. Both constructors create the parameter first, so
 * Value works before any CID value is copied in.
 */
using System;
using System.Xml;
using MementoMaster.Classes;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
	public class SamplesPerSec : BaseElement61850
	{
		public override string Name
		{
			get => "SamplesPerSec";
			// Assignments are ignored, so Name always stays fixed.
			set { }
		}

		public Parameter<uint> ValueParam;
		public uint Value
		{
			get => ValueParam.Value;
			set => ValueParam.Value = value;
		}

		public SamplesPerSec() : base(Node61850Type.SamplesPerSec)
		{
			ValueParam = CreateParameter<uint>(0);
			UpdateProperties();
		}

		public SamplesPerSec(CidSamplesPerSec elem) : this()
		{
			Value	 = elem.value;
		}

		public override void UpdateProperties()
		{
			base.UpdateProperties();
			AddReplaceProperty(new PropParameter(this, "Value", (o) =>
			{
				try
				{
					// This is an unboxing cast, so a boxed int or a null throws, and the setter
					// returns false without storing anything.
					Value = (uint)o;
				}
				catch
				{
					return false;
				}
				return true;
			}, () => Value, Value.GetType(), false, null, null));
		}

		public override CidBase PackToCid()
		{
			var cid = new CidSamplesPerSec((XmlElement)null);
			return PackToCid(cid);
		}

		public override CidBase PackToCid(CidBase cid)
		{
			CidSamplesPerSec it;
			// Any other CidBase type throws before the base class packs anything.
			if ((it = cid as CidSamplesPerSec) == null) throw new ArgumentException();
			it.value = Value;
			return base.PackToCid(cid);
		}
	}
}
