namespace Melrevio.ARMLib.MemoryMap
{
  using Melrevio.Common.Properties;

  /// <summary>
  /// Описывает поле памяти в программе.
  /// </summary>
  public class MemMapInfo
  {
    /// <summary>
    /// Имя поля.
    /// </summary>
    private string m_Name = "Mem section";

    /// <summary>
    /// Gets or sets the m_ address.
    /// </summary>
    /// <value>
    /// The m_ address.
    /// </value>
    private int _adress = 32768;

    /// <summary>
    /// Gets or sets the m_ count.
    /// </summary>
    /// <value>
    /// The m_ count.
    /// </value>
    private int _count = 1;

    /// <summary>
    /// The m_ data mode
    /// </summary>
    private MemDataMode m_DataMode = MemDataMode.Word;

    /// <summary>
    /// The m_ state
    /// </summary>
    private MemState m_State = MemState.Work;

    /// <summary>
    /// When set, changes to name, address, count or state re-render this control.
    /// </summary>
    public MemMapUC Control;

    /// <summary>
    /// The data parser
    /// </summary>
    public Parser DataParser;

    /// <summary>
    /// ID отображения.
    /// </summary>
    public int ID;

    /// <summary>
    /// Gets or sets the period.
    /// </summary>
    /// <value>
    /// The period.
    /// </value>
    public int Period;

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string Name
    {
      get
      {
        return this.m_Name;
      }

      set
      {
        if (this.m_Name == value)
        {
          return;
        }

        this.m_Name = value;

        // изменение имени - просто ререндеринг
        if (this.Control != null)
        {
          this.Control.ChangeInterface();
        }
      }
    }

    /// <summary>
    /// Gets or sets the address.
    /// </summary>
    /// <value>
    /// The address.
    /// </value>
    public int Adress
    {
      get
      {
        return this._adress;
      }

      set
      {
        if (this._adress == value)
        {
          return;
        }

        this._adress = value;

        // изменение адреса - просто ререндеринг
        if (this.Control != null)
        {
          this.Control.ChangeInterface();
        }
      }
    }

    /// <summary>
    /// Gets or sets the count.
    /// </summary>
    /// <value>
    /// The count.
    /// </value>
    public int Count
    {
      get
      {
        return this._count;
      }

      set
      {
        if (this._count == value)
        {
          return;
        }

        this._count = value;

        // изменение количества - просто ререндеринг
        if (this.Control != null)
        {
          this.Control.ChangeInterface();
        }
      }
    }

    /// <summary>
    /// Gets or sets the data mode.
    /// </summary>
    /// <value>
    /// The data mode.
    /// </value>
    public MemDataMode DataMode
    {
      get
      {
        return this.m_DataMode;
      }

      set
      {
        if (this.m_DataMode == value)
        {
          return;
        }

        this.m_DataMode = value;

        // Only the mode setter replaces the parser, and it does not re-render the control.
        this.DataParser = new Parser(MemMapDataConverter.GetParser(this.m_DataMode));
      }
    }

    /// <summary>
    /// Gets or sets the state.
    /// </summary>
    /// <value>
    /// The state.
    /// </value>
    public MemState State
    {
      get
      {
        return this.m_State;
      }

      set
      {
        if (this.m_State == value)
        {
          return;
        }

        this.m_State = value;

        // изменение состояния - просто ререндеринг
        if (this.Control != null)
        {
          this.Control.ChangeInterface();
        }
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MemMapInfo"/> class.
    /// </summary>
    public MemMapInfo()
    {
      // The constructor replaces the default name with the localized one, and the parser matches
      // the default Word mode.
      this.m_Name = Resources.Melrevio_ARM_MemMapStrMemSection;

      // ближе к реалиям - по умолчанию отображимо словами
      this.DataParser = new Parser(MemMapDataConverter.WordParser);
    }

    /// <summary>
    /// Copies this instance.
    /// </summary>
    /// <returns></returns>
    public MemMapInfo Copy()
    {
      // The copy shares the same Control and parser. DataMode is set after DataParser, so the
      // parser is rebuilt from the mode only when the mode is not Word.
      MemMapInfo ret = new MemMapInfo
        {
          ID = this.ID, 
          Adress = this.Adress, 
          Count = this.Count, 
          Period = this.Period, 
          State = this.State,
          Control = this.Control, 
          DataParser = this.DataParser, 
          DataMode = this.DataMode, 
          Name = this.Name
        };

      return ret;
    }
  }
}
