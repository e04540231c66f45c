/*
 * Holds hardware time-synchronization settings as CZG parameters under a CzgSoftSettings2 owner:
 * signal source circuit, fixing edge, delay, calibration, enable flag, signal period and allowed
 * deviation. The constructor seeds most defaults from six LZG limits named Soft_PPS_Sinch_0 to
 * Soft_PPS_Sinch_5, using the static defaults when a limit is missing or not an integer. Enabling
 * synchronization here also switches off the sync flag of the owner's sync block, if that block
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2 {

    [Serializable]
    public class CzgHardTimeSyncSettings2 : CZGObject<CzgSoftSettings2> {

      public static readonly TimeSpan DefaultTimeDelay = TimeSpan.FromMilliseconds(0);
      public static readonly TimeSpan DefaultCalibration = TimeSpan.FromMilliseconds(0);
      public static readonly TimeSpan DefaultSyncSignalPeriod = TimeSpan.FromSeconds(1);
      public static readonly TimeSpan DefaultSyncPeriodDeviation = TimeSpan.FromMilliseconds(25);
      /// <summary>
      /// Read-only list holding the periods 1 s and 10 s.
      /// </summary>
      public static readonly IList<TimeSpan> SyncSignalPeriodAvailableValues = new[] { 1, 10 }.Select(x => TimeSpan.FromSeconds(x)).ToList().AsReadOnly();

      public ICzgParameter<CzgReceptBlockCircuit2> SyncSignalSourceReceptCircuit_Param { get; private set; }
      public CzgReceptBlockCircuit2 SyncSignalSourceReceptCircuit {
        get { return GetCzgParameterValue(SyncSignalSourceReceptCircuit_Param);}
        set { SetCzgParameterValue(SyncSignalSourceReceptCircuit_Param, value);}
      }

      public ICzgParameter<HardwareSyncSignalEdge> SyncSignalFixingEdge_Param { get; private set; }
      public HardwareSyncSignalEdge SyncSignalFixingEdge {
        get { return GetCzgParameterValue(SyncSignalFixingEdge_Param);}
        set { SetCzgParameterValue(SyncSignalFixingEdge_Param, value);}
      }
  
      public ICzgParameter<TimeSpan> TimeDelay_Param { get; private set; }
      public TimeSpan TimeDelay {
        get { return GetCzgParameterValue(TimeDelay_Param);}
        set { SetCzgParameterValue(TimeDelay_Param, value);}
      }

      public ICzgParameter<TimeSpan> Calibration_Param { get; private set; }
      public TimeSpan Calibration {
        get { return GetCzgParameterValue(Calibration_Param);}
        set { SetCzgParameterValue(Calibration_Param, value);}
      }

      public ICzgParameter<bool> SyncEnabled_Param { get; private set; }
      public bool SyncEnabled
      {
        get { return GetCzgParameterValue(SyncEnabled_Param);}
        set
        {
          SetCzgParameterValue(SyncEnabled_Param, value);
          // Only turning synchronization on has a side effect: after the value is stored, the sync
          // block reached through the owner's owner has its own sync flag cleared, leaving this
          // one as the enabled source; turning it off leaves the block untouched.
          if (value && Owner.Owner.BlockList.SyncBlock != null)
          {
            Owner.Owner.BlockList.SyncBlock.IsSyncEnabled = false;
          }
        }
      }

      public ICzgParameter<TimeSpan> SyncSignalPeriod_Param { get; private set; }
      public TimeSpan SyncSignalPeriod {
        get { return GetCzgParameterValue(SyncSignalPeriod_Param);}
        set { SetCzgParameterValue(SyncSignalPeriod_Param, value);}
      }

      public ICzgParameter<TimeSpan> SyncPeriodDeviation_Param { get; private set; }
      public TimeSpan SyncPeriodDeviation {
        get { return GetCzgParameterValue(SyncPeriodDeviation_Param);}
        set { SetCzgParameterValue(SyncPeriodDeviation_Param, value);}
      }

      public CzgHardTimeSyncSettings2(CzgSoftSettings2 owner) : base(owner) {
        SyncSignalSourceReceptCircuit_Param = CreateCzgParameter<CzgReceptBlockCircuit2>();

        // The config is found through the owner chain; if it or its LZG config is absent, limits
        // is null and every lookup below yields null.
        CzgConfig2 cfg = OwnerHelper.GetOwner<CzgConfig2>(owner);
        LzgLimitsList limits = cfg != null && cfg.LZGConfig != null ? cfg.LZGConfig.LimitsList : null;
        // Builds six (IsNull, val) pairs indexed by the limit suffix. IsNull is true when the
        // limit is missing or its DefaultValue does not parse as an int, and val then stays 0.
        // Example: DefaultValue "1000" gives (false, 1000), while "abc" gives (true, 0).
        List<(bool IsNull, int val)> defaults = Enumerable.Range(0, 6).Select(x =>
        {
          LzgLimitBase limit = limits?["Soft_PPS_Sinch_" + x.ToString(CultureInfo.InvariantCulture)];
          int lzgValue = 0;
          return (limit == null || !int.TryParse(limit.DefaultValue, out lzgValue), lzgValue);
        }).ToList();

        // Index 1 picks the edge: only a parsed value of exactly 0 gives enum value 0; a missing
        // limit or any other number gives 1.
        SyncSignalFixingEdge_Param = CreateCzgParameter((HardwareSyncSignalEdge)(defaults[1].IsNull || defaults[1].val != 0 ? 1 : 0));
        // Indexes 2 and 3 are millisecond counts, so 15 gives a 15 ms delay; missing values use
        // the zero defaults.
        TimeDelay_Param = CreateCzgParameter(!defaults[2].IsNull ? TimeSpan.FromMilliseconds(defaults[2].val) : DefaultTimeDelay);
        Calibration_Param = CreateCzgParameter(!defaults[3].IsNull ? TimeSpan.FromMilliseconds(defaults[3].val) : DefaultCalibration);
        // Synchronization starts enabled only when index 4 parses to exactly 1; 2 or a missing
        // limit leave it off.
        SyncEnabled_Param = CreateCzgParameter(!defaults[4].IsNull && defaults[4].val == 1);

        // Index 0 is also in milliseconds, so a limit value of 1000 yields the 1 s period and
        // 10000 the 10 s one; index 5 likewise gives the deviation, defaulting to 25 ms.
        SyncSignalPeriod_Param = CreateCzgParameter(!defaults[0].IsNull ? TimeSpan.FromMilliseconds(defaults[0].val) : DefaultSyncSignalPeriod);
        SyncPeriodDeviation_Param = CreateCzgParameter(!defaults[5].IsNull ? TimeSpan.FromMilliseconds(defaults[5].val) : DefaultSyncPeriodDeviation);
      }

      public override string GetPath() {
        return Owner.GetPath() + Features.PathSeparationSymbol + Resources.CzgSoftSettings_SettingsHardwareTimeSynchronization;
      }

    }

}
