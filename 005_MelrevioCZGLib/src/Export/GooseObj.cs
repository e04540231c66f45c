/*
 * Plain data holders for GOOSE publishing. A GSEObj carries a control block's addressing, dataset,
 * identifiers and VLAN settings, plus the GooseDataElement entries that make up its packet.
 * AttributeData pairs a type with a path.
 */
using System.Collections.Generic;

namespace Melrevio.CZGLib.Export {
    
    public class GooseDataElement {

        public int Index;

        public string Name;

        /// <summary>
        /// Null until assigned; no type is set by default.
        /// </summary>
        public string Type = null;

        public string ldInst;
        public string prefix;
        public string lnClass;
        public string lnInst;
        public string doName;
        public string daName;
        public string desc;
        public bool IsStructureType;
        public string fc;
        
        public GooseDataElement() { }
    }

    public class GSEObj {
        public string MacAddress;
        public int AppId;
        public string ControlBlock;
        
        public string DataSet;
        public string GooseId;
        public string IdInst;
        public string ConnAp;
        public int GooseConfigVersion;
        public int VLanId;
        public int VLanPriority;
        public bool VLanEnabled;


        public string iedName;
        public string srcLDinst;


        public List<GooseDataElement> PacketData;

        /// <summary>
        /// PacketData starts as an empty list, so callers can add elements without a null check.
        /// </summary>
        public GSEObj() {
            PacketData = new List<GooseDataElement>();
        }
    }

    public class AttributeData {
        public string bType;
        public string Path;
    }

}
