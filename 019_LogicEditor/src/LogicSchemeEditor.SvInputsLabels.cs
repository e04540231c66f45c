using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using System.Linq;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;


using Melrevio.Common;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using LogicEditor.Graph;
using LogicEditor.Classes;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Graph.LogicElements.SV;
using LogicEditor.Properties;
using NLog;

namespace LogicEditor
{
	public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
	{
		/// <summary>
		///     Сформировать входы
		/// </summary>
		private void AddSignalsToMatrixInputsFromSvBufer()
		{
			// Handles two element kinds: an SMV inputs element or, otherwise, a CPU SV inputs
			// element. Any other CurrentElement type fails on the cast.
			var isSmv = CurrentElement is SmvInputsElement;
			var inElementsIn = (isSmv ? ((SmvInputsElement)CurrentElement).Outputs : ((CpuSvInputsElement)CurrentElement).Outputs).ToList();
			var svBlock = isSmv ? ((SmvInputsElement)CurrentElement).SmvBlock : ((CpuSvInputsElement)CurrentElement).CpuSvBlock;
			var dsNames = svBlock.GetDataSetNames().ToArray();
			var cfg = (LzgConfig2)CZGConfig.LZGConfig;
			var sList = isSmv ? cfg.SmvBlockStatesList.OfType<ISmvBlockStates>() : cfg.CpuSvStatesList.OfType<ISmvBlockStates>();

			// Type 0, group 0 states are the per-stream signals that come first in Outputs. Type 1
			// states with group > 0 repeat once per data set, grouped by channel group.
			var inData = sList.Where(s => s.ShowInArm && s.Type == 0 && s.Group == 0).ToArray();
			var inDataFromDSXML = sList.Where(s => s.ShowInArm && s.Type == 1 && s.Group > 0).ToArray();
			//подписи для входных сигналов и данных из XML
			List<string> pList;
			// The index into pList follows the output order. For CPU SV, the first two
			// stream-level slots have no preset label, so those outputs stay unlabelled unless
			// already named.
			if (!isSmv)
				pList = new List<string>
				{
					string.Empty,
					string.Empty,
					Resources.SmvInputsElementLabel_replaceStream,
					Resources.SmvInputsElementLabel_noSmpSync,
					Resources.SmvInputsElementLabel_smpSyncLocal,
					Resources.SmvInputsElementLabel_smpSyncGlobal,
					Resources.SmvInputsElementLabel_noValue,
					Resources.SmvInputsElementLabel_oldValue,
					Resources.SmvInputsElementLabel_test,
					Resources.SmvInputsElementLabel_good,
					Resources.SmvInputsElementLabel_invalid,
					Resources.SmvInputsElementLabel_questionable
				};
			else
				pList = new List<string>
				{
					Resources.SmvInputsElementLabel_hhError,
					Resources.SmvInputsElementLabel_hhNoSyncPTP,
					Resources.SmvInputsElementLabel_replaceStream,
					Resources.SmvInputsElementLabel_noSmpSynch,
					Resources.SmvInputsElementLabel_noValue,
					Resources.SmvInputsElementLabel_oldValue,
					Resources.SmvInputsElementLabel_test,
					Resources.SmvInputsElementLabel_good,
					Resources.SmvInputsElementLabel_invalid,
					Resources.SmvInputsElementLabel_questionable
				};
			int asduInputIndex = 0;
			int asduInputOffset = 0;
			int inDataSize = inData.Length;
			string connLabel = "";
			MatrixInputs mxInputs = GetMatrixInputs();
			// Per-data-set labels start at pList[2]. Group 1 uses pList[2 + l]. Later groups skip
			// the group-1 labels, so they use pList[2 + stateCounterOffset + l]. For SMV that
			// gives pList[4 + l], which is noValue.
			var defCounterOffset = 2;
			var stateCounterOffset = isSmv ? 2 : 4;
			// The stream-level outputs come first in Outputs, one per entry of inData. Outputs
			// must hold at least that many plus every per-data-set state, or indexing throws.
			for (int i = 0; i < inDataSize; i++)
			{
				connLabel = inElementsIn[i].Label;
				// A default label is applied only to an unnamed, unconnected output. A user-set
				// label or a connected line is left as it is.
				if (string.IsNullOrEmpty(connLabel) && inElementsIn[i].ConnectedLine == null)
				{
					connLabel = pList[i];
					inElementsIn[i].Label = connLabel.Replace(" ", "_");
				}
				// An existing matrix input with the same label is reused and refreshed, not
				// duplicated. An empty label never matches one.
				var connector = mxInputs.Inputs.FirstOrDefault(item => item.Label == connLabel && !string.IsNullOrEmpty(connLabel));
				if (!string.IsNullOrEmpty(connLabel) && connector == null)
					AddMatrixInputs(inElementsIn[i]);
				else if (connector != null)
				{
					((CzgConfig2)CZGConfig).Matrix.ImosList[connector.InOutNumber].FSAddress = connLabel;
					inElementsIn[i].Label = connLabel;
					connector.UpdateProperties(inElementsIn[i]);
				}
			}
			// Output index for the per-data-set states. It continues right after the stream-level
			// outputs and advances once per XML state across every data set.
			int activeInData = inDataSize;
			for (int i = 0; i < dsNames.Length; i++)
			{
				CzgSvBlockASDU asdu = svBlock.ASDUs[asduInputIndex];
				int svgroup = 1;
				string dname;
				dname = "";
				bool isDusable = false;
				// svgroup starts at 1, so the first group-1 entry does not trigger a channel
				// lookup. l counts states within the current group and is reset when the group
				// changes.
				for (int j = 0, l = 0; j < inDataFromDSXML.Length; j++)
				{
					// On entering a new group, the channel is looked up by the previous group's
					// index (svgroup - 1 + asduInputOffset). This happens before svgroup is
					// updated. If no real chain is bound, the group is treated as unused.
					if (svgroup != inDataFromDSXML[j].Group)
					{
						var lstChans = from c in ((CzgConfig2)CZGConfig).ChainList.OfType<CzgRealChain2>()
									   where c.SensorOutput is CzgSvSensorOutput && ((CzgSvSensorOutput)c.SensorOutput).ASDU == asdu && ((CzgSvSensorOutput)c.SensorOutput).Index == svgroup - 1 + asduInputOffset
									   select c;
						var chArr = lstChans.ToArray();
						isDusable = chArr.Length == 0;
						svgroup = inDataFromDSXML[j].Group;
						if (!isDusable)
						{
							dname = chArr[0].FullName;
							dname = dname.Replace(" ", "_");
						}
						l = 0;
					}
					//пытаемся найти подписанный канал, если не нашли берем первый
					if (svgroup == 1 && string.IsNullOrEmpty(dname))
					{
						var chanArr = from c in ((CzgConfig2)CZGConfig).ChainList.OfType<CzgRealChain2>()
									  where c.SensorOutput is CzgSvSensorOutput && ((CzgSvSensorOutput)c.SensorOutput).ASDU == asdu && ((CzgSvSensorOutput)c.SensorOutput).Index >= asduInputOffset
									  select c;
						var chLst = chanArr.ToArray();
						if (chLst.Length > 0)
						{
							dname = chLst[0].FullName;
							var vp = dname.IndexOf(" ");
							if (vp >= 0)
								dname = dname.Substring(0, vp);
						}
					}
					//определяем, существует входной сигнал
					connLabel = inElementsIn[activeInData].Label;
					// Unused groups get no generated label or matrix input. If a matrix input
					// already carries the label, its label is cleared instead.
					if (string.IsNullOrEmpty(connLabel) && !isDusable)
					{
						//формируем подпись на основании имени хс
						connLabel = string.Format(pList[defCounterOffset + ((svgroup > 1) ? (l++ + stateCounterOffset) : l++)],
							!isSmv && svgroup == 1 ? asdu.SVID.SMV_ID : dname);
						inElementsIn[activeInData].Label = connLabel.Replace(" ", "_");
					}
					var connector = mxInputs.Inputs.FirstOrDefault(item => item.Label == connLabel && !string.IsNullOrEmpty(connLabel));
					if (connector == null && !isDusable)
						AddMatrixInputs(inElementsIn[activeInData]);
					else if (connector != null)
					{
						//для undefined (вторая hh группа 2 элемента) очищаем подпись
						if (isDusable)
							inElementsIn[activeInData].Label = "";
						((CzgConfig2)CZGConfig).Matrix.ImosList[connector.InOutNumber].FSAddress = inElementsIn[activeInData].Label;
						connector.UpdateProperties(inElementsIn[activeInData]);
					}
					++activeInData;
				}
				// An SMV HighHigh ASDU is visited twice, with offsets 0 and then 4, before moving
				// on to the next ASDU. Each visit consumes one data set name. Other ASDUs advance
				// once with offset 0.
				if (((asdu.DataSetType == SVDataSetType.IU && asduInputOffset == 0) && isSmv))
				{
					asduInputOffset = 4;
				}
				else
				{
					++asduInputIndex;
					asduInputOffset = 0;
				}
			}
			// Raised once after all inputs are updated, not per input.
			OnMatrixInputsPropertiesChanged();
		}

		/// <summary>
		/// Создает подсхему защиты
		/// </summary>
		/// <param name="protectElement">Элемент защиты</param>
		private void CreateProtectSubscheme(ProtectElement protectElement)
		{
			// An existing subscheme is kept. Only a missing one is built from the element's
			// connectors.
			if (protectElement.Subscheme != null)
				return;
			protectElement.Subscheme = new LogicalElementSubscheme();
			// Inputs are stacked at x=20 and outputs at x=120, 50 px apart starting at y=20. For
			// example, the third input sits at (20, 120).
			int insX = 20, outsX = 120;
			int insY = 20, outsY = 20;
			int ofstY = 0;
			int height = 50;
			foreach (var input in protectElement.Inputs)
			{
				AddSubSchemeInputOutput(protectElement.Subscheme, new Point(insX, insY + ofstY), new Size(50, 30), ConnectorType.In, input.InOutNumber, input.Label, input);
				ofstY += height;
			}
			ofstY = 0;
			foreach (var output in protectElement.Outputs)
			{
				AddSubSchemeInputOutput(protectElement.Subscheme, new Point(outsX, outsY + ofstY), new Size(50, 30), ConnectorType.Out, output.InOutNumber, output.Label, output);
				ofstY += height;
			}
		}

		/// <summary>
		/// Возвращает список выходов всех проекционных элементов текущей схемы.
		/// null - если нет ни одного эелемента или ни у одного элемента нет выходов.
		/// </summary>
		/// <returns></returns>
		private IEnumerable<string> GetElementsOutputLabelList(LogicalElement excludeElement)
		{
			if (Elements == null || !Elements.Any())
				return null;
			List<string> list = new List<string>();
			foreach (var output in Elements
				.Where(element => element != excludeElement)
				.OfType<LogicalElement>()
				.SelectMany(elem => elem.Outputs).ToList())
			{
				// An unlabelled output that feeds a labelled input counts as using that input's
				// label.
				if (output.Label == string.Empty && output.ConnectedLine!=null && output.ConnectedLine.InConnector!=null && output.ConnectedLine.InConnector.Label != string.Empty)
				{
					list.Add(output.ConnectedLine.InConnector.Label);
				}
				else
				{
					list.Add(output.Label);
				}
			}
			// Duplicates are removed. A label shared by several outputs counts once.
			return list.Distinct().ToList();
		}

		private List<BlockConnector> GetElementsOutputList()
		{
			if (Elements == null || !Elements.Any())
				return null;
			var retVal = Elements
				.OfType<LogicalElement>()
				.SelectMany(elem => elem.Outputs)
				.Distinct()
				.ToList();
			return retVal;
		}

		private IEnumerable<BlockConnector> GetElementsInputList()
		{
			if (Elements == null || !Elements.Any())
				return null;
			var retVal = Elements
				.OfType<LogicalElement>()
				.SelectMany(elem => elem.Inputs)
				.Distinct()
				.ToList();
			return retVal;
		}

		/// <summary>
		/// Проверяет, используется ли данная метка в качестве выхода в текущей схеме
		/// </summary>
		/// <param name="labelName">Тестируемая метка</param>
		/// <param name="excludeElement">Элемент, для которого надо требовать отсутствие данного имени в этой схеме</param>
		/// <returns></returns>
		public bool LabelAlreadyExistInScheme(string labelName, LogicalElement excludeElement)
		{
			var list = GetElementsOutputLabelList(excludeElement);
			// The comparison ignores leading and trailing spaces. A null labelName matches only a
			// label that is null after trimming, and null labels are skipped, so it never matches.
			return (list != null && list.Any(item => item != null && item.Trim() == labelName?.Trim()));
		}

		/// <summary>
		/// Возвращает true, если метку isflex (isFlex)
		/// можно использовать в элементе данной схемы
		/// </summary>
		/// <param name="isflex">Flex или нет</param>
		/// <param name="labelName">Метка</param>
		/// <param name="oldLabelName">Метка прежде</param>
		/// <returns></returns>
		public bool InputLabelCanUseInScheme(bool isflex, string labelName, string oldLabelName)
		{
			var inElList = GetElementsOutputList();                    // Получаем выходы
			// With no elements in the scheme, any label is allowed.
			if (inElList == null) return true;                          // В схеме нет выходов - сразу true
			var curInEl = inElList.FirstOrDefault(
				item => (item.Label?.Trim() ?? string.Empty) == labelName.Trim());      // Ищем среди выходов то, которое можно заменить
			var ctFor = string.IsNullOrEmpty(oldLabelName) ? null : inElList.FirstOrDefault(
				item => (item.Label?.Trim() ?? string.Empty) == oldLabelName.Trim());      // Ищем среди выходов имя, на которое будем менять
			// Both conditions must hold. First, an output already named labelName must be absent,
			// share the flex flag, or (for a flex label) be usable in compile and connected or
			// allowed by hard logic. Second, the output with the old name must be absent, flex,
			// under hard logic, or already connected.
			return (curInEl == null ||														// Если для curInEl замены не существует или
				curInEl.Parent.IsFlex == isflex ||                         // у curInEl стоит тот же флаг isflex или
				isflex && !(curInEl.NotUsedInCompile && !EnabledHardLogic) && (EnabledHardLogic || curInEl.GetChildConnectors().Any())) &&      // или выполнены все условия автомата:
				   (ctFor == null || ctFor.Parent.IsFlex || EnabledHardLogic ||					// правило 2 - сейчас все хорошо только если замены нет или она flex или
				   ctFor.GetChildConnectors().Count > 0);             // сигнал уже где-то подключен (для нового правила 1)
		}

		/// <summary>
		/// Возвращает true, если метку isflex (isFlex)
		/// можно использовать в элементе данной схемы
		/// </summary>
		/// <param name="isflex">Flex или нет</param>
		/// <param name="labelName">Метка</param>
		/// <param name="oldLabelName">Метка прежде</param>
		/// <returns></returns>
		public bool OutputLabelCanUseInScheme(bool isflex, string labelName, string oldLabelName)
		{
			var outElList = GetElementsInputList();            // Получаем входы
			if (outElList == null) return true;                   // В схеме нет входов - сразу true
			var allUsageOut = outElList.Where(
				item => item.Label.Trim() == labelName.Trim());     // Ищем среди входов те, который использует имя labelName
			var curUsageOut = allUsageOut.ToList();               // Приводим к типу List для цикла
			// A label is rejected only when isflex is true and it is used by inputs that are mixed
			// or all non-flex.
			return (curUsageOut.Count == 0 ||                     // если нигде не используется или
				curUsageOut.All(fconn => fconn.Parent.IsFlex == isflex) ||  // у всех flex=isflex или
				curUsageOut.All(conn => conn.Parent.IsFlex) ||     // у всех flex=true или
				!isflex);                                          // метка не flex
		}


		/// <summary>
		/// Закрывает открытые подсхемы, освобождает canvas и схему, отписывается от событий
		/// </summary>
		protected void Uninitializing()
		{
			// закрываем открытые подсхемы элементов
			for (int i = _elementSubschemeEditors.Count - 1; i >= 0; i--)
			{
				_elementSubschemeEditors.Values.ElementAt(i).Close();
			}
			//освобождаем хэндл canvas
			if (panelCanvas != null)
			{
				// The handler is detached before disposing so a resize during teardown does not
				// call back into the form.
				panelCanvas.Resize -= panelCanvas_Resize;
				if (!panelCanvas.IsDisposed)
					panelCanvas.Dispose();
			}
			if (_logicScheme != null)
			{
				// Unsubscribed before Uninitialize, so teardown of the scheme does not raise
				// region changes into this form.
				_logicScheme.LogicSchemeRegionChanged -= LogicSchemeOnRegionChanged;
			   _logicScheme.Uninitialize();
			   _logicScheme = null;
			}
			if (_selectedElements != null) _selectedElements.SelectedPrimitiveRegionChanged -= LogicSchemeOnRegionChanged;
			Melrevio.Common.Common.LogicGridUseChangeHandler -= OnGridUseChanged;
		}

		/// <summary>
		/// Метод обработки щелчка по пункту "Открыть подсистему" главного всплывающего меню
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemOpenSubsystem_Click(object sender, EventArgs e)
		{
			LogicSchemeElement elem = this.CurrentElement ?? currentClickElement;
			var protectedElement = elem as ProtectElement;
			var uLogElement = elem as UserLogicalElement;
			// When the element is a UserLogicalElement, its Protected flag decides. Otherwise, the
			// menu item only acts if the element is a ProtectElement.
			if (uLogElement?.Protected ?? protectedElement == null)
				return;
			if (protectedElement != null)
				CreateProtectSubscheme(protectedElement);
			ShowElementSubschemeEditor((LogicalElement)elem);
		}

		/// <summary>
		/// Метод обработки щелчка по пункту "Упаковать в защиту" всплывающего меню
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemPackToProtect_Click(object sender, EventArgs e)
		{
			// Packing is only allowed in a top-level scheme in subsystem mode.
			if (SchemeParentElement != null || Mode != SchemeMode.SubSystem)
				return;
			ProtectElement element = new ProtectElement(new Point(0, 0), new Size(120, 50));
			// The connectors a new ProtectElement is created with are removed. This leaves only
			// the In/Out elements of the scheme as its connectors, keeping their labels and
			// numbers.
			while (element.Inputs.Count > 0)
				element.RemoveConnector(element.Inputs[0]);
			while (element.Outputs.Count > 0)
				element.RemoveConnector(element.Outputs[0]);
			foreach (InOutElement inOutElement in Elements.OfType<InOutElement>())
				switch (inOutElement.CommonElementType)
				{
					case CommonElementType.InConn:
						element.AddInput(inOutElement.Connector.Label, inOutElement.Connector.BitNumber, inOutElement.Connector.InOutName, inOutElement.Connector.InOutNumber);
						break;
					case CommonElementType.OutConn:
						element.AddOutput(inOutElement.Connector.Label, inOutElement.Connector.BitNumber, inOutElement.Connector.InOutName, inOutElement.Connector.InOutNumber);
						break;
				}
			element.SetCanvas(this._canvas);
			element.BackColor = this._schemeBackColor;
			element.Color = _schemeElementColor;
			// The scheme's elements are replaced by the single protection block after its
			// connectors are copied. The order matters, because Elements is enumerated above.
			Elements.Clear();
			this.Mode = SchemeMode.None;
			Elements.Add(element);
			this.ClearElementsSelection(false);
			UpdateSchemeView();
		}


		private void toolStripMenuItemAlignLeft_Click(object sender, EventArgs e)
		{
			ExecuteCommand(() =>
			  {
				  // Runs through ExecuteCommand, so the alignment and the changed flag are applied
				  // together as one command.
				  _selectedElements.Align(AlignKind.Left);
				  SchemeChanged = true;
			  }, null);
			UpdateSchemeView();
		}

		/// <summary>
		/// Метод обработки щелчка по пункту "Палитра подключений" главного меню
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void toolStripMenuItemPanelConnectors_Click(object sender, EventArgs e)
		{
			// The menu check mark mirrors the panel's visibility after toggling.
			panelNotConnectedConnectors.Visible = !panelNotConnectedConnectors.Visible;
			toolStripMenuItemPanelConnectors.Checked = panelNotConnectedConnectors.Visible;
		}

		/// <summary>
		/// Метод обработки щелчка по пункту Обновить панели главного меню палитры связей
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemRefresh_Click(object sender, EventArgs e)
		{
			// With "check all" on, only unconnected connectors used in compile are listed.
			// Otherwise, every unconnected connector is listed.
			ShowConnChoosePanel(toolStripButtonCheckAll.Checked
				? GetNotConnectedUsedInCompileConnectors(LogicScheme)
				: GetNotConnectedConnectors(LogicScheme));
		}
		/// <summary>
		/// метод обработки нажатия кнопки пункта выровнять по right
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemAlignRight_Click(object sender, EventArgs e)
		{
			ExecuteCommand(() =>
			  {
				  _selectedElements.Align(AlignKind.Right);
				  SchemeChanged = true;
			  }, null);
			UpdateSchemeView();
		}
		/// <summary>
		/// метод обработки нажатия кнопки пункта выровнять по top
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemAlignTop_Click(object sender, EventArgs e)
		{
			ExecuteCommand(() =>
			  {
				  _selectedElements.Align(AlignKind.Top);
				  SchemeChanged = true;
			  }, null);
			this.UpdateSchemeView();
		}
		/// <summary>
		/// метод обработки нажатия кнопки пункта выровнять по bottom
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemAlignBottom_Click(object sender, EventArgs e)
		{
			ExecuteCommand(() =>
			  {
				  _selectedElements.Align(AlignKind.Bottom);
				  SchemeChanged = true;
			  }, null);
			UpdateSchemeView();
		}
		/// <summary>
		/// метод обработки нажатия кнопки пункта выровнять по center
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemAlignCenter_Click(object sender, EventArgs e)
		{
			ExecuteCommand(() =>
			  {
				  _selectedElements.Align(AlignKind.Center);
				  SchemeChanged = true;
			  }, null);
			UpdateSchemeView();
		}
		/// <summary>
		/// метод обработки нажатия кнопки пункта выровнять по middle
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemAlignMiddle_Click(object sender, EventArgs e)
		{
			ExecuteCommand(() =>
			  {
				  _selectedElements.Align(AlignKind.Middle);
				  SchemeChanged = true;
			  }, null);
			UpdateSchemeView();
		}
	}
}
