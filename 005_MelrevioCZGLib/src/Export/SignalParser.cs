/*
 * Loads a signal list from an XML file into a Signals tree of groups and signals, and lets callers
 * find a signal by the end of its IEC name. Parse reports failure through its return value and
 * message rather than exceptions, and assigns Signals only when the root element is named Signals;
 * GetSignalByPath searches whatever that property currently holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.Export
{
	public class SignalParser
	{
		public Signals Signals { get; set; }

		public bool Parse(string fileName, out string message)
		{
			try
			{
				if (!File.Exists(fileName))
				{
					message = string.Format(System.Globalization.CultureInfo.CurrentCulture,
						Resources.SignalParser_Parse_File_not_found, fileName);
					return false;
				}

				using (var sr = new StreamReader(fileName, Encoding.UTF8))
				{
					var doc = new XmlDocument();
					// With the resolver set to null, the document does not load external resources
					// the file refers to.
					doc.XmlResolver = null;
					doc.Load(sr);
					var root = doc.DocumentElement;
					// Any other root, or none, still returns true with an empty message and leaves
					// Signals as it was.
					if (root != null && root.Name == "Signals")
					{
						// load
						Signals = new Signals();
						if (root.Attributes["desc1"] != null) Signals.desc1 = root.Attributes["desc1"].Value;
						if (root.Attributes["desc2"] != null) Signals.desc2 = root.Attributes["desc2"].Value;
						if (root.Attributes["iedName"] != null) Signals.iedName = root.Attributes["iedName"].Value;
						// Every child element of the root is taken as a group, and every child of
						// a group as a signal, whatever their element names.
						foreach (var n in root.ChildNodes.OfType<XmlElement>())
						{
							var sg = new SignalGroup();
							if (n.Attributes["group"] != null) sg.GroupName = n.Attributes["group"].Value;
							Signals.SignalGroups.Add(sg);
							foreach (var s in n.ChildNodes.OfType<XmlElement>())
							{
								var signal = new Signal(sg);
								if (s.Attributes["num"] != null)
									signal.num = int.Parse(s.Attributes["num"].Value);
								if (s.Attributes["name"] != null)
									signal.name = s.Attributes["name"].Value;
								if (s.Attributes["iecName"] != null)
								{
									var tmp = s.Attributes["iecName"].Value.Split('.');
									// Keeps only the part before the first dot, e.g.
									// 'LD0/XCBR1.Pos.stVal' becomes 'LD0/XCBR1'.
									signal.iecName = tmp.FirstOrDefault() ?? string.Empty;
								}
								sg.Signals.Add(signal);
							}
						}
					}

					message = string.Empty;
					return true;
				}
			}
			catch (Exception e)
			{
				message = e.Message;
				return false;
			}
		}

		/// <summary>
		/// Returns the first signal, in group and file order, whose IEC name ends with path, so
		/// 'XCBR1' matches 'LD0/XCBR1'; returns null when nothing matches or nothing was parsed.
		/// </summary>
		public Signal GetSignalByPath(string path)
		{
			if (Signals?.SignalGroups == null) return null;
			foreach (var sg in Signals.SignalGroups)
			{
				if (sg?.Signals == null) continue;
				foreach (var s in sg.Signals)
				{
					if (s.iecName != null && s.iecName.EndsWith(path)) return s;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Сигналы
	/// </summary>
	public class Signals
	{
		public string desc1 { get; set; }
		public string desc2 { get; set; }
		public string iedName { get; set; }
		public List<SignalGroup> SignalGroups { get; set; }

		public Signals()
		{
			SignalGroups = new List<SignalGroup>();
		}
	}

	/// <summary>
	/// Группа сигналов
	/// </summary>
	public class SignalGroup
	{
		/// <summary>
		/// Имя группы
		/// </summary>
		public string GroupName { get; set; }
		/// <summary>
		/// Сигналы группы
		/// </summary>
		public List<Signal> Signals { get; set; }
		public SignalGroup()
		{
			Signals = new List<Signal>();
		}
	}

	/// <summary>
	/// Дискретный сигнал
	/// </summary>
	public class Signal
	{
		/// <summary>
		/// Номер сигнала 
		/// </summary>
		public int num { get; set; }
		/// <summary>
		/// Наименование из файла шаблонов
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// Наименование в формате МЭК до первой точки. Структура "LD/LN"
		/// </summary>
		public string iecName { get; set; }
		public SignalGroup Group { get; set; }

		public Signal(SignalGroup group)
		{
			Group = group;
		}
	}
}
