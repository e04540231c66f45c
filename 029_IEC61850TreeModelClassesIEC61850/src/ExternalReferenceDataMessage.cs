using System;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Addressing of one external reference (ExtRef) as it travels in a DataProviderMessage
    /// between the configuration and the IEC 61850 tree; all fields are the SCL texts.
    /// </summary>
    [Serializable]
    public class ExternalReferenceDataMessage
    {
        public string IedName { get; set; }
        public string LdInst { get; set; }
        public string Prefix { get; set; }
        public string LnClass { get; set; }
        public string LnInst { get; set; }
        public string DoName { get; set; }
        public string DaName { get; set; }
        public string IntAddr { get; set; }
        public string Desc { get; set; }
        public string ServiceType { get; set; }
        public string SrcLDInst { get; set; }
        public string SrcPrefix { get; set; }
        public string SrcLNClass { get; set; }
        public string SrcLNInst { get; set; }
        public string SrcCBName { get; set; }
        public string PLn { get; set; }
        public string PDo { get; set; }
        public string PDa { get; set; }
        public string PServT { get; set; }
    }
}
