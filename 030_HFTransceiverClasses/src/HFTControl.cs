/*
 * Holds the operator's chosen work mode, test selection and control command, which
 * HFTCommandShaper turns into payload bytes.
 */
namespace HFTransceiverClasses
{
	public class HFTControl
	{
		public StateEnums.WorkModeTypes WorkMode { get; set; }

		public byte ACWorkMode { get; set; }

		public ControlEnums.TransmitterTestTypes TransmitterTest { get; set; }

		public ControlEnums.ReceiverTestTypes ReceiverTestState { get; set; }

		public ControlEnums.ControlCommands Control { get; set; }
	}
}
