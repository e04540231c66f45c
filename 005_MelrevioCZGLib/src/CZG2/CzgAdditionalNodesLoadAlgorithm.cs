namespace Melrevio.CZGLib.CZG2
{
    using System.IO;

    using Melrevio.CZGLib.CZGFileIO;
    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.LIB61850;

    /// <summary>
    /// Loads the additional IEC 61850 logical nodes from the model file named in the project.
    /// </summary>
    internal class CzgAdditionalNodesLoadAlgorithm: CzgComponentLoadAlgorithm2<Iec61850LNodeList>
    {
        /// <summary>Загружает данные компонента <paramref name="component"/> из файла, используя их
        ///     механизмы и предоставляемый в них функционал. Файл обозначается <paramref name="czgLoader"/>.
        /// </summary>
        /// <param name="czgLoader">Загрузчик данных, являющийся оболочкой для файла данных РЗА</param>
        /// <param name="componentName">Имя загружаемого компонента</param>
        /// <param name="component">Компонент, данные которого необходимо загрузить</param>
        protected override void LoadComponentData(
            IETALReader czgLoader,
            string componentName,
            Iec61850LNodeList component)
        {
            var modelFileName = component.Owner.Project.Iec61850ModelFileName;
            var czgFileName = component.Owner.FileName;
            // The model path is resolved next to the configuration file. It is empty when either
            // name is missing, so File.Exists later returns false.
            var modelFilePathName = string.IsNullOrEmpty(czgFileName) || string.IsNullOrEmpty(modelFileName)
                ? string.Empty
                : Path.Combine(Path.GetDirectoryName(czgFileName), modelFileName);
            // For an archive file the model is read from inside the archive, and only when the
            // archive exists and contains the model file.
            if (!string.IsNullOrEmpty(czgFileName) && czgFileName.EndsWith("arh"))
            {
                if (File.Exists(czgFileName) && ArhFile.ArhContainsFiles(czgFileName, modelFileName))
                {
                    using (var file = new ArhFile(czgFileName, ArhVersion.None))
                    {
                        component.Owner.Iec61850Settings.AdditionalNodes
                                 .Load(File.ReadAllText(file.GetFullFileName(modelFileName)));
                    }
                }
            }
            else if (File.Exists(modelFilePathName))
            {
                component.Owner.Iec61850Settings.AdditionalNodes.Load(File.ReadAllText(modelFilePathName));
            }
        }
    }
}
