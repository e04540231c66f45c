/*
 * Extends the shaper with an operational-control settings buffer whose boolean and analog slot
 * counts come from the configuration. PrepareScheme builds that buffer with all boolean outputs
 * first and then all analog ones, and adds it to the main scheme. InitBuffers registers its
 * outputs by signal type, and LateLink moves the consumers of matrix-map, virtual-key and variable
 * elements onto its slots. Until PrepareScheme has run, ocsBuffer is null, so the registration and
 * linking steps do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.Common;

using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Graph.LogicElements.OperationalControl;
using LogicEditor.Properties;

namespace LogicEditor.SlowLogic
{
	public class CPLogicShaper_1_0_0_2 : CPLogicShaper_1_0_0_1
	{
		/// <summary>
		/// Created only by a successful PrepareScheme; stays null otherwise.
		/// </summary>
		protected LogicObject ocsBuffer;
		protected CzgConfig2 czgConfig;

		protected override string Version { get { return "1.0.0.2"; } }

		public CPLogicShaper_1_0_0_2(LogicScheme scheme, CzgConfig2 config, SlowLogicSchemeType sType, bool ignoreNotConnectedOuts = false) : base(scheme, sType, ignoreNotConnectedOuts)
		{
			czgConfig = config;
		}

		protected override void InitBuffers()
		{
			base.InitBuffers();

			// Groups the buffer's outputs by signal type in insertion order; with 3 boolean and 2
			// analog slots this gives bool → 3 links and float → 2 links.
			Dictionary<SchemeSignalType, List<InOutLink>> links = new Dictionary<SchemeSignalType, List<InOutLink>>();
			if (ocsBuffer != null)
			{
				ocsBuffer.OutLinks.ForEach(link =>
				{
					if (!links.ContainsKey(link.SignalType)) links.Add(link.SignalType, new List<InOutLink>());
					links[link.SignalType].Add(link);
				});

				Buffers.Add(SubBufferType.OpCtrlSettings, links);
			}
		}

		protected override bool PrepareScheme(bool allowModifyConfig)
		{
			if (!base.PrepareScheme(allowModifyConfig)) return false;
			// A missing configuration fails preparation even though the base scheme has already
			// been built.
			if (czgConfig == null) return false;

			int boolCnt = czgConfig.OperationalControlSettings.GetBoolBufferSize();
			int analogCnt = czgConfig.OperationalControlSettings.GetAnalogBufferSize();

			ocsBuffer = new LogicObject(null, schemeObject, false) { Name = "Буфер оперативных уставок" };
			// Boolean slots are added before analog ones, so each group is indexed from zero once
			// filtered by signal type in LinkOcsElements.
			Enumerable.Range(0, boolCnt).Select(x =>
			{
				// Each slot gets an ownerless connector tagged with the operational-control
				// sub-buffer type and the slot's signal type.
				var ol = new OutLink(new BlockConnector(null, Rectangle.Empty, -1, "", -1) { SignalType = SchemeSignalType.@bool, ConnectorType = ConnectorType.Out, SubBufferType = (int)SubBufferType.OpCtrlSettings }) { SignalType = SchemeSignalType.@bool };
				return ol;
			}).ToList().ForEach(x => ocsBuffer.AddOut(x));

			Enumerable.Range(0, analogCnt).Select(x =>
			{
				var ol = new OutLink(new BlockConnector(null, Rectangle.Empty, -1, "", -1) { SignalType = SchemeSignalType.@float, ConnectorType = ConnectorType.Out, SubBufferType = (int)SubBufferType.OpCtrlSettings }) { SignalType = SchemeSignalType.@float };
				return ol;
			}).ToList().ForEach(x => ocsBuffer.AddOut(x));

			schemeObject.Add(ocsBuffer);

			return true;
		}

		/// <summary>
		/// Does not call the base LateLink; the operational-control linking is the only late
		/// linking done here.
		/// </summary>
		protected override void LateLink(SchemeObject so)
		{
			//включаем связи с эл-тами Оперативного управления
			//карты матриц
			LinkOcsElements(so);
		}

		private void LinkOcsElements(SchemeObject so)
		{
			if (ocsBuffer == null) return;

			//1. связываем карты матриц
			var opListElm = so.Where(x => x.LogicalElement is OpMatrixElement).ToList();
			opListElm.ForEach(x =>
			{
				var mapElm = x.LogicalElement as OpMatrixElement; 
				if (mapElm.Matrix == null || mapElm.Row == null) return;

				// Boolean slots are counted among boolean outputs only, matching the order in
				// which PrepareScheme added them.
				var outs2 = ocsBuffer.OutLinks.Where(l => l.SignalType == SchemeSignalType.@bool).ToList();
				if (x.OutLinks.Count < 3 || outs2.Count == 0) return;

				// The row's first slot is the matrix start plus row times column count; start 10,
				// row 2 and 4 columns give 18. Outputs 2, 3 and so on then take slots 18, 19 and
				// onward, and outputs 0 and 1 are not mapped.
				int index = mapElm.Matrix.StartAddressInBuffer + mapElm.Row.Index * mapElm.Matrix.ColumnCnt;
				for (int i = 2; i < x.OutLinks.Count; i++)
				{
					var outLink = outs2[index++];
					// Consumers are moved from the element's output onto the buffer slot, and the
					// slot records the element's output connector; the element is then removed
					// from the list.
					x.OutLinks[i].LinksTo.ToList().ForEach(l => l.Connect(outLink));
					outLink.AddAssignedConnector(mapElm.Outputs[i]);
				}

				so.Remove(x);
			});

			//2. связываем виртуальные ключи
			opListElm = so.Where(x => x.LogicalElement is OpVKeyElement).ToList();
			opListElm.ForEach(x =>
			{
				var vkElm = x.LogicalElement as OpVKeyElement;
				if (vkElm.VKey == null) return;

				var outs1 = ocsBuffer.OutLinks.Where(l => l.SignalType == SchemeSignalType.@bool).ToList();
				if (x.OutLinks.Count < 2 || outs1.Count == 0) return;

				// Outputs from 1 onward take consecutive boolean slots from the key's start
				// address; start 5 with three outputs maps outputs 1 and 2 to slots 5 and 6.
				int index = vkElm.VKey.StartAddressInBuffer;
				for (int i = 1; i < x.OutLinks.Count; i++)
				{
					var outLink = outs1[index++];
					x.OutLinks[i].LinksTo.ToList().ForEach(l => l.Connect(outLink));
					outLink.AddAssignedConnector(vkElm.Outputs[i]);
				}

				so.Remove(x);
			});

			//3. связываем виртуальные аналоговые сигналы
			opListElm = so.Where(x => x.LogicalElement is OpVariableElement).ToList();
			opListElm.ForEach(x =>
			{
				var vv = x.LogicalElement as OpVariableElement;
				if (vv == null || vv.Variable == null) return;

				var outs3 = ocsBuffer.OutLinks.Where(l => l.SignalType == SchemeSignalType.@float).ToList();
				if (x.OutLinks.Count == 0 || outs3.Count == 0) return;
				
				// A variable has a single mapped output, output 0, and AddressInBuffer counts
				// among the analog slots only.
				var outLink = outs3[vv.Variable.AddressInBuffer];
				x.OutLinks[0].LinksTo.ToList().ForEach(l => l.Connect(outLink));
				outLink.AddAssignedConnector(vv.Outputs[0]);

				so.Remove(x);
			});
		}

		/// <summary>
		/// Defaults to the main list and does not call the parent override, so the sub-scheme list
		/// is ordered only when passed in. The objects reachable from the output buffer are moved,
		/// in GetObjects order, to the front of the list. Only members of the list and the input
		/// and settings buffers count; the remaining objects follow in their old order.
		/// </summary>
		protected override void AnalizeAndOrderObjects(SchemeObject so = null)
		{
			so = so ?? schemeObject;

			so.ForEach(x => x.IsHandled = false);
			var sortedObjects = GetObjects(outputBuffer).Where(x => so.Contains(x) || x == inputBuffer || x == ocsBuffer).ToList();
			for (int i = 0; i < sortedObjects.Count; i++)
			{
				var x = sortedObjects[i];
				so.Remove(x);
				so.Insert(i, x);
			}
		}
	}
}
