/*
 * Declares a chain frequency group contract exposing only a settable display name.
 */
namespace Melrevio.CZGLib.CZG.Chains {
    public interface ICzgChainFrequencyGroup {
        string Name { get; set; }
    }
}
