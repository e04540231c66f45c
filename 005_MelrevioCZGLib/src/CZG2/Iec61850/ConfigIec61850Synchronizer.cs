/*
 * Keeps an IEC 61850 data model and the device configuration in step, in both directions.
 * SyncConfigToDataModel pushes configuration into the model: system parameters, the SYS device,
 * data sets, report blocks and outgoing GOOSE, with control mode last. SyncDataModelToConfig reads
 * data sets, reports, GOOSE indexes and control mode back. Control-mode sync first gives each bay
 * its own logical device, then places the switchgear, CSWI and CILO logical nodes of each
 * switching device into its bay's device and links their attributes to configuration objects. Tags
 * on model nodes point back to the owning bay or switching device, and any node whose owner has
 * left the configuration is removed.
 */
using Melrevio.CZGLib.CZG.Switch;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;
using Syrotec.AltFXtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Iec61850 {

	public partial class ConfigIec61850Synchronizer {

		#region -------------  ------------- Поля и свойства  -------------  -------------

		/// <summary>Конфигурация</summary>
		private readonly CzgConfig2 _config;

		/// <summary>Устройсво на шине МЭК</summary>
		private LogicalDevice _sys;

		/// <summary>Сервер МЭК</summary>
		private Server _server;

		private const string LPHD = "LPHD";
		private const string LCCH = "LCCH";
		private const string GSAL = "GSAL";
		private const string LTIM = "LTIM";
		private const string LTMS = "LTMS";
		private const string CALH = "CALH";
		private const string IHMI = "IHMI";
		private const string ILED = "ILED";
		private const string IHND = "IHND";
		private const string LGOS = "LGOS";
		private const string LSVS = "LSVS";
		private const string LSVSPrefix = "RED";
		private const string CTRL = "CTRL";

		#endregion -------------  -------------  -------------  -------------  -------------

		#region -------------  -------------  КОНСТРУКТОР  -------------  -------------

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="config">Конфигурация</param>
		public ConfigIec61850Synchronizer(CzgConfig2 config) {
			_config = config;
		}

		#endregion -------------  -------------  -------------  -------------  -------------

		#region -------------  ------------- Методы (public) -------------  -------------

		public void SyncConfigToDataModel() {
			// Returns without touching the model when automatic data-model building is switched
			// off in the configuration.
			if (!_config.IsAuto61850DataModelEnabled())
				return;

			SyncSystemParameters();

			SyncDeviceSys();
			CreateLogicalDeviceSYS();

			SyncDataSet();

			SyncReportBlocks();

			SyncOutGoose();


			SyncControlMode();
		}

		public void SyncDataModelToConfig() {
			// Reverse direction, run in this order; unlike SyncConfigToDataModel it does not check
			// whether the automatic model is enabled.
			SyncDataSetsToConfig();
			SyncReportToConfig();
			SyncOutGooseDataModelIndex();
			SyncControlModeToConfig();

		}

		#endregion -------------  -------------  -------------  -------------  -------------

		#region -------------  ------------- Методы (private,protected,internal) -------------  -------------

		private void SyncControlMode() {
			// Must run before SyncSwitchingDevices, which reads the bay.LogicalDevice set here and
			// skips switching devices whose bay has none.
			SyncBayToModel();

			SyncSwitchingDevices();
		}

		private void SyncBayToModel() {
			var ied = _config.IEDContainer.DevContainer.IED;
			// Snapshot of the logical devices present before this pass. It decides whether a bay's
			// stored device is still in the model and which devices may be removed, so devices
			// created below are never removed in the same call.
			var models = ied.GetAllSubElements<LogicalDevice>().ToArray();

			foreach (var bay in _config.ControlModeSource.CzgBays) {
				// A bay gets a new logical device under _server when it has none or its stored one
				// is not in the IED. The 'as' cast leaves null if the builder returns another node
				// type, and the bay is then skipped.
				if (bay.LogicalDevice == null || !models.Contains(bay.LogicalDevice))
					bay.LogicalDevice = IEC61850StructureBuilder.AddElementByType(_server, Node61850Type.LD, bay.LdName) as LogicalDevice;
				if (bay.LogicalDevice != null) {
					// This Tag back-reference is how the removal loop at the end recognises
					// devices owned by a bay.
					bay.LogicalDevice.Tag = bay;

					bay.LogicalDevice.LdName = bay.LdName;
					bay.LogicalDevice.Inst = bay.LdInst;
					bay.LogicalDevice.Desc = bay.Description;

					var ln0 = bay.LogicalDevice.Ln0Node;
					// Loc stVal is bound through a Signal in LN0. An existing link for that
					// attribute is reused, otherwise one is created, so repeated syncs add no
					// duplicates.
					var doLoc = ln0.GetAllSubElements<DO>().FirstOrDefault(x => x.Name == "Loc");
					var stValLoc = doLoc?.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.IsStVal);
					if (stValLoc != null) {
						var signal = ln0.SignalsContainer?.GetAllSubElements<LinkPrivate>().FirstOrDefault(x => x.Attribute == stValLoc);
						if (signal == null) {
							signal = new Signal { AttrType = AttrType.stVal, Attribute = stValLoc };
							ln0.AddElement(signal);
						}
						// Type and value are rewritten only when the bound object differs; a
						// Visibility lock-key type is stored as Status.
						if (signal.ObjectValue != bay.Lockey) {
							signal.Type = bay.LockeyType == ObjectTypesEnum.Visibility ? ObjectTypesEnum.Status : bay.LockeyType;
							signal.ObjectValue = bay.Lockey;
						}
					}
					// LocKey is bound exactly like Loc, to the same bay.Lockey object.
					var doLocKey = ln0.GetAllSubElements<DO>().FirstOrDefault(x => x.Name == "LocKey");
					var stValLocKey = doLocKey?.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.IsStVal);
					if (stValLocKey != null) {
						var signal = ln0.SignalsContainer?.GetAllSubElements<LinkPrivate>().FirstOrDefault(x => x.Attribute == stValLocKey);
						if (signal == null) {
							signal = new Signal { AttrType = AttrType.stVal, Attribute = stValLocKey };
							ln0.AddElement(signal);
						}
						if (signal.ObjectValue != bay.Lockey) {
							signal.Type = bay.LockeyType == ObjectTypesEnum.Visibility ? ObjectTypesEnum.Status : bay.LockeyType;
							signal.ObjectValue = bay.Lockey;
						}
					}
					var doLocSta = ln0.GetAllSubElements<DO>().FirstOrDefault(x => x.Name == "LocSta");
					// LocSta's control model is set to direct-with-normal-security on every sync,
					// overwriting any value edited in the model.
					var edAttr = doLocSta?.GetAllSubElements<EDAttribute>().FirstOrDefault(x => x.IsCtlModel);
					if (edAttr != null)
						edAttr.Value = CtlModelStringValues[CtlModelValues.directWithNormalSecurity];

				}
			}

			// Only devices tagged with a bay that is no longer in CzgBays are removed; devices
			// with any other tag, or none, are left alone.
			foreach (var ld in models) {
				var bay = ld.Tag as CzgBay;
				if (bay != null && !_config.ControlModeSource.CzgBays.Contains(bay))
					ld.Remove();
			}

		}

		/// <summary>
		/// Синхронизация создания и удаления коммутационных аппаратов.
		/// </summary>
		private void SyncSwitchingDevices() {
			#region ------------------------  Создание нодов в ld  ------------------------

			foreach (var control in _config.SwitchControls) {
				var ld = control.CzgBay?.LogicalDevice;
				// A switching device whose bay has no logical device is skipped. Devices later in
				// the list are still built and linked, and the removal of orphaned nodes below
				// still runs.
				if (ld == null) continue;

				// Direct children of the bay's device, taken once per switching device. A stored
				// node not among them, for example one left in the device of a former bay, is
				// treated as missing and recreated.
				var subElements = ld.SubElements.OfType<AnyLN>().ToList();

				for (int i = 0; i < 4; i++) {
					// Slots are visited in the order 1, 2, 3, 0 (i=0→1, i=1→2, i=2→3, i=3→0). Slot
					// 0 is the common switchgear node and slots 1–3 are per-phase nodes.
					int judgment = i == 3 ? 0 : i + 1;
					// Slot 0 may always exist; phase slots exist only for a multi-phase device not
					// of type Other. A single-phase breaker therefore keeps just slot 0 and loses
					// any phase nodes left from before.
					bool canCreate = judgment == 0 || (control.SubType != SwitchControlSubType.SinglePhase && control.Type != SwitchControlType.Other);
					string className = SwitchControlTypeNames.GetClassName(control.Type);
					if (!canCreate) {
						if (control.SwitchgearNodes[judgment] != null) {
							control.SwitchgearNodes[judgment].Remove();
							control.SwitchgearNodes[judgment] = null;
						}
					} else if (control.SwitchgearNodes[judgment] == null || control.SwitchgearNodes[judgment].LnClass != className || !subElements.Contains(control.SwitchgearNodes[judgment])) {
						if (control.SwitchgearNodes[judgment] != null)
							control.SwitchgearNodes[judgment].Remove();

						control.SwitchgearNodes[judgment] = CreateLnInLd(ld, className);
						control.SwitchgearNodes[judgment].Tag = control;
					}
				}

				// Type Other has no CSWI node; every other type gets one.
				if (control.Type == SwitchControlType.Other) {
					if (control.ControlNode != null) {
						control.ControlNode.Remove();
						control.ControlNode = null;
					}
				} else if (control.ControlNode == null || !subElements.Contains(control.ControlNode)) {
					control.ControlNode?.Remove();
					control.ControlNode = CreateLnInLd(ld, "CSWI");
					control.ControlNode.Tag = control;
				}

				// CILO interlocking nodes exist for all types except circuit breakers and Other.
				if (control.Type.In(SwitchControlType.CurrentBreaker, SwitchControlType.Other)) {
					if (control.InterlockingNode != null) {
						control.InterlockingNode.Remove();
						control.InterlockingNode = null;
					}
				} else if (control.InterlockingNode == null || !subElements.Contains(control.InterlockingNode)) {
					control.InterlockingNode?.Remove();
					control.InterlockingNode = CreateLnInLd(ld, "CILO");
					control.InterlockingNode.Tag = control;
				}

				// Attributes are linked on every pass, including on nodes kept from earlier
				// passes.
				SyncControlData(control);
			}
			#endregion ------------------------  Создание нодов в ld  ------------------------

			#region ------------------------  Удаление нодов из ld  ------------------------

			var ied = _config.IEDContainer.DevContainer.IED;
			// Scans the whole IED, not only bay devices, so nodes of a deleted switching device
			// are removed wherever they sit. Nodes of devices still listed but skipped above are
			// kept.
			var lns = ied.GetAllSubElements<AnyLN>().ToArray();

			foreach (var ln in lns) {

				var obj = ln.Tag as CzgSwitchControl;
				if (obj != null && !_config.SwitchControls.Contains(obj))
					ln.Remove();
			}

			#endregion  ------------------------  Удаление нодов из ld  ------------------------
		}

		/// <summary>
		/// Установка связи и атрибутов для коммутационного оборудования.
		/// </summary>
		/// <param name="control">Коммутационный аппарат.</param>
		private void SyncControlData(CzgSwitchControl control) {
			// Binding covers slots 0–3 for a multi-phase non-Other device and only slot 0
			// otherwise, matching the slots SyncSwitchingDevices may create.
			int max = control.SubType != SwitchControlSubType.SinglePhase && control.Type != SwitchControlType.Other ? 4 : 1;
			#region ------------------------  Привязка нодов  ------------------------

			for (int i = 0; i < max; i++) {
				if (control.SwitchgearNodes[i] != null) {
					control.SwitchgearNodes[i].Prefix = control.PrefixLN;
					control.SwitchgearNodes[i].Inst = control.InstLN[i];

					// Slot 0 takes its local-control source type from the device, phase slots from
					// the phase setting; both use LocalControlIndexes at the slot's index.
					SwitchSignalSourceType localControl = i == 0 ? control.LocalControlSourceType : control.PhaseLocalControlSourceType;
					var type = GetObjectTypesEnum(localControl);
					var attrType = GetAttrType(localControl);

					CreateDoInLn(control.SwitchgearNodes[i], "Loc");
					CreateDoInLn(control.SwitchgearNodes[i], "LocKey");
					LinkAttributeValue(control.SwitchgearNodes[i], "Loc", "stVal", control.LocalControlIndexes[i], type, attrType);
					LinkAttributeValue(control.SwitchgearNodes[i], "LocKey", "stVal", control.LocalControlIndexes[i], type, attrType);
					if (control.Type != SwitchControlType.Other) {

						// The position source is the device itself for slot 0 and Phases[i-1] for
						// a phase slot, so slot 2 reads Phases[1].
						var position = i == 0 ? (object)control : control.Phases[i - 1];
						LinkAttributeValue(control.SwitchgearNodes[i], "Pos", "stVal", position, ObjectTypesEnum.Switch, AttrType.Status);
						CreateAttributeWithValue(control.SwitchgearNodes[i], "Pos", "dU", position);

						var enableType = GetObjectTypesEnum(control.OnOffEnableSourceType);
						// Blocking flags use the first enable index for every slot, so all phases
						// share one open block and one close block.
						LinkAttributeValue(control.SwitchgearNodes[i], "BlkOpn", "stVal", control.EnableOpenIndexes[0], enableType, AttrType.BOOLEAN);
						LinkAttributeValue(control.SwitchgearNodes[i], "BlkCls", "stVal", control.EnableCloseIndexes[0], enableType, AttrType.BOOLEAN);

						if (control.Type == SwitchControlType.CurrentBreaker && control.Switch?.ResourceType == SwitchResourceType.Switching)
							CreateDoInLn(control.SwitchgearNodes[i], "SumSwARs");

						if (control.SubstitutionSignIndexes[0] != null) {
							var substitutionDo = control.SwitchgearNodes[i].GetAllSubElements<DO>().FirstOrDefault(x => x.DoClassName == "Pos");
							IEC61850StructureBuilder.AddDA(substitutionDo, "subEna");
							IEC61850StructureBuilder.AddDA(substitutionDo, "subVal");
							IEC61850StructureBuilder.AddDA(substitutionDo, "subQ");
							IEC61850StructureBuilder.AddDA(substitutionDo, "subID");
						}
					} else {
						// Type Other uses a DPCSO object instead of Pos, bound to the device
						// itself; since max is 1 for Other, this runs only for slot 0.
						CreateDoInLn(control.SwitchgearNodes[i], "DPCSO");
						LinkAttributeValue(control.SwitchgearNodes[i], "DPCSO", "stVal", control, ObjectTypesEnum.Switch, AttrType.Status);
						CreateAttributeWithValue(control.SwitchgearNodes[i], "DPCSO", "dU", control);

						// Настройка атрибута "CtlModel" объекта "DPCSO".
						var obj = control.SwitchgearNodes[i].GetAllSubElements<DO>().FirstOrDefault(x => x.DoClassName == "DPCSO");
						var edAttr = obj?.GetAllSubElements<EDAttribute>().FirstOrDefault(x => x.IsCtlModel);
						// The control model is copied only when both the attribute and the
						// device's CtlModel exist; otherwise the current value stays.
						if (edAttr != null && control.CtlModel != null)
							edAttr.Value = control.CtlModel.Name;

						var ctlValAttr = obj?.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.Path.EndsWith("Oper$ctlVal"));
						// Oper$ctlVal is linked only when the DO already carries that attribute;
						// it is never added here.
						if (ctlValAttr != null) {
							LinkAttributeValue(control.SwitchgearNodes[i], "DPCSO", "Oper$ctlVal", control, ObjectTypesEnum.Switch, AttrType.Status);
						}

						if (control.SubstitutionSignIndexes[0] != null) {
							var substitutionDo = control.SwitchgearNodes[i].GetAllSubElements<DO>().FirstOrDefault(x => x.DoClassName == "DPCSO");
							IEC61850StructureBuilder.AddDA(substitutionDo, "subEna");
							IEC61850StructureBuilder.AddDA(substitutionDo, "subVal");
							IEC61850StructureBuilder.AddDA(substitutionDo, "subQ");
							IEC61850StructureBuilder.AddDA(substitutionDo, "subID");

						}
					}
				}
			}

			if (control.ControlNode != null) {
				control.ControlNode.Prefix = control.PrefixLN;
				// CSWI and CILO nodes always use instance 1, while switchgear nodes take their
				// instance from InstLN per slot.
				control.ControlNode.Inst = "1";

				// Loc and LocKey here follow the bay's lock key, not the device's local-control
				// indexes; with no bay, the object is null and the type None.
				LinkAttributeValue(control.ControlNode, "Loc", "stVal", control.CzgBay?.Lockey, control.CzgBay?.LockeyType ?? ObjectTypesEnum.None, AttrType.stVal);
				LinkAttributeValue(control.ControlNode, "LocKey", "stVal", control.CzgBay?.Lockey, control.CzgBay?.LockeyType ?? ObjectTypesEnum.None, AttrType.stVal);

				LinkAttributeValue(control.ControlNode, "Pos", "stVal", control, ObjectTypesEnum.Switch, AttrType.Status);
				CreateAttributeWithValue(control.ControlNode, "Pos", "dU", control);

				var posDo = control.ControlNode.GetAllSubElements<DO>().FirstOrDefault(x => x.Name == "Pos");
				var posCtlModel = posDo?.GetAllSubElements<EDAttribute>().FirstOrDefault(x => x.IsCtlModel);
				if (posCtlModel != null && control.CtlModel != null)
					posCtlModel.Value = control.CtlModel.Name;

				var posCtlVal = posDo?.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.Path.EndsWith("Oper$ctlVal"));
				if (posCtlVal != null)
					LinkAttributeValue(control.ControlNode, "Pos", "Oper$ctlVal", control, ObjectTypesEnum.Switch, AttrType.Status);

				// Multi-phase devices get PosA, PosB and PosC bound to Phases[0], Phases[1] and
				// Phases[2], so Phases must then hold at least three entries.
				if (control.SubType != SwitchControlSubType.SinglePhase) {
					CreateDoInLn(control.ControlNode, "PosA");
					LinkAttributeValue(control.ControlNode, "PosA", "stVal", control.Phases[0], ObjectTypesEnum.Switch, AttrType.Status);
					CreateAttributeWithValue(control.ControlNode, "PosA", "dU", control.Phases[0]);
					CreateDoInLn(control.ControlNode, "PosB");
					LinkAttributeValue(control.ControlNode, "PosB", "stVal", control.Phases[1], ObjectTypesEnum.Switch, AttrType.Status);
					CreateAttributeWithValue(control.ControlNode, "PosB", "dU", control.Phases[1]);
					CreateDoInLn(control.ControlNode, "PosC");
					LinkAttributeValue(control.ControlNode, "PosC", "stVal", control.Phases[2], ObjectTypesEnum.Switch, AttrType.Status);
					CreateAttributeWithValue(control.ControlNode, "PosC", "dU", control.Phases[2]);
				}
			}

			if (control.InterlockingNode != null) {
				control.InterlockingNode.Prefix = control.PrefixLN;
				control.InterlockingNode.Inst = "1";

				var enableType = GetObjectTypesEnum(control.OnOffEnableSourceType);
				// Unlike the switchgear BlkOpn/BlkCls links, the attribute type here comes from
				// the source type rather than being fixed to BOOLEAN.
				var enableAttrType = GetAttrType(control.OnOffEnableSourceType);
				LinkAttributeValue(control.InterlockingNode, "EnaOpn", "stVal", control.EnableOpenIndexes[0], enableType, enableAttrType);
				LinkAttributeValue(control.InterlockingNode, "EnaCls", "stVal", control.EnableCloseIndexes[0], enableType, enableAttrType);
			}

			#endregion ------------------------  Привязка нодов  ------------------------
		}

		/// <summary>
		/// Finds the DO by class name anywhere under the node and takes its first attribute whose
		/// path ends with attrName, so "dU" matches "...$dU". If none exists, the attribute is
		/// added. The value is stored as text and must not be null, since ToString is called on it.
		/// </summary>
		private void CreateAttributeWithValue(LN ln, string doName, string attrName, object value) {
			var obj = ln.GetAllSubElements<DO>().FirstOrDefault(x => x.DoClassName == doName);
			var ctlValAttr = obj?.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.Path.EndsWith(attrName))
				             ?? (Attribute61850)IEC61850StructureBuilder.AddDA(obj, attrName);
			ctlValAttr?.SetValue(value.ToString());
		}

		#endregion -------------  -------------  -------------  -------------  -------------
	}

}
