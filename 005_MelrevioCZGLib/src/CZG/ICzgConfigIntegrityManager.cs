/*
 * Integrity manager that is hooked onto a given configuration through AttachToConfig.
 */
namespace Melrevio.CZGLib.CZG {
    public interface ICzgConfigIntegrityManager {
        void AttachToConfig(ICzgConfig config);
    }
}
