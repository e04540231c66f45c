/*
 * Shows a terminal's oscillograms in a grid and lets the user fetch, save and open them.
 * UpdateView wraps each entry of Terminal.Oscillograms in an OscillVM and binds that list to the
 * grid. Buttons and menu items send ReadOscillParams or ReadOscill requests through
 * Terminal.CommandManager and pass callbacks. CmdCompletedCallBack marshals those callbacks onto
 * the UI thread, where it refreshes the grid and hides WaitingForm. Opening an oscillogram first
 * writes it as COMTRADE into the oscillogram folder and then starts an external viewer on that
 * file. Terminal must be set through the parameterized constructor before any of this runs.
 */
using HFTProtocols.Classes;
using HFTransceiverClasses;
using HFTUIClasses.Classes;
using HFTUIClasses.Forms;
using Telerik.WinControls.UI;
using ToolsAndServices;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HFTUIClasses.Properties;
using System.Diagnostics;

namespace HFTUIClasses.Controls
{
    /// <summary>
    /// Контрол для просмотра осциллограмм
    /// </summary>
    public partial class TermOscillCtrl : UserControl, ITerminal
    {
        #region Свойства
        /// <summary>
        /// Терминал контрола
        /// </summary>
        public HFTTerminal Terminal { get; }
        /// <summary>
        /// Просмотрщик осциллограмм по умолчанию
        /// </summary>
        public string OscViewer { get; set; }
        /// <summary>
        /// Заголовки вкладки
        /// </summary>
        public static string Title { get { return Resources.HFTMonitor_Oscillograms; } }
        #endregion Свойства

        #region Конструктор
        /// <summary>
        /// AutoGenerateColumns is off, so only the four designer columns appear; each FieldName
        /// binds a column to the OscillVM property of the same name.
        /// </summary>
        public TermOscillCtrl()
            : base()
        {
            InitializeComponent();
            gvOscills.AutoGenerateColumns = false;
            gvOscills.Columns["Num"].FieldName = "Num";
            gvOscills.Columns["DateTime"].FieldName = "DateTime";
            gvOscills.Columns["Duration"].FieldName = "Duration";
            gvOscills.Columns["Loaded"].FieldName = "Loaded";
        }

        /// <summary>
        /// Terminal has no setter and is assigned only here, so a control built with the
        /// parameterless constructor has a null Terminal.
        /// </summary>
        public TermOscillCtrl(HFTTerminal terminal)
            : this()
        {
            Terminal = terminal;
        }
        #endregion Конструктор

        #region Интерфейсы

        /// <summary>
        /// Обновление отображаемых данных
        /// </summary>
        public void UpdateView()
        {
            try
            {
                // The selected oscillogram is saved before the data source is replaced, because
                // rebinding rebuilds the rows and loses the current row.
                Oscillogram curOscill = (gvOscills.CurrentRow?.DataBoundItem as OscillVM)?.Oscillogram;
                int num = 1;
                // The lambda increments num for each element, so three oscillograms get Num "1",
                // "2" and "3" in list order.
                gvOscills.DataSource = Terminal.Oscillograms.GetList().Select(x => new OscillVM(x, num++)).ToList();
                if (curOscill == null)
                    return;
                // The row is found by the oscillogram's position in the terminal list, since the
                // rows were built in that same order.
                int index = Terminal.Oscillograms.IndexOf(curOscill);
                if (index < 0)
                    return;
                gvOscills.CurrentRow = gvOscills.Rows[index];
            }
            catch (Exception ex)
            {
                LogService.LogError("Updating view error", ex);
            }
        }

        /// <summary>
        /// Hides the inherited Dispose with a public method that just calls the base one.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }
        #endregion Интерфейсы

