/*
 * Loads the open-hand and closed-hand cursor files from an Images folder beside the running
 * assembly, once, when the class is first used.
 */
using System.IO;
using System.Reflection;
using System.Windows.Input;

namespace Arm4.View
{
	internal static class GrabbingCursor
	{
		public static Cursor Grab { get; }

		public static Cursor Grabbing { get; }

		static GrabbingCursor()
		{
			var directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			Grab = new Cursor(Path.Combine(directory, "Images/grab.cur"));
			Grabbing = new Cursor(Path.Combine(directory, "Images/grabbing.cur"));
		}
	}
}
