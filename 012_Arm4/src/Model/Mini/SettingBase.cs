/*
 * Holds device settings as typed values with change tracking. Parameter<T> keeps a current value
 * and a committed baseline; Setting<T> wraps one, converts to and from bytes through its
 * SettingDesc and raises the owner's OnConfigChanged on each real edit. Settings builds one
 * Setting<T> per XML entry, choosing T from the description's type, and reads or writes a binary
 * file of index, description index and value bytes. After loading, a setting reads as unchanged;
 * edits mark it changed until ApplyChanged moves the baseline.
 */
using Arm4.View;
using Melrevio.Base.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

namespace Arm4.Model.Mini
{
    /// <summary>
    /// A value counts as changed while it differs from the baseline under
    /// EqualityComparer&lt;T&gt;.Default, so setting it back to the committed value clears the
    /// change.
    /// </summary>
    class Parameter<T>
    {
        private T _value;
        private T _oldValue;

        public Parameter(T val)
        {
            _value = val;
            _oldValue = val;
        }

        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public bool IsChanged => !EqualityComparer<T>.Default.Equals(_value, _oldValue);

        public void ApplyChanged() { _oldValue = _value; }
    }

    internal class Settings : BaseOwner<MiniCfg>, IDisposable
    {
        private const string _magicStr = "ArmSettingsBin";

        public int Count => _list.Count;

        public bool IsChanged => _list.Any(s => s.IsChanged());

        private List<SettingBase> _list = new List<SettingBase>();

        public Settings(MiniCfg miniCfg) : base(miniCfg) { }

        /// <summary>
        /// Looks up by the settingIndex attribute rather than list position and returns null when
        /// no setting has that index; with duplicates, the first one added wins.
        /// </summary>
        public SettingBase this[int index]
        {
            get
            {
                return _list.FirstOrDefault(s => s.Index == index);
            }
        }

        public void Add(XmlElement element)
        {
            // Entries whose settingDescIndex matches no loaded description are skipped without
            // error, so the descriptions must be loaded before Add is called.
            int descIndex = int.Parse(element.Attributes["settingDescIndex"].Value);
            SettingDesc desc = Owner.SettingDescs.FirstOrDefault(d => d != null && d.Idx == descIndex);
            if (desc == null) return;

            switch (desc.Type)
            {
                case SettingType.ip: _list.Add(new Setting<IPAddress>(this, element, desc)); break;
                case SettingType.mac:
                case SettingType.String256:
                case SettingType.String128: _list.Add(new Setting<string>(this, element, desc)); break;
                case SettingType.@bool: _list.Add(new Setting<bool>(this, element, desc)); break;
                case SettingType.@float: _list.Add(new Setting<float>(this, element, desc)); break;
                case SettingType.@uint: _list.Add(new Setting<uint>(this, element, desc)); break;
                // Combo-box values are held as int, matching the Int32 conversion in
                // ComboBoxSettingDesc.
                case SettingType.comboBox: // comboBox --> int
                case SettingType.@int: _list.Add(new Setting<int>(this, element, desc)); break;
                case SettingType.@ushort: _list.Add(new Setting<ushort>(this, element, desc)); break;
                case SettingType.@short: _list.Add(new Setting<short>(this, element, desc)); break;
                case SettingType.@double: _list.Add(new Setting<double>(this, element, desc)); break;
            }
        }

        internal List<SettingBase> GetChangeSettings() => _list.Where(s => s.IsChanged()).ToList();

        internal void LoadData(string filename)
        {
            try
            {
                using (var fileStream = new FileStream(filename, FileMode.Open))
                using (var br = new BinaryReader(fileStream, Encoding.UTF8))
                {
                    // The marker is compared against the first 14 bytes read directly from the
                    // stream, before any BinaryReader read.
                    int magicStrSize = _magicStr.Length;
                    byte[] magicStrByte = new byte[magicStrSize];
                    fileStream.Read(magicStrByte, 0, magicStrSize);
                    if (Encoding.UTF8.GetString(magicStrByte) != _magicStr)
                        throw new InfoException(Cfg.Properties.Resources.InvalidSettingsFileFormat);

                    uint count = br.ReadUInt32();
                    for (int i = 0; i < count; i++)
                    {
                        ushort index = br.ReadUInt16();
                        // Each entry carries its description index so that data written for
                        // another layout is rejected; if no setting has the stored index,
                        // this[index] is null and the Desc access throws, which the catch reports
                        // as a read error.
                        ushort descIndex = br.ReadUInt16();

                        var setting = this[index];
                        if (setting.Desc.Idx != descIndex)
                            throw new InfoException(Cfg.Properties.Resources.SetpointTypeDiffersWithReadoutType);

                        // The value length comes from the local description; for example, three
                        // words give six bytes for a MAC address.
                        byte[] arr = br.ReadBytes(setting.Desc.WordCount << 1);
                        if (!setting.CreateData(arr))
                            throw new InfoException(string.Format(Cfg.Properties.Resources.ErrorParsingSetpointNo0, i));
                    }
                }
            }
            catch (Exception exc)
            {
                throw new InfoException(string.Format(Cfg.Properties.Resources.ErrorReadingTheSettingsFile, exc.Message), exc);
            }
        }

