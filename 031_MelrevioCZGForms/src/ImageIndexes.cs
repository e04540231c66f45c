/*
 * Maps each IEC 61850 model node type to an index into an image list, using one table for
 * mandatory nodes and a second for optional ones. GetImageIndexByType chooses the table from its
 * isMandatory flag and returns -1 for a type that table lacks. The two tables agree except for LD,
 * LN, SettingControl and RootNode. Only the first holds ConnectionsNode and only the second holds
 * DS. Many node types share index 0 with Attribute. The mandatory table is private and reached
 * only through the method, while the optional table is public and can also be read or changed
 * directly.
 */
using System.Collections.Generic;

using IEC61850TreeModel.Enums;

namespace Melrevio.CZGForms
{
    //Класс, содержащий коллекции для привязки типа узла модели МЭК61850-7-4 к индексу картинки

    public static class ImageIndexes
    {
        //Словарь привязки типа узла к индексу картинки
        private static Dictionary<Node61850Type, int> imageIndexes = new Dictionary<Node61850Type, int>
        {
            {Node61850Type.Attribute, 0},
            {Node61850Type.SDI, 2},
            {Node61850Type.DO, 3},
            {Node61850Type.ValueExtension, 4},
            {Node61850Type.EnumValue, 5},
            {Node61850Type.constructedAttributes, 5},
            {Node61850Type.LD, 6},
            {Node61850Type.LN, 7},
            {Node61850Type.VarId, 8},
            {Node61850Type.RptEnabled, 9},
            {Node61850Type.ControlBlock, 10},
            {Node61850Type.SettingControl, 7},
            {Node61850Type.GOOSE, 12},
            {Node61850Type.PhysConn, 14},
            {Node61850Type.Address, 15},
            {Node61850Type.SubNetwork, 16},
            {Node61850Type.Bay, 17},
            {Node61850Type.SCL, 18},
            {Node61850Type.SubstationsNode, 21},
            {Node61850Type.SubStation, 0},
            {Node61850Type.VoltageLevelNode, 22},
            {Node61850Type.BayNode, 0},
            {Node61850Type.CommunicationNode, 0},
            {Node61850Type.Communication, 0},
            {Node61850Type.ConnectedAP, 0},
            {Node61850Type.ConnectedConducingEquipmentNode, 0},
            {Node61850Type.GenConductingEquipmentNode, 0},
            {Node61850Type.PhysConnNode, 0},
            {Node61850Type.SubstationNodes, 0},
            {Node61850Type.TransConductingEquipmentNode, 0},
            {Node61850Type.IEDNode, 20},
            {Node61850Type.SCLNodes, 0},
            {Node61850Type.anyNS, 0},
            {Node61850Type.soapNS, 0},
            {Node61850Type.sclNS, 0},
            {Node61850Type.dataTypeTemplates, 0},
            {Node61850Type.communication, 0},
            {Node61850Type.IED, 0},
            {Node61850Type.DataTypeTemplates, 0},
            {Node61850Type.DA, 0},
            {Node61850Type.SDO, 0},
            {Node61850Type.SDONode, 0},
            {Node61850Type.DONode, 0},
            {Node61850Type.GSE, 0},
            {Node61850Type.SMV, 0},
            {Node61850Type.serviceTracking, 0},
            {Node61850Type.serviceDiscovery, 0},
            {Node61850Type.serviceACSI, 0},
            {Node61850Type.serviceLogSetting, 0},
            {Node61850Type.serviceReportSettings, 0},
            {Node61850Type.serviceGOOSE, 0},
            {Node61850Type.serviceGSE, 0},
            {Node61850Type.Services, 0},
            {Node61850Type.AP, 0},
            {Node61850Type.Server, 0},
            {Node61850Type.LDevice, 0},
            {Node61850Type.autoDataSet, 0},
            {Node61850Type.Inputs, 0},
            {Node61850Type.DataSet, 0},
            {Node61850Type.LogControl, 0},
            {Node61850Type.functionNode, 0},
            {Node61850Type.subFunction, 0},
            {Node61850Type.controlBlocksNode, 0},
            {Node61850Type.controlBlock, 0},
            {Node61850Type.BasicTypesNode, 0},
            {Node61850Type.StructTypesNode, 0},
            {Node61850Type.BasicNode, 0},
            {Node61850Type.StructNode, 0},
            {Node61850Type.TypeList, 0},
            {Node61850Type.EnumTypesNode, 0},
            {Node61850Type.EnumNode, 0},
            {Node61850Type.LogNode, 19},
            {Node61850Type.RootNode, 23},
            {Node61850Type.ConnectionsNode, 24},
            {Node61850Type.LogSettings, 0},
            {Node61850Type.ReportSettings, 0},
            {Node61850Type.logSettingsNode, 0},
            {Node61850Type.SclDoc, 25},
            {Node61850Type.GSESettings, 0},
            {Node61850Type.GooseSubscriber, 1},
            {Node61850Type.GoosePublisher, 2},
            {Node61850Type.GseSecLBN, 4}
        };

