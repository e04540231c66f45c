using System.Windows.Forms;

namespace LogicEditor
{
    /// <summary>
    /// Выбор группы или элемента библиотеки логики. Показывает копию дерева библиотеки;
    /// выбранный узел несет тот же Tag, что и узел библиотеки.
    /// </summary>
    public class LibrarySelectForm : Form
    {
        private readonly TreeView treeViewLibrary = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly Button buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false, Left = 12, Top = 8 };

        public LibrarySelectForm()
        {
            Text = "Выбор в библиотеке";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 420);
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 100, Top = 8 };
            var panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            panelButtons.Controls.AddRange(new Control[] { buttonOk, buttonCancel });
            Controls.Add(treeViewLibrary);
            Controls.Add(panelButtons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            treeViewLibrary.AfterSelect += (sender, e) => buttonOk.Enabled = e.Node != null;
            treeViewLibrary.NodeMouseDoubleClick += (sender, e) => { DialogResult = DialogResult.OK; };
        }

        /// <summary>
        /// Выбранный узел (копия узла библиотеки) или null.
        /// </summary>
        public TreeNode SelectedNode => treeViewLibrary.SelectedNode;

        /// <summary>
        /// Показать дерево библиотеки (копируются узлы с их Tag и картинками).
        /// </summary>
        public void SetLibrary(TreeView libraryTreeView)
        {
            treeViewLibrary.Nodes.Clear();
            treeViewLibrary.ImageList = libraryTreeView.ImageList;
            foreach (TreeNode node in libraryTreeView.Nodes)
                treeViewLibrary.Nodes.Add((TreeNode)node.Clone());
            treeViewLibrary.ExpandAll();
        }
    }
}
