/*
 * A Windows Forms tab that shows a terminal's diagnostic block states as a horizontal row of
 * panels under a legend. Assigning Term or receiving UpdateConfig runs InitializeConfig, which
 * rebuilds the panels from the configuration and subscribes the form to the terminal's memory
 * reader for the diagnostic memory block. The reader then calls Handle, which passes the raw bytes
 * to the terminal's diagnostic object and pushes each block's flags into the panel holding that
 * block. Each legend redraw repositions the panels below it, and the settings file is loaded in
 * the constructor and rewritten when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Melrevio.ARM.Diagnostic;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Memory;

namespace Melrevio.ARMForms.Diagnostic
{
	public sealed class DiagnosticBlocksForm : BaseForm, ISettingsSupport, ITerminalSupport, ISubscriber, IFontSupport
	{
    /// <summary>
    /// File name joined to the settings profile folder in the constructor; RootTagName is the
    /// single element SaveSettings writes.
    /// </summary>
    private const string SettingsFileName = "BlockStatesForm.xml";
    private const string RootTagName = "BlockStatesForm";

    #region Поля
    Terminal _Term;

    private readonly List<DiagnosticBlockPanel> m_BlockPanels = new List<DiagnosticBlockPanel>();
    /// <summary>
    /// Distinct blocks that own protection on/off indication values, rebuilt and sorted on every
    /// InitializeConfig.
    /// </summary>
    private readonly List<CZGBlock> m_InOutProtectBlocks = new List<CZGBlock>();

    private DiagnosticLegendPanel _legendPanel = null;
    Font m_UserFont;
    string m_FormSettingsFileName = string.Empty;

    private IContainer components = null;

    #endregion Поля
    #region Свойства
    /// <summary>
    /// Setting the user font also applies it to the form, so child panels inheriting the form font
    /// follow it.
    /// </summary>
    public Font UserFont
    {
      get
      {
        return this.m_UserFont;
      }
      set
      {
        this.m_UserFont = value;
        this.Font = value;
      }
    }

    public string FormSettingsFileName
    {
        get { return m_FormSettingsFileName; }
        set
        {
            this.m_FormSettingsFileName = value;
        }
    }

    /// <summary>
    /// Терминал, на котором работает форма
    /// </summary>
    public Terminal Term
    {
        get
        {
            return this._Term;
        }
        set
        {
            // Reinitializes only when a different terminal is assigned; assigning null just clears
            // the field and leaves existing panels and subscriptions as they are.
            if (_Term != value)
            {
                _Term = value;
                if (_Term != null)
                    InitializeConfig(_Term, _Term.Config81);
            }
        }
    }
    #endregion Свойства

    #region Конструкторы
    public DiagnosticBlocksForm(string settingsprofile)
    {
        this.InitializeComponent();
        // For example, profile "P" on Windows gives "P\BlockStatesForm.xml".
        this.FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar.ToString() +
                SettingsFileName;
        ((ISettingsSupport)this).LoadSettings(this.FormSettingsFileName);
        // Обновление реднего заголовка вкладки
        base.TabText = this.Text;
    } 
    #endregion Конструкторы
		
    #region Методы
    private DiagnosticBlockPanel GetBlockPanel(CZGBlock czgBlock)
    {
        // Контроль, если config нет
        if (this._Term.Config == null)
            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull + "_Term.Config at GetBlockPanel(CZGBlock czgBlock)");

        // Matches with == against each panel's block, skipping panels without a block; returns
        // null when no panel holds the block.
        return m_BlockPanels.FirstOrDefault(t => t.CZGBlock != null && t.CZGBlock == czgBlock);
    }    
    
    #region Реализация ISettingsSupport
    void ISettingsSupport.LoadSettings(string fileName)
    {
        // A missing file is not an error; load failures are shown to the user instead of being
        // thrown.
        if (!File.Exists(fileName)) return;

        var doc = new XmlDocument();
        try
        {
            doc.Load(fileName);
        }
        catch (Exception ex)
        {
            Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex);
        }
    }

    void ISettingsSupport.SaveSettings(string fileName)
    {
        XmlDocument document = new XmlDocument();

        try
        {
          // Writes only the XML declaration and an empty root element, replacing any earlier file
          // content.
          document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
          XmlElement root = document.CreateElement(RootTagName);
          document.AppendChild(root);
          document.Save(fileName);
        }
        catch (Exception ex)
        {
          Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
        }
    }
    #endregion Реализация ISettingsSupport

    #region Реализация ISubscriber
    void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
    {
        // Nothing is decoded until the terminal has a diagnostic object.
        if (Term.TermDiagnostic == null) return;
        
        Term.TermDiagnostic.HandleBlockData(data);
        foreach (var blockDiag in Term.TermDiagnostic.BlockDiagList)
        {
            var panel = GetBlockPanel(blockDiag.Block);
            // Объединили возможные и ложные срабатывания
            var values = blockDiag.Bits.Select(t1 => t1.PossibleOperation || t1.FalseOperation).ToList();
            panel.SetValues(values, 0);
        }
    }

    /// <summary>
    /// Обработать ошибку
    /// </summary>
    void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
    {
    }
    #endregion Реализация ISubscriber

    #region Обработчики событий формы
    /// <summary>
    /// Сохранение настроек формы
    /// </summary>
    private void BlocksForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        ((ISettingsSupport)this).SaveSettings(this.FormSettingsFileName);
    }
    #endregion Обработчики событий формы
    #region Реализация интерфейса ITerminalSupport
    /// <summary>
    /// Обновление открывшегося окна в связи с изменением файла прибора вместилища
    /// </summary>
    /// <param name="newconfig">Новая конфигурация, если null, то удалить конфигурацию</param>
    void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
    {
        // The form is removed from the current terminal's reader first, so the old subscription
        // does not remain next to the one InitializeConfig adds. A config that is not a CZGConfig
        // reaches InitializeConfig as null, which then does nothing, leaving the form
        // unsubscribed.
        if (terminal != null)
        {
            //Выполним переинициализацию
            _Term.MemoryReader.ExplicitRemove(this);
            InitializeConfig(terminal, newconfig as CZGConfig);
        }
    } 
    #endregion Реализация интерфейса ITerminalSupport
    
    private void InitializeConfig(Terminal terminal, CZGConfig config)
    {
        // A null config leaves panels and subscriptions untouched.
        if (config != null)
        {
            int x = 0;
            LZGMemoryBlock memoryBlock = terminal.MemMapManager[MemBlockType.Diagnostic];
            List<CZGBlock> czgList = config.BlockList.Where(t => t.Address > 0).ToList();
            // сравнивает по имени
            if (config.Versions.GetVersion(CZGVersionType.CZG) < "4.0.2.0")
                czgList.Sort(new BlockComparerByName<CZGBlock>());
            else
                // сравнивает по номеру
                czgList.Sort(new BlockComparerByNum<CZGBlock>());

            // Создание новых панелей блоков
            foreach (DiagnosticBlockPanel item in this.m_BlockPanels)
                this.Controls.Remove(item);
            this.m_BlockPanels.Clear();
            // The old legend is disposed and replaced, so its AfterDraw handler goes with it.
            if (this._legendPanel != null) 
                _legendPanel.Dispose();
            this._legendPanel = new DiagnosticLegendPanel { Dock = DockStyle.Top };
            this._legendPanel.AfterDrawEventHandler += this.LegendPanelAfterDrawHandler;
            this.Controls.Add(this._legendPanel);

            foreach (DiagnosticBlockPanel cur in czgList.Select(t => new DiagnosticBlockPanel(t)))
            {
                this.m_BlockPanels.Add(cur);
                this.Controls.Add(cur);
                // Panels are laid out left to right: widths 100 and 120 give X positions 0 and
                // 100.
                cur.Location = new Point(x, 0);
                x += cur.Width;
            }
            // Сбор блоков индикации включения и отключения защит

            m_InOutProtectBlocks.Clear();
            // Where is evaluated lazily during the loop, so Contains sees owners already added and
            // each owner block is collected once even when several protections share it.
            foreach (CZGProtect czgProtect in config.ProtectList.Where(czgProtect => czgProtect.OnOffIndicationVD != null &&
              !m_InOutProtectBlocks.Contains(czgProtect.OnOffIndicationVD.Owner.Owner)))
            {
                m_InOutProtectBlocks.Add(czgProtect.OnOffIndicationVD.Owner.Owner);
            }
            // сравнивает по имени
            if (config.Versions.GetVersion(CZGVersionType.CZG) < "4.0.2.0")
                m_InOutProtectBlocks.Sort(new BlockComparerByName<CZGBlock>());
            else
                // сравнивает по номеру
                m_InOutProtectBlocks.Sort(new BlockComparerByNum<CZGBlock>());

            int period = terminal.TerminalMeasuresPeriod;
            // Without a diagnostic memory block the form is never subscribed and Handle is never
            // called.
            if (memoryBlock != null)
            terminal.MemoryReader.Add(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size,
              period, null), this, 0);
        }
    }

    /// <summary>
    /// Корректирует размеры и позицию панелей блоков
    /// </summary>
    private void ResizePanels()
    {
        int x = 0;
        foreach (var panel in m_BlockPanels)
        {
            // Panels sit directly below the legend; adding AutoScrollPosition.X, which is zero or
            // negative, keeps them aligned with horizontal scrolling: scrolled by 50, the first
            // panel lands at -50.
            panel.Top = this._legendPanel.Height;
            panel.Left = x + AutoScrollPosition.X;
            x += panel.Width;
        }
    }

    /// <summary>
    /// Обработчик события легенд панели после прорисовки легенды
    /// </summary>
    private void LegendPanelAfterDrawHandler(object sender, EventArgs e)
    {
        // The legend's height is known only after drawing, so panel positions are recalculated
        // here.
        this.ResizePanels();
    } 
    #endregion Методы

    /// <summary>
    /// Releases designer components before the base form cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Applies form resources and hooks FormClosing so settings are saved when the tab closes.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(DiagnosticBlocksForm));
        this.SuspendLayout();
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Name = "DiagnosticBlocksForm";
        this.FormClosing += new FormClosingEventHandler(this.BlocksForm_FormClosing);
        this.ResumeLayout(false);
    }
  }
}
