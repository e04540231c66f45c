/*
 * Scheme element bound to a virtual key. UpdateElement removes every output when no key is bound.
 * Otherwise it keeps one hidden, compile-excluded output named after the key, plus one visible
 * output per key output. Load reads only the stored index into VKeyIndex, and Save writes the
 * bound VKey's index, or -1 when none is bound. While unbound, Draw shows a VKey placeholder.
 */
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;

namespace LogicEditor.Graph.LogicElements.OperationalControl
{
  /// <summary>
  /// Элемент виртуальной кнопки в схеме оперативного управления
  /// </summary>
  public class OpVKeyElement : OcsLogicalElement
  {
    public int VKeyIndex { get; set; }

    /// <summary>
    /// Always true; the setter ignores any assigned value.
    /// </summary>
    public override bool IgnoreAddressWhenEmulate
    {
      get { return true; }
      set { }
    }

    #region Item

    private VirtualKeyOcsItem _vKey;
    public VirtualKeyOcsItem VKey
    {
      get { return _vKey; }
      set { _vKey = value; }
    }

    #endregion

    public OpVKeyElement(Point location, Size boxsize)
      : base(location, boxsize)
    {
      ElementType = ElementType.OperationalControl;
      ReceptionChainElement = ReceptionChainElementType.OpCtrlVirtualKey;
    }

    /// <summary>
    /// Создает копию элемента
    /// </summary>
    public override LogicSchemeObject Copy()
    {
      var copiedElement = new OpVKeyElement(Point.Empty, Size.Empty);

      CopyPropertiesTo(copiedElement);

      copiedElement.ReceptionChainElement = ReceptionChainElement;
      copiedElement.Word = Word;
      copiedElement.RecChainStructString = RecChainStructString;
      if (!string.IsNullOrEmpty(RecChainStructString))
        copiedElement.RecChainStruct = ParseRecChainStruct(RecChainStructString);

      // The copy is bound to the same VKey as the original.
      copiedElement.VKey = VKey;

      return copiedElement;
    }

    public override void Draw(Rectangle rectangle)
    {
      if (Canvas == null)
        return;

      // While no key is bound, draws the placeholder text VKey centred in the scaled border before
      // the base drawing.
      if (_vKey == null)
      {
        // Получить абсолютное положение элемента
        var loc = Border.GetAbsoluteLocation();
        int x = loc.X;
        int y = loc.Y;

        // В случае 1 сегмента, ширина/высота может быть меньше нуля!!
        int width = (int) System.Math.Round(Border.Width*ScaleX);
        int height = (int) System.Math.Round(Border.Height*ScaleY);

        using (Font f = new Font(Font.Name, 10.0f, Font.Style, Font.Unit))
        {
          var sf = Canvas.MeasureString(@"VKey", f);
          Canvas.DrawString(@"VKey", f, Pen.Brush, x + (width - sf.Width)/2, y + (height - sf.Height)/2);
        }
      }

      base.Draw(rectangle);
    }

    public override void Load(XmlNode xmlNode)
    {
      base.Load(xmlNode);

      // An attribute that is absent or not an integer yields -1.
      VKeyIndex = LogicPersistingHelper.ReadAttribute(xmlNode, "VKey").AsInt32(-1);
    }

    public override XElement Save(XElement parentElement)
    {
      var element = base.Save(parentElement);

      element.SetAttributeValue("VKey", VKey?.Index ?? -1);

      return element;
    }

    public override bool UpdateElement()
    {
      bool updated = false;
      // With no key bound, all outputs are removed; the method returns true only if one existed.
      if (VKey == null)
      {
        while (Outputs.Any())
        {
          RemoveOutput(Outputs.Last());
          updated = true;
        }

        return updated;
      }

      // Outputs are trimmed or padded to OutputsCnt + 1; e.g. a key with 2 outputs gives 3, with
      // index 0 holding the key name.
      while (Outputs.Count > VKey.OutputsCnt + 1)
      {
        RemoveOutput(Outputs.Last());
        updated = true;
      }
      while (Outputs.Count < VKey.OutputsCnt + 1)
      {
        InsertOutput(Outputs.Count, false);
        updated = true;
      }

      // Output 0 only carries the key's name, so it is hidden and excluded from compilation.
      Outputs[0].NotUsedInCompile = true;
      Outputs[0].Visible = false;
      Outputs[0].InOutName = VKey.Name;

      for (int i = 0; i < VKey.OutputsCnt; i++)
      {
        Outputs[i + 1].InOutName = VKey.Outputs[i].Name;
        Outputs[i + 1].NotUsedInCompile = false;
        Outputs[i + 1].Visible = true;
      }
      
      // Connectors are relaid and the height is refitted; the returned flag reflects only count
      // changes.
      RelocateConnectors();
      AutoResizeHeight();

      return updated;
    }
  }
}
