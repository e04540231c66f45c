namespace Melrevio.CZGForms
{
    /// <summary>
    /// Строка грида блоков режима управления (DataBoundItem); оформление её ячеек задаётся
    /// действиями BlocksView2.columnCellStyle по столбцам.
    /// </summary>
    public class CommonBlockViewItem2
    {
    }
}
