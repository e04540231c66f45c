/*
 * Collects channel descriptions, timing settings and samples, then writes them as two text files:
 * a configuration file and a data file with the same base name. Callers add channels and samples
 * first, because CreateCfgFile reads their counts and CreateComtradeFiles writes the configuration
 * before it derives the data file path. Both files are written in the Windows-1251 encoding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace ToolsAndServices
{
    public class ComtradeCreater
    {
        private const string stationInfoTemp = "{0},{1},2013";
        /// <summary>
        /// Fields are the total, analog and discrete counts, so 3 analog and 2 discrete channels
        /// give "5,3A,2D".
        /// </summary>
        private const string channelCountInfoTemp = "{0},{1}A,{2}D";
        public string TermName { get; set; }
        public string TermID { get; set; }
        public int NomFreq { get; set; }
        public int SampleRatesCount { get; set; }
        public int SampleRate { get; set; }
        public int LastSampleNumber { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime TriggerDateTime { get; set; }

        public readonly List<AnalogChannelDescription> AnalogChannels =
            new List<AnalogChannelDescription>();

        public readonly List<DiscreteChannelDescription> DiscreteChannels =
            new List<DiscreteChannelDescription>();

        public List<Sample> Samples = new List<Sample>();

        public ComtradeCreater()
        {
            TermName = TermID = String.Empty;
            NomFreq = 50;
        }

        public void AddAnalogChannel(AnalogChannelDescription desc)
        { 
            AnalogChannels.Add(desc);
        }

        public void AddDiscreteChannel(DiscreteChannelDescription desc)
        { 
            DiscreteChannels.Add(desc);
        }

        public void CreateCfgFile(string fileName)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(stationInfoTemp, TermName, TermID)
              .AppendLine()
              .AppendFormat(channelCountInfoTemp,
                            AnalogChannels.Count + DiscreteChannels.Count,
                            AnalogChannels.Count,
                            DiscreteChannels.Count);
            sb.AppendLine();
            // Analog lines come before discrete lines, each group in the order the channels were
            // added. Channel numbers are written as the descriptions hold them and are not
            // renumbered here.
            AnalogChannels.ForEach(x => sb.AppendLine(x.GetInfo()));
            DiscreteChannels.ForEach(x => sb.AppendLine(x.GetInfo()));
            // The last of these lines pairs SampleRate with Samples.Count as the final sample
            // number, so a rate of 1000 with 250 samples gives "1000,250".
            sb.AppendLine(NomFreq.ToString())
              .AppendLine(SampleRatesCount.ToString())
              .AppendLine(SampleRate+","+Samples.Count);

            // Written as day/month/year, then the time. Milliseconds are padded with "000" to six
            // fraction digits, so 12 ms becomes ".012000", and any part of the DateTime below one
            // millisecond is dropped.
            string dt = String.Format("{0}/{1}/{2},{3}:{4}:{5}.{6}000", 
                                    StartDateTime.Day.ToString("00"),
                                    StartDateTime.Month.ToString("00"),
                                    StartDateTime.Year,
                                    StartDateTime.Hour.ToString("00"),
                                    StartDateTime.Minute.ToString("00"),
                                    StartDateTime.Second.ToString("00"),
                                    StartDateTime.Millisecond.ToString("000"));
            sb.AppendLine(dt);
            dt = String.Format("{0}/{1}/{2},{3}:{4}:{5}.{6}000",
                                    TriggerDateTime.Day.ToString("00"),
                                    TriggerDateTime.Month.ToString("00"),
                                    TriggerDateTime.Year,
                                    TriggerDateTime.Hour.ToString("00"),
                                    TriggerDateTime.Minute.ToString("00"),
                                    TriggerDateTime.Second.ToString("00"),
                                    TriggerDateTime.Millisecond.ToString("000"));
            
            // The lines after the trigger time are fixed text and depend on no property.
            sb.AppendLine(dt)
              .AppendLine("ASCII")
              .AppendLine("1")
              .AppendLine("+03h00, +03h00")
              .AppendLine("F, 0");
            System.IO.File.WriteAllText(fileName, sb.ToString(), Encoding.GetEncoding("Windows-1251"));
        }

        public void CreateDatFile(string fileName)
        {
            var sb = new StringBuilder();
            uint nNum = 1;
            // Sample numbers start at 1 and follow list order. A sample at 1000 µs with values 5
            // and true gives "1,1000,5, 1": the number and time use a bare comma, the values use
            // ", ", and nothing follows the last value. A sample with no values ends right after
            // the comma that follows its time.
            Samples.ForEach(x => 
                {
                    sb.Append(nNum + "," + x.Microseconds + ",");
                    x.Values.ForEach(val => sb.Append(val.StrVal + ( val == x.Values.LastOrDefault() ? "" : ", ")));
                    sb.AppendLine();
                    nNum++;
                });
            File.WriteAllText(fileName, sb.ToString(), Encoding.GetEncoding("Windows-1251"));
        }

        public void CreateComtradeFiles(string path)
        {
            CreateCfgFile(path);
            // Replaces the extension with ".dat" in the same folder, so "C:\osc\rec.cfg" pairs
            // with "C:\osc\rec.dat".
            string dataFileName = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + ".dat");
            CreateDatFile(dataFileName);
        }
    }
}
