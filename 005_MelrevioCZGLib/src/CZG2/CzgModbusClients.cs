/*
 * Component listing a controller's Modbus clients under the component name "ModbusClients". Add,
 * Remove and OnModbusClientChanged each raise ModbusClientChanged, whose handlers are excluded
 * from serialization. Remove also gives the removed client's former index to the Ethernet and
 * serial protocol settings of the owner so they can correct their stored client indexes.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Список Modbus-серверов контроллера
    /// </summary>
    [Serializable()]
    public class CzgModbusClients : CzgElementListComponent2<CzgModbusClient>
    {
        /// <summary>
        /// Component name returned by ComponentName for this list.
        /// </summary>
        public const string _ComponentName = "ModbusClients";

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="owner">владелец</param>
        public CzgModbusClients(CzgConfig2 owner)
            :base(owner)
        {
        }

        /// <summary>
        /// Добавление ModbusClient
        /// </summary>
        /// <param name="modbusClient">ModbusClient</param>
        public void Add(CzgModbusClient modbusClient)
        {
            base.Add(modbusClient);
            // Raised after the client is in the list, so handlers see the updated list.
            if (ModbusClientChanged != null)
                ModbusClientChanged(this, new CzgObjectEventArgs<CzgModbusClient>(modbusClient));
        }

        /// <summary>
        /// Удаление ModbusClient
        /// </summary>
        /// <param name="modbusClient">ModbusClient</param>
        public void Remove(CzgModbusClient modbusClient)
        {
            // Read before base.Remove, while the client is still in the list and its position is
            // known.
            int clientIndex = modbusClient.Index;
            base.Remove(modbusClient);
            // Protocol settings hold client indexes, so they receive the removed position in order
            // to adjust them.
            Owner.EthernetProtocols.CorrectModbusClientsIndexes(clientIndex);
            Owner.SerialProtocols.CorrectModbusRtuClientIndexes(clientIndex);
            if (ModbusClientChanged != null)
                ModbusClientChanged(this, new CzgObjectEventArgs<CzgModbusClient>(modbusClient));
        }
       
        /// <summary>
        /// Событие об изменении списка 
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgModbusClient>> ModbusClientChanged;

        /// <summary>
        /// Событие об изменении списка
        /// </summary>
        /// <param name="client"></param>
        public void OnModbusClientChanged(CzgModbusClient client)
        {
            // Lets callers raise the change event for an edit to an existing client that goes
            // through neither Add nor Remove.
            if (ModbusClientChanged != null)
                ModbusClientChanged(this, new CzgObjectEventArgs<CzgModbusClient>(client));
        }
    }
}
