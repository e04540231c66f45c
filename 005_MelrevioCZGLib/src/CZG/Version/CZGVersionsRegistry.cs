/*
 * Keeps a fixed in-memory table that links each CzgConfigType to the CZG versions it accepts. For
 * each group of those versions it records the matching version of every software component: LZG,
 * DZG, Oscill, Reg, SwReg, DSP, ADV and, for later types, VerCore. Every member is a static query
 * over that one dictionary, except UpdateVersions, which writes component versions into a
 * configuration object. Some queries look only at the sets of one configuration type. Others
 * flatten the sets of every type to search by an ADV or VerCore value, and the CZG-version checks
 * walk the enum-ordered list from SupportedConfigTypes. Nothing in the class changes the table
 * after it is initialized.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG.Version
{
    /// <summary>
    /// Запись версий ПО, поддерживаемых ЦЗГ.
    /// </summary>
    public static class CZGVersionsRegistry
    {
        private static readonly Dictionary<CzgConfigType, ConfigVersionsSet[]> _czgVersions = new Dictionary<CzgConfigType, ConfigVersionsSet[]> {
                                                                                               {
                                                                                                   CzgConfigType.v01_Cf_mb_DOS,
                                                                                                   new[] {
                                                                                                             new ConfigVersionsSet(new CZGVersion[] { "3.3.0.3", "3.3.0.2", "3.3.0.1", "3.3.0.0", "3.1.0.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.5.0.1" },
                                                                                                                 { CZGVersionType.DZG, "3.1.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "0.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "0.0.0.1" },
                                                                                                                 { CZGVersionType.ADV, "0.0.0.0" }
                                                                                                             }),

                                                                                                             new ConfigVersionsSet(new CZGVersion[] { "4.0.1.0", "4.0.0.3", "4.0.0.2", "4.0.0.1", "4.0.0.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                              { CZGVersionType.LZG, "3.6.0.1" },
                                                                                                              { CZGVersionType.DZG, "3.2.0.0" },
                                                                                                              { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                              { CZGVersionType.Reg, "2.0.0.0" },
                                                                                                              { CZGVersionType.DSP, "3.0.0.1" },
                                                                                                              { CZGVersionType.ADV, "2.9.1.5" }
                                                                                                          })
                                                                                                         }
                                                                                               },
                                                                                               {
                                                                                                   CzgConfigType.v02_Cf_Target_Old_50Hz,
                                                                                                   new[] {
                                                                                                             new ConfigVersionsSet(new CZGVersion[] { "4.0.0.3" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.6.0.1" },
                                                                                                                 { CZGVersionType.DZG, "3.2.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "2.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "0.0.0.0" },
                                                                                                                 { CZGVersionType.ADV, "3.0.0.0" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.0.1.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.7.0.0" },
                                                                                                                 { CZGVersionType.DZG, "3.2.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "2.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "0.0.0.0" },
                                                                                                                 { CZGVersionType.ADV, "3.0.0.1" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.0.1.1" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.8.0.0" },
                                                                                                                 { CZGVersionType.DZG, "3.2.0.1" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "2.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "0.0.0.0" },
                                                                                                                 { CZGVersionType.ADV, "3.0.0.7" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.0.1.2" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.8.0.1" },
                                                                                                                 { CZGVersionType.DZG, "3.3.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "0.0.0.0" },
                                                                                                                 { CZGVersionType.ADV, "3.0.1.3" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.0.1.3" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.8.0.1" },
                                                                                                                 { CZGVersionType.DZG, "3.3.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "0.0.0.0" },
                                                                                                                 { CZGVersionType.ADV, "3.0.1.8" }
                                                                                                             })
                                                                                                         }
                                                                                               },
                                                                                               {
                                                                                                   CzgConfigType.v03_Cf_Target_FreqIndependent,
                                                                                                   new[] {
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.0.2.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.8.0.3" },
                                                                                                                 { CZGVersionType.DZG, "3.3.1.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.1" },
                                                                                                                 { CZGVersionType.DSP, "0.0.0.0" },
                                                                                                                 { CZGVersionType.ADV, "3.0.3.4" }
                                                                                                             })
                                                                                                         }
                                                                                               },
                                                                                               {
                                                                                                   CzgConfigType.v04_Cf_Target_FreqIndependent,
                                                                                                   new[] {
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.0.3.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.8.1.0" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.1" },
                                                                                                                 { CZGVersionType.SwReg, "1.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "4.0.3.2" },
                                                                                                                 { CZGVersionType.ADV, "3.0.3.6" }
                                                                                                             })
                                                                                                         }
                                                                                               },
                                                                                               {
                                                                                                   CzgConfigType.v05_Cf_Target_FreqIndependent,
                                                                                                   new[] {
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.0.4.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.8.1.0" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.1" },
                                                                                                                 { CZGVersionType.SwReg, "1.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "4.0.3.2" },
                                                                                                                 { CZGVersionType.ADV, "3.2.0.0" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.0.5.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.8.3.0" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.1" },
                                                                                                                 { CZGVersionType.SwReg, "1.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "4.0.4.1" },
                                                                                                                 { CZGVersionType.ADV, "3.2.0.0" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.0.5.1" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.8.4.1" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.1" },
                                                                                                                 { CZGVersionType.SwReg, "1.0.0.2" },
                                                                                                                 { CZGVersionType.DSP, "4.0.4.2" },
                                                                                                                 { CZGVersionType.ADV, "3.2.0.2" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.0.5.1" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "3.8.4.2" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.1" },
                                                                                                                 { CZGVersionType.SwReg, "1.0.0.2" },
                                                                                                                 { CZGVersionType.DSP, "4.0.4.3" },
                                                                                                                 { CZGVersionType.ADV, "3.2.0.3" }
                                                                                                             })
                                                                                                         }
                                                                                               },
                                                                                               {
                                                                                                   CzgConfigType.v06_Cf_Target_FreqIndependent,
                                                                                                   new[] {
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.1.0.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.0.0.0" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.1" },
                                                                                                                 { CZGVersionType.SwReg, "0.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "4.1.0.0" },
                                                                                                                 { CZGVersionType.ADV, "4.0.0.1" },
                                                                                                                 { CZGVersionType.VerCore, "6.0.0.0" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.1.1.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.0.1.0" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.1" },
                                                                                                                 { CZGVersionType.SwReg, "0.0.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.0.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.0.1.0" },
                                                                                                                 { CZGVersionType.VerCore, "6.0.0.0" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.2.0.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.0.1.0" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.1" },
                                                                                                                 { CZGVersionType.SwReg, "1.1.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.0.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.0.2.0" },
                                                                                                                 { CZGVersionType.VerCore, "6.0.1.0" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.3.0.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.0.2.0" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.1" },
                                                                                                                 { CZGVersionType.SwReg, "1.1.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.0.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.1.0.0" },
                                                                                                                 { CZGVersionType.VerCore, "6.0.1.0" }
                                                                                                             }),

                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.3.0.1" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.0.2.1" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.2" },
                                                                                                                 { CZGVersionType.SwReg, "1.1.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.1.0.1" },
                                                                                                                 { CZGVersionType.VerCore, "6.1.0.2" }
                                                                                                             })
                                                                                                         }
                                                                                               },
                                                                                               {
                                                                                                   CzgConfigType.v07_Cf_Target_FreqIndependent,
                                                                                                   new[] {
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.4.0.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.0.3.0" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.0" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.2" },
                                                                                                                 { CZGVersionType.SwReg, "1.1.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.0.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.2.0.0" },
                                                                                                                 { CZGVersionType.VerCore, "6.1.0.0" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.4.0.1" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.0.3.1" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.1" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.3" },
                                                                                                                 { CZGVersionType.SwReg, "1.1.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.0.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.2.0.1" },
                                                                                                                 { CZGVersionType.VerCore, "6.1.1.0" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.4.0.2" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.0.3.2" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.1" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.3" },
                                                                                                                 { CZGVersionType.SwReg, "1.1.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.2.0.2" },
                                                                                                                 { CZGVersionType.VerCore, "7.0.0.1" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.0.0" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.0.0" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.1" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.4" },
                                                                                                                 { CZGVersionType.SwReg, "1.2.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.3.0.0" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.0.0" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.0.1" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.0.1" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.1" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.4" },
                                                                                                                 { CZGVersionType.SwReg, "1.2.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.3.0.1" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.0.1" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.0.2" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.0.2" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.2" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.5" },
                                                                                                                 { CZGVersionType.SwReg, "1.2.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.3.0.2" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.0.2" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.0.3" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.0.3" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.2" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.5" },
                                                                                                                 { CZGVersionType.SwReg, "1.2.0.0" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.1" },
                                                                                                                 { CZGVersionType.ADV, "4.3.0.3" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.0.3" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.0.4" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.0.4" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.2" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.6" },
                                                                                                                 { CZGVersionType.SwReg, "1.3.0.1" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.4" },
                                                                                                                 { CZGVersionType.ADV, "4.3.0.4" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.0.4" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.0.5" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.0.5" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.2" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.6" },
                                                                                                                 { CZGVersionType.SwReg, "1.3.0.1" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.5" },
                                                                                                                 { CZGVersionType.ADV, "4.3.0.5" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.0.5" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.0.6" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.0.6" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.3" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.7" },
                                                                                                                 { CZGVersionType.SwReg, "1.3.0.2" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.6" },
                                                                                                                 { CZGVersionType.ADV, "4.3.0.6" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.0.6" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.0.7" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.0.7" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.3" },
                                                                                                                 { CZGVersionType.Reg, "3.0.0.8" },
                                                                                                                 { CZGVersionType.SwReg, "1.3.0.2" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.7" },
                                                                                                                 { CZGVersionType.ADV, "4.3.0.7" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.0.7" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.0.8" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.0.8" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.4" },
                                                                                                                 { CZGVersionType.Reg, "3.0.1.0" },
                                                                                                                 { CZGVersionType.SwReg, "1.3.0.3" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.8" },
                                                                                                                 { CZGVersionType.ADV, "4.3.0.8" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.0.8" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.0.9" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.0.9" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.4" },
                                                                                                                 { CZGVersionType.Reg, "3.0.2.0" },
                                                                                                                 { CZGVersionType.SwReg, "1.3.0.5" },
                                                                                                                 { CZGVersionType.DSP, "5.1.0.9" },
                                                                                                                 { CZGVersionType.ADV, "4.3.0.9" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.0.9" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.1.1" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.1.1" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.4" },
                                                                                                                 { CZGVersionType.Reg, "3.0.3.0" },
                                                                                                                 { CZGVersionType.SwReg, "1.3.0.5" },
                                                                                                                 { CZGVersionType.DSP, "5.1.1.1" },
                                                                                                                 { CZGVersionType.ADV, "4.3.1.1" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.1.1" }
                                                                                                             }),
                                                                                                             new ConfigVersionsSet(
                                                                                                                 new CZGVersion[] { "4.5.1.2" }, new Dictionary<CZGVersionType, CZGVersion> {
                                                                                                                 { CZGVersionType.LZG, "4.1.1.2" },
                                                                                                                 { CZGVersionType.DZG, "0.0.0.0" },
                                                                                                                 { CZGVersionType.Oscill, "2.0.0.4" },
                                                                                                                 { CZGVersionType.Reg, "3.0.3.0" },
                                                                                                                 { CZGVersionType.SwReg, "1.3.0.6" },
                                                                                                                 { CZGVersionType.DSP, "5.1.1.2" },
                                                                                                                 { CZGVersionType.ADV, "4.3.1.2" },
                                                                                                                 { CZGVersionType.VerCore, "7.1.1.2" }
                                                                                                             })
                                                                                                         }
                                                                                               }
                                                                                           };

        /// <summary>
        /// Получить все поддерживаемые конфигурации.
        /// </summary>
        public static IEnumerable<CzgConfigType> SupportedConfigTypes
        {
            // Sorts the keys by their underlying integer value instead of using the dictionary's
            // enumeration order, so callers such as GetConfigTypesSupportingCzgVersion and
            // GetLzgVersionForCzg always see the types in ascending enum order. The query is
            // deferred, so the sort runs again each time the sequence is enumerated. Every item it
            // yields is an existing key of the table. That means GetCoreVersonsFor and the other
            // methods that index the dictionary directly cannot throw KeyNotFoundException when
            // given an item from this sequence.
            get { return _czgVersions.Keys.OrderBy(ct => (int)ct); }
        }

        /// <summary>
        /// Получить набор версий ПО для указанной версии ЦЗГ конфигурации.
        /// </summary>
        /// <param name="configType">Тип конфигурации.</param>
        /// <param name="czgVersion">Версия ЦЗГ.</param>
        /// <returns>Массив, описывающий поддержку версий ПО. Пустой массив, если указанная версия ЦЗГ для указанной конфигурации не поддерживается.</returns>
        public static IList<ConfigVersionsSet> GetVersionsSet(CzgConfigType configType, CZGVersion czgVersion)
        {
            return _czgVersions.ContainsKey(configType)
                 ? _czgVersions[configType].Where(versSet => versSet.ContainsCZGVersion(czgVersion)).ToArray()
                 : Enumerable.Empty<ConfigVersionsSet>().ToArray();
        }

        /// <summary>
        /// Указанная конфигурация поддерживает указанную версию ЦЗГ?
        /// </summary>
        /// <param name="configType">Тип конфигурации.</param>
        /// <param name="czgVersion">Версия ЦЗГ.</param>
        public static bool ConfigTypeSupportCzgVersion(CzgConfigType configType, CZGVersion czgVersion)
        {
            // Returns true when GetVersionsSet finds at least one set for this type and CZG
            // version. An unknown configuration type gives false rather than an exception, because
            // GetVersionsSet returns an empty array for a missing key and Any on an empty array is
            // false.
            return GetVersionsSet(configType, czgVersion).Any();
        }

        /// <summary>
        /// Получить все конфигурации, поддерживающие указанную версию ЦЗГ.
        /// </summary>
        /// <param name="czgVersion">Версия ЦЗГ.</param>
        public static IList<CzgConfigType> GetConfigTypesSupportingCzgVersion(CZGVersion czgVersion)
        {
            return SupportedConfigTypes.Where(configType => ConfigTypeSupportCzgVersion(configType, czgVersion)).ToList();
        }

        /// <summary>
        /// Указанная версия ЦЗГ поддерживается?
        /// </summary>
        public static bool CzgVersionSupported(CZGVersion czgVersion)
        {
            // Builds the full list of supporting types and then checks its count. An empty list,
            // meaning no configuration type has a set for this version, gives false. The whole
            // list is built even when the first type already matches.
            return GetConfigTypesSupportingCzgVersion(czgVersion).Count > 0;
        }

        /// <summary>
        /// Reports whether any configuration type lists the given VerCore version in at least one
        /// of its sets. Unlike CzgVersionSupported, which works on the lists of CZG versions, this
        /// looks only at the VerCore entry of each set's component map.
        /// </summary>
        public static bool CoreVersionSupported(CZGVersion coreVersion)
        {
            return SupportedConfigTypes.Where(configType => GetCoreVersonsFor(configType).Contains(coreVersion)).ToList().Any();
        }

        /// <summary>
        /// Обновить версии ПО в конфигурации.
        /// </summary>
        /// <param name="config">Конфигурация.</param>
        public static void UpdateVersions(ICzgConfig config)
        {
            // The writes below go through CzgConfigBase, so the interface is cast to that class. A
            // config object of any other implementation makes this cast throw InvalidCastException
            // before any property has been changed.
            CzgConfigBase theConfig = (CzgConfigBase)config;
            // Copies the LZG version, build number, DSP, ADV and VerCore reported by LZGConfig
            // onto the configuration before the table is consulted. LzgVersion must be set first,
            // because the lookup below matches sets against theConfig.LzgVersion, not against
            // LZGConfig. DSP and ADV come only from LZGConfig; the loop below never overwrites
            // them from the table.
            theConfig.LzgVersion = config.LZGConfig.LZGVersion;
            // The build number goes into the Versions object, unlike its neighbours in this block,
            // which are set through properties of the configuration itself.
            theConfig.Versions.LzgBuildNumber = config.LZGConfig.Revision;
            theConfig.DspVersion = config.LZGConfig.DSPVersion;
            theConfig.AdvVersion = config.LZGConfig.ADVVersion;
            // The VerCore reported by LZGConfig is stored in this property. When a set matches,
            // the loop below also writes a VerCore value from the table, but into Versions rather
            // than into this property.
            theConfig.VerCore = config.LZGConfig.VerCore;

            ConfigVersionsSet versionsSet = GetVersionsSet(config.ConfigType, config.CzgVersion).Where(item => item[CZGVersionType.LZG] == theConfig.LzgVersion).FirstOrDefault();
            if (versionsSet != null)
                foreach (var versionType in new[] { CZGVersionType.DZG, CZGVersionType.Reg, CZGVersionType.Oscill, CZGVersionType.SwReg, CZGVersionType.VerCore })
                    theConfig.Versions[versionType] = versionsSet[versionType];
        }

        /// <summary>
        /// Получить версию ЦЗГ, захардкодженную на указанной версии ADV.
        /// </summary>
        /// <param name="advVersion">Версия ADV.</param>
        public static CZGVersion GetCzgVersionForAdv(CZGVersion advVersion)
        {
            return _czgVersions.SelectMany(item => item.Value).Where(item => item[CZGVersionType.ADV] == advVersion).SelectMany(item => item.CzgVersions).OrderByDescending(item => item).FirstOrDefault();
        }

        /// <summary>
        /// Получить версию ЦЗГ, захардкодженную на указанной версии VerCore.
        /// </summary>
        /// <param name="coreVersion">Версия VerCore.</param>
        public static CZGVersion GetCzgVersionForCore(CZGVersion coreVersion)
        {
            return _czgVersions.SelectMany(item => item.Value).Where(item => item[CZGVersionType.VerCore] == coreVersion).SelectMany(item => item.CzgVersions).OrderByDescending(item => item).FirstOrDefault();
        }

        /// <summary>
        /// Получить список всех версий ADV, возможных для указанного типа ЦЗГ.
        /// </summary>
        public static IEnumerable<CZGVersion> GetAdvVersionsFor(CzgConfigType configType)
        {
            return _czgVersions[configType].Select(item => item[CZGVersionType.ADV]).OrderBy(item => item);
        }

        /// <summary>
        /// Получить версию ADV, совместимую с указанной версией VerCore.
        /// </summary>
        public static CZGVersion GetAdvVersionByCore(CzgConfigType configType, CZGVersion coreVer)
        {
            return _czgVersions[configType].Where(item => item[CZGVersionType.VerCore] == coreVer).Select(item => item[CZGVersionType.ADV]).LastOrDefault();
        }

        /// <summary>
        /// Получить версию VerCore, совместимую с указанной версией ADV.
        /// </summary>
        public static CZGVersion GetCoreVersionByAdv(CzgConfigType configType, CZGVersion advVer)
        {
            return _czgVersions[configType].Where(item => item[CZGVersionType.ADV] == advVer).Select(item => item[CZGVersionType.VerCore]).LastOrDefault();
        }

        /// <summary>
        /// Получить <see cref="CzgConfigType"/>, из которой захардкодена указанная версия ADV.
        /// </summary>
        /// <param name="advVersion">Версия ADV.</param>
        public static CzgConfigType GetCzgConfigTypeByAdv(CZGVersion advVersion)
        {
            return _czgVersions.First(v => v.Value.Any(item => item[CZGVersionType.ADV] == advVersion)).Key;
        }

        /// <summary>
        /// Указанная версия ADV есть хотя бы в одной конфигурации?
        /// </summary>
        /// <param name="advVersion">Версия ADV.</param>
        public static bool ContainAdvVersion(CZGVersion advVersion)
        {
            // Uses the same ADV match across all entries as GetCzgConfigTypeByAdv, so a true
            // result means that method will find a key instead of throwing. Both levels of Any
            // stop at the first matching set, so the search ends as soon as one hit is found.
            return _czgVersions.Any(v => v.Value.Any(item => item[CZGVersionType.ADV] == advVersion));
        }

        /// <summary>
        /// Получить версии <see cref="CZGVersion"/> ядра, поддерживаемые для указанной конфигурации.
        /// </summary>
        /// <param name="configType">Тип конфигурации.</param>
        public static IEnumerable<CZGVersion> GetCoreVersonsFor(CzgConfigType configType)
        {
            return _czgVersions[configType].Select(item => item[CZGVersionType.VerCore]).OrderBy(item => item);
        }

        /// <summary>
        /// Получить версию ПЗГ для указанной версии ЦЗГ.
        /// </summary>
        /// <param name="czgVersion">Версия ЦЗГ.</param>
        public static CZGVersion GetLzgVersionForCzg(CZGVersion czgVersion)
        {
            CzgConfigType configType = GetConfigTypesSupportingCzgVersion(czgVersion).First();
            return _czgVersions[configType].Where(item => item.CzgVersions.Contains(czgVersion)).Select(item => item[CZGVersionType.LZG]).LastOrDefault();
        }
    }
}
