/*
 * Holds the project part of a configuration: the flex, executable and scheme logic file names, the
 * DZG program file, a few legacy values, model and metering file names, and a hard-logic edit flag
 * with its counter. Changing any of the three logic file names raises LogicFileNameChanged, with
 * the owner as sender, and only when the stored value actually differs. When no scheme file name
 * is stored, one is derived from the executable file name. Two internal algorithm classes read and
 * write the project to the ETAL data. They decide which legacy fields to touch by comparing the
 * owner's CZG version to fixed thresholds.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Проект
    /// </summary>
    [Serializable]
    public class CZGProject : CZGComponent
    {
        /// <summary>
        /// Имя компонента для поиска управляющей структуры в сведениях ЭТАЛ
        /// </summary>
        public const string _ComponentName = "Project";
        /// <summary>
        /// Суффикс имени файла xml с флекс программой, откладываемый до имени основного xml
        /// </summary>
        public const string FlexFileNameEnding = "_flex.xml";
        /// <summary>
        /// Суффикс имени файла xml со схемой, откладываемый до имени основного xml
        /// </summary>
        public const string SchemeFileNameEnding = "_scheme.xml";
        /// <summary>
        /// Суффикс имени файла xml со схемой медленной логики, откладываемый до имени основного xml
        /// </summary>
        public const string SlowLogicFileNameEnding = "_scheme.xml";

        /// <summary>
        /// Имя компонента
        /// </summary>
        public override string ComponentName
        {
            // Name under which this component's section is found in the ETAL data.
            get { return _ComponentName; }
        }

        /// <summary>
        /// Флекс-программа
        /// </summary>
        public ICzgParameter<string> FlexLogicFileName_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Выполняемый код
        /// </summary>
        public ICzgParameter<string> LogicFileName_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Коммутационная модель
        /// </summary>
        public ICzgParameter<string> LogicSchemeFileName_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Файл с программой на языке ДЗГ
        /// </summary>
        public ICzgParameter<string> DZGFileName_Param
        {
            get;
            private set;
        }

        public ICzgParameter<string> FileName8Log_Param
        {
            get;
            private set;
        }

        public ICzgParameter<int> MainDSPwADC_Param
        {
            get;
            private set;
        }

        public ICzgParameter<bool> EditHardLogic_Param
        {
            get;
            private set;
        }

        public ICzgParameter<int> EditHardLogicCounter_Param
        {
            get;
            private set;
        }

        public ICzgParameter<string> Iec61850ModelFileName_Param
        {
            get;
            private set;
        }

        public ICzgParameter<string> ElectricityMeteringFileName_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Модель логических файлов
        /// </summary>
        public LogicFileModel LogicFile
        {
            // Builds a new model on every read, so it is a snapshot: later changes to the project
            // do not reach a model already returned. The scheme name comes through
            // LogicSchemeFileName, so the model holds the derived name when none is stored.
            get { return new LogicFileModel { FlexFileName = FlexLogicFileName, HardFileName = LogicFileName, SchemeFileName = LogicSchemeFileName }; }
        }

        /// <summary>
        /// Модель логических файлов для медленной логики
        /// </summary>
        public LogicFileModel SlowLogicFileModel
        {
            // Only the scheme name is filled, taken from Features; the flex and hard names stay
            // unset.
            get => new LogicFileModel { SchemeFileName = Features.SlowLogicXmlFile };
        }

        /// <summary>
        /// Файл выполняемого кода
        /// </summary>
        public string LogicFileName
        {
            get { return this.GetCzgParameterValue(LogicFileName_Param); }
            set
            {
                // The check is against the stored parameter value, so assigning the same name
                // again neither writes nor raises LogicFileNameChanged.
                if (LogicFileName_Param.Value != value)
                {
                    this.SetCzgParameterValue(LogicFileName_Param, value);

                    OnLogicFileNameChanged();
                }
            }
        }

        /// <summary>
        /// Файл коммутационной модели
        /// </summary>
        public string SlowLogicSchemeFileName
        {
            get => Features.SlowLogicXmlFile;
        }

        public string LogicSchemeFileName
        {
            // An empty or null stored value yields the logic file name without directory or
            // extension plus "_scheme.xml". For example, "main.hex" gives "main_scheme.xml", and
            // an empty logic file name gives just "_scheme.xml".
            get { return !string.IsNullOrEmpty(this.GetCzgParameterValue(LogicSchemeFileName_Param)) ? this.GetCzgParameterValue(LogicSchemeFileName_Param) : Path.GetFileNameWithoutExtension(LogicFileName) + "_scheme.xml"; }
            set
            {
                // The check uses the stored value, not the derived one. Explicitly assigning the
                // derived name therefore stores it and raises the event, while assigning an empty
                // string brings the fallback back.
                if (LogicSchemeFileName_Param.Value != value)
                {
                    this.SetCzgParameterValue(LogicSchemeFileName_Param, value);

                    OnLogicFileNameChanged();
                }
            }
        }

        public string FlexLogicFileName
        {
            get { return this.GetCzgParameterValue(FlexLogicFileName_Param); }
            set
            {
                // Same rule as the other logic file names: no write and no event unless the stored
                // value differs.
                if (FlexLogicFileName_Param.Value != value)
                {
                    this.SetCzgParameterValue(FlexLogicFileName_Param, value);

                    OnLogicFileNameChanged();
                }
            }
        }

        /// <summary>
        /// Файл с программой на языке ДЗГ
        /// </summary>
        public string DZGFileName
        {
            get { return this.GetCzgParameterValue(DZGFileName_Param); }
            set { this.SetCzgParameterValue(DZGFileName_Param, value); }
        }

        public string FileName8Log
        {
            get { return FileName8Log_Param.Value; }
            set { this.SetCzgParameterValue(FileName8Log_Param, value); }
        }

        public string Iec61850ModelFileName
        {
            get { return Iec61850ModelFileName_Param.Value; }
            set { this.SetCzgParameterValue(Iec61850ModelFileName_Param, value); }
        }
        
        public string ElectricityMeteringFileName
        {
            get => this.GetCzgParameterValue(ElectricityMeteringFileName_Param);
            set => this.SetCzgParameterValue(ElectricityMeteringFileName_Param, value);
        }

        public int MainDSPwADC
        {
            get { return this.GetCzgParameterValue(MainDSPwADC_Param); }
            set { this.SetCzgParameterValue(MainDSPwADC_Param, value); }
        }

        public bool EditHardLogic
        {
            get { return this.GetCzgParameterValue(EditHardLogic_Param); }
            set { this.SetCzgParameterValue(EditHardLogic_Param, value); }
        }

        public int EditHardLogicCounter
        {
            get { return this.GetCzgParameterValue(EditHardLogicCounter_Param); }
            set { this.SetCzgParameterValue(EditHardLogicCounter_Param, value); }
        }

        public void IncrementEditHardLogicCouner()
        {
            if (CzgConfig.CzgVersion >= (Version.CZGVersion)"4.5.0.7" && EditHardLogic)
                EditHardLogicCounter++;
        }

        /// <summary>
        /// Событие изменения имени файла выполняемого кода
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgEventArgs> LogicFileNameChanged;

        /// <summary>
        /// Возбуждает событие изменения имени файла выполняемого кода
        /// </summary>
        protected virtual void OnLogicFileNameChanged()
        {
            // The field attribute keeps handlers out of serialization, so after deserialization
            // the event has no handlers until they subscribe again. The sender passed is Owner,
            // not this project.
            if (LogicFileNameChanged != null)
            {
                LogicFileNameChanged(Owner, new CzgEventArgs());
            }
        }

        /// <summary>
        /// Конструктор проекта
        /// </summary>
        /// <param name="owner">Объект, который владеет проектом</param>
        public CZGProject(CzgConfigBase owner) : base(owner)
        {
            // All file names start empty, and the numbers and the flag start at zero or false, so
            // LogicSchemeFileName initially derives its value.
            FlexLogicFileName_Param = CreateCzgParameter(string.Empty);
            LogicFileName_Param = CreateCzgParameter(string.Empty);
            LogicSchemeFileName_Param = CreateCzgParameter(string.Empty);
            DZGFileName_Param = CreateCzgParameter(string.Empty);
            FileName8Log_Param = CreateCzgParameter(string.Empty);
            MainDSPwADC_Param = CreateCzgParameter<int>();
            EditHardLogic_Param = CreateCzgParameter(false);
            EditHardLogicCounter_Param = CreateCzgParameter<int>();
            Iec61850ModelFileName_Param = CreateCzgParameter(string.Empty);
            ElectricityMeteringFileName_Param = CreateCzgParameter(string.Empty);

        }
    }

    /// <summary>
    /// Реализует алгоритм загрузки проекта из 
    /// </summary>
    class CZGProjectLoadAlgorithm : CzgComponentLoadAlgorithmBase<CZGProject, CzgConfigBase>
    {
        /// <summary>
        /// Reads the project values from the ETAL section named componentName; which values are
        /// read depends on the owner's CZG version.
        /// </summary>
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CZGProject component)
        {
            var project = component;
            // считываются параметры проекта

            var currentVersion = project.Owner.CzgVersion;

            if (currentVersion < (Version.CZGVersion)"4.0.3.0")
            {
                project.DZGFileName = czgLoader.ReadElementParameterAsString(componentName, "FileNameDat", 0, string.Empty);
            }
            // Read for every version and assigned through the property, so LogicFileNameChanged
            // fires when the loaded name differs from the current one.
            project.LogicFileName = czgLoader.ReadElementParameterAsString(componentName, "FileNameLog", 0, string.Empty);

            if (currentVersion < (Version.CZGVersion)"4.0.2.0")
            {
                // Оставлено для совместимости 
                var FileName8Log = czgLoader.ReadElementParameterAsString(componentName, "FileName8Log", 0, string.Empty);
                project.FileName8Log = FileName8Log;
            }

            if (currentVersion <= (Version.CZGVersion)"4.0.0.2")
            {
                // Оставлено для совместимости
                var MainDSPwADC = czgLoader.ReadElementParameterAsInt(componentName, "MainDSPwADC", 0, 0);
                project.MainDSPwADC = MainDSPwADC;
            }
        }
    }

    class CZGProjectSaveAlgorithm : CzgComponentSaveAlgorithm<CZGProject>
    {
        /// <summary>
        /// Opens a component part and writes the project values into it. It uses the same version
        /// thresholds as loading, so the legacy fields written for a version are the ones loading
        /// reads for it.
        /// </summary>
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGProject czgComponent)
        {
            var writer = componentWriter.DocumentWriter;
            var componentName = componentWriter.SectionName;
            var project = czgComponent;

            writer.NewComponentPart(componentName);

            if (project.Owner.CzgVersion < (Version.CZGVersion)"4.0.3.0")
            {
                writer.WriteElementParameter(componentName, "FileNameDat", 0, project.DZGFileName);
            }

            if (project.Owner.CzgVersion < (Version.CZGVersion)"4.0.2.0")
            {
                writer.WriteElementParameter(componentName, "FileName8Log", 0, project.FileName8Log);
            }
            // FileNameLog is written for every version, after any legacy file-name fields.
            writer.WriteElementParameter(componentName, "FileNameLog", 0, project.LogicFileName);

            // For the oldest versions, MainDSPwADC goes into a second component part opened after
            // the file names.
            if (project.Owner.CzgVersion <= (Version.CZGVersion)"4.0.0.2")
            {
                // Оставлено для совместимости

                writer.NewComponentPart(componentName);
                writer.WriteElementParameter(componentName, "MainDSPwADC", 0, project.MainDSPwADC);
            }
        }
    }
}
