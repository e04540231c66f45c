/*
 * Maps a SampledValueControl element: the stream id, the multicast flag, the sample rate and the
 * number of ASDUs. It also holds the sample mode and at most one SmvOpts child. smvID, smpRate and
 * nofASDU are read as required attributes and always written. multicast and smpMod are written
 * only when they differ from their fallbacks, true and SmpPerPeriod.
 */
using System.Linq;
using System.Xml;

using static IEC61850.CidEnums;


namespace IEC61850.Cid
{
    public class CidSampledValueControl : CidControlWithIEDName
    {
        public string smvID;

        public bool multicast;

        public uint smpRate;

        public uint nofASDU;

        public SmpMod smpMod;

        public CidSmvOpts SmvOpts;

        public CidSampledValueControl(XmlElement xmlElement = null) : base(CidNodeTypes.SampledValueControl, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);

            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;

            smvID = GetAttrValue(node, () => smvID, string.Empty, false);
            // multicast falls back to true, so Save writes it only when it is false.
            multicast = GetAttrValueOptional(node, () => multicast, true);
            smpRate = GetAttrValue(node, () => smpRate, 0U, false);
            nofASDU = GetAttrValue(node, () => nofASDU, 0U, false);
            // SmpPerPeriod is the fallback, and Save drops smpMod when it still has this value.
            smpMod = GetAttrValueOptional(node, () => smpMod, SmpMod.SmpPerPeriod);

            // Only the first SmvOpts element is kept, and the result is null when none exists.
            SmvOpts = node.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "SmvOpts").Select(x => new CidSmvOpts(x)).FirstOrDefault();
            AddChild(SmvOpts);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
            AddAttr(doc, node, () => smvID);
            if (!multicast) AddAttr(doc, node, () => multicast);
            // smpRate and nofASDU are written even when 0, their fallback when read.
            AddAttr(doc, node, () => smpRate);
            AddAttr(doc, node, () => nofASDU);
            if (smpMod != SmpMod.SmpPerPeriod) AddAttr(doc, node, () => smpMod);

            return node;
        }
    }
}
