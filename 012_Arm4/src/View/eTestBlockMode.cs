namespace Arm4.View
{
    /// <summary>
    /// Word in the terminal's BlockTest memory block: LED diagnostics write 1 (LedDiagnosticsViewModel),
    /// the relay outputs test writes 2 (TestRelayViewModel.OnTestMode), 0 ends a test.
    /// </summary>
    public enum eTestBlockMode
    {
        eTestLEDTurn = 1,
        eTestRelOutsTurn = 2
    }
}
