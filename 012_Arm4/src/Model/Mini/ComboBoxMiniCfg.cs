/*
 * Holds one named list of integer value and text label pairs read from XML, which combo-box
 * setting descriptions find by matching their own comboBoxId against Id.
 */
using Arm4.View;
using Melrevio.Base.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class ComboBoxMiniCfg : BaseOwner<MiniCfg>, IDisposable
    {
        // Идентификатор. При совпадении с ним настройка определенного типа будет отображаться как ComboBox
        public string Id;

        public List<ComboBoxItem> Items = new List<ComboBoxItem>();

        public ComboBoxMiniCfg(MiniCfg miniCfg, XmlElement element) : base(miniCfg)
        {
            Id = element.Attributes["comboBoxId"].Value;

            // Only direct child elements named exactly "Item" are read, in document order, so
            // Items keeps the order of the XML.
            foreach (var item in element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Item"))
                Items.Add(new ComboBoxItem(this, item));
        }

        public void Dispose()
        {
            // After Dispose, Items is null, so any later use of Items on this object throws.
            Items.Clear();
            Items = null;
        }
    }

    internal class ComboBoxItem: BaseOwner<ComboBoxMiniCfg>
    {
        public int Val { get; set; }
        public string Str { get; set; }

        public ComboBoxItem(ComboBoxMiniCfg comboBoxItems, XmlElement e) : base(comboBoxItems)
        {
            
            // Convert.ToInt32 throws on text that is not a whole number, which stops the whole
            // list from loading.
            Val = Convert.ToInt32(e.Attributes["val"].Value);
            Str = e.Attributes["str"].Value;
        }
    }
}
