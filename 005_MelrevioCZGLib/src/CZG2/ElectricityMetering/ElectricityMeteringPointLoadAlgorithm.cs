/*
 * Loads electricity metering points in two stages. First, CreateElements uses the element count
 * from the section to make that many points through AddNew. Then each point's name, protect,
 * integration time and tariff flag are read from numbered parameters 0 to 4, in the order the save
 * algorithm writes them. After that, category and calendar data come from a separate file whose
 * name the project holds: from inside an archive when the configuration file name ends with "arh",
 * or otherwise from that file next to the configuration file.
 */
using System.IO;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.ElectricityMetering
{
    class ElectricityMeteringPointLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<ElectricityMeteringPointList, ElectricityMeteringPoint>
    {

        protected override void CreateElements(IETALSectionReader componentReader, ElectricityMeteringPointList component)
        {
            // AddNew throws when the configuration has no electricity metering protect, so
            // protects have to be loaded before this component.
            component.AddNew(componentReader.GetElementsCount());
        }

        protected override void LoadElementData(IETALElementReader elementReader, ElectricityMeteringPoint element)
        {
            var config = element.GetOwner<CzgConfig2>();
            if (config == null) throw new System.ArgumentNullException(nameof(config));

            element.Name = elementReader.ParameterAsString(0);
            // Parameter 1 fills both En and Es, because the save algorithm writes no Spanish text.
            element.Name_Param.En = element.Name_Param.Es = elementReader.ParameterAsString(1);
            // Parameter 2 is a protect Index; if no protect has that Index, an
            // ArgumentNullException is thrown.
            element.Protect = config.ProtectList.FirstOrDefault(p => p.Index == elementReader.ParameterAsInt(2)) ??
                              throw new System.ArgumentNullException();
            element.IntegrationTime = elementReader.ParameterAsInt(3);
            element.TariffAccounting = elementReader.ParameterAsBool(4);
        }
        /// <summary>
        /// Loads the categories and years data from the additional metering file.
        /// </summary>
        protected override void LoadElementsFromAdditionalComponents(IETALReader czgLoader, ElectricityMeteringPointList component)
        {
            base.LoadElementsFromAdditionalComponents(czgLoader, component);
            
            var empFileName = component.Owner.Project.ElectricityMeteringFileName;
            var czgFileName = component.Owner.FileName;

            // The path is empty when either name is missing; File.Exists then returns false and
            // nothing extra is loaded.
            var path = !string.IsNullOrEmpty(czgFileName) && !string.IsNullOrEmpty(empFileName) 
                ? Path.Combine(Path.GetDirectoryName(czgFileName), empFileName) 
                : string.Empty;

            // The archive is read only when it exists and contains the metering file. Otherwise,
            // as with a missing side file, the points keep only the data from the element section.
            if (!string.IsNullOrEmpty(czgFileName) && czgFileName.EndsWith("arh"))
            {
                if (File.Exists(czgFileName) && ArhFile.ArhContainsFiles(czgFileName, empFileName))
                    using (var arhFile = new ArhFile(czgFileName, ArhVersion.None))
                    {
                        component.Owner.ElectricityMeteringPointList.Load(
                            File.ReadAllText(arhFile.GetFullFileName(empFileName)));
                    }
            }
            else
                if (File.Exists(path))
                    component.Load(File.ReadAllText(path));
        }
    }
}
