/*
 * Orders block names naturally. The leading non-digit text is compared by current-culture string
 * rules, and only when it ties are the digits after it compared as integers. So "Block9" sorts
 * before "Block10", where plain string order would put "Block10" first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Melrevio.CZGLib.CZG.Blocks
{
  public class BlockNameComparer : Comparer<string>
  {
    /// <summary>
    /// Returns every character before the first digit: "AB12" gives "AB", "12" gives an empty
    /// prefix, and a name with no digits comes back whole.
    /// </summary>
    private static string GetBlockNameStringPrefix(string blockName)
    {
      var chars = blockName.ToCharArray();
      var result = string.Empty;
      foreach (var curChar in chars)
        if ((curChar < '0') || (curChar > '9'))
          result += curChar.ToString();
        else
          break;

      return result;
    }

    /// <summary>
    /// Starts at the first digit and collects every later digit, skipping any letters between them,
    /// so "A1B2" gives 12; a name without digits gives 0.
    /// </summary>
    private static int GetBlockNameNumberSuffix(string blockName)
    {
      var chars = blockName.ToCharArray();
      var firstIndexOfNumberSuffix = 0;
      while (firstIndexOfNumberSuffix < chars.Length)
      {
        if ((chars[firstIndexOfNumberSuffix] >= '0') && (chars[firstIndexOfNumberSuffix] <= '9'))
          break;

        firstIndexOfNumberSuffix++;
      }

      var result = string.Empty;
      for (var i = firstIndexOfNumberSuffix; i < chars.Length; i++)
        if ((chars[i] >= '0') && (chars[i] <= '9'))
          result += chars[i];

      return !string.IsNullOrEmpty(result) ? Convert.ToInt32(result, CultureInfo.CurrentCulture) : 0;
    }

    #region Overrides of Comparer<string>

    public override int Compare(string x, string y)
    {
      var xPrefix = GetBlockNameStringPrefix(x);
      var yPrefix = GetBlockNameStringPrefix(y);
      var compareResult = string.Compare(xPrefix, yPrefix, StringComparison.CurrentCulture);
      if (compareResult != 0)
        return compareResult;

      var xNumberSuffix = GetBlockNameNumberSuffix(x);
      var yNumberSuffix = GetBlockNameNumberSuffix(y);
      // Both suffixes are non-negative, so "Block10" against "Block9" returns 10 - 9 = 1.
      return xNumberSuffix - yNumberSuffix;
    }

    #endregion
  }
}
