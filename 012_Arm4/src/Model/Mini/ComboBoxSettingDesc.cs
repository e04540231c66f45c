/*
 * Describes a setting whose value is picked from a shared value list and stored as an Int32 in two
 * 16-bit words, that is four bytes in BitConverter order.
 */
using Arm4.Model;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class ComboBoxSettingDesc : SettingDesc, IDisposable
    {
        internal ComboBoxMiniCfg ComboBox;
        internal int EnableNull = 0;

        public override int WordCount => 2;

        internal ComboBoxSettingDesc(MiniCfg miniCfg, XmlElement element) : base(miniCfg, element, SettingType.comboBox)
        {
            // Finds the list by comboBoxId among the owner's lists; if none matches, ComboBox
            // stays null.
            ComboBox = Owner.ComboBoxItems.FirstOrDefault(d => d != null && d.Id == element.Attributes["comboBoxId"].Value);

            // EnableNull stays 0 when the attribute is missing or its text is not an integer.
            if (element.Attributes["enableNull"] != null)
                if (int.TryParse(element.Attributes["enableNull"].Value, out int result))
                    EnableNull = result;
        }

        public override object SetData(byte[] data)
        {
            return BitConverter.ToInt32(data, 0);
        }

        public override object ValidData(object data)
        {
            // The value must already be a boxed int; any other type makes the cast throw rather
            // than return null.
            return (int)data;
        }

        public override byte[] ConvertToBytes(object data)
        {
            return BitConverter.GetBytes((int)data);
        }

        public void Dispose()
        {
            // The disposed list is the same object that every description with this comboBoxId
            // found in the owner's lists, so their Items are cleared too.
            ComboBox?.Dispose();
        }
    }
}
