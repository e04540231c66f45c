/*
 * Declares CorrectionMeasures, an enum with two members, Voltage and Current.
 */
using System.Windows.Forms;
using HFTransceiverClasses;
using HFTUIClasses.Classes;
using HFTUIClasses.Properties;
using Telerik.WinControls.UI;

namespace HFTUIClasses.Forms
{
    public enum CorrectionMeasures { Voltage, Current }
}
