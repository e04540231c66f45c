/*
 * Default port numbers and serial speeds shared as compile-time constants.
 */
namespace Cfg
{
	public class Constants
	{
		public const int TerminalDefaultPort = 502;
		public const int ComDefaultSpeed = 115200;
		public const int UsbDefaultSpeed = 921600;
		public const int MoxaDefaultPort = 10001;
	}
}
