/*
 * Holds the helper types the main form uses for its terminal tree and for settings reports. A
 * comparer orders tree nodes: child nodes keep their current positions, and top-level nodes are
 * ordered by the terminal in their tag, using terminal ID, object name or caption as the key.
 * SettingsReportJob carries everything one report run needs. GenerateReport writes a text or Word
 * settings report, with one file per setting group on newer configurations, then hands printing to
 * the form's thread; OnReportCompleted then clears the terminal's report state. The context
 * classes pair a node or terminal with the form, so inserting into the tree, selecting, and
 * registering with the status form can each be called on their own.
 */
using Syrotec.AltFXtension;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.AntiFlickerControls;
using static Melrevio.Common.Types;
using Melrevio.UUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices.Reports;
using System.IO;

namespace Melrevio.ARM
{
    public sealed partial class MainForm : Form, ISettingsSupport, ICommandSubscriber
    {
        #region TerminalsSorterByTermID

        #region TerminalSortType enum

        /// <summary>
        /// Key that a TerminalsSorterByTermID instance uses for top-level terminal nodes. Each key
        /// falls back to a second one on ties: ObjectName and Caption fall back to terminal ID, and
        /// TerminalID falls back to Config.Client.ProtectObject.
        /// </summary>
        private enum TerminalSortType
        {
            TerminalID, ObjectName, Caption
        }

        #endregion

        /// <summary>
        /// Untyped comparer whose Compare casts both arguments to TreeNode, so it can only be given
        /// tree node collections.
        /// </summary>
        private class TerminalsSorterByTermID : IComparer
        {
            /// <summary>
            /// Sort key fixed at construction; it only affects nodes that reach the terminal
            /// comparison below.
            /// </summary>
            private readonly TerminalSortType SortType;

            public TerminalsSorterByTermID(TerminalSortType sorttype)
            {
                this.SortType = sorttype;
            }

            #region IComparer Members

