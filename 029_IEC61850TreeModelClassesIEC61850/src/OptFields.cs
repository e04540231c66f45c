/*
 * Holds the option flags of a report control block as nine boolean parameters, each wrapped by a
 * bool property and by a property-grid editor. CreateParams must run before anything reads or
 * writes a flag, so both constructors call it first and only then call UpdateProperties, which
 * builds all nine editor objects anew. Values arrive from a CidOptFields through GetOptFields or
 * from another instance through the copy constructor. They leave through PackToCid, which copies
 * them onto a CidOptFields before the base packing.
 */
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using System;


namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class OptFields : BaseElement61850
    {
        /// <summary>
        /// Backing parameters for the flag properties below. CreateParams assigns them, and each
        /// wrapper property throws if it is used before that.
        /// </summary>
        public Parameter<bool> SeqNumParam;

        public Parameter<bool> TimeStampParam;

        public Parameter<bool> DataSetParam;

        public Parameter<bool> ReasonCodeParam;

        public Parameter<bool> DataRefParam;

        public Parameter<bool> EntryIdParam;

        public Parameter<bool> ConfigRefParam;

        public Parameter<bool> BufOvflParam;

        /// <summary>
        /// Editors rebuilt on every UpdateProperties call. MMS_Report renames and re-adds the
        /// current instances, so a later call here replaces them with new objects carrying the
        /// default names.
        /// </summary>
        public PropParameter SeqNumProperty { get; private set; }
        public PropParameter TimeStampProperty { get; private set; }
        public PropParameter DataSetProperty { get; private set; }
        public PropParameter ReasonCodeProperty { get; private set; }
        public PropParameter DataRefProperty { get; private set; }
        public PropParameter EntryIdProperty { get; private set; }
        public PropParameter ConfigRefProperty { get; private set; }
        public PropParameter BufOvflProperty { get; private set; }
        public PropParameter SegmentationProperty { get; private set; }

        /// <summary>
        /// Declared apart from the others but created in CreateParams along with them.
        /// </summary>
        public Parameter<bool> SegmentationParam;

        public bool SeqNum
        {
            // Each wrapper reads and writes its parameter's Value directly, so a flag set here is
            // what PackToCid and MMS_Report.Save see.
            get { return SeqNumParam.Value; }
            set { SeqNumParam.Value = value; }
        }

        public bool TimeStamp
        {
            get { return TimeStampParam.Value; }
            set { TimeStampParam.Value = value; }
        }

        public bool DataSet
        {
            get { return DataSetParam.Value; }
            set { DataSetParam.Value = value; }
        }

        public bool ReasonCode
        {
            get { return ReasonCodeParam.Value; }
            set { ReasonCodeParam.Value = value; }
        }

        public bool DataRef
        {
            get { return DataRefParam.Value; }
            set { DataRefParam.Value = value; }
        }

        public bool EntryId
        {
            get { return EntryIdParam.Value; }
            set { EntryIdParam.Value = value; }
        }

        public bool ConfigRef
        {
            get { return ConfigRefParam.Value; }
            set { ConfigRefParam.Value = value; }
        }

        public bool BufOvfl
        {
            get { return BufOvflParam.Value; }
            set { BufOvflParam.Value = value; }
        }

        public bool Segmentation
        {
            get { return SegmentationParam.Value; }
            set { SegmentationParam.Value = value; }
        }


        /// <summary>
        /// Creates the nine flag parameters. Both constructors call it before any flag is touched.
        /// </summary>
        private void CreateParams()
        {
            SeqNumParam = CreateParameter(false);

            TimeStampParam = CreateParameter(false);

            DataSetParam = CreateParameter(false);

            ReasonCodeParam = CreateParameter(false);

            DataRefParam = CreateParameter(false);

            EntryIdParam = CreateParameter(false);

            ConfigRefParam = CreateParameter(false);

            // BufOvfl is the only flag that starts true, so a fresh OptFields packs with bufOvfl
            // set.
            BufOvflParam = CreateParameter(true);

            SegmentationParam = CreateParameter(false);
        }

        public OptFields()
            : base(Node61850Type.OptFields)
        {
            CreateParams();
            UpdateProperties();
        }

        /// <summary>
        /// Copy constructor. CreateParams gives this instance its own parameter objects instead of
        /// the source's, then the nine values are copied and the editors are built.
        /// </summary>
        public OptFields(OptFields node)
            : base(node)
        {
            CreateParams();
            SeqNum = node.SeqNum;
            TimeStamp = node.TimeStamp;
            DataSet = node.DataSet;
            ReasonCode = node.ReasonCode;
            DataRef = node.DataRef;
            EntryId = node.EntryId;
            ConfigRef = node.ConfigRef;
            BufOvfl = node.BufOvfl;
            Segmentation = node.Segmentation;
            UpdateProperties();
        }

        /// <summary>
        /// The object initializer runs after the parameterless constructor, so the parameters and
        /// editors already exist when the CidOptFields values are assigned. elem is dereferenced
        /// for each field and must not be null.
        /// </summary>
        public static OptFields GetOptFields(CidOptFields elem)
        {
            var rtn = new OptFields
                          {
                              SeqNum = elem.seqNum,
                              TimeStamp = elem.timeStamp,
                              DataSet = elem.dataSet,
                              ReasonCode = elem.reasonCode,
                              DataRef = elem.dataRef,
                              EntryId = elem.entryID,
                              ConfigRef = elem.configRef,
                              BufOvfl = elem.bufOvfl,
                              Segmentation = elem.segmentation,
                          };

            return rtn;
        }

        /// <summary>
        /// Returns the filled CidOptFields it created, not the value returned by the base packing.
        /// </summary>
        public override CidBase PackToCid()
        {
            var rtn = new CidOptFields(null);
            PackToCid(rtn);
            return rtn;
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var optf = cid as CidOptFields;
            // Only CidOptFields targets are accepted; anything else, or null, throws
            // ArgumentException.
            if (optf == null) throw new ArgumentException();

            optf.seqNum = SeqNum;
            optf.timeStamp = TimeStamp;
            optf.dataSet = DataSet;
            optf.reasonCode = ReasonCode;
            optf.dataRef = DataRef;
            optf.entryID = EntryId;
            optf.configRef = ConfigRef;
            optf.bufOvfl = BufOvfl;
            optf.segmentation = Segmentation;

            // All nine flags are written onto cid first, then the base packing runs on the same
            // object and its result is returned.
            return base.PackToCid(cid);
        }

        /// <summary>
        /// Builds one editor per flag. Each setter unboxes to bool and returns false when the value
        /// is not a boxed bool, leaving the flag unchanged. The grid names set here are the raw
        /// field names, and MMS_Report later replaces most of them with display names.
        /// </summary>
        public override void UpdateProperties()
        {
            //SeqNumProperty
            SeqNumProperty = new PropParameter(this, "seqNum",
                                                        (o) =>
                                                            {
                                                                try
                                                                {
                                                                    SeqNum = (bool) o;
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    return false;
                                                                }
                                                                return true;
                                                            },
                                                        () => SeqNum, SeqNum.GetType());
            AddReplaceProperty(SeqNumProperty);

            //TimeStampProperty
            TimeStampProperty = new PropParameter(this, "timeStamp",
                                                         (o) =>
                                                             {
                                                                 try
                                                                 {
                                                                     TimeStamp = (bool) o;
                                                                 }
                                                                 catch (Exception)
                                                                 {
                                                                     return false;
                                                                 }
                                                                 return true;
                                                             },
                                                         () => TimeStamp, TimeStamp.GetType());
            AddReplaceProperty(TimeStampProperty);

            //DataSetProperty
            DataSetProperty = new PropParameter(this, "dataSet",
                                                         (o) =>
                                                             {
                                                                 try
                                                                 {
                                                                     DataSet = (bool) o;
                                                                 }
                                                                 catch (Exception)
                                                                 {
                                                                     return false;
                                                                 }
                                                                 return true;
                                                             },
                                                         () => DataSet, DataSet.GetType());
            AddReplaceProperty(DataSetProperty);

            //ReasonCodeProperty
            ReasonCodeProperty = new PropParameter(this, "reasonCode",
                                                            (o) =>
                                                                {
                                                                    try
                                                                    {
                                                                        ReasonCode = (bool) o;
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                        return false;
                                                                    }
                                                                    return true;
                                                                },
                                                         () => ReasonCode, ReasonCode.GetType());
            AddReplaceProperty(ReasonCodeProperty);

            //DataRefProperty
            DataRefProperty = new PropParameter(this, "dataRef",
                                                         (o) =>
                                                             {
                                                                 try
                                                                 {
                                                                     DataRef = (bool) o;
                                                                 }
                                                                 catch (Exception)
                                                                 {
                                                                     return false;
                                                                 }
                                                                 return true;
                                                             },
                                                         () => DataRef, DataRef.GetType());
            AddReplaceProperty(DataRefProperty);

            //EntryIdProperty
            EntryIdProperty = new PropParameter(this, "entryId",
                                                         (o) =>
                                                             {
                                                                 try
                                                                 {
                                                                     EntryId = (bool) o;
                                                                 }
                                                                 catch (Exception)
                                                                 {
                                                                     return false;
                                                                 }
                                                                 return true;
                                                             },
                                                         () => EntryId, EntryId.GetType());
            AddReplaceProperty(EntryIdProperty);

            //ConfigRefProperty
            ConfigRefProperty = new PropParameter(this, "configRef",
                                                           (o) =>
                                                               {
                                                                   try
                                                                   {
                                                                       ConfigRef = (bool) o;
                                                                   }
                                                                   catch (Exception)
                                                                   {
                                                                       return false;
                                                                   }
                                                                   return true;
                                                               },
                                                         () => ConfigRef, ConfigRef.GetType());
            AddReplaceProperty(ConfigRefProperty);

            //BufOvflProperty
            BufOvflProperty = new PropParameter(this, "bufOvfl",
                                                         (o) =>
                                                             {
                                                                 try
                                                                 {
                                                                     BufOvfl = (bool) o;
                                                                 }
                                                                 catch (Exception)
                                                                 {
                                                                     return false;
                                                                 }
                                                                 return true;
                                                             },
                                                         () => BufOvfl, BufOvfl.GetType());
            AddReplaceProperty(BufOvflProperty);

            // The segmentation editor is the only one given an explicit OptFields category here.
            SegmentationProperty = new PropParameter(this, "segmentation",
                                                         (o) =>
                                                             {
                                                                 try
                                                                 {
                                                                     Segmentation = (bool) o;
                                                                 }
                                                                 catch (Exception)
                                                                 {
                                                                     return false;
                                                                 }
                                                                 return true;
                                                             },
                                                         () => Segmentation, Segmentation.GetType()){Category = "OptFields"};
            AddReplaceProperty(SegmentationProperty);

            // After all nine editors are added, passes the category name with a leading '!' to
            // SetCategory.
            SetCategory("!" + "OptFields");
        }
    }
}
