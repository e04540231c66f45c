/*
 * Builds an in-memory configuration model from an XML file: LoadArmXml looks for the root
 * element's direct children by name and fills the lists and objects that the rest of the model
 * reads. Settings is created in the constructor with this instance, and combo boxes, setting
 * descriptors, DSP settings and tabs also receive it, so those children can refer back to the
 * whole configuration. Loading appends to the existing lists rather than replacing them. Dispose
 * clears the lists and disposes Vectors, AuthBuffer, Settings, DspSettings and each combo box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Arm4.Model.Mini;

namespace Arm4.Model
{
    internal class MiniCfg : IDisposable
    {
        public readonly List<MenuItem> MenuItems = new List<MenuItem>();
        public readonly List<Tab> Tabs = new List<Tab>();
        public readonly List<Command> Commands = new List<Command>();
        public readonly List<SettingDesc> SettingDescs = new List<SettingDesc>();
        public readonly List<ComboBoxMiniCfg> ComboBoxItems = new List<ComboBoxMiniCfg>();

        public Vectors Vectors;
        public AuthBuffer AuthBuffer;
        public BaseCommand CreateRegFileCommand;
        public BaseCommand SaveConfigCommand;
        public readonly Settings Settings;
        public DspSettings DspSettings;
        public string ConfigFileName ;
        /// <summary>
        /// Dispose resets this to null, so the configuration stops referencing any subscribed
        /// handler.
        /// </summary>
        public EventHandler OnConfigChanged = null;

        public MiniCfg()
        {
            // Settings is readonly and created before any load, so Settings.Add in LoadArmXml
            // always has a target.
            Settings = new Settings(this);
        }

        /// <summary>
        /// Calling this twice on one instance appends a second copy of every list entry, because
        /// the lists are never cleared here.
        /// </summary>
        public void LoadArmXml(string filename)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filename);
                XmlElement rootEl = doc.DocumentElement;

                // The specific message here does not reach the caller, because the catch below
                // replaces every exception with the generic parsing error.
                if (rootEl == null) throw new InfoException("Arm.xml root element not found");

                // configFileName is required: if the attribute is absent, the indexer returns null
                // and reading Value throws, which ends the whole load.
                ConfigFileName = rootEl.Attributes["configFileName"].Value;

                // Only the first ComboBoxItems child is read, and the section is optional; the
                // same pattern applies to SettingDescList, SettingList and DspSettingList.
                var comboBoxItemsEl = rootEl.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "ComboBoxItems");
                if (comboBoxItemsEl != null)
                {
                    foreach (XmlElement comboBoxItemEl in comboBoxItemsEl.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "ComboBox"))
                        ComboBoxItems.Add(new ComboBoxMiniCfg(this, comboBoxItemEl));
                }


                var settingDescListEl = rootEl.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "SettingDescList");
                if (settingDescListEl != null){
                     foreach (XmlElement settingDescEl in settingDescListEl.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "SettingDesc"))
                           SettingDescs.Add(SettingDesc.CreateSettingDesc(this, settingDescEl));
                }


                var settingListEl = rootEl.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "SettingList");
                if (settingListEl != null)
                {
                    foreach (XmlElement settingEl in settingListEl.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Setting"))
                        Settings.Add(settingEl);
                }


                var dspSettingListEl = rootEl.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "DspSettingList");
                if (dspSettingListEl != null)
                {
                    // When DspSettingList is present, settingSetCount is required and must be
                    // numeric, or Convert.ToInt32 throws and the load fails.
                    Int32 dspSettingsSettingSetCount = Convert.ToInt32(dspSettingListEl.Attributes["settingSetCount"].Value);
                    DspSettings = new DspSettings(this, dspSettingsSettingSetCount);
                    foreach (XmlElement dspSettingEl in dspSettingListEl.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "DspSetting"))
                        DspSettings.Add(dspSettingEl);
                }




                // Menu, Tabs and Commands are mandatory: First throws InvalidOperationException
                // when the element is missing, unlike the FirstOrDefault lookups used for the
                // optional sections.
                var menuEl = rootEl.ChildNodes.OfType<XmlElement>().First(e => e.Name == "Menu");
                foreach (XmlElement menuItemEl in menuEl.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "MenuItem"))
                    MenuItems.Add(new MenuItem(menuItemEl));

                var tabsEl = rootEl.ChildNodes.OfType<XmlElement>().First(e => e.Name == "Tabs");
                foreach (XmlElement tabEl in tabsEl.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Tab"))
                    Tabs.Add(new Tab(this, tabEl));

                //Load Vectors
                var vectorsEl = rootEl.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "Vectors");
                if (vectorsEl != null)
                    Vectors = new Vectors(vectorsEl);

                //Load AuthBuffer
                var authBufferEl = rootEl.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "AuthBuffer");
                if (authBufferEl != null)
                    AuthBuffer = new AuthBuffer(authBufferEl);

                // Load CreateRegFileCommand
                var createRegFileCommandEl = rootEl.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "CreateRegFileCommand");
                if (createRegFileCommandEl != null)
                    CreateRegFileCommand = new BaseCommand(createRegFileCommandEl);

                // Load SaveConfigCommand
                var saveConfigCommandEl = rootEl.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "SaveConfig");
                if (saveConfigCommandEl != null)
                    SaveConfigCommand = new BaseCommand(saveConfigCommandEl);            

                // Load Commands
                var commandsEl = rootEl.ChildNodes.OfType<XmlElement>().First(e => e.Name == "Commands");
                foreach (XmlElement commandEl in commandsEl.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Command"))
                    Commands.Add(new Command(commandEl));
            }
            catch (Exception ex)
            {
                // The original exception is logged here, and callers only see the generic
                // InfoException; lists filled before the failure keep their entries.
                Logging.Error(Cfg.Properties.Resources.ErrorParsingConfigurationFile, ex);
                throw new InfoException(Cfg.Properties.Resources.ErrorParsingConfigurationFile);
            }
        }


        /// <summary>
        /// Only the objects that own resources are disposed; MenuItems, Tabs, Commands and
        /// SettingDescs are just emptied.
        /// </summary>
        public void Dispose()
        {
            MenuItems.Clear();
            Tabs.Clear();

            if (null != Vectors)
                Vectors.Dispose();

            if (null != AuthBuffer)
                AuthBuffer.Dispose();

            if (null != Commands)
                Commands.Clear();

            if (null != SettingDescs)
                SettingDescs.Clear();

            if (null != Settings)
                Settings.Dispose();

            if (null != DspSettings)
                DspSettings.Dispose();


            // Combo boxes are disposed one by one before the list is cleared, since clearing alone
            // would drop them undisposed.
            foreach (ComboBoxMiniCfg child in ComboBoxItems)
            {
                child.Dispose();
            }
            ComboBoxItems.Clear();

            OnConfigChanged = null;
        }
    }

}