        //Словарь привязки типа узла к индексу картинки для необязательных атрибутов
        public static Dictionary<Node61850Type, int> ImageOptionalIndexes = new Dictionary<Node61850Type, int>
        {
            {Node61850Type.Attribute, 0},
            {Node61850Type.SDI, 2},
            {Node61850Type.DO, 3},
            {Node61850Type.ValueExtension, 4},
            {Node61850Type.EnumValue, 5},
            {Node61850Type.constructedAttributes, 5},
            {Node61850Type.LD, 13},
            {Node61850Type.LN, 11},
            {Node61850Type.VarId, 8},
            {Node61850Type.RptEnabled, 9},
            {Node61850Type.ControlBlock, 10},
            {Node61850Type.SettingControl, 11},
            {Node61850Type.GOOSE, 12},
            {Node61850Type.PhysConn, 14},
            {Node61850Type.Address, 15},
            {Node61850Type.SubNetwork, 16},
            {Node61850Type.Bay, 17},
            {Node61850Type.SCL, 18},
            {Node61850Type.SubstationsNode, 21},
            {Node61850Type.SubStation, 0},
            {Node61850Type.VoltageLevelNode, 22},
            {Node61850Type.BayNode, 0},
            {Node61850Type.CommunicationNode, 0},
            {Node61850Type.Communication, 0},
            {Node61850Type.ConnectedAP, 0},
            {Node61850Type.ConnectedConducingEquipmentNode, 0},
            {Node61850Type.GenConductingEquipmentNode, 0},
            {Node61850Type.PhysConnNode, 0},
            {Node61850Type.SubstationNodes, 0},
            {Node61850Type.TransConductingEquipmentNode, 0},
            {Node61850Type.IEDNode, 20},
            {Node61850Type.SCLNodes, 0},
            {Node61850Type.anyNS, 0},
            {Node61850Type.soapNS, 0},
            {Node61850Type.sclNS, 0},
            {Node61850Type.dataTypeTemplates, 0},
            {Node61850Type.communication, 0},
            {Node61850Type.IED, 0},
            {Node61850Type.DataTypeTemplates, 0},
            {Node61850Type.DA, 0},
            {Node61850Type.SDO, 0},
            {Node61850Type.SDONode, 0},
            {Node61850Type.DONode, 0},
            {Node61850Type.GSE, 0},
            {Node61850Type.SMV, 0},
            {Node61850Type.serviceTracking, 0},
            {Node61850Type.serviceDiscovery, 0},
            {Node61850Type.serviceACSI, 0},
            {Node61850Type.serviceLogSetting, 0},
            {Node61850Type.serviceReportSettings, 0},
            {Node61850Type.serviceGOOSE, 0},
            {Node61850Type.serviceGSE, 0},
            {Node61850Type.Services, 0},
            {Node61850Type.AP, 0},
            {Node61850Type.Server, 0},
            {Node61850Type.LDevice, 0},
            {Node61850Type.autoDataSet, 0},
            {Node61850Type.Inputs, 0},
            {Node61850Type.DataSet, 0},
            {Node61850Type.LogControl, 0},
            {Node61850Type.functionNode, 0},
            {Node61850Type.subFunction, 0},
            {Node61850Type.controlBlocksNode, 0},
            {Node61850Type.controlBlock, 0},
            {Node61850Type.BasicTypesNode, 0},
            {Node61850Type.StructTypesNode, 0},
            {Node61850Type.BasicNode, 0},
            {Node61850Type.StructNode, 0},
            {Node61850Type.TypeList, 0},
            {Node61850Type.EnumTypesNode, 0},
            {Node61850Type.EnumNode, 0},
            {Node61850Type.LogNode, 19},
            {Node61850Type.RootNode, 24},
            {Node61850Type.LogSettings, 0},
            {Node61850Type.ReportSettings, 0},
            {Node61850Type.logSettingsNode, 0},
            {Node61850Type.DS, 0},
            {Node61850Type.SclDoc, 25},
            {Node61850Type.GSESettings, 0},
            {Node61850Type.GooseSubscriber, 1},
            {Node61850Type.GoosePublisher, 2},
            {Node61850Type.GseSecLBN, 4}
        };

        //Метод определения индекса картинки по переданному типу узла модели МЭК61850-7-4
        public static int GetImageIndexByType(Node61850Type _type, bool isMandatory = true)
        {
            // Lookup is exact and uses a single table. With isMandatory true, which is the
            // default, only the mandatory table is consulted. A type missing there, such as DS,
            // fails the second branch too, because its !isMandatory test is false, so it ends at
            // -1 with no fallback to the optional table. ContainsKey guards the indexer, which
            // would otherwise throw KeyNotFoundException for an absent key. Worked examples: LN
            // gives 7 as mandatory and 11 as optional, LD gives 6 and 13, RootNode gives 23 and
            // 24, and Attribute gives 0 either way.
            if (isMandatory && imageIndexes.ContainsKey(_type))
                return imageIndexes[_type];
            //Если переданный параметр isMandatory равен false, ищем картинку из коллекции необязательных атрибутов для типа
            if (!isMandatory && ImageOptionalIndexes.ContainsKey(_type))
                return ImageOptionalIndexes[_type];
            // Reached for any type absent from the table that isMandatory selects, for instance
            // ConnectionsNode with isMandatory false or DS with isMandatory true. It is also
            // reached for any enum value listed in neither table. Every stored index is zero or
            // greater, so a negative result is the only sign that no mapping exists, and callers
            // get it instead of an exception.
            return -1;
        }
    }
}
