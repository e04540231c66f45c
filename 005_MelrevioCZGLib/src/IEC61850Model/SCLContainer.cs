using MementoMaster.Classes;
using System.IO;
using IEC61850.Cid;

namespace Melrevio.CZGLib.IEC61850Model
{
    /// <summary>
    /// Класс-обертка, реализующий версионность и невалидируемость данных по аналогии с классами,
    /// описанными в пространстве Legacy MementoMaster.Types
    /// Данный класс содержит в себе проект конфигурации МЭК61850, загруженный из файла
    /// </summary>
    public class SCLContainer : Root
    {
        /// <summary>
        /// Загруженный из файла проект конфигурации МЭК61850
        /// </summary>
        public IEC61850TreeModel.Classes.IEC61850Project.DevContainer DevContainer { get; protected set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public SCLContainer(string fileName = "") : base("")
        {
            IEC61850TreeModel.Classes.IEC61850Project.Lib61850.Library = IEDContainer.Library;
            // An empty or missing file name yields null, so the container falls back to a new
            // minimal project named IED instead of failing.
            DevContainer = LoadDevContainerFromFile(fileName);                 //загрузка файла icd
            if (DevContainer == null) DevContainer = CreateDevContainer("IED"); //создание icd
            // IEDs produced by the converter get the same library assigned here, because the
            // static assignment above does not reach them; an IED left without it would not share
            // the device library.
            foreach (var ied in DevContainer.IEDs)
                ied.Library = IEDContainer.Library;
            // Registration must come before AcceptChanges and Snapshot, so the loaded project
            // becomes the unmodified baseline and the first snapshot rather than a pending change.
            base.RegisterSubParticle(DevContainer);
            AcceptChanges();
            Snapshot("");
        }


        /// <summary>
        /// Загружает проект из файла
        /// </summary>
        /// <param name="fileName">Имя загружаемого файла</param>
        /// <returns></returns>
        public static SCLContainer LoadFromFile(string fileName)
        {
            // A missing file returns null here, whereas the constructor would quietly build an
            // empty project.
            if (!File.Exists(fileName)) return null;        //если файла нет, то выход 
            SCLContainer container = new SCLContainer(fileName);
            return container;
        }


        /// <summary>
        /// Загружает конфигурационный файл с именем fn и возвращает DevContainer, содержащий сконвертированный CID
        /// </summary>
        /// <param name="fn">Имя загружаемого файла</param>
        /// <returns></returns>
        protected IEC61850TreeModel.Classes.IEC61850Project.DevContainer LoadDevContainerFromFile(string fn)
        {
            if (!File.Exists(fn)) return null;      //если файла нет, то выход

            Cid cid = new Cid(fn);                  //загрузка файла icd

            //конвертация SCL-XML --> IEC61850TreeModel
            IEC61850TreeModel.Classes.IEC61850Project.DevContainer ptoj =
                (IEC61850TreeModel.Classes.IEC61850Project.DevContainer)
                (IEC61850TreeModel.Classes.IEC61850Project.CidProjectConverter.ConvertProject(cid, true));
            // The converted project is linked back to this container so that its changes are
            // tracked by this root.
            ptoj.Root = this;
            return ptoj;
        }


        /// <summary>
        /// Создает DevContainer, содержащий минимальную конфигурацию, и добавляет в него
        /// элемент Communication
        /// </summary>
        /// <returns></returns>
        protected IEC61850TreeModel.Classes.IEC61850Project.DevContainer CreateDevContainer(string name = "IED", bool isNew = true)
        {
            IEC61850TreeModel.Classes.IEC61850Project.DevContainer ptoj = new IEC61850TreeModel.Classes.IEC61850Project.DevContainer(this, false);
            foreach (var ied in ptoj.IEDs)
                ied.Library = IEDContainer.Library;
            ptoj.AddElement(new IEC61850TreeModel.Classes.IEC61850Project.Communication(false));
            return ptoj;
        }


        /// <summary>
        /// Создает ICD-файл
        /// </summary>
        /// <param name="stream"></param>
        public void Save(Stream stream)
        {
            // The ICD is regenerated from the current tree on every call, so unsaved edits are
            // included; the stream is left open for the caller.
            Cid cid = IEC61850TreeModel.Classes.IEC61850Project.ICDFileGenerator.GenerateICD(DevContainer);
            cid.Save(stream);
        }
    }
}
