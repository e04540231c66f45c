/*
 * Decodes the answer payloads of Modbus commands into the states, settings, oscillograms and event
 * log of an HFTTerminal. ParseCommand picks a decoder by the command's major code. Each decoder
 * walks the byte array with a running index over a fixed layout, reading multi-byte fields with
 * BitConverter in host byte order. The single-record decoders return false on any exception, such
 * as an array that is too short. The oscillogram and event decoders loop over fixed-size records
 * instead and stop when fewer bytes remain than a full record. Results are written into the
 * terminal, and the boolean only reports whether decoding succeeded.
 */
using HFTransceiverClasses;
using System;
using System.Linq;
using System.Text;

namespace HFTransceiverClasses
{
    public static class HFTCommandParser
    {
        /// <summary>
        /// Returns false for a null command, for the three error answers and for any command
        /// without a decoder; otherwise it returns the chosen decoder's result. MajorCommand maps a
        /// command code to the case it is handled under, so the numbered oscillogram reads share
        /// the READ_OSCILL case.
        /// </summary>
        public static bool ParseCommand(HFTProtocols.Classes.HFTModbusCommand mCommand, HFTTerminal terminal)
        {
            if (mCommand == null) return false;

            switch (HFTProtocols.Dictionaries.MajorCommand(mCommand.Command))
            {
                case HFTProtocols.Enums.HFTModbusCommands.READ_CURRENT_STATE:
                    return ParseStates(mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.READ_GROUP2_PARAMS:
                case HFTProtocols.Enums.HFTModbusCommands.WRITE_GROUP2_PARAMS:
                    return ParseGroup2(mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.READ_GROUP3_PARAMS:
                case HFTProtocols.Enums.HFTModbusCommands.WRITE_GROUP3_PARAMS:
                    return ParseGroup3(mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.READ_INFO:
                case HFTProtocols.Enums.HFTModbusCommands.WRITE_INFO:
                    return ParseTermInfo(mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.WRITE_WORK_MODE:
                    return ParseWorkMode(mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.SET_DATE_TIME:
                    return ParseDate(mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.READ_PASSWORDS:
                case HFTProtocols.Enums.HFTModbusCommands.WRITE_PASSWORDS:
                    return ParsePasswords(mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.REMOTE_CONTROL:
                    return ParseRemoteControl(mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.READ_OSCILL_PARAMS:
                    return ParseOscillParams(mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.READ_OSCILL:
                    // The full command code is passed rather than its major code, because
                    // ParseOscill derives the oscillogram number from the difference between the
                    // two.
                    return ParseOscill(mCommand.Command , mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.READ_WARNING_EVENTS: 
                case HFTProtocols.Enums.HFTModbusCommands.READ_OPERATIONAL_EVENTS:
                case HFTProtocols.Enums.HFTModbusCommands.READ_TECHNOLOGICAL_EVENTS:
                case HFTProtocols.Enums.HFTModbusCommands.READ_AC_EVENTS:
                    return ParseEvents(mCommand.Command , mCommand.AnswerContent, terminal);
                case HFTProtocols.Enums.HFTModbusCommands.CONTROL_SUMM_ERROR:
                case HFTProtocols.Enums.HFTModbusCommands.IN_WORK_CHANGING_ERROR:
                case HFTProtocols.Enums.HFTModbusCommands.UNKNOW_COMMAND:
                    return false;
                default:
                 return false;
            }
        }

        /// <summary>
        /// Reads 108 bytes of fixed-width text: 30 for the object name, 30 for the line name, 6 for
        /// the factory number, 7 for the manufacture date, 10 for the exploitation date, 5 for the
        /// version, 10 for the update date and 10 for the parameter change date. NUL padding in
        /// each field is turned into spaces and then trimmed off.
        /// </summary>
        private static bool ParseTermInfo(byte[] data, HFTTerminal terminal)
        {
            try
            {
                int startIndex = 0;
                string name = Encoding.Default.GetString(data, startIndex, 30).Replace('\0', ' ').Trim();
                startIndex += 30;
                string line = Encoding.Default.GetString(data, startIndex, 30).Replace('\0', ' ').Trim();
                startIndex += 30;
                string factoryNumber = Encoding.Default.GetString(data, startIndex, 6).Replace('\0', ' ').Trim();
                startIndex += 6;
                // The 7-character field gets a leading "01." so that a value in MM.yyyy form
                // becomes a full 01.MM.yyyy date. DateTime.Parse then reads it using the current
                // culture.
                string manufactureDate = "01." + Encoding.Default.GetString(data, startIndex, 7).Replace('\0', ' ').Trim();
                startIndex += 7;
                string exploitationDate = Encoding.Default.GetString(data, startIndex, 10).Replace('\0', ' ').Trim();
                startIndex += 10;
                string MIVersion = Encoding.Default.GetString(data, startIndex, 5).Replace('\0', ' ').Trim();
                startIndex += 5;
                string MIdate = Encoding.Default.GetString(data, startIndex, 10).Replace('\0', ' ').Trim();
                startIndex += 10;
                string changeParamdate = Encoding.Default.GetString(data, startIndex, 10).Replace('\0', ' ').Trim();
                startIndex += 10;

                // Settings are assigned one by one and the date parses run in between. If a date
                // fails to parse, the names and factory number already stored keep their new
                // values while the method returns false.
                HFTInfoSettings thisInf = terminal.DataModel.Settings.HftInfo;

                thisInf.ObjectName = name;
                thisInf.LineName = line;
                thisInf.FactoryNumber = factoryNumber;
                thisInf.ManufactureDate = DateTime.Parse(manufactureDate);
                thisInf.WorkDate = DateTime.Parse(exploitationDate);
                thisInf.SwVersion = MIVersion;
                thisInf.LastUpdateDate = DateTime.Parse(MIdate);
                thisInf.LastChangeParamDate = DateTime.Parse(changeParamdate);
            }
            catch
            { return false; }
            return true;
        }

        /// <summary>
        /// Reads a 30-byte answer: 16-bit voltage and current at offsets 0 and 2, three signed
        /// attenuator levels at 4 to 6, year to second at 7 to 12, work mode at 13 and state at 14.
        /// It continues with three 16-bit flag words at 15, 17 and 19, a byte at 21, two 16-bit
        /// values at 22 and 24, and four bytes at 26 to 29.
        /// </summary>
        private static bool ParseStates(byte[] data, HFTTerminal terminal)
        {
            try
            {
                int startIndex = 0;
                ushort voltageInLine = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                ushort currentInLine = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                // The byte is reinterpreted as signed, so 0xF6 becomes -10.
                sbyte panelZaschPower = (sbyte)data[startIndex];
                startIndex++;
                sbyte panelKontr1Power = (sbyte)data[startIndex];
                startIndex++;
                sbyte panelKontr2Power = (sbyte)data[startIndex];
                startIndex++;
                byte year = data[startIndex];
                startIndex++;
                byte month = data[startIndex];
                startIndex++;
                byte day = data[startIndex];
                startIndex++;
                byte hour = data[startIndex];
                startIndex++;
                byte minute = data[startIndex];
                startIndex++;
                byte second = data[startIndex];
                startIndex++;
                byte workMode = data[startIndex];
                startIndex++;
                byte state = data[startIndex];
                startIndex++;
                ushort systemAlarm = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                ushort stubAlarm = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                ushort warnings = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                byte actualOscillNum = data[startIndex];
                startIndex++;
                ushort remainingOsciTime = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                ushort timeBeforeNextAC = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                byte event2Time = data[startIndex];
                startIndex++;
                byte event3Time = data[startIndex];
                startIndex++;
                byte event4Time = data[startIndex];
                startIndex++;
                byte event5Time = data[startIndex];

                // Every field is read before anything is assigned. An array shorter than 30 bytes
                // therefore throws before terminal.States changes, and false is returned.
                HFTStates states = terminal.States;

                states.VoltageInLine = voltageInLine;
                states.CurrentInLine = currentInLine;
                states.Pz_AttenuatorLevel = panelZaschPower;
                states.Pk1_AttenuatorLevel = panelKontr1Power;
                states.Pk2_AttenuatorLevel = panelKontr2Power;
                states.Year = year;
                states.Month = month;
                states.Day = day;
                states.Hour = hour;
                states.Minute = minute;
                states.Second = second;
                // Enum casts accept any byte, so a value without a named member is stored as its
                // plain number rather than rejected.
                states.WorkMode = (StateEnums.WorkModeTypes)workMode;
                states.State = (StateEnums.StateTypes)state;
                // The flag words are cast straight from the raw 16-bit values, so every bit is
                // kept exactly as received.
                states.SystemAlarmFlags = (StateEnums.SystemAlarmFlagTypes)systemAlarm;
                states.BlocksAlarmFlags = (StateEnums.BlocksAlarmFlagTypes)stubAlarm;
                states.WarningFlags = (StateEnums.WarningFlagTypes)warnings;
                states.ACWorkMode = actualOscillNum;
                states.TimeBeforeNextACCicle = timeBeforeNextAC;
            
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// The group 2 answer starts with the same 13-byte header as the state answer (voltage,
        /// current, attenuators, date and time). It then has a 16-bit frequency at offset 13 and
        /// eleven single bytes at 15 to 25, 26 bytes in all. Read and write commands are both
        /// decoded here.
        /// </summary>
        private static bool ParseGroup2(byte[] data, HFTTerminal terminal)
        {
            try
            {
                int startIndex = 0;
                ushort voltageInLine = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                ushort currentInLine = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                sbyte panelZaschPower = (sbyte)data[startIndex];
                startIndex++;
                sbyte panelKontr1Power = (sbyte)data[startIndex];
                startIndex++;
                sbyte panelKontr2Power = (sbyte)data[startIndex];
                startIndex++;
                byte year = data[startIndex];
                startIndex++;
                byte month = data[startIndex];
                startIndex++;
                byte day = data[startIndex];
                startIndex++;
                byte hour = data[startIndex];
                startIndex++;
                byte minute = data[startIndex];
                startIndex++;
                byte second = data[startIndex];
                startIndex++;
                ushort freq = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                byte lineTypeNum = data[startIndex];
                startIndex++;
                byte devNum = data[startIndex];
                startIndex++;
                byte timeSync = data[startIndex];
                startIndex++;
                byte protectTypeNum = data[startIndex];
                startIndex++;
                byte remProtectTypeNum = data[startIndex];
                startIndex++;
                byte impOverlap = data[startIndex];
                startIndex++;
                byte lineDelay = data[startIndex];
                startIndex++;
                byte manipTypeNum = data[startIndex];
                startIndex++;
                byte ParamAC1 = data[startIndex];
                startIndex++;
                byte ParamAC2 = data[startIndex];
                startIndex++;
                byte ParamAC3 = data[startIndex];

                // All fields were read above, so a short array throws before either the states or
                // the parameters change.
                HFTStates states = terminal.States;

                states.VoltageInLine = voltageInLine;
                states.CurrentInLine = currentInLine;
                states.Pz_AttenuatorLevel = panelZaschPower;
                states.Pk1_AttenuatorLevel = panelKontr1Power;
                states.Pk2_AttenuatorLevel = panelKontr2Power;
                states.Year = year;
                states.Month = month;
                states.Day = day;
                states.Hour = hour;
                states.Minute = minute;
                states.Second = second;
                // Header values go to terminal.States and the group values go to the HftParameters
                // settings, so one answer refreshes both.
                HFTParamtersSettings param = terminal.DataModel.Settings.HftParameters;
                param.CenteralFrequency = freq;
                param.LineType = (SettingsEnums.LineTypes)lineTypeNum;
                param.DeviceNumber = devNum;
                // Any nonzero byte counts as true; only 0 gives false.
                param.ClockHFSynchronization = timeSync != 0;
                param.ProtectionType = (SettingsEnums.ProtectTypes)protectTypeNum;
                param.RemoteDevice = (SettingsEnums.RemoteDeviceCodes)remProtectTypeNum;
                param.ImpulseOverlap = impOverlap;
                param.LineDelay = lineDelay;
                param.ManipulationType = manipTypeNum;
                param.ParameterAC1 = ParamAC1;
                param.ParameterAC2 = ParamAC2;
                param.ParameterAC3 = ParamAC3;
            }
            catch
            { return false; }
            return true;
        }

        /// <summary>
        /// The group 3 answer shares the 13-byte header, followed by five bytes at offsets 13 to
        /// 17, a signed byte at 18, two signed 16-bit values at 19 and 21, and four bytes at 23 to
        /// 26, 27 bytes in all.
        /// </summary>
        private static bool ParseGroup3(byte[] data, HFTTerminal terminal)
        {
            try
            {
                int startIndex = 0;
                ushort voltageInLine = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                ushort currentInLine = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                sbyte panelZaschPower = (sbyte)data[startIndex];
                startIndex++;
                sbyte panelKontr1Power = (sbyte)data[startIndex];
                startIndex++;
                sbyte panelKontr2Power = (sbyte)data[startIndex];
                startIndex++;
                byte year = data[startIndex];
                startIndex++;
                byte month = data[startIndex];
                startIndex++;
                byte day = data[startIndex];
                startIndex++;
                byte hour = data[startIndex];
                startIndex++;
                byte minute = data[startIndex];
                startIndex++;
                byte second = data[startIndex];
                startIndex++;
                byte levelUpWarn = data[startIndex];
                startIndex++;
                byte enableWarn = data[startIndex];
                startIndex++;
                byte timeWithoutChange = data[startIndex];
                startIndex++;
                byte coarseSense = data[startIndex];
                startIndex++;
                byte smoothSense = data[startIndex];
                startIndex++;
                // Read as signed, so a byte 0xFE gives an adjustment of -2, and the two following
                // 16-bit corrections can also be negative.
                sbyte regInstPeredVols = (sbyte)data[startIndex];
                startIndex++;
                short regTochnPeredVols = BitConverter.ToInt16(data, startIndex);
                startIndex += 2;
                short regTochnPeredTok = BitConverter.ToInt16(data, startIndex);
                startIndex += 2;
                byte zapisNa = data[startIndex];
                startIndex++;
                byte doZapisu = data[startIndex];
                startIndex++;
                byte pred = data[startIndex];
                startIndex++;
                byte rejAC = data[startIndex];

                HFTStates states = terminal.States;

                states.VoltageInLine = voltageInLine;
                states.CurrentInLine = currentInLine;
                states.Pz_AttenuatorLevel = panelZaschPower;
                states.Pk1_AttenuatorLevel = panelKontr1Power;
                states.Pk2_AttenuatorLevel = panelKontr2Power;
                states.Year = year;
                states.Month = month;
                states.Day = day;
                states.Hour = hour;
                states.Minute = minute;
                states.Second = second;
                HFTParamtersSettings param = terminal.DataModel.Settings.HftParameters;
                param.ACWarningLevel = levelUpWarn;
                // As with the clock sync flag, any nonzero byte enables the warning.
                param.ProtectionSignalsWarning = enableWarn != 0;
                param.AllowedTimeWithoutManipulation = timeWithoutChange;
                param.CoarseStepSensivity = coarseSense;
                param.SmoothStepSensivity = smoothSense;
                param.AdjustOutputVoltage = regInstPeredVols;
                param.CorrectOutputVoltage = regTochnPeredVols;
                param.CorrectOutputCurrent = regTochnPeredTok;
                // The record times arrive in units of ten, so a byte of 5 becomes 50. RecordTime
                // is widened to ushort, so the largest byte, 255, yields 2550.
                param.RecordTime = (ushort)(doZapisu * 10);
                param.PreRecordTime = (byte)(pred * 10);
                param.ACWorkMode = rejAC;

            }
            catch
            { return false; }
            return true;
        }

        /// <summary>
        /// The date-set answer carries six bytes, year to second, and only the clock fields of
        /// terminal.States are updated. Fewer than six bytes throw before anything is stored.
        /// </summary>
        private static bool ParseDate(byte[] data, HFTTerminal terminal)
        {
            try
            {
                int startIndex = 0;
                byte year = data[startIndex];
                startIndex++;
                byte month = data[startIndex];
                startIndex++;
                byte day = data[startIndex];
                startIndex++;
                byte hour = data[startIndex];
                startIndex++;
                byte minute = data[startIndex];
                startIndex++;
                byte second = data[startIndex];

                HFTStates states = terminal.States;

                states.Year = year;
                states.Month = month;
                states.Day = day;
                states.Hour = hour;
                states.Minute = minute;
                states.Second = second;

            }
            catch
            { return false; }
            return true;
        }

        /// <summary>
        /// Reads four 16-bit values at offsets 0, 2, 4 and 6. An array shorter than 8 bytes makes
        /// BitConverter throw before any password is assigned, so the settings stay as they were
        /// and false is returned.
        /// </summary>
        private static bool ParsePasswords(byte[] data , HFTTerminal terminal)
        {
            try
            {
                int startIndex = 0;
                ushort adminPwd = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                ushort servicePwd = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                ushort userPwd = BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
                ushort defaultPwd = BitConverter.ToUInt16(data, startIndex);
                HFTParamtersSettings param = terminal.DataModel.Settings.HftParameters;
                param.AdminPassword = adminPwd;
                param.ServicePassword = servicePwd;
                param.UserPassword = userPwd;
                param.DefaultPassword = defaultPwd;
            }
            catch
            { return false; }
            return true;
        }

        /// <summary>
        /// Walks 12-byte parameter records, where byte 11 of each record must equal the byte sum of
        /// bytes 0 to 10. num counts every record, including those that fail the check, so record k
        /// always maps to slot k. A tail shorter than 12 bytes is ignored, and true is returned
        /// even if every record failed.
        /// </summary>
        private static bool ParseOscillParams(byte[] data, HFTTerminal terminal)
        {
            if (data == null) return false;
            var index = 0;
            var length = data.Length;
            var num = -1;
            while (index + 12 <= length)
            {
                num += 1;
                var oscStart = index;
                byte CS_calc = 0;
                var CS_start = oscStart + 11;
                // The byte sum wraps modulo 256, so bytes adding up to 300 give 44.
                for (int i = oscStart; i < CS_start; i++)
                    CS_calc += data[i];
                if (CS_calc != data[CS_start])
                {
                    ToolsAndServices.LogService.LogError("Ошибка контрольной суммы параметров осциллограммы " + num);
                    // Skipping the whole record keeps index on the next record boundary.
                    index += 12;
                    continue;
                }
                // The record holds a 32-bit Julian day at offset 0, 16-bit milliseconds at 4, a
                // 16-bit value at 6, and total and pre-record bytes at 8 and 9.
                var julian = BitConverter.ToUInt32(data, index);
                index += 4;
                var ms = BitConverter.ToUInt16(data, index);
                index += 2;
                var totalTime = BitConverter.ToUInt16(data, index);
                index += 2;
                var total = data[index++];
                var pre = data[index++];
                // Steps over byte 10 and the checksum byte 11 to reach the start of the next
                // record.
                index += 2;
                // Total and pre times are in units of ten, so a byte of 12 becomes 120. The date
                // combines the Julian day with the milliseconds through FromJulianDate.
                var osc = new Oscillogram
                {
                    TimeJD = julian,
                    DateTime = ToolsAndServices.FuncHelper.FromJulianDate(julian, ms),
                    TimeMs = ms,
                    TotalTime = (ushort)(total * 10),
                    PreTime = (ushort)(pre * 10)
                };
                // Insert sets the record's slot, so reading the parameters again replaces it.
                terminal.Oscillograms.Insert(num, osc);
            }
            return true;
        }

        private static bool ParseOscill(HFTProtocols.Enums.HFTModbusCommands cmd, byte[] data, HFTTerminal terminal)
        {
            // The oscillogram number is how far the full command code lies above its major code. A
            // code two above gives oscillogram 2, and the byte cast keeps only the low 8 bits of
            // the difference.
            var num = (byte)((int)cmd - (int)HFTProtocols.Dictionaries.MajorCommand(cmd));
            var osc = terminal.Oscillograms[num];
            // An empty slot means no parameter record was stored for this number, so an error is
            // logged, the slices are not touched and false is returned.
            if (osc == null)
            {
                ToolsAndServices.LogService.LogError("Не загружены данные осциллограммы " + num);
                return false;
            }

            if (data == null) return false;
            // Slices are cleared before refilling, so reading the same oscillogram again replaces
            // its slices instead of appending to them.
            osc.Slices.Clear();
            var index = 0;
            var length = data.Length;
            int i = -1;
            // Each 4-byte slice holds a 16-bit slice index, a flags byte and a signed level byte.
            // A trailing partial slice is dropped.
            while (index + 4 <= length)
            {
                var sliceIdx = BitConverter.ToUInt16(data, index);
                index += 2;
                var sliceData = data[index++];
                var sliceVal = (sbyte)data[index++];
                var slice = new OscillSlice()
                         {
                             Data = (OscillEnums.OscillDataFlags)sliceData,
                             Level = sliceVal,
                             SliceIndex = sliceIdx
                         };
                osc.AddSlice(slice);
            }
            return true;
        }

        private static bool ParseEvents(HFTProtocols.Enums.HFTModbusCommands cmd, byte[] data, HFTTerminal terminal)
        {
            if (data == null) return false;
            var index = 0;
            var length = data.Length;
            // The answer begins with a command-specific number of extra bytes from
            // CommandAnswerLen, and records start after them. The index >= 0 test stops the loop
            // at once if that count is negative.
            index += HFTProtocols.Dictionaries.CommandAnswerLen[cmd].AdditionalBytes;
            while (index >= 0 && index + 10 <= length)
            {
                // Each 10-byte record holds a code, Data1, Data2, a 32-bit Julian day, 16-bit
                // milliseconds and one final byte.
                byte CS_calc = 0;
                var eventOffset = index;
                var eventCS = eventOffset + 9;
                for (int i = eventOffset; i < eventCS; i++)
                    CS_calc += data[i];

                var code = data[index];

                RegEvent regEvent;
                // The command decides the event class for the code byte; ACEvent may split a
                // device number out of it. The default case skips a whole record, although
                // ParseCommand routes only these four commands here.
                switch (cmd)
                {
                    case HFTProtocols.Enums.HFTModbusCommands.READ_WARNING_EVENTS:
                        regEvent = new WarningEvent(code);
                        break;
                    case HFTProtocols.Enums.HFTModbusCommands.READ_OPERATIONAL_EVENTS:
                        regEvent = new OperationalEvent(code);
                        break;
                    case HFTProtocols.Enums.HFTModbusCommands.READ_TECHNOLOGICAL_EVENTS:
                        regEvent = new TechnologicalEvent(code);
                        break;
                    case HFTProtocols.Enums.HFTModbusCommands.READ_AC_EVENTS:
                        regEvent = new ACEvent(code);
                        break;
                    default:
                        index += 10;
                        continue;
                }

                index += 1;

                regEvent.Data1 = data[index++];
                regEvent.Data2 = data[index++];
                regEvent.RtcJD = BitConverter.ToUInt32(data, index);
                index += 4;
                regEvent.Millis = BitConverter.ToUInt16(data, index);
                index += 2;
                regEvent.RtcDT = ToolsAndServices.FuncHelper.FromJulianDate(regEvent.RtcJD, (int)regEvent.Millis);
                // Device is built from the terminal info held at this moment. Events read before
                // ParseTermInfo has run carry whatever names the settings hold then.
                regEvent.Device = terminal.DataModel.Settings.HftInfo.ObjectName + " " + terminal.DataModel.Settings.HftInfo.LineName;
                // Steps over the tenth record byte, so index sits on the next record boundary even
                // when the event is dropped below.
                index += 1;

                // An event is dropped when any registered event has the same hash code, so reading
                // the log again adds only new entries. The check scans the whole list once for
                // every record.
                var dup = terminal.EventRegistrator.Events.Any(x => x.GetHashCode() == regEvent.GetHashCode());

                if (dup) continue;

                terminal.EventRegistrator.AddEvent(regEvent);
            }
            return true;
        }

        /// <summary>
        /// Stores the first answer byte as the current control command. A null or empty array
        /// throws, and false is returned.
        /// </summary>
        private static bool ParseRemoteControl(byte[] data, HFTTerminal terminal)
        {
            try
            {
                terminal.Control.Control = (ControlEnums.ControlCommands)data[0];
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads two bytes, the mode and then a test code; both are read before anything is
        /// assigned, so a one-byte answer changes nothing. The mode is stored first, and the code
        /// is applied only in the transmitter or receiver test mode, otherwise it is ignored.
        /// </summary>
        private static bool ParseWorkMode(byte[] data, HFTTerminal terminal)
        {
            try
            {
                int startIndex = 0;
                var mode = data[startIndex];
                startIndex += 1;
                var code = data[startIndex];

                terminal.States.WorkMode = (StateEnums.WorkModeTypes)mode;
                if (terminal.States.WorkMode == StateEnums.WorkModeTypes.TestTransmitter)
                {
                    terminal.Control.TransmitterTest = (ControlEnums.TransmitterTestTypes)code;
                }
                else if (terminal.States.WorkMode == StateEnums.WorkModeTypes.TestReceiver)
                {
                    terminal.Control.ReceiverTestState = (ControlEnums.ReceiverTestTypes)code;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
