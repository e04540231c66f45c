using Cfg.Properties;
using System.ComponentModel.DataAnnotations;
using System.Xml;

namespace Arm4.Model.Mini
{
    /// <summary>
    /// A 256-byte text setting: 128 words of two bytes each. Only the default is read here.
    /// </summary>
    class String256SettingDesc : SettingDesc
    {
        public override int WordCount
        {
            get { return 128; }
        }

        public String256SettingDesc(MiniCfg miniCfg, XmlElement element) :
            base(miniCfg, element, SettingType.String256)
        {
            Default = element.Attributes["default"].Value;
        }
    }
}
