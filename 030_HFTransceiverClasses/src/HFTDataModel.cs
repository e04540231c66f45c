/*
 * Wraps one HFTSettings instance and forwards snapshot, undo and redo to it; each call does
 * nothing, and CanUnDo and CanReDo return false, when Settings is null.
 */
namespace HFTransceiverClasses
{
	public class HFTDataModel
	{
		public HFTSettings Settings { get; private set; }

		public HFTDataModel()
		{
			Settings = new HFTSettings();
		}

		public void SnapShot(string message = "")
		{
			if (Settings != null)	
				Settings.Snapshot(message);
		}

		public void UnDo()
		{
			if (Settings != null)
				Settings.UnDo();
		}

		public void ReDo()
		{
			if (Settings != null)
				Settings.ReDo();
		}

		public bool CanUnDo
		{
			get { return Settings != null && Settings.CanUndo(); }
		}

		public bool CanReDo
		{
			get { return Settings != null && Settings.CanRedo(); }
		}
	}
}
