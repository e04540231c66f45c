/*
 * Enumerations for the tree model: data categories, logical-node class names, the node kinds a
 * tree node can take, and options for quality, origin, direction and authentication. None of them
 * carries logic. Most values are implicit and numbered from zero in declaration order. Only OrCat
 * and DetailQualFlags set numbers explicitly, so inserting a member anywhere but the end shifts
 * every later value of that enum.
 */
using System;

namespace IEC61850TreeModel.Enums {
    /// <summary>
    /// Категория значения в LN
    /// </summary>
    public enum DataTypes {
        /// <summary>
        /// Declaration order makes SPS 0 and MV 7.
        /// </summary>
        SPS, // Single point status
        DPS, // Double point status
        INS, // Integer status
        ACT, // Protection activation information
        ACD, // Directional protection activation information
        SEC, // Security violation information
        BCR, // Binary counter reading
        MV, // Measured value
    }
    /// <summary>
    /// Class names kept as identifiers: LPHD is 0 and RSYN, the last, is 39.
    /// </summary>
    public enum NodeTypes {
        LPHD,
        LLN0,
        PDIF,
        PDIR,
        PDIS,
        PDOP,
        PDUP,
        PFRC,
        PHAR,
        PHIZ,
        PIOC,
        PMRI,
        PMSS,
        POPF,
        PPAM,
        PSCH,
        PSDE,
        PTEF,
        PTOC,
        PTOF,
        PTOV,
        PTRC,
        PTTR,
        PTUC,
        PTUV,
        PUPF,
        PTUF,
        PVOC,
        PVPH,
        PZSU,
        RDRE,
        RADR,
        RBDR,
        RDRS,
        RBRF,
        RDIR,
        RFLO,
        RPSB,
        RREC,
        RSYN
    };

    /// <summary>
    /// Four members, valued 0 to 3 in the order shown.
    /// </summary>
    public enum Necessity {
        M, O, C_DD,C_DC
    }
    /// <summary>
    /// Kind tag that node constructors pass to their base, as SVControl passes SampledValueControl
    /// and TrgOps passes TrgOps. None is 0 and so the value of an unset field. Every other member
    /// is numbered by its position, so new kinds go after Tapsetting to keep earlier numbers
    /// stable.
    /// </summary>
    public enum Node61850Type {
        None,
        Folder,
        DSFolder,
        ReportFolder,
        Attribute,
        Attribute_Linked,
        ClientLN,
        FCDA,
        FCCB,
        DO,
        LN,
        LN0,
        LD,
        IED,
        DS,
        AP,
        Association,
        FC,
        ReportControl,
        ReportControlBuffered,
        Server,
        ServerAt,
        GSEControl,
        SampledValueControl,
        Inputs,
        ExtRef,
        Communication,
        SubNetwork,
        SettingControl,
        BitRate,
        ConnectedAP,
        Address,
        SMV,
        GSE,
        PhysConn,
        P,
        P_PhysConn,
        ControlBlock,
        MinTime,
        MaxTime,
        SDI,
        TrgOps,
        RptEnabled,
        OptFields,
        LogControl,
        Services,
        DevContainer,
        Header,
        LDevice,
        History,
        Authentication,
        SubStation,
        DynAssociation,
        SettingGroups,
        SGEdit,
        ConfSG,
        GetDirectory,
        GetDataObjectDefinition,
        DataObjectDirectory,
        GetDataSetValue,
        SetDataSetValue,
        DataSetDirectory,
        ConfDataSet,
        DynDataSet,
        ReadWrite,
        TimerActivatedControl,
        ConfReportControl,
        GetCBValues,
        ConfLogControl,
        ReportSettings,
        LogSettings,
        GSESettings,
        SMVSettings,
        GSEDir,
        GOOSE,
        GSSE,
        SMVsc,
        FileHandling,
        ConfLNs,
        ClientServices,
        ConfLdName,
        SupSubscription,
        ConfSigRef,
        Private,
        GoosePublisher,
        GooseOutMsg,
        GooseSubscriber,
        GooseInMsg,
        GooseInMsgItem,
        DataSetList,
        DataSetPrivate,
        DataSetItem,
        SmpRate,
        SamplesPerSec,
        SecPerSamples,
        Signal,
        SignalsContainer,
        Control,
        /// <summary>
        /// MMS
        /// </summary>
        MMS_IED,
        MMS_LD,
        MMS_DS,
        MMS_FCDA,
        MMS_Report,
        MMS_ReportFolder,
        MMS_ReportBuffered,
        MMS_FCDAExtRef,
        // Named by the configurator's views (031).
        Subscription,
        DataSet,
        DA,
        SDA,
        SDO,
        BDA,
        DataSetControl,
        DataTypeTemplates,
        DOI,
        SubBDA,
        DAI,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        MmsClient,
        MmsClientDs,
        // Node kinds named by the configurator's SCL image table and tree builders (031) with no
        // counterpart here; the next free values.
        ValueExtension,
        EnumValue,
        constructedAttributes,
        VarId,
        Bay,
        SCL,
        SubstationsNode,
        VoltageLevelNode,
        BayNode,
        CommunicationNode,
        ConnectedConducingEquipmentNode,
        GenConductingEquipmentNode,
        PhysConnNode,
        SubstationNodes,
        TransConductingEquipmentNode,
        IEDNode,
        SCLNodes,
        anyNS,
        soapNS,
        sclNS,
        dataTypeTemplates,
        communication,
        SDONode,
        DONode,
        serviceTracking,
        serviceDiscovery,
        serviceACSI,
        serviceLogSetting,
        serviceReportSettings,
        serviceGOOSE,
        serviceGSE,
        autoDataSet,
        functionNode,
        subFunction,
        controlBlocksNode,
        controlBlock,
        BasicTypesNode,
        StructTypesNode,
        BasicNode,
        StructNode,
        TypeList,
        EnumTypesNode,
        EnumNode,
        LogNode,
        RootNode,
        ConnectionsNode,
        logSettingsNode,
        SclDoc,
        GseSecLBN,
        PrivateParameter,
        Tapsetting
    }

