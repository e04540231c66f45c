/*
 * Keeps processing settings in SetCount parallel copies: each XML entry added creates one setting
 * per copy, all sharing one description, so position i means the same parameter in every copy.
 * Values are read from and written to a binary file holding an ASCII marker, the copy count, the
 * entry count and, per entry, its position followed by one value per copy. Every Add must run
 * before LoadData, since loading finds settings by position. ApplyChanged commits edited values as
 * the new baseline and then notifies the owner.
 */
using Arm4.View;
using Melrevio.Base.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Arm4.Model.Mini
{
    internal class DspSettings : BaseOwner<MiniCfg>, IDisposable
    {
        private const string _magicStr = "DspSettingsBin";

        private List<SettingBase>[] _list;

        public readonly int SetCount;

        /// <summary>
        /// Row count is taken from copy 0; all copies have the same length because Add appends to
        /// each of them.
        /// </summary>
        public int Count => _list?[0].Count ?? 0;

        public bool IsChanged => _list.Any(set => set.Any(s => s.IsChanged()));

        public DspSettings(MiniCfg miniCfg, int setCount) : base(miniCfg)
        {
            SetCount = setCount;
            _list = new List<SettingBase>[setCount];
            for (int i = 0; i < _list.Length; i++)
                _list[i] = new List<SettingBase>();
        }

        /// <summary>
        /// index is the position in the list, not the dspSettingIndex attribute; an out-of-range
        /// set throws IndexOutOfRangeException and an out-of-range index
        /// ArgumentOutOfRangeException.
        /// </summary>
        public SettingBase GetSetting(int index, int setIndex) => _list[setIndex][index];

        public void Add(XmlElement element)
        {
            // Types other than float, bool, int, uint and double add no row. Descriptions built
            // here get only min and max, so Step stays 0 and Default stays null.
            switch (element.Attributes["type"].Value)
            {
                case "float":
                    // Commas become dots and the invariant culture is used, so "0.5" and "0,5"
                    // both parse as 0.5 under any culture.
                    float minFloat = float.Parse(element.Attributes["min"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
                    float maxFloat = float.Parse(element.Attributes["max"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
                    var floatSettingDesc = new FloatSettingDesc(Owner, minFloat, maxFloat);
                    foreach (var set in _list)
                        set.Add(new Setting<float>(this, element, floatSettingDesc));
                    break;
                case "bool":
                    var boolSettingDesc = new BoolSettingDesc(Owner);
                    foreach (var set in _list)
                        set.Add(new Setting<bool>(this, element, boolSettingDesc));
                    break;
                case "int":
                    int minInt = int.Parse(element.Attributes["min"].Value);
                    int maxInt = int.Parse(element.Attributes["max"].Value);
                    var intSettingDesc = new IntSettingDesc(Owner, minInt, maxInt);
                    foreach (var set in _list)
                        set.Add(new Setting<int>(this, element, intSettingDesc));
                    break;
                case "uint":
                    uint minUint = uint.Parse(element.Attributes["min"].Value);
                    uint maxUint = uint.Parse(element.Attributes["max"].Value);
                    var uintSettingDesc = new UintSettingDesc(Owner, minUint, maxUint);
                    foreach (var set in _list)
                        set.Add(new Setting<uint>(this, element, uintSettingDesc));
                    break;
                case "double":
                    double minDouble = double.Parse(element.Attributes["min"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
                    double maxDouble = double.Parse(element.Attributes["max"].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
                    var doubleSettingDesc = new DoubleSettingDesc(Owner, minDouble, maxDouble);
                    foreach (var set in _list)
                        set.Add(new Setting<double>(this, element, doubleSettingDesc));
                    break;
            }
        }

        /// <summary>
        /// Returns changed settings from every copy, those of copy 0 first.
        /// </summary>
        internal List<SettingBase> GetChangeSettings() => _list.SelectMany(s => s).Where(s => s.IsChanged()).ToList();

        internal void LoadData(string filename)
        {
            try
            {

                using (var fileStream = new FileStream(filename, FileMode.Open))
                using (var br = new BinaryReader(fileStream, Encoding.UTF8))
                {
                    // The marker is read as 14 raw bytes straight from the stream before any
                    // BinaryReader read, so it must match the ASCII bytes written by GenerateFile.
                    int magicStrSize = _magicStr.Length;
                    byte[] magicStrByte = new byte[magicStrSize];
                    fileStream.Read(magicStrByte, 0, magicStrSize);
                    if (Encoding.UTF8.GetString(magicStrByte) != _magicStr)
                        throw new InfoException(Cfg.Properties.Resources.InvalidSettingsFileFormat);

                    // The file's own copy count drives the inner loop; a file with more copies
                    // than SetCount makes GetSetting throw, which is reported as a read error.
                    int setCount = (int)br.ReadUInt32();
                    uint count = br.ReadUInt32();
                    for (int i = 0; i < count; i++)
                    {
                        ushort index = br.ReadUInt16();

                        for (int set = 0; set < setCount; set++)
                        {
                            var setting = GetSetting(index, set);
                            // Each value takes WordCount 16-bit words, so a float setting reads 4
                            // bytes and a bool setting 2.
                            byte[] arr = br.ReadBytes(setting.Desc.WordCount << 1);
                            // CreateData has already logged the cause; i is the entry's position
                            // in the file, not its stored index.
                            if (!setting.CreateData(arr))
                                throw new InfoException(string.Format(Cfg.Properties.Resources.ErrorParsingSetpointNo0, i));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Every failure, including the format errors thrown above, is wrapped again with
                // the read-error message and keeps the original exception as inner.
                throw new InfoException(string.Format(Cfg.Properties.Resources.ErrorReadingTheSettingsFile, exc.Message), exc);
            }
        }

        internal string GenerateFile()
        {
            // GetTempFileName creates an empty file, so FileMode.Open succeeds; the caller
            // receives the path and owns the file.
            string tempPath = Path.GetTempFileName();
            using (var fileStream = new FileStream(tempPath, FileMode.Open))
            using (var bw = new BinaryWriter(fileStream, Encoding.UTF8))
            {
                var magicStrByte = Encoding.ASCII.GetBytes(_magicStr);
                fileStream.Write(magicStrByte, 0, magicStrByte.Length);
                // SetCount and Count go out as 4-byte ints, matching the two ReadUInt32 calls in
                // LoadData.
                bw.Write(SetCount);
                bw.Write(Count);

                for (int i = 0; i < Count; i++)
                {
                    // The position is stored as the entry index, which LoadData passes back to
                    // GetSetting.
                    bw.Write((ushort)i);
                    for (int set = 0; set < SetCount; set++)
                    {
                        var set0 = GetSetting(i, set);
                        bw.Write(set0.ToBytes());
                    }
                }
                // The marker is written again after the last entry; LoadData stops before reaching
                // it.
                fileStream.Write(magicStrByte, 0, magicStrByte.Length);
            }
            return tempPath;
        }

        internal void ApplyChanged()
        {
            foreach (var setting in GetChangeSettings())
                setting.ApplyChanged();
            // Raised once after all commits, with this object as sender.
            Owner.OnConfigChanged?.Invoke(this, null);
        }

        public void Dispose()
        {

            foreach (var set in _list)
            {
                set?.Clear();
            }
            _list = null;
        }
    }
}
