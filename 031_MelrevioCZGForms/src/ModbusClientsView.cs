/*
 * Edits the Modbus client settings of a loaded configuration as a tree of servers, data sets and
 * requests, with one settings panel shown for the selected node. The tree is built once in
 * OnInitalizing and later synced to the model by UpdateTree, which adds nodes for new model
 * objects and drops nodes whose Tag object is gone. Each node's Tag holds the model object it
 * stands for, and every handler finds its target by casting the selected node's Tag. The request
 * grid binds to a fresh list of DataViewModel wrappers, one per data item and in DataList order.
 * UpdateGridCells then sets each row's cell types and read-only state from that list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGForms.Properties;
using Melrevio.Common;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Version;

    public partial class ModbusClientsView : CzgDocumentView2
    {
        /// <summary>
        /// Builds the designer controls; the grid columns it declares are the only ones the grid
        /// gets.
        /// </summary>
        public ModbusClientsView()
        {
            this.InitializeComponent();
            // Without this, binding a DataViewModel list would add one column per public property,
            // such as RecivierParam1 and RecivierParam2, next to the designed columns.
            this.dtGrdVwDataProperties.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Runs when the view must reflect model changes. The tree is synced first, so a removed
        /// request's node is gone before the grid refresh is considered.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            this.UpdateTree();
            TreeNode node = this.treeViewModbusClients.SelectedNode;
            ModbusClientRequest request;
            // Only a selected request node has a grid to refresh. Server and data set panels are
            // refilled on selection, not here.
            if ((request = node?.Tag as ModbusClientRequest) != null)
                //обновим данные в гриде
                UpdateRequestSettingsView(request);
        }

        /// <summary>
        /// One-time setup. It builds the tree and adds help text that depends on the
        /// configuration's version.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            this.InitializeTree();
            // The help text is appended, not assigned, so it follows any label text loaded from
            // resources. Configs older than the version in the code get the older help resource.
            this.label4.Text += this.CZGConfig.CzgVersion < (CZGVersion)"4.5.0.9" ? Resources.ModbusClientsView_Help : Resources.ModbusClientsView_Help_4509;
        }

        /// <summary>
        /// Creates a single root folder node, then one child level for each of server, data set and
        /// request. UpdateTree later assumes this shape, with the root at Nodes[0].
        /// </summary>
        private void InitializeTree()
        {
            TreeNode serverFolder = this.treeViewModbusClients.Nodes.Add(Resources.ModbusClientsViewServersString);
            foreach (CzgModbusClient modbusClient in this.CZGConfig.ModBusClients)
            {
                TreeNode serverNode = serverFolder.Nodes.Add(modbusClient.ServerName);
                serverNode.Tag = modbusClient;

                foreach (ModbusClientDataSet dataSet in modbusClient.DataSetList)
                {
                    TreeNode dataSetNode = serverNode.Nodes.Add(dataSet.DataSetName);
                    dataSetNode.Tag = dataSet;
                    foreach (ModbusClientRequest request in dataSet.Requests)
                    {
                        // A request node's text is the resource format filled with the function
                        // number. With a format such as "Function {0}" and function 3, the text is
                        // "Function 3".
                        TreeNode requestNode = dataSetNode.Nodes.Add(String.Format(Resources.ModbusClientsViewRequestFunctionString, request.ModbusFunction));
                        requestNode.Tag = request;
                    }
                }
            }
            // Opens every level so the whole hierarchy is visible at start.
            serverFolder.ExpandAll();
        }

        

        /// <summary>
        /// Two passes keep the tree in step with the model. The first walks the model and inserts a
        /// node for each object that no node's Tag references yet, placed at the object's model
        /// index. The second walks nodes backwards and removes any whose Tag is missing from its
        /// parent's list.
        /// </summary>
        private void UpdateTree()
        {
            TreeNode serverFolder = this.treeViewModbusClients.Nodes[0];
            
            #region Добавление новых серверов
            
            foreach (CzgModbusClient modbusClient in this.CZGConfig.ModBusClients)
            {
                // Matches by reference, because Tag is object and so == compares identity. A
                // renamed server keeps its node.
                TreeNode serverNode = serverFolder.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Tag == modbusClient);

                #region добавляем новый сервер

                if (serverNode == null)
                {
                    // Inserting at the model index keeps node order equal to list order. For
                    // example, a client at Index 1 goes between the first and second existing
                    // nodes.
                    serverNode = serverFolder.Nodes.Insert(modbusClient.Index, string.Empty, modbusClient.ServerName);
                    serverNode.Tag = modbusClient;
                }

                #endregion

                #region добавляем новый датасет

                foreach (ModbusClientDataSet dataSet in modbusClient.DataSetList)
                {
                    TreeNode dataSetNode = serverNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Tag == dataSet);

                    if (dataSetNode == null)
                    {
                        // Data set nodes use the list position from IndexOf, since data sets carry
                        // no index field here.
                        dataSetNode = serverNode.Nodes.Insert(modbusClient.DataSetList.IndexOf(dataSet), string.Empty, dataSet.DataSetName);
                        dataSetNode.Tag = dataSet;
                    }

                #endregion

                #region добавляем запрос

                    foreach (ModbusClientRequest request in dataSet.Requests)
                    {
                        TreeNode requestNode = dataSetNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Tag == request);
                        if (requestNode == null)
                        {
                            string reqFunc = String.Format(Resources.ModbusClientsViewRequestFunctionString, request.ModbusFunction);
                            // Same placement rule as data sets, using the request's position in
                            // its data set.
                            requestNode = dataSetNode.Nodes.Insert(dataSet.Requests.IndexOf(request), string.Empty, reqFunc);
                            requestNode.Tag = request;
                        }
                    }
                }

                #endregion
            }
            #endregion

            #region Редактирование и удаление вставленных элементов
            
            // Counting down means RemoveAt(i) only shifts nodes that have already been checked.
            // Counting up would skip the node after each removal.
            for (int i = serverFolder.Nodes.Count - 1; i >= 0; i--)
            {
                TreeNode modbusClientNode = serverFolder.Nodes[i];
                // A node whose client has left ModBusClients is dropped with all its children, so
                // the inner loops only see surviving clients.
                if (this.CZGConfig.ModBusClients.FirstOrDefault(modBusClients => modBusClients == modbusClientNode.Tag) == null)
                {
                    serverFolder.Nodes.RemoveAt(i);
                    continue;
                }

                CzgModbusClient modbusClient = (CzgModbusClient)modbusClientNode.Tag;

                for (int j = modbusClientNode.Nodes.Count - 1; j >= 0; j--)
                {
                    TreeNode dataSetNode = modbusClientNode.Nodes[j];
                    if (modbusClient.DataSetList.FirstOrDefault(dataSet => dataSet == dataSetNode.Tag) == null)
                    {
                        modbusClientNode.Nodes.RemoveAt(j); 
                        continue;
                    }

                    ModbusClientDataSet dataSet = (ModbusClientDataSet)dataSetNode.Tag;

                    for (int k = dataSetNode.Nodes.Count - 1; k >= 0; k--)
                    {
                        TreeNode requestNode = dataSetNode.Nodes[k];
                        if (dataSet.Requests.FirstOrDefault(request => request == requestNode.Tag) == null)
                        {
                            dataSetNode.Nodes.RemoveAt(k);
                        }
                    }
                }
            }

            #endregion
        }
      

        /// <summary>
        /// Swaps the visible settings panel and the allowed context menu items to match the
        /// selected node's Tag type. The root folder has no Tag, so it matches no case and gets
        /// only the add-server item.
        /// </summary>
        private void treeViewModbusClients_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            var obj = node.Tag;
            this.HideAllSettings();
            // Every menu item is hidden first, so each case below only has to switch on the items
            // it allows.
            this.contextMenuStripTree.Items.Cast<ToolStripItem>().Each(i => i.Visible = false);
            // Level 0 is the root folder, the only place where a server can be added.
            if (node.Level == 0)
                this.ToolStripMenuItemAddServer.Visible = true;
            
            switch (obj)
            {
                case CzgModbusClient client:
                {
                    this.ShowModbusClientSettings(client);
                    this.ToolStripMenuItemRemoveServer.Visible = true;
                    this.ToolStripMenuItemAddDataSet.Visible = true;
                    return;
                }
                case ModbusClientDataSet dataSet:
                {
                    this.ShowDataSetSettings(dataSet);
                    this.ToolStripMenuItemRemoveDataSet.Visible = true;
                    this.ToolStripMenuItemAddRequest.Visible = true;
                    return;
                }
                case ModbusClientRequest request:
                {
                    this.ShowRequestSettings(request);
                    this.ToolStripMenuItemRemoveRequest.Visible = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the request grid. Setting the combo's SelectedIndex also raises its change
        /// handler, which stores the same format back and rebuilds the grid.
        /// </summary>
        private void ShowRequestSettings(ModbusClientRequest modbusClientRequest)
        {
            this.panelRequestSettings.Visible = true;
            // Format is used directly as the combo index. In the model's number handling, 0 is hex
            // and 1 is decimal.
            this.comboBoxNumFormat.SelectedIndex = modbusClientRequest.Format;
            this.UpdateRequestSettingsView(modbusClientRequest);     
            this.UpdateGridCells();
        }

        /// <summary>
        /// Rebuilds the grid for a request: a new view-model list, column bindings, combo column
        /// choices and header texts that depend on the function type, and the add button's state.
        /// It is called after every add, remove or format change, so any earlier grid row objects
        /// are dropped.
        /// </summary>
        private void UpdateRequestSettingsView(ModbusClientRequest modbusClientRequest)
        {
            ModBusFunctionType functionType = GetModbusFunctionType(modbusClientRequest);
            int modBusFunction = modbusClientRequest.ModbusFunction;
            // Each call creates new wrappers around the same ModbusClientData objects, so edits go
            // straight to the model.
            this.dtGrdVwDataProperties.DataSource = modbusClientRequest.DataList.Select(x => new DataViewModel(x, this.CZGConfig)).ToList();
            ((List<DataViewModel>)this.dtGrdVwDataProperties.DataSource).Each(x => x.SourceParam2 = x.SourceParam2 ?? "");
            this.UpdateGridCells();

            // These strings must match the DataViewModel property names. A rename on either side
            // would leave the column empty and would not fail at compile time.
            this.ColumnParamNum.DataPropertyName = "ParameterNumber";
            this.clmnDataName.DataPropertyName = "DataName";

            // The element type choices come from the configuration's limits list. If that entry is
            // missing or of another kind, the column keeps whatever data source it had.
            if (CZGConfig.LZGConfig.LimitsList["MobdusClient_Data_2"] is LzgLimitEnumWithValue limitEnumElementType)
            {
                this.clmnElementType.DisplayMember = "Title";
                this.clmnElementType.ValueMember = "Value";
                var valueList = limitEnumElementType.Values.Select(x => new { Title = x.Name, Value = int.Parse(x.Value) }).ToList();
                this.clmnElementType.DataSource = valueList;
                this.clmnElementType.DataPropertyName = "DataElementType";
                // For function 15, only the element type with value 0 is offered.
                this.clmnElementType.DataSource = modBusFunction == 15 ? valueList.Where(x => x.Value == 0).ToList() : valueList;
            } 
            
            // Bit functions use the two parameters as texts for 0 and 1. Register functions use
            // them as offset and multiplier.
            if (functionType.In(ModBusFunctionType.ReadBits, ModBusFunctionType.WriteBits))
            {
                this.clmnDataParam1.HeaderText = Resources.ModbusClientsViewTextFor0;
                this.clmnDataParam2.HeaderText = Resources.ModbusClientsViewTextFor1;
                
            }
            else
            {
                this.clmnDataParam1.HeaderText = Resources.ModbusClientsViewOffset;
                this.clmnDataParam2.HeaderText = Resources.ModbusClientsViewMultiply;
                
            }

            this.clmnDataParam1.DataPropertyName = "DataProperty1Name";
            this.clmnDataParam2.DataPropertyName = "DataProperty2Name";

            this.clmnSource.DisplayMember = "Title";
            this.clmnSource.ValueMember = "Value";

            // The source column is shown only for write functions, and only when the limit entry
            // exists. Its choices are limited to the values 0, 2 and 4 from that enum.
            if (functionType.In(ModBusFunctionType.WriteBits, ModBusFunctionType.WriteRegisters) && CZGConfig.LZGConfig.LimitsList["MobdusClient_Src_0"] is LzgLimitEnumWithValue limitEnumSrc)
            {
                this.clmnSource.Visible = true;
                this.clmnSource.DataSource = limitEnumSrc.Values
                    .Select(x => new { Title = x.Name, Value = int.Parse(x.Value) })
                    .Where(x => x.Value.In(0, 2, 4)).ToList();
                this.clmnSource.DataPropertyName = "SourceType";
            }
            else
            {
                this.clmnSource.Visible = false;
            }            
            
            this.сlmnSourceAdress.DataPropertyName = "SourceParam1";
            this.clmnSourceMask.DataPropertyName = "SourceParam2";


            this.clmnRecivier.DisplayMember = "Title";
            this.clmnRecivier.ValueMember = "Value";
            // The receiver column mirrors the source column for read functions, with choices
            // limited to the values 0, 3 and 4. When it is hidden, its DataSource and binding are
            // left unchanged.
            if (functionType.In(ModBusFunctionType.ReadBits, ModBusFunctionType.ReadRegisters) && this.CZGConfig.LZGConfig.LimitsList["MobdusClient_Dest_0"] is LzgLimitEnumWithValue limitEnumReciv)
            {
                this.clmnRecivier.Visible = true;
                this.clmnRecivier.DataSource = limitEnumReciv.Values
                    .Select(x => new { Title = x.Name, Value = int.Parse(x.Value) })
                    .Where(x => x.Value.In(0, 3, 4)).ToList();
                this.clmnRecivier.DataPropertyName = "RecivierType";
            }
            else
            {
                this.clmnRecivier.Visible = false;
            }
            this.clmnRecivierAdress.DataPropertyName = "RecivierAdress";

            // Functions 5 and 6 allow a single data item. Every other function uses 1968 as the
            // cap.
            int maxData = modBusFunction.In(5, 6) ? 1 : 1968;
            // The count cap applies only to functions 5, 6 and 15. For example, function 6 with
            // one item disables the button, function 15 stays enabled below 1968 items, and
            // function 16 is always enabled.
            this.buttonAddData.Enabled = modbusClientRequest.DataList.Count < maxData || !modBusFunction.In(5, 6, 15);
        }

        /// <summary>
        /// Groups function numbers into the four kinds used for column layout. Any number not
        /// matched earlier, including 6, 15 and 16, falls to WriteRegisters.
        /// </summary>
        private static ModBusFunctionType GetModbusFunctionType(ModbusClientRequest modbusClientRequest)
        {
            switch (modbusClientRequest.ModbusFunction)
            {
                // Functions 1 and 2 both read bits, and 3 and 4 both read registers.
                case int c2P2 when c2P2.InRange(1, 2):
                    return ModBusFunctionType.ReadBits;
                case int n2 when n2.InRange(3, 4):
                    return ModBusFunctionType.ReadRegisters;
                case 5:
                    return ModBusFunctionType.WriteBits;
                default:
                    return ModBusFunctionType.WriteRegisters;
            }
        }

        /// <summary>
        /// Fills the data set panel from the model. The numeric values are written back only by the
        /// Validated handlers.
        /// </summary>
        private void ShowDataSetSettings(ModbusClientDataSet modbusClientDataSet)
        {
            this.panelDataSetSettings.Visible = true;
            this.textBoxDataSetName.Text = modbusClientDataSet.DataSetName;
            this.numericRetryPeriod.Value = modbusClientDataSet.RetryPeriod;
            this.numericRequestsOnError.Value = modbusClientDataSet.RepeatCountOnError;
        }

        /// <summary>
        /// Fills the server panel, including the byte-order combo, which is rebuilt on every
        /// selection.
        /// </summary>
        private void ShowModbusClientSettings(CzgModbusClient modbusClient)
        {
            this.panelModBusClientSettings.Visible = true;
            this.textBoxServerName.Text = modbusClient.ServerName;
            this.numericTerminalAdress.Value = modbusClient.TerminalAdress;
            this.numericResponseTime.Value = modbusClient.ResponseTime;
            this.numericReconnectTime.Value = modbusClient.ReconnectPeriod;
            this.numericErrorsBeforeDisc.Value = modbusClient.ErrorRequestCountBeforeDisconnect;
            // The handler is detached because binding DataSource and setting SelectedValue both
            // raise SelectedValueChanged, which would write a value to the client before its
            // stored Endian is applied.
            this.cbNumericEndian.SelectedValueChanged -= this.cbNumericEndian_SelectedValueChanged;

            var endianList = new List<KeyValuePair<string, int>>
            {
                new KeyValuePair<string, int>("CDAB", 0),
                new KeyValuePair<string, int>("BADC", 1),
                new KeyValuePair<string, int>("DCBA", 2),
                new KeyValuePair<string, int>("ABCD", 3)
            };
            this.cbNumericEndian.DisplayMember = "Key";
            this.cbNumericEndian.ValueMember = "Value";
            // Binding selects the first item, "CDAB" (value 0), until SelectedValue is set below.
            this.cbNumericEndian.DataSource = endianList;
            // Only values 0 through 3 are applied. Any other stored Endian leaves the combo on the
            // item the binding selected, and the model is not changed.
            if (modbusClient.Endian >= endianList.First().Value && modbusClient.Endian <= endianList.Last().Value)
                this.cbNumericEndian.SelectedValue = modbusClient.Endian;
            // Reattached only after binding, so later user choices reach the model.
            this.cbNumericEndian.SelectedValueChanged += this.cbNumericEndian_SelectedValueChanged;
        }

        /// <summary>
        /// Called before any panel is shown, so at most one panel is visible after a selection.
        /// </summary>
        private void HideAllSettings()
        {
            this.panelModBusClientSettings.Visible = false;
            this.panelDataSetSettings.Visible = false;
            this.panelRequestSettings.Visible = false;
        }

        /// <summary>
        /// Writes the value once the control has passed validation on leaving focus. The server
        /// Validated handlers cast the selected node's Tag to a client; the panel is visible only
        /// while a server node is selected.
        /// </summary>
        private void numericTerminalAdress_Validated(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.treeViewModbusClients.SelectedNode;
            var serverClient = selectedNode.Tag as CzgModbusClient;
            serverClient.TerminalAdress = (int)this.numericTerminalAdress.Value;
        }
        private void numericResponseTime_Validated(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.treeViewModbusClients.SelectedNode;
            var serverClient = selectedNode.Tag as CzgModbusClient;
            serverClient.ResponseTime = (int)this.numericResponseTime.Value;
        }
        private void numericReconnectTime_Validated(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.treeViewModbusClients.SelectedNode;
            var serverClient = selectedNode.Tag as CzgModbusClient;
            serverClient.ReconnectPeriod = (int)this.numericReconnectTime.Value;
        }
        private void numericErrorsBeforeDisc_Validated(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.treeViewModbusClients.SelectedNode;
            var serverClient = selectedNode.Tag as CzgModbusClient;
            serverClient.ErrorRequestCountBeforeDisconnect = (int)this.numericErrorsBeforeDisc.Value;
        }
 
        /// <summary>
        /// The data set handlers follow the same pattern, with the Tag cast to a data set.
        /// </summary>
        private void numericRetryPeriod_Validated(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.treeViewModbusClients.SelectedNode;
            var dataSet = selectedNode.Tag as ModbusClientDataSet;
            dataSet.RetryPeriod = (int)this.numericRetryPeriod.Value;
        }
        private void numericRequestsOnError_Validated(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.treeViewModbusClients.SelectedNode;
            var dataSet = selectedNode.Tag as ModbusClientDataSet;
            dataSet.RepeatCountOnError = (int)this.numericRequestsOnError.Value;
        }

        /// <summary>
        /// Starts from the count plus one and counts up until no client has the name. For example,
        /// with three clients where a fourth is already named with 4, it tries 4 and then returns
        /// 5.
        /// </summary>
        private string GetUniqueServerName()
        {
            int maxServers = this.CZGConfig.ModBusClients.Count + 1;
            string newServerName = string.Format(Resources.ModbusClientsView_ToolStripMenuItemAddServer_Click_, maxServers);
            while (this.CZGConfig.ModBusClients.Any(mbClient => mbClient.ServerName.Equals(newServerName)))
            {
                newServerName = string.Format(Resources.ModbusClientsView_ToolStripMenuItemAddServer_Click_, ++maxServers);
            }
            return newServerName;
        }

        /// <summary>
        /// Adds a server only when the root folder is selected and the server limit allows it. The
        /// node is appended at the end, which matches Add on the model list.
        /// </summary>
        private void ToolStripMenuItemAddServer_Click(object sender, EventArgs e)
        {
            this.ExecuteCommand(Resources.ModbusClientsView_AddServer, () =>
            {
                TreeNode node = this.treeViewModbusClients.SelectedNode;
                // Servers are created only from the root folder, which is also the only node
                // showing this menu item.
                if (node.Level != 0) return;

                // The first limit key is used if present, then the second. With neither, the fixed
                // cap of 32 below applies.
                var modBusClientsMaxServers = CZGConfig.LZGConfig.LimitsList["MobdusClientsMaxServers"] as LzgLimitRange ??
                                              CZGConfig.LZGConfig.LimitsList["EthernetProtocols_ModbusTCPclient_0"] as
                                                  LzgLimitRange;

                if (modBusClientsMaxServers != null)
                {
                    if (this.CZGConfig.ModBusClients.Count() >= modBusClientsMaxServers.Max)
                        return;
                }
                else
                {
                    // With no limit entry, adding stops at 32 clients.
                    if (this.CZGConfig.ModBusClients.Count() >= 32)
                        return;
                }

                // A new client gets only a unique name here. Its other settings are whatever
                // CzgModbusClient sets by default.
                var newServer = new CzgModbusClient()
                {
                    ServerName = this.GetUniqueServerName()
                };

                this.CZGConfig.ModBusClients.Add(newServer);

                TreeNode serverFolder = this.treeViewModbusClients.Nodes[0];
                TreeNode serverNode = serverFolder.Nodes.Add(newServer.ServerName);
                serverNode.Tag = newServer;

                // Selecting the new node runs AfterSelect, which opens its settings panel.
                this.treeViewModbusClients.SelectedNode = serverNode;
            });
        }

        /// <summary>
        /// Removes the client from the model and its node from the tree. Its child nodes go with
        /// it.
        /// </summary>
        private void ToolStripMenuItemRemoveServer_Click(object sender, EventArgs e)
        {
            this.ExecuteCommand(Resources.ModbusClientsView_RemoveServer, () =>
            {
                TreeNode node = this.treeViewModbusClients.SelectedNode;

                var serverClient = node.Tag as CzgModbusClient;
                if (serverClient == null) return;

                this.CZGConfig.ModBusClients.Remove(serverClient);
                node.Remove();
            });
        }

        /// <summary>
        /// Builds names as the data set resource, a space, "#" and a number, counting up from the
        /// list size plus one until the name is unused within this client only.
        /// </summary>
        private static string GetUniqueDataSetName(CzgModbusClient modbusClient)
        {
            int maxServers = modbusClient.DataSetList.Count + 1;
            string newServerName = $"{Resources.ModbusClientsViewDataSetString} #{maxServers}";
            while (modbusClient.DataSetList.Any(ds => ds.DataSetName.Equals(newServerName)))
            {
                newServerName = $"{Resources.ModbusClientsViewDataSetString} #{++maxServers}";
            }
            return newServerName;
        }

        /// <summary>
        /// Creates a data set under the selected server, appends it to both the model and the tree,
        /// and selects it.
        /// </summary>
        private void ToolStripMenuItemAddDataSet_Click(object sender, EventArgs e)
        {
            this.ExecuteCommand(Resources.ModbusClientsView_AddDataSet, () =>
            {
                TreeNode node = this.treeViewModbusClients.SelectedNode;

                var serverClient = node.Tag as CzgModbusClient;
                if (serverClient == null) return;

                var dataSet = new ModbusClientDataSet(serverClient)
                {
                    DataSetName = GetUniqueDataSetName(serverClient)
                };

                serverClient.DataSetList.Add(dataSet);
                // The data set is added to the list first, then registered as a child of its
                // client.
                serverClient.RegisterChildEntityData(dataSet);


                TreeNode dataSetNode = node.Nodes.Add(dataSet.DataSetName);
                dataSetNode.Tag = dataSet;

                this.treeViewModbusClients.SelectedNode = dataSetNode;
            });
        }

        /// <summary>
        /// The parent node's Tag supplies the owning client, because the data set is removed from
        /// its owner's list.
        /// </summary>
        private void ToolStripMenuItemRemoveDataSet_Click(object sender, EventArgs e)
        {
            this.ExecuteCommand(Resources.ModbusClientsView_RemoveDataSet, () =>
            {
                TreeNode node = this.treeViewModbusClients.SelectedNode;

                var dataSet = node.Tag as ModbusClientDataSet;

                if (dataSet == null) return;

                TreeNode parentNode = node.Parent;
                var serverClient = parentNode.Tag as CzgModbusClient;
                if (serverClient == null) return;

                serverClient.DataSetList.Remove(dataSet);
                node.Remove();
            });
        }

        /// <summary>
        /// Shared by all eight function menu items. The sender tells which function to create.
        /// </summary>
        private void ToolStripMenuItemAddRequest_Click(object sender, EventArgs e)
        {
            this.ExecuteCommand(Resources.ModbusClientsView_AddRequest, () =>
            {
                TreeNode node = this.treeViewModbusClients.SelectedNode;

                var dataSet = node.Tag as ModbusClientDataSet;
                var newRequest = sender as ToolStripDropDownItem;

                if (dataSet == null || newRequest == null) return;
                // The function number comes from the menu item's Tag, set in the designer as the
                // strings "1" through "6", "15" and "16".
                var funcEnum = int.Parse(newRequest.Tag.ToString());

                // The request is owned by the data set's owner, not by the data set, and is then
                // registered as a child of the data set.
                var request = new ModbusClientRequest(dataSet.Owner, funcEnum);
                dataSet.Requests.Add(request);
                dataSet.RegisterChildEntityData(request);

                var requestFunc = String.Format(Resources.ModbusClientsViewRequestFunctionString, funcEnum);
                TreeNode requestNode = node.Nodes.Add(requestFunc);
                requestNode.Tag = request;
                this.treeViewModbusClients.SelectedNode = requestNode;
            });
        }

        /// <summary>
        /// Removes the selected request from its parent data set, found through the parent node's
        /// Tag.
        /// </summary>
        private void ToolStripMenuItemRemoveRequest_Click(object sender, EventArgs e)
        {
            this.ExecuteCommand(Resources.ModbusClientsView_RemoveRequest, () =>
            {
                TreeNode node = this.treeViewModbusClients.SelectedNode;
                
                var request = node.Tag as ModbusClientRequest;
                if (request == null) return;

                TreeNode parentNode = node.Parent;
                var dataSet = parentNode.Tag as ModbusClientDataSet;
                if (dataSet == null) return;

                dataSet.Requests.Remove(request);
                node.Remove();
            });
        }

        /// <summary>
        /// Adds one data item to the selected request with default parameters, names it from the
        /// grid's first row, and focuses its row.
        /// </summary>
        private void buttonAddData_Click(object sender, EventArgs e)
        {
            // Counts data items across all clients, data sets and requests, since the signal limit
            // applies to the whole configuration.
            int maxData = this.CZGConfig.ModBusClients.SelectMany(c => c.DataSetList.SelectMany(s => s.Requests.SelectMany(r => r.DataList))).Count();
            var modbustClientMaxSignals = this.CZGConfig.LZGConfig.LimitsList["MobdusClientsMaxSignals"] as LzgLimitRange; 
            if ((modbustClientMaxSignals != null && maxData >= modbustClientMaxSignals.Max))
                return;
            
            // With no limit entry, adding stops at 1024 items in total.
            if (modbustClientMaxSignals == null && maxData >= 1024)
                return;

            // The limit check runs before this, so the selected node is read only after the limit
            // allows a new item.
            TreeNode node = this.treeViewModbusClients.SelectedNode;
            ModbusClientRequest request = node.Tag as ModbusClientRequest;
            if (request == null) return;
            int func = request.ModbusFunction;

            this.ExecuteCommand(Resources.ModbusClientsView_AddingQueryParameter, () =>
            {
                // The new item takes the format currently shown in the combo. Its source starts
                // with the address and mask strings shown here, already in stored "0x" form.
                var mbData = new ModbusClientData(request.Owner, func)
                {
                    Format = this.comboBoxNumFormat.SelectedIndex,
                    FunctionParameter1 = "0", //1 параметр функции
                    FunctionParameter2 = "1", //2 параметр функции
                    DataSource = {Param1 = "0x000001" , Param2 = "0xFFFF"}
                };
                // Write functions also get default receiver address and mask strings. For read
                // functions, the receiver parameters are left at the data item's defaults.
                if (func.In(5,6,15,16))
                {
                    mbData.DataReceiver.Param1 = "0x000001";
                    mbData.DataReceiver.Param2 = "0xFFFF";
                }
                // Element type 0 is the only choice the grid offers for function 15, so the
                // default matches that list.
                mbData.ElementType = func == 15 ? 0 : 8;

                // The base name is taken from the first row of the grid, not the last.
                string lastElementName = this.dtGrdVwDataProperties.Rows.Count > 0 ? ((List<DataViewModel>)this.dtGrdVwDataProperties.DataSource)[0].DataName : null;
                if (this.dtGrdVwDataProperties.Rows.Count > 0 && !string.IsNullOrWhiteSpace(lastElementName))
                {
                    // Drops the base name's last character and appends the new row number. For
                    // example, "Temp1" with three rows gives "Temp4". A base ending in a
                    // multi-digit number loses only its last digit, so "Temp12" with 12 rows gives
                    // "Temp113".
                    mbData.DataElementName = lastElementName.Remove(lastElementName.Length - 1, 1) + (this.dtGrdVwDataProperties.Rows.Count + 1);
                }
                else
                {
                    mbData.DataElementName = "ElementName" + (this.dtGrdVwDataProperties.Rows.Count + 1);                    
                }
                request.DataList.Add(mbData);
                request.RegisterChildEntityData(mbData);
                //perform 'show' action 
                this.UpdateRequestSettingsView(request);                
                // The grid was rebuilt with the new item last, so the last row is the one just
                // added.
                this.dtGrdVwDataProperties.CurrentCell = this.dtGrdVwDataProperties.Rows[this.dtGrdVwDataProperties.RowCount - 1].Cells[0];
            });
        }

        /// <summary>
        /// Removes the data items whose grid rows are selected, rebuilds the grid, and then picks a
        /// sensible current cell.
        /// </summary>
        private void buttonRemoveData_Click(object sender, EventArgs e)
        {            
            this.ExecuteCommand(Resources.ModbusClientsView_RemoveQueryParameter, () =>
            {
                TreeNode node = this.treeViewModbusClients.SelectedNode;
                ModbusClientRequest request = node.Tag as ModbusClientRequest;
                if (request == null) return;

                // Selected row indices are captured before the grid is rebuilt, because the
                // rebuild binds a new list and loses the selection.
                var selectedRows = this.dtGrdVwDataProperties.Rows.Cast<DataGridViewRow>().Where(row => row.Selected).Select(row => row.Index).ToList();

                // Maps each data item to its row by its position in DataList. This works because
                // the grid list is built from DataList in the same order.
                var selectedMBData = request.DataList.Where(x => this.dtGrdVwDataProperties.Rows[request.DataList.IndexOf(x)].Selected).ToList();

                request.DataList.RemoveItems(selectedMBData);

                // The current cell position is also saved before the rebuild, as a fallback
                // target.
                var currentCell = this.dtGrdVwDataProperties.CurrentCell != null
                    ? new { Row = this.dtGrdVwDataProperties.CurrentCell.RowIndex, Column = this.dtGrdVwDataProperties.CurrentCell.ColumnIndex }
                    : null;

                // Rebuilding also re-applies the add button's limit check, so removing the only
                // item for function 5 or 6 enables it again.
                this.UpdateRequestSettingsView(request);

                // The first selected index is the lowest, since rows are walked in order. The cell
                // moves to the row above it. For example, removing row 3 of five leaves the cursor
                // on row 2. If row 0 was selected, the old current cell is used if it is still in
                // range.
                if (selectedRows.Count > 0 && selectedRows[0] > 0 && this.dtGrdVwDataProperties.Rows.Count > selectedRows[0] - 1)
                {
                    this.dtGrdVwDataProperties.CurrentCell = this.dtGrdVwDataProperties.Rows[selectedRows[0] - 1].Cells[0];
                }
                else if (currentCell != null && currentCell.Row >= 0 && currentCell.Column >= 0 &&
                         this.dtGrdVwDataProperties.RowCount > currentCell.Row && this.dtGrdVwDataProperties.ColumnCount > currentCell.Column)
                {
                    this.dtGrdVwDataProperties.CurrentCell = this.dtGrdVwDataProperties.Rows[currentCell.Row].Cells[currentCell.Column];
                }
            });
        }


        /// <summary>
        /// Sets each row's cell kinds and read-only state from its data item. Later steps in the
        /// loop overwrite earlier ones on the same mask cell, so their order decides the result.
        /// </summary>
        private void UpdateGridCells()
        {
            if (this.CZGConfig == null)
                return;
            // Lists every circuit of the Modbus virtual input blocks for the receiver combo cells.
            // Each title is the block name, the 1-based circuit number and the circuit name, such
            // as "Block : 2: Name".
            var strCircuits =
                this.CZGConfig.BlockList.OfType<CzgVirtualInputsBlock>().Where(x => x.IsVInputModbus)
                    .SelectMany(x => x.Circuits)
                    .Select(
                        x =>
                            new
                            {
                                Value = x,
                                Title =
                                ((CZGObject) x.Owner).Name + " : " + (x.Index + 1) +
                                ": " + ((CZGObject) x).Name
                            })
                    .ToList();
            for (int i = 0; i < this.dtGrdVwDataProperties.Rows.Count; i++)
            {
                var data = ((List<DataViewModel>)this.dtGrdVwDataProperties.DataSource)[i];
                // This first mask setting is overridden by the source-type step below, except
                // where element type 11 or above makes the mask read-only again.
                DataGridViewCell isSourceMask = this.dtGrdVwDataProperties[clmnSourceMask.Index, i];
                // Element types 0 through 2 start with an editable mask here.
                if (data.DataElementType.InRange(0, 2))
                {
                    isSourceMask.Style.BackColor = Color.White;
                    isSourceMask.ReadOnly = false;
                }
                else
                {
                    isSourceMask.Style.BackColor = Features.ReadOnlyCellBackColor;
                    isSourceMask.ReadOnly = true;
                }

                dtGrdVwDataProperties.Columns[clmnRecivierAdress.Index].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                // For the Free and Pro versions, receiver address cells are made read-only, both
                // the combo and the text variants.
                var canChangeMB = this.IsFreeGeneratorVersion || this.IsProGeneratorVersion;

                // Receiver type 3 needs a circuit picker, so the bound text cell is replaced with
                // a combo cell for that row. Other types get a plain text cell again, which undoes
                // an earlier swap when the type changes.
                if (data.RecivierType == 3)
                {
                    
                    var dataSource = new DataGridViewComboBoxCell()
                    {
                        DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing,
                        DisplayMember = "Title",
                        ValueMember = "Value",
                        DataSource = strCircuits
                    };
                    this.dtGrdVwDataProperties[clmnRecivierAdress.Index, i] = dataSource;

                    // ReadOnly is set after the cell is placed in the grid, so it applies to the
                    // cell as added to the row.
                    dataSource.ReadOnly = canChangeMB;

                    if (strCircuits.Any())
                    {
                        var column = this.dtGrdVwDataProperties.Columns[clmnRecivierAdress.Index];
                        // The longest title sets the column's minimum width, so every circuit name
                        // fits in the drop-down cell.
                        var maxElem = strCircuits.OrderByDescending(x => x.Title.Length).First();
                        if (maxElem != null && column.InheritedStyle != null)
                        {
                            using (Graphics g = this.CreateGraphics())
                            {
                                // The text is measured in the column's font, capped at a width of
                                // 500, plus room for a vertical scroll bar.
                                column.MinimumWidth =
                                    DataGridViewCell.MeasureTextWidth(g, maxElem.Title,
                                        column.InheritedStyle.Font,
                                        500, TextFormatFlags.Default) + SystemInformation.VerticalScrollBarWidth;

                            }
                        }
                    }
                }
                else
                {
                    var dataSource = new DataGridViewTextBoxCell();
                    this.dtGrdVwDataProperties[clmnRecivierAdress.Index, i] = dataSource;

                    // The receiver address text is locked when the receiver type is 0 or when the
                    // version flag above is set.
                    if (data.RecivierType == 0 | canChangeMB)
                    {
                        dataSource.Style.BackColor = Features.ReadOnlyCellBackColor;
                        dataSource.ReadOnly = true;
                    }
                    else
                    {
                        dataSource.Style.BackColor = Color.White;
                        dataSource.ReadOnly = false;
                    }
                }
                // When the source column is visible and the source type is 0, both address and
                // mask are locked. Otherwise both are opened, whatever the element type step above
                // set for the mask.
                if (this.clmnSource.Visible && data.SourceType == 0)
                {
                    //ячейки закрываем только если источник это const
                    this.dtGrdVwDataProperties[clmnSourceMask.Index, i].Style.BackColor = Features.ReadOnlyCellBackColor;
                    this.dtGrdVwDataProperties[clmnSourceMask.Index, i].ReadOnly = true;
                    this.dtGrdVwDataProperties[сlmnSourceAdress.Index, i].Style.BackColor = Features.ReadOnlyCellBackColor;
                    this.dtGrdVwDataProperties[сlmnSourceAdress.Index, i].ReadOnly = true;
                }
                else
                {
                    //открываем обратно
                    this.dtGrdVwDataProperties[clmnSourceMask.Index, i].Style.BackColor = Color.White;
                    this.dtGrdVwDataProperties[clmnSourceMask.Index, i].ReadOnly = false;
                    this.dtGrdVwDataProperties[сlmnSourceAdress.Index, i].Style.BackColor = Color.White;
                    this.dtGrdVwDataProperties[сlmnSourceAdress.Index, i].ReadOnly = false;
                }

                // Element types 11 and above lock the mask and paint its text in the background
                // color. CellFormatting also blanks that cell, so no value shows.
                if (data.DataElementType >= 11)
                {
                    this.dtGrdVwDataProperties[clmnSourceMask.Index, i].ReadOnly = true;
                    this.dtGrdVwDataProperties[clmnSourceMask.Index, i].Style.BackColor = this.dtGrdVwDataProperties[clmnSourceMask.Index, i].Style.ForeColor =
                        Features.ReadOnlyCellBackColor;
                }
                else
                    this.dtGrdVwDataProperties[clmnSourceMask.Index, i].Style.ForeColor = Color.Black;

                // Each row's Tag holds its view model.
                this.dtGrdVwDataProperties.Rows[i].Tag = data;
            }
        }

        /// <summary>
        /// Reacts to combo edits that change which cells are editable, and re-pads the mask when
        /// the element type changes.
        /// </summary>
        private void dtGrdVwDataProperties_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            // Appending an empty string runs the SourceParam2 setter with the current value, so
            // the mask is re-padded to the new element type's width.
            if (e.ColumnIndex == this.clmnElementType.Index)
                ((List<DataViewModel>)this.dtGrdVwDataProperties.DataSource)[e.RowIndex].SourceParam2 += string.Empty;
            // Element type, receiver and source changes all alter the cell layout, so the whole
            // grid is re-laid out.
            if (e.ColumnIndex.In(this.clmnElementType.Index, this.clmnRecivier.Index, this.clmnSource.Index))
                this.UpdateGridCells();
        }

        /// <summary>
        /// Binding adapter over one ModbusClientData. Its property names are the DataPropertyName
        /// strings set in UpdateRequestSettingsView, and address and mask properties convert
        /// between the stored "0x" form and the text shown for the data item's Format.
        /// </summary>
        public class DataViewModel
        {
            public readonly ModbusClientData data;
            private readonly CzgConfig2 config;

            public int ParameterNumber
            {
                get { return this.data.ParameterIndex; }
            }

            public string DataName
            {
                get { return this.data.DataElementName; }
                set { this.data.DataElementName = value; }
            }
            public int DataElementType
            {
                get { return this.data.ElementType; }
                set { this.data.ElementType = value; }
            }
            public string DataProperty1Name
            {
                get { return this.data.FunctionParameter1; }
                // Both function parameters are stored trimmed, and null becomes an empty string.
                set { this.data.FunctionParameter1 = value?.Trim() ?? string.Empty; }
            }
            public string DataProperty2Name
            {
                get { return this.data.FunctionParameter2; }
                set { this.data.FunctionParameter2 = value?.Trim() ?? string.Empty; }
            }

            public int SourceType
            {
                get { return this.data.DataSource.Type; }
                set { this.data.DataSource.Type = value; }
            }

            public string SourceParam1
            {
                get
                {
                    return this.GetFormattedNumberView(this.data.DataSource.Param1);
                }
                // The setter turns typed text into the stored "0x" hex form. The getter turns it
                // back for display.
                set { this.data.DataSource.Param1 = this.GetFormattedNumberToSet(value); }
            }
            public string SourceParam2
            {
                get
                {
                    return this.GetFormattedNumberView(this.data.DataSource.Param2);
                }
                // The mask uses its own conversion, whose padding width depends on the element
                // type.
                set {  this.data.DataSource.Param2 = this.GetFormattedNumberToSetMask(value); }
            }


            /// <summary>
            /// Changing the type clears the receiver address, because an address for one type is
            /// meaningless for another. Setting the same type does nothing, so a binding refresh
            /// does not wipe it.
            /// </summary>
            public int RecivierType
            {
                get { return this.data.DataReceiver.Type; }
                set
                {
                    if (this.data.DataReceiver.Type != value)
                    {
                        this.data.DataReceiver.Type = value;
                        // For a new type other than 3, this sets Param1 to empty and clears
                        // Param2. For type 3, the null value matches no circuit, so the old
                        // parameters remain until a circuit is picked.
                        this.RecivierAdress = string.Empty;
                    }
                }
            }

            public string RecivierParam1
            {
                get
                {
                    return this.GetFormattedNumberView(this.data.DataReceiver.Param1);
                }
                set { this.data.DataReceiver.Param1 = this.GetFormattedNumberToSet(value); }
            }
            public string RecivierParam2
            {
                get
                {
                    return this.GetFormattedNumberView(this.data.DataReceiver.Param2);
                }
                set { this.data.DataReceiver.Param2 = this.GetFormattedNumberToSet(value); }
            }

            /// <summary>
            /// Typed as object because the column holds circuit objects when the receiver type is
            /// 3, and display text otherwise.
            /// </summary>
            public object RecivierAdress
            {
                get
                {
                    // Type 3 stores 1-based hex positions: Param1 selects the block in BlockList
                    // and Param2 the circuit in it. For example, "0x000003" and "0x000002" give
                    // BlockList[2].Circuits[1].
                    if (this.data.DataReceiver.Type == 3)
                    {
                        if (string.IsNullOrEmpty(this.RecivierParam1) || string.IsNullOrEmpty(this.RecivierParam2))
                            return null;
                        try
                        {
                            var circuits = this.config.BlockList.OfType<CzgVirtualInputsBlock>()
                                .Where(x => x.IsVInputModbus)
                                .SelectMany(x => x.Circuits);
                            // Any bad parse, out-of-range index or block of another type throws
                            // and is turned into null by the catch below.
                            var selectedCircuit =
        ((CzgVirtualInputsBlock)this.config.BlockList[Convert.ToInt32(this.data.DataReceiver.Param1, 16) - 1]).Circuits[
            Convert.ToInt32(this.data.DataReceiver.Param2, 16) - 1];
                            // A circuit that is not in a Modbus virtual input block also gives
                            // null, so the combo never shows an item missing from its list.
                            if (selectedCircuit.NotIn(circuits))
                                return null;
                            return selectedCircuit;
                        }
                        catch
                        {
                            return null;
                        }
                    }
                    return this.RecivierParam1;
                }
                set
                {
                    // This is the inverse of the getter. It stores the owner's and circuit's
                    // indices plus one as "0x" followed by six hex digits; an owner at Index 10
                    // and a circuit at Index 0 give "0x00000B" and "0x000001".
                    if (this.data.DataReceiver.Type == 3)
                    {
                        CzgReceptBlockCircuit2 circuit = value as CzgReceptBlockCircuit2;
                        if (circuit != null)
                        {
                            this.data.DataReceiver.Param1 = string.Format("0x{0}",
                                (((ICzgElement) circuit.Owner).Index + 1).ToString("X6",
                                    CultureInfo.InvariantCulture));
                            this.data.DataReceiver.Param2 = string.Format("0x{0}",
                                (circuit.Index + 1).ToString("X6", CultureInfo.InvariantCulture));
                        }
                    }
                    else
                    {
                        // Other receiver types keep a single address in Param1, formatted by the
                        // Param1 setter, and clear Param2.
                        this.RecivierParam1 = value?.ToString().Trim() ?? string.Empty;
                        this.RecivierParam2 = string.Empty;
                    }
                }
            }

            /// <summary>
            /// Converts display text to stored form. Empty or "0x"-prefixed input is kept as typed.
            /// In hex format (0), the text is zero-padded to six digits, so "1A" becomes
            /// "0x00001A". In decimal format (1), "26" also becomes "0x00001A".
            /// </summary>
            private string GetFormattedNumberToSet(string value)
            {
                var val = value ?? string.Empty;
                val = val.Trim();
                try
                {
                    switch (this.data.Format)
                    {
                        case 0:
                            return string.IsNullOrEmpty(val) || val.StartsWith("0x")
                                    ? val
                                    : string.Format("0x{0}", val.PadLeft(6, '0'));

                        // A non-numeric or negative decimal value throws in Convert. The error is
                        // shown and an empty string is stored.
                        case 1:
                            return string.IsNullOrEmpty(val) || val.StartsWith("0x")
                                    ? val
                                    : string.Format("0x{0}", Convert.ToUInt32(val).ToString("X6", CultureInfo.InvariantCulture));
                        default:
                            return val;
                    }
                }
                catch (Exception ex)
                {
                    Common.Common.ShowError(ex);
                    return string.Empty;
                }        
            }

            /// <summary>
            /// Like GetFormattedNumberToSet, but the padding width comes from the first run of
            /// digits in the element type's name, divided by 4 with a minimum of 4.
            /// </summary>
            private string GetFormattedNumberToSetMask(string value)
            {
                var length = 0;
                var val = value ?? string.Empty;
                val = val.Trim();
                if (this.config.LZGConfig.LimitsList["MobdusClient_Data_2"] is LzgLimitEnumWithValue limitEnumElementType)
                {
                    // For example, a type name containing "32" gives 8 hex digits. A name with no
                    // digits, or a missing limit entry, leaves length 0, which the Math.Max step
                    // raises to 4.
                    int.TryParse(new Regex("[\\d]+").Match(limitEnumElementType.Values[this.data.ElementType].Name).Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out length);
                }

                //ok word 4 digits=ushort hex = 16 bits, dword 8 digits = uint hex less than 4gbits, long 16 digits = ulong hex more than 4gbits 
                length = Math.Max(length / 4, 4);
                try
                {
                    switch (this.data.Format)
                    {
                        case 0:
                            // Leading zeros are trimmed before padding, so "000FF" with width 8
                            // becomes "0x000000FF". In decimal format, the width is not used:
                            // "255" gives "0x0000FF".
                            return string.IsNullOrEmpty(val) || val.StartsWith("0x")
                                    ? val
                                    : string.Format("0x{0}", val.TrimStart('0').PadLeft(length, '0'));

                        case 1:
                            return string.IsNullOrEmpty(val) || val.StartsWith("0x")
                                    ? val
                                    : string.Format("0x{0}", Convert.ToUInt64(val).ToString("X6", CultureInfo.InvariantCulture));
                        default:
                            return val;
                    }
                }
                catch (Exception ex)
                {
                    Common.Common.ShowError(ex);
                    return string.Empty;
                }
            }

            /// <summary>
            /// Converts stored "0x" text for display. Hex format removes the prefix, so "0x00001A"
            /// shows as "00001A". Decimal format parses it as hex, so it shows as "26". Text
            /// without the prefix is shown as stored.
            /// </summary>
            private string GetFormattedNumberView(string value)
            {
                var val = value?.Trim() ?? string.Empty;
                try
                {
                    switch (this.data.Format)
                    {
                        case 0:
                            return val.StartsWith("0x") ? val.Remove(0, 2) : val;
                        case 1:
                            // Invalid hex after "0x" throws. The error is shown and the cell
                            // displays empty.
                            return val.StartsWith("0x") ? Convert.ToUInt64(val, 16).ToString() : val;
                        default:
                            return val;
                    }
                }
                catch (Exception ex)
                {
                    Common.Common.ShowError(ex);
                    return string.Empty;
                }                
            }

            public DataViewModel(ModbusClientData Data, CzgConfig2 config2)
            {
                this.data = Data;
                this.config = config2;
            }
        }

        /// <summary>
        /// Used only to group function numbers for column layout. The numeric values are not
        /// compared anywhere.
        /// </summary>
        public enum ModBusFunctionType
        {
            ReadRegisters = 0,
            WriteRegisters = 1,
            ReadBits = 2,
            WriteBits = 3,
        }

        /// <summary>
        /// Affects direct children of the panel only.
        /// </summary>
        private static void UpdateUnEnabledControl(Control panel, bool enabled)
        {
            panel.Controls.OfType<Control>().Each(c => c.Enabled = enabled);
        }

        /// <summary>
        /// Enables or disables all three settings panels, tree label editing and the context menu
        /// together from the version flags.
        /// </summary>
        protected override void ApplyLicensePermissions()
        {
            base.ApplyLicensePermissions();
            // Any one of the listed version flags enables editing.
            bool enabled = IsAllGeneratorVersion ||
                     IsFullGeneratorVersion ||
                     this.IsFreeRPAIntGeneratorVersion ||
                     this.IsFreeBCIntGeneratorVersion || 
                     this.IsFreeBCGeneratorVersion ||
                     IsFreeGeneratorVersion ||
                     this.IsProGeneratorVersion;
            UpdateUnEnabledControl(this.panelModBusClientSettings, enabled);
            UpdateUnEnabledControl(this.panelDataSetSettings, enabled);
            UpdateUnEnabledControl(this.panelRequestSettings, enabled);
            // With editing off, the context menu is disabled and labels cannot be renamed, which
            // leaves the tree for browsing only.
            this.treeViewModbusClients.LabelEdit = this.contextMenuStripTree.Enabled = enabled;
        }

        /// <summary>
        /// Renames the server and its node on every keystroke. When ShowModbusClientSettings fills
        /// the box, this writes back the same name.
        /// </summary>
        private void textBoxServerName_TextChanged(object sender, EventArgs e)
        {
            TreeNode node = this.treeViewModbusClients.SelectedNode;
            var serverClient = node.Tag as CzgModbusClient;

            if (serverClient == null) return;
            serverClient.ServerName = this.textBoxServerName.Text;
            node.Text = serverClient.ServerName;
        }

        /// <summary>
        /// Same per-keystroke rename for data sets.
        /// </summary>
        private void textBoxDataSetName_TextChanged(object sender, EventArgs e)
        {
            TreeNode node = this.treeViewModbusClients.SelectedNode;
            var dataSetClient = node.Tag as ModbusClientDataSet;

            if (dataSetClient == null) return;
            dataSetClient.DataSetName = this.textBoxDataSetName.Text;
            node.Text = dataSetClient.DataSetName;
        }

        /// <summary>
        /// Only levels 1 and 2 (servers and data sets) can be renamed in place. Requests at level 3
        /// and the root are refused, as is any edit while the view is disabled.
        /// </summary>
        private void treeViewModbusClients_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Node.Level.NotInRange(1, 2) || !this.Enabled) e.CancelEdit = true;
        }

        /// <summary>
        /// Stores the new label in the model and mirrors it into the panel's text box. That text
        /// box's TextChanged handler then writes the same name again.
        /// </summary>
        private void treeViewModbusClients_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            var obj = e.Node.Tag;
            switch (obj)
            {
                case CzgModbusClient client:
                    {
                        // Label is null when the edit produced no new text, so the node's current
                        // text is kept.
                        client.ServerName = e.Label ?? e.Node.Text;
                        this.textBoxServerName.Text = client.ServerName;
                        return;
                    }
                case ModbusClientDataSet dataSet:
                    {
                        dataSet.DataSetName = e.Label ?? e.Node.Text;
                        this.textBoxDataSetName.Text = dataSet.DataSetName;
                        return;
                    }
            }
            // BeforeLabelEdit admits only levels 1 and 2, whose nodes hold a client or a data set,
            // so other tags do not reach here from label edits.
            throw new ArgumentException();
        }

        /// <summary>
        /// Keeps the user on an invalid request: leaving a request node runs its Validate, and the
        /// move is cancelled on failure. Re-selecting the same node is not checked.
        /// </summary>
        private void treeViewModbusClients_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (this.treeViewModbusClients.SelectedNode != e.Node && this.treeViewModbusClients.SelectedNode != null)
            {
                var request = this.treeViewModbusClients.SelectedNode.Tag as ModbusClientRequest;
                if (request != null)
                {
                    List<string> errors;
                    // All errors are joined with newlines into one message.
                    if (!request.Validate(out errors))
                    {
                        Common.Common.ShowError(errors.Aggregate((msg, err) => msg + $"\n{err}"));
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Changing the number format converts the request's stored values through SetFormat, then
        /// rebuilds the grid so the cells show the new form.
        /// </summary>
        private void comboBoxNumFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.treeViewModbusClients.SelectedNode != null)
            {
                var request = this.treeViewModbusClients.SelectedNode.Tag as ModbusClientRequest;
                if (request != null)
                {
                    // SelectedIndex 0 is hex and 1 is decimal, the same values that DataViewModel
                    // reads from Format.
                    request.SetFormat(this.comboBoxNumFormat.SelectedIndex);
                    UpdateRequestSettingsView(request);
                }
            }
        }

        /// <summary>
        /// A right-click alone does not select a node. Selecting it here runs AfterSelect first, so
        /// the context menu shows the items for the clicked node.
        /// </summary>
        private void treeViewModbusClients_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.treeViewModbusClients.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// Stores the chosen byte order. It is ignored while no item is selected or when a
        /// non-server node is selected.
        /// </summary>
        private void cbNumericEndian_SelectedValueChanged(object sender, EventArgs e)
        {
            var selectedNode = this.treeViewModbusClients.SelectedNode;
            
            if (this.cbNumericEndian.SelectedValue == null || !(selectedNode.Tag is CzgModbusClient modbusClient))
                return;

            var endian = (int)this.cbNumericEndian.SelectedValue;
            modbusClient.Endian = endian;
        }

        /// <summary>
        /// Checks address, mask, receiver address and register parameter cells before the edit is
        /// committed. A rejected value sets e.Cancel, so the cell stays in edit mode, and the
        /// reason is shown once at the end.
        /// </summary>
        private void dtGrdVwDataProperties_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Empty input is accepted without checks, and the setters store it as empty.
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || String.IsNullOrEmpty(this.dtGrdVwDataProperties.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString()))
                return;
            
            var messageBoxText = String.Empty;
            var IsHexFormat = this.comboBoxNumFormat.SelectedIndex == 0;
            // In hex mode, parsing accepts hex digits with surrounding spaces. In decimal mode, it
            // accepts a sign and spaces.
            var style = IsHexFormat ? (NumberStyles.HexNumber |
                                NumberStyles.AllowHexSpecifier |
                                NumberStyles.AllowLeadingWhite |
                                NumberStyles.AllowTrailingWhite)
                                : (NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign);
            var value = this.dtGrdVwDataProperties.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString().Trim();
            
            // A typed "0x" prefix is dropped in hex mode, so "0x1A" is checked as "1A".
            if (IsHexFormat && value.StartsWith("0x"))
            {
                //удаляем "0x"
                value = value.Remove(0, 2);
            }


            var functionElementType = ((List<DataViewModel>)this.dtGrdVwDataProperties.DataSource)[e.RowIndex].DataElementType;
            int findLength = value.Length;
            // The pattern needs exactly as many matching characters as the value has, so it only
            // succeeds if every character is a valid digit. For example, hex "12G4" has no run of
            // four and fails.
            Regex regex = IsHexFormat ? new Regex($"([a-f0-9]{{{findLength}}})", RegexOptions.IgnoreCase) : new Regex($"([0-9]{{{findLength}}})", RegexOptions.IgnoreCase);

            if(e.ColumnIndex == this.сlmnSourceAdress.Index)
            {
                //sourceAdress
                Match match = regex.Match(value);
                uint isValidSourceAdress;
                // A valid address is written to the model right away, as four or more hex digits
                // or as decimal text. The setter then adds "0x" and pads it, so "AB" in hex
                // becomes "00AB" and then "0x0000AB".
                if (!match.Success || !UInt32.TryParse(match.Groups[1].Value, style, CultureInfo.InvariantCulture, out isValidSourceAdress))
                {
                    messageBoxText = IsHexFormat ? Resources.WrongSourceAddress : Resources.WrongSourceAddressDec;
                    e.Cancel = true;
                }
                else
                {
                    ((List<DataViewModel>)this.dtGrdVwDataProperties.DataSource)[e.RowIndex].SourceParam1 = IsHexFormat
                        ? isValidSourceAdress.ToString("X4")
                        : isValidSourceAdress.ToString();

                }
            }
            else if(e.ColumnIndex == this.clmnSourceMask.Index && !functionElementType.In(11, 12) && this.dtGrdVwDataProperties[e.ColumnIndex, e.RowIndex].Value.ToString() != value)
            {

                
                // The mask is checked only when its text changed and the element type is not 11 or
                // 12. Leading zeros are trimmed first, so input of only zeros trims to an empty
                // string, which the parse rejects as a wrong mask.
                var searchString = value.TrimStart('0');
                Match match = new Regex($"([a-f0-9]{{{searchString.Length}}})", RegexOptions.IgnoreCase).Match(searchString);
                int maxdataBits = 0;
                ulong isValidSourceMask = 0;
                if (match.Success && UInt64.TryParse(match.Groups[1].Value, style, CultureInfo.InvariantCulture, out isValidSourceMask))
                {

                    if (this.CZGConfig.LZGConfig.LimitsList["MobdusClient_Data_2"] is LzgLimitEnumWithValue limitEnumElementType)
                    {
                        int.TryParse(new Regex("[\\d]+").Match(limitEnumElementType.Values[functionElementType].Name).Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out maxdataBits);
                    }

                    // The upper bound is 2 raised to the element type's bit count from its name,
                    // at least 16. For example, 32 bits gives 4294967296, and a name without
                    // digits gives 65536.
                    var maxSourceMask = Math.Pow(2, Math.Max(maxdataBits, 16));

                    // A mask above the bound is rejected. For element types 0 through 2, an
                    // accepted mask is normalized before storing; other types store the text as
                    // typed.
                    if (isValidSourceMask > maxSourceMask)
                    {
                        messageBoxText = Resources.WrongSourceMask_Type;
                        e.Cancel = true;
                    }
                    else
                    {
                        ((List<DataViewModel>)this.dtGrdVwDataProperties.DataSource)[e.RowIndex].SourceParam2 = functionElementType.InRange(0, 2)
                            ? IsHexFormat ? isValidSourceMask.ToString("X4") : isValidSourceMask.ToString()
                            : value;

                    }
                    
                }
                else
                {
                    messageBoxText = IsHexFormat ? Resources.WrongSourceMask : Resources.WrongSourceMaskDec;
                    e.Cancel = true;
                }
            }
            else if(e.ColumnIndex == this.clmnRecivierAdress.Index)
            {
                // Only receiver types 1 and 4 are checked as numeric addresses. Type 3 uses the
                // circuit combo, and other types pass unchecked.
                if (((List<DataViewModel>) this.dtGrdVwDataProperties.DataSource)[e.RowIndex].RecivierType.In(1, 4))
                {
                    //recieverAdress
                    Match match = regex.Match(value);
                    uint isValidRecieverAdress;
                    if (!match.Success ||
                        !UInt32.TryParse(match.Groups[1].Value, style, CultureInfo.InvariantCulture,
                            out isValidRecieverAdress))
                    {
                        messageBoxText = IsHexFormat ? Resources.WrongDestAddress : Resources.WrongDestAddressDec;
                        e.Cancel = true;
                    }
                    else
                    {
                        ((List<DataViewModel>) this.dtGrdVwDataProperties.DataSource)[e.RowIndex].RecivierAdress =
                            IsHexFormat ? isValidRecieverAdress.ToString("X4") : isValidRecieverAdress.ToString();
                    }
                }
            }
            else if (e.ColumnIndex == this.clmnDataParam1.Index && ((ModbusClientRequest)this.treeViewModbusClients.SelectedNode.Tag).ModbusFunction.In(3, 4))
                {
                    // For register reads (functions 3 and 4), the offset must be an integer from
                    // -32 to 32. For example, "40" and "3.5" are both rejected.
                    regex = new Regex($"([-0-9]{{{findLength}}})", RegexOptions.IgnoreCase);
                    Match match = regex.Match(value);
                    int dataPropertyValue;
                    // The value is only checked here. Storing it is left to the normal binding
                    // commit.
                    if ( !match.Success || !int.TryParse(match.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out dataPropertyValue) || dataPropertyValue > 32 || dataPropertyValue < -32)
                    {
                        messageBoxText = Resources.ModbusClientsView_dtGrdVwDataProperties_CellValidating_OffsetMustBeInt;
                        e.Cancel = true;
                    }
                }
                else if (e.ColumnIndex == this.clmnDataParam2.Index && ((ModbusClientRequest)this.treeViewModbusClients.SelectedNode.Tag).ModbusFunction.In(3, 4))
                {
                    // The multiplier for register reads must be a non-negative integer, so "-2"
                    // fails the unsigned parse.
                    regex = new Regex($"([0-9]{{{findLength}}})", RegexOptions.IgnoreCase);
                    Match match = regex.Match(value);
                    uint dataPropertyValue;
                    if ( !match.Success || !uint.TryParse(match.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out dataPropertyValue))
                    {
                        messageBoxText = Resources.ModbusClientsView_dtGrdVwDataProperties_CellValidating_MultiplicatorMustBeInt;
                        e.Cancel = true;
                    }
                }

            // Set by whichever branch rejected the value. The cell stays in edit mode through
            // e.Cancel.
            if (!string.IsNullOrEmpty(messageBoxText))
                Common.Common.ShowError(messageBoxText);          
        }

        /// <summary>
        /// Hides the mask text for element types 11 and above.
        /// </summary>
        private void dtGrdVwDataProperties_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Index 3 is the mask column by its position in the designer's column list. Reordering
            // the columns would move this blanking to another column.
            if(e.ColumnIndex == 3 && ((List<DataViewModel>)this.dtGrdVwDataProperties.DataSource)[e.RowIndex].DataElementType >= 11)
                e.Value = string.Empty;
        }

    }
   
}
