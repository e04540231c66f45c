/*
 * Turns raw bytes read from device memory into display text. GetParser picks one of four
 * formatting functions by MemDataMode and returns null for any other mode. Each function has the
 * same signature (byte list, start address) that MemMapInfo wraps in a Parser delegate.
 */
namespace Melrevio.ARMLib.MemoryMap
{
  using System;
  using System.Collections.Generic;
  using Melrevio.UUtils;

  /// <summary>
  /// Конвертер байт данных из памяти прибора в строковое представление.
  /// </summary>
  public class MemMapDataConverter
  {
    /// <summary>
    /// Автоматический подбор конвертера
    /// </summary>
    /// <param name="mode">The mode.</param>
    /// <returns></returns>
    public static Parser GetParser(MemDataMode mode)
    {
      switch (mode)
      {
        case MemDataMode.Word:
          return WordParser;
        case MemDataMode.DoubleDirect:
          return DoubleDirectParser;
        case MemDataMode.DoubleInverse:
          return DoubleInverseParser;
        case MemDataMode.FloatDirect:
          return FloatDirectParser;
      }
      return null;
    }

    /// <summary>
    /// Конвертация для слов.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="address">адрес</param>
    /// <returns></returns>
    public static string WordParser(List<byte> data, int address)
    {
      // The address counts in 16-bit words. The grid starts at the address rounded down to a
      // multiple of 16 and ends at the next multiple of 16 after address plus word count. Example:
      // address 19 with 4 bytes gives 2 words, beginAddr 16 and endAddr 32, one row in which cells
      // 19 and 20 hold data.
      int wordCount = data.Count / 2, beginAddr = (address / 16) * 16;
      int endAddr = ((address + wordCount) / 16 + 1) * 16;
      List<int> words = new List<int>();
      int i = 0;
      for (int j = 0; j < endAddr - beginAddr; j++)
      {
        if (((beginAddr + j) >= address) && ((beginAddr + j) < (address + wordCount)))
        {
          words.Add(Utils.ByteArrayToUShort(data, i));
          i += 2;
        }
        else
        {
          // -1 marks a cell outside the requested range and is printed as a blank cell below.
          words.Add(-1);
        }
      }

      // Header row of column labels 0 to F. Each label and each cell is six characters wide, so
      // the columns line up.
      string tmp = "______|";
      for (int j = 0; j < 16; j++)
      {
        tmp += $@"__{j:X}__|";
      }

      for (int j = 0; j < words.Count; j++)
      {
        if (j % 16 == 0)
        {
          tmp = tmp + Environment.NewLine + $@"{beginAddr:X6}|";
          beginAddr += 16;
        }

        tmp += words[j] < 0 ? "_____|" : $@"_{words[j]:X4}|";
      }

      return tmp;
    }

    /// <summary>
    /// Конвертация для прямой HEX-ковертации
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="address">адрес</param>
    /// <returns></returns>
    public static string DoubleDirectParser(List<byte> data, int address)
    {
      string tmp = string.Empty;
      // Bytes beyond the last full 8-byte group are ignored.
      int dblCount = data.Count / 8;
      string formatSpecifier = "F3";
      string str;
      for (int i = 0; i < dblCount; i++)
      {
        double dbl = Utils.ByteArrayToDouble(data, i * 8);
        str = dbl.ToString(formatSpecifier);
        // Values use the current culture's decimal separator and are padded to 15 characters. A
        // line break follows every fourth value, at i = 3, 7, 11 and so on.
        str = str.PadLeft(15, ' ');
        tmp += str;
        if (i > 0 && (i + 1) % 4 == 0)
        {
          tmp += Environment.NewLine;
        }
      }

      return tmp;
    }

    /// <summary>
    /// Конвертация для обратной HEX-ковертации
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="address">адрес</param>
    /// <returns></returns>
    public static string DoubleInverseParser(List<byte> data, int address)
    {
      string tmp = string.Empty;
      int dblCount = data.Count / 8;
      string formatSpecifier = "F3";
      string str;
      byte[] bytes = new byte[8];
      for (int i = 0; i < dblCount; i++)
      {
        int start = i * 8;
        // Swaps the two bytes of each 16-bit pair before conversion, so b0 b1 … b6 b7 becomes b1
        // b0 b3 b2 b5 b4 b7 b6. The buffer is reused and fully overwritten for each value.
        for (int j = start; j < start + 8; j += 2)
        {
          bytes[j - start] = data[j + 1];
          bytes[j - start + 1] = data[j];
        }

        double dbl = Utils.ByteArrayToDouble(bytes);
        str = dbl.ToString(formatSpecifier);
        str = str.PadLeft(15, ' ');
        tmp += str;
        if (i > 0 && (i + 1) % 4 == 0)
        {
          tmp += Environment.NewLine;
        }
      }

      return tmp;
    }

    /// <summary>
    /// Конвертация для чисел float с прямым порядком байт
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="address">адрес</param>
    /// <returns></returns>
    public static string FloatDirectParser(List<byte> data, int address)
    {
      string tmp = string.Empty;
      int fltCount = data.Count / 4;
      string formatSpecifier = "F3";
      string str;
      byte[] bytes = data.ToArray();
      for (int i = 0; i < fltCount; i++)
      {
        // BitConverter reads the four bytes in the host's byte order. The float is widened to
        // double only for formatting.
        double dbl = BitConverter.ToSingle(bytes, i * 4);
        str = dbl.ToString(formatSpecifier);
        str = str.PadLeft(15, ' ');
        tmp += str;
        if (i > 0 && (i + 1) % 4 == 0)
        {
          tmp += Environment.NewLine;
        }
      }

      return tmp;
    }
  }
}
