/*
 * Shows and edits a terminal's descriptive info (object and line names, factory number, software
 * version, four dates and free-text fields) held in Terminal.LocalDataModel.Settings.HftInfo.
 * UpdateView copies the model into the text boxes. Each box's Validated handler writes a changed
 * value back between TransactionServer.StartTransaction and Commit, then calls OnSnapshot to
 * notify the subscriber. Date parts are range-checked first by Validating handlers, which put the
 * stored part back when the text is bad, and are then recombined with the stored parts in
 * Validated. The two buttons read the info from the terminal or write it to the terminal, and a
 * waiting form stays up until CmdCompletedCallBack refreshes the view on the UI thread.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HFTUIClasses.Classes;
using HFTUIClasses.Forms;
using HFTProtocols.Classes;
using HFTransceiverClasses;
using MementoMaster.Classes;
using HFTUIClasses.Properties;
using Telerik.WinControls.UI;

namespace HFTUIClasses.Controls
{
    public partial class TermInfoCtrl : UserControl, ITerminal, IUpdatable, IDisposable, IUpdateSubscriber
    {
        #region Properties
        /// <summary>
        /// Информация о терминале
        /// </summary>
        private HFTInfoSettings info;
        /// <summary>
        /// Invoked with no arguments after every committed edit. It may stay null when nothing
        /// subscribes, in which case OnSnapshot does nothing.
        /// </summary>
        public UpdateDelegate UpdateSubscriberHandler { get; set; }
        /// <summary>
        /// Set only by the terminal constructor. Every handler reaches the edited model through
        /// Terminal.LocalDataModel, so this must be non-null before any event fires.
        /// </summary>
        public HFTTerminal Terminal { get; }
        /// <summary>
        /// Caption text taken from the resource file, read without an instance.
        /// </summary>
        public static string Title { get { return Resources.HFTMonitor_Information; } }
        #endregion
            
        #region Constructors
        public TermInfoCtrl()
        {
            // Creates and lays out every child control and wires their KeyPress, Validating,
            // Validated and Click handlers; no terminal is attached yet.
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist before the terminal
        /// fields are assigned.
        /// </summary>
        public TermInfoCtrl(HFTTerminal terminal): this()
        {
            this.Terminal = terminal;
            this.info = terminal.DataModel.Settings.HftInfo;
        }
        #endregion
    
        #region IUpdatable
        /// <summary>
        /// Shows the LocalDataModel info, which every handler edits; reading from and writing to
        /// the terminal is offered only while it is online.
        /// </summary>
        public void UpdateView()
        {
            // Reads the same LocalDataModel object that the Validated handlers write to, so a
            // refresh shows edits that have not yet been sent to the terminal.
            var inf = Terminal.LocalDataModel.Settings.HftInfo;
            tbObjectName.Text = inf.ObjectName;
            tbLineName.Text = inf.LineName;
            tbSerialNum.Text = inf.FactoryNumber;
            // A null version becomes an empty string, so Split still yields at least one part. For
            // example, "3.14" gives major "3" and minor "14", "3" gives an empty minor, and in
            // "1.2.3" the third part is not shown.
            var ver = (inf.SwVersion ?? string.Empty).Split('.');
            tbMajorVer.Text = ver[0];
            tbMinorVer.Text = ver.Length > 1 ? ver[1] : string.Empty;
            // Only the month and year of the manufacture date are shown. Its day is always written
            // as 1 by the manufacture Validated handlers.
            tbManufacMonth.Text = inf.ManufactureDate.Month.ToString("00");
            tbManufacYear.Text = inf.ManufactureDate.Year.ToString("0000");
            // The "00" and "0000" formats pad with zeros; for example, 5 March 2012 shows as "05",
            // "03" and "2012". The stored texts then pass the Validating range checks unchanged.
            tbStartDay.Text = inf.WorkDate.Day.ToString("00");
            tbStartMonth.Text = inf.WorkDate.Month.ToString("00");
            tbStartYear.Text = inf.WorkDate.Year.ToString("0000");
            tbLastUpdateDay.Text = inf.LastUpdateDate.Day.ToString("00");
            tbLastUpdateMonth.Text = inf.LastUpdateDate.Month.ToString("00");
            tbLastUpdateYear.Text = inf.LastUpdateDate.Year.ToString("0000");
            tbLastChangeDay.Text = inf.LastChangeParamDate.Day.ToString("00");
            tbLastChangeMonth.Text = inf.LastChangeParamDate.Month.ToString("00");
            tbLastChangeYear.Text = inf.LastChangeParamDate.Year.ToString("0000");
            tbComplectness.Text = inf.Complectness;
            tbPurpose.Text = inf.FuncPurpose;
            tbInterface.Text = inf.Intereface;
            tbManufacturer.Text = inf.Manufacturer;
            // Both buttons take the same value, so reading and writing are available only while
            // the terminal reports itself online.
            btnReadFromTerminal.Enabled = btnWriteToTerminal.Enabled = Terminal.IsOnline;
        }
        #endregion

        #region Sending snapshot
        private void OnSnapshot()
        {
            // The null check lets the control be used with no subscriber attached.
            if (UpdateSubscriberHandler != null)
                 UpdateSubscriberHandler();
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Hides the inherited parameterless Dispose and forwards to it. The designer's
        /// Dispose(bool) override then releases the components container.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }

        #endregion
        #region Event handlers

        #region Таб «Информация об устройстве»

        /// <summary>
        /// Проверка изменения информации об объекте
        /// </summary>
        private void tbObjectName_Validated(object sender, EventArgs e)
        {
            // The text is trimmed before the comparison, so adding only spaces counts as no change
            // and opens no transaction.
            if (Terminal.LocalDataModel.Settings.HftInfo.ObjectName == tbObjectName.Text.Trim()) return;
            // The model changes only between StartTransaction and Commit, and OnSnapshot runs
            // after Commit. The other edit handlers repeat this order.
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.ObjectName = tbObjectName.Text.Trim();
            TransactionServer.Commit("");
            OnSnapshot();
        }

        /// <summary>
        /// Проверка изменения информации о линии
        /// </summary>
        private void tbLineName_Validated(object sender, EventArgs e)
        {
            if (Terminal.LocalDataModel.Settings.HftInfo.LineName == tbLineName.Text.Trim()) return;
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.LineName = tbLineName.Text.Trim();
            TransactionServer.Commit("");
            OnSnapshot();
        }
        
        #region Serial Number

        /// <summary>
        /// Допускается ввод только цифр
        /// </summary>
        private void tbSerialNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Shared by the serial number and both version boxes. Digits and character code 8 are
            // let through, and any other key is dropped.
            if ("0123456789".Contains(e.KeyChar) || e.KeyChar == 8)
            {
                return;
            }
            else
            {
                // Clearing KeyChar and marking the event handled keeps the character out of the
                // box.
                e.KeyChar = '\0';
                e.Handled = true;
            }
        }

        private void tbSerialNum_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Text longer than six characters after trimming is replaced with the stored factory
            // number. The event is not cancelled, so focus still moves on and Validated then sees
            // the stored value and returns early.
            if (tbSerialNum.Text.Trim().Length > 6)
                tbSerialNum.Text = Terminal.LocalDataModel.Settings.HftInfo.FactoryNumber.ToString();
        }

        private void tbSerialNum_Validated(object sender, EventArgs e)
        {
            // The comparison trims both sides, but the next assignment stores the box text as
            // typed. For example, "123 " against a stored "123" counts as unchanged.
            if (Terminal.LocalDataModel.Settings.HftInfo.FactoryNumber.Trim() == tbSerialNum.Text.Trim()) return;
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.FactoryNumber = tbSerialNum.Text;
            TransactionServer.Commit("");
            OnSnapshot();
        }
        #endregion
        /// <summary>
        /// Проверка изменения версии ПО терминала
        /// </summary>
        private void tbMajorVer_Validated(object sender, EventArgs e)
        {
            // Both version boxes are wired to this handler, so leaving either one rebuilds the
            // whole string. For example, major "2" and minor "05" give "2.05", and an empty minor
            // gives "2.", which UpdateView splits back into "2" and "".
            string newVersion = string.Format("{0}.{1}", tbMajorVer.Text, tbMinorVer.Text);
            if (Terminal.LocalDataModel.Settings.HftInfo.SwVersion == newVersion) return;
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.SwVersion = string.Format("{0}.{1}", tbMajorVer.Text, tbMinorVer.Text);
            TransactionServer.Commit("");
            OnSnapshot();
        }
        /// <summary>
        /// Запись информации в терминал
        /// </summary>
        private void radButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // The waiting form is hidden by CmdCompletedCallBack after the write, or by the
                // catch block if an exception is thrown here.
                WaitingForm.Show(Resources.ParamsWriting);
                // Clears UseCfgDataModel while the info is read from the terminal and sets it
                // again inside the read callback, just before WriteInfo is started. Writing
                // therefore always follows a read.
                Terminal.UseCfgDataModel = false;
                Terminal.CommandManager.ReadTermInfo((HFTModbusCommand cmd, bool result) =>
                {
                    Terminal.UseCfgDataModel = true;
                    // Chaining the write from inside the read callback fixes the order read, then
                    // write. CmdCompletedCallBack runs only after the write.
                    Terminal.CommandManager.WriteInfo(CmdCompletedCallBack);
                });
                
            }
            catch (Exception ex)
            {
                // Puts the flag back and closes the waiting form so the control is not left
                // blocked after an exception.
                Terminal.UseCfgDataModel = true;
                WaitingForm.Hide();
                DialogService.ShowErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Чтение информации об объекте с терминала
        /// </summary>
        private void btnReadFromTerminal_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes leaves the model and the view untouched. Reading replaces
            // the local edits shown here.
            if (DialogService.ShowConfirmation(this, Resources.HTFMonitor_ChangesWillLost) != DialogResult.Yes) return;
            WaitingForm.Show(Resources.LoadingParameters);
            // No confirmation is needed to close the waiting form afterwards; CmdCompletedCallBack
            // does it once the read completes.
            Terminal.CommandManager.ReadTermInfo(CmdCompletedCallBack);
        }

        private void CmdCompletedCallBack(HFTModbusCommand cmd, bool res)
        {
            // Invoke runs the refresh and the hiding of the waiting form on the control's thread,
            // so the callback may come from another thread. The result flag is not checked, so the
            // view is refreshed after success and failure alike.
            this.Invoke(new Action(() => 
            {
                UpdateView();
                WaitingForm.Hide();
            }));
        }        

        #region Date

        /// <summary>
        /// The day box is checked only against 1..31 here. Whether that day fits the stored month
        /// is checked later in tbStartDay_Validated.
        /// </summary>
        private void tbStartDay_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            byte value;
            // byte.TryParse rejects negative, non-numeric and empty text, so "-1", "ab" and "" all
            // put back the stored day. Because e.Cancel is not set, focus still leaves and
            // Validated then sees the stored value.
            if (!byte.TryParse(tb.Text, out value) || value < 1 || value > 31)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.WorkDate.Day.ToString("00");
            }
        }

        /// <summary>
        /// Same pattern for the month: text outside 1..12 is replaced with the stored month,
        /// formatted as "00".
        /// </summary>
        private void tbStartMonth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            byte value;
            if (!byte.TryParse(tb.Text, out value) || value < 1 || value > 12)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.WorkDate.Month.ToString("00");
            }
        }

        private void tbStartYear_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            int value;
            // Years are limited to 2000..2099; for example, "1999" or "21" put back the stored
            // year. int.TryParse is used because these values do not fit a byte.
            if (!int.TryParse(tb.Text, out value) || value < 2000 || value > 2099)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.WorkDate.Year.ToString("0000");
            }
        }

        /// <summary>
        /// Checks the manufacture month only, since the manufacture date has no day box.
        /// </summary>
        private void tbManufacMonth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            byte value;
            if (!byte.TryParse(tb.Text, out value) || value < 1 || value > 12)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.ManufactureDate.Month.ToString("00");
            }
        }

        /// <summary>
        /// Same 2000..2099 rule for the manufacture year.
        /// </summary>
        private void tbManufacYear_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            int value;
            if (!int.TryParse(tb.Text, out value) || value < 2000 || value > 2099)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.ManufactureDate.Year.ToString("0000");
            }
        }

        /// <summary>
        /// Same 1..31 day rule, applied to the last update date.
        /// </summary>
        private void tbLastUpdateDay_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            byte value;
            if (!byte.TryParse(tb.Text, out value) || value < 1 || value > 31)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.LastUpdateDate.Day.ToString("00");
            }
        }

        /// <summary>
        /// Same 1..12 month rule for the last update date.
        /// </summary>
        private void tbLastUpdateMonth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            byte value;
            if (!byte.TryParse(tb.Text, out value) || value < 1 || value > 12)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.LastUpdateDate.Month.ToString("00");
            }
        }

        /// <summary>
        /// Same year window for the last update date.
        /// </summary>
        private void tbLastUpdateYear_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            int value;
            if (!int.TryParse(tb.Text, out value) || value < 2000 || value > 2099)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.LastUpdateDate.Year.ToString("0000");
            }
        }

        /// <summary>
        /// Same day rule for the last parameter change date.
        /// </summary>
        private void tbLastChangeDay_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            byte value;
            if (!byte.TryParse(tb.Text, out value) || value < 1 || value > 31)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.LastChangeParamDate.Day.ToString("00");
            }
        }

        /// <summary>
        /// Same month rule for the last parameter change date.
        /// </summary>
        private void tbLastChangeMonth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            byte value;
            if (!byte.TryParse(tb.Text, out value) || value < 1 || value > 12)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.LastChangeParamDate.Month.ToString("00");
            }
        }

        /// <summary>
        /// Same year window for the last parameter change date.
        /// </summary>
        private void tbLastChangeYear_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var tb = sender as RadTextBox;
            if (tb == null) return;
            int value;
            if (!int.TryParse(tb.Text, out value) || value < 2000 || value > 2099)
            {
                tb.Text = Terminal.LocalDataModel.Settings.HftInfo.LastChangeParamDate.Year.ToString("0000");
            }
        }

        private void tbManufacMonth_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.ManufactureDate;
            int value;
            // Unparsable text or an unchanged month ends the handler with no transaction.
            if (!int.TryParse(tbManufacMonth.Text, out value) || dt.Month == value) return;
            TransactionServer.StartTransaction(true);
            // The day is always reset to 1, so any month 1..12 makes a valid date. For example, a
            // stored 2015-03-01 with month "11" becomes 2015-11-01.
            Terminal.LocalDataModel.Settings.HftInfo.ManufactureDate = new DateTime(dt.Year, value, 1);
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void tbManufacYear_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.ManufactureDate;
            int value;
            // Keeps the stored month and sets the day to 1; for example, a stored 2015-11-01 with
            // year "2020" becomes 2020-11-01.
            if (!int.TryParse(tbManufacYear.Text, out value) || dt.Year == value) return;
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.ManufactureDate = new DateTime(value, dt.Month, 1);
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void tbStartDay_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.WorkDate;
            int value;
            // The work date keeps a real day, unlike the manufacture date, so each part is
            // recombined with the other two stored parts.
            if (!int.TryParse(tbStartDay.Text, out value) || dt.Day == value) return;
            if (value > DateTime.DaysInMonth(dt.Year, dt.Month)) { tbStartDay.Text = dt.Day.ToString("00"); return; }
            TransactionServer.StartTransaction(true);
            // The day is combined with the stored year and month, so a day that passed the 1..31
            // check can still be invalid for that month: day 31 with month 4 is reverted above
            // to the stored day.
            Terminal.LocalDataModel.Settings.HftInfo.WorkDate = new DateTime(dt.Year, dt.Month, value);
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void tbStartMonth_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.WorkDate;
            int value;
            // The box is put back to the stored month, not left showing the rejected value, so the
            // view stays in step with the model.
            if (!int.TryParse(tbStartMonth.Text, out value) || dt.Month == value) return;
            if (dt.Day > DateTime.DaysInMonth(dt.Year, value)) { tbStartMonth.Text = dt.Month.ToString("00"); return; }
            TransactionServer.StartTransaction(true);
            // Changing the month keeps the stored day, so a stored day of 31 with a new month of 2
            // is reverted above. The same holds for the other Month handlers that keep the day.
            Terminal.LocalDataModel.Settings.HftInfo.WorkDate = new DateTime(dt.Year, value, dt.Day);
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void tbStartYear_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.WorkDate;
            int value;
            // Parsing and the equality test run before the calendar check, so an unchanged year
            // never reaches DaysInMonth.
            if (!int.TryParse(tbStartYear.Text, out value) || dt.Year == value) return;
            if (dt.Day > DateTime.DaysInMonth(value, dt.Month)) { tbStartYear.Text = dt.Year.ToString("0000"); return; }
            TransactionServer.StartTransaction(true);
            // Changing only the year can also give an invalid date: a stored date of 29 February
            // with a new year of 2001 is reverted above.
            Terminal.LocalDataModel.Settings.HftInfo.WorkDate = new DateTime(value, dt.Month, dt.Day);
            TransactionServer.Commit("");
            OnSnapshot();
        }
        #endregion
        /// <summary>
        /// Validated метод для Комплектность
        /// </summary>
        private void tbComplectness_Validated(object sender, EventArgs e)
        {
            // Same trimmed comparison and transaction order as the object name handler; MaxLength
            // 22 limits the text before it reaches here.
            if (Terminal.LocalDataModel.Settings.HftInfo.Complectness == tbComplectness.Text.Trim()) return;
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.Complectness = tbComplectness.Text.Trim();
            TransactionServer.Commit("");
            OnSnapshot();
        }

        /// <summary>
        /// Validated метод для Назначение функции
        /// </summary>
        private void tbPurpose_Validated(object sender, EventArgs e)
        {
            // Same pattern for the function purpose text, limited to 16 characters by the box.
            if (Terminal.LocalDataModel.Settings.HftInfo.FuncPurpose == tbPurpose.Text.Trim()) return;
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.FuncPurpose = tbPurpose.Text.Trim();
            TransactionServer.Commit("");
            OnSnapshot();
        }

        /// <summary>
        /// Validated метод для Интерфейс
        /// </summary>
        private void tbInterface_Validated(object sender, EventArgs e)
        {
            // Same pattern; the model property is spelled Intereface and the box allows 19
            // characters.
            if (Terminal.LocalDataModel.Settings.HftInfo.Intereface == tbInterface.Text.Trim()) return;
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.Intereface = tbInterface.Text.Trim();
            TransactionServer.Commit("");
            OnSnapshot();
        }

        /// <summary>
        /// Validated метод для Изготовитель
        /// </summary>
        private void tbManufacturer_Validated(object sender, EventArgs e)
        {
            // Same pattern for the manufacturer text, limited to 30 characters by the box.
            if (Terminal.LocalDataModel.Settings.HftInfo.Manufacturer == tbManufacturer.Text.Trim()) return;
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.Manufacturer = tbManufacturer.Text.Trim();
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void tbLastUpdateDay_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.LastUpdateDate;
            int value;
            if (!int.TryParse(tbLastUpdateDay.Text, out value) || dt.Day == value) return;
            // Recombined with the stored year and month. For example, day 30 with a stored
            // February is put back to the stored day and nothing is committed.
            if (value > DateTime.DaysInMonth(dt.Year, dt.Month)) { tbLastUpdateDay.Text = dt.Day.ToString("00"); return; }
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.LastUpdateDate = new DateTime(dt.Year, dt.Month, value);
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void tbLastUpdateMonth_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.LastUpdateDate;
            int value;
            if (!int.TryParse(tbLastUpdateMonth.Text, out value) || dt.Month == value) return;
            // The stored day must fit the new month; for example, a stored day of 30 with month
            // "02" is put back.
            if (dt.Day > DateTime.DaysInMonth(dt.Year, value)) { tbLastUpdateMonth.Text = dt.Month.ToString("00"); return; }
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.LastUpdateDate = new DateTime(dt.Year, value, dt.Day);
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void tbLastUpdateYear_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.LastUpdateDate;
            int value;
            if (!int.TryParse(tbLastUpdateYear.Text, out value) || dt.Year == value) return;
            // The new year is checked against the stored month and day, so 29 February survives
            // only a change to another leap year such as 2024.
            if (dt.Day > DateTime.DaysInMonth(value, dt.Month)) { tbLastUpdateYear.Text = dt.Year.ToString("0000"); return; }
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.LastUpdateDate = new DateTime(value, dt.Month, dt.Day);
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void tbLastChangeDay_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.LastChangeParamDate;
            int value;
            if (!int.TryParse(tbLastChangeDay.Text, out value) || dt.Day == value) return;
            // Same day-in-month check for the last parameter change date; day 31 in a stored June
            // is put back.
            if (value > DateTime.DaysInMonth(dt.Year, dt.Month)) { tbLastChangeDay.Text = dt.Day.ToString("00"); return; }
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.LastChangeParamDate = new DateTime(dt.Year, dt.Month, value);
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void tbLastChangeMonth_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.LastChangeParamDate;
            int value;
            if (!int.TryParse(tbLastChangeMonth.Text, out value) || dt.Month == value) return;
            // Same check as the other month handlers that keep the day: a stored day of 31 with
            // month "09" is put back.
            if (dt.Day > DateTime.DaysInMonth(dt.Year, value)) { tbLastChangeMonth.Text = dt.Month.ToString("00"); return; }
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.LastChangeParamDate = new DateTime(dt.Year, value, dt.Day);
            TransactionServer.Commit("");
            OnSnapshot();
        }

        private void tbLastChangeYear_Validated(object sender, EventArgs e)
        {
            DateTime dt = Terminal.LocalDataModel.Settings.HftInfo.LastChangeParamDate;
            int value;
            if (!int.TryParse(tbLastChangeYear.Text, out value) || dt.Year == value) return;
            // Same leap-year case as the other year handlers that keep the day; the rejected year
            // is replaced with the stored one.
            if (dt.Day > DateTime.DaysInMonth(value, dt.Month)) { tbLastChangeYear.Text = dt.Year.ToString("0000"); return; }
            TransactionServer.StartTransaction(true);
            Terminal.LocalDataModel.Settings.HftInfo.LastChangeParamDate = new DateTime(value, dt.Month, dt.Day);
            TransactionServer.Commit("");
            OnSnapshot();
        }
        #endregion
        #endregion
    }
}
