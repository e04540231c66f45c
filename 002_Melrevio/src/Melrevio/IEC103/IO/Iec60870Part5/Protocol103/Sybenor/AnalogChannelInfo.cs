/*
 * Holds descriptive text for one analog channel as four independent string properties. There is no
 * validation, and each property stays null until set.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
	public class AnalogChannelInfo
	{
		private string _curcuitComponent;
		private string _name;
		private string _phase;
		private string _unitSecondary;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Phase
		{
			get { return _phase; }
			set { _phase = value; }
		}

		public string CurcuitComponent
		{
			get { return _curcuitComponent; }
			set { _curcuitComponent = value; }
		}

		public string UnitSecondary
		{
			get { return _unitSecondary; }
			set { _unitSecondary = value; }
		}
	}
}
