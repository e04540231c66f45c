/*
 * Keeps the software time-synchronization settings of a CzgSoftSettings2 owner: a time correction
 * and a seasonal-time flag stored as CZG parameters, plus a whole-hour view of the correction.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2 {

    [Serializable]
    public class CzgSoftTimeSyncSettings2 : CZGObject<CzgSoftSettings2> {

      public ICzgParameter<TimeSpan> TimeCorrection_Param { get; private set; }
      public TimeSpan TimeCorrection {
        get { return GetCzgParameterValue(TimeCorrection_Param);}
        set { SetCzgParameterValue(TimeCorrection_Param, value);}
      }

      public ICzgParameter<bool> AutomaticSeasonTime_Param { get; private set; }
      public bool AutomaticSeasonTime {
        get { return GetCzgParameterValue(AutomaticSeasonTime_Param);}
        set { SetCzgParameterValue(AutomaticSeasonTime_Param,value);}
      }
          
      /// <summary>
      /// Truncates toward zero, so a correction of 5 h 30 min reads as 5 and -3 h 30 min as -3;
      /// setting replaces the whole correction with exact hours, dropping any minutes.
      /// </summary>
      public int TimeCorrectionInHour {
        get { return (int)Math.Truncate(TimeCorrection.TotalHours); }
        set { TimeCorrection = TimeSpan.FromHours(value); }
      }

      public CzgSoftTimeSyncSettings2(CzgSoftSettings2 owner) : base(owner) {
        // Defaults are zero correction and seasonal time switched off.
        TimeCorrection_Param = CreateCzgParameter<TimeSpan>(TimeSpan.FromHours(0));
        AutomaticSeasonTime_Param = CreateCzgParameter<bool>(false);
      }



      public override string GetPath() {
        return Owner.GetPath () + Features.PathSeparationSymbol + Resources.CzgSoftSettings_TimeSynchronizationSettings;
      }
    }

}
