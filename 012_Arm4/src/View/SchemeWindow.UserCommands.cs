/*
 * Builds the lists of logic-scheme signal points that the scheme window offers for selection.
 * GetTreeItems walks the hard logic scheme, and the flexible one when UseFlexLogic is set, and
 * returns folder roots for time-delay elements and protection outputs. It fills a flat list of
 * LogicPointInfo with the same points, and each point records the folder it was placed in.
 * GetImosItems returns the compiled inputs of each scheme's matrix-inputs block. Each point turns
 * a connector's Word and BitMask attributes into one absolute bit number and keeps its BufferType.
 */
using Arm4.ViewModel;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Protects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Arm4.View
{
    /// <summary>
    /// A selectable leaf that addresses one bit of a logic buffer; Element holds the connector's
    /// owning element, not the connector itself.
    /// </summary>
    internal class LogicPointInfo : LogicItem
    {
        public readonly LogicScheme LogicScheme;
        public readonly LogicSchemeElement Element;

        public object Value => this;

        /// <summary>
        /// Absolute bit index across the buffer: the position within a word plus Word times the
        /// scheme bitness.
        /// </summary>
        public int Bit { get; set; }

        public int Buffer { get; set; }

        public bool IsDt { get; set; } = false;

        public LogicPointInfo(LogicItem parent, string name) : base(parent, name)
        {
        }

        /// <summary>
        /// Reads BitMask, Word and BufferType from the connector's attributes; a missing attribute
        /// or non-numeric text makes the Parse calls throw.
        /// </summary>
        public LogicPointInfo(LogicScheme logicScheme, LogicSchemeElement element, string name, LogicItem parent = null)
            : base(parent, name)
        {
            LogicScheme = logicScheme;
            Element = element.Parent;
            IsFolder = false;
            var BitMask = long.Parse(element.Attributes["BitMask"]);
            // Finds the lowest set bit of BitMask, so a mask of 8 gives Bit 3; if no bit below
            // Bitness is set, the loop leaves Bit equal to Bitness.
            for (Bit = 0; Bit < logicScheme.Bitness; Bit++)
                if ((BitMask >> Bit & 1) > 0)
                    break;
            var Word = int.Parse(element.Attributes["Word"]);
            // Example: Bit 3 in Word 2 of a 16-bit scheme gives 3 + 2 * 16 = 35.
            Bit += Word * logicScheme.Bitness;
            Buffer = (int)Enum.Parse(typeof(LogicBufferType), element.Attributes["BufferType"]);
        }
    }

    internal static class LogicPointList
    {
        static readonly string[] TimeElements = { "DT", "MonostableConstant", "MonostableConstantInterrupted" };

        /// <summary>
        /// Returns the first ProtectLogicBlock whose rectangle intersects the element's rectangle,
        /// or null when none does.
        /// </summary>
        private static LogicSchemeElement GetElementGroup(LogicScheme scheme, LogicSchemeElement element)
        {
            return scheme.Elements.FirstOrDefault(e => e.Type == "ProtectLogicBlock" && Rect.Intersect(e.Rect, element.Rect) != Rect.Empty);
        }
        /// <summary>
        /// Output connectors of the element; ContainsKey is checked before parsing, so connectors
        /// without BitMask are skipped, and a negative mask excludes the connector.
        /// </summary>
        private static IEnumerable<LogicSchemeElement> GetOuts(LogicScheme scheme, LogicSchemeElement element)
        {
            return scheme.Elements.Where(e => e.Type == "Blockconnector" && e.Parent == element && e.Attributes["ConnectorType"].Equals("Out") && e.Attributes.ContainsKey("BitMask") && !(long.Parse(e.Attributes["BitMask"]) < 0));
        }

        /// <summary>
        /// Returns the tree roots, and through logicPoints every leaf created under them;
        /// flexible-logic points follow the hard-logic ones in the same list.
        /// </summary>
        public static List<LogicItem> GetTreeItems(out List<LogicPointInfo> logicPoints)
        {
            logicPoints = new List<LogicPointInfo>();

            var items = new List<LogicItem>();

            LogicItem root = new LogicItem(null, Resources.LogicOutputs);
            items.Add(root);

            AddSchemeItems(root, MainViewModel.T200Static.HardLogicScheme, logicPoints);

            if (MainViewModel.T200Static.Config.UseFlexLogic)
            {
                root = new LogicItem(null, Resources.FlexibleLogicOutputs);
                items.Add(root);

                AddSchemeItems(root, MainViewModel.T200Static.FlexLogicScheme, logicPoints);
            }

            return items;
        }

        /// <summary>
        /// Builds two branches under root: time elements, grouped by protect block and user
        /// element, and protection outputs, grouped by protect group.
        /// </summary>
        private static void AddSchemeItems(LogicItem root, LogicScheme logicScheme, ICollection<LogicPointInfo> logicPoints)
        {
            LogicItem fTimes = new LogicItem(root, Resources.TimeDelaysAndMonostableConstants);
            IEnumerable<LogicSchemeElement> list;
            
            list = logicScheme.Elements.Where(e => e.Type == "Common" && TimeElements.Contains(e.Attributes["CommonElementType"]));
            foreach (var element in list)
            {
                var item = fTimes;
                var parent = element.Parent.Type == "UserLogicalElement";
                // For an element inside a user logical element, the group is looked up with the
                // user element's rectangle instead of the element's own.
                var g = GetElementGroup(logicScheme, parent ? element.Parent : element);
                if (g != null)
                    item = fTimes.Items.FirstOrDefault(i => i.IsFolder && i.Name == g.Name) ?? new LogicItem(fTimes, g.Name);

                if (parent)
                    item = item.Items.FirstOrDefault(i => i.IsFolder && i.Name == element.Parent.Name) ?? new LogicItem(item, element.Parent.Name);

                foreach (var e in GetOuts(logicScheme, element))
                    logicPoints.Add(new LogicPointInfo(logicScheme, e, element.Name, item){ IsDt = true});
            }

            var root2 = new LogicItem(root, Resources.OutputsProtectsFull);
            list = logicScheme.Elements.Where(e => e.Type == "Protect").OrderBy(e => e.Name);
            foreach (var element in list)
            {
                // CzgProtectIndex selects the protection in the configuration; when it has no
                // group, each protection gets its own folder named by its nickname.
                var pIndex = int.Parse(element.Attributes["CzgProtectIndex"]);
                CzgProtectGroup pGroup = MainViewModel.T200Static?.Config.ProtectList[pIndex].ProtectGroup;
                var item = pGroup != null ?
                    root2.Items.FirstOrDefault(i => i.IsFolder && i.Name == pGroup.Name) ??
                    new LogicItem(root2, pGroup.Name) :
                    new LogicItem(root2, element.Attributes["ProtectNickName"]);

                foreach (var e in GetOuts(logicScheme, element))
                {
                    logicPoints.Add(new LogicPointInfo(logicScheme, e,
                        $"{element.Attributes["ProtectNickName"]}.{e.Attributes["InOutName"]}", item));
                }
            }
            // Only folders of the protection branch are pruned and sorted; empty folders under the
            // time branch stay.
            root2.Items.RemoveAll(i => !i.Items.Any());
            root2.Items = root2.Items.OrderBy(i => i.Name).ToList();
        }

        /// <summary>
        /// The number in each name comes from the connector's position among all connectors,
        /// counting skipped ones, so numbering can have gaps: if the first connector is not
        /// compiled, the next is named "2. …".
        /// </summary>
        private static void AddSchemeImosItems(ICollection<LogicPointInfo> list, LogicScheme logicScheme)
        {
            var parent = logicScheme.Elements.FirstOrDefault(e => e.Type == "FlexMatrixInputs" || e.Type == "MatrixInputs");
            if (parent != null)
            {
                var elements = logicScheme.Elements.Where(e => e.Type == "Blockconnector" && e.Parent == parent).ToList();
                for (int i = 0; i < elements.Count; i++)
                {
                    if (elements[i].Attributes["NotUseInCompile"] == "False")
                    {
                        var name = $"{i + 1}. {elements[i].Attributes["InOutName"]}";
                        list.Add(new LogicPointInfo(logicScheme, elements[i], name));
                    }
                }
            }
        }

        public static List<LogicPointInfo> GetImosItems()
        {
            List<LogicPointInfo> list = new List<LogicPointInfo>();

            AddSchemeImosItems(list, MainViewModel.T200Static.HardLogicScheme);

            if (MainViewModel.T200Static.Config.UseFlexLogic)
                AddSchemeImosItems(list, MainViewModel.T200Static.FlexLogicScheme);

            return list;
        }
    }
}
