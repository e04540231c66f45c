/*
 * Validates text values by parsing each string as a double or float and checking its range. On
 * unparsable or out-of-range input, each method shows an error message and returns false so the
 * caller can refuse the value.
 */
using Melrevio.Common;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Views
{
  public static class CalcMeasCheckers
  {
    public static bool CheckSmoothCoef(string val)
    {
      double d_value;

      // Text that fails to parse is rejected the same way as a negative number.
      if (!Utils.DataParser.TryParseDouble(val, out d_value) || d_value < 0)
      {
        Common.Common.ShowError(
          string.Format(Resources.ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Value_Is_Out_Of_Range, 0, 1));
        return false;
      }
      return true;
    }

    public static bool CheckSmoothCoef4503(string val)
    {
      double d_value;

      // Accepts the closed range 0 to 1, so 0 and 1 pass while 1.01 or -0.1 fail.
      if (!Utils.DataParser.TryParseDouble(val, out d_value) || d_value < 0 || d_value > 1)
      {
        Common.Common.ShowError(
          string.Format(Resources.ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Value_Is_Out_Of_Range, 0, 1));
        return false;
      }
      return true;
    }

    public static bool CheckMaxValue(string val)
    {
      float f_value;

      // Parsed as a float rather than a double; zero passes because only negatives fail.
      if (!Utils.DataParser.TryParseFloat(val, out f_value) || f_value < 0)
      {
        Common.Common.ShowError(Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_The_maximum_value_should_be_non_negative_floating_point_number);
        return false;
      }
      return true;
    }

    public static bool CheckDeadBand(string val)
    {
      double d_value;

      // Both ends are inclusive, so 0 and 100 pass and 100.5 fails.
      if (!Utils.DataParser.TryParseDouble(val, out d_value) || d_value < 0 || d_value > 100)
      {
        Common.Common.ShowError(Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Percentage_Deadband_Value_should_be_non_negative_floating_point_number);
        return false;
      }
      return true;
    }

    public static bool CheckDeadBandAbsolute(string val)
    {
      float f_value;

      // Zero passes here too, because only negative or unparsable text is rejected.
      if (!Utils.DataParser.TryParseFloat(val, out f_value) || f_value < 0)
      {
        Common.Common.ShowError(Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Deadband_Value_must_be_positive_number);
        return false;
      }
      return true;
    }
  }
}
