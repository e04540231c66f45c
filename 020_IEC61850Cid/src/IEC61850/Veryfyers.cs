/*
 * Holds one shared instance of each verifier as a public static IValueVerifyer field named after
 * its class, for callers and for verifiers that combine others. Static fields initialise in
 * textual order when the class is first used. tDomainLNEnum copies the group verifier fields into
 * its delegate list during construction, so those fields must stay above it. The fields are not
 * readonly. Verifiers that read a field on each call see a replaced instance, while the delegate
 * list in tDomainLNEnum keeps the objects it captured.
 */
using MementoMaster.Interfaces;

namespace IEC61850
{
    namespace Types
    {

        /// <summary>
        /// Ограничения текстовых полей в соответствии с общим регламентом.
        /// </summary>
        public class Veryfyers
        {

            public static IValueVerifyer normalizedString = new normalizedString();
            public static IValueVerifyer tAnyName = new tAnyName();
            public static IValueVerifyer tPAddr = new tPAddr();
            public static IValueVerifyer tName = new tName();
            public static IValueVerifyer tRestrName1stU = new tRestrName1stU();
            public static IValueVerifyer tRestrName1stL = new tRestrName1stL();
            public static IValueVerifyer tFullDOName = new tFullDOName();
            public static IValueVerifyer tFullAttributeName = new tFullAttributeName();
            public static IValueVerifyer tAssociationID = new tAssociationID();
            public static IValueVerifyer tAccessPointName = new tAccessPointName();
            public static IValueVerifyer tRptID = new tRptID();
            public static IValueVerifyer tSclRevision = new tSclRevision();
            public static IValueVerifyer tLDName = new tLDName();
            public static IValueVerifyer tLDInst = new tLDInst();
            public static IValueVerifyer tAcsiName = new tAcsiName();
            public static IValueVerifyer tDataName = new tDataName();
            public static IValueVerifyer tDataSetName = new tDataSetName();
            public static IValueVerifyer tCBName = new tCBName();
            public static IValueVerifyer tLogName = new tLogName();
            public static IValueVerifyer tIEDName = new tIEDName();
            public static IValueVerifyer tSclVersion = new tSclVersion();
            public static IValueVerifyer tLNInst = new tLNInst();
            public static IValueVerifyer tLNInstOrEmpty = new tLNInstOrEmpty();
            public static IValueVerifyer tPrefix = new tPrefix();
            /// <summary>
            /// tLDInstOrEmpty uses the tEmpty and tLDInst instances only at call time.
            /// </summary>
            public static IValueVerifyer tLDInstOrEmpty = new tLDInstOrEmpty();
            public static IValueVerifyer tRef = new tRef();
            /// <summary>
            /// tLNClassEnum reads tPredefinedLNClassEnum and tExtensionLNClassEnum when Verify
            /// runs, so it only needs them set before its first call, not before this line.
            /// </summary>
            public static IValueVerifyer tLNClassEnum = new tLNClassEnum();
            /// <summary>
            /// tPredefinedLNClassEnum calls tDomainLNEnum, assigned further down, only when a value
            /// is checked, so the textual order does not matter here.
            /// </summary>
            public static IValueVerifyer tPredefinedLNClassEnum = new tPredefinedLNClassEnum();
            public static IValueVerifyer tDomainLNGroupAEnum = new tDomainLNGroupAEnum();
            public static IValueVerifyer tDomainLNGroupCEnum = new tDomainLNGroupCEnum();
            public static IValueVerifyer tDomainLNGroupGEnum = new tDomainLNGroupGEnum();
            public static IValueVerifyer tDomainLNGroupIEnum = new tDomainLNGroupIEnum();
            public static IValueVerifyer tDomainLNGroupMEnum = new tDomainLNGroupMEnum();
            public static IValueVerifyer tDomainLNGroupPEnum = new tDomainLNGroupPEnum();
            public static IValueVerifyer tDomainLNGroupREnum = new tDomainLNGroupREnum();
            public static IValueVerifyer tDomainLNGroupSEnum = new tDomainLNGroupSEnum();
            public static IValueVerifyer tDomainLNGroupTEnum = new tDomainLNGroupTEnum();
            public static IValueVerifyer tDomainLNGroupXEnum = new tDomainLNGroupXEnum();
            public static IValueVerifyer tDomainLNGroupYEnum = new tDomainLNGroupYEnum();
            public static IValueVerifyer tDomainLNGroupZEnum = new tDomainLNGroupZEnum();
            public static IValueVerifyer tExtensionLNClassEnum = new tExtensionLNClassEnum();
            public static IValueVerifyer tAssociationKindEnum = new tAssociationKindEnum();
            public static IValueVerifyer tEmpty = new tEmpty();
            /// <summary>
            /// This field must come after the twelve group fields above. Constructing tDomainLNEnum
            /// binds delegates to them, and a field still null at that point would make the
            /// construction fail.
            /// </summary>
            public static IValueVerifyer tDomainLNEnum = new tDomainLNEnum();
            public static IValueVerifyer tAppID = new tAppID();
            public static IValueVerifyer tPredefinedPTypeEnum = new tPredefinedPTypeEnum();
            public static IValueVerifyer tExtensionPTypeEnum = new tExtensionPTypeEnum();
            /// <summary>
            /// Like tLNClassEnum, tPTypeEnum looks up its two component fields each time Verify
            /// runs.
            /// </summary>
            public static IValueVerifyer tPTypeEnum = new tPTypeEnum();
            public static IValueVerifyer tPredefinedPhysConnTypeEnum = new tPredefinedPhysConnTypeEnum();
            public static IValueVerifyer tExtensionPhysConnTypeEnum = new tExtensionPhysConnTypeEnum();
            public static IValueVerifyer tPhysConnTypeEnum = new tPhysConnTypeEnum();
            public static IValueVerifyer tPredefinedPTypePhysConnEnum = new tPredefinedPTypePhysConnEnum();
            public static IValueVerifyer tPTypePhysConnEnum = new tPTypePhysConnEnum();
            public static IValueVerifyer MacAddressVerifyer = new MacAddressVerifyer();
        }
    }

}
