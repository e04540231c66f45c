/*
 * Holds the configuration's language mask as a single parameter-backed property whose default is
 * Ru and En.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using System;

namespace Melrevio.CZGLib.CZG2
{
  [Serializable]
  public class CzgConfigResources : CzgComponent2
  {
  public const string _ComponentName = "config_resourses";

    public override string ComponentName
    {
      get { return _ComponentName; }
    }

    public ICzgParameter<CzgLangsMask> LangsMask_Param { get; private set; }
    public const string LangsMaskName = "LangsMask";
    /// <summary>
    /// Reads and writes go through LangsMask_Param, so that parameter must exist before use; the
    /// constructor ensures this by calling InitializationData, and calling it again replaces the
    /// parameter with a fresh default.
    /// </summary>
    public CzgLangsMask LangsMask
    {
      get { return GetCzgParameterValue(LangsMask_Param); }
      set { SetCzgParameterValue(LangsMask_Param, value); }
    }

    public CzgConfigResources(CzgConfig2 owner) : base(owner)
    {
      InitializationData();
    }

    public void InitializationData()
    {
      LangsMask_Param = CreateCzgParameter(CzgLangsMask.Ru | CzgLangsMask.En);
    }
  }
}
