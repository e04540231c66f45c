/*
 * Builds the version-2 registrator by creating one registrator group for each group in the owner's
 * LZG registrator, picking the group class by the group's name and passing it the owner collection
 * it draws its events from (matrix, block list, protect list and so on). AcceptChanges runs once
 * the loop has finished. RegistratorGroupRules maps display titles to lists of group names, adding
 * some entries only when the owner reports the matching capability. GetGroupedRegistratorGroups
 * uses those rules to bucket the enabled groups for display. Groups report changes through
 * OnRegistratorGroupEventsChanged, and SyncGroups and UpdateRegGroupMask act only on the "Prc"
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Registrator.Groups;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    /// <summary>
    /// Регистратор 2 версии ЦЗГ
    /// </summary>
    [Serializable]
    public class CzgRegistrator2 : CZGRegistrator
    {
        /// <summary>
        /// Владелец
        /// </summary>
        public new CzgConfig2 Owner { get { return (CzgConfig2)base.Owner; } }
        /// <summary>
        /// Группа регистратора "ССФ"
        /// </summary>
        public CZGRegistratorGroup SsfGroup { get { return this["SSF"]; } }
        /// <summary>
        /// Группа регистратора "Состояния диспетчерские"
        /// </summary>
        public CZGRegistratorGroup StateDspGroup { get { return this["StateDSP"]; } }
        /// <summary>
        /// Группа регистратора входных GOOSE-сообщений
        /// </summary>
        public CZGRegistratorGroup GooseInGroup { get { return this["GooseIn"]; } }

        /// <summary>
        /// Группа регистратора МЭК 60870-5-103
        /// </summary>
        public CZGRegistratorGroup Iec103Primary { get { return this["Iec103Primary"]; } }

        /// <summary>
        /// Контструктор
        /// </summary>
        /// <param name="owner">владелец</param>
        public CzgRegistrator2(CzgConfig2 owner)
            : base(owner, false)
        {
            // Groups are added in the order the LZG configuration lists them. A name that matches
            // no case below adds no group, so later lookups by that name find nothing.
            foreach (LZGRegistratorGroup lzgGroup in Owner.LZGConfig.Registrator)
            {
                switch (lzgGroup.Name)
                {
                    // "StateDSP" and "SSF" share the plain group class. The StateDspGroup and
                    // SsfGroup properties find them by these exact names through the indexer.
                    case "StateDSP":
                    case "SSF":
                        Add(new CZGSimpleRegistratorGroup(this, lzgGroup));
                        break;
                    case "IMOS":
                        Add(new CzgImosRegistratorGroup2(this, lzgGroup, Owner.Matrix));
                        break;
                    case "InOutProt":
                        Add(new CzgProtectsOnOffRegistratorGroup2(this, lzgGroup, Owner.ProtectList));
                        break;
                    case "MatrixOut":
                        Add(new CzgMatrixOutputsRegistratorGroup2(this, lzgGroup, Owner.BlockList));
                        break;
                    case "Prc":
                        Add(new CzgReceptCircutsRegistratorGroup2(this, lzgGroup, Owner.BlockList));
                        break;
                    case "CalcMeas":
                        Add(new CzgCalculatedMeasuresRegistratorGroup(this, lzgGroup, Owner.CalculatedMeasuringList));
                        break;
                    // Both names get the same class and input GOOSE settings, but the GooseInGroup
                    // property returns only the group named "GooseIn".
                    case "GooseIn":
                    case "GooseInRaw":
                        Add(new CzgGooseInRegistratorGroup2(this, lzgGroup, Owner.Iec61850Settings.InGooseSettings));
                        break;
                    case "CpLogicBinaryOut":
                    case "CpLogicDbitOut":
                        Add(new CzgCpLogicRegistratorGroup2(this, lzgGroup, Owner.Matrix));
                        break;
                    case "ModbusBool":
                        Add(new CzgModbusRegistratorGroup2(this, lzgGroup, Owner.Matrix));
                        break;
                    case "SettlementCycle":
                        Add(new CzgSettlementCycleRegistratorGroup(this, lzgGroup, Owner.Matrix));
                        break;
                    case "GooseInDiag":
                        Add(new CzgGooseInDiagRegistratorGroup(this, lzgGroup, Owner.Matrix));
                        break;
                    // These two groups receive the whole owner configuration rather than a single
                    // sub-collection.
                    case "Iec103Primary":
                        Add(new CzgIec103PrimaryRegistratorGroup(this, lzgGroup, owner));
                        break;
                    case "Iec104Client":
                        Add(new CzgIec104ClientRegistratorGroup(this, lzgGroup, owner));
                        break;
                    case "BlocksDiag":
                        Add(new CzgBlocksDiagRegistratorGroup(this, lzgGroup, owner.BlockList));
                        break;
                    case "BlocksErrors":
                        Add(new CzgBlocksErrorsRegistratorGroup(this, lzgGroup, owner.BlockList));
                        break;
                    // "Ddt1" and "Ddt2" use the base version-2 group with no extra source
                    // collection. They appear in no entry of RegistratorGroupRules, so
                    // GetGroupedRegistratorGroups never lists them.
                    case "Ddt1":
                    case "Ddt2":
                        Add(new CzgRegistratorGroup2(this, lzgGroup));
                        break;
                }
            }

            // Placed after the loop so that it covers every group added above.
            AcceptChanges();
        }

        /// <summary>
        /// Событие. Происходит при изменении группы событий регистратора
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGRegistratorGroup>> RegistratorGroupEventsChanged;

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed by another
        /// thread between the check and the call cannot lead to a call on null. The event field is
        /// not serialized, so it stays null after deserialization until handlers subscribe again.
        /// </summary>
        internal void OnRegistratorGroupEventsChanged(CZGRegistratorGroup regGroup)
        {
            EventHandler<CzgElementEventArgs<CZGRegistratorGroup>> handler = RegistratorGroupEventsChanged;
            if (handler != null) handler(this, new CzgElementEventArgs<CZGRegistratorGroup>(regGroup));
        }

        /// <summary>
        /// The path is only this registrator's own Name, with no owner prefix.
        /// </summary>
        public override string GetPath()
        {
            return Name;
        }

        /// <summary>
        /// Walks the rules and, for each one, collects the enabled groups whose Name is in that
        /// rule's list. A rule that matches no enabled group is left out. For example, if only
        /// "CpLogicBinaryOut" is enabled, the slow-logic entry holds that one group. Enabled groups
        /// named in no rule, such as "GooseInRaw", do not appear in the result.
        /// </summary>
        public override List<GroupsOfRegistratorGroups> GetGroupedRegistratorGroups
        {
            get
            {
                var groupedRegGroups = new List<GroupsOfRegistratorGroups>();
                foreach (var groupRule in RegistratorGroupRules)
                {
                    var regGroups = EnabledRegistratorGroups
                        .Where<CZGRegistratorGroup>(x => groupRule.Value.Contains(x.Name))
                        .ToList();
                    if (regGroups.Count > 0)
                        groupedRegGroups.Add(new GroupsOfRegistratorGroups(){Name = groupRule.Key, CZGRegistratorGroups = regGroups});
                }

                return groupedRegGroups;
            }
        }

        public Dictionary<string, List<string>> RegistratorGroupRules
        {
            get
            {
                // A new dictionary is built on every read. Keys are localized resource titles, so
                // two titles with equal text would make the initializer or Add throw
                // ArgumentException.
                var ret = new Dictionary<string, List<string>>()
                {
                    {Resources.RegistratorGroupsNamesStateDspName, new List<string>() {"StateDSP"}},
                    {Resources.RegistratorGroupsNamesStateSsfName, new List<string>() {"SSF"}},
                    {Resources.CZGIMOSRegistratorGroup_Title_Входы_матрицы, new List<string>() {"IMOS"}},
                    {Resources.CZGReceptCircuitRegistratorGroup_Title_Приёмные_цепи, new List<string>() {"Prc"}},
                    {Resources.CZGProtectOnOffRegistratorGroup_Title_Ввод_вывод_ио, new List<string>() {"InOutProt"}},
                    {Resources.CZGMatrixOutRegistratorGroup_Title_Выходы_матрицы, new List<string>() {"MatrixOut"}},
                    {
                        Resources.CzgCalculatedMeasuresRegistratorGroup_Title_Вычисляемые_измерения,
                        new List<string>() {"CalcMeas"}
                    },
                    {Resources.GOOSE_In, new List<string>() {"GooseIn"}}
                };

                // Slow-logic and Modbus entries are added only when Is4511Not5000 is true. The
                // "Modbus" key is a literal string, not a resource.
                if (Owner.Is4511Not5000)
                {
                    ret.Add(Resources.CzgCpLogicRegistratorGroup2_Title_Slow_logic, new List<string>() {"CpLogicBinaryOut", "CpLogicDbitOut" } );
                    ret.Add("Modbus", new List<string>() {"ModbusBool"} );
                }                

                // Each block below adds its entries only when the owner reports support, so groups
                // built by the constructor can still be missing from the grouped view.
                if (Owner.SettlementCycleSupported())
                    ret.Add(Resources.CzgRegistrator2_RegistratorGroupRules_Settlement_cycle,
                        new List<string>() {"SettlementCycle"});             
                
                if(Owner.SlowLogicSupported())
                    ret.Add(Resources.CzgGooseInDiagRegistratorGroup_Title, new List<string>() { "GooseInDiag" });

                if (Owner.Iec103SlaveAnd104ClientRegGroupsSupported())
                {
                    ret.Add(Resources.IEC103, new List<string>() { "Iec103Primary" });
                    ret.Add(Resources.IEC104, new List<string>() { "Iec104Client" });
                }

                if (Owner.IsBlockDiagnosticsRegistrationSupported())
                {
                    ret.Add(Resources.CzgBlocksDiagRegistratorGroup_Title_Block_diagnostic, new List<string>() { "BlocksDiag" });
                    ret.Add(Resources.CzgRegistrator2_RegistratorGroupRules_Block_errors, new List<string>() { "BlocksErrors" });
                }
                return ret;
            }
        }

        /// <summary>
        /// The as cast and the null-conditional call do nothing when the lookup gives null or a
        /// group of another type.
        /// </summary>
        public void SyncGroups()
        {
            var rg = this["Prc"] as CzgReceptCircutsRegistratorGroup2;
            rg?.SyncReservedEvents();
        }

        /// <summary>
        /// Uses the same "Prc" lookup as SyncGroups, with the same no-op when that group is absent.
        /// </summary>
        public void UpdateRegGroupMask()
        {
            var rg = this["Prc"] as CzgReceptCircutsRegistratorGroup2;
            rg?.UpdatePrcGroupMask();
        }
    }
}
