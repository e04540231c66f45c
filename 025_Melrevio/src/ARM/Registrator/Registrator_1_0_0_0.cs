/*
 * Builds the signal list for a terminal's event recorder and turns recorder data into timestamped
 * events for display and for a text report. RegEvent_3 decodes one fixed 14-byte record that a
 * terminal sends. Registratorr holds the shared state: the RegDatas signal list, the Events list
 * and the input count taken from the terminal memory map. Setting Terminal works out that count
 * and then calls the virtual LoadNames, so the signal list must exist before events are decoded
 * against it. Registrator_1_0_0_0 lays out that list and Load replays a ring-buffer register file,
 * emitting one event for each changed bit between consecutive records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Melrevio.UUtils;

namespace Melrevio.ARM.Registrator
{
    /// <summary>
    /// Класс для одного события (строки) регистратора
    /// </summary>
    public class RegEvent_3 : RegEvent
    {
        public int ErrNo; // Код ошибки
        public int Offset; // Смещение от начала события в байтах
        public bool Visible;
        /// <summary>
        /// Создание события по массиву байт (прочитанному из терминала)
        /// </summary>
        public RegEvent_3(byte[] data)
        {
            // The record must be exactly 14 bytes long; any other length throws before any field
            // is read.
            if (data.Length != 14)
                throw new Common.ARMException(Common.Properties.Resources.Melrevio_ARM_RegTooSmallDataInEvent);
            // Each of the first six bytes is two packed decimal digits, high nibble tens and low
            // nibble units, so 0x59 gives 5*10+9 = 59; the order is seconds, minutes, hours, day,
            // month, two-digit year.
            int sec = ((data[0] & 0xF0) >> 4) * 10 + (data[0] & 0x0F);
            int min = ((data[1] & 0xF0) >> 4) * 10 + (data[1] & 0x0F);
            int hour = ((data[2] & 0xF0) >> 4) * 10 + (data[2] & 0x0F);
            int day = ((data[3] & 0xF0) >> 4) * 10 + (data[3] & 0x0F);
            int month = ((data[4] & 0xF0) >> 4) * 10 + (data[4] & 0x0F);
            int year = ((data[5] & 0xF0) >> 4) * 10 + (data[5] & 0x0F);
            // Bytes 6-7 are milliseconds, 8-9 the group, 10-11 the offset and 12-13 the state,
            // each read as an unsigned 16-bit value; the error code is then taken from byte 13
            // alone.
            int millisec = Utils.ByteArrayToUShort(data, 6);
            GroupNo = Utils.ByteArrayToUShort(data, 8);
            Offset = Utils.ByteArrayToUShort(data, 10);
            State = Utils.ByteArrayToUShort(data, 12);
            ErrNo = data[13];
            // Fields are range-checked before building the date, with the year taken as 2000 plus
            // the two digits. A day that passes this check but does not exist in the month, such
            // as 31 in April, makes the DateTime constructor throw ArgumentOutOfRangeException
            // instead of ARMException.
            if (month >= 1 && month <= 12 && day >= 1 && day <= 31 && hour >= 0 && hour <= 23 &&
                min >= 0 && min <= 59 && sec >= 0 && sec <= 59 && millisec >= 0 && millisec <= 999)
                DateTime = new DateTime(2000 + year, month, day, hour, min, sec, millisec);
            else
                throw new Common.ARMException(Common.Properties.Resources.IncorrectEventFormat);
        }
        /// <summary>
        /// Picks a display colour from this event's group: groups 1 to 8 each have their own
        /// colour, and every other group number, including 0, is shown in red.
        /// </summary>
        public override System.Drawing.Color GetColor()
        {
            switch (GroupNo)
            {
                case 1: return System.Drawing.Color.Blue;
                case 2: return System.Drawing.Color.Black;
                case 3: return System.Drawing.Color.Maroon;
                case 4: return System.Drawing.Color.Green;
                case 5: return System.Drawing.Color.DarkOrange;
                case 6: return System.Drawing.Color.Indigo;
                case 7: return System.Drawing.Color.SaddleBrown;
                case 8: return System.Drawing.Color.LightSeaGreen;
                default: return System.Drawing.Color.Red;
            }
        }
        /// <summary>
        /// Uses the same group-to-colour table as GetColor, but for a group number passed in rather
        /// than the event's own, so a caller can colour a group that has no event.
        /// </summary>
        public override System.Drawing.Color GetDefaultColor(int groupno)
        {
            switch (groupno)
            {
                case 1: return System.Drawing.Color.Blue;
                case 2: return System.Drawing.Color.Black;
                case 3: return System.Drawing.Color.Maroon;
                case 4: return System.Drawing.Color.Green;
                case 5: return System.Drawing.Color.DarkOrange;
                case 6: return System.Drawing.Color.Indigo;
                case 7: return System.Drawing.Color.SaddleBrown;
                case 8: return System.Drawing.Color.LightSeaGreen;
                default: return System.Drawing.Color.Red;
            }
        }
    } // class RegEvent_3

    /// <summary>
    /// Аргументы события обновления регистратора
    /// </summary>
    public class RegRefreshEventArgs
    {
        public ARMLib.ICommandSubscriber CommandSubscriber;
        public int FormID;
        /// <summary>
        /// Кто загружал форму регистратора
        /// </summary>
        /// <param name="commandSubscriber">SubscrConnectToTerminal.UnsubscribeOnce</param>
        public RegRefreshEventArgs(ARMLib.ICommandSubscriber commandSubscriber, int formid)
        {
            // Carries the subscriber and the form id unchanged to every RegRefreshHandler
            // subscriber.
            CommandSubscriber = commandSubscriber;
            FormID = formid;
        }
    } // class RegRefreshEventArgs
    /// <summary>
    /// Делегат для обработки события обновления регистратора
    /// </summary>
    /// <param name="e">Параметры обновления</param>
    public delegate void RegRefreshEventHandler(object sender,RegRefreshEventArgs e);
    /// <summary>
    /// Одна строка регистратора (имя, признак включения, номер группы, видимость)
    /// </summary>
    public class RegData
    {
        public bool Enable;
        public int GroupNo;
        private string _name;
        public bool Visible;
        public bool SliceVisible;
        public int Index;
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// SliceVisible starts equal to Visible, SliceSize starts at 1 bit, and Index defaults to
        /// -1 unless the caller passes the position of the signal inside its group.
        /// </summary>
        public RegData(string name, bool enable, int groupno, bool visible, int index = -1)
        {
            Name = name;
            Enable = enable;
            GroupNo = groupno;
            Visible = visible;
            SliceVisible = visible;
            SliceSize = 1;
            Index = index;
        } // RegData(string,bool,int,bool)

        /// <summary>
        /// В слайсе на параметр может выделяться несколько бит
        /// </summary>
        public int SliceSize { get; set; }

        /// <summary>
        /// Тип слайсов параметров регистратора
        /// </summary>
        public Melrevio.Registrator.TermainalRegistratorReader.SliceType SliceType { get; set; }

    } // class RegData

    /// <summary>
    /// Регистратор
    /// </summary>
    public class Registratorr: Common.IProcessable
    {
        protected static readonly NLog.Logger Log = NLog.LogManager.GetLogger("Melrevio.ARM");
        public event RegRefreshEventHandler RegRefreshHandler = null;
        public event Common.ProcessEventHandler ProcessDoneHandler = null;
        public event Common.ProcessEventHandler ProcessBeginHandler = null;
        public event Common.ProcessEventHandler ProcessHandler = null;
        /// <summary>
        /// Writing this public field directly changes the flag without raising the begin or done
        /// events that the InProcess setter raises.
        /// </summary>
        public bool m_InProcess=false;
        protected int m_IMOS_Count; // Максимальное число параметров по ИМОС-у
        private ARMLib.Terminals.TerminalE3.Terminal _Terminal;
        protected List<RegEvent> _events = new List<RegEvent>();
        public List<RegData> RegDatas = new List<RegData>();
        public RegVersion Version=RegVersion.REG_1_0_0_0;
        public Registratorr()
        {

        }

        /// <summary>
        /// The setter raises ProcessBegin on a change to true and ProcessDone on a change to false;
        /// assigning the value the flag already holds raises nothing.
        /// </summary>
        public bool InProcess
        {
            get { return m_InProcess; }
            set
            {
                if (m_InProcess != value)
                {
                    m_InProcess = value;
                    if (m_InProcess)
                        OnProcessBegin(new Common.ProcessEventArgs(m_InProcess));
                    else
                        OnProcessDone(new Common.ProcessEventArgs(m_InProcess));
                }
            }
        } // prop InProcess
        /// <summary>
        /// True only for a Registrator_3_0_0_1 instance. Without a TCP connection the type check
        /// alone decides; with one, the server version must also be at least 3.0.0.0.
        /// </summary>
        public bool FileRegMethod
        {
            get
            {
                // Если библиотека использ. напрямую - метод файла
                if (this.Terminal.tcpConnection == null) return (this is Registrator_3_0_0_1);
                // Иначе --- версия ArmServer >= 3.0.0.0 - метод файла
                return (this is Registrator_3_0_0_1) &&
                    ((CZGLib.CZG.Version.CZGVersion)this.Terminal.tcpConnection.ServVersion >=
                    new CZGLib.CZG.Version.CZGVersion(3, 0, 0, 0));
            }
        }

        public virtual List<RegEvent> Events { get { return _events; } }
        /// <summary>
        /// Setting the terminal always rebuilds the signal list through LoadNames, so the terminal
        /// and its config must be ready before assignment.
        /// </summary>
        public ARMLib.Terminals.TerminalE3.Terminal Terminal
        {
            get { return _Terminal; }
            set
            {
                _Terminal = value;
                // The default of 160 inputs is replaced when the memory map has more than five
                // blocks: block 5's size times 16 gives the count, so a size of 12 gives 192.
                m_IMOS_Count = 160;
                if ((Terminal.MemMapManager != null) && (Terminal.MemMapManager.CountBlocks > 5))
                {
                    CZGLib.LZG.Memory.LZGMemoryBlock block = Terminal.MemMapManager[5];
                    m_IMOS_Count = block.Size << 4;
                } // if
                LoadNames();
            }
        }
        private void OnProcessDone(Common.ProcessEventArgs e)
        {
            if (ProcessDoneHandler != null)
                ProcessDoneHandler(this, e);
        }
        private void OnProcessBegin(Common.ProcessEventArgs e)
        {
            if (ProcessBeginHandler != null)
                ProcessBeginHandler(this, e);
        }
        /// <summary>
        /// InProcess is set, and ProcessBegin raised, only when someone has subscribed to the
        /// refresh event; with no subscriber the flag stays as it was.
        /// </summary>
        private void OnRegRefresh(RegRefreshEventArgs e)
        {
            if (RegRefreshHandler != null)
            {
                InProcess = true;
                RegRefreshHandler(this,e);
            } // if
        }
        /// <summary>
        /// Обновление регистратора (событий, в том числе)
        /// </summary>
        public virtual void Refresh(ARMLib.ICommandSubscriber subscr, int formid)
        {
            OnRegRefresh(new RegRefreshEventArgs(subscr, formid));
        }
        /// <summary>
        /// The base versions return no groups, ignore raw events and load no names; subclasses
        /// override them.
        /// </summary>
        public virtual string[] GetGroups() { return null; }
        public virtual void AddEvent(byte[] regevent) { }
        public virtual void Clear() { Events.Clear(); }
        public virtual void LoadNames() { }
        /// <summary>
        /// Maps DSP bit numbers 1 to 27 to resource names; any other number, including 0, gives the
        /// fixed text DspUnknown.
        /// </summary>
        public static string GetDspBitName(int no)
        {
            switch (no)
            {
                case 1:  return Common.Properties.Resources.Melrevio_ARM_DspBit1;
                case 2:  return Common.Properties.Resources.Melrevio_ARM_DspBit2;
                case 3:  return Common.Properties.Resources.Melrevio_ARM_DspBit3;
                case 4:  return Common.Properties.Resources.Melrevio_ARM_DspBit4;
                case 5:  return Common.Properties.Resources.Melrevio_ARM_DspBit5;
                case 6:  return Common.Properties.Resources.Melrevio_ARM_DspBit6;
                case 7:  return Common.Properties.Resources.Melrevio_ARM_DspBit7;
                case 8:  return Common.Properties.Resources.Melrevio_ARM_DspBit8;
                case 9:  return Common.Properties.Resources.Melrevio_ARM_DspBit9;
                case 10: return Common.Properties.Resources.Melrevio_ARM_DspBit10;
                case 11: return Common.Properties.Resources.Melrevio_ARM_DspBit11;
                case 12: return Common.Properties.Resources.Melrevio_ARM_DspBit12;
                case 13: return Common.Properties.Resources.Melrevio_ARM_DspBit13;
                case 14: return Common.Properties.Resources.Melrevio_ARM_DspBit14;
                case 15: return Common.Properties.Resources.Melrevio_ARM_DspBit15;
                case 16: return Common.Properties.Resources.Melrevio_ARM_DspBit16;
                case 17: return Common.Properties.Resources.Melrevio_ARM_DspBit17;
                case 18: return Common.Properties.Resources.Melrevio_ARM_DspBit18;
                case 19: return Common.Properties.Resources.Melrevio_ARM_DspBit19;
                case 20: return Common.Properties.Resources.Melrevio_ARM_DspBit20;
                case 21: return Common.Properties.Resources.Melrevio_ARM_DspBit21;
                case 22: return Common.Properties.Resources.Melrevio_ARM_DspBit22;
                case 23: return Common.Properties.Resources.Melrevio_ARM_DspBit23;
                case 24: return Common.Properties.Resources.Melrevio_ARM_DspBit24;
                case 25: return Common.Properties.Resources.Melrevio_ARM_DspBit25;
                case 26: return Common.Properties.Resources.Melrevio_ARM_DspBit26;
                case 27: return Common.Properties.Resources.Melrevio_ARM_DspBit27;
                default: return "DspUnknown";
            }
        }
        /// <summary>
        /// Maps extra bit numbers 1 to 12 to resource names; any other number gives AdvUnknown.
        /// </summary>
        public static string GetAdvBitName(int no)
        {
            switch (no)
            {
                case 1:  return Common.Properties.Resources.Melrevio_ARM_AdvBit1;
                case 2:  return Common.Properties.Resources.Melrevio_ARM_AdvBit2;
                case 3:  return Common.Properties.Resources.Melrevio_ARM_AdvBit3;
                case 4:  return Common.Properties.Resources.Melrevio_ARM_AdvBit4;
                case 5:  return Common.Properties.Resources.Melrevio_ARM_AdvBit5;
                case 6:  return Common.Properties.Resources.Melrevio_ARM_AdvBit6;
                case 7:  return Common.Properties.Resources.Melrevio_ARM_AdvBit7;
                case 8:  return Common.Properties.Resources.Melrevio_ARM_AdvBit8;
                case 9:  return Common.Properties.Resources.Melrevio_ARM_AdvBit9;
                case 10: return Common.Properties.Resources.Melrevio_ARM_AdvBit10;
                case 11: return Common.Properties.Resources.Melrevio_ARM_AdvBit11;
                case 12: return Common.Properties.Resources.Melrevio_ARM_AdvBit12;
                default: return "AdvUnknown";
            }
        }
        /// <summary>
        /// Writes a plain-text report of the current Events list, one line per event, using the
        /// terminal's id, protected object and client name for the header. The terminal must
        /// therefore be set before calling.
        /// </summary>
        public void SaveToFile(string fileName, int counterTerminal)
        {
            // The writer opens the file in append mode, so reports for several terminals can be
            // written one after another into the same file.
            using (TextWriter tw = new StreamWriter(fileName, true, Encoding.Default))
            {
                tw.WriteLine(Common.Properties.Resources.Melrevio_ARM_RegReportTitle);
                tw.WriteLine(Common.Properties.Resources.Melrevio_ARM_RegReportGenTime +
                    DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
                // Reports the total number of events and the number of distinct timestamps among
                // them.
                tw.WriteLine(Common.Properties.Resources.Melrevio_ARM_RegReportCountEventAndTag, 
                    Events.Count, Events.Select(x=>x.DateTime).Distinct().Count());
                tw.WriteLine(Common.Properties.Resources.Melrevio_ARM_RegReportTitle);
                // The terminal id is padded with leading zeros to three digits, so id 7 prints as
                // 007.
                tw.WriteLine("{0})" + " ({1}_{2}_{3})" + Environment.NewLine,
                    counterTerminal.ToString(System.Globalization.CultureInfo.CurrentCulture),
                    this._Terminal.TerminalInfo.TERM_ID_.ToString(System.Globalization.CultureInfo.CurrentCulture).PadLeft(3, '0'),
                    this._Terminal.Config.Client.ProtectObject,
                    this._Terminal.Config.Client.Name);
                // Columns are left-aligned in widths of 5, 25, 50 and 5 characters for the
                // counter, time, event text and state.
                tw.WriteLine("{0,-5:s} {1,-25:s}  {2,-50:s}  {3,-5:s}",
                    "№",
                    Common.Properties.Resources.Melrevio_ARM_RegReportEventDateTime,
                    Common.Properties.Resources.Melrevio_ARM_RegReportEvent,
                    Common.Properties.Resources.Melrevio_ARM_RegReportEventValue);

                // Tracks the last printed timestamp so that a run of events sharing one time shows
                // the time only on its first line.
                string prevDateTime = string.Empty;
                bool isFirstEvent = false;
                int counter = 1;
                foreach (RegEvent regEvent in this.Events)
                {
                    // The milliseconds are padded to three digits and spliced into the format as
                    // literal text, so an event at 5 ms prints as ...:ss.005.
                    string curDateTime = regEvent.DateTime.ToString("dd.MM.yyyy HH:mm:ss." +
                        regEvent.DateTime.Millisecond.ToString(System.Globalization.CultureInfo.CurrentCulture).PadLeft(3, '0'), 
                        System.Globalization.CultureInfo.CurrentCulture);
                    // The first event always differs from the empty starting value, so it always
                    // shows its time.
                    if (prevDateTime != curDateTime)
                    {
                        isFirstEvent = true;
                        prevDateTime = curDateTime;
                    } // if
                    else isFirstEvent = false;
                    tw.WriteLine("{0,-5:s} {1,-25:s}  {2,-50:s}  {3,-5:s}",
                        counter.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        isFirstEvent ? curDateTime : string.Empty, 
                        regEvent.GroupNo + Common.Properties.Resources.Melrevio_ARM_RegGroupStr + regEvent.Name, 
                        GetEventStateStringValue(regEvent));
                    counter++;
                } // foreach

                tw.WriteLine(Environment.NewLine);
            }
        }

        /// <summary>
        /// Для события указанный вид состоит из слайсов, относящихся к разным группам регистратора, поэтому
        /// определение статуса (вкл/откл) выполняется индивидуально для каждого слайса
        /// </summary>   
        public virtual Melrevio.Registrator.TermainalRegistratorReader.EventState GetEventState(RegEvent regEvent)
        {
            // The base rule treats any non-zero State as On and zero as Off; subclasses may
            // override this per slice.
            return regEvent.State > 0 ? Melrevio.Registrator.TermainalRegistratorReader.EventState.On : Melrevio.Registrator.TermainalRegistratorReader.EventState.Off;
        }
        public string GetEventStateStringValue(RegEvent regEvent)
        {
            return StateToString(GetEventState(regEvent));
        }
        /// <summary>
        /// Получение значения параметра регистратора в slice (для только что полученных от терминала вкл/выкл)
        /// </summary>
        /// <param name="regEvent">Параметры события</param>
        /// <param name="index">Номер параметра регистратора, чей статус необходимо получить</param>
        /// <returns>Значение параметра в слайсе</returns>
        protected virtual byte GetEventSliceValue(RegEvent regEvent, int index)
        {
            // The index is checked against the signal list length, not against the slice length.
            if (RegDatas.Count <= index)
                throw new ArgumentOutOfRangeException("index");

            // A signal's bit is found as byte index/8 and bit index%8; for index 13 that is byte
            // 1, bit 5, mask 0x20, and the result is shifted down to 0 or 1.
            int b_num = index / 8; // номер байта в слайсе, в котором будет значение параметра регистратора
            int b_pos = index % 8; // номер бита в байте

            byte b_val = (byte)(1 << b_pos); // битовая маска для нужного индекса

            return (byte)((regEvent.slice[b_num] & b_val) >> b_pos); // выбор соответствующего байта и бита из слайса
        }
        /// <summary>
        /// Значение параметра в слайсе из архива
        /// </summary>
        /// <param name="regEvent">Событие содержащее слайсы из офлайн регистратора</param>
        /// <param name="group">Номер группы параметров в слайсе</param>
        /// <param name="index">Индекс параметра регистратора по порядку в слайсе</param>
        /// <returns>Значение параметра</returns>
        protected virtual byte GetEventOfflineSliceValue(RegEvent regEvent, int group, int index)
        {
            // The archive form keeps values already split by group, so the group selects a list
            // and the index selects the value within it.
            if (regEvent.Slices[group].Count <= index)
                throw new ArgumentOutOfRangeException("index");

            return regEvent.Slices[group][index];
        }
        /// <param name="index">Индекс в общем списке регистратора</param>
        public virtual Melrevio.Registrator.TermainalRegistratorReader.EventState GetEventSliceState(RegEvent regEvent, int index, bool isOffline = false)
        {
            // For live data the position in RegDatas picks the bit. For archive data the signal's
            // own GroupNo and Index are used instead, so those fields must be filled for offline
            // use.
            if (RegDatas.Count <= index)
                throw new ArgumentOutOfRangeException("index");

            RegData reg = RegDatas[index];
            byte res = isOffline ? GetEventOfflineSliceValue(regEvent, reg.GroupNo, reg.Index) : GetEventSliceValue(regEvent, index);

            return res > 0 ? Melrevio.Registrator.TermainalRegistratorReader.EventState.On : Melrevio.Registrator.TermainalRegistratorReader.EventState.Off;
        }

        public string GetEventSliceStateStringValue(RegEvent regEvent, int index, bool isOffline = false)
        {
            return StateToString(GetEventSliceState(regEvent, index, isOffline));
        }
        /// <summary>
        /// Turns each of the four known states into its resource text; any other enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string StateToString(Melrevio.Registrator.TermainalRegistratorReader.EventState state)
        {
            switch (state)
            {
                case Melrevio.Registrator.TermainalRegistratorReader.EventState.Intermediate:
                    return Melrevio.Registrator.Properties.Resources.RegistratorState_Intermediate;
                case Melrevio.Registrator.TermainalRegistratorReader.EventState.Off:
                    return Melrevio.Registrator.Properties.Resources.RegistratorState_Off;
                case Melrevio.Registrator.TermainalRegistratorReader.EventState.On:
                    return Melrevio.Registrator.Properties.Resources.RegistratorState_On;
                case Melrevio.Registrator.TermainalRegistratorReader.EventState.Bad:
                    return Melrevio.Registrator.Properties.Resources.RegistratorState_Bad;
                default:
                    throw new ArgumentOutOfRangeException("state");
            }
        }
    }
    /// <summary>
    /// Recorder layout whose records hold 32 bytes: an 8-byte sample count followed by a 24-byte
    /// slice of 192 signal bits.
    /// </summary>
    public class Registrator_1_0_0_0: Registratorr
    {
        public Registrator_1_0_0_0() : base()
        {
            // Запись версии индивидуализирует регистратор от Melrevio.ARM.Registrator.Registrator_1_0_0_0
            this.Version = RegVersion.REG_1_0_0_0;
        }
        /// <summary>
        /// Rebuilds RegDatas so that list positions match slice bit numbers: positions 0 to 31 hold
        /// the DSP outputs, then one entry for each of the m_IMOS_Count inputs, then 7 extra
        /// signals.
        /// </summary>
        public override void LoadNames()
        {
            RegDatas.Clear();
            // Закрузка матрицы входных сигналов
            for (int i = 0; i < m_IMOS_Count; i++)
            {
                // Input names are read from the config type that matches the terminal's processor.
                // If the config is not of that type, no entry is added for this input and every
                // later position shifts.
                if (Terminal.IsADSP2191)
                {
                    CZGLib.CZG2.CzgConfig2 cfg = Terminal.Config as CZGLib.CZG2.CzgConfig2;
                    if (cfg != null)
                        if (i < cfg.Matrix.Count) RegDatas.Add(new RegData(("(I" + (i + 1) + ")").PadRight(6, ' ') + cfg.Matrix[i].Name, true, 0, true));
                        else RegDatas.Add(new RegData(string.Empty, false, 0, false));
                }
                else
                {
                    CZGLib.CZG.CZGConfig cfg = Terminal.Config as CZGLib.CZG.CZGConfig;
                    if (cfg != null)
                        if (i < cfg.Matrix.Count) RegDatas.Add(new RegData(("(I" + (i + 1) + ")").PadRight(6, ' ') + cfg.Matrix[i].Name, true, 0, true));
                        else RegDatas.Add(new RegData(string.Empty, false, 0, false));
                } // else
            } // for
            // Запись матрицы выходных сигналов в начало
            // Добавление выходных сигналов (DSP)
            RegDatas.InsertRange(0, new RegData[] {
                new RegData(Common.Properties.Resources.Melrevio_ARM_RegReadyBit,true,2,true), new RegData(Common.Properties.Resources.Melrevio_ARM_RegWorkBit,true,2,true),
                new RegData(Common.Properties.Resources.Melrevio_ARM_RegOutBit,  true,2,true), new RegData(Common.Properties.Resources.Melrevio_ARM_RegCallBit, true,2,true),
                new RegData(Common.Properties.Resources.Melrevio_ARM_RegResetBit,true,2,true)
            });
            // After the five fixed output bits at positions 0 to 4, DSP bits 1 to 27 are inserted
            // at positions 5 to 31. That makes 32 DSP entries ahead of the inputs, all in group 2;
            // the extra signals that follow are in group 1.
            for (int i = 5; i < 32; i++)
                RegDatas.Insert(i, new RegData(Registratorr.GetDspBitName(i + 1 - 5), true, 2, true));
            // Добавление дополнительных сигналов
            for (int i = 0; i < 7; i++)
                RegDatas.Add(new RegData(Registratorr.GetAdvBitName(i + 1), true, 1, true));
        } // function LoadNames
        /// <summary>
        /// Returns three group captions: input matrix, extra signals, DSP.
        /// </summary>
        public override string[] GetGroups()
        {
            return new string[]
            {
                Common.Properties.Resources.Melrevio_ARM_RegGroup2MatrIn,
                Common.Properties.Resources.Melrevio_ARM_RegGroup2ADV,
                Common.Properties.Resources.Melrevio_ARM_RegGroup2DSP
            };
        }
        /// <summary>
        /// Reads the register file as a ring of 1501 records of 32 bytes each (48032 bytes). It
        /// turns every record into one slice event plus one event for each bit that changed since
        /// the previous record. The signal list must already be loaded.
        /// </summary>
        public void Load(string regfilename, string datfilename, ToolStripProgressBar bar)
        {
            // Загрузка из двух файлов - РЕГ и ДАТ - последний - массив информаций
            // регистратора (BitsAfter,BitsBefore??).
            if (!File.Exists(regfilename))
            {
                // A missing file is reported to the user and the method returns with the current
                // events left unchanged.
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_RegFileNotExist + regfilename);
                return;
            }
            if (!File.Exists(datfilename))
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_RegFileNotExist + datfilename);
                return;
            } // if
            try
            {
                // Old events are cleared first, so a failure part way through leaves only the
                // events read so far.
                Events.Clear();
                DateTime firstEvDateTime=new DateTime(0); // Первое и последнее событие
                DateTime lastEvDateTime = new DateTime(0);
                // With an empty signal list nothing is read and Events stays empty.
                if (RegDatas.Count > 0)
                {
                    using (FileStream fsreg = new FileStream(regfilename, FileMode.Open, FileAccess.Read)) // Поток (файл) регистратора
                    {
                        // A file shorter than one 32-byte record is treated as empty.
                        if (fsreg.Length >= 32) // Если не "пустой"
                        {
                            // Номер первого события в последовательности событий в регистраторе
                            int startNum;
                            int lastOffset;
                            // A file shorter than a full ring has not wrapped yet, so reading
                            // starts at offset 0 and stops after the last whole record, at length
                            // minus 32.
                            if (fsreg.Length < 48032)
                            {
                                startNum = 0;
                                lastOffset = (int)fsreg.Length - 32;
                            }
                            else
                            {
                                using (FileStream fsdat = new FileStream(datfilename, FileMode.Open, FileAccess.Read)) // Файл представления регистратора
                                {
                                    byte[] buf=new byte[4];
                                    fsdat.Read(buf, 0, 4);
                                    startNum = BitConverter.ToInt32(buf, 0);
                                    // In a full ring the first four bytes of the dat file give the
                                    // byte offset of the oldest record. The newest record sits 32
                                    // bytes before it, or at 48000 when the oldest is at 0.
                                    lastOffset = (startNum == 0)?48000:(startNum - 32);
                                } // using fsdat
                            } // if
                            // Two buffers take turns holding the current and the previous record,
                            // so each record can be compared with the one read before it.
                            byte[] buf1 = new byte[32];
                            byte[] buf2 = new byte[32];
                            bool flag = true;
                            // The previous-record buffer starts at all zeros, so on the first
                            // record every set bit counts as a change and produces its own event.
                            for (int i = 0; i < 32; i++) buf2[i] = 0x00;
                            int offset = startNum;
                            ushort numofevs = 0;
                            if (bar != null)
                            {
                                // The bar maximum is the number of whole records in the file and
                                // it advances once per record.
                                bar.Maximum = (int)fsreg.Length / 32;
                                bar.Value = 0;
                            } // if
                            bool firstPass = true;
                            // The loop walks the ring from the start offset until it comes back to
                            // it; firstPass lets the first read run even though offset equals
                            // startNum at that point.
                            while ((offset != startNum) || firstPass)
                            {
                                // Stops the loop after at most 1502 records even if the offset
                                // never returns to its start.
                                if (numofevs > 1501)
                                    break;
                                firstPass = false;
                                fsreg.Position = offset;
                                byte[] curbuf;
                                byte[] lastbuf;
                                if (flag)
                                {
                                    curbuf = buf1;
                                    lastbuf = buf2;
                                }
                                else
                                {
                                    curbuf = buf2;
                                    lastbuf = buf1;
                                }
                                fsreg.Read(curbuf, 0, 32);
                                // The first 8 bytes are a sample count, which is turned into a
                                // time using the configured working frequency.
                                Int64 sample=BitConverter.ToInt64(curbuf, 0);
                                DateTime evtime = DspHelper.SamplesDsp2Time(sample, 0f, Terminal.Config.WorkingFrequency.Frequency); // Время текущего события
                                // The zero date marks "no event yet"; after that the earliest and
                                // latest times seen are kept.
                                if (firstEvDateTime == new DateTime(0))
                                {	// первое событие 
                                    firstEvDateTime = evtime;
                                    lastEvDateTime = evtime;
                                }
                                if (evtime > lastEvDateTime) lastEvDateTime = evtime;
                                if (evtime < firstEvDateTime)firstEvDateTime=evtime;
                                // Bytes 8 to 31 are copied into a fresh 24-byte slice. The record
                                // buffer is reused for later reads, but each event keeps its own
                                // copy.
                                byte[] evslice = new byte[24];
                                for (int i = 8; i < 32; i++) evslice[i - 8] = curbuf[i];
                                RegEvent_1_2 currentevent = new RegEvent_1_2();
                                currentevent.DateTime = evtime;
                                currentevent.slice = evslice;
                                currentevent.Owner = this;
                                Events.Add(currentevent);
                                currentevent = null;
                                // XOR with the current record leaves a 1 in the previous buffer
                                // exactly where a bit changed. That buffer is overwritten by the
                                // next read, so the in-place change is harmless.
                                for (int i = 8; i < 32; i++)
                                {
                                    lastbuf[i] ^= curbuf[i];
                                    if (lastbuf[i] != 0)
                                    {
                                        for (int j = 0; j < 8; j++)
                                            if ((lastbuf[i] & (1 << j)) != 0)
                                            {
                                                // The bit position in the slice is its signal index;
                                                // byte 12 bit 3 gives (4 << 3) + 3 = 35.
                                                int currentRegIndex = ((i - 8) << 3) + j; // Текущая строка регистратора
                                                EventType type;
                                                // Indexes below 31 are DSP signals and indexes above
                                                // 31 plus the input count are extra signals. All
                                                // others, including 31 itself, are counted as
                                                // inputs.
                                                if (currentRegIndex < 31)
                                                    type = EventType.Dsp;
                                                else
                                                    if (currentRegIndex > 31 + m_IMOS_Count) type = EventType.Adv; else
                                                    type = EventType.Imos;
                                                // Changed bits beyond the end of the signal list
                                                // produce no event.
                                                if (currentRegIndex < RegDatas.Count)
                                                {
                                                    // The slice event above has been added and
                                                    // cleared, so each changed bit gets its own event
                                                    // sharing the same time and slice.
                                                    if (currentevent == null)
                                                    {
                                                        currentevent = new RegEvent_1_2();
                                                        currentevent.DateTime = evtime;
                                                        currentevent.slice = evslice;
                                                        currentevent.Owner = this;
                                                    }
                                                    // The new state is the bit's value in the current
                                                    // record: 1 when it became set and 0 when it
                                                    // cleared.
                                                    currentevent.State = (uint)(((curbuf[i] & (1 << j)) == 0) ? 0 : 1);
                                                    currentevent.GroupNo = (int)type;
                                                    currentevent.Name = RegDatas[currentRegIndex].Name;
                                                    Events.Add(currentevent);
                                                    currentevent = null;
                                                } // if
                                            } // if
                                    } // if
                                } // for i
                                // Swapping the flag makes the record just read serve as the
                                // previous record on the next pass.
                                flag = !flag;
                                offset += 32;
                                // Past the last ring slot reading wraps to 0. In a file that has
                                // not wrapped, passing the last record jumps back to the start
                                // offset, which ends the loop.
                                if (offset >= 48032) offset = 0;
                                else if ((fsreg.Length < 48032) && (offset > lastOffset)) offset = startNum;
                                numofevs++;
                                if (bar != null) bar.Value++;
                                // Lets the window process pending messages between records so the
                                // progress bar repaints during a long load.
                                Application.DoEvents();
                            } // while
                        } // if пустой или нет
                    } // using
                } // if regheaders.Count>0
            }
            catch (Exception e)
            {
                // Any failure while reading is rethrown as ARMException with the original
                // exception kept as the inner one.
                throw new Common.ARMException(Common.Properties.Resources.Melrevio_ARM_RegLoadError1,e);
            } // try..catch
        } // Load

    } // Registrator_1_0_0_0
}