        #region Обработчики событий
        /// <summary>
        /// Handles grid double-click and the Open and Open With menu items. A sender tagged
        /// "OpenWith" gets an empty viewer path, so the File.Exists check fails and the viewer
        /// dialog always appears. Otherwise OscViewer is used, falling back to stored setting 0.
        /// </summary>
        private void gvOscills_DoubleClick(object sender, EventArgs e)
        {
            GridViewRowInfo row = gvOscills.SelectedRows.FirstOrDefault();
            if (row == null)
                return;
            //Находим осциллограмму
            WaitingForm.Show(Resources.OscillLoading);
            string oscPath = string.Empty;
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            string viewerPath = (string)item?.Tag == "OpenWith"
                ? string.Empty
                : string.IsNullOrEmpty(OscViewer)
                    ? ProgramSettings.GetValue(0)
                    : OscViewer;
            //Если нет просмотрщика то задаём
            if (!System.IO.File.Exists(viewerPath))
            {
                using (OpenFileDialog ofdOscVievew = new OpenFileDialog())
                {
                    ofdOscVievew.Filter = "EXE | *.exe";
                    ofdOscVievew.Title = Resources.HTFMonitor_SelectingWaveformViewer;
                    if (ofdOscVievew.ShowDialog() != System.Windows.Forms.DialogResult.OK || !System.IO.File.Exists(ofdOscVievew.FileName))
                    {
                        WaitingForm.Hide();
                        return;
                    }
                    viewerPath = ofdOscVievew.FileName;
                    // The chosen viewer is written back to setting 0, so later opens fall back to
                    // it when OscViewer is empty.
                    ProgramSettings.SetValue(ofdOscVievew.FileName, 0);
                }
            }

            try
            {
                Oscillogram oscill = (row.DataBoundItem as OscillVM).Oscillogram;
                if (oscill == null)
                    return;
                int index = Terminal.Oscillograms.IndexOf(oscill);
                if (index < 0)
                    return;
                // The list position is sent as a byte index. The callback runs when the read ends;
                // on failure it only refreshes and hides the waiting form.
                Terminal.CommandManager.ReadOscill((byte)index, delegate (HFTModbusCommand cmd, bool result)
                { 
                    if (!result)
                    {
                        CmdCompletedCallBack(cmd, result);
                        return;
                    }
                    //Если получили записываем
                    oscPath = SaveOscLocal(oscill);
                    // SaveOscLocal returns an empty string when saving fails, and File.Exists is
                    // false for it, so no viewer is started.
                    if (!File.Exists(oscPath))
                    {
                        WaitingForm.Hide();
                        return;
                    }
                    CmdCompletedCallBack(cmd, result);
                    //Запускаем просмотрщик
                    Process process = new Process();
                    // The path is wrapped in quotes so that object or line names with spaces reach
                    // the viewer as one argument.
                    process.StartInfo = new ProcessStartInfo()
                    {
                        FileName = viewerPath,
                        Arguments = string.Format("\"{0}\"", oscPath)
                    };
                    process.Start();
                });
            }
            catch (Exception ex)
            {
                WaitingForm.Hide();
                LogService.LogError("Opening oscillogramm error", ex);
            }
        }

        /// <summary>
        /// Получение имени файла
        /// </summary>
        /// <param name="oscill"></param>
        /// <returns></returns>
        private string GetDefaultOscillName(Oscillogram oscill)
        {
            // The name has the date as yyMMdd, then a comma and HHmmss time, then milliseconds
            // with an AM/PM designator, then a literal 3, the object name, the line name and the
            // .cfg extension.
            string oscName = string.Format("{0:yyMMdd},{0:HHmmss}.{0:fff tt},3,{1},{2}.cfg",
                    oscill.DateTime, Terminal.DataModel.Settings.HftInfo.ObjectName,
                    Terminal.DataModel.Settings.HftInfo.LineName);
            return oscName;
        }

