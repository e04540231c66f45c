using System;
using System.Collections.Generic;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG2;
using System.Runtime.Serialization;

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// Права доступа к формам.
    /// </summary>
    [Serializable]
    [DataContract]
    public class FormAllows
    {
        /// <summary>
        /// Режим доступа в форме Пользователи и их права
        /// </summary>
        [DataMember]
        public FormMode UserAdminMode
        { get; set; }
        /// <summary>
        /// Режим доступа в форме Пункты меню
        /// </summary>
        [DataMember]
        public FormMode MenuEditorFormMode
        { get; set; }
        /// <summary>
        /// Режим доступа в форме Редактирование информации о пользователе
        /// </summary>
        [DataMember]
        public FormMode UserEditFormMode
        { get; set; }
        /// <summary>
        /// Режим доступа в форме Файловый менеджер
        /// </summary>
        [DataMember]
        public FormMode FileManagerMode
        { get; set; }
        /// <summary>
        /// Возможность записи конфигурации в терминалы
        /// </summary>
        [DataMember]
        public bool WriteEnabled
        { get; set; }
        /// <summary>
        /// Список пунктов меню, доступных пользователю
        /// </summary>
        [DataMember]
        public MenuRecord[] MenuList
        { get; set; }
        /// <summary>
        /// Массив режимов доступа пользователя к формам [Режим = Только чтение | Разрешена запись]
        /// </summary>
        [DataMember]
        public Dictionary<TerminalForm, FormMode> FormModes { get; set; }

        /// <summary>
        /// Данные пользователя, для которого созданы эти права доступа
        /// </summary>
        [DataMember]
        public UserRecord UserRec
        { get; set; }

        /// <summary>
        /// Группа пользователя
        /// </summary>
        [DataMember]
        public UserGroupRecord UserGroup
        { get; set; }

        /// <summary>
        /// Whether the user may see only their own objects or others' too, as worked out from
        /// rights 105 and 106.
        /// </summary>
        [DataMember]
        public Belonging UserBelonging
        { get; set; }
    }
}
