/*
 * Reads a DCF description text in the Windows-1251 code page and builds a tree of ConfigElem nodes
 * under Root. It also fills the device properties, alarm and LED lists, analog channel blocks and
 * enum lists used for settings. CreateDeviceFromDcf calls Parse, which splits the lines into named
 * partitions and hands each one to a parser chosen by its name, in file order. Beautify then
 * expands placeholder entries into concrete elements, deletes helper blocks and flattens headers,
 * and finally calls CreateKTs. Partitions that read Properties["Версия"] or look up earlier alarms
 * depend on the partitions that fill them appearing earlier in the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using parser;

namespace Melrevio.DcfParser
{
    /// <summary>
    /// Holds everything built by one parse; the private constructor means instances come only from
    /// CreateDeviceFromDcf.
    /// </summary>
    public class E1Device
    {
        /// <summary>
        /// Never replaced; CreateKTs clears and refills it, so callers holding this reference see
        /// the new contents.
        /// </summary>
        private readonly BaseHeader _analogueChannelKTs = new BaseHeader();
        /// <summary>
        /// Stays null until an "Аналоговые каналы" partition is parsed; the KT branches of Beautify
        /// dereference it.
        /// </summary>
        private BaseHeader _analogueChannels;
        /// <summary>
        /// Receives every Alarm from the ALARM, DS and VIRTV partitions in file order; "Changed DS"
        /// lines edit these entries in place, and Parse later builds the oscillogram value lists
        /// from them.
        /// </summary>
        private List<Alarm> _alarms = new List<Alarm>();
        /// <summary>
        /// Never attached to Root; it only serves as the source list for _measureSettingEnum.
        /// </summary>
        private BaseHeader _measuresHeader;
        /// <summary>
        /// Subset of _alarms that ParseAlarm assigns function 14; Beautify clones these for the
        /// "Светодиоды" placeholder.
        /// </summary>
        private List<Alarm> _leds = new List<Alarm>();
        /// <summary>
        /// Remains null when the file has no "Измерения" partition, and Beautify then assigns null
        /// to type-59 values.
        /// </summary>
        private List<EnumSettingValue> _measureSettingEnum = null;

        /// <summary>
        /// Keys come only from the list in ParseDevicePatition; SortedList.Add throws
        /// ArgumentException if the same key appears twice across device partitions.
        /// </summary>
        public SortedList<string, string> Properties = new SortedList<string, string>();
        public ConfigElem Root = new Header();

        #region Свойства

        public List<Alarm> Alarms
        {
            get { return _alarms; }
            set { _alarms = value; }
        }

        public List<Alarm> Leds
        {
            get { return _leds; }
            set { _leds = value; }
        }

        public BaseHeader AnalogueChannels
        {
            get { return _analogueChannels; }
        }

        public BaseHeader AnalogueChannelKTs
        {
            get { return _analogueChannelKTs; }
        }

        /// <summary>
        /// Set by the KT expansion in Beautify and read by CreateKTs to decide how many coefficient
        /// pairs to create.
        /// </summary>
        public int KTSettingsCount { get; set; }
        /// <summary>
        /// Filled only when a KT placeholder has conversion type 69; it holds the distinct channel
        /// numbers sorted ascending.
        /// </summary>
        public List<byte> KTChannelNumbers = new List<byte>();

        #endregion

        /// <summary>
        /// Private so that a device is only obtained already parsed.
        /// </summary>
        private E1Device()
        {
        }

        /// <summary>
        /// Returns the non-setting analog values whose conversion type is in the list, together
        /// with every analog channel entry under the first "Текущие величины" header. Union also
        /// drops duplicates. The block must exist, because cur is dereferenced without a check.
        /// </summary>
        public List<ConfigElem> GetVectors()
        {
            var types = new ushort[]
            {
                120,
                119,
                135,
                115,
                113
            };
            var cur = Root.GetAllSubItems().Where(x => ((x is Header) && x.Name.Equals("Текущие величины"))).FirstOrDefault();
            var tem = cur.GetAllSubItems();

            return tem.Where(x => (x is AnalogValueString) && !x.IsSetting && (types.Contains(((AnalogValueString)x).TypeOfConversion))).Union(tem.Where(x => (x is AnalogChanelString)).Distinct()).ToList();
        }
        /// <summary>
        /// ImportNode with deep=true copies the whole menu subtree into the new document, because
        /// AppendChild only accepts nodes owned by the same document.
        /// </summary>
        public XmlDocument GetMenu()
        {
            var d = new XmlDocument();
            d.AppendChild(d.ImportNode(Root.GetMenu(), true));

            return d;
        }
        /// <summary>
        /// Takes the first element named "Уставки" anywhere in the tree and wraps its settings XML
        /// in a fresh document; it throws if no such block exists.
        /// </summary>
        public XmlDocument GetSettings()
        {
            var d = new XmlDocument();
            var ust = Root.GetAllSubItems().Where(x => "Уставки".Equals(x.Name)).FirstOrDefault();
            if (ust == null)
                throw new ArgumentNullException("ust","Не найден блок уставок в структуре");

            d.AppendChild(d.ImportNode(ust.GetSettings(), true));

            return d;
        }

        /// <summary>
        /// Disposing the StreamReader also closes the caller's stream, so the stream cannot be
        /// reused after this call.
        /// </summary>
        public static E1Device CreateDeviceFromDcf(Stream stream)
        {
            if (stream == null) throw new Exception("Пустой поток с dcf");

            using (var sr = new StreamReader(stream, Encoding.GetEncoding(1251)))
            {
                var device = new E1Device();
                device.Parse(sr);
                
                return device;
            }
        }

        /// <summary>
        /// Each line is split into a key and a value. Lines with no second part are skipped, and
        /// only keys from possibleConsts are stored, with the value passed through
        /// DcfRegex.DeTrash. A listed key that repeats makes Properties.Add throw.
        /// </summary>
        private void ParseDevicePatition(Partition part)
        {
            var possibleConsts = new[]
            {
                "Версия",
                "Тип",
                "Версия программы",
                "Дата",
                "Название",
                "Присоединение",
                "Объект",
                "Название объекта",
                "Место установки",
                "Устройство",
                "Аналоговые каналы",
                "Аппаратная версия ЦП",
                "Аналоговые каналы для осциллографирования",
                "Дискретные каналы",
                "Текущие значения дискретных сигналов",
                "Записываемые дискретные каналы",
                "Группы ПО",
                "Flash",
                "Количество входов",
                "Количество выходов",
                "Количество реле БП",
                "Накладки",
                "Версия ПЛ",
                "Количество входных GOOSE",
                "Количество выходных GOOSE"
            };
            foreach (var item in part.Strings)
            {
                // The limit of 2 keeps any further separators inside the value part.
                var tmp = DcfRegex.Split(item, 2);
                if (tmp == null || tmp.Length <= 1)
                    continue;
                foreach (var p in possibleConsts.Where(possibleConst => tmp[0].Equals(possibleConst)))
                {
                    Properties.Add(p, DcfRegex.DeTrash(tmp[1]));
                }
            }
        }

        /// <summary>
        /// Builds a nested header tree from brace-delimited groups. Example: lines A, {, G, B, }
        /// put A under the first Header. "{" arms newGin, so on line G a new child Header is
        /// created and G is passed to its Parse as the header's own description. B then becomes a
        /// leaf of that header, and "}" climbs back to the parent.
        /// </summary>
        private void ParseCurrentValues(Partition p)
        {
            var newGin = false;
            var header = true;
            // The partition name labels the outer BaseHeader, and leaves start under an unnamed
            // Header beneath it.
            ConfigElem localRoot = new BaseHeader(p.Name);
            localRoot = localRoot.AddChild(new Header());
            foreach (var item in p.Strings.Where(s => !s.Trim().Equals(string.Empty)))
            {
                // The new Header is created lazily on the line after "{", so it exists before that
                // line is parsed into it.
                if (newGin)
                {
                    localRoot = localRoot.AddChild(new Header());
                    newGin = false;
                }
                if (item.Trim().Equals("{"))
                {
                    newGin = true;
                    header = false;
                    continue;
                }
                if (item.Trim().Equals("}"))
                {
                    localRoot = localRoot.Parent;
                    header = true;
                    continue;
                }
                if (!header)
                {
                    localRoot.Parse(item);
                    header = true;
                    continue;
                }
                // Convert.ToByte throws if "Версия" was not stored by an earlier device partition
                // or is outside 0–255.
                localRoot.AddChild(new AnalogValueString(item, Convert.ToByte(Properties["Версия"])));
            }
            // Climbs to the top so the whole subtree is attached even when the closing braces are
            // unbalanced toward fewer "}".
            while (localRoot.Parent != null)
                localRoot = localRoot.Parent;
            Root.AddChild(localRoot);
        }

        /// <summary>
        /// Each non-empty line becomes one AnalogChanelString parsed with the device version; the
        /// block is both kept in _analogueChannels and added to Root.
        /// </summary>
        private void ParseAnalogChanels(Partition p)
        {
            _analogueChannels = new BaseHeader(p.Name);
            foreach (var item in p.Strings.Where(s => !s.Trim().Equals(string.Empty)))
                _analogueChannels.AddChild(new AnalogChanelString(item,
                    Convert.ToByte(Properties["Версия"])));
            Root.AddChild(_analogueChannels); 
        }

        /// <summary>
        /// VarNumber is offset + word*16 + bit, with offset 0x81 for ALARM, 0xA1 for VIRTV and 1
        /// otherwise. The ranges then pick Fun and Inf. Example: ALARM word 2 bit 3 gives
        /// 129+35=164, so Fun 14, Inf 36, and the entry is added to Leds. DS word 28 bit 5 gives
        /// 454, so Fun 0x0F, Inf 6. DS word 20 bit 0 gives 321, so Fun 11, Inf 66.
        /// </summary>
        private void ParseAlarm(Partition p)
        {
            var baseheader = new BaseHeader(p.Name);
            ushort varNumOffset = 1;
            if (p.Name.Equals("ALARM", StringComparison.CurrentCultureIgnoreCase))
                varNumOffset = 0x0081;
            if (p.Name.Equals("VIRTV", StringComparison.CurrentCultureIgnoreCase))
                varNumOffset = 0x00A1;
            // "Changed DS" lines only rename existing alarms, so the alarm partitions must come
            // earlier; its block is still added to Root, but empty.
            var changedDS = p.Name.Equals("Changed DS", StringComparison.CurrentCultureIgnoreCase);
            foreach (var item in p.Strings.Where(s => !s.Trim().Equals(string.Empty)))
            {
                if (changedDS)
                {
                    // Expects at least "sms,indName,word,bit". int.Parse throws on non-numeric
                    // word or bit fields, and the first alarm matching both is updated.
                    var mas = item.Split(new[] { "," }, StringSplitOptions.None);
                    if (mas.Length > 3)
                    {
                        var alarm = Alarms.FirstOrDefault(alarm1 => alarm1.WordNumber == int.Parse(mas[2]) && alarm1.BitNumber == int.Parse(mas[3]));
                        if (alarm != null)
                        {
                            alarm.NameSms = mas[0];
                            alarm.IndName = mas[1];
                        }
                    }
                    continue;
                }
                var diagram = new Alarm(item);
                diagram.VarNumber = (ushort)(varNumOffset + diagram.WordNumber * 16 + diagram.BitNumber);
                Alarms.Add(diagram);
                baseheader.AddChild(diagram);
                // Below 256 only ALARM entries get Fun and Inf; DS and VIRTV entries in that range
                // keep their defaults.
                if (diagram.VarNumber < 256)
                {
                    if (p.Name.Equals("ALARM", StringComparison.CurrentCultureIgnoreCase))
                    {
                        diagram.Fun = 14;
                        diagram.Inf = (byte)(diagram.WordNumber * 16 + diagram.BitNumber + 0x001);
                        Leds.Add(diagram);
                    }
                }
                else
                    if (diagram.VarNumber > 0x01D0)
                    {
                        diagram.Fun = 14;
                        diagram.Inf = (byte)(diagram.WordNumber * 16 + diagram.BitNumber + 0x001 - 0x01D0);
                        Leds.Add(diagram);
                    }
                    else
                        if (diagram.VarNumber > 0x01C0)
                        {
                            diagram.Fun = 0x0F;
                            diagram.Inf = (byte)(diagram.WordNumber * 16 + diagram.BitNumber + 0x001 - 0x01C0);
                        }
                        else
                        {
                            diagram.Fun = 11;
                            diagram.Inf = (byte)(diagram.WordNumber * 16 + diagram.BitNumber + 0x001 - 0xFF);
                        }
            }
            Root.AddChild(baseheader);
        } 

        /// <summary>
        /// Each non-empty line becomes an Ackt. These AC and KT blocks are templates that Beautify
        /// clones and then deletes.
        /// </summary>
        private void ParseAckt(Partition p)
        {
            var baseheader = new BaseHeader(p.Name);
            foreach (var item in p.Strings.Where(s => !s.Trim().Equals(string.Empty)))
                baseheader.AddChild(new Ackt(item));
            Root.AddChild(baseheader);
        }
        /// <summary>
        /// Builds the measures list and an enum of "VarNumber SmsName" entries valued by VarNumber,
        /// with "-" = 0 prepended as the first choice.
        /// </summary>
        private void ParseMeasures(Partition p)
        {
            _measuresHeader = new BaseHeader(p.Name);
            foreach (var item in p.Strings.Where(s => !s.Trim().Equals(string.Empty)))
                _measuresHeader.AddChild(new DcfMeasure(item)); 
            // The Cast assumes every child is a DcfMeasure, which holds here because only
            // DcfMeasure objects are added above.
            _measureSettingEnum =
                _measuresHeader.Items.Cast<DcfMeasure>()
                               .Select(
                                   item => new EnumSettingValue(string.Format("{0} {1}", item.VarNumber, item.SmsName),
                                                                item.VarNumber)).ToList();
            _measureSettingEnum.Insert(0, new EnumSettingValue("-", 0));
        }

        /// <summary>
        /// Finds the first element with this exact name anywhere in the tree and returns clones of
        /// its direct children, so callers can insert them elsewhere without moving the originals.
        /// It throws if no element matches.
        /// </summary>
        public List<ConfigElem> GetBlockContent(string s)
        {
            var blockroot = Root.GetAllSubItems().Where(x => s.Equals(x.Name)).FirstOrDefault();
            if (blockroot == null)
                throw new ArgumentNullException("blockroot", "DCF parser exception");
            var result = new List<ConfigElem>();
            (blockroot).Items.ForEach(elem => result.Add(elem.GetClone()));
            return result;
        }

        /// <summary>
        /// Removes every element with this exact name from its parent, at any depth.
        /// </summary>
        private void DeleteBlock(IEquatable<string> toDel)
        {
            foreach (var i in Root.GetAllSubItems().Where(x => toDel.Equals(x.Name)))
                i.Parent.RemoveChild(i);
        }

        /// <summary>
        /// Materialises the matches first, then empties and detaches each BaseHeader whose name
        /// contains the case-sensitive substring.
        /// </summary>
        private void DeleteBlockWithContains(string deleteBlockSubName)
        {
            var deleteBocks = Root.GetAllSubItems().Where(x => ((x is BaseHeader) && x.Name != null && x.Name.Contains(deleteBlockSubName))).ToList();

            foreach (var i in deleteBocks)
            {
                i.RemoveChilds();
                i.Parent.RemoveChild(i);
            }
        }

        /// <summary>
        /// Rewrites the parsed tree into its final form in ordered steps. It drops values with a
        /// zero GIN, expands placeholder values whose ChanelCount names a block or a count, deletes
        /// template and excluded blocks, and regroups and flattens headers. KT expansion must run
        /// before CreateKTs, because it sets KTSettingsCount.
        /// </summary>
        private void Beautify()
        {
            List<AnalogValueString> analog = Root.GetAllSubItems().Where(x => x is AnalogValueString).Cast<AnalogValueString>().ToList();
            GIN nullGin = new GIN(0, 0);

            // Relies on GIN equality to find values whose GIN equals (0, 0); those detached from
            // any parent are skipped.
            var nullgins = analog.Where(x => x.Gin.Equals(nullGin)).ToList();
            foreach (var item in nullgins.Where(av => av.Parent != null))
                item.Parent.RemoveChild(item);
            // Queried again because the removals above changed the tree.
            analog = Root.GetAllSubItems().Where(x => x is AnalogValueString).Cast<AnalogValueString>().ToList();

            // Symbolic placeholders are non-empty values that do not parse to a non-zero int, such
            // as "DS" or "KT". A literal "0" also lands here but matches no branch and stays as
            // is.
            var chans = analog.Where(x =>
                                         {
                                             int tmp;
                                             var count = x.ChanelCount ?? string.Empty;
                                             int.TryParse(x.ChanelCount, out tmp);
                                             return (tmp == 0 && count.Length > 0);
                                         }).ToList();
            
            // Numeric placeholders: the value is repeated ChanelCount times in the loop further
            // down.
            var rchans = analog.Where(x =>
                                          {
                                              int tmp;
                                              int.TryParse(x.ChanelCount, out tmp);
                                              return (tmp != 0);
                                          }).ToList();
            foreach (var item in chans)
            {
                // The placeholder is swapped for clones of the named block's items, and its GIN
                // becomes the parent header's group GIN; the parent must be a BaseHeader for the
                // cast.
                if ("DS".Equals(item.ChanelCount) || "ALARM".Equals(item.ChanelCount))
                {
                    item.Parent.AddChilds(GetBlockContent(item.ChanelCount));
                    item.Parent.RemoveChild(item);
                    ((BaseHeader)item.Parent).GroupGin = item.Gin;
                }
                // Builds two names and two visibility flags per channel (Unit1 then Unit2). Type
                // 68 uses every analog channel and the count from Properties. Type 69 uses only
                // channels with AttribC.IsSets, and counts distinct channel numbers.
                if ("KT".Equals(item.ChanelCount))
                {
                    var connectionNames = new List<string>();
                    var visibles = new List<bool>();
                    if (item.TypeOfConversion == 68)
                    {
                        KTSettingsCount = int.Parse(Properties["Аналоговые каналы"]);

                        var possibleAnalogChannels = _analogueChannels.Items.Where(item1 => item1 is AnalogChanelString).ToList();

                        foreach (var channell in possibleAnalogChannels)
                        {
                            var chan = (AnalogChanelString)channell;
                            var chanName = string.IsNullOrEmpty(chan.ConnectionName) ? chan.NameSms : chan.ConnectionName;
                            connectionNames.Add(string.Format(" {0}, {1}", chanName, chan.Unit1));
                            connectionNames.Add(string.Format(" {0}, {1}", chanName, chan.Unit2));
                            visibles.Add(chan.AttribC.IsSets);
                            visibles.Add(chan.AttribC.IsSets);
                        }
                    }

                    if (item.TypeOfConversion == 69)
                    {
                        KTChannelNumbers = (_analogueChannels).Items.Cast<AnalogChanelString>().Select(channell => channell.AttribC.ChanelNumber).Distinct().OrderBy(b => b).ToList();
                        KTSettingsCount = KTChannelNumbers.Count;

                        var ktChannels = _analogueChannels.Items.Where(item1 => item1 is AnalogChanelString && ((AnalogChanelString)item1).AttribC.IsSets).ToList();
                        foreach (var channell in ktChannels)
                        {
                            var chan = (AnalogChanelString)channell;
                            var chanName = string.IsNullOrEmpty(chan.ConnectionName) ? chan.NameSms : chan.ConnectionName;
                            connectionNames.Add(string.Format(" {0}, {1}", chanName, chan.Unit1));
                            connectionNames.Add(string.Format(" {0}, {1}", chanName, chan.Unit2));
                            visibles.Add(chan.AttribC.IsSets);
                            visibles.Add(chan.AttribC.IsSets);
                        }
                    }

                    // Each channel j gets one clone per KT template entry, with i counting across
                    // all clones. Example: with 2 templates and 3 channels, i runs 0–5, giving GIN
                    // items and SpaCommand suffixes 1–6. Clones are added only when channel j's
                    // first flag, visibles[j<<1], is set, but i still advances, so hidden channels
                    // leave gaps in the numbering.
                    var replaceToThis = GetBlockContent(item.ChanelCount);
                    var parentEllem = item.Parent;
                    parentEllem.RemoveChild(item);
                    // кусок - сделанный специально для данного случая
                    var sc = item.SpaCommand.Substring(0, item.SpaCommand.Length - 1);
                    var i = 0;
                    for (var j = 0; j < connectionNames.Count / 2; j++)
                    {
                        foreach (Ackt a in replaceToThis)
                        {
                            var news = item.GetClone() as AnalogValueString;
                            if (news != null)
                            {
                                news.SmsName = a.SmsName + connectionNames[i];
                                news.StrMax = a.StrMax;
                                news.StrMin = a.StrMin;
                                news.SpaCommand = sc + Convert.ToString(i+1);
                                news.Gin = new GIN(item.Gin.Group, (byte)(i+1));
                                news.ChanelCount = string.Empty;
                                if (visibles[j<<1])
                                    parentEllem.AddChild(news);
                            }
                            i++;
                        }
                    }
                    // продолжается общий код
                }
                // Repeats the AC templates once for each channel up to the highest channel number
                // in "Аналоговые каналы". All templates of channel j share GIN item j+1 and suffix
                // j+1. num counts clones from 1, so with two templates the first of each pair is
                // OnlyFirst and the second OnlySecond.
                if ("AC".Equals(item.ChanelCount))
                {
                    var replaceToThis = GetBlockContent(item.ChanelCount);
                    var parentEllem = item.Parent;
                    parentEllem.RemoveChild(item);
                    // кусок - сделанный специально для данного случая
                    var sc = item.SpaCommand.Substring(0, item.SpaCommand.Length - 1);
                    var i = Convert.ToInt16(GetBlockContent("Аналоговые каналы").Cast<AnalogChanelString>().Max(x => x.ChanelNumber));
                    var num = 1;
                    for (var j = 0; j < i; j++)
                    {
                        foreach (Ackt a in replaceToThis)
                        {
                            var news = item.GetClone() as AnalogValueString;
                            if (news != null)
                            {
                                news.SmsName = a.SmsName + Convert.ToString(j + 1);
                                news.StrMax = a.StrMax;
                                news.StrMin = a.StrMin;
                                news.SpaCommand = sc + Convert.ToString(j + 1);
                                news.Gin = new GIN(item.Gin.Group, (byte)(j + 1));
                                news.ChanelCount = string.Empty;
                                news.OnlyFirst = num%2 == 0 ? false : true;
                                news.OnlySecond = num%2 == 0 ? true : false;
                                parentEllem.AddChild(news);
                            }
                            num++;
                        }
                    }
                    // продолжается общий код
                }
                // LED clones are renumbered from 1 with the number prefixed to the name; those
                // above 0x1D0 keep 0x1D0 as Offset before VarNumber is overwritten.
                if ("Светодиоды".Equals(item.ChanelCount) && Leds.Count > 0)
                {
                    ushort num = 1;
                    foreach (var led in Leds)
                    {
                        var ledClone = led.GetClone() as Alarm;
                        ledClone.NameSms = string.Format("{0} ", num) + ledClone.NameSms;
                        ledClone.TypeOfConversion = item.TypeOfConversion;
                        if (ledClone.VarNumber > 0x01D0)
                            ledClone.Offset = 0x01D0;
                        ledClone.VarNumber = (num++);
                        item.Parent.AddChild(ledClone);
                    }
                    item.Parent.RemoveChild(item);
                    ((BaseHeader)item.Parent).GroupGin = item.Gin;
                }
                // Creates one Alarm per channel 1..n, where n comes from Properties. Example: i=17
                // gives word 1, bit 1 and VarNumber 18. The name comes from the first entry with
                // that channel number, or from the second one for the oscillography variant when
                // there is one; someStrs[0] throws if a channel number has no entry.
                if ("Аналоговые каналы".Equals(item.ChanelCount) || "Аналоговые каналы для осциллографирования".Equals(item.ChanelCount))
                {
                    var n = int.Parse(Properties[item.ChanelCount]);
                    var zx = "Аналоговые каналы для осциллографирования".Equals(item.ChanelCount);
                    var analogChanell = GetBlockContent("Аналоговые каналы").Cast<AnalogChanelString>().ToList();
                    for (int i = 0; i < n; i++)
                    {
                        var someStrs = analogChanell.Where(chan => chan.ChanelNumber == i + 1).ToList();
                        var diag = new Alarm { NameSms = (zx && someStrs.Count > 1) ? someStrs[1].NameSms : someStrs[0].NameSms, BitNumber = (uint)i % 16, WordNumber = (uint)i / 16, VarNumber = (ushort)(i + 1) };
                        item.Parent.AddChild(diag);
                    }
                    item.Parent.RemoveChild(item);
                    ((BaseHeader)item.Parent).GroupGin = item.Gin;
                }
            }
            // Numeric placeholders are handled in two ways. Under "Текущие значения аналоговых
            // входов" they become analog channel entries; elsewhere they are repeated ChanelCount
            // times.
            foreach (var item in rchans)
            {
                if (("Текущие значения аналоговых входов").Equals(item.Parent.Name))
                {
                    var parent = item.Parent;
                    parent.RemoveChild(item);
                    int count;
                    int.TryParse(item.ChanelCount, out count);
                    // Keeps the first count analog channel clones; RemoveRange throws if count
                    // exceeds the number of channels.
                    if (count != 1)
                    {
                        var future = GetBlockContent("Аналоговые каналы");
                        future.RemoveRange(count, future.Count - count);
                        parent.AddChilds(future);
                        continue;
                    }
                    else
                    {
                        AnalogChanelString hN;
                        // A count of 1 becomes a single channel entry built from the value's
                        // fields. Its number is the parent's child count plus one after the
                        // placeholder was removed, and its name is the first comma-separated part
                        // of IndShortName when present.
                        var AnalogChanelString = new AnalogChanelString()
                        {
                            C37 = item.C37,
                            Gin = item.Gin,
                            DataType = item.DataType,
                            DataSize = item.DataSize,
                            ChanelNumber = (byte)(parent.Items.Count + 1),
                            NameSms = string.IsNullOrEmpty(item.IndShortName) ? item.SmsName : item.IndShortName.Trim().Split(',')[0].Trim(),
                            Unit1 = item.UnitPrimary,
                            Unit2 = item.UnitSecondary,
                            AttribC = new AttribC(0)
                        };
                        hN = AnalogChanelString;
                        parent.AddChild(hN);
                        continue;
                    }
                }
                var parent1 = item.Parent;
                parent1.RemoveChild(item);
                int count1;
                int.TryParse(item.ChanelCount, out count1);
                // Example: SmsName "U" with count 3 yields "U1".."U3" with GIN items 1–3 in the
                // same group.
                var sc = item.SpaCommand.Substring(0, item.SpaCommand.Length - 1);
                for (int i = 0; i < count1; i++)
                {
                    var news = item.GetClone() as AnalogValueString;
                    if (news != null)
                    {
                        news.SmsName = item.SmsName + Convert.ToString(i + 1);
                        news.SpaCommand = sc + Convert.ToString(i + 1);
                        news.Gin = new GIN(item.Gin.Group, (byte)(i + 1));
                        news.ChanelCount = string.Empty;
                        parent1.AddChild(news);
                    }
                }

            }
            // The DS block takes its group GIN from the "Текущие значения дискретных сигналов"
            // header, when both exist.
            var dsTicks = Root.GetAllSubItems().Where(x => (x is BaseHeader) && (!string.IsNullOrEmpty(x.Name) && (x.Name.Equals("Текущие значения дискретных сигналов")))).FirstOrDefault();
            var ds = Root.GetAllSubItems().Where(x => (x is BaseHeader) && (!string.IsNullOrEmpty(x.Name) && (x.Name.Equals("DS")))).FirstOrDefault();
            var yep = ds as BaseHeader;
            if (dsTicks != null && yep != null)
                yep.GroupGin = (dsTicks as BaseHeader).GroupGin;
            // These template blocks can go now, because their contents have already been cloned
            // where they were needed.
            DeleteBlock("ALARM");
            DeleteBlock("AC");
            DeleteBlock("KT");

            DeleteBlockWithContains("61850");
            DeleteBlockWithContains("GOOSE");
            DeleteBlockWithContains("SNTP");

            var items = Root.GetAllSubItems();
            // The first value named "Неисправность" is replaced by a header of the same name that
            // carries its GIN as the group GIN; such a value must exist, because it is
            // dereferenced unchecked.
            var analog2Faul = (AnalogValueString)items.Where(x => (x is AnalogValueString) && "Неисправность".Equals(((AnalogValueString)x).SmsName)).FirstOrDefault();
             analog2Faul.Parent.ReplaceChild(analog2Faul, new Header() { Name = "Неисправность", GroupGin = analog2Faul.Gin });

            // Conversion type 59 values share one list instance of measure choices.
            var ares = items.Where(elem => (elem is AnalogValueString) && ((AnalogValueString)elem).TypeOfConversion == 59).Cast<AnalogValueString>().ToList();
            foreach (var resetItem in ares)
                resetItem.PossibleSettingValues = _measureSettingEnum;

            #region Удаление из дерева лишних элементов

            // Names are compared after trimming and upper-casing, so spacing and case differences
            // still match.
            items = Root.GetAllSubItems().Where(x => "ТЕСТИРОВАНИЕ".Equals(x.Name?.Trim().ToUpper())).ToList();
            foreach (var elem in items)
            {
                if (elem.Parent != null)
                    elem.Parent.RemoveChild(elem);
            }

            items = Root.GetAllSubItems().Where(x => "ПЕРЕМЕННЫЕ DSP".Equals(x.Name?.Trim().ToUpper())).ToList();
            foreach (var elem in items)
            {
                if (elem.Parent != null)
                    elem.Parent.RemoveChild(elem);
            }

            items = Root.GetAllSubItems().Where(x => "УСТАНОВКА ЧАСОВ".Equals(x.Name?.Trim().ToUpper())).ToList();
            foreach (var elem in items)
            {
                if (elem.Parent != null)
                    elem.Parent.RemoveChild(elem);
            }

            items = Root.GetAllSubItems().Where(x => (x is AnalogValueString) && (((AnalogValueString)x).TypeOfConversion == 81)).ToList();
            foreach (var elem in items)
            {
                if (elem.Parent != null)
                    elem.Parent.RemoveChild(elem);
            }

            #endregion

            items = Root.GetAllSubItems();

            #region items - сменить родителей элементов, вложенных в BaseHeader на соответствующих братьев
            // Non-header leaves whose parent also has header children are moved into a new
            // "<parent> - Прочие" header. Removal leaves Parent set, so q still groups by the old
            // parents.
            items = items.Where(x => (x.Parent != null) && !(x is BaseHeader) && (x.Parent.Items.Where(y => y is BaseHeader).Any())).ToList();

            var q = items.GroupBy(n => n.Parent).Select(g => new { g.Key, items = g });

            foreach (var item in items)
            {
                item.Parent.RemoveChild(item);
            }

            // Each former parent gets exactly one "- Прочие" header holding all of its moved
            // leaves.
            foreach (var item in q)
            {
                var header = new Header { Name = item.Key.Name + " - Прочие" };
                item.Key.AddChild(header);
                header.AddChilds(item.items.ToList());
            }

            items = Root.GetAllSubItems();
            // Unnamed headers are dissolved, with their children moved up to the parent; the
            // parent takes their Tag when it is non-empty.
            foreach (var visor in items.Where(el => (el is BaseHeader) && (el.Name == null) && (el.Parent != null)))
            {
                visor.Parent.AddChilds(visor.Items);
                visor.Parent.Tag = !visor.Tag.Equals(string.Empty) ? visor.Tag : visor.Parent.Tag;
                visor.RemoveChilds();
                visor.Parent.RemoveChild(visor);
            }

            items = Root.GetAllSubItems();
            // A header that is its parent's only child and has the same name is collapsed, and its
            // children are inserted in its place.
            foreach (var visor in items.Where(el => (el is BaseHeader) && (el.Parent != null) && (el.Parent.Items.Count == 1) && (el.Name.Equals(el.Parent.Name))))
            {
                visor.Parent.InsertChilds(visor.Items, visor);
                visor.Parent.Tag = !visor.Tag.Equals(string.Empty) ? visor.Tag : visor.Parent.Tag;
                visor.RemoveChilds();
                visor.Parent.RemoveChild(visor);
            }
            #endregion

            CreateKTs();

        }

        /// <summary>
        /// Creates a primary and a secondary coefficient entry per channel in GIN group 116.
        /// Channel index k gets items 2k+1 and 2k+2, e.g. k=2 gives 5 and 6. The byte cast wraps
        /// the item to 0 when KTSettingsCount exceeds 127.
        /// </summary>
        private void CreateKTs()
        {
            _analogueChannelKTs.Items.Clear();
            _analogueChannelKTs.GroupGin = null;
            for(int channelNumber = 0; channelNumber < KTSettingsCount; channelNumber++)
            {
                var addAnalogChannel =
                    new AnalogChanelString()
                        {
                            Name = string.Format("Primary transformation coeff #{0}",channelNumber + 1),
                            Gin = new GIN(116, (byte)((channelNumber << 1) + 1))
                        };
                _analogueChannelKTs.AddChild(addAnalogChannel);
                addAnalogChannel =
                    new AnalogChanelString()
                    {
                        Name = string.Format("Secondary transformation coeff #{0}", channelNumber + 1),
                        Gin = new GIN(116, (byte)((channelNumber << 1) + 2))
                    };
                _analogueChannelKTs.AddChild(addAnalogChannel);
            }
        }

        /// <summary>
        /// Lines starting with ";" are skipped. A line matched by HeadExprRegex starts a new
        /// partition named by its "name" group, and other non-empty lines go to the current
        /// partition. Lines before the first heading fill a partition that is never listed, so they
        /// are dropped.
        /// </summary>
        private void Parse(StreamReader sr)
        {
            ((BaseHeader)Root).Owner = this;
            var partitions = new List<Partition>();
            var itemPartition = new Partition();
            // Cleared so that alarm indexes and the oscillogram lists reflect only this parse.
            Alarms.Clear();
            while (!sr.EndOfStream)
            {
                var str = sr.ReadLine();
                if (str == null)
                    continue;
                if (str.StartsWith(";"))
                    continue;
                var m = DcfRegex.HeadExprRegex.Match(str);
                if (m.Success)
                {
                    itemPartition = new Partition(m.Groups["name"].Value);
                    partitions.Add(itemPartition);
                }
                else
                {
                    if (!string.Empty.Equals(str))
                        itemPartition.Strings.Add(str);
                }
            }
            // Partitions are handled in file order, which is why the device partitions and ALARM
            // must precede the partitions that read their results.
            foreach (var item in partitions)
            {
                if (item.Name.Equals("Устройство"))
                    ParseDevicePatition(item);
                if (item.Name.Equals("Файл описания"))
                    ParseDevicePatition(item);
                if (item.Name.Equals("Текущие величины") || item.Name.Equals("Уставки") || item.Name.Equals("Aварийная сигнализация"))
                    ParseCurrentValues(item);
                if (item.Name.Equals("Место установки") || item.Name.Equals("Константы"))
                    ParseDevicePatition(item);
                if (item.Name.Equals("Аналоговые каналы"))
                    ParseAnalogChanels(item);
                if (item.Name.Equals("ALARM") || item.Name.Equals("DS") || item.Name.Equals("VIRTV") || item.Name.Equals("Changed DS"))
                    ParseAlarm(item);
                if (item.Name.Equals("AC") || item.Name.Equals("KT"))
                    ParseAckt(item);
                if (item.Name.Equals("Измерения"))
                    ParseMeasures(item);
            }
            Beautify();
            // Added after Beautify, so this empty block is not flattened or removed.
            Root.AddChild(new BaseHeader("Осциллограммы"));

            // Type-58 setting values get the alarm list as both strings and enum values. Only the
            // enum list has the leading "-" entry, so indexes in the two lists differ by one.
            var oscValues = Root.GetAllSubItems().Where(item => (item.IsSetting) && (item is AnalogValueString) && (((item as AnalogValueString).TypeOfConversion == 58))).ToList().Cast<AnalogValueString>();
            var possibleValues = Alarms.Select(alarm => string.Format("{0} {1}", alarm.VarNumber, alarm.NameSms)).ToList();
            var possibleSettingValues = Alarms.Select(alarm => new EnumSettingValue(string.Format("{0} {1}", alarm.VarNumber, alarm.NameSms), alarm.VarNumber)).ToList();
            possibleSettingValues.Insert(0, new EnumSettingValue("-", 0));
            foreach (var item in oscValues)
            {
                item.PossibleValues = possibleValues;
                item.PossibleSettingValues = possibleSettingValues;
            }
        }
       
    }
}
