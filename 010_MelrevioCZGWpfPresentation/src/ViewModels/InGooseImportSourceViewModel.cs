/*
 * Shows InGOOSE packets as a three-level checkbox tree (IED name, packet, data entry) and turns
 * the user's ticks back into packet settings. CreateTree builds the tree and records each packet,
 * in tree order, in _treePackets. ProcessResult later walks the tree in that same order and uses
 * its running position to find the packet behind each node. It writes flags onto that packet's
 * data entries and collects the chosen packets.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class InGooseImportSourceViewModel : ViewModelBase
    {
        public bool IsAddedToSl { get; set; }

        /// <summary>
        /// True only when a configuration is loaded and it reports slow logic support. A null
        /// config gives false.
        /// </summary>
        public bool AddToSLVisible
        {
            get { return (CzgConfig?.SlowLogicSupported()) == true; }
        }

        public ObservableCollection<CheckBoxesTreeViewNode> Nodes { get; private set; }
        public List<InGoosePacketSettings> PacketSettingsList { get; set; }
        public List<InGoosePacketSettings> ResultPacketSettingsList { get; set; }
        // The packets in the order CreateTree put them in the tree.
        private readonly List<InGoosePacketSettings> _treePackets = new List<InGoosePacketSettings>();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="packetSettingsList">Список InGOOSE где индекс элемента совпадает с индексом элемента на адаптере</param>
        public InGooseImportSourceViewModel(List<InGoosePacketSettings> packetSettingsList)
        {
            PacketSettingsList = packetSettingsList;
            ResultPacketSettingsList = new List<InGoosePacketSettings>();
            Nodes = new ObservableCollection<CheckBoxesTreeViewNode>();
            CreateTree();
        }

        /// <summary>
        /// Дерево
        /// </summary>
        private void CreateTree()
        {
            Nodes.Clear();
            _treePackets.Clear();
            // Packets without data entries are left out of both the tree and _treePackets. Each
            // remaining packet is grouped under the IED name of its first data entry.
            var iedNames = PacketSettingsList
                .Where(x => x.DataEntries.Any())
                .Select(x => x.DataEntries.FirstOrDefault()?.ExternalReference.IedName)
                .Distinct();
            foreach (var ied in iedNames)
            {
                var packetRootNode = new CheckBoxesTreeViewNode { Text = ied };
                var packets = PacketSettingsList.Where(x => x.DataEntries.FirstOrDefault()?.ExternalReference.IedName.Equals(ied) ?? false);
                foreach (var packet in packets)
                {
                    _treePackets.Add(packet);
                    // The title uses the packet's position in PacketSettingsList, which the
                    // constructor documents as its index on the adapter, not its position in the
                    // tree.
                    CheckBoxesTreeViewNode settingsNode = new CheckBoxesTreeViewNode() { Text = packet.GetTitle(PacketSettingsList.IndexOf(packet)) };
                    foreach (var dataEnty in packet.DataEntries)
                    {
                        // Leaf nodes are added in DataEntries order, so the j-th child of a packet
                        // node matches DataEntries[j] in ProcessResult.
                        CheckBoxesTreeViewNode outputNode = new CheckBoxesTreeViewNode() { Text = dataEnty.ImportName };
                        outputNode.Parent.Add(settingsNode);
                        settingsNode.Children.Add(outputNode);
                    }
                    settingsNode.Parent.Add(packetRootNode);
                    packetRootNode.Children.Add(settingsNode);
                }
                Nodes.Add(packetRootNode);
            }
        }

        public void ProcessResult()
        {
            // Walks the tree in the order it was built and keeps a running packet index into the
            // packets listed in the same order as the tree.
            ResultPacketSettingsList.Clear();
            var packetIndex = 0;
            foreach (var root in Nodes)
            {
                for (var i = 0; i < root.Children.Count; i++)
                {
                    var node = root.Children[i];
                    // Only an explicit false skips a packet; true and null (partly checked) both
                    // include it. packetIndex advances on both paths so it stays aligned with
                    // _treePackets.
                    if (Equals(node.IsChecked, false))
                    {
                        ++packetIndex;
                        continue;
                    }
                    ResultPacketSettingsList.Add(_treePackets[packetIndex]);
                    for (var j = 0; j < node.Children.Count; j++)
                    {
                        var input = node.Children[j];
                        // Every entry of an included packet gets the dialog-wide slow logic flag.
                        // Its binding flag comes from its own checkbox, and an undetermined state
                        // counts as unchecked. These writes change the packet objects the caller
                        // passed in.
                        _treePackets[packetIndex].DataEntries[j].IsAddedToSl = this.IsAddedToSl;
                        _treePackets[packetIndex].DataEntries[j].IsImportBindingBlock = input.IsChecked ?? false;
                    }
                    ++packetIndex;
                }
            }
        }
    }
}
