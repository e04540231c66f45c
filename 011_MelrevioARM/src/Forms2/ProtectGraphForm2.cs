/*
 * Dockable window that draws a graph for one protect from the terminal configuration. Assigning
 * CZGProtect disposes any earlier graph and has ProtectGraphFactory2 build a new one in the panel,
 * passing the current Terminal, so Terminal should be set first. The tool strip with its settings
 * button is shown only when the graph supports a settings form. Data passed to Handle reaches the
 * graph only when it is a ProtectGraphic.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.Common;
using WeifenLuo.WinFormsUI.Docking;
using Melrevio.ARM.ARMGraph;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.ARM.ARMGraph2;

namespace Melrevio.ARM.Forms2
{
  public partial class ProtectGraphForm2 : DockContent, IFontSupport
  {
    private ARMGraph.Graph _graph;

    public Melrevio.ARMLib.Terminals.TerminalE3.Terminal Terminal { get; set; }

    private CzgProtect2 _czgProtect;
    public CzgProtect2 CZGProtect
    {
      get
      {
        return _czgProtect;
      }
      set
      {
        // Reassigning the same protect does nothing and does not rebuild the graph.
        if (_czgProtect == value)
          return;

        _czgProtect = value;

        // Assigning null leaves the existing graph in place and only refreshes the window.
        if (_czgProtect != null)
        {
          if (_graph != null)
          {
            _graph.Dispose();
            _graph = null;
          }

          // Hidden first, so it stays hidden if the factory returns null.
          toolStrip.Visible = false;
          _graph = ProtectGraphFactory2.GetProtectGraph(_czgProtect, panel, Terminal);
          if (_graph != null)
          {
            toolStrip.Visible = _graph is ARMGraph.IProtectSettingsFormSupport;
            _graph.ReScale();
          }
        }

        this.Refresh();
      }
    }

    public ProtectGraphForm2()
    {
      InitializeComponent();
    }

    private System.Drawing.Font _userFont;
    public System.Drawing.Font UserFont
    {
      get
      {
        return _userFont;
      }
      set
      {
        _userFont = value;
        Font = value;
      }
    }

    public void Handle(List<byte> data)
    {
      // Data is silently dropped when there is no graph or the graph is not a ProtectGraphic.
      ProtectGraphic protectGraphic = _graph as ProtectGraphic;
      if (protectGraphic == null)
        return;

      protectGraphic.Visit(data);
    }

    private void toolStripButtonSettingsButton_Click(object sender, EventArgs e)
    {
      ARMGraph.IProtectSettingsFormSupport protectSettingsFormSupport = _graph as ARMGraph.IProtectSettingsFormSupport;
      if (protectSettingsFormSupport == null)
        return;

      protectSettingsFormSupport.ShowForm();
    }

    private void ProtectGraphForm_Load(object sender, EventArgs e)
    {
      // Repeats the setter's check, so the strip matches the current graph when the form is first
      // loaded.
      toolStrip.Visible = _graph is ARMGraph.IProtectSettingsFormSupport;
    }

    private void ProtectGraphForm_Resize(object sender, EventArgs e)
    {
      // Forces a full repaint after every size change.
      Invalidate();
    }

    private void ProtectGraphForm2_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Releases the current graph when the window closes.
      if (_graph != null)
        _graph.Dispose();
    }
  }
}
