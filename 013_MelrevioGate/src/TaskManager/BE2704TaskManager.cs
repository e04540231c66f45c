/*
 * Serves gate tasks for a device reached over IEC 61850 MMS on TCP port 102. The constructor
 * starts the inherited DoWork loop on a background task, and that loop hands tasks to
 * HandleCommand. HandleCommand answers some commands at once from the owner's terminal list,
 * queues file transfers on its own file manager, or opens a short-lived IedConnection to read the
 * device tree, one node or a data set. Read results are built as IedData and IedDataItem objects
 * and serialized with BinaryFormatter into the task result. Each read opens and closes its own
 * connection, so no connection state is shared between requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Gate.DeviceConnection;
using Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.FileManager;
using Melrevio.Gate.Properties;
using Melrevio.UUtils;
using IEC61850.Client;
using IEC61850.Common;
using System.Runtime.Serialization.Formatters.Binary;

using MmsValueTypeofIEC61850 = IEC61850.Client.MmsValue;
using FCEnumofIEC61850 = IEC61850.Common.FunctionalConstraint;

namespace Melrevio.Gate.TaskManager
{
    /// <summary>
    /// Менеджер задач для устройства с протоколом BE2704 (обмен по MMS, порт 102).
    /// См. так же <seealso cref="HandleCommand"/>, описывающую обработку команд.
    /// </summary>
    internal class BE2704TaskManager : GateTaskManager
    {
        /// <summary>
        /// Holds file-transfer tasks: HandleCommand queues and drives them here, and RemoveTask
        /// asks it to stop them.
        /// </summary>
        private readonly BE2704GateFileManager _fileManager;

        public BE2704TaskManager(DeviceConnectionObj owner, IDeviceProtocol protocol)
            : base(owner)
        {
            // Protocol and the file manager are set before the work loop is started, so the loop
            // cannot run before they exist; Dispose cancels the same token to end it.
            Protocol = protocol;

            _fileManager = new BE2704GateFileManager(this);

            Task.Factory.StartNew(() => DoWork(workTaskTs.Token), workTaskTs.Token);
        }

        /// <summary>
        /// Обработка команд управления устройством.
        /// <remarks>Какие команды передавать и ожидать определяют клиенты устройства</remarks>
        /// </summary>
        protected override void HandleCommand(BaseTask task, out byte[] output)
        {
            // The base handler runs first; only the commands below get extra handling, and every
            // task then reaches the file-manager check at the end.
            base.HandleCommand(task, out output);
            switch (task.Command)
            {
                case Commands.CME_BLOCK_CZG_:
                    // Marks the command as executed and stops the task; this branch writes no
                    // result bytes.
                    _lastCmdMsg = ProtocolMsg.CommandExecuted;
                    task.State = TaskState.Stopped;
                    break;
                case Commands.CME_GET_CZG_LIST_:
                    task.ReturnMessage = Messages.CMS__BLOCK_CZG_;
                    task.TaskResult.Clear();
                    // The result starts with one byte 1, then for each terminal come id, name,
                    // port type, port name, buffer and caption, numbers as BitConverter bytes in
                    // machine byte order and strings from GetZeroBazedByteArrayFromString, so a
                    // reader must parse them in exactly this order.
                    task.TaskResult.AddRange(new byte[] { (byte)1 });
                    foreach (var t in Owner.TerminalList)
                    {
                        task.TaskResult.AddRange(BitConverter.GetBytes(t.TerminalInfo.TERM_ID_));
                        task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(t.TerminalInfo.CZG_NAME_));
                        task.TaskResult.AddRange(BitConverter.GetBytes(t.TerminalInfo.PORT_TYPE));
                        task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(t.TerminalInfo.PORT_NAME));
                        task.TaskResult.AddRange(BitConverter.GetBytes(t.TerminalInfo.BUF_));
                        task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(t.TerminalInfo.CAPTION_));
                    }
                    task.State = TaskState.Stopped;
                    break;
                case Commands.CME_START_XML_FILE_TRANSFER:
                    // File transfers are only queued here; the task stays running and is handled
                    // by the Exists check below in this same call.
                    _fileManager.AddTask(task, GateFileCommand.GetFileInfo);
                    break;
                case Commands.CME_START_PHIS_FILE_TRANSFER:
                    _fileManager.AddTask(task, GateFileCommand.RecvFileTcpIPFromServer);
                    break;
                case Commands.CME_GET_IED_LIST_:
                    task.ReturnMessage = Messages.CMS__IED_LIST_;
                    task.TaskResult.Clear();
                    // Layout is the terminal count, then per terminal an 8-byte length
                    // (MemoryStream.Length is a long) and that many BinaryFormatter bytes of its
                    // TerminalInfo; two records of 300 and 310 bytes give the count, then 8+300
                    // and 8+310 bytes.
                    task.TaskResult.AddRange(BitConverter.GetBytes(Owner.TerminalList.Count));
                    foreach (var td in Owner.TerminalList)
                    {
                        var bf = new BinaryFormatter();
                        using (var ms = new MemoryStream())
                        {
                            bf.Serialize(ms, td.TerminalInfo);
                            task.TaskResult.AddRange(BitConverter.GetBytes(ms.Length));
                            task.TaskResult.AddRange(ms.ToArray());
                            ms.Close();
                        }                        
                    }

                    task.State = TaskState.Stopped;
                    break;                
                case Commands.CME_GET_IED_DATA_:
                    //строка запроса данных (логическое устройство, группа данных, группа отчетов)
                    var req = Encoding.UTF8.GetString(task.TaskParams);
                    task.ReturnMessage = Messages.CMS__IED_DATA_;
                    task.TaskResult.Clear();                   
                    IedData iedData;
                    // An empty request reads the whole first logical device; a DS: prefix reads a
                    // data set, so DS:SAMPLER/LLN0.DataSet1 becomes SAMPLER/LLN0.DataSet1 after
                    // Substring(3); any other text is taken as a node path. The device IP comes
                    // from the line's BE2704Settings.
                    if (req.Length == 0) iedData = GetIedData((string)((BE2704Settings)Owner.LineOptions.PortSettings).Ip);
                    else
                    {
                        if (req.StartsWith("DS:")) iedData = GetDSData((string)((BE2704Settings)Owner.LineOptions.PortSettings).Ip, req.Substring(3));
                        else iedData = GetIedDataForNode((string)((BE2704Settings)Owner.LineOptions.PortSettings).Ip, req);
                    }
                    BinaryFormatter bf1 = new BinaryFormatter();
                    using (var ms = new MemoryStream())
                    {
                        // Unlike the IED list, no length prefix is written, so the result is
                        // exactly the BinaryFormatter stream.
                        bf1.Serialize(ms, iedData);
                        task.TaskResult.AddRange(ms.ToArray());                        
                    }
                    task.State = TaskState.Stopped;
                    break;               
            }                      
            // A file task queued just above is processed in this same call; tasks the file manager
            // does not hold are skipped.
            if (_fileManager.Exists(task))
                _fileManager.DoWork(task);
        }
        
        public override void RemoveTask(BaseTask task)
        {
            // Tasks not in the list are ignored; the file manager is asked to stop the task only
            // after it has left the list.
            if (!TaskList.Contains(task))
                return;
            TaskList.Remove(task);
            _fileManager.TryStopTask(task);
        }

        public override void Dispose()
        {
            // Sets the flag and cancels the token of the work loop started in the constructor; no
            // connection needs closing because each read closes its own.
            _disposed = true;
            workTaskTs.Cancel();
        }

        public IedData GetIedData(string ip)
        {
            IedData data = new IedData();                   
            var iedCon = new IedConnection();
            try
            {
                // Only IedConnectionException is caught below; it sets Exception and the message,
                // and whatever part of the tree was built before the failure is still returned.
                iedCon.Connect(ip, 102);

                //Получит список логических устройств
                var logicalDevices = iedCon.GetServerDirectory(false);
                if (logicalDevices.Any())
                {
                    //Для простоты берем первое устройство
                    var serverIndex = logicalDevices.First();
                    // Only the first logical device in the server directory is read; with none,
                    // the result holds the success message but no device name or IP.
                    data.DeviceName = serverIndex;
                    data.IP = ip;
                    //Получаем листья верхнего дерева данных
                    var leaves = iedCon.GetLogicalDeviceDirectory(serverIndex);                 
                    foreach (var leaf in leaves)
                    {
                        // Node paths are device/node, so SAMPLER and LLN0 give SAMPLER/LLN0; data
                        // sets and report blocks append .name, giving SAMPLER/LLN0.DataSet1.
                        var leafIndex = string.Format("{0}/{1}", serverIndex, leaf);
                        //Получаем список DataSet в данном узле
                        var list = iedCon.GetLogicalNodeDirectory(leafIndex, ACSIClass.ACSI_CLASS_DATA_SET);
                        foreach (var d in list)
                        {
                            data.DataSets.Add(new IedDataItem { Name = d, FullName = string.Format("{0}.{1}",leafIndex, d) });
                        }
                        //Получаем список BufferedReport в данном узле
                        list = iedCon.GetLogicalNodeDirectory(leafIndex, ACSIClass.ACSI_CLASS_BRCB);
                        foreach (var d in list)
                        {
                            data.BufferedReports.Add(new IedDataItem { Name = d, FullName = string.Format("{0}.{1}", leafIndex, d) });
                        }
                        //Получаем список UnbufferedReport в данном узле
                        list = iedCon.GetLogicalNodeDirectory(leafIndex, ACSIClass.ACSI_CLASS_URCB);
                        foreach (var d in list)
                        {
                            data.UnbufferedReports.Add(new IedDataItem { Name = d, FullName = string.Format("{0}.{1}", leafIndex, d) });
                        }
                       
                        //Заполняем дерево данных 
                        var item = new IedDataItem { Name = leaf, FullName = leafIndex};
                        // Each logical node becomes a top item, and each of its data objects is
                        // filled depth-first by GetDataRec with one directory request per level,
                        // so a large device needs many round trips.
                        data.DataItems.Add(item);
                        //Получаем ветви
                        var branchs = iedCon.GetLogicalNodeDirectory(leafIndex, ACSIClass.ACSI_CLASS_DATA_OBJECT);
                        foreach (var branch in branchs)
                        {
                            var i = new IedDataItem { Name = branch, FullName = string.Format("{0}.{1}", leafIndex, branch) };
                            item.Nodes.Add(i);
                            GetDataRec(iedCon, i);
                        }
                    }
                    
                }
                data.Message = Resources.BE2704TaskManager_GetIedData_Данные_получены_успешно;
            }
            catch (IedConnectionException ex)
            {
                data.Exception = true;
                data.Message = ex.Message;                
            }
            iedCon.Close();                       
            return data;
        }

        /// <summary>
        /// Рекурсивное дочитывание данных из устройства и заполнение узлов дерева
        /// </summary>
        /// <param name="con"></param>
        /// <param name="item"></param>
        public static void GetDataRec(IedConnection con, IedDataItem item)
        {
            // Children from GetDataDirectory are recursed into, so the depth follows the device's
            // data model; entries from GetDataDirectoryFC become leaf ValueNodes that are not
            // recursed and keep their names as returned, the same bracketed form that
            // GetNodeDataRec splits.
            var nodes = con.GetDataDirectory(item.FullName);
            foreach (var node in nodes)
            {
                var i = new IedDataItem { Name = node, FullName = string.Format("{0}.{1}", item.FullName, node) };
                item.Nodes.Add(i);
                GetDataRec(con, i);
            }
            //Получим значения под узлом
            var valueNodes = con.GetDataDirectoryFC(item.FullName);
            foreach (var node in valueNodes)
            {
                var i = new IedDataItem { Name = node, FullName = string.Format("{0}.{1}", item.FullName, node) };
                item.ValueNodes.Add(i);
            }
        }

        /// <summary>
        /// Получить данные по заданному узлу
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public IedData GetIedDataForNode(string ip, string node)
        {
            IedData data = new IedData();
            var iedCon = new IedConnection();
            try
            {
                iedCon.Connect(ip, 102);
                // Fills a flat DataItems list from the node's own FC entries only; child data
                // objects are not descended into.
                GetNodeDataRec(iedCon, node, data);
                data.Message = Resources.BE2704TaskManager_GetIedData_Данные_получены_успешно;
            }
            catch (IedConnectionException ex)
            {
                data.Exception = true;
                data.Message = ex.Message;
            }
            iedCon.Close();
            return data;
        }

        /// <summary>
        /// Рекурсивно получить данные и заполнить таблицу данных
        /// </summary>
        /// <param name="con"></param>
        /// <param name="node"></param>
        /// <param name="data"></param>
        private void GetNodeDataRec(IedConnection con, string node, IedData data)
        {
            //Получим значения по узлу
            var valueNodes = con.GetDataDirectoryFC(node);
            foreach(var valueNode in valueNodes)
            {
                // An entry such as stVal[ST] splits into stVal, ST and an empty string, so the
                // value is read at node.stVal with constraint ST, parsed ignoring case.
                var parts = valueNode.Split(new char[] {'[',']'});
                var name = node + "." + parts[0];
                FCEnumofIEC61850 fc;
                // A constraint that does not parse ends the whole loop: items already added stay
                // and the remaining entries are not read.
                if (!Enum.TryParse(parts[1], true, out fc))
                    return;
                var item = new IedDataItem() { Name = name};
                data.DataItems.Add(item);
                var d = con.ReadValue(name, fc);
                
                SetValue(item, d, parts[1]);
            }           
        }

        private static string DecodeString(string s)
        {
            // Each character is mapped to its code page 1251 byte and those bytes are read as
            // UTF-8, which restores UTF-8 text that had been decoded as 1251.
            Encoding e1251 = Encoding.GetEncoding(1251);
            byte[] encodedBytes = e1251.GetBytes(s);
            return Encoding.UTF8.GetString(encodedBytes);
        }

        /// <summary>
        /// Получить структуру данных в строке
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string GetStructValue(MmsValueTypeofIEC61850 value, string tab="")
        {
            // Each non-structure element becomes one line of tab, decoded text and newline, and
            // nested structures recurse with one more space; SetValue passes a comma as tab, so
            // elements A and B give lines ,A and ,B, and inner elements start with a comma and
            // space.
            string s = string.Empty;
            for (int i = 0; i < value.Size(); i++)
            {
                var v = value.GetElement(i);
                if (v.GetType() == MmsType.MMS_STRUCTURE)
                {

                    s += GetStructValue(v, tab + " ");
                }
                else
                {
                    s += tab + DecodeString(v.ToString()) + Environment.NewLine;
                }
            }
            return s;
        }

         /// <summary>
        /// Установить значение для IedDataItem.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="value"></param>
         private static void SetValue(IedDataItem item, MmsValueTypeofIEC61850 value, string fc)
        {
            if (value.GetType() == MmsType.MMS_STRUCTURE)
            {
                // Structures are flattened by GetStructValue and wrapped in braces.
                item.Value = "{" + GetStructValue(value, ",") + "}";
            }
            else
                if (value.GetType() == MmsType.MMS_ARRAY)
                {
                    // Arrays get a placeholder Value and their elements as index-prefixed lines in
                    // Structure, so two elements give 0: x and 1: y.
                    item.Value = "[...]";
                    item.Structure = "";
                    for (int i = 0; i < value.Size(); i++)
                    {
                        var v = value.GetElement(i);
                        item.Structure += i + ": " + DecodeString(v.ToString()) + Environment.NewLine;
                    }
                }
                else
                {                    
                    // A scalar whose text is unknown leaves Value and FC unset, though both
                    // callers still add the item.
                    if (value.ToString() != "unknown")
                    {
                        item.Value = DecodeString(value.ToString());
                    }
                    else
                    {
                        return;
                    }
                }
            item.FC = fc;
        }

        /// <summary>
        /// Получить данные из DataSet. Ключом DataSet служит обозначение выборки DataSet,
        /// выбранных из логических интерфейсов любого количества логических узлов, принадлежащих одному и тому же логическому устройству.
        /// Например, "SAMPLER/LLN0.DataSet1"
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static IedData GetDSData(string ip, string node)
        {            
            IedData data = new IedData();
            var iedCon = new IedConnection();
            try
            {
                iedCon.Connect(ip, 102);
                // Names and values are matched by index: the i-th value takes its name and
                // constraint from the i-th directory entry, split on brackets, and item names
                // carry no node path. If the values are not an array, no items are added but the
                // success message is still set.
                var names = iedCon.GetDataSetDirectory(node);
                var value = iedCon.ReadDataSetValues(node, null);
                var v = value.GetValues();
                if (v.GetType() == MmsType.MMS_ARRAY)
                {
                    for (int i = 0; i < v.Size(); i++)
                    {
                        var temp = v.GetElement(i);
                        var parts = names[i].Split(new char[] { '[', ']' });
                        var item = new IedDataItem() { Name = parts[0] };
                        SetValue(item, temp, parts[1]);                            
                        data.DataItems.Add(item);
                    }
                }
                data.Message = Resources.BE2704TaskManager_GetIedData_Данные_получены_успешно;
            }
            catch (IedConnectionException ex)
            {
                data.Exception = true;
                data.Message = ex.Message;
            }
            iedCon.Close();
            return data;
        }
    }
}
