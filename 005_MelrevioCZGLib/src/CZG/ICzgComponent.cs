/*
 * Named component of a configuration that links back to its owning config.
 */
namespace Melrevio.CZGLib.CZG {
    public interface ICzgComponent {
        ICzgConfig CzgConfig { get; }
        string ComponentName { get; }
    }
}
