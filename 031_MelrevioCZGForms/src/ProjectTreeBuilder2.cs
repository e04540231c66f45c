/*
 * Keeps a TreeView's top level in step with one IED, with one root node for each control or
 * dataset type listed in head. Each root is labelled with the head text, and its Tag holds the
 * type key. A root whose type has no elements in the IED is removed. SettingControl roots get a
 * single child node. Every other root gets one child per LogicalDevice, each holding a node per
 * element. Nodes are matched by Tag reference, so existing nodes are reused, stale ones removed
 * and text refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;
using static IEC61850.CidEnums;

namespace Melrevio.CZGForms
{
	public class ProjectTreeBuilder2
	{
		private static Dictionary<Node61850Type, string> head = new Dictionary<Node61850Type, string>
		{
			{ Node61850Type.GSEControl, "GOOSE" },
			{ Node61850Type.ReportControl, "Reports" },
			{ Node61850Type.SettingControl, "SGCB" },
			{ Node61850Type.DS, "DataSets" },
			{ Node61850Type.SampledValueControl, "SV" },
			{ Node61850Type.LogControl, "Logs" }
		};

		public static void SyncTree(TreeView treeView, IED ied)
		{
			if (treeView == null || ied == null)
				return;

			var nodes = treeView.Nodes.Cast<TreeNode>();
			var items = ied.GetAllSubElements().ToList();

			foreach (var kvp in head)
			{
				// Root nodes are found by casting their Tag to the type key set when this class
				// created them.
				var node = nodes.FirstOrDefault(x => (Node61850Type)x.Tag == kvp.Key);
				var subnodes = items.Where(x => x.Node61850Type == kvp.Key).ToList();

				if (!subnodes.Any())
				{
					if (node != null)
						treeView.Nodes.Remove(node);
					continue;
				}

				if (node == null)
				{
					node = new TreeNode
					{
						Text = kvp.Value,
						ImageIndex = ImageIndexes.GetImageIndexByType(kvp.Key, true),
						SelectedImageIndex = ImageIndexes.GetImageIndexByType(kvp.Key, true),
						Tag = kvp.Key
					};
					// New roots are appended, so roots that already exist keep their position.
					treeView.Nodes.Add(node);
				}
				
				if(kvp.Key == Node61850Type.SettingControl)
					SyncSingledNodes(node, subnodes);
				else
					SyncNodeLdOrdered(node, subnodes);
			}
		}

		private static void SyncSingledNodes(TreeNode node, List<BaseElement61850> items)
		{
			// Child nodes whose element is no longer in items are removed before the current one
			// is looked up.
			node.Nodes.Cast<TreeNode>().Where(x => !items.Contains(x.Tag as BaseElement61850)).ToList().ForEach(x => node.Nodes.Remove(x));

			var nodes = node.Nodes.Cast<TreeNode>();
			// Only the first element gets a node. SyncTree calls this with a non-empty list, so sn
			// is set.
			var sn = items.FirstOrDefault();

			var subnode = nodes.FirstOrDefault(n => n.Tag == sn);

			// The child is labelled with the owning logical device's name, or with empty text if
			// no LogicalDevice ancestor is found.
			var text = sn?.GetParent<LogicalDevice>()?.Name ?? string.Empty;

			if (subnode == null)
			{
				subnode = new TreeNode(text)
				{
					ImageIndex = ImageIndexes.GetImageIndexByType(sn.Node61850Type, true),
					SelectedImageIndex = ImageIndexes.GetImageIndexByType(sn.Node61850Type, true),
					Tag = sn
				};
				node.Nodes.Add(subnode);
			}

			if (subnode.Text != text)
				subnode.Text = text;
		}
		
		private static void SyncNodeLdOrdered(TreeNode node, List<BaseElement61850> items)
		{
			var ldList = items.Select(x => x.GetParent<LogicalDevice>()).Distinct().ToList();
			// Logical-device nodes that no longer own any of the items are removed.
			node.Nodes.Cast<TreeNode>().Where(x => !ldList.Contains(x.Tag as BaseElement61850)).ToList().ForEach(x => node.Nodes.Remove(x));

			var nodes = node.Nodes.Cast<TreeNode>();
			ldList.ForEach(ld =>
			{
				var ldNode = nodes.FirstOrDefault(n => n.Tag == ld);
				if(ldNode == null)
				{
					ldNode = new TreeNode(ld.Name)
					{
						ImageIndex = ImageIndexes.GetImageIndexByType(ld.Node61850Type, true),
						SelectedImageIndex = ImageIndexes.GetImageIndexByType(ld.Node61850Type, true),
						Tag = ld
					};
					node.Nodes.Add(ldNode);
				}
				if (ldNode.Text != ld.Name)
					ldNode.Text = ld.Name;

				var subnodes = items.Where(x => x.GetParent<LogicalDevice>() == ld).ToList();
				// Element nodes that are no longer under this logical device are dropped before
				// the remaining ones are matched.
				ldNode.Nodes.Cast<TreeNode>().Where(n => !(subnodes.Contains(n.Tag))).ToList().ForEach(x => ldNode.Nodes.Remove(x));

				subnodes.ForEach(n =>
				{
					var subnode = ldNode.Nodes.Cast<TreeNode>().FirstOrDefault(x => x.Tag == n);
					
					// An element named rcb01 whose parent is LLN0 is labelled "LLN0.rcb01".
					var text = $"{n.Parent.Name}.{n.Name}";
					if(subnode == null)
					{
						subnode = new TreeNode(text)
						{
							ImageIndex = ImageIndexes.GetImageIndexByType(n.Node61850Type, true),
							SelectedImageIndex = ImageIndexes.GetImageIndexByType(n.Node61850Type, true),
							Tag = n
						};
						// New element nodes are appended, and existing ones are not reordered.
						ldNode.Nodes.Add(subnode);
					}

					if (subnode.Text != text)
						subnode.Text = text;
				});
			});
		}
	}
}