        /// <summary>
        /// Сохранение осциллограммы если её нет
        /// </summary>
        /// <param name="oscill"></param>
        /// <returns></returns>
        private string SaveOscLocal(Oscillogram oscill)
        {
            // Every failure ends in an empty string, which callers treat as not saved.
            if (oscill == null)
                return string.Empty;
            try
            {
                string oscDir = ProgramSettings.GetOscillDir();
                // The oscillogram folder is created on demand, so the first save works on a fresh
                // install.
                if (!Directory.Exists(oscDir))
                    Directory.CreateDirectory(oscDir);
                string oscPath = Path.Combine(oscDir, GetDefaultOscillName(oscill));
                Terminal.SaveOscillToComtrade(oscill, oscPath);
                return oscPath;
            }
            catch (Exception ex)
            {
                LogService.LogError("Saving oscillogramm error", ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Requests only the parameter list of all oscillograms; CmdCompletedCallBack then rebinds
        /// the grid to the refreshed list.
        /// </summary>
        private void btnReadAll_Click(object sender, EventArgs e)
        {
            try
            {
                WaitingForm.Show(Resources.LoadOscillList);
                Terminal.CommandManager.ReadOscillParams(CmdCompletedCallBack);
            }
            catch (Exception ex)
            {
                WaitingForm.Hide();
                LogService.LogError("Reading oscillogramms error", ex);
            }
        }

        private void CmdCompletedCallBack(HFTModbusCommand cmd, bool res)
        {
            // Command callbacks may arrive off the UI thread, so the grid update and the form
            // hiding are invoked on the control's thread; cmd and res are ignored.
            this.Invoke(new Action(() =>
            {
                UpdateView();
                WaitingForm.Hide();
            }));
        }

        private void cmOscGrid_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancels the context menu on an empty grid, so its items never run without a row.
            if (gvOscills.RowCount == 0)
                e.Cancel = true;
        }

        private void miSave_Click(object sender, EventArgs e)
        {
            GridViewRowInfo row = gvOscills.SelectedRows.FirstOrDefault();
            if (row == null)
                return;
            Oscillogram oscill = (row.DataBoundItem as OscillVM).Oscillogram;
            if (oscill == null)
                return;
            int index = Terminal.Oscillograms.IndexOf(oscill);
            if (index < 0)
                return;
            using (SaveFileDialog sd = new SaveFileDialog() { Filter = "CFG | *.cfg" })
            {
                sd.FileName = GetDefaultOscillName(oscill);
                if (sd.ShowDialog() != System.Windows.Forms.DialogResult.OK || sd.FileName.Trim() == string.Empty)
                    return;
                // Empty Slices means the oscillogram data has not been read yet, so it is read
                // first and saved from the callback, on success only.
                if (!oscill.Slices.Any())
                {   //Если не реализаваны отрезки то реализуем
                    Terminal.CommandManager.ReadOscill((byte)index, delegate (HFTModbusCommand cmd, bool result)
                    {
                        if (result)
                        {
                            Terminal.SaveOscillToComtrade(oscill, sd.FileName);
                            this.Invoke(new Action(UpdateView));
                        }
                    });
                }
                else //Отрезки реализаваны то просто сохраняем
                    Terminal.SaveOscillToComtrade(oscill, sd.FileName);
            }
        }

        private void miOpenFolder_Click(object sender, EventArgs e)
        {
            // The folder path is handed to the shell, which opens it in the file browser.
            Process.Start(ProgramSettings.GetOscillDir());
        }

        private void btnSaveAllAs_Click(object sender, EventArgs e)
        {
            // oscCount starts at the row count and is decremented once per callback, so only the
            // last finished read refreshes the grid and hides the waiting form. A failed read
            // skips the save but still counts. The result passed on is the last callback's result.
            int oscCount = gvOscills.RowCount;
            if (oscCount <= 0)
                return;
          
            WaitingForm.Show(Resources.OscillLoading);
            try
            {
                foreach (GridViewRowInfo row in gvOscills.Rows)
                {
                    Oscillogram oscill = (row.DataBoundItem as OscillVM).Oscillogram;
                    int index = Terminal.Oscillograms.IndexOf(oscill);
                    Terminal.CommandManager.ReadOscill((byte)index, delegate (HFTModbusCommand cmd, bool result)
                    {
                        if (result)
                            this.SaveOscLocal(oscill);
                        if (--oscCount == 0)
                            CmdCompletedCallBack(null, result);
                    });
                }
            }
            catch (Exception ex)
            {
                CmdCompletedCallBack(null, false);
                LogService.LogError("Opening oscillogramm error", ex);
            }
        }
        #endregion Обработчики событий
    }

    /// <summary>
    /// Grid row model for one oscillogram. Every property except Num is computed on each read, so
    /// rebinding shows the current state of the oscillogram.
    /// </summary>
    public class OscillVM
    {
        public Oscillogram Oscillogram { get; }
        public string Num { get; }
        /// <summary>
        /// True once any slices exist, which is the same test miSave_Click uses to skip a fresh
        /// read.
        /// </summary>
        public bool Loaded { get { return Oscillogram.Slices.Any(); } }
        /// <summary>
        /// TimeMs is padded to three digits, so 7 ms is shown as ".007".
        /// </summary>
        public string DateTime { get { return Oscillogram.DateTime + "." + Oscillogram.TimeMs.ToString("000"); } }
        public string Duration { get { return Oscillogram.TotalTime.ToString(); } }

        public OscillVM(Oscillogram oscill, int number)
        {
            Oscillogram = oscill;
            Num = number.ToString();
        }
    }
}
