/*
 * Keeps the user's menu profiles in one static instance that is loaded from and saved to a
 * profiles.xml file through Serializer. Load prefers the copy in the application data folder,
 * falls back to one beside the executable, and otherwise, or on any failure, starts with an empty
 * set. After loading, each profile prunes menu entries whose type is none or does not parse to a
 * MenuItemType. Save always writes to the application data folder, creating it if needed, and
 * stamps the file version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Arm4.View;
using Cfg.IO;
using Cfg.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace Arm4.Model
{
    [Serializable]
    public class ProfileSettings
    {
        #region Load and Create

        private const string Version = "1.0.0.0";
        public const string DefaultProfileName = "Default";

        /// <summary>
        /// Stays null until Load runs, and Save dereferences it, so Load must be called first.
        /// </summary>
        public static ProfileSettings Instance { get; set; }

        
        public string FileVersion { get; set; }
        public string SelectedProfileName { get; set; }
        public List<ProfileXml> ProfileItems { get; set; }

        public ProfileSettings()
        {
            ProfileItems = new List<ProfileXml>();
        }

        private static string FileName { get { return Path.Combine(Utility.GetAppDataPath(), "profiles.xml"); } }
        private static string DefaultFileName { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "profiles.xml"); } }

      
        public static void Load()
        {
            try
            {
                // Example: with no file in app data but one beside the executable, the bundled
                // file is read; the next Save writes to app data, so the bundled copy is left
                // unchanged.
                string fileName = File.Exists(FileName) ? FileName : File.Exists(DefaultFileName) ? DefaultFileName : null;
                if (fileName != null)
                {
                    Instance = (ProfileSettings)Serializer.Load(typeof(ProfileSettings), fileName);
                    Instance.ProfileItems.ForEach(menu => menu.ClearNone());
                    // A freshly constructed instance skips this step and keeps SelectedProfileName
                    // null.
                    if (String.IsNullOrWhiteSpace(Instance.SelectedProfileName)) Instance.SelectedProfileName = DefaultProfileName;
                }
                else
                {
                    Instance = new ProfileSettings();
                }
            }
            catch
            {
                // Any read or deserialization error falls back silently to an empty profile set;
                // nothing is logged.
                Instance = new ProfileSettings();
            }
        }
        #endregion

        public static void Save()
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(FileName))) Directory.CreateDirectory(Path.GetDirectoryName(FileName));

                Instance.FileVersion = Version;

                Serializer.Save(Instance, FileName);
            }
            catch (Exception ex)
            {
                // Save failures are only logged, so callers cannot tell whether the file was
                // written.
                Logging.Error(Resources.ErrorSavingProfileSettingsFile, ex);
            }

        }
    }

    [Serializable]
    public class ProfileXml
    {
        public String Name { get; set; }

        public void ClearNone()
        {
            RemoveNoneNode(Items);
            RemoveNoneNode(DeleteItems);
        }

        /// <summary>
        /// Walks the tree in place; after a removal, i is stepped back so the element that shifted
        /// into slot i is examined. Example: for [A, none, B], removing at i=1 moves B to index 1,
        /// i becomes 0 and then 1 again. Only kept nodes are recursed into.
        /// </summary>
        private static void RemoveNoneNode(List<MenuXmlItem> items)
        {
            if (items == null) return;
            for (int i = 0; i < items.Count; i++)
            {
                MenuXmlItem childNode = items[i];
                if (childNode.MenuItemType == MenuItemType.none)
                {
                    items.Remove(childNode);
                    i--;
                }
                else
                {
                    RemoveNoneNode(childNode.Items);
                }
            }
        }

        public List<MenuXmlItem> Items { get; set; } = new List<MenuXmlItem>();
        public List<MenuXmlItem> DeleteItems { get; set; } = new List<MenuXmlItem>();
    }

    [Serializable]
    public class MenuXmlItem
    {
        private Boolean _isConstructor;
        private MenuItemType _menuItemType;

        public String Title;

        /// <summary>
        /// Not serialized because it has no setter; it is derived from MenuItemTypeStr, the
        /// serialized form. The first successful parse is cached and _isConstructor marks the cache
        /// valid, so later edits to MenuItemTypeStr are not reflected.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public MenuItemType MenuItemType
        {
            get
            {
                if (_isConstructor) return _menuItemType;
                else
                {
                    MenuItemType menuItemType;
                    if (Enum.TryParse(MenuItemTypeStr, out menuItemType))
                    {
                        _menuItemType = menuItemType;
                        _isConstructor = true;
                        return _menuItemType;
                    }
                    else return MenuItemType.none;
                }
            }
        }




        public List<MenuXmlItem> Items;
        public String MenuItemTypeStr;

        public MenuXmlItem()
        {

        }

        public MenuXmlItem(MenuItemType menuItemType)
        {
            _isConstructor = true;
            _menuItemType = menuItemType;
            // The string is kept in step with the enum so the item serializes with its type.
            MenuItemTypeStr = _menuItemType.ToString();
        }

        public MenuXmlItem(String title)
        {
            _isConstructor = true;
            _menuItemType = MenuItemType.CategoryPageKey;
            MenuItemTypeStr = _menuItemType.ToString();
            Title = title;
        }
    }
}
