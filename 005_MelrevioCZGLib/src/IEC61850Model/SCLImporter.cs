/*
 * Imports an IEC 61850 SCD/SCL file into a CZG2 device configuration, taking the IED whose name
 * matches the configured one. `ImportScd` checks that the device exists and then runs the steps
 * chosen by `SclImportFlags` in a fixed order: incoming GOOSE, connected access points, data sets,
 * outgoing GOOSE control blocks, then reports. Each step checks and re-points imported elements
 * against the current IED and replaces any element at the same path. Afterwards, links in the
 * communication section and in reports are updated. Static state holds the progress text
 * (`dialogMessage`), a result message and the paths of rejected nodes, and every call shares it.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.Properties;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;
using MementoMaster.Classes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Melrevio.CZGLib.IEC61850Model
{
    public static class SCLImporter
    {
        /// <summary>
        /// Set only when the SCL file has no IED with the configured IED's name; reset to empty by
        /// the file-name overload of `ImportScd`.
        /// </summary>
        public static string UserMessage { get; private set; }

        /// <summary>
        /// Collects the paths of data sets, GOOSE control blocks and reports rejected during
        /// verification. It is static, so the list builds up across calls unless the file-name
        /// overload clears it.
        /// </summary>
        public static List<string> NotImportedNodes { get; } = new List<string>();

        /// <summary>
        /// Entry point from a file path: clears `UserMessage` and `NotImportedNodes`, checks the
        /// file and configuration, loads the SCL container and passes it to the container overload.
        /// That overload does not clear the shared state itself.
        /// </summary>
        public static bool ImportScd(string fileName, CzgConfig2 config, SclImportFlags flags)
        {
            UserMessage = string.Empty;
            NotImportedNodes.Clear();
            if (!ScdImportEnabled(fileName, config))
                return false;
            // The progress text is polled through `DialogMessageGetter`. Each import step
            // overwrites it with its own message and then resets it to empty.
            dialogMessage = string.Format(CultureInfo.CurrentUICulture, Resources.SCLImporter_ImportScd_Loading_file, fileName);
            SCLContainer scl = new SCLContainer(fileName);
            return ImportScd(scl, config, flags);
        }

        /// <summary>
        /// True only when the file exists, the configuration has an IED and reports SCL import as
        /// supported, and at least one Ethernet protocol is IEC 61850.
        /// </summary>
        public static bool ScdImportEnabled(string fileName, CzgConfig2 config)
        {
            if (!File.Exists(fileName))
                return false;
            var dc = config?.IEDContainer?.DevContainer;
            if (dc?.IED == null || !config.SCLImportSupported())
                return false;
            // Comparing with `!= true` also rejects the case where `EthernetProtocols` is null,
            // because `Any` then yields null rather than false.
            if (config?.EthernetProtocols?.Any(prt => prt.IsIec61850) != true)
                return false;
            return true;
        }

        /// <summary>
        /// Метод, выполняющий импорт configuration, communication и reports
        /// </summary>
        /// <param name="scl">Файлы для импорта</param>
        /// <param name="config">настройки CZG2</param>
        /// <param name="flags">разделы для импорта</param>
        /// <returns>true - при успешном выполнении импорта настроек</returns>
        public static bool ImportScd(SCLContainer scl, CzgConfig2 config, SclImportFlags flags)
        {
            // 1. Проверяем наличие устройства в конфиге
            var dc = config?.IEDContainer?.DevContainer;
            if (dc?.IED == null || !config.SCLImportSupported())
                return false;
            if (scl?.DevContainer == null)
                return false;
            var iedName = dc.IED.Name;
            // The match is an exact, case-sensitive name comparison. The first IED with that name
            // is used.
            var importIed = scl.DevContainer.IEDs.FirstOrDefault(x => x.Name == iedName);
            if (importIed == null)
            {
                UserMessage = Resources.SCLImporter_NoDeviceInSCD;
                return false;
            }

            // 2. Выполняем импорт контейнеров Communication и Configuration
            bool res = true;
            // `&=` on bool does not short-circuit, so every selected step still runs after an
            // earlier one fails. The result is false if any step failed. Data sets are imported
            // before GOOSE control blocks and reports so that their verification sees the newly
            // added data sets.
            if ((flags & SclImportFlags.GooseIn) != 0)
                res &= ImportGooseIn(scl, config);
            if ((flags & SclImportFlags.ConnectedAP) != 0)
                res &= ImportConnectedAP(scl, config, flags);
            if ((flags & SclImportFlags.DataSets) != 0)
                res &= ImportDataSets(scl, config);
            if ((flags & SclImportFlags.GooseOut) != 0)
                res &= ImportGooseOut(scl, config);
            if ((flags & SclImportFlags.Reports) != 0)
                res &= ImportReports(scl, config);

            // Runs whatever the flags are, so references in GSE entries, physical connections,
            // terminal IP settings and reports are updated after every import.
            UpdateConnectedAP(config?.IEDContainer?.DevContainer);

            // 3. Выполняем перезаписывание контейнера Reports
            UpdateReports(config?.IEDContainer?.DevContainer.IED);
            return res;
        }

        /// <summary>
        /// Метод выполняет проверку и актуализацию ссылок на внешние объекты и объекты внутри контейнера ConnectedAP
        /// </summary>
        /// <param name="scl">файл для импорта</param>
        /// <param name="config">текущий конфиг</param>
        /// <param name="flags">разделы для импорта</param>
        private static bool ImportConnectedAP(SCLContainer scl, CzgConfig2 config, SclImportFlags flags)
        {
            // 1. Проверяем наличие устройства в конфиге
            var devCont = config?.IEDContainer?.DevContainer;
            // Repeats the device and IED-name checks from `ImportScd`, so the method also returns
            // false on its own when the file lacks the IED.
            if (devCont?.IED == null || !config.SCLImportSupported())
                return false;
            if (scl?.DevContainer == null)
                return false;
            var iedName = devCont.IED.Name;
            var importIed = scl.DevContainer.IEDs.FirstOrDefault(x => x.Name == iedName);
            if (importIed == null)
                return false;

            // 2. Определяем Tree Unit'ы для актуализации
            dialogMessage = Resources.SCLImporter_ImportConnectedAP;
            // The access points declared under the imported IED. Only connected access points tied
            // to one of these are carried over.
            IEnumerable<AP> apList = importIed.SubElements.OfType<AP>();
            // Removes unrelated connected access points from the loaded SCL container itself, not
            // from the configuration. Their subnetworks are then left holding only this IED's
            // entries.
            List<BaseElement61850> remove = scl.DevContainer.Communication.GetAllSubElements<ConnectedAP>().Where(x => !apList.Contains(x.Ap)).OfType<BaseElement61850>().ToList();
            remove.ForEach(x => x.Remove());
            // Takes a snapshot of the configuration's existing subnetworks before the new ones are
            // added, so that only the old ones are removed at the end.
            remove = devCont.Communication.GetAllSubElements<SubNetwork>().OfType<BaseElement61850>().ToList();
            // Takes the subnetworks that own the kept connected access points. `Distinct` makes a
            // subnetwork holding several of them get added once.
            var add = scl.DevContainer.Communication.GetAllSubElements<ConnectedAP>()
                .Where(x => apList.Contains(x.Ap)).Select(x => x.Parent).Distinct().ToList();
            add.ForEach(x => devCont.Communication.AddElement(x));
            // If outgoing GOOSE is not being imported, GSE address entries are stripped from the
            // added subnetworks, leaving the GOOSE part of communication untouched.
            if ((flags & SclImportFlags.GooseOut) == 0)
                foreach (var gse in add.SelectMany(x => x.GetAllSubElements<GSE>()).ToList())
                    gse.Remove();
            // Each new connected access point is linked while the old subnetworks are still
            // present. The old ones are removed only in the next step.
            add.SelectMany(x => x.GetAllSubElements<ConnectedAP>()).ToList().ForEach(x => x.LinkByPreviousAPInnerObject());
            remove.ForEach(x => x.Remove());

            // 3. Обнуляем буфер сообщений UI
            dialogMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Re-points communication entries to the objects of the current IED, then writes IP
        /// settings from each connected access point into the matching terminal TCP/IP settings.
        /// </summary>
        private static void UpdateConnectedAP(DevContainer dc)
        {
            if (dc == null)
                return;
            var controls = dc.IED.GetAllSubElements<tControl>();
            var lDevices = dc.IED.GetAllSubElements<LogicalDevice>();
            var gseList = dc.Communication.GetAllSubElements<GSE>();
            foreach (var gse in gseList)
            {
                // The GSE's logical device is replaced by the current IED's device with the same
                // path, or set to null if none matches. A control block not found among the IED's
                // controls is cleared.
                gse.Ld = lDevices.FirstOrDefault(x => x.Path == gse.Ld?.Path);
                if (!controls.Contains(gse.Cb))
                    gse.Cb = null;
            }
            var p_PhysConns = dc.Communication.GetAllSubElements<P_PhysConn>();
            // 1. Обновление P данных
            foreach (var p_PhysConn in p_PhysConns)
            {
                p_PhysConn.LinkExternObjects();
            }
            // 2. Обновление IP настроек устройств
            try
            {
                var aps = dc.Communication.GetAllSubElements<ConnectedAP>();
                // The object list whose entries are cast to `CzgTerminalTcpIpSettings` below,
                // picked by position.
                var terminalSettingsList = dc.Root.GetObjects(21);

                foreach (var ap in aps)
                {
                    // получаем физический порт
                    var pPhyConn = ap.GetAllSubElements<P_PhysConn>().FirstOrDefault();
                    // получаем ip адрес
                    var address = ap.GetAllSubElements<Address>().FirstOrDefault();
                    if (pPhyConn == null || address == null)
                        continue; // если в файле нет IP или физического адреса - ignore
                    // проверяем что в физическом адресе существует Id устройства.
                    var objListWithIds = pPhyConn.GetObjList();
                    // The physical connection's value is looked up among the string forms of its
                    // allowed objects. Its position selects the terminal settings entry: a value
                    // equal to the third item gives index 2 and so the third settings entry.
                    int index = objListWithIds.Select(x => x.ToString()).ToList().IndexOf(pPhyConn.Value);
                    // Skips access points whose value is not in the list or whose index has no
                    // settings entry, so an out-of-range position never reaches `GetObject`.
                    if (index < 0 || index >= terminalSettingsList.Count()) continue;
                    // получаем настройки
                    var terminalSettings = (CzgTerminalTcpIpSettings)terminalSettingsList.GetObject(index, -1);
                    // устанавливаем значения
                    var addrParams = address.GetAllSubElements<P>().ToList();
                    // Address parameter types are compared upper-cased, so "ip" and "IP" both
                    // match. A value that does not parse as an IP address leaves the existing
                    // setting unchanged.
                    var ip = addrParams.FirstOrDefault(x => x.Type.ToUpper() == "IP");
                    if (ip != null)
                        if (IPAddress.TryParse(ip.Value, out var iPAddress))
                            terminalSettings.Address = iPAddress;
                    // The subnet parameter goes to the network mask, and only the first parameter
                    // of each type is used.
                    ip = addrParams.FirstOrDefault(x => x.Type.ToUpper() == "IP-SUBNET");
                    if (ip != null)
                        if (IPAddress.TryParse(ip.Value, out var iPAddress))
                            terminalSettings.NetworkMask = iPAddress;
                    ip = addrParams.FirstOrDefault(x => x.Type.ToUpper() == "IP-GATEWAY");
                    if (ip != null)
                        if (IPAddress.TryParse(ip.Value, out var iPAddress))
                            terminalSettings.GatewayAddress = iPAddress;
                }
            }
            catch (Exception ex)
            {
                // The exception is written to the console and rethrown, so the failure still
                // reaches the caller of `ImportScd`.
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Imports the imported IED's reports: it verifies their data set references against the
        /// current IED and then inserts the accepted reports into it.
        /// </summary>
        private static bool ImportReports(SCLContainer scl, CzgConfig2 config)
        {
            // 1. Проверяем наличие устройства в конфиге
            var devCont = config?.IEDContainer?.DevContainer;
            if (devCont?.IED == null || !config.SCLImportSupported())
                return false;
            if (scl?.DevContainer == null)
                return false;
            var iedName = devCont.IED.Name;
            var importIed = scl.DevContainer.IEDs.FirstOrDefault(x => x.Name == iedName);
            if (importIed == null)
                return false;

            // 2. Получаем репорты из импортируемого файла
            var reports = importIed.GetAllSubElements<Report>();

            // 3. Верифицируем Report'ы
            reports = VerifyReports(devCont.IED, reports);

            // 4. Вставка Report'ов в текущий контейнер
            AddReports(devCont.IED, reports);
            return true;
        }

        /// <summary>
        /// Метод выполняет верификацию импортируемых репортов
        /// </summary>
        /// <param name="ied">текущий IED</param>
        /// <param name="reports">список репортов, которые необходимо верифицировать</param>
        /// <returns>список верифицированных репортов</returns>
        private static List<Report> VerifyReports(IED ied, IEnumerable<Report> reports)
        {
            dialogMessage = Resources.SCLImporter_VerifyReports;
            var verifiedReports = new List<Report>();
            if (ied == null)
                return verifiedReports;
            // 1. Создаем список наборов данных
            IEnumerable<DS> dataSets = ied.GetAllSubElements<DS>();
            foreach (Report report in reports)
            {
                // A report with no data set is accepted. Otherwise its data set must be among the
                // current IED's data sets, which already include those added by the data set step
                // when that step ran.
                if (report.DatSet == null || dataSets.Contains(report.DatSet))
                    verifiedReports.Add(report);
                else
                {
                    NotImportedNodes.Add(report.Path); // набор данных не найден
                }
            }
            dialogMessage = string.Empty;
            return verifiedReports;
        }

        /// <summary>
        /// Метод, выполняющий вставку (изменение) репортов
        /// </summary>
        /// <param name="ied">текущий IED</param>
        /// <param name="reports">список репортов, которые надо вставить (изменить)</param>
        private static void AddReports(IED ied, IEnumerable<Report> reports)
        {
            if (ied == null)
                return;
            dialogMessage = Resources.SCLImporter_AddReports;

            foreach (Report report in reports)
            {
                // Replacement by path: any existing report at the same path is removed first, then
                // the imported report is added under the element at its parent's path.
                BaseElement61850 b = ied.GetElementByPath(report.Path);
                if (b != null)
                {
                    b.Remove();
                }

                BaseElement61850 s = ied.GetElementByPath(report.Parent.Path);
                s.AddElement(report);
            }

            dialogMessage = string.Empty;
        }

        /// <summary>
        /// Метод выполняет актуализацию ссылок на входящие объекты в контейнере Reports
        /// </summary>
        /// <param name="ied">текущий IED</param>
        private static void UpdateReports(IED ied)
        {
            // Clears data set references that do not point to one of the IED's own data sets. This
            // runs after every import, whichever sections were chosen.
            if (ied == null)
                return;
            var dataSets = ied.GetAllSubElements<DS>();
            var reports = ied.GetAllSubElements<Report>();
            foreach (var report in reports)
            {
                if (!dataSets.Contains(report.DatSet))
                    report.DatSet = null;
            }
        }

        private static bool ImportGooseOut(SCLContainer scl, CzgConfig2 config)
        {
            // 1. Проверяем наличие устройства в конфиге
            var devCont = config?.IEDContainer?.DevContainer;
            if (devCont?.IED == null || !config.SCLImportSupported())
                return false;
            if (scl?.DevContainer == null)
                return false;
            var iedName = devCont.IED.Name;
            var importIed = scl.DevContainer.IEDs.FirstOrDefault(x => x.Name == iedName);
            if (importIed == null)
                return false;

            // 2. Получаем контролы из импортируемого файла
            var controls = importIed.GetAllSubElements<LN0>().SelectMany(x => x.GetAllSubElements<GseControl>());

            // 3. Верифицируем Controls
            controls = VerifyGSEControls(devCont.IED, controls);

            // 4. Вставка контролов в текущий контейнер
            AddGSEcontrols(devCont.IED, controls);
            return true;
        }

        /// <summary>
        /// Метод выполняет верификацию импортируемых гусов
        /// </summary>
        /// <param name="ied">текущий IED</param>
        /// <param name="controls">список контролов, которые необходимо верифицировать</param>
        /// <returns>список верифицированных контролов</returns>
        private static List<GseControl> VerifyGSEControls(IED ied, IEnumerable<GseControl> controls)
        {
            dialogMessage = Resources.VerifyGSEControls;
            var verifiedControls = new List<GseControl>();
            if (ied == null)
                return verifiedControls;
            // 1. Создаем список наборов данных
            IEnumerable<DS> dataSets = ied.GetAllSubElements<DS>();
            foreach (var control in controls)
            {
                // Same rule as for reports: no data set, or a data set found in the current IED,
                // is accepted. Otherwise the control block's path is recorded as not imported.
                if (control.DatSet == null || dataSets.Contains(control.DatSet))
                    verifiedControls.Add(control);
                else
                {
                    NotImportedNodes.Add(control.Path); // набор данных не найден
                }
            }
            dialogMessage = string.Empty;
            return verifiedControls;
        }

        /// <summary>
        /// Метод, выполняющий вставку (изменение) блоков управления
        /// </summary>
        /// <param name="ied">текущий IED</param>
        /// <param name="controls">список блоков управления, которые надо вставить (изменить)</param>
        private static void AddGSEcontrols(IED ied, IEnumerable<GseControl> controls)
        {
            if (ied == null)
                return;
            dialogMessage = Resources.SCLImporter_AddReports;

            foreach (var control in controls)
            {
                // An existing control block at the same path is removed, then the imported one is
                // inserted under the element matching its parent's path.
                BaseElement61850 b = ied.GetElementByPath(control.Path);
                if (b != null)
                {
                    b.Remove();
                }
                BaseElement61850 s = ied.GetElementByPath(control.Parent.Path);
                s.AddElement(control);
            }

            dialogMessage = string.Empty;
        }

        private static bool ImportDataSets(SCLContainer scl, CzgConfig2 config)
        {
            // 1. Проверяем наличие устройства в конфиге
            var devCont = config?.IEDContainer?.DevContainer;
            if (devCont?.IED == null || !config.SCLImportSupported())
                return false;
            if (scl?.DevContainer == null)
                return false;
            var iedName = devCont.IED.Name;
            var importIed = scl.DevContainer.IEDs.FirstOrDefault(x => x.Name == iedName);
            if (importIed == null)
                return false;

            // 2. Получаем DataSets из импортируемого файла
            var dataSets = importIed.GetAllSubElements<DS>();

            // 3. Верифицируем DatSet'ы
            dataSets = VerifyDS(devCont?.IED, dataSets);

            // 4. Вставка DataSet'ов в текущий контейнер
            AddDSs(devCont.IED, dataSets);

            // 5. Определение структуры импортированных DataSet'ов
            foreach (DS dataSets1 in dataSets)
            {
                // Sets the structure type from the kinds of nodes the FCDAs point to. Custom is
                // the default when the members are mixed. For example, three attribute FCDAs, one
                // of them a timestamp, give `ValueQualityTime`. Since `All` is true on an empty
                // list, a data set with no FCDAs becomes `DataObject`.
                dataSets1.StructTypeParam.Value = DataSetStructType.Custom;
                var lst = dataSets1.GetAllSubElements<FCDA>();
                // The checks run in order: all data objects or SDIs first, then all attributes,
                // where a timestamp wins over a quality.
                if (lst.All(x => x.Node is DO || x.Node is SDI))
                    dataSets1.StructTypeParam.Value = DataSetStructType.DataObject;
                else if (lst.All(x => x.Node is Attribute61850))
                {
                    if (lst.Any(x => x.Node is AttributeTimeStamp))
                        dataSets1.StructTypeParam.Value = DataSetStructType.ValueQualityTime;
                    else if (lst.Any(x => x.Node is AttributeQuality))
                        dataSets1.StructTypeParam.Value = DataSetStructType.ValueQuality;
                    else
                        dataSets1.StructTypeParam.Value = DataSetStructType.Value;
                }
            }
            return true;
        }

        /// <summary>
        /// Метод выполняет верификацию импортируемых датасетов
        /// </summary>
        /// <param name="ied">текущий IED</param>
        /// <param name="dataSets">список датасетов, которые необходимо верифицировать</param>
        /// <returns>список верифицированных датасетов</returns>
        private static List<DS> VerifyDS(IED ied, IEnumerable<DS> dataSets)
        {
            dialogMessage = Resources.SCLImporter_VerifyDS;
            var verifiedDatSets = new List<DS>();
            if (ied == null)
                return verifiedDatSets;
            foreach (DS ds in dataSets)
            {
                bool acceptDS = true;
                // Every FCDA node path must exist somewhere in the current IED. The first missing
                // path rejects the whole data set, and its path is recorded once.
                foreach (var fcda in ds.FcdaList)
                {
                    var fullPath = fcda.Node.Path;
                    // ищем путь к текущему FCDA элементу
                    if (ied.GetAllSubElements().FirstOrDefault(x => x.Path == fullPath) == null)
                    {
                        // если путь не был найден - отвергаем весь DS
                        acceptDS = false;
                        NotImportedNodes.Add(ds.Path);
                        break;
                    }
                }
                if (acceptDS)
                    verifiedDatSets.Add(ds);
            }
            dialogMessage = string.Empty;
            return verifiedDatSets;
        }

        /// <summary>
        /// Метод, выполняющий вставку (изменение) большого объема данных DS
        /// </summary>
        /// <param name="ied">текущий IED</param>
        /// <param name="dataSets">список DS</param>
        private static void AddDSs(IED ied, IEnumerable<DS> dataSets)
        {
            if (ied == null)
                return;
            dialogMessage = Resources.ImportDataSets;

            // 1. Вставка импортируемых DataSets
            foreach (DS dataSet in dataSets)
            {
                // If a data set already exists at this path, the new one goes under that element's
                // parent. Otherwise the parent is looked up by the imported parent's path. The old
                // element is then removed and the imported data set added.
                BaseElement61850 obj = ied.GetElementByPath(dataSet.Path);
                BaseElement61850 parent = obj?.Parent;
                if (parent == null)
                {
                    parent = ied.GetElementByPath(dataSet.Parent.Path);
                }
                obj?.Remove();
                parent.AddElement(dataSet);

                // Each FCDA is re-pointed from the imported file's node to the current IED's
                // element with the same path. Verification has already ensured such an element
                // exists.
                foreach (FCDA fcda in dataSet.FcdaList)
                {
                    var path = fcda.Node.Path;
                    var baseElement61850 = ied.GetAllSubElements().FirstOrDefault(x => x.Path == path);
                    fcda.Node = baseElement61850;
                }
            }
            dialogMessage = string.Empty;
        }

        /// <summary>
        /// Метод возвращает информацию о ходе исполнения
        /// </summary>
        /// <returns>строка с информацией</returns>
        public static string DialogMessageGetter()
        {
            // Returns the current progress text, which is empty between steps.
            return dialogMessage;
        }

        private static string dialogMessage = string.Empty;


        /// <summary>
        /// Метод выполняет импорт входящих гусов
        /// </summary>
        /// <param name="config">текущий конфиг</param>
        /// <param name="scl">файл для импорта</param>
        /// <returns>true - при успешном выполнении импорта</returns>
        private static bool ImportGooseIn(SCLContainer scl, CzgConfig2 config)
        {
            // 1. Проверяем наличие устройства в конфиге
            var devCont = config?.IEDContainer?.DevContainer;
            if (devCont?.IED == null || !config.SCLImportSupported())
                return false;
            if (scl?.DevContainer == null)
                return false;
            var iedName = devCont.IED.Name;
            var importIed = scl.DevContainer.IEDs.FirstOrDefault(x => x.Name == iedName);
            if (importIed == null)
                return false;

            dialogMessage = Resources.SCLImporter_ImportGooseIn;

            //3. Находим все качественные ссылки, полученные из файла
            var extRefs = importIed.GetAllSubElements<ExtRef>().Where(x => x.ServiceType == ServiceType.GOOSE);

            //4. создаем объект, в котором будут сгруппированы все коннектЕды блоков управления
            IEnumerable<ConnectedAP> cAps = scl.DevContainer.Communication.GetAllSubElements<ConnectedAP>();
            List<GSE> gseList = new List<GSE>(); // (1 GSE) = (1 блок управления)
            List<ExtRef> refList = new List<ExtRef>();
            // Duplicates are dropped using `ExtRef.Equals`. The first occurrence is kept, and the
            // original order is preserved.
            foreach (ExtRef extRef in extRefs)
            {
                if (refList.Any(x => x.Equals(extRef)))
                    continue;
                refList.Add(extRef);
            }

            //5. Сортируем входящие качественные ссылки по блокам управления
            var gooseExtRefs = new List<List<ExtRef>>();
            refList.ForEach(x =>
            {
                // A reference joins a group when any member has the same source IED and control
                // block name and the same source logical device. That device is `SrcLdInst` when
                // it is non-empty, otherwise `LdInst`. For example, two references from IED "X"
                // with control block "cb1", both with an empty `SrcLdInst` and `LdInst` "LD1",
                // fall into one group.
                var group = gooseExtRefs.FirstOrDefault(g => g.Any(eRef => eRef.IedName == x.IedName && eRef.SrcLnCbName == x.SrcLnCbName && ((eRef.SrcLdInst != string.Empty && eRef.SrcLdInst == x.SrcLdInst) || (eRef.SrcLdInst == string.Empty && eRef.LdInst == x.LdInst))));
                if (group == null)
                    gooseExtRefs.Add(new List<ExtRef> { x });
                else
                    group.Add(x);
            });

            var lnList = devCont.IED.GetAllSubElements<AnyLN>();
            // Each group stands for one source control block and produces at most one incoming
            // GOOSE packet.
            gooseExtRefs.ForEach(group =>
            {
                var extRef = group.First();
                // The source is found by the connected access point whose connected IED has the
                // group's IED name. Without one, the group yields no packet.
                var importConnectedAP = cAps.FirstOrDefault(x => x.ConnectedIed?.Name == extRef.IedName);
                if (importConnectedAP == null)
                    return;

                // `&&` binds tighter than `||`, so the logical device test is either "`SrcLdInst`
                // given and equal to the GSE's LD instance" or "`SrcLdInst` empty and `LdInst`
                // equal". The control block name must match in both cases.
                GSE gse = importConnectedAP.GetAllSubElements<GSE>().FirstOrDefault(x =>
                    (extRef.SrcLdInst != string.Empty && x.Ld?.Inst == extRef.SrcLdInst || extRef.SrcLdInst == string.Empty && x.Ld?.Inst == extRef.LdInst)
                    && x.Cb?.Name == extRef.SrcLnCbName);
                IEnumerable<P> pList = gse?.GetAllSubElements<P>();
                // A group with no matching GSE produces no packet and no entries.
                if (pList == null || gseList.Contains(gse))
                    return;

                // The packet is added to the incoming GOOSE settings before it is filled, so it
                // stays in the configuration even if the data set step below returns early.
                var goosePacket = new InGoosePacketSettings(config.Iec61850Settings.InGooseSettings, config) { VLanEnabled = true };
                config.Iec61850Settings.InGooseSettings.PacketSettings.Add(goosePacket);

                GseControl cb = gse.Cb as GseControl;
                goosePacket.ControlBlockName = cb?.Name ?? string.Empty;
                // A missing control block gives configuration version 0. `Convert.ToInt32` throws
                // an `OverflowException` for a `ConfRev` above `int.MaxValue`.
                goosePacket.GooseConfigurationVersion = Convert.ToInt32(cb?.ConfRev ?? 0u);
                goosePacket.DataSetName = cb?.DataSetName ?? string.Empty;
                goosePacket.GooseId = cb?.AppId ?? string.Empty;

                foreach (var p in pList)
                {
                    switch (p.Type)
                    {
                        case "APPID":
                            // APPID and VLAN-ID are both parsed as hex, so
                            // VLAN-ID "00A" gives 10. Any value that fails to parse becomes 0. P
                            // types are matched case-sensitively.
                            goosePacket.ApplicationId = int.TryParse(p.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int xAppId) ? xAppId : 0;
                            break;
                        case "VLAN-ID":
                            goosePacket.VLanID = int.TryParse(p.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int xVlanID) ? xVlanID : 0;
                            break;
                        case "MAC-Address":
                            goosePacket.MulticastMacAddress = p.Value;
                            break;
                        case "VLAN-PRIORITY":
                            // Unlike APPID and VLAN-ID, the priority is parsed as a decimal
                            // integer with the current culture.
                            goosePacket.VLanPriority = int.TryParse(p.Value, out int xVlanPriority) ? xVlanPriority : 0;
                            break;
                    }
                }

                // Without a control block data set, the packet keeps only its header settings and
                // gets no data entries.
                if (cb?.DatSet == null) return;

                // One data entry per FCDA, in data set order, so each entry's position matches its
                // member position in the GOOSE data set.
                cb.DatSet.FcdaList.ForEach(fcda =>
                {
                    var nodePath = fcda.Node?.Path ?? string.Empty;
                    // The captured `extRef` is reassigned to the group's reference whose
                    // `ExtRefPath` equals this FCDA's node path.
                    extRef = group.FirstOrDefault(x => x.ExtRefPath == nodePath);
                    if (extRef == null)
                    {
                        // An FCDA with no subscribing reference still gets an entry of type none,
                        // which keeps later entries at their correct positions.
                        goosePacket.DataEntries.Add(new InGoosePacketDataEntry(goosePacket) { DataType = InGoosePacketDataEntryType.none });
                        return;
                    }
                    var dataEntry = new InGoosePacketDataEntry(goosePacket);
                    // A single attribute maps by its basic type. For example, `INT32U` becomes int
                    // and `FLOAT64` becomes float. Any type not listed keeps the `DataType` the
                    // entry was constructed with.
                    if (fcda.Node is Attribute61850 attribute)
                    {
                        switch (attribute.bType)
                        {
                            case BType.Dbpos:
                                dataEntry.DataType = InGoosePacketDataEntryType.bitstring2;
                                break;
                            case BType.BOOLEAN:
                                dataEntry.DataType = InGoosePacketDataEntryType.@bool;
                                break;
                            case BType.FLOAT32:
                            case BType.FLOAT64:
                                dataEntry.DataType = InGoosePacketDataEntryType.@float;
                                break;
                            case BType.INT16:
                            case BType.INT24:
                            case BType.INT32:
                            case BType.INT64:
                            case BType.INT128:
                            case BType.INT16U:
                            case BType.INT24U:
                            case BType.INT32U:
                                dataEntry.DataType = InGoosePacketDataEntryType.@int;
                                break;
                            case BType.Quality:
                                dataEntry.DataType = InGoosePacketDataEntryType.quality;
                                break;
                            case BType.Timestamp:
                                dataEntry.DataType = InGoosePacketDataEntryType.timestamp;
                                break;
                        }
                    }
                    else
                    {
                        // For a data object, the first attribute with the FCDA's functional
                        // constraint decides the type: a Dbpos attribute gives dps and a BOOLEAN
                        // gives sps. Any other type, or none found, leaves the default.
                        Attribute61850 attr = fcda.Node.GetAllSubElements<Attribute61850>().FirstOrDefault(x => x.Fc == fcda.Fc);
                        switch (attr?.bType)
                        {
                            case BType.Dbpos:
                                dataEntry.DataType = InGoosePacketDataEntryType.dps;
                                break;
                            case BType.BOOLEAN:
                                dataEntry.DataType = InGoosePacketDataEntryType.sps;
                                break;
                        }
                    }

                    // The external reference on the entry receives a copy of the matched
                    // `ExtRef`'s fields, with the service type and pServT stored as strings.
                    CzgExternalReference er = dataEntry.ExternalReference;
                    er.ServiceType = extRef.ServiceType.ToString();
                    er.SrcCBName = extRef.SrcLnCbName;
                    er.PServT = extRef.pServT.ToString();
                    er.PDo = extRef.pDO;
                    er.Desc = extRef.Desc;
                    er.IedName = extRef.IedName;
                    er.LdInst = extRef.LdInst;
                    er.Prefix = extRef.Prefix;
                    er.LnClass = extRef.LnClass;
                    er.LnInst = extRef.LnInst;
                    er.DoName = extRef.DoName;
                    er.DaName = extRef.DaName;
                    er.IntAddr = extRef.IntAddr;
                    goosePacket.DataEntries.Add(dataEntry);
                    // Lists the distinct paths of the logical nodes holding the group's
                    // references, keeping only those that exist in the current IED. The whole
                    // group is used, so every entry in the packet gets the same list.
                    var s = group.Select(x =>
                        {
                            var lnPath = x.GetParent<AnyLN>()?.Path ?? string.Empty;
                            if (string.IsNullOrEmpty(lnPath) || lnList.All(ln => ln.Path != lnPath))
                                return string.Empty;
                            return lnPath;
                        })
                        .Distinct()
                        .Where(x => !string.IsNullOrEmpty(x))
                        .ToList();
                    er.SetExtRefs(s);
                });
            });

            dialogMessage = string.Empty;
            return true;
        }
    }
}
