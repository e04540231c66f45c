using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Реализует дуструктируемый список разрешений ip-адресов для записи в устройства
    /// </summary>
    [Serializable]
    public class CzgControlPermissions:CzgElementListComponent2<CzgControlPermission>
    {
        /// <summary>
        /// Интерфейс доступа к значению параметра => параметр, указывающий, использовать ли
        /// список ip-адресов, котороым разрешено выполнять запись в устройство.
        /// </summary>
        public ICzgParameter<bool> UseIpAddrList_Param { get; private set; }

        /// <summary>
        /// Использовать ли список ip-адресов, которым разрешается выполнять запись 
        /// в устройство.
        /// </summary>
        public bool UseIpAddrList
        {
            get { return GetCzgParameterValue(UseIpAddrList_Param); }
            set { SetCzgParameterValue(UseIpAddrList_Param, value); }
        }

        /// <summary>
        /// Конструктор, инициализирует необходимые параметры по-умолчанию 
        /// и позволяет установить владельца.
        /// </summary>
        /// <param name="owner">Владелец данного экземпляра класса.</param>
        public CzgControlPermissions(CzgConfig2 owner)
            : base(owner)
        {
            UseIpAddrList_Param = CreateCzgParameter(false);
        }

        /// <summary>
        /// Имя компонента = ControlPermission
        /// </summary>
        public override string ComponentName
        {
            // This name identifies the component, so changing it would break existing
            // configurations that refer to it.
            get { return "ControlPermission"; }
        }

        /// <summary>
        /// Добавляет элемент управления
        /// </summary>
        /// <param name="czgControlPermission">Добавляемый элемент управления</param>
        public void AddIp(CzgControlPermission czgControlPermission)
        {
            // This is a thin alias for Add, so list ownership and change notification follow the
            // base list component.
            Add(czgControlPermission);
        }
    }
}
