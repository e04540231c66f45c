/*
 * Scheme element bound to a variable. When a variable is bound, it exposes exactly one visible
 * float output named after that variable; otherwise it has no outputs. Load reads the stored index
 * into VariableIndex only, and Save writes the bound Variable's index, or -1 when unbound. While
 * unbound, Draw shows an OV placeholder.
 */
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;

namespace LogicEditor.Graph.LogicElements.OperationalControl
{
  /// <summary>
  /// Элемент переменной в схеме оперативного управления
  /// </summary>
  public class OpVariableElement : OcsLogicalElement
  {
    public int VariableIndex { get; set; }

    /// <summary>
    /// Always true; the setter ignores any assigned value.
    /// </summary>
    public override bool IgnoreAddressWhenEmulate
    {
      get { return true; }
      set { }
    }

    #region Item

    private VariableOcsItem _variable;
    public VariableOcsItem Variable
    {
      get { return _variable; }
      set { _variable = value; }
    }

    #endregion

    public OpVariableElement(Point location, Size boxsize)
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
      var copiedElement = new OpVariableElement(Point.Empty, Size.Empty);

      CopyPropertiesTo(copiedElement);

      copiedElement.ReceptionChainElement = ReceptionChainElement;
      copiedElement.Word = Word;
      copiedElement.RecChainStructString = RecChainStructString;
      if (!string.IsNullOrEmpty(RecChainStructString))
        copiedElement.RecChainStruct = ParseRecChainStruct(RecChainStructString);

      // The copy is bound to the same Variable as the original.
      copiedElement.Variable = Variable;

      return copiedElement;
    }

    public override void Draw(Rectangle rectangle)
    {
      if (Canvas == null)
        return;

      // While no variable is bound, draws the placeholder text OV centred in the scaled border
      // before the base drawing.
      if (_variable == null)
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
          var sf = Canvas.MeasureString(@"OV", f);
          Canvas.DrawString(@"OV", f, Pen.Brush, x + (width - sf.Width)/2, y + (height - sf.Height)/2);
        }
      }

      base.Draw(rectangle);
    }

    public override void Load(XmlNode xmlNode)
    {
      base.Load(xmlNode);

      // An attribute that is absent or not an integer yields -1.
      VariableIndex = LogicPersistingHelper.ReadAttribute(xmlNode, "Variable").AsInt32(-1);
    }

    public override XElement Save(XElement parentElement)
    {
      var element = base.Save(parentElement);

      element.SetAttributeValue("Variable", Variable?.Index ?? -1);

      return element;
    }

    public override bool UpdateElement()
    {
      bool updated = false;
      // With no variable bound, all outputs are removed; the method returns true only if one
      // existed.
      if (Variable == null)
      {
        while (Outputs.Any())
        {
          RemoveOutput(Outputs.Last());
          updated = true;
        }

        return updated;
      }

      // Exactly one output is kept whatever the starting count; e.g. 3 outputs lose two, and 0
      // outputs gain one.
      while (Outputs.Count > 1)
      {
        RemoveOutput(Outputs.Last());
        updated = true;
      }
      while (Outputs.Count < 1)
      {
        InsertOutput(Outputs.Count, false);
        updated = true;
      }
      
      Outputs[0].InOutName = Variable.Name;
      Outputs[0].NotUsedInCompile = false;
      Outputs[0].Visible = true;
      // Unlike the matrix and key elements, this single output is explicitly typed float.
      Outputs[0].SignalType = SchemeSignalType.@float;

      // Connectors are relaid and the height is refitted; the returned flag reflects only count
      // changes.
      RelocateConnectors();
      AutoResizeHeight();

      return updated;
    }
  }
}
