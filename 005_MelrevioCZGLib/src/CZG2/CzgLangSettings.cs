/*
 * Stores the configuration language as one CZG parameter under a CzgSoftSettings2 owner, exposed
 * through the Language property.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2 {

  [Serializable]
  public class CzgLangSettings : CZGObject<CzgSoftSettings2> {

    public ICzgParameter<CzgConfigLanguage> Lang_Param { get; private set; }

    public CzgConfigLanguage Language {
      get { return GetCzgParameterValue(Lang_Param);
      }
      set { SetCzgParameterValue(Lang_Param,value);}
    }
    
    public CzgLangSettings(CzgSoftSettings2 owner) : base(owner) {
      Lang_Param = CreateCzgParameter<CzgConfigLanguage>();
    }

    /// <summary>
    /// Builds the path from the owner's path plus the language-settings resource name, joined by
    /// the separator.
    /// </summary>
    public override string GetPath() {
      return Owner.GetPath() + Features.PathSeparationSymbol + Resources.CzgSoftSettings_LanguageSettings;
    }
  }

}
