/*
 * Works out which attribute types a tree node may carry, and which object types those attribute
 * types may be bound to. GetAttrTypes climbs from the node to its enclosing data object, takes
 * that object's CDC and matches the node's path against suffix keys in a per-CDC table. Its result
 * can be fed to GetSignalTypes, which unions the object types listed for each attribute type in a
 * second table. Both tables are static and shared by every call, and neither method changes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using static IEC61850.CidEnums;

using IEC61850TreeModel.Intefaces;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace IEC61850TreeModel.Classes
{
    public static class SignalsTypes
    {
        /// <summary>
        /// Returns an empty list when there is no enclosing data object, when that object does not
        /// expose a CDC, when its CDC has no table, or when no suffix key matches the path. For
        /// example, with an SPS data object, a node path ending in "$q" is rewritten to end in
        /// ".q", matches that key and yields [Quality].
        /// </summary>
        public static List<AttrType> GetAttrTypes(BaseElement61850 node)
        {
            List<AttrType> retLst = new List<AttrType>();

            // The walk starts at the node itself, so a data object node is looked up by its own
            // CDC. The as-cast yields null when the found object does not implement ICdc, and also
            // when no data object is found.
            ICdc i = GetParentDataObject(node) as ICdc;
            if (i == null)
            {
                return retLst;
            }

            CDCEnum cdc = i.Cdc;
            // A CDC with no entry in attrTypes yields an empty list instead of a
            // KeyNotFoundException from the indexer below.
            if (!attrTypes.ContainsKey(cdc))
            {
                return retLst;
            }

            var cdcAttrTypes = attrTypes[cdc];

            // The table keys use '.' between segments, so '$' separators in the path are turned
            // into dots before matching. Without this, a path like "X$stVal" would never end with
            // ".stVal".
            var nPath = node.Path.Replace('$', '.');

            // Each key starts with a dot, so a match falls on a segment boundary: "X.q" matches
            // ".q" but "X.freq" does not. Within any one CDC no key ends with another of its keys,
            // so at most one key can match and key enumeration order does not change the result.
            // EndsWith with InvariantCulture is case-sensitive, so ".instMag.f" does not match
            // ".mag.f".
            var path = cdcAttrTypes.Select(x => x.Key).FirstOrDefault(x => nPath.EndsWith(x, StringComparison.InvariantCulture));

            if (path == null)
            {
                return retLst;
            }

            // The list stored in the table is returned itself, not a copy, so changing the result
            // changes what later calls for the same CDC and suffix return.
            return cdcAttrTypes[path];
        }

        /// <summary>
        /// Extension method that recurses through Parent until it reaches a node whose IsDataObject
        /// is true and returns that node, or runs past the top of the tree and returns null. The
        /// recursion depth equals the node's depth in the tree.
        /// </summary>
        public static BaseElement61850 GetParentDataObject(this BaseElement61850 node)
        {
            if (node == null)
            {
                return null;
            }

            if (node.IsDataObject)
            {
                return node;
            }

            return GetParentDataObject(node.Parent);
        }

        /// <summary>
        /// Maps each CDC to path suffixes and, for each suffix, to the attribute types a node at
        /// that path may carry. Keys must keep their leading dot and must not end with another key
        /// of the same CDC, or GetAttrTypes could pick either match. Every AttrType used here has
        /// an entry in SignalTypes, so results of GetAttrTypes can be passed to GetSignalTypes
        /// without a missing key.
        /// </summary>
        private static Dictionary<CDCEnum, Dictionary<string, List<AttrType>>> attrTypes = new Dictionary<CDCEnum, Dictionary<string, List<AttrType>>>()
        {
          {CDCEnum.SPS, new Dictionary<string, List<AttrType>>() {{".stVal", new List<AttrType>(){AttrType.Int8}}, {".q", new List<AttrType>(){AttrType.Quality}}, {".t", new List<AttrType>(){AttrType.TimeStamp}}}},
          {CDCEnum.ENS, new Dictionary<string, List<AttrType>>() {{".stVal", new List<AttrType>(){AttrType.Int8}}, {".q", new List<AttrType>(){AttrType.Quality}}, {".t", new List<AttrType>(){AttrType.TimeStamp}}}},
          {CDCEnum.SPC, new Dictionary<string, List<AttrType>>() {{".stVal", new List<AttrType>(){AttrType.BOOLEAN, AttrType.Enumerated}}, {".q", new List<AttrType>(){AttrType.Quality}}, {".t", new List<AttrType>(){AttrType.TimeStamp}}}},
          {CDCEnum.DPC, new Dictionary<string, List<AttrType>>() {{".stVal", new List<AttrType>(){AttrType.Coded_enum}}, {".q", new List<AttrType>(){AttrType.Quality}}, {".t", new List<AttrType>(){AttrType.TimeStamp}}, {".ctlNum", new List<AttrType>(){AttrType.Int8U}}, {".origin.orCat", new List<AttrType>(){AttrType.Octet16}}, {".origin.orIdent", new List<AttrType>(){AttrType.Octet64}}}},
          {CDCEnum.INS, new Dictionary<string, List<AttrType>>() {{".stVal", new List<AttrType>(){AttrType.Int8}}, {".q", new List<AttrType>(){AttrType.Quality}}, {".t", new List<AttrType>(){AttrType.TimeStamp}}, {".range", new List<AttrType>(){AttrType.Octet8}}, {".instMag.f", new List<AttrType>() { AttrType.FLOAT32 }}, {".instMag.i", new List<AttrType>() { AttrType.Int32 }}, {".mag.f", new List<AttrType>() { AttrType.Int16U }}, {".mag.i", new List<AttrType>() { AttrType.Int32 }}}},
          {CDCEnum.CMV, new Dictionary<string, List<AttrType>>() {{".q", new List<AttrType>(){AttrType.Quality}}, {".t", new List<AttrType>(){AttrType.TimeStamp}}, {".range", new List<AttrType>(){AttrType.Octet8}}, {".instCVal.mag.f", new List<AttrType>() { AttrType.FLOAT32 }}, {".instCVal.mag.i", new List<AttrType>() { AttrType.Int32 }}, {".cVal.mag.f", new List<AttrType>() { AttrType.Int16U }}, {".cVal.mag.i", new List<AttrType>() { AttrType.Int32 }}, {".instCVal.ang.f", new List<AttrType>() { AttrType.FLOAT64 }}, {".instCVal.ang.i", new List<AttrType>() { AttrType.Int32 }}, {".cVal.ang.f", new List<AttrType>() { AttrType.Int32U }}, {".cVal.ang.i", new List<AttrType>() { AttrType.Int32 }}}},
          {CDCEnum.ACT, new Dictionary<string, List<AttrType>>() {{".general", new List<AttrType>(){AttrType.BOOLEAN, AttrType.Enumerated}}, {".phsA", new List<AttrType>(){AttrType.BOOLEAN, AttrType.Enumerated}}, {".phsB", new List<AttrType>(){AttrType.BOOLEAN, AttrType.Enumerated}}, {".phsC", new List<AttrType>(){AttrType.BOOLEAN, AttrType.Enumerated}}}},
          {CDCEnum.ACD, new Dictionary<string, List<AttrType>>() {{".stVal", new List<AttrType>(){AttrType.BOOLEAN, AttrType.Enumerated}}, {".q", new List<AttrType>(){AttrType.Quality}}, {".t", new List<AttrType>(){AttrType.TimeStamp}}, {".origin.orCat", new List<AttrType>(){AttrType.BOOLEAN, AttrType.Enumerated}}, {".origin.orIdent", new List<AttrType>(){AttrType.BOOLEAN, AttrType.Enumerated}}, {".ctlNum", new List<AttrType>(){AttrType.BOOLEAN, AttrType.Enumerated}}}},
          {CDCEnum.BSC, new Dictionary<string, List<AttrType>>() {{".stVal", new List<AttrType>(){AttrType.Int32}}}},
          {CDCEnum.INC, new Dictionary<string, List<AttrType>>() {{".stVal", new List<AttrType>(){AttrType.Int32}}}},
          {CDCEnum.ISC, new Dictionary<string, List<AttrType>>() {{".cnt", new List<AttrType>(){AttrType.Int32}}}},
          {CDCEnum.BCR, new Dictionary<string, List<AttrType>>() {{".actVal", new List<AttrType>(){AttrType.Int64}}, {".frVal", new List<AttrType>(){AttrType.Int64}}}},
          {CDCEnum.TCS, new Dictionary<string, List<AttrType>>() {{".valWTr.posVal", new List<AttrType>(){AttrType.Int32}}, {".valWTr.transInd", new List<AttrType>(){AttrType.BOOLEAN}}}},
          {CDCEnum.MV, new Dictionary<string, List<AttrType>>() {{".instMag.f", new List<AttrType>(){AttrType.FLOAT32}}, {".instMag.i", new List<AttrType>(){AttrType.Int32}}}},
          {CDCEnum.MX, new Dictionary<string, List<AttrType>>() {{".mxVal.f", new List<AttrType>(){AttrType.FLOAT32}}, {".mxVal.i", new List<AttrType>(){AttrType.Int32}}}},
          {CDCEnum.ACC, new Dictionary<string, List<AttrType>>() {{".dirGeneral", new List<AttrType>(){AttrType.Int32}}, {".dirPhsA", new List<AttrType>(){AttrType.Int32}}, {".dirPhsB", new List<AttrType>(){AttrType.Int32}}, {".dirPhsC", new List<AttrType>(){AttrType.Int32}}, {".dirNeut", new List<AttrType>(){AttrType.Int32}}, {".general", new List<AttrType>(){AttrType.BOOLEAN}}, {".phsA", new List<AttrType>(){AttrType.BOOLEAN}}, {".phsB", new List<AttrType>(){AttrType.BOOLEAN}}, {".phsC", new List<AttrType>(){AttrType.BOOLEAN}}, {".neut", new List<AttrType>(){AttrType.BOOLEAN}}}},
          {CDCEnum.SEC, new Dictionary<string, List<AttrType>>() {{".mxVal.f", new List<AttrType>() { AttrType.Int32 }}, {".mxVal.i", new List<AttrType>() { AttrType.Int32 }}}}
        };

        /// <summary>
        /// Maps each attribute type to the object types a signal of that type may be bound to.
        /// GetSignalTypes indexes it directly, so any AttrType passed there must have an entry
        /// here. Unknown maps to an empty list and so adds nothing to a union.
        /// </summary>
        private static Dictionary<AttrType, List<ObjectTypesEnum>> SignalTypes = new Dictionary<AttrType, List<ObjectTypesEnum>>()
        {
          {AttrType.Unknown, new List<ObjectTypesEnum> {  }},
          {AttrType.BOOLEAN, new List<ObjectTypesEnum> { ObjectTypesEnum.Logical_Device, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.Report_Control, ObjectTypesEnum.Data_Object_In_Instance_Name_Space, ObjectTypesEnum.FunctCat_EE, ObjectTypesEnum.FunctCat_EFunctCat_H_H_RLN, ObjectTypesEnum.Signal_BOOLEAN, ObjectTypesEnum.Input_Signal_BOOLEAN, ObjectTypesEnum.Output_Signal_BOOLEAN, ObjectTypesEnum.ControlBlk_DO_ctlVal, ObjectTypesEnum.ControlBlk_DO_measuredVal, ObjectTypesEnum.Signal_Visible_String }},
          {AttrType.Enumerated, new List<ObjectTypesEnum> { ObjectTypesEnum.Logical_Device, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.Report_Control, ObjectTypesEnum.Data_Object_In_Instance_Name_Space, ObjectTypesEnum.FunctCat_EE, ObjectTypesEnum.Signal_BOOLEAN, ObjectTypesEnum.Input_Signal_BOOLEAN, ObjectTypesEnum.Output_Signal_BOOLEAN, ObjectTypesEnum.ControlBlk_DO_ctlVal, ObjectTypesEnum.ControlBlk_DO_measuredVal }},
          {AttrType.Int8, new List<ObjectTypesEnum> { ObjectTypesEnum.Logical_Device, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.Output_Signal_INT32, ObjectTypesEnum.Data_Object_In_Instance_Name_Space, ObjectTypesEnum.FunctCat_EE, ObjectTypesEnum.FunctCat_EFunctCat_H_H_RLN, ObjectTypesEnum.Signal_BOOLEAN, ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Input_Signal_BOOLEAN, ObjectTypesEnum.Output_Signal_BOOLEAN, ObjectTypesEnum.ControlBlk_DO_ctlVal, ObjectTypesEnum.Signal_Visible_String }},
          {AttrType.Int16, new List<ObjectTypesEnum> { ObjectTypesEnum.Logical_Device, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.Output_Signal_INT32, ObjectTypesEnum.Data_Object_In_Instance_Name_Space, ObjectTypesEnum.FunctCat_EE, ObjectTypesEnum.Signal_BOOLEAN, ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Input_Signal_BOOLEAN, ObjectTypesEnum.Output_Signal_BOOLEAN, ObjectTypesEnum.ControlBlk_DO_ctlVal, ObjectTypesEnum.Signal_Visible_String }},
          {AttrType.Int32, new List<ObjectTypesEnum> { ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.Output_Signal_INT32, ObjectTypesEnum.Signal_Visible_String }},
          {AttrType.Int64, new List<ObjectTypesEnum> { ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.Output_Signal_INT32, ObjectTypesEnum.Signal_Visible_String }},
          {AttrType.Coded_enum, new List<ObjectTypesEnum> { ObjectTypesEnum.Signal_Visible_String, ObjectTypesEnum.ControlBlk_DO_ctlNum, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.ControlBlk_DO_ctlModel }},
          {AttrType.FLOAT32, new List<ObjectTypesEnum> { ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Signal_Visible_String, ObjectTypesEnum.Signal_FLOAT, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.Output_Signal_INT32 }},
          {AttrType.FLOAT64, new List<ObjectTypesEnum> { ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Signal_Visible_String, ObjectTypesEnum.Signal_FLOAT, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.Output_Signal_INT32 }},
          {AttrType.Int16U, new List<ObjectTypesEnum> { ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Signal_Visible_String, ObjectTypesEnum.Signal_FLOAT, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.Output_Signal_INT32 }},
          {AttrType.Int32U, new List<ObjectTypesEnum> { ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Signal_FLOAT, ObjectTypesEnum.Signal_Visible_String, ObjectTypesEnum.Logical_Node, ObjectTypesEnum.Output_Signal_INT32 }},
          {AttrType.Octet8, new List<ObjectTypesEnum> { ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Signal_FLOAT }},
          {AttrType.Octet16, new List<ObjectTypesEnum> { ObjectTypesEnum.ControlBlk_DO_ctlNum, ObjectTypesEnum.ControlBlk_DO_measuredVal }},
          {AttrType.Octet64, new List<ObjectTypesEnum> { ObjectTypesEnum.ControlBlk_DO_ctlNum, ObjectTypesEnum.ControlBlk_DO_measuredVal }},
          {AttrType.Int8U, new List<ObjectTypesEnum> { ObjectTypesEnum.ControlBlk_DO_ctlNum, ObjectTypesEnum.ControlBlk_DO_measuredVal }},
          {AttrType.Quality, new List<ObjectTypesEnum> { ObjectTypesEnum.Logical_Device, ObjectTypesEnum.Data_Object_In_Instance_Name_Space, ObjectTypesEnum.FunctCat_EE, ObjectTypesEnum.FunctCat_EFunctCat_H_H_RLN, ObjectTypesEnum.Signal_BOOLEAN, ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Input_Signal_BOOLEAN, ObjectTypesEnum.Output_Signal_BOOLEAN, ObjectTypesEnum.ControlBlk_DO_ctlVal, ObjectTypesEnum.Signal_Visible_String, ObjectTypesEnum.ControlBlk_DO_ctlNum, ObjectTypesEnum.Signal_FLOAT, ObjectTypesEnum.Output_Signal_FLOAT, ObjectTypesEnum.Input_Signal_FLOAT, ObjectTypesEnum.ControlBlk_DO_measuredVal }},
          {AttrType.TimeStamp, new List<ObjectTypesEnum> { ObjectTypesEnum.Logical_Device, ObjectTypesEnum.Data_Object_In_Instance_Name_Space, ObjectTypesEnum.FunctCat_EE, ObjectTypesEnum.FunctCat_EFunctCat_H_H_RLN, ObjectTypesEnum.Signal_BOOLEAN, ObjectTypesEnum.Signal_INT32, ObjectTypesEnum.Input_Signal_BOOLEAN, ObjectTypesEnum.Output_Signal_BOOLEAN, ObjectTypesEnum.ControlBlk_DO_ctlVal, ObjectTypesEnum.Signal_Visible_String, ObjectTypesEnum.ControlBlk_DO_ctlNum, ObjectTypesEnum.Signal_FLOAT, ObjectTypesEnum.Output_Signal_FLOAT, ObjectTypesEnum.Input_Signal_FLOAT, ObjectTypesEnum.ControlBlk_DO_measuredVal }},
        };
        
        
        /// <summary>
        /// Unions the object types of every given attribute type, dropping duplicates while keeping
        /// the order of first appearance. For [BOOLEAN, Enumerated], as SPC gives for ".stVal",
        /// every Enumerated entry already appears in the BOOLEAN list, so the result is BOOLEAN's
        /// twelve entries in their table order.
        /// </summary>
        public static List<ObjectTypesEnum> GetSignalTypes(IList<AttrType> attrType)
        {
            // Null and empty input both give a fresh empty list, so callers need no null check on
            // the result.
            if (attrType == null || !attrType.Any())
            {
                return new List<ObjectTypesEnum>();
            }

            // An AttrType with no entry in SignalTypes throws KeyNotFoundException here. ToList
            // builds a new list on each call, so the caller may change it without touching the
            // table.
            var signalTypes = attrType.SelectMany(x => SignalTypes[x]).Distinct().ToList();

            return signalTypes;
        }

    }
}
