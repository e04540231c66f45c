/*
 * Holds a single boolean remote-reset flag for its CzgSoftSettings2 owner, stored as a CZG
 * parameter and read or written through the base class helpers.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2 {

  [Serializable]
  public class CzgAsuSettings : CZGObject<CzgSoftSettings2> {

    public ICzgParameter<bool> RemoteResetEnabled_Param { get; private set; }
    public bool RemoteResetEnabled {
      get { return GetCzgParameterValue(RemoteResetEnabled_Param);}
      set { SetCzgParameterValue(RemoteResetEnabled_Param,value); }
    }
    
    public CzgAsuSettings(CzgSoftSettings2 owner) : base(owner) {
      RemoteResetEnabled_Param = CreateCzgParameter<bool>();
    }

    /// <summary>
    /// Appends this section's resource-based name to the owner's path, joined by the feature path
    /// separator.
    /// </summary>
    public override string GetPath() {
        return Owner.GetPath() + Features.PathSeparationSymbol + Resources.CzgSoftSettings_SettingsAСS;
    }
  }

}
