namespace LogicEditor.Graph.LogicElements
{
  public enum CalcBlockAssignment
  {
    /// <summary>
    /// -1 marks no assignment, keeping 0 for SettlementCycle.
    /// </summary>
    None = -1,
    SettlementCycle = 0,
    PM_CBM_Q_H = 1, // named by 031's LogicViewCP
  }
}
