namespace Arm4.View
{
    /// <summary>
    /// A setting row shown with a check box in the value column (ValueColumn picks the cell template by it).
    /// </summary>
    public interface ICheckboxSetting
    {
    }

    /// <summary>
    /// A setting row shown with radio buttons in the value column.
    /// </summary>
    public interface IRadioButtonSetting
    {
    }

    /// <summary>
    /// A setting row that tells which of its value columns differ from the stored values.
    /// </summary>
    interface IChangedSetting
    {
        bool GetChanged(int index);
    }
}
