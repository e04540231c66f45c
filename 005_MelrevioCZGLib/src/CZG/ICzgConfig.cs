#region using

using System;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using NLog;

#endregion

namespace Melrevio.CZGLib.CZG {
    /// <summary>
    /// Disposable, so the configuration and what it holds are released by Dispose.
    /// </summary>
    public interface ICzgConfig : IDisposable {

        /// <summary>
        /// Looks up a component of the configuration by its type.
        /// </summary>
        TComponent GetComponent<TComponent>();
        /// <summary>
        /// Версия файла конфигурации
        /// </summary>
        CZGVersion CzgVersion {
            get;
            set;
        }

        /// <summary>
        /// Версия файла линейной группы
        /// </summary>
        CZGVersion LzgVersion {
            get;
            set;
        }

        /// <summary>
        /// Версия файла ADV
        /// </summary>
        CZGVersion AdvVersion {
            get;
            set;
        }

        /// <summary>
        /// Версия файла DSP
        /// </summary>
        CZGVersion DspVersion {
            get;
            set;
        }
        /// <summary>
        /// Версия файла предыдущего ADV
        /// </summary>
        CZGVersion OldAdvVersion {
            get;
            set;
        }

        /// <summary>
        /// Тип файла конфигурации
        /// </summary>
        CzgConfigType ConfigType {
            get;
            set;
        }

        /// <summary>
        /// Язык конфигурации
        /// </summary>
        CzgConfigLanguage ConfigLanguage {
            get;
            set;
        }

        /// <summary>
        /// Линейная группа конфигурации
        /// </summary>
        LZGConfig LZGConfig {
            // Read-only; the linear group configuration belongs to this configuration.
            get;
        }
        
        /// <summary>
        /// Журнал по данной конфигурации
        /// </summary>
        Logger Logger { get; set; }

        /// <summary>
        /// Имя файла
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Срабатывает при смене имени
        /// </summary>
        event EventHandler<CzgEventArgs> FileNameChanged;

        /// <summary>
        /// Сохранение конфигурации
        /// </summary>
        /// <param name="fileName"> Имя сохраняемого файла </param>
        void Save(string fileName, bool acceptChange = true, bool isFullCzgFormat = true);
        /// <summary>
        /// Snapshot of the whole configuration for undo, restored by RestoreFromMemento.
        /// </summary>
        CzgMemento GetMemento();
        void RestoreFromMemento(CzgMemento memento);

        /// <summary>
        /// Были ли изменения в конфигурации с момента последнего вызова Save() или Load()
        /// </summary>
        bool IsChanged {
            // Reset by Save and Load; unsaved edits set it to true.
            get;
        }

        /// <summary>
        /// Производится ли сейчас конвертирование объекта из предыдущиъх версий
        /// </summary>
        bool IsConverting {
            // True while an older file is being converted, which callers can use to tell
            // conversion apart from normal edits.
            get;
        }

        /// <summary>
        /// Используется ли конфигурация в АРМ
        /// </summary>
        bool IsArm { get;  }

        /// <summary>
        /// The list for all errors while loading - to make one comman error message after
        /// </summary>
        System.Collections.Generic.List<string> LoadErrorsList {
            // Errors are collected here during loading so they can be reported together in one
            // message afterwards.
            get;
            set;
        }
    }
}
