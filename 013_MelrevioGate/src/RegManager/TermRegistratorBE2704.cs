/*
 * Loads event descriptions and recorded events for one BE2704 terminal from Paradox tables in the
 * user's application data folder, and keeps them in a BE2704Events object. The constructor fills
 * Events.EventsDb from the Analog, Discrete and Internal configuration tables. UpdateReg rebuilds
 * Events.Events from every .db table in the events folder, then writes the whole Events object
 * into the terminal's base path with BinaryFormatter. Both paths run under one static lock and log
 * exceptions instead of throwing them.
 */
using System;
using System.IO;
using Melrevio.Common;
using ParadoxReader;
using System.Runtime.Serialization.Formatters.Binary;
namespace Melrevio.Gate.RegManager
{
    class TermRegistratorBE2704
    {       
        private readonly GateTerminal _term;
        /// <summary>
        /// The lock is static, so loads and updates are serialized across all instances, not only
        /// within one terminal.
        /// </summary>
        private static readonly object LockObject = new object();
        public BE2704Events Events = new BE2704Events();


        public TermRegistratorBE2704(GateTerminal term)
        {
            _term = term;

            try
            {
                lock (LockObject)
                {
                    InitReg();
                }
            }
            catch (Exception ex)
            {
                // A failed load is only logged: the object is still created, with whatever
                // EventsDb entries were added before the error.
                _term.Owner.Log.Error(ex);
            }
            
        }

        public void InitReg()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) , @"SYBENOR\Data\WNDR\Events viewer\Configurations");
            {
                // If the configuration folder is missing, EventsDb stays empty and no error is
                // raised.
                if (Directory.Exists(path))
                {
                    using (var table = new ParadoxTable(path, "Analog"))
                    {
                        foreach (ParadoxReader.ParadoxRecord rec in table.Enumerate())
                        {
                            var eType = new BE2704EventType();
                            // Paradox values come back boxed, so each one is unboxed as short and
                            // then widened; unboxing a boxed short straight to int would throw
                            // InvalidCastException.
                            eType.DeviceNumber = (int) (short) rec.DataValues[0];

                            // Only rows whose device number equals the terminal's GetNumE1 value
                            // are kept.
                            if (eType.DeviceNumber != _term.TerminalInfo.GetNumE1()) continue;

                            eType.EventNumber = (int) (short) rec.DataValues[1];
                            eType.ValueType = (int)(short) rec.DataValues[2];
                            eType.Event = (string) rec.DataValues[3];
                            // The type letter records the source table: 'a' for Analog, 'd' for
                            // Discrete, 'i' for Internal.
                            eType.Type = 'a';

                            Events.EventsDb.Add(eType);

                        }
                    }


                    using (var table = new ParadoxTable(path, "Discrete"))
                    {
                        foreach (ParadoxReader.ParadoxRecord rec in table.Enumerate())
                        {
                            var eType = new BE2704EventType();
                            eType.DeviceNumber = (int) (short) rec.DataValues[0];

                            if (eType.DeviceNumber != _term.TerminalInfo.GetNumE1()) continue;

                            eType.EventNumber = (int) (short) rec.DataValues[1];
                            // Discrete rows have no value-type column, so the description sits in
                            // column 2 here instead of 3.
                            eType.Event = (string) rec.DataValues[2];
                            eType.Type = 'd';

                            Events.EventsDb.Add(eType);

                        }
                    }

                    using (var table = new ParadoxTable(path, "Internal"))
                    {
                        foreach (ParadoxReader.ParadoxRecord rec in table.Enumerate())
                        {
                            var eType = new BE2704EventType();
                            // Internal rows have no device number, so they are added for every
                            // terminal.
                            eType.EventNumber = (int) (short) rec.DataValues[0];
                            eType.Event = (string) rec.DataValues[1];
                            eType.Type = 'i';

                            Events.EventsDb.Add(eType);
                        }
                    }
                }
                 
            }
        }

        public void UpdateReg()
        {

            try
            {
                lock (LockObject)
                {
                    UpdateEvents();
                }
            }
            catch (Exception ex)
            {
                _term.Owner.Log.Error(ex);
            }
        }

        void UpdateEvents()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"SYBENOR\Common\Events");

            string fileName;

            if (Directory.Exists(path))
            {
                // The list is cleared only when the folder exists; otherwise the previous events
                // are kept and saved again below.
                Events.Events.Clear();
                foreach (string file in Directory.EnumerateFiles(path, "*.db"))
                {
                    string tablename = Path.GetFileNameWithoutExtension(file);
                    using (var table = new ParadoxTable(path, tablename))
                    {
                        foreach (ParadoxReader.ParadoxRecord rec in table.Enumerate())
                        {
                            // Column layout read here: 0 is the time, 1 the device number and 3
                            // the event number; column 2 is not read.
                            var DeviceNumber = (short) rec.DataValues[1];
                            if (DeviceNumber != _term.TerminalInfo.GetNumE1()) continue;

                            var e = new BE2704Event();
                            // The event type is the first character of the table's file name, so
                            // the file naming decides how each event is classified.
                            e.Type = tablename[0];
                            e.Time = (DateTime) rec.DataValues[0];
                            e.EventNumber = (int)(short) rec.DataValues[3];
                            Events.Events.Add(e);

                        }
                    }
                }
            }

            fileName = Path.Combine(_term.BasePath, BE2704Events.RegFileName);
            // FileMode.Create replaces any earlier file, and the save happens even when no events
            // folder was found.
            using (var fs = new FileStream(fileName, FileMode.Create))
            {
                var bf = new BinaryFormatter();
                bf.Serialize(fs, Events);
            }
        }
    }
}
