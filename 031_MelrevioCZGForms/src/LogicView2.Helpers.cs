/*
 * Helper members of the logic view that convert delay kinds between the logic editor and the
 * configuration model, pick which calculated measurings and switch controls get logic inputs and
 * outputs, and name switch-control outputs. The measuring helpers read the shared logicUnitBits
 * table, which is keyed by measuring unit. The switch-control helpers look up the originator's
 * protocol in the global LZG configuration. SwitchControlTag caches the names of one buffer output
 * of a switch control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZedGraph;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.Common;
using Melrevio.CzgServices;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.CZGForms
{
    public partial class LogicView2 : LogicViewForm
    {
        /// <summary>
        /// Only Work and Back have entries, so reading any other DTType through the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<DTType, DelayType> LogicDTTypeToCZGDTType =
            new Dictionary<DTType, DelayType>
                {
                    {DTType.Work, DelayType.Work},
                    {DTType.Back, DelayType.Return},
                };

        /// <summary>
        /// Built by inverting the map above; ToDictionary throws on a repeated value, so each
        /// DelayType may appear only once there.
        /// </summary>
        private static readonly IDictionary<DelayType, DTType> CZGDTTypeToLogicDTType =
            LogicDTTypeToCZGDTType.ToDictionary(item => item.Value, item => item.Key);

        #region Methods

        /// <summary>
        /// A measuring qualifies only when its unit has an entry in logicUnitBits and PushToFP is
        /// set.
        /// </summary>
        private bool x_getDtInOuts(CalculatedMeasuring x)
        {
            return logicUnitBits.ContainsKey(x.MeasuringUnit.Unit) && x.PushToFP;
        }

        private int x_getDtInOutsBits(CalculatedMeasuring x)
        {
            // A unit with no entry in the table defaults to a width of one bit.
            return logicUnitBits.ContainsKey(x.MeasuringUnit.Unit) ? logicUnitBits[x.MeasuringUnit.Unit] : 1;
        }

        private bool getSwitchControlLogicInOuts(CzgSwitchControl x)
        {
            // Protocol numbers are one-based, so protocol 1 reads element 0 of ProgramProtocols.
            return
                !CZGConfig.LZGConfig.ProgramProtocols[x.Originator.Protocol - 1].IsIec61850;
        }

        /// <summary>
        /// This is the exact complement of the check above, so each switch control passes exactly
        /// one of the two.
        /// </summary>
        private bool getSwitchControlLogicInOutsForIec61850(CzgSwitchControl x)
        {
            return
                CZGConfig.LZGConfig.ProgramProtocols[x.Originator.Protocol - 1].IsIec61850;
        }

        /// <summary>
        /// Класс используется для установки имен входам/выходам ключа управления.
        /// </summary>
        private class SwitchControlTag
        {
            private const string nameTemplate = "{0}:{1}";
            public CzgSwitchControl SwitchControl { get; private set; }
            public int SwCtrlOutIndex { get; private set; }
            public string OutName { get; private set; }
            public string Name { get; private set; }

            public SwitchControlTag(CzgSwitchControl switchControl, int outIndex)
            {
                SwitchControl = switchControl;
                SwCtrlOutIndex = outIndex;

                // Names are cached, so Update must be called again after the control's names
                // change.
                Update();
            }

            /// <summary>
            /// Обновляет свойства в соответствии с состоянием объекта управления.
            /// </summary>
            public void Update()
            {
                Name = GetName();
                // For example, "Q 1:On" becomes "Q_1:On".
                OutName = Name.Replace(' ', '_');
            }

            private string GetName()
            {
                // A missing control, or an index at or beyond LogicBufferOutCount, yields an empty
                // name, so BufferBitNames is read only within that count.
                if (SwitchControl == null || SwCtrlOutIndex >= SwitchControl.LogicBufferOutCount)
                    return string.Empty;

                // For example, switch "Q1" with bit name "On" gives "Q1:On".
                return string.Format(Thread.CurrentThread.CurrentUICulture, nameTemplate, SwitchControl.SwitchName,
                                     SwitchControl.BufferBitNames[SwCtrlOutIndex]);
            }

            public override string ToString()
            {
                return Name;
            }
        }

        #endregion
    }
}
