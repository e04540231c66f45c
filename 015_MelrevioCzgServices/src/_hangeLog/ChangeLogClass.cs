/*
 * Builds human-readable log lines describing changed settings in a configuration. It scans the
 * configuration's direct children flagged IsChanged and, for each distinct child entity of those,
 * formats lines from resource strings. Entities that are not INamedObject give a path-only line.
 * Named entities whose path contains newlines give one line per path segment. Other named entities
 * give one line with the old and new value strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using System.Globalization;
using System.Resources;

namespace Melrevio.CzgServices.СhangeLog
{
    public class СhangeLog
    {
        public static List<string> GetChangesParam(CzgConfig2 config)
        {
            List<string> eventLog = new List<string>();
            // получение списка элементов, над которыми производились изменения
            List<CzgEntity> parentsWithChangedParameter = config.m_ChildEntities.Where(a => a.IsChanged).ToList();
            // получение списка параметров в каждом изменённом элементе
            foreach (CzgEntity parentWithChangedParameter in parentsWithChangedParameter)
            {
                List<CzgEntity> changedParameterList = parentWithChangedParameter.GetChildEntities();
                // Distinct drops repeated entities under their default equality, so each one
                // contributes its lines only once.
                foreach (var cp in changedParameterList.Distinct())
                {
                    string result = string.Empty;
                    // для параметров без имени
                    if (!(cp is INamedObject))
                    {
                        // Entities that are not CZGObject are reported with an empty path.
                        var path = cp is CZGObject ? (cp as CZGObject).GetPath() : string.Empty;
                        result = string.Format(CultureInfo.CurrentCulture,
                            Properties.Resources.ChangedSetting0, path);
                        eventLog.Add(result);
                        continue;
                    }
                    var indexingNamedChangedParameter = cp as INamedObject;
                    var namedChangedParameterPathName = indexingNamedChangedParameter.GetPath();
                    // A multi-line path describes several settings at once. The path, old-value
                    // and new-value strings are split on '\n' and matched by position. For
                    // example, path "A\nB", old "1\n2" and new "3" give the lines (A, 1, 3) and
                    // (B, 2, empty).
                    if (namedChangedParameterPathName.Any(a => a.Equals('\n')))
                    {
                        var pathNameList = namedChangedParameterPathName.Split('\n');
                        var oldValueList = indexingNamedChangedParameter.OldValueString.Split('\n');
                        var valueList = indexingNamedChangedParameter.ValueString.Split('\n');
                        pathNameList.Each(a =>
                        {
                            // IndexOf finds the first equal segment, so a repeated segment name
                            // always gets the values at its first position.
                            var idx = pathNameList.ToList().IndexOf(a);
                            result = string.Format(CultureInfo.CurrentCulture,
                                Properties.Resources.ChangedSetting,
                                a,
                                (idx < 0 || idx >= oldValueList.Length) ? string.Empty : oldValueList[idx],
                                (idx < 0 || idx >= valueList.Length) ? string.Empty : valueList[idx]);
                            eventLog.Add(result);
                        });
                    }
                    else
                    {
                        result = string.Format(CultureInfo.CurrentCulture,
                            Properties.Resources.ChangedSetting,
                            namedChangedParameterPathName,
                            // результат в логе нет пробела, хранится в Old пробел
                            string.IsNullOrEmpty(indexingNamedChangedParameter.OldValueString) ? " " : indexingNamedChangedParameter.OldValueString,
                            indexingNamedChangedParameter.ValueString);
                        eventLog.Add(result);
                    }
                }
            }
            // Empty when no child of the configuration is flagged as changed.
            return eventLog;
        }
    }

}
