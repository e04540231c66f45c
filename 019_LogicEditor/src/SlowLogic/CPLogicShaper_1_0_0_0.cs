/*
 * Compiles a logic scheme from the editor into a list of text records: a buffer section, then a
 * logic section of ordered functions. Build first wraps the scheme's box-border elements as
 * LogicObjects in the shared schemeObject. It connects them by following the drawn lines, expands
 * nested subschemes into that same collection, drops objects with no links, and checks that every
 * input is fed. It then moves the objects feeding the output buffer to the front in dependency
 * order and groups links by buffer and signal type into Buffers. A link's address is its position
 * in its Buffers list, so InitBuffers must run before any address is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

// ReSharper disable once CheckNamespace
namespace LogicEditor.SlowLogic
{
	/// <summary>
	/// Shared state for one compile. schemeObject is the flat object collection that every stage
	/// reads and rewrites, and inputBuffer and outputBuffer wrap the scheme's input and output
	/// elements. Every stage is virtual, so a derived shaper can replace it, and Version is written
	/// into the main logic section.
	/// </summary>
	public class CPLogicShaper_1_0_0_0
	{
		protected readonly SchemeObject schemeObject = null;
		protected LogicScheme logicScheme;
		protected LogicObject inputBuffer;
		protected LogicObject outputBuffer;
		/// <summary>
		/// Filled by InitBuffers with the keys Inputs, Outputs and TempValues, in that order;
		/// GetLinkAddress returns the first buffer whose list holds a link, and the link's index in
		/// that list is its address.
		/// </summary>
		protected readonly Dictionary<SubBufferType, Dictionary<SchemeSignalType, List<InOutLink>>> Buffers = new Dictionary<SubBufferType, Dictionary<SchemeSignalType, List<InOutLink>>>();
		protected SlowLogicSchemeType schemeType;
		
		/// <summary>
		/// Owner list of the first logical element that has one, or null when none does; null
		/// counts as zero settings everywhere below.
		/// </summary>
		private readonly Melrevio.CZGLib.CZG2.Logic.CzgCPLogicElementsList czgLEList;
		private readonly CzgFunctionalBlockList czgFBList;
		
		private readonly Dictionary<SubBufferType, int> bufferSizes;

		protected virtual string Version => "1.0.0.0";
		protected virtual string NotConnectedInputsSrt => Properties.Resources.ErrorInSlowLogic_NotConnectedInput;

		public CPLogicShaper_1_0_0_0(LogicScheme scheme, SlowLogicSchemeType _schemeType, bool ignoreNotConnectedOuts = false)
		{
			schemeType = _schemeType;
			schemeObject = new SchemeObject(ignoreNotConnectedOuts);
			SetLogicScheme(scheme ?? throw new Exception("Null CP logic scheme"));
			var logicElement = logicScheme.Elements.OfType<LogicalElement>()
				.Concat(logicScheme.Elements.OfType<LogicalElement>().Where(x => x.Subscheme != null)
					.SelectMany(x => ((LogicScheme)x.Subscheme).Elements).OfType<LogicalElement>())
				.FirstOrDefault(e => e.CzgLogicalElement?.Owner != null);
			
			czgLEList = logicElement?.CzgLogicalElement.Owner as Melrevio.CZGLib.CZG2.Logic.CzgCPLogicElementsList;

			var funcBlock =
				logicScheme.Elements.OfType<FunctionalBlockElement>()
					.Concat(logicScheme.Elements.OfType<FunctionalBlockElement>().Where(x => x.Subscheme != null)
						.SelectMany(x => ((LogicScheme)x.Subscheme).Elements).OfType<FunctionalBlockElement>())
					.FirstOrDefault(e => e.FunctionalBlock?.Owner != null);
			
			czgFBList = funcBlock?.FunctionalBlock.Owner;
		}

		public virtual void SetLogicScheme(LogicScheme scheme)
		{
			logicScheme = scheme;
		}

		protected virtual void LateLink(SchemeObject so)
		{
		}

		/// <summary>
		/// Stages run in a fixed order: wrap elements, link top-level lines, expand subschemes, the
		/// LateLink hook, prune unlinked objects, then check that inputs are fed. An exception from
		/// any stage becomes a false result with its text appended; a false PrepareScheme returns
		/// false with an empty message.
		/// </summary>
		public virtual bool PrepareAndCheckScheme(out string message, bool allowModifyConfig)
		{
			message = String.Empty;
			try
			{
				if (!PrepareScheme(allowModifyConfig)) return false;
				if (!LinkObjects(schemeObject, logicScheme.Elements))
				{
					message = Properties.Resources.CPLogicShaper_CompilingError;
					return false;
				}
				// ToList snapshots the wrappers first, because ExtractAndLinkSubscheme removes
				// from and adds to schemeObject while this loop runs.
				schemeObject.Where(lo => lo.HasSubScheme).ToList().ForEach(x =>
				{
					if (!ExtractAndLinkSubscheme(schemeObject, x, allowModifyConfig))
						throw new Exception(Properties.Resources.ExtractAndLinkSubscheme_Error);
				});
				LateLink(schemeObject);
				// Pruning happens after expansion, so subscheme wrappers have already been
				// replaced and only objects left fully isolated are dropped.
				var objsNoNotConnected = schemeObject.Where(lo => !lo.InLinks.Any() && !lo.OutLinks.Any()).ToList();

				objsNoNotConnected.Each(schemeObject.Remove);

				if (!SchemeCanBeCompiled)
				{
					message = Properties.Resources.ErrorInSlowLogic_NotConnectedInput;
					return false;
				}
			}
			catch (Exception e)
			{
				message = Properties.Resources.CPLogicShaper_CompilingError + ": " + e.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// On failure content holds one message line. AnalizeAndOrderObjects must precede
		/// InitBuffers: it resets IsHandled and marks only the objects that feed the output buffer,
		/// and InitBuffers collects out-links only from marked functions.
		/// </summary>
		public virtual bool Build(out List<string> content)
		{
			try
			{
				content = new List<string>();
                
				string message;
				if(!PrepareAndCheckScheme(out message, true)) {
					content.Add(message);
					return false;
				} 
								
				// Здесь выполняем упорядочивание
				AnalizeAndOrderObjects();

                InitBuffers();
				GenerateSections(content);
			}
			catch (Exception e)
			{
				content = new List<string>(){Properties.Resources.CPLogicShaper_CompilingError + ": " + e.Message};
				return false;
			}
			return true;
		}

		/// <summary>
		/// The buffer section comes first, but the logic section is what assigns each link its
		/// address, through GetLinkAddress.
		/// </summary>
		protected virtual void GenerateSections(List<string> content)
		{
			GenerateBufSection(content);
			GenerateLogicSection(content, schemeObject, LogicRecordGenerator.GetLogicOpenTag(), LogicRecordGenerator.GetLogicCloseTag());
		}

		/// <summary>
		/// The input buffer is excluded because its in-links are not expected to have a source. For
		/// example, a function with two inputs and only one wire keeps a null LinkFrom, which fails
		/// the check. A scheme with no in-links passes.
		/// </summary>
		protected virtual bool SchemeCanBeCompiled =>
			schemeObject.Except(new[] { inputBuffer }).SelectMany(x => x.InLinks).All(x => x.LinkFrom != null);

		/// <summary>
		/// Only the first input element and the first output element become buffers; every other
		/// box-border element becomes an ordinary object.
		/// </summary>
		protected virtual bool PrepareScheme(bool allowModifyConfig)
		{
			schemeObject.Clear();
			var elements = logicScheme.Elements.ToList();
			var input = elements.OfType<SlowLogicInputsElement>().FirstOrDefault();
			var output = elements.OfType<SlowLogicOutputsElement>().FirstOrDefault();
			
            try
			{
				if (input != null)
				{
					inputBuffer = new LogicObject(input, schemeObject, false);
					schemeObject.Add(inputBuffer);
				}
				if (output != null)
				{
					outputBuffer = new LogicObject(output, schemeObject, false);
					schemeObject.Add(outputBuffer);
				}
				schemeObject.AddRange(elements.Except(new BoxBorderLogicalElement[] { input, output }).OfType<BoxBorderLogicalElement>()
					.Select(e => new LogicObject(e, schemeObject, true)));
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A false result comes only from an exception, such as a connector that is not a
		/// PrimConnector in the cast below; lines with no source or no targets are simply skipped.
		/// </summary>
		protected virtual bool LinkObjects(SchemeObject so, LogicElementsList eList)
		{
			var lines = eList.OfType<ComplexLine>().ToArray();
			var inLinks = so.SelectMany(o => o.InLinks).ToArray();
			var outLinks = so.SelectMany(o => o.OutLinks).ToArray();
			try
			{
				// Lines are processed one at a time, so Connect on shared OutLinks is never called
				// concurrently from several threads.
				lines.ToList().ForEach(line =>
				{
					// A branch segment may lack an OutConnector, so the walk climbs ParentLine to
					// the segment that holds the source connector.
					var l = line;
					while (l != null && l.OutConnector == null)
						l = l.ParentLine;
					if (l == null) return;
					OutLink outLink = outLinks.FirstOrDefault(x => x.Connector == l.OutConnector);
					if (outLink == null) return;
					// Targets are the inputs listed on the line plus the input at the line's own
					// InConnector. If that own input is already connected, the whole line is
					// skipped.
					List<InLink> links = inLinks.Where(x => line.LinkedInputConnectors.Contains((PrimConnector)x.Connector)).ToList();
					InLink link = inLinks.FirstOrDefault(x => x.Connector == line.InConnector);
					if(link?.Connected == true) return;
					if(link != null && !links.Contains(link))
						links.Add(link);
					if (!links.Any()) return;
					links.ForEach(l1 => l1.Connect(outLink));
				});
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes one buffer line and one count line per non-empty signal list. The settings
		/// buffers are written only when ss is positive.
		/// </summary>
		protected void GenerateBufSection(List<string> sl)
		{
			var result = sl;
			result.Add(LogicRecordGenerator.GetBufferOpenTag());

			Buffers.ToList().ForEach(bt =>
			{
				bt.Value.ToList().ForEach(st =>
				{
					if(!st.Value.Any()) return;
					result.Add(LogicRecordGenerator.GetBufferLine(bt.Key, st.Key));
					result.Add(LogicRecordGenerator.GetSignalCountLine(st.Value.Count));
				});
			});

			// For example, 3 element settings, 2 block settings and 2 triggers give ss = 7. Each
			// trigger adds one slot, written once as SettingValues and once as WorkingSettings.
			int ss = (czgLEList?.GetTotalSettingsNumber() ?? 0) + (czgFBList?.GetTotalSettingsNumber() ?? 0);
			ss += schemeObject.Count(x => x.LogicalElement is FTrigger || x.LogicalElement is RTrigger);

			if (ss > 0)
			{
				result.Add(LogicRecordGenerator.GetBufferLine(SubBufferType.SettingValues, SchemeSignalType.@float));
				result.Add(LogicRecordGenerator.GetSignalCountLine(ss));

				result.Add(LogicRecordGenerator.GetBufferLine(SubBufferType.WorkingSettings, SchemeSignalType.@float));

				result.Add(LogicRecordGenerator.GetSignalCountLine(ss));
			}

			result.Add(LogicRecordGenerator.GetBufferCloseTag());
		}

		protected virtual void GenerateLogicSection(List<string> sl, SchemeObject so, string openTag, string closeTag)
		{
			var result = sl;
			result.Add(openTag);
			// Only the main logic writes the version record.
			bool isMainLogic = so == schemeObject;
			if (isMainLogic)
				result.Add(LogicRecordGenerator.GetVersionRec(this.Version));
			if (outputBuffer == null)
			{
				result.Add(LogicRecordGenerator.GetFuncNumberRec(0));
				result.Add(closeTag);
			}
			else
			{
				var copySection = new List<string>();

				// The XOR keeps links not marked FromSubScheme for the main logic and only the
				// marked ones otherwise.
				var outBufLinks = outputBuffer.InLinks.Where(x => so.Contains(x.LinkFrom?.Parent) || x.LinkFrom?.Parent == inputBuffer).Where(x => isMainLogic ^ x.FromSubScheme);
				int copyCount = 0;
				int copyFuncCount = 0;
				// Copy records go into copySection: one copy function per signal type with output
				// links, followed by source and destination address pairs. They are appended after
				// all other functions.
				Enum.GetValues(typeof(SchemeSignalType)).OfType<SchemeSignalType>().Each(st =>
				{
					var l = outBufLinks.Where(il => il.SignalType == st);
					int count = l.Count();
					if (count > 0)
					{
						copySection.Add(LogicRecordGenerator.GetCopyFuncRec(st));
						copySection.Add(LogicRecordGenerator.GetCopyNumberRec(count));
						copyFuncCount++;
					}
					copyCount += count;
					l.Each(il =>
					{
						copySection.Add(GetLinkAddress(il.LinkFrom, true));
						copySection.Add(GetLinkAddress(il, false));
					});
				});

				var functions = so.Where(x => x.IsFunction && x.IsHandled);
				// The count includes the copy functions, e.g. 4 handled functions plus copies for
				// 2 signal types gives 6.
				result.Add(LogicRecordGenerator.GetFuncNumberRec(functions.Count() + copyFuncCount));
				
				List<int> settingsAdresses = new List<int>();
				int curAddress = 0;
				// These are start offsets of each element's settings; counts 2, 0, 3 give 0, 2, 2.
				// The lookup below uses the element's Index as the position in this list.
				czgLEList?.ToList().ForEach(x =>
				{
					settingsAdresses.Add(curAddress);
					curAddress += x.SettingCount;
				});

				int settingsFromEmbededFBs = czgLEList?.GetTotalSettingsNumber() ?? 0;
				int settingsFromFBs = czgFBList?.GetTotalSettingsNumber() ?? 0;
				// Trigger slots start after all element and block settings and take one slot each,
				// through curAddressForVariable++.
				int curAddressForVariable = settingsFromEmbededFBs + settingsFromFBs;

				List<int> fbSettingsAdresses = new List<int>();

				// Block settings follow the element settings; an element total of 5 and blocks
				// with 4 and 1 settings give offsets 5 and 9.
				curAddress = settingsFromEmbededFBs;
				czgFBList?.ToList().ForEach(fb =>
				{
					fbSettingsAdresses.Add(curAddress);
					curAddress += fb.LogicElements.Sum(e => e.LogicElement.SettingCount);
				});

				functions.Each(lo =>
				{
					if (lo.LogicalElement == null) return;
					result.Add(LogicRecordGenerator.GetFuncIndexRec(LogicFunctions.GetFuncType(lo.LogicalElement), ((LogicSchemeObject)lo.LogicalElement).Name));
					result.Add(LogicRecordGenerator.GetFuncInputsCountRec(lo.InLinks.Count));
					foreach (var link in lo.InLinks)
					{
						// An input's address is its source link's address, while an output uses
						// its own. Empty addresses are skipped, but the count written above still
						// includes them.
						var address = GetLinkAddress(link.LinkFrom, false);
						if (!string.IsNullOrEmpty(address))
							result.Add(address);
					}
					result.Add(LogicRecordGenerator.GetFuncOutputsCountRec(lo.OutLinks.Count));
					lo.OutLinks.ForEach(x =>
					{
						var address = GetLinkAddress(x, true);
						if (!string.IsNullOrEmpty(address))
							result.Add(address);
					});

					if (lo.LogicalElement.CzgLogicalElement?.SettingCount > 0)
					{
						int index = settingsAdresses[lo.LogicalElement.CzgLogicalElement.Index];
						
						result.Add(LogicRecordGenerator.GetSettingAddressLine(SubBufferType.SettingValues, SchemeSignalType.@float, index));
						result.Add(LogicRecordGenerator.GetSettingAddressLine(SubBufferType.WorkingSettings, SchemeSignalType.@float, index));
					}
					// A block with settings takes the block branch and never a trigger slot.
					if (lo.LogicalElement is FunctionalBlockElement fblock &&
							fblock.FunctionalBlock.LogicElements.Sum(e => e.LogicElement.SettingCount) > 0)
					{
						int index = fbSettingsAdresses[fblock.FunctionalBlock.Index];
						
						result.Add(LogicRecordGenerator.GetSettingAddressLine(SubBufferType.SettingValues, SchemeSignalType.@float, index));
						result.Add(LogicRecordGenerator.GetSettingAddressLine(SubBufferType.WorkingSettings, SchemeSignalType.@float, index));
					}
					else if (lo.LogicalElement is FTrigger || lo.LogicalElement is RTrigger)
					{
						result.Add(LogicRecordGenerator.GetSettingAddressLine(SubBufferType.SettingValues, SchemeSignalType.@float, curAddressForVariable));
						result.Add(LogicRecordGenerator.GetSettingAddressLine(SubBufferType.WorkingSettings, SchemeSignalType.@float, curAddressForVariable++));
					}
				});
				result.AddRange(copySection);
				result.Add(closeTag);
			}
		}

		/// <summary>
		/// Besides returning the record, this stores the buffer and index on the link through
		/// SetAddress. The result is empty for null or for a link in no buffer.
		/// </summary>
		protected virtual string GetLinkAddress(InOutLink link, bool isOut)
        {
            if (link == null) return string.Empty;

            foreach (var bufType in this.Buffers)
            {
                if(!bufType.Value.ContainsKey(link.SignalType)) continue;
                var list = bufType.Value[link.SignalType];
                int index = list.IndexOf(link);
                if (index < 0) continue;
                link.SetAddress(bufType.Key, index);
                return LogicRecordGenerator.GetAddressLine(bufType.Key, link.SignalType, index, isOut);
            }
            return string.Empty;
        }
		
        protected virtual List<LogicObject> AllObjects => schemeObject.ToList();

        /// <summary>
        /// Within each signal type, links keep the order of their objects, so the ordering pass
        /// decides the TempValues addresses.
        /// </summary>
        protected virtual void InitBuffers()
        {
            // Buffers is cleared first, so a second Build on the same instance starts from empty
            // buffers.
            Buffers.Clear();
            // Each buffer gets a fresh dictionary, so no signal list is shared between buffers.
            var links = new Dictionary<SchemeSignalType, List<InOutLink>>();
            if (inputBuffer != null)
            {
                inputBuffer.OutLinks.ForEach(link =>
                {
                    if (!links.ContainsKey(link.SignalType)) links.Add(link.SignalType, new List<InOutLink>());
                    links[link.SignalType].Add(link);
                });
                Buffers.Add(SubBufferType.Inputs, links);
            }
            links = new Dictionary<SchemeSignalType, List<InOutLink>>();
            if (outputBuffer != null)
            {
                outputBuffer.InLinks.ForEach(link =>
                {
                    if (!links.ContainsKey(link.SignalType)) links.Add(link.SignalType, new List<InOutLink>());
                    links[link.SignalType].Add(link);
                });
                Buffers.Add(SubBufferType.Outputs, links);
            }
            links = new Dictionary<SchemeSignalType, List<InOutLink>>();
            var outLinks = AllObjects.Where(x => x.IsFunction && x.IsHandled).SelectMany(x => x.OutLinks).ToList();
            outLinks.ForEach(link =>
            {
                if (!links.ContainsKey(link.SignalType)) links.Add(link.SignalType, new List<InOutLink>());
                links[link.SignalType].Add(link);
            });
            Buffers.Add(SubBufferType.TempValues, links);
        }

		/// <summary>
		/// Replaces the wrapper lo with the subscheme's own objects. They are linked internally in
		/// a separate collection, then their open inputs and the wrapper's consumers are rewired to
		/// the outer scheme by connector number.
		/// </summary>
		protected virtual bool ExtractAndLinkSubscheme(SchemeObject sObj, LogicObject lo, bool allowModifyConfig)
		{
			if (lo == null || !lo.HasSubScheme) return false;
			var elements = ((LogicScheme)lo.LogicalElement.Subscheme).Elements;

			var bbLElements = elements.OfType<BoxBorderLogicalElement>().ToList();
			var elms = elements.OfType<InOutElement>();
			var lines = elements.OfType<ComplexLine>();

			var so = new SchemeObject(false);
			so.AddRange(bbLElements.Select(e => new LogicObject(e, so, true)));

			if (!LinkObjects(so, elements)) return false;

			var inLinks = so.SelectMany(e => e.InLinks).Where(lnk => lnk.LinkFrom == null).ToList();

			var inputs = elms.Where(elm => elm.IsIn);
			
			// Each unfed inner input is traced back to an input element. That element's
			// InOutNumber picks the wrapper input whose outer source is connected directly.
			// Numbers out of range are skipped.
			inLinks.ForEach(lnk =>
			{
				var line = lines.FirstOrDefault(l => l.InConnector == lnk.Connector && lnk.Connector != null);
				while (line != null && line.OutConnector == null) line = line.ParentLine;
				if (line?.OutConnector == null) return;
				var inp = inputs.FirstOrDefault(x => x.Connector == line.OutConnector);
				if (inp?.Connector == null) return;
				var n = inp.Connector.InOutNumber;
				if (n >= lo.InLinks.Count) return;
				var linkFrom = lo.InLinks[n].LinkFrom;
				if (linkFrom == null) return;
				linkFrom.AddAssignedConnector(inp.Connector);
				lnk.Connect(linkFrom);
			});

			var outputs = elms.Where(o => o.IsOut).ToList();
			var outLinks = so.SelectMany(e => e.OutLinks).ToList();

			// Output number n maps to the wrapper's out-link n, and all its consumers are
			// reattached to the inner source driving that output. Without a driving line, those
			// consumers are disconnected.
			outputs.ForEach(outElm =>
			{
				if (outElm.Connector == null) return;
				var line = lines.FirstOrDefault(l => l.InConnector == outElm.Connector && outElm.Connector != null);
				while (line != null && line.OutConnector == null) line = line.ParentLine;
				var n = outElm.Connector.InOutNumber;
				if (n >= lo.OutLinks.Count) return;
				var link = lo.OutLinks[n];

				if (line?.OutConnector == null)
					link.LinksTo.ToList().ForEach(l => l.Disconnect());
				else
				{
					var outLink = outLinks.FirstOrDefault(l => l.Connector == line.OutConnector);
					// The output is driven straight from an input element, so the outer source of
					// that input feeds the consumers directly, and the wrapper's own input is
					// detached from it.
					if (outLink == null)
					{
						var inp = inputs.FirstOrDefault(x => x.Connector == line.OutConnector);
						if (inp?.Connector == null) return;
						var ii = inp.Connector.InOutNumber;
						if (ii >= lo.InLinks.Count) return;
						outLink = lo.InLinks[ii].LinkFrom;
						if (outLink?.LinksTo == null) lo.InLinks[ii].LinkFrom = null;
						else
							outLink.LinksTo.Remove(lo.InLinks[ii]);
					}
					if (outLink == null) return;
					link.LinksTo.ToList().ForEach(l => l.Connect(outLink));

					outLink.AddAssignedConnector(link.Connector);
					outLink.AddAssignedConnector(outElm.Connector);
				}
			});
			// The wrapper is removed only now, because its InLinks and OutLinks were read above.
			sObj.Remove(lo);
			sObj.AddRange(so);
			var isError = false;
			
			// Nested subschemes are expanded into sObj, so all objects end up in one collection. A
			// failure sets isError but expansion continues.
			so.Where(obj => obj.HasSubScheme).ToList().ForEach(x =>
			{
				if (!ExtractAndLinkSubscheme(sObj, x, allowModifyConfig)) isError = true;
			});

			return !isError;
		}

		/// <summary>
		/// Moves the objects reached backwards from the output buffer to the front of so, sources
		/// before consumers; unreached objects follow in their old order. If output is fed by C and
		/// C by A and B, the front becomes A, B, C.
		/// </summary>
		protected virtual void AnalizeAndOrderObjects(SchemeObject so = null)
		{
			so = so ?? schemeObject;
			so.ForEach(x => x.IsHandled = false);
			var objList = GetObjects(outputBuffer).Where(x => so.Contains(x) || x == inputBuffer).ToList();
			for (int i = 0; i < objList.Count; i++)
			{
				var lo = objList[i];
				so.Remove(lo);
				so.Insert(i, lo);
			}
		}


		public List<LogicalFunction> GetFunctions()
		{
			return schemeObject.Select(x => x.LogicalFunction).Where(x => x != null).ToList();
		}

		/// <summary>
		/// Depth-first, each source yields its own sources and then itself. IsHandled stops repeats
		/// and cycles, and neither lo nor the input buffer is yielded. Marks are set only as the
		/// sequence is enumerated, so callers must enumerate it fully.
		/// </summary>
		protected IEnumerable<LogicObject> GetObjects(LogicObject lo)
		{
			if (lo == null) yield break;
            foreach(var link in lo.InLinks)
            {
                var t = link.LinkFrom?.Parent;
                if (t != null && !t.IsHandled && t != this.inputBuffer)
                {
                    t.IsHandled = true;
                    foreach(var link1 in GetObjects(t)) yield return link1;
                    yield return t;
                }
            }
		}
	}
}
