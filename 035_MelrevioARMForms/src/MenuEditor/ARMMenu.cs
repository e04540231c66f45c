using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Xml;

namespace Melrevio.ARMLib.Data
{
    /// <summary>What the menu editor has done to a menu since it was read from the database.</summary>
    public enum RecordState
    {
        NotChanged,
        Added,
        Changed,
        Deleted
    }

    /// <summary>
    /// Tag of a menu's root node in the menu editor: the menu as an XML group, its row of the
    /// [Menus] table (null for a menu not yet stored) and what was changed.
    /// </summary>
    public class MenuInfo
    {
        public XmlGroup xmlMenuGroup;
        public MenuRecord menuRecord;
        public RecordState State;
        /// <summary>Set when nodes were added to or deleted from the menu since the last save.</summary>
        public bool FlagUpdateMenuAddOrDeleteNode;
        /// <summary>Nodes added to the menu and not removed again.</summary>
        public readonly List<TreeNode> ListAddNode = new List<TreeNode>();

        public MenuInfo(XmlGroup xmlGroup, MenuRecord record, RecordState state)
        {
            xmlMenuGroup = xmlGroup;
            menuRecord = record;
            State = state;
        }
    }

    /// <summary>
    /// The menus of the [Menus] table, each read from its XML in the current language (as
    /// MainForm builds a terminal's menu tree).
    /// </summary>
    public class ARMMenu
    {
        private readonly OleDbConnection m_Connection;

        public readonly List<MenuInfo> MenuInfos = new List<MenuInfo>();

        public ARMMenu(OleDbConnection connection)
        {
            m_Connection = connection;
        }

        public void Load()
        {
            MenuInfos.Clear();
            foreach (var record in ARMMenuDB.GetMenus(m_Connection, MenuFields.All))
                MenuInfos.Add(new MenuInfo(ReadMenu(record), record, RecordState.NotChanged));
        }

        /// <summary>The record's menu XML as a group, named after the record when the XML has no name.</summary>
        public static XmlGroup ReadMenu(MenuRecord record)
        {
            var group = new XmlGroup();
            if (!string.IsNullOrEmpty(record.CurrentLanguageMenu))
            {
                var document = new XmlDocument();
                document.LoadXml(record.CurrentLanguageMenu);
                group.LoadFromDocument(document);
            }
            if (string.IsNullOrEmpty(group.Name))
                group.Name = record.MenuName;
            return group;
        }
    }
}