        internal string GenerateFile()
        {
            string tempPath = Path.GetTempFileName();
            using (var fileStream = new FileStream(tempPath, FileMode.Open))
            using (var bw = new BinaryWriter(fileStream, Encoding.UTF8))
            {
                var magicStrByte = Encoding.ASCII.GetBytes(_magicStr);
                fileStream.Write(magicStrByte, 0, magicStrByte.Length);
                // Count goes out as a 4-byte int, read back by ReadUInt32, while Index and
                // Desc.Idx are ushorts, matching the two ReadUInt16 calls.
                bw.Write(Count);

                foreach (var setting in _list)
                {
                    bw.Write(setting.Index);
                    bw.Write(setting.Desc.Idx);
                    bw.Write(setting.ToBytes());
                }
                // The marker also closes the file; LoadData never reads it.
                fileStream.Write(magicStrByte, 0, magicStrByte.Length);
            }
            return tempPath;
        }

        internal void ApplyChanged()
        {
            foreach (var setting in GetChangeSettings())
                setting.ApplyChanged();
            Owner.OnConfigChanged?.Invoke(this, null);
        }

        public void Dispose()
        {
            _list?.Clear();
            _list = null;
        }
    }

    /// <summary>
    /// Base members are no-ops returning neutral results, so one list can hold Setting&lt;T&gt; of
    /// any T; Setting&lt;T&gt; overrides each of them.
    /// </summary>
    internal abstract class SettingBase
    {
        public ushort Index;
        public SettingDesc Desc;

        public virtual bool IsChanged() => false;

        public virtual bool CreateData(byte[] data) => true;

        public virtual byte[] ToBytes() => null;

        public virtual object GetData() => null;

        public virtual bool SetData(object d) => false;

        public virtual void ApplyChanged() { }
    }

    internal class Setting<T> : SettingBase
    {
        private Parameter<T> _dataParam;
        private MiniCfg _owner;

        /// <summary>
        /// Reads as default(T) after a failed CreateData has cleared the parameter. The setter
        /// fires OnConfigChanged only when the new value differs from the current one, not from the
        /// baseline.
        /// </summary>
        public T Data
        {
            get { return _dataParam == null ? default(T) : _dataParam.Value; }
            private set
            {
                if (!EqualityComparer<T>.Default.Equals(_dataParam.Value, value))
                {
                    _dataParam.Value = value;
                    _owner.OnConfigChanged?.Invoke(this, null);
                }
            }
        }

        public Setting(Settings settings, XmlElement element, SettingDesc desc)
        {
            _owner = settings.Owner;
            Index = ushort.Parse(element.Attributes["settingIndex"].Value);
            Desc = desc;
            // Starts at default(T) rather than Desc.Default, with an equal baseline, so it reads
            // as unchanged until data is loaded or edited.
            _dataParam = new Parameter<T>(default(T));
        }

        /// <summary>
        /// DSP rows take their index from dspSettingIndex instead of settingIndex.
        /// </summary>
        public Setting(DspSettings dspSettings, XmlElement element, SettingDesc desc)
        {
            _owner = dspSettings.Owner;
            Index = ushort.Parse(element.Attributes["dspSettingIndex"].Value);
            Desc = desc;
            _dataParam = new Parameter<T>(default(T));
        }

        public override bool CreateData(byte[] data)
        {
            try
            {
                // A new parameter replaces the old one, so the loaded value becomes both current
                // value and baseline. The cast needs Desc.SetData to return exactly T, for example
                // a float description paired with Setting<float>.
                _dataParam = new Parameter<T>((T)Desc.SetData(data));
                return true;
            }
            catch (Exception exc)
            {
                // On failure the value is dropped, so Data reads default(T) and IsChanged is
                // false.
                _dataParam = null;
                Logging.Error(exc);
                return false;
            }
        }

        public override byte[] ToBytes() => Desc.ConvertToBytes(Data);

        public override object GetData() => Data;

        public override bool SetData(object value)
        {
            // ValidData may throw, as range checks do, or return null, as the bool description
            // does for a non-bool value; only a non-null result is assigned.
            object validData = Desc.ValidData(value);
            if (validData != null)
            {
                Data = (T)validData;
                return true;
            }
            return false;
        }

        public override bool IsChanged() => _dataParam?.IsChanged ?? false;

        public override void ApplyChanged()
        {
            // The ApplyChanged methods of Settings and DspSettings call this only for settings
            // whose IsChanged is true, which requires a parameter to exist.
            _dataParam.ApplyChanged();
        }
    }
}
