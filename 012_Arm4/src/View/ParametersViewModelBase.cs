/*
 * Page holding a list of parameter rows, plus layout switches that subclasses may override. By
 * default group headers are off, units and descriptions are shown, and the name column's minimum
 * width is 220.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Melrevio.CZGLib.CZG;
using Syrotec.AltFXtension;
using Cfg.Properties;

namespace Arm4.View
{
    class ParametersViewModelBase : PageViewModel, IParametersBase
    {
        public List<ParameterViewModelBase> Settings { get; set; }

        public virtual bool SettingGroupsEnabled => false;

        public virtual bool UnitsVisible => true;

        public virtual bool DescrVisible => true;

        public virtual int ColumnNameMinWidth => 220;
    }
}
