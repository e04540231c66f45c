using System;
using System.Collections.Generic;

namespace Melrevio.Common
{
  /// <summary>
  /// Comments for section name
  /// </summary>
  [Serializable()]
  public struct IniComments
  {
    /// <summary>
    /// Comments that was written before section name ( than exists )
    /// </summary>
    public List<String> Before;
    
    /// <summary>
    /// Comment that was written on the right side
    /// </summary>
    public String RightSide;
  }
}
