/*
 * Edits the list of IEC 104 client servers held in CZGConfig through a tree, three property grids
 * and a signal grid. The root tree node holds one child per server, and each server node holds one
 * signals child; these nodes are matched to servers by index and by Name. Clicking a tree node
 * tells the view model which server is selected, then either binds the property views or refills
 * the view-model signal list and redraws the grid. Grid edits, clipboard pastes and toolbar
 * actions go through view-model methods and then repaint the grid from the view model.
 * OnUpdatingView creates the view model on first use and resyncs the tree and panels with the
 * configuration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGForms.Properties;
using System.Data.SqlTypes;
using Crad.Windows.Forms.Actions;
using Melrevio.Common.Controls;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Protocols;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGForms.Views
{
    public partial class ProtocolIec104ClientView : CzgDocumentView2
    {
        /// <summary>
        /// Created lazily in OnUpdatingView, so handlers that run before the first view update
        /// would find it null.
        /// </summary>
        private ProtocolIec104ViewModel _viewModel { get; set; }
        /// <summary>
        /// Row positions of items in the three property views, in the order the constructor adds
        /// them; the validating handlers switch on PropertyItem.Index, so reordering the
        /// Items.AddRange calls requires changing these values too.
        /// </summary>
        private const int _paramName_PropViewParamServ = 0;
        private const int _ASDUAdrLenth_AdditionalOptions = 0;
        private const int _iPServer_PropViewParamServ = 1;
        private const int _intervalGeneralSec_PropParamSurvey = 1;
        private const int _FieldSize_AdditionalOptions = 1;
        private const int _port_PropViewParamServ = 2;
        private const int _AddrObjectInfoSize_AdditionalOptions = 2;
        private const int _addrASDU_PropViewParamServ = 3;
        private const int _APDUNoAcceptMaxCount_AdditionalOptions = 3;
        private const int _DispatchACKUponReceiptAPDU_AdditionalOptions = 4;
        private const int _TimeOutEstablishedConnected_AdditionalOptions = 5;
        private const int _TimeOutOnSenderOrTestingAPDU_AdditionalOptions = 6;
        private const int _TimeoutOnAcknowledgementIfNoDataMessagePresent_AdditionalOptions = 7;
        private const int _TimeoutForSendingTestBlocksInCaseOfLongIdleTime_AdditionalOptions = 8;
        /// <summary>
        /// Upper bound checked for the survey interval; the error text shows
        /// _viewModel.MaxSurveyPeriod instead.
        /// </summary>
        private const int _maxPropParamSurvey = 600;
        /// <summary>
        /// Upper bounds for the first three additional options, whose lower bound is 1.
        /// </summary>
        private const int _maxASDUAdrLenth = 2;
        private const int _maxFieldSize = 2;
        private const int _maxAddrObjectInfoSize = 3;

        /// <summary>
        /// Root node loaded from resources in InitializeComponent; the tree code assumes it is
        /// always present at index 0.
        /// </summary>
        private TreeNode _serverNode => treeView1.Nodes[0];

        /// <summary>
        /// Builds the property rows once; each DataPropertyName must match a property on the object
        /// later assigned to SelectedObject.
        /// </summary>
        public ProtocolIec104ClientView()
        {
            InitializeComponent();
            
            // Items 0 to 3 here correspond to the _…_PropViewParamServ constants.
            PropertiesViewParamServer.Items.AddRange(
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.ClientIEC104_ParamServer_ParamName,
                    DataPropertyName = "ServerName",
                }, new PropertiesViewItem
                {
                    PropertyTitle = Resources.ClientIEC104_ParamServer_IPServer,
                    DataPropertyName = "IpAddressServer"
                }, new PropertiesViewItem
                {
                    PropertyTitle = Resources.ClientIEC104_ParamServer_Port,
                    DataPropertyName = "PortServer"
                }, new PropertiesViewItem
                {
                    PropertyTitle = Resources.ClientIEC104_ParamServer_AddrASDU,
                    DataPropertyName = "ASDUAdress"
                });


            // Item 0 is a checkbox, so only item 1 (the period) gets numeric validation.
            PropertiesViewParamSurvey.Items.AddRange(new PropertiesViewCheckBoxItem
            {
                PropertyTitle = Resources.ClientIEC104_ParamSurvey_General,
                DataPropertyName = "SurveyParameters",
            }, new PropertiesViewItem
            {
                PropertyTitle = Resources.ClientIEC104_ParamSurvey_IntervalGeneralSec,
                DataPropertyName = "SurveyPeriod"
            });

            // Items 0 to 8 correspond to the _…_AdditionalOptions constants; item 9 is a checkbox
            // whose bool value the validator skips.
            PropertiesViewAdditionalOptions.Items.AddRange(new PropertiesViewItem
            {
                PropertyTitle = Resources.ClientIEC104_AdditionalOptions_ASDUAdrLenth,
                DataPropertyName = "AddrsASDUSize"
            }, new PropertiesViewItem
            {
                PropertyTitle = Resources.ClientIEC104_AdditionalOptions_FieldSize,
                DataPropertyName = "FieldSize"
            }, new PropertiesViewItem
            {
                PropertyTitle = Resources.ClientIEC104_AdditionalOptions_AddrObjectInfoSize,
                DataPropertyName = "AddrObjectInfoSize"
            }, new PropertiesViewItem
            {
                PropertyTitle = Resources.ClientIEC104_AdditionalOptions_APDUNoAcceptMaxCount,
                DataPropertyName = "APDUNoAcceptMaxCount"
            }, new PropertiesViewItem
            {
                PropertyTitle = Resources.ClientIEC104_AdditionalOptions_DispatchACKUponReceiptAPDU,
                DataPropertyName = "DispatchACKUponReceiptAPDU",
            }, new PropertiesViewItem
            {
                PropertyTitle = Resources.ClientIEC104_AdditionalOptions_TimeOutEstablishedConnected,
                DataPropertyName = "TimeOutEstablishedConnected"
            }, new PropertiesViewItem
            {
                PropertyTitle = Resources.ClientIEC104_AdditionalOptions_TimeOutOnSenderOrTestingAPDU,
                DataPropertyName = "TimeOutOnSenderOrTestingAPDU"
            }, new PropertiesViewItem
            {
                PropertyTitle = Resources.ClientIEC104_AdditionalOptions_TimeoutOnAcknowledgementIfNoDataMessagePresent,
                DataPropertyName = "TimeoutOnAcknowledgementIfNoDataMessagePresent"
            }, new PropertiesViewItem
            {
                PropertyTitle = Resources.ClientIEC104_AdditionalOptions_TimeoutForSendingTestBlocksInCaseOfLongIdleTime,
                DataPropertyName = "TimeoutForSendingTestBlocksInCaseOfLongIdleTime"
            }, new PropertiesViewCheckBoxItem
            {
                PropertyTitle = Resources.FlagOfInvalidity,
                DataPropertyName = "FlagOfInvalidity"
            }

            );
        }


        /// <summary>
        /// Called when the document view refreshes: makes sure the view model exists and is wired
        /// to the command manager, reloads it, rebuilds the tree and panels, then refreshes
        /// properties.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            if (_viewModel == null)
                _viewModel = new ProtocolIec104ViewModel(CZGConfig)
                             {
                                 CommandManager = this.CzgCommandManager
                             };

            // Update runs before UpdateView because UpdateView reads SelectServerIndex and the
            // server list from the view model.
            _viewModel.Update();
            UpdateView();
            _viewModel.UpdateProperties();
        }

        /// <summary>
        /// Public so the server-parameters view model can call it through UpdateServerName after a
        /// rename; it resizes the tree, renames nodes and picks which panel is visible.
        /// </summary>
        public void UpdateView()
        {
            // The configuration list is the source of truth; tree nodes are added, removed or
            // renamed to match it by position.
            CzgIec104ClientServerList iec104Servers = CZGConfig.CzgIec104ClientSettings;

            // Count is stored before changes, so the loops below run exactly the difference.
            int count = treeView1.Nodes[0].Nodes.Count;
            if (count != iec104Servers.Count)
            {
                if (treeView1.Nodes[0].Nodes.Count < iec104Servers.Count)
                {
                    // New nodes start with empty text; the renaming loop below fills them in. Each
                    // gets a signals child so the signals page can be reached.
                    for (int i = 0; i < iec104Servers.Count - count; i++)
                    {
                        TreeNode serverNode = _serverNode.Nodes.Add(string.Empty);
                        serverNode.Nodes.Add(new TreeNode(Resources.ProtocolIec104SignalsTitle)
                        {
                            Name = Resources.ProtocolIec104SignalsTitle
                        });
                    }
                }
                else
                {
                    // serverNodes is a lazy query, so LastOrDefault is evaluated again on each
                    // pass and always removes the current last node; for example, 5 nodes and 3
                    // servers removes nodes 5 and then 4.
                    IEnumerable<TreeNode> serverNodes = treeView1.Nodes[0].Nodes.OfType<TreeNode>();
                    if (serverNodes != null && serverNodes.Any())
                    {
                        for (int i = 0; i < count - iec104Servers.Count; i++) _serverNode.Nodes.Remove(serverNodes.LastOrDefault());
                    }
                }
            }

            // Both Text and Name are set from the server name because selection checks compare
            // Name; a node is recognised as a server node only while its Name equals some server's
            // name.
            for (int k = 0; k < iec104Servers.Count; k++)
            {
                _serverNode.Nodes[k].Text = _serverNode.Nodes[k].Name = iec104Servers[k].ServerProperties.ClientServer.Name;
            }


            // With nothing selected or no selected server, both detail panels are hidden.
            if (treeView1.SelectedNode == null || _viewModel.SelectServerIndex == -1)
            {
                HideParametersServer();
                HideSignalsServer();
            }
            else
            {
                // Selected node is a server node: reselect the node at the view model's index
                // (this can move the highlight after a rename) and rebind the property views.
                if (_serverNode.Nodes.OfType<TreeNode>().Any(x => x.Name.Equals(treeView1.SelectedNode.Name)))
                {
                    treeView1.SelectedNode = treeView1.Nodes[0].Nodes[_viewModel.SelectServerIndex];
                    if (_viewModel.SelectServerIndex != -1)
                    {
                        PropertiesViewParamServer.SelectedObject = _viewModel.SelectServerParametersViewModel;
                        PropertiesViewParamSurvey.SelectedObject = _viewModel.SelectSurveyParametersViewModel;
                        PropertiesViewAdditionalOptions.SelectedObject =
                            _viewModel.SelectAdditionalParametersViewModelViewModel;
                    }

                    ShowParametersServer();
                }
                else if (treeView1.SelectedNode.Name.Equals(Resources.ProtocolIec104SignalsTitle))
                {
                    UpdateSignalDataGrid();
                    ShowSignalsServer();
                }

                // With no servers left, the whole right-hand area is hidden.
                PanelAllParams.Visible = iec104Servers.Count != 0;

                // The signals panel stays visible only if the selected node's parent is the
                // selected server, which keeps signals from showing while another server's node is
                // selected.
                if (treeView1.SelectedNode?.Parent != null)
                    PanelSignalAddr.Visible =
                        treeView1.SelectedNode.Parent.Name.Equals(
                            _viewModel.CzgIec104ClientSettings[_viewModel.SelectServerIndex].ServerProperties.ClientServer
                                .Name);
            }
        }

        /// <summary>
        /// Paints the grid from _viewModel.SignalsServer; it writes only cell values, so it has to
        /// run again after every change to the view model.
        /// </summary>
        private void UpdateSignalDataGrid()
        {
            if (_viewModel.SelectServer == null) return;

            // A server with no signals also clears the view-model list, so stale rows from a
            // previously selected server are not kept.
            if (_viewModel.SelectServer.SignalsItems.Count == 0)
            {
                _viewModel.SignalsServer.Clear();
                dataGridViewServerSignals.RowCount = 0;
                return;
            }

            // Row count follows SignalsServer, which NodeMouseClick fills from the server's
            // SignalsItems; list[row.Index] therefore assumes both lists have the same length.
            dataGridViewServerSignals.RowCount = _viewModel.SignalsServer.Count;
            
            List<ProtocolIec104SignalServerItemViewModel> list = _viewModel.SignalsServer.ToList();
            int i = 0;
            foreach (DataGridViewRow row in dataGridViewServerSignals.Rows)
            {
                StringBuilder stringBuilder = new StringBuilder(string.Empty);
                DataGridCheckComboBoxCell checkComboBoxCell = new DataGridCheckComboBoxCell();
                // The send-flag column is a plain combo column in the designer, so each row's cell
                // is replaced with a multi-check cell the first time it is seen; its items are the
                // dictionary keys.
                if (row.Cells[clmnSendFlag.Index] is DataGridCheckComboBoxCell == false)
                {
                    row.Cells[clmnSendFlag.Index] = checkComboBoxCell;
                    checkComboBoxCell.ComboBoxStyleValue = ComboBoxStyle.DropDownList;
                    checkComboBoxCell.Items.AddRange(_viewModel.SelectServer.CombobxDictionary.Keys);
                }

                row.Cells[clmnName.Index].Value = list[row.Index].SignalName;
                row.Cells[clmnType.Index].Value = list[row.Index].TypeSignal.ToString();
                row.Cells[clmnAddress.Index].Value = list[row.Index].AddressSignal;
                // The number column is 1-based and read-only, so it always shows the row position.
                row.Cells[clmnNumeric.Index].Value = row.Index + 1;

                // The displayed text lists the dictionary Values of the set flags, in dictionary
                // order; for example, flags true, false, true give "v0, v2", where vN is the Nth
                // value. CellBeginEdit switches the cell to Keys before editing.
                for (int k = 0; k < _viewModel.SelectServer.CombobxDictionary.Count; k++)
                {
                    if (!list[i].Flags[k].Flag) continue;
                    if (stringBuilder.Length > 0) stringBuilder.Append(", ");
                    stringBuilder.Append(_viewModel.SelectServer.CombobxDictionary.Values.ToArray()[k]);
                }
                
                row.Cells[clmnSendFlag.Index].Value = stringBuilder.ToString();
                i++;
            }
        }

        /// <summary>
        /// Hides the three server-parameter panels together.
        /// </summary>
        private void HideParametersServer()
        {
            PanelParamServer.Visible = PanelParamSurvey.Visible = PanelAdditionalParam.Visible = false;
        }

        /// <summary>
        /// Server parameters and signals are mutually exclusive, so showing one side hides the
        /// other.
        /// </summary>
        private void ShowParametersServer()
        {
            PanelParamServer.Visible = PanelParamSurvey.Visible = PanelAdditionalParam.Visible = true;
            HideSignalsServer();
        }

        private void HideSignalsServer()
        {
            PanelSignalAddr.Visible = false;
        }

        private void ShowSignalsServer()
        {
            PanelSignalAddr.Visible = true;
            HideParametersServer();
        }

        /// <summary>
        /// Picks a free name based on the texts of the current server nodes with the ServerNumb
        /// prefix; an empty result leaves everything unchanged.
        /// </summary>
        private void ToolStripMenuItemAdd_Click(object sender, EventArgs e)
        {
            string name = _viewModel.GetNextAvailableNodeName(treeView1.Nodes[0].Nodes.Cast<TreeNode>().Select(x => x.Text).ToArray(), Resources.ServerNumb);
            if (string.IsNullOrWhiteSpace(name)) return;
            _viewModel.AddServer(name);
            // The node gets key and text equal to the name, and a signals child, which is the same
            // shape UpdateView builds.
            TreeNode node = treeView1.Nodes[0].Nodes.Add(name, name);
            node.Nodes.Add(Resources.ProtocolIec104SignalsTitle, Resources.ProtocolIec104SignalsTitle);
        }

        /// <summary>
        /// Removes by the selected node's text, then drops the node and resyncs; the context menu
        /// only shows this item for server nodes.
        /// </summary>
        private void ToolStripMenuItemRemove_Click(object sender, EventArgs e)
        {
            _viewModel.RemoveServer(treeView1.SelectedNode.Text);
            treeView1.Nodes[0].Nodes.Remove(treeView1.SelectedNode);
            UpdateView();
        }

        /// <summary>
        /// Cancels the menu when nothing is selected or a signals node is selected; otherwise shows
        /// Duplicate only for server nodes, Add only for the root, and Remove only for server
        /// nodes.
        /// </summary>
        private void ContextMenuTreeView_Opening(object sender, CancelEventArgs e)
        {
            if (treeView1.SelectedNode?.Name.Equals(Resources.ProtocolIec104SignalsTitle) ?? true)
            {
                e.Cancel = true;
            }
            else
            {
                tsmiDublicateServer.Visible = treeView1.SelectedNode.Parent?.Equals(treeView1.Nodes[0]) ?? false;
                ToolStripMenuItemAdd.Visible = treeView1.SelectedNode.Parent?.Equals(treeView1.Nodes[0]) != true;
                ToolStripMenuItemRemove.Visible = treeView1.SelectedNode.Parent != null &&
                                                  !treeView1.SelectedNode.Equals(treeView1.Nodes[0]);
                // Remove is greyed out when the configuration has no servers.
                ToolStripMenuItemRemove.Enabled =
                    _viewModel.CzgIec104ClientSettings.Count > 0 && !treeView1.SelectedNode.Equals(treeView1.Nodes[0]);
            }
        }

        /// <summary>
        /// Handles selection of root, server and signals nodes; right clicks select the node first
        /// so the context menu acts on the node under the cursor.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right) treeView1.SelectedNode = e.Node;

            // Clicking the root hides all detail panels and selects no server.
            bool isServerNode = e.Node.Equals(_serverNode);
            PanelAllParams.Visible = !isServerNode;

            if (isServerNode || treeView1.SelectedNode == null) return;

            // Lets the view model resolve which server the node belongs to and update
            // SelectServerIndex before the checks below.
            _viewModel.SelectServer_Changed(e.Node);

            if (_viewModel.SelectServerIndex == -1 ||
                treeView1.SelectedNode.Name.Equals(
                    _viewModel.CzgIec104ClientSettings[_viewModel.SelectServerIndex].ServerProperties.ClientServer.Name))
            {
                ShowParametersServer();
                // Removing the handler before adding it keeps repeated clicks from subscribing
                // UpdateView more than once to the same view model.
                _viewModel.SelectServerParametersViewModel.UpdateServerName -= UpdateView;
                _viewModel.SelectServerParametersViewModel.UpdateServerName += UpdateView;
                PropertiesViewParamServer.SelectedObject = _viewModel.SelectServerParametersViewModel;
                PropertiesViewParamSurvey.SelectedObject = _viewModel.SelectSurveyParametersViewModel;
                PropertiesViewAdditionalOptions.SelectedObject = _viewModel.SelectAdditionalParametersViewModelViewModel;
            }
            else if (treeView1.SelectedNode.Name.Equals(Resources.ProtocolIec104SignalsTitle))
            {
                ShowSignalsServer();
                // Rebuilds the view-model signal list from the model signals, wrapping each so
                // edits go through the command manager.
                _viewModel.SignalsServer.Clear();
                _viewModel.SelectServer?.SignalsItems.Each(x =>
                    _viewModel.SignalsServer.Add(new ProtocolIec104SignalServerItemViewModel(x)
                                                     {
                                                         ViewModel = _viewModel,
                                                         CommandManager = this.CzgCommandManager
                                                     }));
                UpdateSignalDataGrid();
            }
        }

        /// <summary>
        /// Validates the server name, IP address, port and ASDU address, cancelling the edit and
        /// showing a message on bad input.
        /// </summary>
        private void PropertiesViewParamServer_PropertyValueCellValidating(object sender, PropertiesViewCellValidatingEventArgs e)
        {
            if (_viewModel.SelectServer == null) return;

            // Blank input cancels the edit, but the switch still runs; the parse result for blank
            // text is then range-checked as usual.
            if (string.IsNullOrWhiteSpace(e.FormattedValue.ToString())) e.Cancel = true;

            // Parsed once for the numeric cases; the name and IP cases ignore it.
            double value = Melrevio.Common.Common.ParseStringToDouble((string)e.FormattedValue);
            switch (e.PropertyItem.Index)
            {
                case _paramName_PropViewParamServ:
                    // The server's current name is allowed; any other name already used by a
                    // server is rejected. Server nodes are matched by Name, so names must stay
                    // unique.
                    if (!_viewModel.SelectServer.Name.Equals((string)e.FormattedValue) &&
                        _viewModel.CzgIec104ClientSettings.Select(x => x.Name)
                                  .Any(x => x == (string)e.FormattedValue))
                    {
                        Common.Common.ShowError(Resources.Iec104Protocol_ServerNameError_NameTaken);
                        e.Cancel = true;
                    }
                    break;
                case _iPServer_PropViewParamServ:
                    // Accepts any text IPAddress.TryParse accepts, including IPv6 forms.
                    if (!IPAddress.TryParse((string)e.FormattedValue, out var ipAddress))
                    {
                        Common.Common.ShowError(Resources.ControlPermissionForm_Invalid_IP_address_format);
                        e.Cancel = true;
                    }
                    break;
                case _port_PropViewParamServ:
                    // Port must be within 1..65535; the check does not require a whole number.
                    if (value <= 0 || value > UInt16.MaxValue)
                    {
                        Common.Common.ShowError(string.Format(Resources.ValueMustBeInRange, 1, UInt16.MaxValue));
                        e.Cancel = true;
                    }
                    break;
                case _addrASDU_PropViewParamServ:
                    // ASDU address must be within 1..255.
                    if (value <= 0 || value > Byte.MaxValue)
                    {
                        Common.Common.ShowError(string.Format(Resources.ValueMustBeInRange, 1, Byte.MaxValue));
                        e.Cancel = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only the period (item 1) is checked: it must be above 0 and at most _maxPropParamSurvey
        /// (600).
        /// </summary>
        private void PropertiesViewParamSurvey_PropertyValueCellValidating(object sender, PropertiesViewCellValidatingEventArgs e)
        {
            double value = Melrevio.Common.Common.ParseStringToDouble(e.FormattedValue.ToString());
            switch (e.PropertyItem.Index)
            {
                case _intervalGeneralSec_PropParamSurvey:
                    if (value <= 0 || value > _maxPropParamSurvey)
                    {
                        Common.Common.ShowError(string.Format(Resources.ValueMustBeInRange, 1, _viewModel.MaxSurveyPeriod));
                        e.Cancel = true;
                    }

                    break;
            }
        }

        /// <summary>
        /// Validates entered values of iec-104 additional options
        /// </summary>
        private void PropertiesViewAdditionalOptions_PropertyValueCellValidating(object sender, PropertiesViewCellValidatingEventArgs e)
        {
            // Checkbox items supply a bool and need no range check.
            if (e.FormattedValue is bool) return;
            double value = Melrevio.Common.Common.ParseStringToDouble((string) e.FormattedValue);
            // Fractional input cancels the edit without a message; the switch still runs on the
            // same value.
            if (!value.Equals((int) value)) e.Cancel = true;

            switch (e.PropertyItem.Index)
            {
                case _ASDUAdrLenth_AdditionalOptions:
                    if (value <= 0 || value > _maxASDUAdrLenth)
                    {
                        Common.Common.ShowError(string.Format(Resources.ValueMustBeInRange, 1, _maxASDUAdrLenth));
                        e.Cancel = true;
                    }
                    break;
                case _FieldSize_AdditionalOptions:
                    if (value <= 0 || value > _maxFieldSize)
                    {
                        Common.Common.ShowError(string.Format(Resources.ValueMustBeInRange, 1, _maxFieldSize));
                        e.Cancel = true;
                    }
                    break;
                case _AddrObjectInfoSize_AdditionalOptions:
                    if (value <= 0 || value > _maxAddrObjectInfoSize)
                    {
                        Common.Common.ShowError(string.Format(Resources.ValueMustBeInRange, 1, _maxAddrObjectInfoSize));
                        e.Cancel = true;
                    }
                    break;
                // Both of these items share the range 1..32767.
                case _APDUNoAcceptMaxCount_AdditionalOptions:
                case _DispatchACKUponReceiptAPDU_AdditionalOptions:
                    if (value <= 0 || value > Int16.MaxValue)
                    {
                        Common.Common.ShowError(string.Format(Resources.ValueMustBeInRange, 1, Int16.MaxValue));
                        e.Cancel = true;
                    }

                    break;
                // TimeoutOnAcknowledgementIfNoDataMessagePresent must be strictly below the stored
                // TimeOutOnSenderOrTestingAPDU; for example, with the latter at 15, entering 15
                // fails. Then falls through to the 1..255 check.
                case _TimeoutOnAcknowledgementIfNoDataMessagePresent_AdditionalOptions:
                    if (value >= _viewModel.SelectServer?.AdditionalParameters.TimeOutOnSenderOrTestingAPDU)
                    {
                        Common.Common.ShowError(Resources.iec104errort1t2);
                        e.Cancel = true;
                    }
                    goto case _TimeoutForSendingTestBlocksInCaseOfLongIdleTime_AdditionalOptions;
                // The mirror rule: TimeOutOnSenderOrTestingAPDU must be strictly above the stored
                // acknowledgement timeout. If no server is selected, the comparison with null is
                // false and no error is raised.
                case _TimeOutOnSenderOrTestingAPDU_AdditionalOptions:
                    if (value <= _viewModel.SelectServer?.AdditionalParameters.TimeoutOnAcknowledgementIfNoDataMessagePresent)
                    {
                        Common.Common.ShowError(Resources.iec104errort1t2);
                        e.Cancel = true;
                    }
                    goto case _TimeoutForSendingTestBlocksInCaseOfLongIdleTime_AdditionalOptions;
                // Shared range check, also reached by the two goto cases above.
                case _TimeOutEstablishedConnected_AdditionalOptions:
                case _TimeoutForSendingTestBlocksInCaseOfLongIdleTime_AdditionalOptions:
                    if (value <= 0 || value > Byte.MaxValue)
                    {
                        Common.Common.ShowError(string.Format(Resources.ValueMustBeInRange, 1, Byte.MaxValue));
                        e.Cancel = true;
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Selects whatever lies under the cursor; a click on empty space clears the selected
        /// server and hides the panels.
        /// </summary>
        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = treeView1.GetNodeAt(e.X, e.Y);
            treeView1.SelectedNode = node;
            if (node != null) return;
            _viewModel.SelectServerIndex = -1;
            UpdateView();
        }
        
        /// <summary>
        /// Asks for a count between 1 and 10000 and appends that many signals to the selected
        /// server; nothing happens without a selected server or if the dialog is cancelled.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (_viewModel.SelectServer == null || InputNumberDialog.Show(Resources.SignalsNumber, Resources.SignalsNumber, 1, 10000, out decimal value) != DialogResult.OK) return;
            _viewModel.AddSignalServer((int) value);
            UpdateSignalDataGrid();
        }

        /// <summary>
        /// Commits one edited cell to the view model; an invalid name or address is reverted in the
        /// cell and returns before the grid is repainted.
        /// </summary>
        private void dataGridViewServerSignals_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _viewModel.SignalsServer.Count || _viewModel.SelectServer == null) return;

            if (e.ColumnIndex == clmnSendFlag.Index)
            {
                // Turns the comma list from the check-combo cell back into one bool per dictionary
                // key. Matching walks the keys in order and moves to the next entry only on a
                // match, so entries must come in key order; for example, keys A, B, C with text
                // "A, C" give true, false, true.
                string[] values = dataGridViewServerSignals[e.ColumnIndex, e.RowIndex].Value.ToString().Split(',');
                int countFirstRow = 0;
                List<bool> newFlagBoolSignal = new List<bool>();
                for (int i = 0; i < _viewModel.SelectServer.CombobxDictionary.Count; i++)
                {
                    newFlagBoolSignal.Add(false);
                    if (values.Length <= countFirstRow || !values[countFirstRow].Trim().Equals(_viewModel.SelectServer.CombobxDictionary.Keys.ToArray()[i])) continue;

                    newFlagBoolSignal[i] = true;
                    countFirstRow++;
                }

                // Compares with the model's flags so an unchanged selection doesn't create a
                // command.
                if (!_viewModel.SelectServer.SignalsItems[e.RowIndex].Flags.Select(item => item.Flag).SequenceEqual(newFlagBoolSignal))
                    _viewModel.SignalsServer[e.RowIndex].ChangeFlags(newFlagBoolSignal, clmnSendFlag.HeaderText);
                _viewModel.UpdateProperties();
            }
            else if (e.ColumnIndex == clmnName.Index)
            {
                // A blank name, or one equal to any signal's name (the row's own name included),
                // puts back the stored name.
                string newValue = dataGridViewServerSignals[e.ColumnIndex, e.RowIndex].Value?.ToString() ?? string.Empty;
                if (_viewModel.SignalsServer.Select(x => x.SignalName).Any(x => x.Equals(newValue)) ||
                    string.IsNullOrWhiteSpace(newValue))
                {
                    dataGridViewServerSignals[e.ColumnIndex, e.RowIndex].Value =
                        _viewModel.SignalsServer[e.RowIndex].SignalName;
                    return;
                }
                _viewModel.SignalsServer[e.RowIndex].ChangeName(newValue, clmnName.HeaderText);
            }
            else if (e.ColumnIndex == clmnType.Index)
            {
                string value = dataGridViewServerSignals[e.ColumnIndex, e.RowIndex].Value?.ToString() ?? string.Empty;
                // The combo text must be a SignalType member name, and the column items are "bool"
                // and "float32"; Enum.Parse throws on text that is not a member name.
                _viewModel.SignalsServer[e.RowIndex].ChangeType((SignalType) Enum.Parse(typeof(SignalType), value), clmnType.HeaderText);
            }
            else if (e.ColumnIndex == clmnAddress.Index)
            {
                // Text is parsed as a double and truncated to int; duplicates, blanks and values
                // of 0 or less put back the stored address.
                int newValue = (int) Melrevio.Common.Common.ParseStringToDouble(dataGridViewServerSignals[e.ColumnIndex, e.RowIndex].Value?.ToString());
                if (_viewModel.SignalsServer.Select(x => x.AddressSignal).Any(x => x.Equals(newValue)) ||
                    string.IsNullOrWhiteSpace((string)dataGridViewServerSignals[e.ColumnIndex, e.RowIndex].Value) ||
                    newValue <= 0)
                {
                    dataGridViewServerSignals[e.ColumnIndex, e.RowIndex].Value =
                        _viewModel.SignalsServer[e.RowIndex].AddressSignal;
                    return;
                }
                _viewModel.SignalsServer[e.RowIndex].ChangeAddress(newValue, clmnAddress.HeaderText);
            }

            UpdateSignalDataGrid();
        }


        /// <summary>
        /// Before the send-flag editor opens, fills the cell with the dictionary Keys of the set
        /// flags, since CellEndEdit parses Keys while UpdateSignalDataGrid displays Values.
        /// </summary>
        private void dataGridViewServerSignals_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridCheckComboBoxCell checkBox;
            if (e.ColumnIndex != clmnSendFlag.Index ||
                (checkBox = dataGridViewServerSignals[e.ColumnIndex, e.RowIndex] as DataGridCheckComboBoxCell) ==
                null || _viewModel.SelectServer == null) return;
            StringBuilder stringBuilder = new StringBuilder(string.Empty);
            ProtocolIec104SignalServer signal = _viewModel.SelectServer.SignalsItems[e.RowIndex];
            for (int i = 0; i < _viewModel.SelectServer.CombobxDictionary.Count; i++)
                if (signal.Flags[i].Flag)
                    stringBuilder.Append(_viewModel.SelectServer.CombobxDictionary.Keys.ToArray()[i]).Append(", ");
            // The trailing ", " added after each key is trimmed; both Value and the cell's _value
            // are set so the editor starts from the model's flags.
            checkBox.Value = checkBox._value = stringBuilder.ToString().TrimEnd(',', ' ');
        }

        /// <summary>
        /// The grid menu opens only on a signals page with at least one selected cell. Paste is
        /// shown only when every selected cell is in one column, and that column is Name or
        /// Address.
        /// </summary>
        private void cmsDgvSignals_Opening(object sender, CancelEventArgs e)
        {
            if (!(treeView1.SelectedNode?.Name.Equals(Resources.ProtocolIec104SignalsTitle) ?? false) ||
                dataGridViewServerSignals.SelectedCells.Count == 0)
            {
                e.Cancel = true;
                return;
            }

            IEnumerable<DataGridViewCell> cells = dataGridViewServerSignals.SelectedCells.OfType<DataGridViewCell>();
            tsmiCopyNames.Visible = cells.Any();
            tsmiPasteNames.Visible = cells.Select(x => x.ColumnIndex).Distinct().Count() == 1 && cells.All(c => c.ColumnIndex.In(clmnName.Index, clmnAddress.Index));
        }

        /// <summary>
        /// Asks the view model to duplicate the current server, then resyncs the tree so the copy
        /// gets a node.
        /// </summary>
        private void tsmiDublicateServer_Click(object sender, EventArgs e)
        {
            _viewModel.DublicateServer();
            UpdateView();
        }

        /// <summary>
        /// Copies the selected cells' displayed text, ordered by row and separated by CRLF, with
        /// the final line break removed; for example, selected rows 3 and 1 holding "b" and "a"
        /// give "a\r\nb".
        /// </summary>
        private void tsmiCopyNames_Click(object sender, EventArgs e)
        {
            string result = string.Empty;
            DataGridViewCell[] cells = new DataGridViewCell[dataGridViewServerSignals.SelectedCells.Count];
            dataGridViewServerSignals.SelectedCells.CopyTo(cells, 0);
            List<DataGridViewCell> sortedCells = cells.OrderBy(c => c.RowIndex).ToList();
            result = sortedCells.Aggregate(result, (current, cell) => $"{current}{cell.FormattedValue}\r\n").TrimEnd('\n').TrimEnd('\r');
            
            // An empty result leaves the clipboard unchanged.
            if (!string.IsNullOrEmpty(result)) Clipboard.SetText(result);
        }

        private void tsmiPasteNames_Click(object sender, EventArgs e)
        {
            // Pastes clipboard lines downward from the topmost selected row in the first selected
            // cell's column, writing through the view model.
            if (!Clipboard.ContainsText() || dataGridViewServerSignals.SelectedCells.Count == 0) return;
            string[] values = GetClipboardValues().ToArray();
            if (values.IsEmpty()) return;
            int selectedColumn = dataGridViewServerSignals.SelectedCells[0].ColumnIndex;

            List<DataGridViewCell> cells = dataGridViewServerSignals.SelectedCells
                                                                    .Cast<DataGridViewCell>()
                                                                    .Where(c => c.ColumnIndex == selectedColumn)
                                                                    .OrderBy(c => c.RowIndex).ToList();
            if (cells.IsEmpty()) return;
            // Ends an open edit first so a pending cell value cannot overwrite the pasted values
            // later.
            if (dataGridViewServerSignals.IsCurrentCellInEditMode) dataGridViewServerSignals.EndEdit();

            dataGridViewServerSignals.SuspendLayout();
            // Only the first selected row matters; values fill consecutive rows from there, so
            // selecting rows 2 and 5 and pasting three lines writes rows 2, 3 and 4.
            int startIndex = cells[0].RowIndex;

            if (selectedColumn == clmnName.Index)
            {
                // The count is capped at the rows left; with 10 rows, start 7 and 5 values, only 3
                // are written.
                _viewModel.ChangeManySignalNames(startIndex, Math.Min(values.Length, dataGridViewServerSignals.RowCount - startIndex), values);
            }
            else if (selectedColumn == clmnAddress.Index && !_viewModel.ChangeManySignalAddresses(startIndex, Math.Min(values.Length, dataGridViewServerSignals.RowCount - startIndex), values))
            {
                // Layout is resumed on this early return too, so Suspend and Resume stay paired.
                dataGridViewServerSignals.ResumeLayout();
                Common.Common.ShowInfo(Resources.Iec104Client_AddressError);
                return;
            }

            dataGridViewServerSignals.ResumeLayout();
            UpdateSignalDataGrid();
        }

        /// <summary>
        /// Splits clipboard text into trimmed non-empty lines and makes repeats distinct by suffix;
        /// for example, a, a, b, a becomes a, a_1, b, a_2.
        /// </summary>
        private IEnumerable<string> GetClipboardValues()
        {
            List<string> clipboardValues = Clipboard.GetText().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => v.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToList();

            Dictionary<string, int> valuesCount = new Dictionary<string, int>();
            List<string> result = new List<string>();

            foreach (var v in clipboardValues)
            {
                if (valuesCount.ContainsKey(v))
                {
                    valuesCount[v]++;
                    result.Add($"{v}_{valuesCount[v]}");
                }
                else
                {
                    // The first occurrence stores 0 and stays unsuffixed, so the first repeat gets
                    // _1.
                    valuesCount[v] = 0;
                    result.Add(v);
                }
            }

            return result;
        }

        /// <summary>
        /// Removes all selected rows through the view model, then repaints and clears the
        /// selection, because the old row indices no longer refer to the same signals.
        /// </summary>
        private void actRemoveSignal_Execute(object sender, EventArgs e)
        {
            if (dataGridViewServerSignals.SelectedRows.Count <= 0) return;
            _viewModel.RemoveSignalServer(
                dataGridViewServerSignals.SelectedRows.Cast<DataGridViewRow>().ToArray());
            UpdateSignalDataGrid();
            dataGridViewServerSignals.ClearSelection();
        }

        /// <summary>
        /// Polled by the action list to enable Remove only while rows are selected; it does nothing
        /// before a configuration is loaded.
        /// </summary>
        private void actRemoveSignal_Update(object sender, EventArgs e)
        {
            if (CZGConfig == null || !(sender is Crad.Windows.Forms.Actions.Action actionList)) return;
            actionList.Enabled = dataGridViewServerSignals.SelectedRows.Cast<DataGridViewRow>().Any();
        }

        /// <summary>
        /// Move down is enabled only if no selected row is the last one, which keeps Index + 1
        /// within the grid in actMoveSignalDown_Execute.
        /// </summary>
        private void actMoveSignalDown_Update(object sender, EventArgs e)
        {
            DataGridViewRow[] rows = dataGridViewServerSignals.SelectedRows.Cast<DataGridViewRow>().ToArray();
            if (CZGConfig == null || !(sender is Crad.Windows.Forms.Actions.Action actionList)) return;
            actionList.Enabled = rows.Any() && !rows.Any(x => x.Index + 1 >= dataGridViewServerSignals.RowCount);
        }

        /// <summary>
        /// Move up is enabled only if no selected row is the first one.
        /// </summary>
        private void actMoveSignalUp_Update(object sender, EventArgs e)
        {
            if (CZGConfig == null || !(sender is Crad.Windows.Forms.Actions.Action actionList)) return;
            IEnumerable<DataGridViewRow> selectedRows = dataGridViewServerSignals.SelectedRows.Cast<DataGridViewRow>();
            actionList.Enabled = selectedRows.Any() && !selectedRows.Any(item => item.Index == 0);
        }

        /// <summary>
        /// The row objects are captured before the move; the grid keeps the same row objects, so
        /// after repainting, each one's Index is its old position and the selection moves up by
        /// one.
        /// </summary>
        private void actMoveSignalUp_Execute(object sender, EventArgs e)
        {
            DataGridViewRow[] rows = dataGridViewServerSignals.SelectedRows.Cast<DataGridViewRow>().ToArray();
            if (rows.IsEmpty()) return;
            _viewModel.MoveUpSignal(rows);
            UpdateSignalDataGrid();
            dataGridViewServerSignals.ClearSelection();
            foreach (DataGridViewRow row in rows.Where(x => x.Index > 0))
                dataGridViewServerSignals.Rows[row.Index - 1].Selected = true;
        }

        /// <summary>
        /// Mirrors the move-up handler, reselecting the row below each moved row; it relies on the
        /// Update handler keeping the last row unselected.
        /// </summary>
        private void actMoveSignalDown_Execute(object sender, EventArgs e)
        {
            DataGridViewRow[] rows = dataGridViewServerSignals.SelectedRows.Cast<DataGridViewRow>().ToArray();
            if (rows.IsEmpty()) return;
            _viewModel.MoveDownSignal(rows);
            UpdateSignalDataGrid();
            dataGridViewServerSignals.ClearSelection();
            foreach (DataGridViewRow row in rows.Where(x => x.Index < dataGridViewServerSignals.RowCount))
                dataGridViewServerSignals.Rows[row.Index + 1].Selected = true;
        }

        /// <summary>
        /// Only warns and never cancels: the cell's stored Value is checked, not the text being
        /// typed, and CellEndEdit reverts addresses of 0 or less.
        /// </summary>
        private void dataGridViewServerSignals_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!(e.RowIndex >= 0 && e.ColumnIndex >= 0) ||
                dataGridViewServerSignals[e.ColumnIndex, e.RowIndex].Value?.ToString() == null) return;

            //ADDRESS SIGNAL = 2
            if (e.ColumnIndex == 2 &&
                int.TryParse(dataGridViewServerSignals[e.ColumnIndex, e.RowIndex].Value.ToString(),
                             out int signalAddress) && signalAddress <= 0)
                Common.Common.ShowError(string.Format(Resources.ValueMustBeGreatOrEqual, 1));
        }
    }
}
