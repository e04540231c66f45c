/*
 * Holds one display row of registrator event data and has no logic of its own. It carries time
 * stamps, group and name, raw and quality values, slice type and state from
 * TermainalRegistratorReader, and display flags. Paired fields such as RelTime and RelTimeTS are
 * not kept in step here, so whoever fills the row must set both.
 */
using TermainalRegistratorReader = Melrevio.Registrator.TermainalRegistratorReader;
using Melrevio.Registrator;
using System;

namespace Arm4.Model
{
    public class RegEventModel
    {
        public int Index { get; set; }
        public int BitIndex { get; set; } = 0;
        public DateTime Time { get; set; }
        public string RelTime { get; set; }
        public TimeSpan RelTimeTS { get; set; }
        public string Group { get; set; }
        public string Name { get; set; }
        public uint Value { get; set; }
        public  TermainalRegistratorReader.SliceType SliceType { get; set; }
        public TermainalRegistratorReader.EventState State { get; set; }
        public int GroupIndex { get; set; }
        public int Terminal { get; set; }
        public bool AltColor { get; set; }
        public bool IsDisplay { get; set; }
        public string Journal { get; set; }
        public int JournalIndex { get; set; }
        public bool IsQualityVis { get; set; }
        public bool RegistratorEvent_DisplayQualityBitsValues { get; set; }
        public bool RegistratorEvent_DisplayQualityBits { get; set; }
        public ushort QualityValue { get; set; }
    }
}
