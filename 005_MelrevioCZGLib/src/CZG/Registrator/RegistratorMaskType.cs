/*
 * Selects which registrator mask is meant: enabled, registration or display; values start at 1.
 */
namespace Melrevio.CZGLib.CZG.Registrator {
    public enum RegistratorMaskType {
        Enabled = 1,
        Registration = 2,
        Display = 3
    }
}
