/*
 * Scheme element bound to a matrix and one of its rows. UpdateElement reshapes the outputs into
 * two hidden, compile-excluded entries that carry the matrix and row names, followed by one
 * visible output per matrix column. Load fills only MatrixIndex and RowIndex, not Matrix or Row.
 * Save writes the indices of the bound Matrix and Row objects, or -1 when unbound. While unbound,
 * Draw shows an OMS placeholder.
 */
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;

namespace LogicEditor.Graph.LogicElements.OperationalControl
{
  /// <summary>
  /// Элемент матрицы в схеме оперативного управления
  /// </summary>
  public class OpMatrixElement : OcsLogicalElement
  {
    public int MatrixIndex { get; set; }
    public int RowIndex { get; set; }

    /// <summary>
    /// Always true; the setter ignores any assigned value.
    /// </summary>
    public override bool IgnoreAddressWhenEmulate
    {
      get { return true; }
      set { }
    }

    #region Item

    private MatrixOcsItem _matrix;
    private OcsMatrixRowItem _row;

    public MatrixOcsItem Matrix
    {
      get { return _matrix; }
      set
      {
        _matrix = value;
        // Clearing the matrix also clears the row, so a row never stays bound without its matrix.
        if (_matrix == null) Row = null;
      }
    }

    public OcsMatrixRowItem Row
    {
      get { return _row; }
      // A row is kept only if it is in the current matrix's Rows; otherwise, or with no matrix,
      // Row becomes null, so set Matrix before Row.
      set { _row = _matrix != null && _matrix.Rows.Contains(value) ? value : null; }
    }

    #endregion

    public OpMatrixElement(Point location, Size boxsize)
      : base(location, boxsize)
    {
      ElementType = ElementType.OperationalControl;
      ReceptionChainElement = ReceptionChainElementType.OpCtrlMatrix;
    }

    /// <summary>
    /// Создает копию элемента
    /// </summary>
    public override LogicSchemeObject Copy()
    {
      var copiedElement = new OpMatrixElement(Point.Empty, Size.Empty);

      CopyPropertiesTo(copiedElement);

      copiedElement.ReceptionChainElement = ReceptionChainElement;
      copiedElement.Word = Word;
      copiedElement.RecChainStructString = RecChainStructString;
      if (!string.IsNullOrEmpty(RecChainStructString))
        copiedElement.RecChainStruct = ParseRecChainStruct(RecChainStructString);

      // Matrix must be assigned before Row, because the Row setter checks membership in the matrix
      // and would otherwise drop the row.
      copiedElement.Matrix = Matrix;
      copiedElement.Row = Row;

      return copiedElement;
    }

    public override void Draw(Rectangle rectangle)
    {
      if (Canvas == null)
        return;

      // While unbound, draws the placeholder text OMS centred in the scaled border, then the base
      // drawing follows.
      if (_matrix == null || _row == null)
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
          var sf = Canvas.MeasureString(@"OMS", f);
          Canvas.DrawString(@"OMS", f, Pen.Brush, x + (width - sf.Width)/2, y + (height - sf.Height)/2);
        }
      }

      base.Draw(rectangle);
    }

    public override void Load(XmlNode xmlNode)
    {
      base.Load(xmlNode);

      // An attribute that is absent or not an integer yields the default of -1.
      MatrixIndex = LogicPersistingHelper.ReadAttribute(xmlNode, "Matrix").AsInt32(-1);
      RowIndex = LogicPersistingHelper.ReadAttribute(xmlNode, "Row").AsInt32(-1);
    }

    public override XElement Save(XElement parentElement)
    {
      var element = base.Save(parentElement);

      element.SetAttributeValue("Matrix", Matrix?.Index ?? -1);
      element.SetAttributeValue("Row", Row?.Index ?? -1);

      return element;
    }

    public override bool UpdateElement()
    {
      bool updated = false;
      // With no matrix, or a row no longer in it, the row is dropped and every output removed; the
      // method returns true only if some output was removed.
      if (Matrix == null || !Matrix.Rows.Contains(Row))
      {
        Row = null;

        while (Outputs.Any())
        {
          RemoveOutput(Outputs.Last());
          updated = true;
        }

        return updated;
      }

      // Outputs are trimmed or padded to ColumnCnt + 2; e.g. 3 columns give 5 outputs, with
      // indices 0–1 for the names and 2–4 for the columns.
      while (Outputs.Count > Matrix.ColumnCnt + 2)
      {
        RemoveOutput(Outputs.Last());
        updated = true;
      }
      while (Outputs.Count < Matrix.ColumnCnt + 2)
      {
        InsertOutput(Outputs.Count, false);
        updated = true;
      }

      // The first two outputs only hold the matrix and row names, so they are hidden and excluded
      // from compilation.
      Outputs[0].NotUsedInCompile = Outputs[1].NotUsedInCompile = true;
      Outputs[0].Visible = Outputs[1].Visible = false;

      Outputs[0].InOutName = Matrix.Name;
      Outputs[1].InOutName = Row?.Name ?? string.Empty;

      for (int i = 0; i < Matrix.ColumnCnt; i++)
      {
        Outputs[i + 2].InOutName = Matrix.ColumnNames[i].Name;
        Outputs[i + 2].NotUsedInCompile = false;
        Outputs[i + 2].Visible = true;
      }

      // Connectors are relaid and the height is refitted after any change; the returned flag
      // reports only changes in count, not renames.
      RelocateConnectors();
      AutoResizeHeight();

      return updated;
    }
  }
}
