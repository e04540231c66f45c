/*
 * Data contract for one bus entry with its value, selection state, description and a JSON payload.
 * Only properties marked DataMember take part in serialization, so a new property needs the
 * attribute to be saved.
 */
using System.Runtime.Serialization;
namespace Melrevio.Common
{
    [DataContract]
    public class IocDataObject
    {
        /// <summary>
        /// Название шины
        /// </summary>
        [DataMember]
        public string BusName { get; set; }
        /// <summary>
        /// Значение
        /// </summary>
        [DataMember]
        public string Value { get; set; }
        /// <summary>
        /// Checked (path in treeview)
        /// </summary>
        [DataMember]
        public bool IsSelected { get; set; }
        /// <summary>
        /// Описание для свойств
        /// </summary>
		[DataMember]
        public string Description { get; set; }
        /// <summary>
        /// JSON данные для обработки пакетным обработчиком
        /// </summary>
		[DataMember]
        public string Data { get; set; }
    }
}
