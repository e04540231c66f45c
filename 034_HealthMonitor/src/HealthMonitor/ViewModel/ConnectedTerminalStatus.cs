/*
 * Four statuses numbered 0 to 3; None is the default value.
 */
namespace HealthMonitor.ViewModel {
	public enum ConnectedTerminalStatus {
		None,
		Connected,
		Success,
		Error
	}
}
