/*
 * Builds the navigation tree: one root node whose section children depend on whether the terminal
 * is online. All nodes are static, created once with a localized caption, a section tag and an
 * image index, and BuildTree reuses the same instances on every call. The online list holds all
 * eight sections; the offline list holds four: info, parameters, system parameters and events.
 */
using System.Collections.Generic;
using HFTUIClasses.Properties;
using Telerik.WinControls.UI;

namespace HFTUIClasses.Classes
{
    /// <summary>
    /// Each section node carries one of these values in its Tag.
    /// </summary>
    public enum TreeViewNodeTypes
    {
        Root = 0,
        Info,
        CurrentState,
        WorkMode,
        Manage,
        Parameters,
        SystemParams,
        Events,
        Oscills
    }

    public static class TreeBuilder
    {
        /// <summary>
        /// Its caption from the resources is replaced on every BuildTree call.
        /// </summary>
        private static RadTreeNode rootNode = new RadTreeNode(Resources.HFTMonitor_HTF)
        {
            Tag = TreeViewNodeTypes.Root,
            ImageIndex = 0
        };

        private static RadTreeNode infoNode = new RadTreeNode(Resources.HFTMonitor_Information)
        {
            Tag = TreeViewNodeTypes.Info,
            ImageIndex = 9
        };

        private static RadTreeNode stateNode = new RadTreeNode(Resources.HTFMonitor_CurrentState)
        {
            Tag = TreeViewNodeTypes.CurrentState,
            ImageIndex = 0
        };

        private static RadTreeNode workModeNode = new RadTreeNode(Resources.TreeBuilder_Testing)
        {
            Tag = TreeViewNodeTypes.WorkMode,
            ImageIndex = 11
        };

        private static RadTreeNode manageNode = new RadTreeNode(Resources.HTFMonitor_Control)
        {
            Tag = TreeViewNodeTypes.Manage,
            ImageIndex = 8
        };

        private static RadTreeNode paramsNode = new RadTreeNode(Resources.HFTMonitor_Options)
        {
            Tag = TreeViewNodeTypes.Parameters,
            ImageIndex = 3
        };

        private static RadTreeNode sysParamsNode = new RadTreeNode(Resources.HFTMonitor_SystemParameters)
        {
            Tag = TreeViewNodeTypes.SystemParams,
            ImageIndex = 0
        };

        private static RadTreeNode eventsNode = new RadTreeNode(Resources.HFTMonitor_EventRecorder)
        {
            Tag = TreeViewNodeTypes.Events,
            ImageIndex = 10
        };

        private static RadTreeNode oscillsNode = new RadTreeNode(Resources.HFTMonitor_Oscillograms)
        {
            Tag = TreeViewNodeTypes.Oscills,
            ImageIndex = 2
        };

        private static List<RadTreeNode> onlineNodes = new List<RadTreeNode>
        {
            infoNode,
            stateNode,
            workModeNode,
            manageNode,
            paramsNode,
            sysParamsNode,
            eventsNode,
            oscillsNode
        };

        /// <summary>
        /// Shares its node instances with onlineNodes, so a node is the same object whichever mode
        /// is built.
        /// </summary>
        private static List<RadTreeNode> offlineNodes = new List<RadTreeNode>
        {
            infoNode,
            paramsNode,
            sysParamsNode,
            eventsNode
        };

        public static void BuildTree(RadTreeView tree, bool isOnline, string rootNodeText = "HFT")
        {
            if (tree == null)
                return;

            // Clearing first means a rebuild replaces the previous tree instead of appending
            // another root.
            tree.Nodes.Clear();

            rootNode.Text = rootNodeText;
            // The shared root keeps its children between calls, so they are removed before
            // re-adding to avoid duplicates.
            rootNode.Nodes.Clear();
            tree.Nodes.Add(rootNode);

            var nodes = isOnline ? onlineNodes : offlineNodes;
            nodes.ForEach(rootNode.Nodes.Add);

            // Expanding after all children are attached makes every section visible at once.
            tree.ExpandAll();
        }
    }
}
