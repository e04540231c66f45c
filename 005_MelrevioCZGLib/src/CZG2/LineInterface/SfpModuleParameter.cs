/*
 * Describes one SFP monitored quantity of a line interface. It carries group, control and unit
 * names, a position Index, and six values held as CZG parameters: a control flag, an integer
 * setting and four thresholds. Each property reads and writes its value through
 * GetCzgParameterValue and SetCzgParameterValue on the matching *_Param object. The parameters
 * start at false, 0 and 0.0 until LineInterfaceSfpModule.SetDefaultSettings applies the limit
 * defaults.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
	[Serializable]
	public class SfpModuleParameter : CZGObject
	{
		public String GroupName { get; set; }
		public String ControlName { get; set; }
		public String UnitName { get; set; }
		/// <summary>
		/// Position of the quantity in group order. It selects its four threshold defaults at 4 *
		/// Index in LineInterfaceSfpModule.
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// Every *_Param object is created here, so the property getters and setters below can be
		/// used as soon as construction finishes.
		/// </summary>
		public SfpModuleParameter(string name, string controlName, string unitName, int index)
		{
			GroupName = name;
            Control_Param = this.CreateCzgParameter(false);
            Setting_Param = this.CreateCzgParameter(0);
            ThresHoldUpErr_Param = this.CreateCzgParameter(0.0);
            ThresHoldDownErr_Param = this.CreateCzgParameter(0.0);
            ThresHoldUpWarn_Param = this.CreateCzgParameter(0.0);
            ThresHoldDownWarn_Param = this.CreateCzgParameter(0.0);
            Index = index;
            ControlName = controlName;
            UnitName = unitName;
        }

        public ICzgParameter<Boolean> Control_Param { get; private set; }

        /// <summary>
        /// Stored at offset 1 of the module's group in the load and save algorithms; Setting is at
        /// offset 2.
        /// </summary>
        public Boolean Control
        {
            get { return this.GetCzgParameterValue(Control_Param); }
            set { this.SetCzgParameterValue(Control_Param, value); }
        }

        public ICzgParameter<Int32> Setting_Param { get; private set; }

        public Int32 Setting
        {
            get { return this.GetCzgParameterValue(Setting_Param); }
            set { this.SetCzgParameterValue(Setting_Param, value); }
        }

        public ICzgParameter<Double> ThresHoldUpErr_Param { get; private set; }

        /// <summary>
        /// The four thresholds occupy offsets 3 to 6 of the group in the order up error, down
        /// error, up warning, down warning.
        /// </summary>
        public Double ThresHoldUpErr
        {
            get { return this.GetCzgParameterValue(ThresHoldUpErr_Param); }
            set { this.SetCzgParameterValue(ThresHoldUpErr_Param, value); }
        }

        public ICzgParameter<Double> ThresHoldDownErr_Param { get; private set; }

        public Double ThresHoldDownErr
        {
            get { return this.GetCzgParameterValue(ThresHoldDownErr_Param); }
            set { this.SetCzgParameterValue(ThresHoldDownErr_Param, value); }
        }

        public ICzgParameter<Double> ThresHoldUpWarn_Param { get; private set; }

        public Double ThresHoldUpWarn
        {
            get { return this.GetCzgParameterValue(ThresHoldUpWarn_Param); }
            set { this.SetCzgParameterValue(ThresHoldUpWarn_Param, value); }
        }

        public ICzgParameter<Double> ThresHoldDownWarn_Param { get; private set; }

        public Double ThresHoldDownWarn
        {
            get { return this.GetCzgParameterValue(ThresHoldDownWarn_Param); }
            set { this.SetCzgParameterValue(ThresHoldDownWarn_Param, value); }
        }
	}
}
