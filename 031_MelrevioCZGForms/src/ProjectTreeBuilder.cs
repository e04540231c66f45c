/*
 * Builds a WinForms TreeNode hierarchy from a BaseElement61850 tree, and later updates an existing
 * hierarchy in place to match the model. CreateNode builds nodes recursively. SyncTreeNode reuses
 * child nodes whose Tag is the same element reference, moves them to the model's order, adds
 * missing ones through CreateNode and prunes stale ones. Both walk only the sub-elements returned
 * by GetSkippedSubElements. Both skip attributes whose functional constraint is not in fcList, and
 * GetFcList can derive such a list from an element's subtree. Child nodes are added only where
 * NeedBuildSubTree allows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;
using IEC61850;

namespace Melrevio.CZGForms
{
	public class ProjectTreeBuilder
		{
			/// <summary>
			/// CreateNode checks this list only when useIgnoreList is true, but its recursive calls
			/// and those from SyncTreeNode use the default, so below the top level these types
			/// never get nodes.
			/// </summary>
			private static List<Node61850Type> AddingIrnoreList = new List<Node61850Type>
			{
				Node61850Type.Address,
				Node61850Type.PrivateParameter,
				Node61850Type.Tapsetting
			};

			public static List<FCEnum> GetFcList(BaseElement61850 element)
			{
				if (element == null)
					return null;

				// For example, if the subtree's attributes carry constraints A, A, B and
				// NotSpecified, this gives [A, B].
				var result = element.GetAllSubElements()
					.OfType<Attribute61850>()
					.Select(x => x.Fc)
					.Distinct()
					.Where(x => x != FCEnum.NotSpecified)
					.ToList();
				
				var attribute = element as Attribute61850;
				// The element's own constraint is added without the NotSpecified filter, and the
				// second Distinct drops it if it is already present.
				if (attribute != null)
					result.Add(attribute.Fc);
    
				return result.Distinct().ToList();
			}

			public static TreeNode CreateNode(BaseElement61850 element, List<FCEnum> fcList, List<Node61850Type> skippedTypes, bool useIgnoreList = true)
			{
				// A null fcList becomes empty, so every attribute child is filtered out while
				// non-attribute children still appear.
				if (fcList == null)
					fcList = new List<FCEnum>();

				if (element == null || (useIgnoreList && AddingIrnoreList.Contains(element.Node61850Type)))
					return null;
				
				var node = new TreeNode
				{
					Text = element.Name,
					ToolTipText = element.Desc,
					ImageIndex = ImageIndexes.GetImageIndexByType(element.Node61850Type, element.IsMandatory),
					SelectedImageIndex = ImageIndexes.GetImageIndexByType(element.Node61850Type, element.IsMandatory),
					Tag = element
				};

				// A logical device's icon is chosen by !CanBeRemoved instead of IsMandatory, which
				// overrides the image set just above.
				if(element.Node61850Type == Node61850Type.LDevice)
					node.ImageIndex = node.SelectedImageIndex = ImageIndexes.GetImageIndexByType(element.Node61850Type, !element.CanBeRemoved);

				element.GetSkippedSubElements(skippedTypes).ToList().ForEach(x =>
				{
					if (NeedBuildSubTree(element.Node61850Type, x.Node61850Type))
					{
						var attribute = x as Attribute61850;
						// Returning here skips the attribute and its whole subtree when its
						// constraint is not selected.
						if (attribute != null && !fcList.Contains(attribute.Fc))
							return;

						var child = CreateNode(x, fcList, skippedTypes);
						if (child != null)
							node.Nodes.Add(child);
					}
				});

				return node;
			}
			
			public static BaseElement61850 GetElement61850(object tag)
			{
				return tag as BaseElement61850;
			}

			public static void SyncTreeNode(TreeNode node, BaseElement61850 element, List<FCEnum> fcList, List<Node61850Type> skippedTypes)
			{
				if (node == null || element == null)
					return;

				if (fcList == null)
					fcList = new List<FCEnum>();

				if (node.Text != element.Name)
					node.Text = element.Name;

				if (node.ToolTipText != element.Desc)
					node.ToolTipText = element.Desc;

				int imageIndex = element.Node61850Type == Node61850Type.LDevice ? ImageIndexes.GetImageIndexByType(element.Node61850Type, !element.CanBeRemoved) : ImageIndexes.GetImageIndexByType(element.Node61850Type, element.IsMandatory);

				// Only ImageIndex is compared, and SelectedImageIndex is always written together
				// with it.
				if (node.ImageIndex != imageIndex)
					node.SelectedImageIndex = node.ImageIndex = imageIndex;

				// Tag is reassigned so that later syncs match children by this element reference.
				node.Tag = element;

				var skippedElements = element.GetSkippedSubElements(skippedTypes).ToList();
				
				skippedElements.ForEach(e =>
				{
					if (NeedBuildSubTree(element.Node61850Type, e.Node61850Type))
					{
						var a = e as Attribute61850;
						if (a != null && !fcList.Contains(a.Fc))
							return;

						var subnode = node.Nodes.Cast<TreeNode>().FirstOrDefault(x => (BaseElement61850)x.Tag == e);

						var index = skippedElements.IndexOf(e);

						if (subnode == null)
						{
							var n = CreateNode(e, fcList, skippedTypes);
							if (n != null && index >= 0)
								node.Nodes.Insert(index, n);
						}
						else
						{
							// The existing node is moved so that sibling order follows the order
							// of skippedElements.
							if(subnode.Index != index)
							{
								node.Nodes.Remove(subnode);
								node.Nodes.Insert(index, subnode);
							}

							// Recursion brings the reused child's own subtree up to date.
							SyncTreeNode(subnode, e, fcList, skippedTypes);
						}
					}
					else
					{
						// The parent/child type pair no longer allows a subtree, so any node left
						// from an earlier build is removed.
						var subnode = node.Nodes.OfType<TreeNode>().FirstOrDefault(x => (BaseElement61850)x.Tag == e);
						if (subnode != null)
							node.Nodes.Remove(subnode);
					}
				});

				// This final pass removes children whose element has left the model, and attribute
				// nodes whose constraint was dropped from fcList after they were built.
				node.Nodes.OfType<TreeNode>().Where(x => !skippedElements.Contains(x.Tag as BaseElement61850) || ((x.Tag as Attribute61850) != null && !fcList.Contains((x.Tag as Attribute61850).Fc))).ToList().ForEach(x =>
				{
					node.Nodes.Remove(x);
				});
			}

			private static bool NeedBuildSubTree(Node61850Type nType, Node61850Type subType)
			{
				// These three container types never get child nodes in this tree, whatever the
				// structure builder would allow.
				if(nType == Node61850Type.DS || nType == Node61850Type.ReportControl || nType == Node61850Type.SampledValueControl)
					return false;

				return IEC61850StructureBuilder.NeedBuildSubTree(nType, subType);
			}
		}
}
