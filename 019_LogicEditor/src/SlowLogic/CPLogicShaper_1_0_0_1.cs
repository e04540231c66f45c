/*
 * Compiles a logic scheme into sections and unfolds calculation-block containers. For a
 * calculation-block scheme it builds the object list from the output element and the box-border
 * elements. For a main scheme, each container's subscheme is moved into a separate sub-scheme
 * list. Its signal elements are rewired onto input-buffer links, and its output onto the
 * output-buffer link chosen by the container's SlowLogicOutput index. Both lists are ordered,
 * checked together through AllObjects, and emitted as the main and sub logic sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Syrotec.AltFXtension;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;

using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

namespace LogicEditor.SlowLogic
{
	public class CPLogicShaper_1_0_0_1 : CPLogicShaper_1_0_0_0
	{
		protected override string Version{ get {return "1.0.0.1";} }

		protected override string NotConnectedInputsSrt { get { return Resources.ErrorInSlowLogic_NotConnectedInputOfSchemeOrCalcBlocks; } }

		/// <summary>
		/// Holds the objects taken out of calculation blocks, kept apart from schemeObject so they
		/// are written to the sub-logic section.
		/// </summary>
		protected readonly SchemeObject subSchemeObject = null;

		public CPLogicShaper_1_0_0_1(LogicScheme scheme, SlowLogicSchemeType sType, bool ignoreNotConnectedOuts = false) : base(scheme, sType, ignoreNotConnectedOuts)
		{
			subSchemeObject = new SchemeObject(ignoreNotConnectedOuts);
		}

		/// <summary>
		/// Builds schemeObject for a calculation-block scheme: the first output InOutElement
		/// becomes the output buffer, and every other BoxBorderLogicalElement becomes an object;
		/// any exception while doing so is reported as false instead of propagating.
		/// </summary>
		protected virtual bool PrepareCalcBlockScheme()
		{
			this.schemeObject.Clear();

			List<LogicSchemeElement> list = logicScheme.Elements.ToList();
			var outBufferElm = list.FirstOrDefault(e => e is InOutElement && (e as InOutElement).IsOut) as InOutElement;

			try
			{
				outputBuffer = new LogicObject(outBufferElm, schemeObject, true);
				schemeObject.Add(outputBuffer);

				schemeObject.AddRange(list.Except(new[] { outBufferElm }).OfType<BoxBorderLogicalElement>().Select(e => new LogicObject(e, schemeObject, true)));
			}
			catch
			{
				return false;
			}

			return true;
		}

		protected override bool PrepareScheme(bool allowModifyConfig)
		{
			return schemeType == SlowLogicSchemeType.CalculationBlock ? PrepareCalcBlockScheme() : base.PrepareScheme(allowModifyConfig);
		}

		protected override List<LogicObject> AllObjects
		{
			// Builds a new list on each read, main-scheme objects first and then sub-scheme
			// objects.
			get { return schemeObject.Concat(subSchemeObject).ToList(); }
		}

		protected override bool SchemeCanBeCompiled
		{
			get { return base.SchemeCanBeCompiled && !HasError; }
		}

		protected virtual bool HasError
		{
			get
			{
				// A main scheme fails if any signal element inside any container's subscheme has
				// no Signal; a calculation-block scheme fails only for a signal element with no
				// Signal whose LoadedSignalIndex is also -1.
				return (schemeType == SlowLogicSchemeType.MainScheme
					   && logicScheme.Elements.OfType<CalculationBlockContainer>().SelectMany(x => ((LogicScheme)x.Subscheme).Elements.OfType<SignalElement>()).Any(x => x.Signal == null))
					   || (schemeType == SlowLogicSchemeType.CalculationBlock && logicScheme.Elements.OfType<SignalElement>().Any(x => x.Signal == null && x.LoadedSignalIndex == -1));
			}

		}

		/// <summary>
		/// inElms holds the subscheme's output InOutElements; each is traced through the line
		/// ending at its connector to the object output feeding that line, and all of them are
		/// connected to the same output-buffer link.
		/// </summary>
		protected virtual bool ExtractCalcBlockSubScheme(LogicObject lo, bool allowModifyConfig)
		{
			var elements = ((LogicScheme)lo.LogicalElement.Subscheme).Elements;
			var inElms = elements.OfType<InOutElement>().Where(x => x.IsOut);
			var lines = elements.OfType<ComplexLine>();

			SchemeObject so = new SchemeObject(false);
			so.AddRange(((LogicScheme)lo.LogicalElement.Subscheme).Elements.OfType<BoxBorderLogicalElement>().Select(e => new LogicObject(e, so, true)));
			if (!LinkObjects(so, ((LogicScheme)lo.LogicalElement.Subscheme).Elements))
				return false;


			CzgSlowLogicOutputItem sloutitem = ((CalculationBlockContainer)lo.LogicalElement).SlowLogicOutput;
			if (sloutitem == null)
				throw new Exception(Resources.ExtractCalcBlockSubScheme_Error);

			// The container's output item index selects which output-buffer input receives the
			// subscheme's result.
			InLink outBufLink = outputBuffer.InLinks[sloutitem.Index];
			outBufLink.FromSubScheme = true;


			var outLinks = so.SelectMany(x => x.OutLinks);
			// Kept index-aligned with inputBuffer.OutLinks: position i holds the Imos of out link
			// i, or null when that connector carries no input item. It is empty when there is no
			// input buffer, and each new link below is appended to both to keep them aligned.
			var saveInputImoses = inputBuffer?.OutLinks.Select(x => (((x.Connector as PrimConnector)?.CzgTag as CzgSlowLogicInputItem))?.Imos).ToList() ?? new List<CzgImos2>();
			var flag = false;

			inElms.Each(outElm =>
			{
				if (outElm.Connector == null) return;

				var line = lines.FirstOrDefault(l => l.InConnector == outElm.Connector && outElm.Connector != null);
				if (line?.OutConnector == null) return;

				OutLink ol = outLinks.FirstOrDefault(l => l.Connector == line.OutConnector);
				if (ol != null)
				{
					outBufLink.Connect(ol);
				}
			});

			// Iterates a copied list, so removing elements from so inside the loop does not
			// disturb it; signal elements are replaced by input-buffer links and never stay in so.
			so.Where(x => x.LogicalElement is SignalElement).ToList().ForEach(x =>
			{
				var sEl = x.LogicalElement as SignalElement;
				var config = sEl.Signal?.Owner?.Owner;
				if (config == null || x.OutLinks.FirstOrDefault() == null)
				{
					so.Remove(x);
					return;
				}
				
				// A signal already on the input buffer reuses that slot, so two containers reading
				// the same signal share one buffer output.
				if (saveInputImoses.Contains(sEl.Signal))
				{
					var ol = inputBuffer.OutLinks[saveInputImoses.IndexOf(sEl.Signal)];
					x.OutLinks.First().LinksTo.ForEach(l => l.Connect(ol));
				}
				else
				{
					saveInputImoses.Add(sEl.Signal);

					// The config's input list is only changed when allowed; the input buffer is
					// created when missing either way so the new link can be added to it.
					if (allowModifyConfig)
					{
						config.SlowLogicInputs.AddInputByImos(sEl.Signal, true);
					}

					if (inputBuffer == null)
					{
						var le = logicScheme.Elements.FirstOrDefault(e => e is SlowLogicInputsElement) as LogicalElement;
						inputBuffer = new LogicObject(le, schemeObject, true);
					}


					// The new buffer output has no connector and copies the signal type of the
					// element's first output before its consumers are moved onto it.
					var ol = new OutLink(null) { SignalType = x.OutLinks.First().SignalType };
					inputBuffer.AddOut(ol);
					x.OutLinks.First().LinksTo.ForEach(l => l.Connect(ol));
				}

				so.Remove(x);
			});

			// The container itself is dropped from both lists, since its contents now stand in its
			// place.
			schemeObject.Remove(lo);
			subSchemeObject.Remove(lo);

			subSchemeObject.AddRange(so);

			// Nested containers are unfolded recursively into the sub-scheme list, where they now
			// sit; failures are collected so LateLink still runs before the exception.
			so.Where(obj => obj.HasSubScheme).ToList().ForEach(x =>
			{
				if (!ExtractAndLinkSubscheme(subSchemeObject, x, allowModifyConfig)) flag = true;
			});

			LateLink(subSchemeObject);
			if (flag) throw new Exception(Resources.ExtractCalcBlockSubScheme_Error);

			return true;
		}

		/// <summary>
		/// The buffer section is written first, then the main scheme, then the unfolded sub-scheme,
		/// each logic section between its own open and close tags.
		/// </summary>
		protected override void GenerateSections(List<string> content)
		{
			GenerateBufSection(content);

			GenerateLogicSection(content, schemeObject, LogicRecordGenerator.GetLogicOpenTag(), LogicRecordGenerator.GetLogicCloseTag());
			GenerateLogicSection(content, subSchemeObject, LogicRecordGenerator.GetSubLogicOpenTag(), LogicRecordGenerator.GetSubLogicCloseTag());
		}

		protected override bool ExtractAndLinkSubscheme(SchemeObject sObj, LogicObject lo, bool allowModifyConfig)
		{
			// Calculation-block containers use the extraction above; other subscheme elements fall
			// back to the base behaviour.
			if (lo == null || !lo.HasSubScheme) return false;

			if (lo.LogicalElement is CalculationBlockContainer) return ExtractCalcBlockSubScheme(lo, allowModifyConfig);

			return base.ExtractAndLinkSubscheme(sObj, lo, allowModifyConfig);
		}

		protected override void AnalizeAndOrderObjects(SchemeObject so = null)
		{
			base.AnalizeAndOrderObjects(so);
			// Also orders the sub-scheme list, unless it is the list just ordered.
			if (so != subSchemeObject) base.AnalizeAndOrderObjects(subSchemeObject);
		}
	}
}
