/*
 * Lists two file layouts, CfgDat and Cff, each with a matching XML serialization name.
 */
using System;
using System.Xml.Serialization;

namespace Comtrade
{
	[Serializable]
	public enum ComtradeFile
	{
		[XmlEnum(Name = "CfgDat")]
		CfgDat,

		[XmlEnum(Name = "Cff")]
		Cff,
	}
}
