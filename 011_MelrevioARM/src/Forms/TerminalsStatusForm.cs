/*
 * Shows a dockable table of terminals in a split container. Each terminal puts a name label in
 * Panel1 and a status panel in Panel2, and both sit at the same child index so a row's label and
 * status line up. _terminals mirrors that order, with new terminals placed by TerminalId. Row
 * height and the minimum right-column width both come from the container width times a clamped
 * scale, which Ctrl plus the mouse wheel adjusts. The scale and the splitter position, kept as a
 * fraction of width, are read from XML in the constructor and written back on closing.
 */
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Melrevio.ARM.Forms
{
    public partial class TerminalsStatusForm : WeifenLuo.WinFormsUI.Docking.DockContent, ISettingsSupport
    {
        private const string SettingsFileName = "TerminalsStatusForm.xml";
        private const string RootTagName = "TerminalsStatusForm";
        private const string ScaleCoefficientName = "ScaleCoefficient";
        /// <summary>
        /// Attribute name for the splitter position; the value stored under it is a fraction of the
        /// container width, not a pixel distance.
        /// </summary>
        private const string SplitterDistance = "SplitterDistance";
        /// <summary>
        /// The scale is the share of usable width used as row height, and ScaleRate is the 5% step
        /// per wheel notch. From 0.2, the 32nd shrinking notch gives 0.2 × 0.95^32 ≈ 0.039, which
        /// is clamped to 0.04.
        /// </summary>
        private const double MaxScaleCoefficient = 0.2;
        private const double MinScaleCoefficient = 0.04;
        private const double ScaleRate = 0.95;

        private double ScaleCoefficient
        {
            get
            {
                return _scaleCoefficient;
            }
            set
            {
                // Clamps every assignment, including loaded settings, into [0.04, 0.2]; growing
                // 0.2 by 1/0.95 gives about 0.21 and stays 0.2.
                _scaleCoefficient = Math.Min(Math.Max(value, MinScaleCoefficient), MaxScaleCoefficient);
            }
        }

        private readonly List<Terminal> _terminals = new List<Terminal>();
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Both start at 0.2 and keep it when no settings file exists; splitterCoefficient is
        /// splitter distance over container width and is applied only in the Shown handler.
        /// </summary>
        private double _scaleCoefficient = MaxScaleCoefficient;
        private double splitterCoefficient = MaxScaleCoefficient;

        public TerminalsStatusForm(string settingsprofile)
        {
            InitializeComponent();
            // SaveSettings reuses this path on closing, so it is set before LoadSettings runs.
            FormSettingsFileName = settingsprofile + System.IO.Path.DirectorySeparatorChar + SettingsFileName;
            LoadSettings(FormSettingsFileName);
            MouseWheel += OnMouseWheel;
        }

        /// <summary>
        /// Acts only while Ctrl is held: a negative delta shrinks the scale by 5% and any other
        /// delta grows it. Rows and the splitter are then recomputed, and the splitter strip is
        /// repainted.
        /// </summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (!(Control.ModifierKeys.HasFlag(Keys.Control)))
            {
                return;
            }
            if (e.Delta < 0)
            {
                ScaleCoefficient *= ScaleRate;
            }
            else
            {
                ScaleCoefficient /= ScaleRate;
            }

            SetPanelHeights();
            ReCalculateSplitDistance();
            splitContainer1.Invalidate(splitContainer1.SplitterRectangle);
        }

        /// <summary>
        /// Matches by Equals. A matching terminal replaces the stored one, and its controls take
        /// the old row's index in both panels. An unmatched one is inserted before the first
        /// terminal with a larger TerminalId. Either way, every row is resized afterwards.
        /// </summary>
        public void AddTerminal(Terminal terminal)
        {
            if (terminal == null)
            {
                throw new ArgumentNullException("Terminal is null at TerminalsStatusForm.AddTerminal(...)");
            }
            bool contains = false;
            //Добавление новой панели
            for (int i = 0; i < _terminals.Count; i++)
            {
                //Замена существующей панели при совпадении терминалов
                if (_terminals[i].Equals(terminal))
                {
                    //Определение индекса replaceable панели в контроле
                    int replaceablePanelIndex = splitContainer1.Panel2.Controls.IndexOf(_terminals[i].TerminalStatusPanel);
                    _terminals[i] = terminal;
                    if (replaceablePanelIndex >= 0)
                    {
                        Control replaceablePanel = splitContainer1.Panel2.Controls[replaceablePanelIndex];
                        // Removing the same index from Panel1 relies on labels and status panels
                        // sharing child indexes. The old panel is disposed only when the new
                        // terminal brings a different panel object.
                        splitContainer1.Panel1.Controls.RemoveAt(replaceablePanelIndex);
                        splitContainer1.Panel2.Controls.RemoveAt(replaceablePanelIndex);
                        if (!ReferenceEquals(replaceablePanel, terminal.TerminalStatusPanel))
                        {
                            replaceablePanel.Dispose();
                        }
                        replaceablePanel = null;
                    }
                    //Добавление панели в Panel2
                    splitContainer1.Panel2.Controls.Add(terminal.TerminalStatusPanel);
                    splitContainer1.Panel1.Controls.Add(terminal.TerminalStatusPanel.TerminalNameLabel);
                    // When the old panel was not in Panel2, the new controls stay appended at the
                    // end.
                    if (replaceablePanelIndex >= 0)
                    {
                        splitContainer1.Panel2.Controls.SetChildIndex(terminal.TerminalStatusPanel, replaceablePanelIndex);
                        splitContainer1.Panel1.Controls.SetChildIndex(terminal.TerminalStatusPanel.TerminalNameLabel, replaceablePanelIndex);
                    }
                    contains = true;
                    break;
                }
            }

            if (!contains)
            {
                // Defaults to the end, and ties go after existing equal ids; for example, ids 1,
                // 3, 5 and a new 4 give insertIndex 2.
                int insertIndex = _terminals.Count;
                for (int i = 0; i < _terminals.Count; i++)
                {
                    if (terminal.TerminalId < _terminals[i].TerminalId)
                    {
                        insertIndex = i;
                        break;
                    }
                }
                _terminals.Insert(insertIndex, terminal);
                //Добавление панели в Panel2
                splitContainer1.Panel2.Controls.Add(terminal.TerminalStatusPanel);
                splitContainer1.Panel2.Controls.SetChildIndex(terminal.TerminalStatusPanel, insertIndex);
                splitContainer1.Panel1.Controls.Add(terminal.TerminalStatusPanel.TerminalNameLabel);
                splitContainer1.Panel1.Controls.SetChildIndex(terminal.TerminalStatusPanel.TerminalNameLabel, insertIndex);
                terminal.TerminalStatusPanel.TabIndex = insertIndex;
            }
            SetPanelHeights();
        }

        /// <summary>
        /// Uses the same Equals match as AddTerminal, so a true result means AddTerminal would
        /// replace rather than insert.
        /// </summary>
        public bool ContainsTerminal(Terminal terminal)
        {
            if (terminal == null)
            {
                throw new ArgumentNullException("terminal");
            }
            return _terminals.Any(t => t.Equals(terminal));
        }

        private void SetPanelHeights()
        {
            // Width 1005, splitter 5 and scale 0.2 give 200, never below 25 px. The container is
            // made exactly as tall as its rows, counting only terminals that have a status panel.
            int cheight = Math.Max((int)((splitContainer1.Width - splitContainer1.SplitterWidth) * (ScaleCoefficient)), 25);
            int n = 0;
            for (int i = 0; i < _terminals.Count; i++)
                if (_terminals[i].TerminalStatusPanel != null)
                {
                    _terminals[i].TerminalStatusPanel.Height = (int)(cheight);
                    n++;
                }
            splitContainer1.Height = n * cheight;
        }

        /// <summary>
        /// Keeps Panel2 at least four row heights wide. With width 1005, splitter 5, scale 0.2 and
        /// distance 300, Panel2 is 700 &lt; 800, so the distance becomes max(Panel1MinSize, 1005 −
        /// 800 − 5) = 200. Nothing moves when the container is too narrow for both minimum sizes
        /// plus the splitter.
        /// </summary>
        private void ReCalculateSplitDistance()
        {
            int minPanelWidth = Math.Max((int)((splitContainer1.Width - splitContainer1.SplitterWidth) * ScaleCoefficient), 25);
            if (splitContainer1.Width - splitContainer1.SplitterWidth - splitContainer1.SplitterDistance < minPanelWidth * 4
                && splitContainer1.Width > splitContainer1.Panel1MinSize + splitContainer1.Panel2MinSize + splitContainer1.SplitterWidth)
            {
                splitContainer1.SplitterDistance = Math.Max(splitContainer1.Panel1MinSize, splitContainer1.Width - minPanelWidth * 4 - splitContainer1.SplitterWidth);
            }
        }

        /// <summary>
        /// Выравнивание ширины панелей с именами терминалов в левой колонке
        /// </summary>
        private void SetNamePanelsWidth()
        {
            // Runs from Panel1's Layout event, so labels follow the left column's width.
            for (int i = 0; i < _terminals.Count; i++)
                if (_terminals[i].TerminalStatusPanel != null)
                {
                    _terminals[i].TerminalStatusPanel.TerminalNameLabel.Width = splitContainer1.Panel1.Width;
                }
        }

        public void RemoveTerminal(Terminal terminal)
        {
            if (terminal == null)
            {
                throw new ArgumentNullException("Terminal is null at TerminalsStatusForm.RemoveTerminal(...)");
            }
            if (_terminals.Contains(terminal))
            {
                // The caller's object may only be Equal to the stored one, so the stored instance
                // is fetched and its controls are the ones removed.
                terminal = _terminals[_terminals.IndexOf(terminal)];
                if (splitContainer1.Panel2.Controls.Contains(terminal.TerminalStatusPanel))
                {
                    splitContainer1.Panel2.Controls.Remove(terminal.TerminalStatusPanel);
                }
                if (splitContainer1.Panel1.Controls.Contains(terminal.TerminalStatusPanel.TerminalNameLabel))
                {
                    splitContainer1.Panel1.Controls.Remove(terminal.TerminalStatusPanel.TerminalNameLabel);
                }
                terminal.TerminalStatusPanel.Terminal = null;
                _terminals.Remove(terminal);
                SetPanelHeights();
            }
        }

        /// <summary>
        /// Keeps the row on screen but detaches the status panel from its terminal; a terminal that
        /// is not listed is ignored.
        /// </summary>
        public void LostTerminal(Terminal terminal)
        {
            if (terminal == null)
            {
                throw new ArgumentNullException("Terminal is null at TerminalsStatusForm.LostTerminal(...)");
            }
            if (_terminals.Contains(terminal))
            {
                terminal.TerminalStatusPanel.Terminal = null;
            }
        }

        public void RemoveTerminals()
        {
            // Iterates over a copy because RemoveTerminal removes entries from _terminals.
            foreach (Terminal terminal in _terminals.ToList())
            {
                RemoveTerminal(terminal);
            }
            _terminals.Clear();
        }

        private void TerminalsStatusForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            RemoveTerminals();
            SaveSettings(FormSettingsFileName);
        }

        #region ISettingsSupport Members

        public string FormSettingsFileName { get; set; }

        /// <summary>
        /// A missing file keeps the defaults. Only ScaleCoefficient passes through the clamp.
        /// Parsing uses the current culture, as does the ToString in SaveSettings. Errors are
        /// reported and swallowed, keeping any value already read.
        /// </summary>
        public void LoadSettings(string fileName)
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            if (!(System.IO.File.Exists(fileName)))
            {
                return;
            }
            try
            {
                xmlDocument.Load(fileName);

                XmlElement root = xmlDocument.DocumentElement;

                if (root != null)
                {
                    if (root.Attributes[ScaleCoefficientName] != null)
                    {
                        ScaleCoefficient = Convert.ToDouble(root.Attributes[ScaleCoefficientName].Value);
                    }
                    if (root.Attributes[SplitterDistance] != null)
                    {
                        splitterCoefficient = Convert.ToDouble(root.Attributes[SplitterDistance].Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        public void SaveSettings(string fileName)
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            try
            {
                xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlElement root = xmlDocument.CreateElement(RootTagName);

                XmlAttribute attr = xmlDocument.CreateAttribute(ScaleCoefficientName);
                attr.Value = ScaleCoefficient.ToString();
                root.Attributes.Append(attr);

                XmlAttribute attr1 = xmlDocument.CreateAttribute(SplitterDistance);
                // Saved as distance over width, for example 200 / 1005 ≈ 0.199, so the position
                // scales to the window width at the next load.
                attr1.Value = ((double)splitContainer1.SplitterDistance / (double)splitContainer1.Width).ToString();
                root.Attributes.Append(attr1);

                xmlDocument.AppendChild(root);
                xmlDocument.Save(fileName);
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        #endregion

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // After a drag, moves the splitter back if the right column fell below four row
            // heights.
            ReCalculateSplitDistance();
        }

        private void splitContainer1_SizeChanged(object sender, EventArgs e)
        {
            SetPanelHeights();
        }

        private void TerminalsStatusForm_Shown(object sender, EventArgs e)
        {
            // Applied once the container has its shown width: width 1005 and fraction 0.2 give
            // ceil(201) = 201, never below 100.
            splitContainer1.Panel1MinSize = 100;
            splitContainer1.SplitterDistance = (int)Math.Max(splitContainer1.Panel1MinSize, Math.Ceiling(splitContainer1.Width * splitterCoefficient));
        }

        private void splitContainer1_Panel1_Layout(object sender, LayoutEventArgs e)
        {
            SetNamePanelsWidth();
        }
    }
}
