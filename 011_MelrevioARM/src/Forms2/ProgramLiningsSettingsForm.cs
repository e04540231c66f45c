/*
 * Shows the program-lining logic elements of a terminal's configuration as a grid of check boxes
 * and writes each box's state back to its element. Setting Term or calling UpdateConfig rebuilds
 * the rows from a CzgConfig2 and stores each element in its row's Tag. The Init flag silences the
 * cell-changed handler during that rebuild, so filling the grid never writes values back. Form
 * settings are read from a per-profile XML file in the constructor and written again when the form
 * closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.ARMLib;

namespace Melrevio.ARM.Forms2
{
  public partial class ProgramLiningsSettingsForm : BaseForm, ISettingsSupport, ITerminalSupport, IFontSupport
  {
    private const string SettingsFileName = "ProgramLiningsSettingsForm.xml";
    private const string RootTagName = "ProgramLiningsSettingsForm";

    private bool Init;
    private TerminalE3.Terminal _Term;

    public ProgramLiningsSettingsForm(string settingsprofile)
    {
      InitializeComponent();

      // The path is the profile directory plus the fixed file name. For example, profile "prof"
      // gives "prof/ProgramLiningsSettingsForm.xml" on a system whose separator is '/'.
      FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;

      ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
    }

    private System.Drawing.Font m_UserFont;
    public System.Drawing.Font UserFont
    {
      get
      {
        return m_UserFont;
      }
      set
      {
        m_UserFont = value;
        // The font is also applied to the form, so child controls that don't set their own font
        // follow it.
        Font = value;
      }
    }

    private string m_FormSettingsFileName = String.Empty;
    public string FormSettingsFileName
    {
      get
      {
        return m_FormSettingsFileName;
      }
      set
      {
        m_FormSettingsFileName = value;
      }
    }

    public void LoadSettings(string fileName)
    {
      // A missing file is not an error; the form simply keeps its designer defaults.
      if (!File.Exists(fileName))
        return;

      XmlDocument document = new XmlDocument();
      // With no resolver, external DTDs or entities referenced by the file are not fetched while
      // loading.
      document.XmlResolver = null;

      try
      {
        document.Load(fileName);

        XmlElement XMLRoot = document.DocumentElement;
      }
      catch (Exception ex)
      {
        // Load errors are shown to the user rather than thrown, so the constructor still
        // completes.
        Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
      }
    }

    public void SaveSettings(string fileName)
    {
      XmlDocument document = new XmlDocument();
      try
      {
        // Writes only a declaration and an empty root element named by RootTagName. Errors are
        // reported, not thrown, so closing continues.
        document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
        XmlElement rootNode = document.CreateElement(RootTagName);
        document.AppendChild(rootNode);

        document.Save(fileName);
      }
      catch (Exception ex)
      {
        Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
      }
    }
    
    public TerminalE3.Terminal Term
    {
      get
      {
        return _Term;
      }
      set
      {
        // Only a different terminal triggers a rebuild. Assigning null keeps the rows already
        // shown.
        if (_Term != value)
        {
          _Term = value;

          // The config is cast with 'as', so a config that is not a CzgConfig2 arrives as null and
          // the grid is left unchanged.
          if (_Term != null)
            InitializeConfig(_Term, _Term.Config as CZGLib.CZG2.CzgConfig2);
        }
      }
    }

    /// <summary>
    /// Lets a caller push a replaced config and rebuild the grid without changing Term.
    /// </summary>
    public void UpdateConfig(TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
    {
      InitializeConfig(terminal, newconfig as CZGLib.CZG2.CzgConfig2);
    }

    private void InitializeConfig(TerminalE3.Terminal term, CZGLib.CZG2.CzgConfig2 czgConfig2)
    {
      // Init is set before the try, so the finally clears it even on the early return or on an
      // exception.
      Init = true;
      try
      {
        if (czgConfig2 == null)
          return;
        
        // Clearing first keeps repeated calls from duplicating rows.
        dataGridViewProgramLinings.Rows.Clear();
         
        foreach (CzgLogicElement2 logicElem in czgConfig2.LogicElements.Where(logicElem => logicElem is Melrevio.CZGLib.CZG2.Logic.ProgramLining))
        {
          // Any nonzero SettingValue shows as checked; for example, 2 gives true. Rows.Add returns
          // the new row's index.
          var id = dataGridViewProgramLinings.Rows.Add(logicElem.SettingValue != 0, String.Format("{0}({1})", logicElem.Name, logicElem.Name));

          dataGridViewProgramLinings.Rows[id].Tag = logicElem;
        }
      }
      finally
      {
        Init = false;
      }
    }

    private void ProgramLiningsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
    }

    private void dataGridViewProgramLinings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      // Ignores changes caused by InitializeConfig filling the grid.
      if (Init)
        return;

      // Column 0 is the check-box column; a RowIndex of -1 is the header.
      if (e.ColumnIndex == 0 && e.RowIndex >= 0)
      {
        var logicElem = dataGridViewProgramLinings.Rows[e.RowIndex].Tag as CzgLogicElement2;

        // Writes back only 1 or 0, so an element that held 2 holds 1 after its box is toggled. A
        // null cell value converts to false, giving 0.
        if (logicElem != null)
          logicElem.SettingValue = (Convert.ToBoolean(dataGridViewProgramLinings.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)) ? 1 : 0;
      }
    }
  }
}
