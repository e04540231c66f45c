/*
 * Describes a physical value for oscillography: whether it is recorded, whether that setting may
 * be changed, its unit, localized name, oscillography value range and source. Both settable
 * switches have read-only changed flags, so callers can detect edits.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.CZG {

    public interface IPhysicalValue {
        bool Oscillography {
            get;
            set;
        }

        bool ChangeOscillographyEnabled {
            get;
            set;
        }

        bool OscillographyChanged {
            get;
        }

        bool ChangeOscillographyEnabledChanged {
            get;
        }

        LZGUnit Unit {
            get;
        }

        LangStringParameter NameParam {
            get;
        }

        string Name {
            get;
        }

        int MinOscVal {
            get;
        }

        int MaxOscVal {
            get;
        }

        /// <summary>
        /// The byte-backed PhysicalValueSourceTypes has only Protect = 1 and Block = 2, so a
        /// default value of zero matches neither member.
        /// </summary>
        PhysicalValueSourceTypes SourceType {
            get;
        }

        int Index1 {
            get;
        }

        int Index2 {
            get;
        }
    }
}
