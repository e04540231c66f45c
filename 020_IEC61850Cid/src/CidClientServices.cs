/*
 * Holds six client service flags that are read from a ClientServices element and written back by
 * Save. Load runs after base.Load and only when the element is non-null and its name equals
 * NodeName.
 */
using System.Xml;

namespace IEC61850.Cid {
  public class CidClientServices : CidBase {
    public bool goose;
    public bool gsse;
    public bool bufReport;
    public bool unbufReport;
    public bool readLog;
    public bool sv;
    
    public CidClientServices(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.ClientServices,xmlElement) { Load(xmlElement);}

    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;
      // Each flag is read as optional, with false as its default.
      goose = GetAttrValueOptional(elm, ()=>goose, false);
      gsse = GetAttrValueOptional(elm, ()=>gsse, false);
      bufReport = GetAttrValueOptional(elm, ()=>bufReport, false);
      unbufReport = GetAttrValueOptional(elm, ()=>unbufReport, false);
      readLog = GetAttrValueOptional(elm, ()=>readLog, false);
      sv = GetAttrValueOptional(elm, ()=>sv, false);      
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      // Only true flags are written, so an attribute set to false in the source and one that was
      // absent both save as no attribute.
      if(goose) AddAttr(doc, res, ()=>goose);
      if(gsse) AddAttr(doc, res, ()=>gsse); 
      if(bufReport) AddAttr(doc, res, ()=>bufReport);
      if(unbufReport) AddAttr(doc, res, ()=>unbufReport);
      if(readLog) AddAttr(doc, res, ()=>readLog); 
      if(sv) AddAttr(doc, res, ()=>sv);
      return res;
    }
  }
}
