/*
 * Chooses which of two IEC 61850 data-set table controls to show, based on the configuration's
 * automatic data-model setting. Both controls are built once in the constructor and reused
 * afterwards.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.Services.Interfaces;

using Melrevio.CZGWpfPresentation.Views.Controls.Iec61850DataSetControls;
using System.Windows.Controls;

namespace Melrevio.CZGWpfPresentation.Services
{
    public class Iec61850DataSetService : IIec61850DataSetService
    {
        CzgConfig2   _czgConfig2;
        UserControl   _iec61850ControParam;
        UserControl _iec61850ControParamDataModel;

        public Iec61850DataSetService(CzgConfig2 config2)
        {
            _czgConfig2 = config2;
            _iec61850ControParam  = new Iec61850DataSetViewTableControl();
            _iec61850ControParamDataModel =  new Iec61850DataSetViewTableUserDataModelControl();


        }


        public UserControl GetParametersView()
        {

           // The setting is re-read on each call, not cached, and the matching prebuilt control is
           // returned.
           return GetUserDataModalValue() ? _iec61850ControParamDataModel :  _iec61850ControParam;
        }

        public bool GetUserDataModalValue()
        {
          return   _czgConfig2.IsAuto61850DataModelEnabled();
        }

    }
}
