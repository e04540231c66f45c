/*
 * Holds one text in Russian, English and Spanish, each language with its own read-only changed
 * flag.
 */
namespace Melrevio.CZGLib.CZG {
    public interface ILocalizable {
        string Ru {
            get;
            set;
        }

        string En {
            get;
            set;
        }

        string Es {
            get;
            set;
        }

        bool IsChangedRu { get; }
        bool IsChangedEn { get; }
        bool IsChangedEs { get; }
    }
}
