/*
 * Holds the list of configuration changes between lzg versions, read once from an XML file
 * embedded in the assembly. The single instance is created on the first access to Instance. Its
 * constructor loads the resource and turns each child element of the root into an
 * LzgConfigChanges, sorted by version. GetCriticalChangesBetweenLZGConfigVersions then takes a
 * slice of that sorted list between two versions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Xml;
using Melrevio.CZGLib.CZG.Version;


namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// Менеджер, содержащий информацию принципиальных различиях между конфигурациями lzg-файлов.
    /// </summary>
    internal sealed class LzgConfigDifferencesManager
    {
        #region Singleton

        private static LzgConfigDifferencesManager m_Instance;
        /// <summary>
        /// Возвращает экземпляр класса
        /// </summary>
        public static LzgConfigDifferencesManager Instance
        {
            get
            {
                // Created on first access and reused on every later access.
                if (m_Instance == null)
                    m_Instance = new LzgConfigDifferencesManager();

                return m_Instance;
            }
        }

        #endregion

        /// <summary>
        /// Получает данные об изменениях между конфигурациями начиная с версии развития LZG 4.0.3.0.
        /// </summary>
        public ReadOnlyCollection<LzgConfigChanges> LzgConfigChangesList { get; private set; }

        private LzgConfigDifferencesManager()
        {
            // загрузить ресурсы lzg-файла
            var xmlDoc = new XmlDocument();
            Assembly execAssembly = Assembly.GetExecutingAssembly();
            // The resource is found by its full manifest name, so renaming or moving the embedded
            // file requires changing this string.
            using (var resFileStr = execAssembly.GetManifestResourceStream("Melrevio.CZGLib.LZG.LzgDifferences.xml"))
            {
                xmlDoc.Load(resFileStr);
            }
            Load(xmlDoc);
        }

        /// <summary>
        /// Получает коллекцию версий, при переходе через которые можно повлиять на внутренние данные в БАВРА.
        /// </summary>
        public IList<LzgConfigChanges> GetCriticalChangesBetweenLZGConfigVersions(CZGVersion srcLzgVersion,
            CZGVersion dstLzgVersion)
        {
            // Equal versions are allowed and give an empty result.
            if (dstLzgVersion < srcLzgVersion)
                throw new ArgumentOutOfRangeException();
            return LzgConfigChangesList.SkipWhile(item => item.LzgVersion <= srcLzgVersion)
                                       .TakeWhile(item => item.LzgVersion <= dstLzgVersion)
                                       .ToArray();
        }

        private void Load(XmlDocument xmlDoc)
        {
            if (xmlDoc == null)
                throw new ArgumentNullException("xmlDoc");
            // A document without a root element leaves LzgConfigChangesList null.
            if (xmlDoc.DocumentElement == null)
                return;                                        

            // Only element children of the root are used, so comments and text under the root are
            // skipped.
            var lzgConfigDifferencesList = xmlDoc.DocumentElement.OfType<XmlElement>()
                                                                 .Select(xmlLzg => new LzgConfigChanges(xmlLzg))
                                                                 .ToList();

            // Sorting here keeps the SkipWhile/TakeWhile range query correct whatever order the
            // entries have in the XML.
            lzgConfigDifferencesList.Sort((lzg1, lzg2) => CZGVersion.Compare(lzg1.LzgVersion, lzg2.LzgVersion));
            LzgConfigChangesList = lzgConfigDifferencesList.AsReadOnly();
        }
    }
}
