/*
 * Draws a logic-scheme connector as a horizontal line with a label, a value suffix, an optional
 * inversion circle and a disconnection cross, and shows a value decoded from a memory block's
 * bytes. The constructor reads the element's attributes, picks a MemoryBlock from the global
 * memory map when the application is connected and the buffer code is positive, and computes the
 * line geometry. NotifyStateUpdated passes the block's bytes to StateUpdated, which decodes State
 * either by slow-logic addressing or by buffer type and then raises the property change. Render
 * colours the line and text from State. The derived classes hand StateUpdated either the same
 * bytes with a fixed number of leading bytes skipped or the whole buffer.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Arm4.View
{
  class BlockConnectorViewModel : PrimitiveViewModel, IActiveElement
  {
    public readonly SubBufferType SubBufferType;
    public readonly SchemeSignalType SignalType;
    public readonly string BufferType;
    public readonly int SLAddress;
    public readonly bool IsOut;
    /// <summary>
    /// Length of the line in local coordinates; Render draws from x 0 to _x2, and the label, circle
    /// and cross sit at one of these two ends.
    /// </summary>
    private readonly double _x2;
    public string Label;
    private readonly bool _disconnected;
    private readonly bool _inverse;

    private readonly int _word;
    private readonly long _bitMask;

    private readonly int _bitness;
    private readonly short _bitNumber;
    private readonly int _indexSwitchPosition;

    public readonly long ComplexLineId;
    public bool ComplexLineConnected;
    /// <summary>
    /// When this is true, Render uses the gray pen and shows only Label, with no value.
    /// </summary>
    public bool NotCompiled
    {
      get { return BufferType == "None"; }
    }
    public double CrossPosX
    {
      get { return IsOut ? _x2 - 3 : -4; }
    }

    public MemoryBlock MemoryBlock { get; private set; }
    public float State { get; private set; }
    private bool IsSlowLogic
    {
      get { return _scheme != null && _scheme.IsSlowLogic; }
    }

    public bool IsHFTK;

    public bool IsHF;

    /// <summary>
    /// Public copy of _bitMask; both stay 0 unless the buffer branch of the constructor runs.
    /// </summary>
    public long BitMask;
    private LogicScheme _scheme;

    public BlockConnectorViewModel(LogicScheme scheme, LogicSchemeElement element)
      : base(element)
    {
      // A missing SignalType, or any value other than "dp" or "float", leaves the signal as bool.
      SignalType = SchemeSignalType.@bool;
      _scheme = scheme;
      string attr = "SignalType";
      if (element.Attributes.ContainsKey(attr))
      {
        if (element.Attributes[attr].Equals("dp"))
          SignalType = SchemeSignalType.dp;
        else if (element.Attributes[attr].Equals("float"))
          SignalType = SchemeSignalType.@float;
      }
      attr = "SubBufferType";
      SubBufferType = SubBufferType.None;
      // Parsed with int.Parse, so a non-numeric value throws; the value selects the slow-logic
      // sub-buffer below.
      if (element.Attributes.ContainsKey(attr))
        SubBufferType = (SubBufferType)int.Parse(element.Attributes[attr]);
      attr = "Address";
      int address;
      // SLAddress stays 0 when Address is missing or not an integer, so slow logic then reads
      // position 0.
      if (element.Attributes.ContainsKey(attr) && int.TryParse(element.Attributes[attr], out address))
        SLAddress = address;
      // ConnectorType, Connected and ConnectLineMode are read without a key check, so every
      // connector element must carry them.
      IsOut = element.Attributes["ConnectorType"].Equals("Out");
      Label = element.Attributes.ContainsKey("Label") ? element.Attributes["Label"] : string.Empty;
      _disconnected = element.Attributes["Connected"].Equals("False");
      _inverse = element.Attributes["ConnectLineMode"].Equals("Inverse");
      BufferType = element.GetAttributeValueByName("BufferType");
      _bitness = scheme.Bitness;

      // Both flags are copied from the global config once, here; later config changes don't reach
      // an existing connector.
      IsHFTK = MainViewModel.T200Static.Config.UpaskDigitalSettings.Function == UPASKFunction.DsVchTk;
      IsHF = MainViewModel.T200Static.Config.UpaskDigitalSettings.Function > UPASKFunction.DsVch;

      // Only buffer types with a positive code get a memory block, a word and a mask; otherwise
      // MemoryBlock stays null and NotifyStateUpdated does nothing.
      if (!BufferType.Equals(string.Empty) && LogicBuffers.Codes[BufferType] > 0)
      {
        if (MainViewModel.Instance.IsConnected)
        {
          // Slow logic picks a sub-buffer by signal type and SubBufferType; otherwise the map is
          // indexed by the buffer's code.
          if (IsSlowLogic)
            MemoryBlock = MainViewModel.T200Static.MemoryMap.SlowLogicSubBuffers[(int)SignalType][(int)SubBufferType];
          else
            MemoryBlock = MainViewModel.T200Static.MemoryMap[LogicBuffers.Codes[BufferType]];
        }
        _word = int.Parse(element.Attributes["Word"]);
        BitMask = _bitMask = Int64.Parse(element.Attributes["BitMask"]);
        // A failed parse leaves 0, which ESwitchBuffer then compares as switch position 0.
        if (MainViewModel.T200Static.Config.Is4512Or5003)
          Int32.TryParse(SchemeElement.Attributes["IndexSwitchPosition"], out _indexSwitchPosition);
      }

      // BitNumber is parsed for every connector; only BlockStateDiagBuffer uses it.
      _bitNumber = short.Parse(element.Attributes["BitNumber"]);
        
      string complexId;
      if (element.Attributes.TryGetValue("ComplexLineID", out complexId)) ComplexLineId = long.Parse(complexId);


      // Moves the line to the element's rounded vertical middle plus half a pixel, so a 1-pixel
      // pen covers one row: height 10 at scale 1 adds 5.5.
      Pos.Y += Math.Round(Math.Round(element.Height * element.Parent.ScaleY)/2, MidpointRounding.AwayFromZero) + 0.5;
      // Outputs start dx-1 left of the element and end at its right edge, while inputs start 3 px
      // right of it. With Width 20 and ScaleX 1 (dx 10), an output spans -9 to 20 and an input
      // spans 3 to 30, relative to the element X.
      var dx = Math.Ceiling(10 * element.ScaleX);
      _x2 = Size.Width + dx;
      Pos.X += IsOut ? -dx + 1 : 3;
      _x2 -= IsOut ? 1 : 3;
    }

    public override void Render(DrawingContext dc, DrawTools tools)
    {
      Pen pen;
      // dp is coloured by its two-bit value (1 red, 2 green, 3 blue), float is always magenta, and
      // bool is red when nonzero, faded when disconnected and plain otherwise.
      switch (SignalType)
      {
        case SchemeSignalType.dp:
          switch ((int)State)
          {
            case 1: pen = tools.RedPen;
              break;
            case 2: pen = tools.GreenPen;
              break;
            case 3: pen = tools.BluePen;
              break;
            default: pen = tools.Pen;
              break;
          }
          break;
        case SchemeSignalType.@float: pen = tools.MagentaPen;
          break;
        default: pen = Math.Abs(State) > float.Epsilon ? tools.RedPen : _disconnected ? tools.OpacityPen : tools.Pen;
          break;
      }

      // The search highlight outranks the not-compiled gray, which outranks the state colour.
      pen = FoundState ? tools.FoundPen : NotCompiled ? tools.GrayPen : pen;

      dc.DrawLine(pen, new Point(0, 0), new Point(_x2, 0));

      // The value suffix is " [0]" or " [1]" for bool and three decimals in the UI culture for
      // float. For dp it shows the two low bits, so State 2 gives "[0|1]".
      var ss = string.Empty;
      if (SignalType == SchemeSignalType.@bool)
        ss = string.Format(" [{0}]", State);
      else if (SignalType == SchemeSignalType.@float)
        ss = string.Format(CultureInfo.CurrentUICulture, " [{0:F3}]", State);
      else if (SignalType == SchemeSignalType.dp)
      {
        var ds = (byte) State;
        ss = "[" + (ds & 1) + "|" + ((ds >> 1) & 1) + "]";
      }

      // The value goes next to the line: before the label on outputs, whose text is to the right,
      // and after it on inputs, whose text is to the left.
      var label = NotCompiled ? Label : IsOut ? ss + Label : Label + ss;
      var ft = this.FTextSmall(label, pen, tools.Typeface);
      // The extra 3 px on a disconnected connector keep the text clear of the cross drawn at the
      // same end.
      var dx = 3 + (_disconnected ? 3 : 0);
      var x = IsOut ? _x2 + dx : -(ft.Width + dx);
      // The text is centred on the line, or lifted fully above it when ComplexLineConnected is
      // set.
      dc.DrawText(ft, new Point(x, -ft.Height/(ComplexLineConnected ? 1 : 2)));


      // The radius-3 circle sits at the end opposite the label.
      if (_inverse)
        dc.DrawEllipse(tools.Brush, tools.Pen, new Point(IsOut ? -0.5 : _x2 + 0.5, 0), 3, 3);

      if (_disconnected)
      {
        var cross = new Point(IsOut ? _x2 : 0, 0);
        dc.DrawLine(pen, cross + new Vector(-3, -3), cross + new Vector(3, 3));
        dc.DrawLine(pen, cross + new Vector(-3, 3), cross + new Vector(3, -3));
      }
    }

    /// <summary>
    /// The bounds are the line plus an estimated 8 px per label character and a 3 px gap on the
    /// label side, and 3 px more when disconnected; the value text isn't counted. Label "ABC" on an
    /// input moves pos.X left by 27.
    /// </summary>
    public override void GetActualPos(out Point pos, out Size size)
    {
      pos = Pos;
      size = new Size(_x2, 1);
      if (!string.IsNullOrEmpty(Label))
      {
        int dx = Label.Length * 8;
        if (IsOut)
          size.Width += dx + 3;
        else
          pos.X -= dx + 3;
      }
      if (_disconnected)
      {
        if (IsOut)
          size.Width += 3;
        else
          pos.X -= 3;
      }
    }

    public void NotifyStateUpdated()
    {
      if (MemoryBlock != null)
        StateUpdated(MemoryBlock.Data);
    }

    protected virtual void StateUpdated(byte[] data)
    {
      // Slow logic ignores BufferType, word and mask. Bool packs 8 per byte (address 11 reads byte
      // 1, bit 3), dp packs 2-bit values four per byte (address 5 reads byte 1, bits 2–3), and
      // float takes 4 bytes at SLAddress*4.
      if (IsSlowLogic)
      {
        switch (SignalType)
        {
            case SchemeSignalType.@bool:
            State = ((data[SLAddress/8] & (1 << (SLAddress%8)))) != 0 ? 1 : 0;
            break;
          case SchemeSignalType.dp:
            State = (data[SLAddress/4] >> ((SLAddress%4)*2)) & 0x03;
            break;
          case SchemeSignalType.@float:
            State = BitConverter.ToSingle(data, SLAddress* 4);
            break;
        }
      }
      else if (data.Any())
      {
      // With empty data State keeps its value, but the change is still raised below.
      switch (BufferType)
      {
        case "ESwitchBuffer":
          // Two entries per byte, chosen by SLAddress%2; State is 1 when the entry equals the
          // switch position, compared as single-bit masks (entry 2 with position 2 gives 4 == 4).
          var bd = Utility.SplitByte(data[SLAddress/2]);
          var eSwitchStateMask = 1 << _indexSwitchPosition;

          State = (1 << bd[SLAddress % 2] == eSwitchStateMask) ? 1 : 0;
          break;
        case "LcdESwitchBuffer":
          // IND mode depends on the first block of the e-switch key list. In IND mode four
          // addresses share a byte and each address pair shares one entry, the even address
          // reading it with bit 0 flipped: address 6 reads byte 1, entry 1, XOR 1.
          var isIND = MainViewModel.T200Static.Config.BlockList.ESwitchKeyBlockList.FirstOrDefault()?.LzgBlock 
              is LzgESwitchKeyBlock keyBlock && keyBlock.IsINDBlock;
          if (isIND)
          {
            var bda = Utility.SplitByte(data[SLAddress / 4]);
            var indByteIndex = (SLAddress % 4) / 2;
            State = SLAddress % 2 == 0 ? (byte)(bda[indByteIndex] ^ 1) : bda[indByteIndex];
          }
          else
          {
            // Without IND there are two addresses per byte, and the entry is taken as is.
            var bdb = Utility.SplitByte(data[SLAddress / 2]);
            State = bdb[SLAddress % 2];
          }
          break;
        case "DPU_StateAkBuffer":
          var state = data[0];
          State = ((state & _bitMask) > 0) ? 1 : 0;
          break;
        case "DPU_RemoteControlBuffer":
          // The word is read at byte offset _word*2 for both widths; the scheme's bitness picks 16
          // or 32 bits.
          State = ((_bitness == 16 ? BitConverter.ToUInt16(data, _word * 2) & _bitMask : BitConverter.ToUInt32(data, _word * 2) & _bitMask) > 0)? 1:0;
					break;
				case "DPU_StateFlagBuffer":
				case "DPU_StateFlagBufferTwo":
					// Flags come from byte 0, or, for the Two variant, from the upper 8 bits of
					// the first 16-bit value. In HFTK mode masks above 16 shift left by 2, so 32
					// becomes 128.
					var flags = (int)data[0];
					if(BufferType == "DPU_StateFlagBufferTwo") flags = BitConverter.ToUInt16(data, 0) >> 8;
					var mask = IsHFTK && _bitMask > 16 ? _bitMask << 2 : _bitMask;
					State = (mask & flags) > 0 ? 1 : 0;
					break;
				case "DPU_MeasureIndicationBuffer":
					var measureFlag = BitConverter.ToUInt16(data, 0);
					State = (_bitMask & measureFlag) > 0 ? 1: 0;
					break;
				case "DPU_StateLogicBuffer":
					var state32 = (int)BitConverter.ToUInt32(data, 0);
					// This is equality with the whole 32-bit value, not a bit test.
					State = _bitMask == state32 ? 1 : 0;
					break;
				case "DPU_LogicBuffer":
				case "DPU_ReceiverSignalLogicBuffer":
				case "DPU_TransmitterSignalLogicBuffer":
				case "DPU_ReceiverDigSignalLogicBuffer":
				case "DPU_TransmitterDigSignalLogicBuffer":
					// Without HF, byte 0 is a 1-based number whose bit (mod 16) must equal the
					// mask, so 3 matches mask 4. With HF, byte 0 must equal the mask.
					if(!IsHF)
					{
						var index = data[0] - 1;
						State = _bitMask == (uint)(1 << (index % 16)) ? 1 : 0;
					}
					else
						State = _bitMask == data[0] ? 1 : 0;
          break;
        case "BlockStateDiagBuffer":
          var blocksCount = MainViewModel.T200Static.Config.BlockList.GetBlocksOrderedByErrorBuffer().Count;
          // Bit numbers below the block count are read directly, and higher ones move up by 48 -
          // blocksCount: with 40 blocks, bit 45 reads bit 53. This case reads MemoryBlock, not
          // data, so the bytes skipped by derived classes don't apply.
          var index2 = _bitNumber < blocksCount ? 0 : 1;
          var index3 = (_bitNumber) + 48 * index2 - blocksCount * (index2);
          State = (MemoryBlock.GetBitValue(index3)) ? 1 : 0;
          break;
        case "BlockExtStateBuffer":
          // Too-short data returns before OnPropertyChanged, so State and listeners are left
          // untouched; word 3 needs 8 bytes.
          if (data.Length < (_word + 1) * 2) return;
          State = ((BitConverter.ToUInt16(data, _word * 2) & _bitMask) > 0) ? 1 : 0;
          break; 
        default:
          // The word is bitness/8 bytes long. A 32-bit word 3 reads offset 12 and needs 16 bytes,
          // or the method returns without notifying.
          var bytesInWord = _bitness / 8;
          if (data.Length < (_word + 1) * bytesInWord) return;
          State = ((_bitness == 16 ? BitConverter.ToUInt16(data, _word * bytesInWord) & _bitMask : BitConverter.ToUInt32(data, _word * bytesInWord) & _bitMask) > 0) ? 1 : 0;
          break;
      }
      }
      OnPropertyChanged(() => State);
    }
    
  }


  class RecieverSignalBlockViewModel : BlockConnectorViewModel, IActiveElement
  {
    public RecieverSignalBlockViewModel(LogicScheme scheme, LogicSchemeElement element)
      : base(scheme, element)
    {

    }
    /// <summary>
    /// Passes the block's bytes after the first 10. Being declared new, it hides rather than
    /// overrides: through a BlockConnectorViewModel reference the base method runs with the full
    /// buffer.
    /// </summary>
    public new void NotifyStateUpdated()
    {
      var newdata = MemoryBlock.Data.Skip(10).ToArray();
      StateUpdated(newdata);
    }
  }

  class TransmitterStateBlockViewModel : BlockConnectorViewModel, IActiveElement
  {
    public TransmitterStateBlockViewModel(LogicScheme scheme, LogicSchemeElement element)
      : base(scheme, element)
    {

    }
    public new void NotifyStateUpdated()
    {
      // Skips the first 20 bytes; the same hiding rule applies.
      var newdata = MemoryBlock.Data.Skip(20).ToArray();
      StateUpdated(newdata);
    }
  }

  class RecieverStateBlockViewModel : BlockConnectorViewModel, IActiveElement
  {
    public RecieverStateBlockViewModel(LogicScheme scheme, LogicSchemeElement element)
      : base(scheme, element)
    {

    }
    public new void NotifyStateUpdated()
    {
      // Skips the first 24 bytes; the same hiding rule applies.
      var newdata = MemoryBlock.Data.Skip(24).ToArray();
      StateUpdated(newdata);
    }
  }

  class TransmitterDigitalViewModel : BlockConnectorViewModel, IActiveElement
  {
    public TransmitterDigitalViewModel(LogicScheme scheme, LogicSchemeElement element)
      : base(scheme, element)
    {

    }
    public new void NotifyStateUpdated()
    {
      // Skips the first 66 bytes; the same hiding rule applies.
      var newdata = MemoryBlock.Data.Skip(66).ToArray();
      StateUpdated(newdata);
    }
  }

  class RecieverDigitalViewModel : BlockConnectorViewModel, IActiveElement
  {
    public RecieverDigitalViewModel(LogicScheme scheme, LogicSchemeElement element)
      : base(scheme, element)
    {

    }
    public new void NotifyStateUpdated()
    {
      // Skips the first 76 bytes; the same hiding rule applies.
      var newdata = MemoryBlock.Data.Skip(76).ToArray();
      StateUpdated(newdata);
    }
  }

  /// <summary>
  /// Оборачиваем весь байт-буфер ключей ЕК в приемник
  /// </summary>
  class ESwitchKeysViewModel : BlockConnectorViewModel, IActiveElement
  {
    private LogicSchemeElement _element;

    public ESwitchKeysViewModel(LogicScheme scheme, LogicSchemeElement element)
      : base(scheme, element)
    {
      _element = element;
    }

    public new void NotifyStateUpdated()
    {
      // The buffer is passed unchanged; the hiding rule above still applies.
      var newdata = MemoryBlock.Data;
      StateUpdated(newdata);
    }
  }

  /// <summary>
  /// Оборачиваем весь байт-буфер ключей индикаторной ЕК в приемник
  /// </summary>
  class LcdESwitchKeysViewModel : BlockConnectorViewModel, IActiveElement
  {
    private LogicSchemeElement _element;

    public LcdESwitchKeysViewModel(LogicScheme scheme, LogicSchemeElement element)
      : base(scheme, element)
    {
      _element = element;
    }

    public new void NotifyStateUpdated()
    {
      var newdata = MemoryBlock.Data;
      StateUpdated(newdata);
    }
  }
}
