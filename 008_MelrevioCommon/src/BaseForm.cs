using System;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.UUtils;
using WeifenLuo.WinFormsUI.Docking;


namespace Melrevio.Common
{
  /// <summary>
  /// Базовый класс для всех форм.
  /// </summary>
  public class BaseForm : DockContent
  {
    /// <summary>
    /// FormID is passed in BeforeDestroyEventArgs so listeners can tell which form is closing.
    /// </summary>
    public int FormID = 0;
    public Types.FormMode FormMode = Types.FormMode.All;
    public Types.TerminalForm TerminalForm = Types.TerminalForm.None;


    /// <summary>
    /// событие breforeDestroy
    /// </summary>
    public event BeforeDestroyEventHandler BeforeDestroyHandler = null;

    /// <summary>
    /// событие DestroyComplete
    /// </summary>
    public event EventHandler DestroyCompleteHandler = null;
    /// <summary>
    /// перегрузка свойства IsUpdating
    /// </summary>
    public virtual bool IsUpdating { get; set; }

    /// <summary>
    /// Public flag for whether this form may save its settings; nothing in this class reads it.
    /// </summary>
    public bool CanWriteSettings = true;


    /// <summary>
    /// форма уничтожена
    /// </summary>
    private bool m_Destroyed = false;

    /// <summary>
    /// уничтожено свойство
    /// </summary>
    public bool Destroyed
    {
      get { return m_Destroyed; }
      // Setting true raises DestroyCompleteHandler on every assignment, even if the form was
      // already destroyed. Setting false raises nothing.
      set
      {
        m_Destroyed = value;
        if (m_Destroyed)
          OnDestroyComplete(EventArgs.Empty);
      }
    }

    /// <summary>
    ///перегрузка OnFormClosing 
    /// </summary>
    /// <param name="e"></param>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // Base handlers run first, so any of them can set Cancel before BeforeDestroy is raised.
      base.OnFormClosing(e);
      // BeforeDestroy fires only when the close will really go ahead.
      if (!e.Cancel)
        if (BeforeDestroyHandler != null)
          BeforeDestroyHandler(this, new BeforeDestroyEventArgs(FormID));
    }

    private void OnDestroyComplete(EventArgs e)
    {
      if (DestroyCompleteHandler != null)
        DestroyCompleteHandler(this, e);
    }

    /// <summary>
    /// перегрузка метода  Destroy
    /// </summary>
    public virtual void Destroy()
    {
      // Overrides should call the base or set Destroyed themselves, otherwise
      // DestroyCompleteHandler never fires.
      this.Destroyed = true;
    }

    /// <summary>
    /// перегрузка метода BeginUpdateConfig
    /// </summary>
    /// <param name="terminal">Terminal</param>
    public virtual void BeginUpdateConfig(object terminal)
    {      
    }

    public BaseForm() :base()
    {
      InitializeComponent();
      // This runs after InitializeComponent, so the system default font replaces the designer
      // font.
      Font = System.Drawing.SystemFonts.DefaultFont;
    }

    private void InitializeComponent() {
      this.SuspendLayout();
      // 
      // BaseForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(284, 262);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.Name = "BaseForm";
      this.ResumeLayout(false);

    }

  }

  /// <summary>
  /// структура для BeforeDestroyEventArgs
  /// </summary>
  public class BeforeDestroyEventArgs : EventArgs
  {
    public int FormID = 0;

    /// <summary>
    /// конструктор класса BeforeDestroyEventArgs
    /// </summary>
    /// <param name="formid">форма</param>
    public BeforeDestroyEventArgs(int formid) : base()
    {
      FormID = formid;
    }
  }
}