    /// <summary>
    /// Unknow is 0, so an unset field of this type reads as Unknow.
    /// </summary>
    public enum Signalization {
        Unknow,
        Critical,
        Major,
        Minor,
        Warning
    }
    /// <summary>
    /// Unknow is 0 and the default; Both follows Forward and Backward as 3.
    /// </summary>
    public enum Dir {
        Unknow,
        Forward,
        Backward,
        Both
    }
    /// <summary>
    /// Numbering starts at 1, so NotSupported is 1 and Process is 9; default(OrCat) is 0, which
    /// matches no named member.
    /// </summary>
    public enum OrCat {
        NotSupported = 1,
        BayControl,
        StationControl,
        RemoteControl,
        AutomaticBay,
        AutomaticStation,
        AutomaticRemote,
        Maintenance,
        Process
    }
    /// <summary>
    /// Pulse is 0 and therefore the default.
    /// </summary>
    public enum CmdQual {
        Pulse,
        Persistent
    }

    /// <summary>
    /// Each member is a distinct bit, so several combine with |. For example, OutOfRange | OldData
    /// is 2 + 32 = 34, and all eight together give 255, which fits in one byte. Test a bit with
    /// HasFlag or a mask, not with equality.
    /// </summary>
    [Flags]
    public enum DetailQualFlags {
        None = 0,
        OverFlow = 1,
        OutOfRange = 2,
        BadReference = 4,
        Oscillatory = 8,
        Failure = 16,
        OldData = 32,
        Inconsistent = 64,
        Inaccurate = 128,
    }

    /// <summary>
    /// Process is 0 and therefore the default.
    /// </summary>
    public enum Source {
        Process,
        Substituted,
    }

    /// <summary>
    /// Four members, 0 to 3, with Good as the default.
    /// </summary>
    public enum Validity {
        Good,
        Invalid,
        Questionable,
        Reserved,
    }
    /// <summary>
    /// Опции для подключения
    /// none - нет
    /// password - нужен пароль
    /// weak - 2х сторонняя верификация
    /// strong - тоже что и weak но пароль передается в зашифрованном виде
    /// certificate - использует авторизацию по сертификату
    /// </summary>
    public enum AuthenticationEnum {
        none,
        password,
        weak,
        strong,
        certificate
    }
}