            public int Compare(object x, object y)
            {
                TreeNode xnode = (TreeNode)x;
                TreeNode ynode = (TreeNode)y;
                // Two child nodes on the same level keep their current order. Nodes under
                // different parents follow their parents' indexes, and siblings follow their own
                // indexes. Parents are told apart by Text, so children of two parents with equal
                // text are ordered by their own Index alone.
                if (xnode.Level == ynode.Level && xnode.Level != 0)
                {
                    if (!xnode.Parent.Text.Equals(ynode.Parent.Text))
                    {
                        return xnode.Parent.Index - ynode.Parent.Index;
                    }
                    return xnode.Index - ynode.Index;
                }

                // Root nodes, and nodes on different levels, are ordered by their terminal. The
                // result is null when the tag is not an ARMMenuInfo or its Terminal is not a
                // TerminalE3 terminal.
                var xinfo = xnode.Tag.As<ARMMenuInfo>().Maybe(info => info.Terminal as Melrevio.ARMLib.Terminals.TerminalE3.Terminal);
                var yinfo = ynode.Tag.As<ARMMenuInfo>().Maybe(info => info.Terminal as Melrevio.ARMLib.Terminals.TerminalE3.Terminal);

                // A node whose terminal is missing, or lacks Config or Config.Client, sorts after
                // a node whose terminal has both. Two nodes with no terminal at all compare equal.
                if (xinfo == null && yinfo == null)
                {
                    return 0;
                }
                if (xinfo == null || xinfo.Config == null || xinfo.Config.Client == null)
                {
                    return 1;
                }
                if (yinfo == null || yinfo.Config == null || yinfo.Config.Client == null)
                {
                    return -1;
                }

                var result = 0;
                switch (this.SortType)
                {
                    case TerminalSortType.ObjectName:
                        // The first six characters of each default caption are skipped, so
                        // ordering runs on the rest of the caption. Equal remainders fall back to
                        // terminal ID.
                        result = string.CompareOrdinal(xinfo.GetDefaultCaption().Substring(6), yinfo.GetDefaultCaption().Substring(6));
                        if (result == 0)
                        {
                            result = xinfo.TerminalId - yinfo.TerminalId;
                        }
                        break;
                    case TerminalSortType.TerminalID:
                        // Plain difference of IDs: IDs 3 and 7 give -4, so terminal 3 comes first.
                        // Equal IDs fall back to an ordinal comparison of the protect object
                        // names.
                        result = xinfo.TerminalId - yinfo.TerminalId;
                        if (result == 0)
                        {
                            result = string.CompareOrdinal(xinfo.Config.Client.ProtectObject, yinfo.Config.Client.ProtectObject);
                        }
                        break;
                    case TerminalSortType.Caption:
                        // Ordinal comparison of the current captions, so upper-case letters sort
                        // before lower-case ones. Equal captions fall back to terminal ID.
                        result = string.CompareOrdinal(xinfo.GetCaption(), yinfo.GetCaption());
                        if (result == 0)
                        {
                            result = xinfo.TerminalId - yinfo.TerminalId;
                        }
                        break;
                }

                return result;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// The refresh-settings button is enabled only while online. OnReportCompleted also calls
        /// this through InvokeControlAction once a report finishes.
        /// </summary>
        private void HandleOfflineChanged()
        {
            toolStripButtonRefreshSettings.Enabled = !IsOffline;
        }

        private void cmsTreeViewTerminals_Opening(object sender, EventArgs e)
        {
            // Runs when the terminal tree's context menu is about to open, so menu item state is
            // set for the currently selected terminal just before the menu is shown.
            this.SetEnableMainMenuItems(this.CurrTreeSelTerminal, false);
        }

        private void toolStripTerminalSettings_VisibleChanged(ToolStrip ts)
        {
            // Called whenever the settings toolbar's visibility changes, so the terminals count
            // label is rebuilt each time.
            this.UpdateTerminalsCountLabel();
        }

        #region Nested type: Predicates

        /// <summary>
        /// Stateless predicate methods, shared through the single Instance that the static
        /// constructor creates.
        /// </summary>
        [Serializable]
        private sealed class Predicates
        {
            public static readonly Predicates Instance;

            static Predicates()
            {
                Instance = new Predicates();
            }

            internal bool IsAddressesAsduParameter(CzgEthernetProtocolAdditionalParameter x)
            {
                // Matches the additional Ethernet protocol parameter whose Index equals the form's
                // IndexAddressesASDU.
                return x.Index == IndexAddressesASDU;
            }

            internal bool IsSelectedMenu(MenuRecord menu)
            {
                // Matches the menu record whose ID equals the Menu value stored in application
                // settings.
                return menu.ID == Settings.Default.Menu;
            }

            internal bool HasNoCounters(LzgProgramProtocol p)
            {
                // True for protocols whose Counters1 collection was never assigned.
                return p.Counters1 == null;
            }

            internal bool IsProtect46(CzgProtect2 p)
            {
                return p.LzgProtect.Index == 46;
            }
        }

        #endregion

        #region Nested type: SettingsReportJob

        /// <summary>
        /// State for one settings-report run, filled in by the form before GenerateReport runs.
        /// fileNamesGroupReports must be non-null before a run that writes per-group files, because
        /// group paths are added to it.
        /// </summary>
        private sealed class SettingsReportJob
        {
            public Terminal terminal;
            public CultureInfo ownerThreadCulture;
            public Boolean mayBeMailReport;
            /// <summary>
            /// Only FilterIndex is read, and only when mayBeMailReport is false: 1 selects the text
            /// report and 2 the Word report.
            /// </summary>
            public SaveFileDialog saveReportDialog;
            /// <summary>
            /// When left null, GenerateReport creates it from terminal and fileName.
            /// </summary>
            public ReportWaitObject reportWaitObject;
            public String fileName;
            /// <summary>
            /// Copied into ReportWaitObject.ToPrint only when GenerateReport creates that object;
            /// whether printing happens is decided by print.
            /// </summary>
            public Boolean toPrint;
            public Boolean isMailMaker;
            /// <summary>
            /// Per-group output paths collected by GenerateReport. When the list is non-empty,
            /// PrintGeneratedReports prints these files instead of fileName.
            /// </summary>
            public List<String> fileNamesGroupReports;
            public Boolean print;
            public MainForm owner;

            /// <summary>
            /// Builds path/fn_label+ext for group i. The label is the 1-based group number when the
            /// group name is empty; otherwise it is the name with invalid file-name characters
            /// removed and trimmed. The active group also gets a resource suffix. Example: path
            /// out, fn rep, ext .txt and unnamed group 0 give out\rep_1.txt.
            /// </summary>
            internal void GetGroupFileName(Int32 i, String path, String fn, String ext, out String fileNameGroup)
            {
                var str = String.Empty;
                if (terminal.Config91.SettingSuiteList[i].Name == String.Empty)
                {
                    str += (i + 1);
                }
                else
                {
                    str += Common.Common.RemoveInvalidFileNameChars(terminal.Config91.SettingSuiteList[i].Name).Trim();
                }

                if (i == terminal.Config91.SettingSuiteList.ActiveSettingsIndex)
                {
                    str += Syrotec.WpfLibrary.Properties.Resources.MainForm_GenerateSettingsReport__active;
                }

                fileNameGroup = Path.Combine(path, fn + "_" + str + ext);
            }

            internal void GenerateReport()
            {
                try
                {
                    // Applies the owner's UI culture to the running thread, so resource strings in
                    // the log and in message boxes match the form's language.
                    Thread.CurrentThread.CurrentUICulture = ownerThreadCulture;
                    owner.Log.Info(Melrevio.ARM.Properties.Resources.MainForm_BeginGeneratingSettingsReport, terminal.GetCaption());

                    // A mail report is always the text report (type 1). Otherwise the dialog's
                    // filter index decides, and any value other than 1 or 2 writes no report but
                    // can still reach printing.
                    var repType = mayBeMailReport ? 1 : saveReportDialog.FilterIndex;
                    // Version data comes from the terminal's system info only when it is present,
                    // non-empty and valid. Otherwise it is taken from
                    // reportWaitObject.CreateInfoFilesList.
                    var useTermVerInfo = terminal.MapMeasurements.SystemInfo != null && terminal.MapMeasurements.SystemInfo.Data.Any() && terminal.MapMeasurements.SystemInfo.IsValid;
                    if (reportWaitObject == null)
                    {
                        reportWaitObject = new ReportWaitObject(terminal, fileName) { ToPrint = toPrint };
                    }
                    var TermVerInfo = useTermVerInfo ? terminal.MapMeasurements.SystemInfo.Data : reportWaitObject.CreateInfoFilesList();
                    var is81 = terminal.Config.CzgVersion < "4.1.0.0";

                    if (repType == 1)
                    {
                        // For older configurations the generator gets info-file data and
                        // DspIdleTimes; only newer ones get the hardware block configuration list.
                        var gen = new CzgConfigSettingsTxtReportgenerator
                        {
                            Data = is81 ? reportWaitObject.CreateInfoFilesList() : TermVerInfo,
                            DspIdleTimes91 = reportWaitObject.DspIdleTimes91,
                            DspIdleTimes = is81 ? reportWaitObject.DspIdleTimes : null,
                            ActiveSetting = terminal.ShConfigFile == null ? null : terminal.ShConfigFile.ActiveSettingIndex.ToString(),
                            SystemInfo = useTermVerInfo ? terminal.MapMeasurements.SystemInfo.CreateSystemInformationList() : null,
                            ServVersion =
                                terminal.WorkMode == TerminalWorkMode.Online ? terminal.tcpConnection.ServVersion : null,
                            IsLzgMemoryBlockDspIdleTimes = reportWaitObject.lzgMemoryBlockDspIdleTimes != null,
                            BlockHardwareConfigurationDataList = !is81 ? reportWaitObject.BlockHardwareConfigurationDataList : null
                        };

                        if (is81)
                        {
                            gen.GenerateReport(terminal.Config81, Common.Common.RemoveInvalidPathChars(fileName), true);
                        }
                        else if (terminal.Config.CzgVersion < "4.5.0.7" || terminal.Config91.SettingSuiteList.Count == 1)
                        {
                            gen.GenerateReport2(terminal.Config91, Common.Common.RemoveInvalidPathChars(fileName), true, 0);
                        }
                        else
                        {
                            // Group files are placed beside fileName and named from its base name
                            // and extension by GetGroupFileName.
                            string fileToOpen = Path.GetDirectoryName(fileName);
                            string fpreffix = Path.GetFileNameWithoutExtension(fileName);
                            string fextension = Path.GetExtension(fileName);

                            var groupsCount = terminal.Config91.SettingSuiteList.Count;
                            IEnumerable<int> settingsRangeToPrint;
                            // A mail report with more groups than Features.MaxPageSettingsCount
                            // contains only the active group; otherwise every group is written.
                            // Example: 10 groups over the limit with active index 3 give the range
                            // {3}.
                            if (groupsCount > Features.MaxPageSettingsCount && isMailMaker)
                            {
                                settingsRangeToPrint = Enumerable.Range(terminal.Config91.SettingSuiteList.ActiveSettingsIndex, 1);
                            }
                            else
                            {
                                settingsRangeToPrint = Enumerable.Range(0, groupsCount);
                            }

                            foreach (var settings in settingsRangeToPrint)
                            {
                                var fnameGroup = string.Empty;
                                GetGroupFileName(settings, fileToOpen, fpreffix, fextension, out fnameGroup);
                                fileNamesGroupReports.Add(fnameGroup);
                                gen.GenerateReport2(terminal.Config91, fnameGroup, true, settings);
                                // If a group file was not created, the run returns at once. The
                                // remaining groups and printing are skipped, but the paths already
                                // added to the list stay there.
                                if (!File.Exists(fnameGroup))
                                {
                                    return;
                                }
                            }
                        }
                    }
                    else if (repType == 2)
                    {
                        var gen = new CzgConfigUstavkaDocXReportGenerator
                        {
                            Data = is81 ? reportWaitObject.CreateInfoFilesList() : TermVerInfo,
                            DspIdleTimes91 = reportWaitObject.DspIdleTimes91,
                            DspIdleTimes = is81 ? reportWaitObject.DspIdleTimes : null,
                            ActiveSetting = terminal.ShConfigFile == null ? null : terminal.ShConfigFile.ActiveSettingIndex.ToString(),
                            ServVersion = terminal.WorkMode == TerminalWorkMode.Online ? terminal.tcpConnection.ServVersion : null,
                            SystemInfo = !is81 && terminal.Config91.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] >= "4.3.0.0" && terminal.MapMeasurements.SystemInfo != null && terminal.MapMeasurements.SystemInfo.IsValid
                                ? terminal.MapMeasurements.SystemInfo.CreateSystemInformationList()
                                : null,
                            BlockHardwareConfigurationDataList = !is81 ? reportWaitObject.BlockHardwareConfigurationDataList : null
                        };

                        if (is81)
                        {
                            gen.GenerateReport(terminal.Config81, fileName);
                        }
                        else if (terminal.Config.CzgVersion < "4.5.0.7" || terminal.Config91.SettingSuiteList.Count == 1)
                        {
                            gen.GenerateReport2(terminal.Config91, fileName, 0);
                        }
                        else
                        {
                            var settingsBegin = 0;
                            var settingsCount = terminal.Config91.SettingSuiteList.Count;
                            // Unlike the text path, too many groups are put to the user as a
                            // question. Any answer other than Yes limits the output to the active
                            // group, and this applies to every Word report, not only mail ones.
                            if (settingsCount > Features.MaxPageSettingsCount)
                            {
                                var dlgres =
                                    Common.Common.ShowInfoYesNo(
                                        string.Format(Melrevio.ARM.Properties.Resources.MainForm_GenerateReportSettingGroups, settingsCount));

                                if (dlgres != DialogResult.Yes)
                                {
                                    settingsBegin = terminal.Config91.SettingSuiteList.ActiveSettingsIndex;
                                    settingsCount = 1;
                                }
                            }


                            var settingsRangeToPrint = Enumerable.Range(settingsBegin, settingsCount);

                            string fileToOpen = Path.GetDirectoryName(fileName);
                            string fpreffix = Path.GetFileNameWithoutExtension(fileName);
                            string fextension = Path.GetExtension(fileName);

                            foreach (var settings in settingsRangeToPrint)
                            {
                                var fnameGroup = string.Empty;
                                GetGroupFileName(settings, fileToOpen, fpreffix, fextension, out fnameGroup);
                                // As on the text path, Word group files are added to
                                // fileNamesGroupReports, so printing uses the group files.
                                fileNamesGroupReports.Add(fnameGroup);
                                gen.GenerateReport2(terminal.Config91, fnameGroup, settings);
                                // A missing group file stops the run in the same way as on the
                                // text path.
                                if (!File.Exists(fnameGroup))
                                {
                                    return;
                                }
                            }
                        }
                    }

                    if (print)
                    {
                        // Invoke runs printing on the form's thread and blocks this thread until
                        // PrintGeneratedReports returns.
                        owner.Invoke(new Action(PrintGeneratedReports));
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // Access failures only show a message that names fileName; ReportGenerating is
                    // left unchanged.
                    System.Windows.Forms.MessageBox.Show(string.Format(Common.Properties.Resources.FileFolderAccessError, fileName), Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    // Other failures are logged, clear ReportGenerating so that OnReportCompleted
                    // skips its success log line, and are shown with DefaultDesktopOnly on the
                    // active desktop.
                    owner.Log.Info(string.Format(CultureInfo.CurrentCulture, Melrevio.ARM.Properties.Resources.MainForm_reportGenerator_CompletedWithErrorMsg, ex.Message));
                    terminal.ReportGenerating = false;
                    System.Windows.Forms.MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Melrevio.ARM.Properties.Resources.MainForm_reportGenerator_CompletedWithErrorMsg, ex.Message), Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }

            internal void PrintGeneratedReports()
            {
                if (fileNamesGroupReports.Any())
                {
                    owner.PrintSettings(fileNamesGroupReports);
                }
                else
                {
                    owner.PrintSettings(fileName);
                }
            }

            /// <summary>
            /// Receives the finished report task but does not read it. It detaches the wait object,
            /// logs success only if ReportGenerating is still set, clears the flag, and updates the
            /// refresh button through the form's thread.
            /// </summary>
            internal void OnReportCompleted(Task prevTask)
            {
                Thread.CurrentThread.CurrentUICulture = ownerThreadCulture;
                terminal.ReportWaitObject = null;
                if (terminal.ReportGenerating)
                {
                    owner.Log.Info(Melrevio.Common.Properties.Resources.Melrevio_ARM_StrReportGenerated, terminal.GetCaption());
                }
                terminal.ReportGenerating = false;
                owner.InvokeControlAction(() => owner.HandleOfflineChanged());
            }
        }

        #endregion

        #region Nested type: TerminalNodeContext

        /// <summary>
        /// Carries a newly built terminal node between tree insertion and selection.
        /// InsertTerminalNode may repoint treeNode, so SelectTerminalNode must run after it.
        /// </summary>
        private sealed class TerminalNodeContext
        {
            public TreeNode treeNode;
            public Boolean currentTerminalNeedUpdate;
            public TerminalContext terminalContext;

            internal void InsertTerminalNode(TreeViewNF tree)
            {
                // The insertion index is the first node whose text is ordinally greater than or
                // equal to the new node's text, which keeps nodes added this way in ordinal text
                // order. Example: existing A and C with new B give index 1.
                var i = 0;
                foreach (TreeNode node in tree.Nodes)
                {
                    if (string.CompareOrdinal(treeNode.Text, node.Text) < 1)
                    {
                        break;
                    }
                    ++i;
                }
                tree.BeginUpdate();
                // While the terminal is loading its configuration, an existing node whose Tag is
                // the terminal is reused rather than duplicated. Its text, children, tag and
                // images are taken from the new node, and treeNode is repointed so that later
                // calls act on the node that is in the tree.
                if (terminalContext.terminal.LoadingConfig)
                {
                    terminalContext.terminal.LoadingConfig = false;
                    var tn = tree.Nodes.Cast<TreeNode>().FirstOrDefault(tn1 => tn1.Tag == terminalContext.terminal);
                    if (tn != null)
                    {
                        tn.Text = terminalContext.terminal.GetCaption();
                        tn.Nodes.Clear();
                        // Children are copied to an array first, so the loop does not enumerate
                        // treeNode.Nodes while those nodes are added to another collection.
                        var nds = treeNode.Nodes.Cast<TreeNode>().ToArray();
                        foreach (var node in nds)
                        {
                            tn.Nodes.Add(node);
                        }

                        tn.Tag = treeNode.Tag;
                        tn.SelectedImageIndex = treeNode.SelectedImageIndex;
                        tn.ImageIndex = treeNode.ImageIndex;
                        tn.Expand();
                        treeNode = tn;
                    }
                    else
                    {
                        tree.Nodes.Insert(i, treeNode);
                    }
                }
                else
                {
                    tree.Nodes.Insert(i, treeNode);
                }

                tree.EndUpdate();
            }

            internal void SelectTerminalNode(TreeViewNF tree)
            {
                // Selects this node only when the menu tree has no selection. The flag then
                // records whether the menu tree's selected node is this node.
                if (terminalContext.owner.treeViewTerminalMenu.SelectedNode == null)
                {
                    tree.SelectedNode = treeNode;
                }
                currentTerminalNeedUpdate = (terminalContext.owner.treeViewTerminalMenu.SelectedNode == treeNode);
            }
        }

        #endregion

        #region Nested type: TerminalContext

        /// <summary>
        /// Pairs a terminal with the form, so that selecting it, adding its state node and
        /// registering it with the status form can each be called separately.
        /// </summary>
        private sealed class TerminalContext
        {
            public Terminal terminal;
            public MainForm owner;

            internal void SelectTerminal()
            {
                owner.CurrTreeSelTerminal = terminal;
            }

            internal void AddTermStateNode(TreeViewNF tree)
            {
                tree.Nodes.Add(terminal.TermStateNode);
            }

            internal void AddToStatusForm()
            {
                owner.m_TerminalsStatusForm.AddTerminal(terminal);
            }
        }

        #endregion

        #region Nested type: TreeNodeContext

        /// <summary>
        /// Wraps one node so that it can be appended to a tree inside a BeginUpdate/EndUpdate pair.
        /// </summary>
        private sealed class TreeNodeContext
        {
            public TreeNode treeNod;

            internal void AddTreeNode(TreeViewNF tree)
            {
                tree.BeginUpdate();
                tree.Nodes.Add(treeNod);
                tree.EndUpdate();
            }
        }

        #endregion

    }
}
