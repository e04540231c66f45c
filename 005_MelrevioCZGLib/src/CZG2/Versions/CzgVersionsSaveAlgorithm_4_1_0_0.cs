namespace Melrevio.CZGLib.CZG2.Versions
{
  internal class CzgVersionsSaveAlgorithm_4_1_0_0 : 
    CZG.Version.CZGVersionsSaveAlgorithm
  {
    protected override void SaveVersionList(ETAL.IETALWriter etalSaver, string componentName, CZG.Version.CZGVersionsList versionList)
    {
      // The elements are written in chain order: Ver, VerLzg, VerOscill, VerReg, VerDSP, VerADV.
      // Each holds its version at parameter 0, and VerLzg also holds the LZG build number at
      // parameter 1.
      etalSaver.WriteSection(componentName).WriteElement("Ver").WriteParameter(0, (object) versionList[CZG.Version.CZGVersionType.CZG]).WriteElement("VerLzg").WriteParameter(0, (object) versionList[CZG.Version.CZGVersionType.LZG]).WriteParameter(1, versionList.LzgBuildNumber).WriteElement("VerOscill").WriteParameter(0, (object) versionList[CZG.Version.CZGVersionType.Oscill]).WriteElement("VerReg").WriteParameter(0, (object) versionList[CZG.Version.CZGVersionType.Reg]).WriteElement("VerDSP").WriteParameter(0, (object) versionList[CZG.Version.CZGVersionType.DSP]).WriteElement("VerADV").WriteParameter(0, (object) versionList[CZG.Version.CZGVersionType.ADV]);
    }
  }
}
