/*
 * Dialog listing scheme elements as checkable tree nodes, one root node per element, checked when
 * the element is visible; VisibleChangedElements compares the checkboxes with the visibility
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.CZGForms.Controls
{
	public partial class SchemeElementsOptions : Form
	{
	    /// <summary>
        /// Список всех элементов - элемент + видимость
        /// </summary>
        public List<Tuple<LogicSchemeElement, bool>> Elements { get; set; }

		public SchemeElementsOptions()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Only this constructor fills the tree; the parameterless one leaves the tree empty and
        /// Elements unset.
        /// </summary>
        public SchemeElementsOptions(List<Tuple<LogicSchemeElement, bool>> elements) : this()
        {
            Elements = elements;
            LoadElements();
        }


	    private void LoadElements()
	    {
            foreach (var element in Elements)
            {
                var tn = treeViewElements.Nodes.Add(element.Item1.Name);
                tn.Tag = element.Item1;
                tn.Checked = element.Item2;
            }
	    }

        /// <summary>
        /// Получить изменные настройки
        /// </summary>
        public Tuple<LogicSchemeElement, bool>[] VisibleChangedElements
        {
            get
            {
                // Maps each node's element to its checkbox state; ToDictionary throws if the same
                // element appears twice.
                var nodeStates = treeViewElements.Nodes.OfType<TreeNode>()
                    .Where(n => n.Tag is LogicSchemeElement)
                    .ToDictionary(n => (LogicSchemeElement) n.Tag, n => n.Checked);

                // Keeps the pairs whose checkbox now differs from the stored visibility, so an
                // element passed in as visible and then unticked comes back paired with false.
                return Elements.Where(element =>
                                          {
                                              bool visible;
                                              return !nodeStates.TryGetValue(element.Item1, out visible) || visible != element.Item2;
                                          }).Select(x => new Tuple<LogicSchemeElement, bool>(x.Item1, nodeStates[x.Item1])).ToArray();
            }
		}
	}
}
