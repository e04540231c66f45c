using System.Windows.Forms;

namespace Melrevio.Common
{
  /// <summary>
  /// Класс для выделения ключей-акселераторов.
  /// </summary>
  public class AcceleratorKey
  {
    private Keys key_ = Keys.None;

    public AcceleratorKey()
    {
    }

    public AcceleratorKey(Keys key)
    {
      key_ = key;
    }

    /// <summary>
    /// Используемая клавиша
    /// </summary>
    public Keys Key
    {
      get { return key_; }
      set { key_ = value; }
    }

    public override int GetHashCode()
    {
      // This uses the usual 17/23 combination. For example, a key value of 5 gives 17*23+5 = 396.
      var hash = 17;
      hash = hash * 23 + Key.GetHashCode();
      return hash;
    }

    public override bool Equals(object obj)
    {
      // The result depends on the other object being an accelerator key holding the same
      // key.
      if (obj is AcceleratorKey && ((AcceleratorKey)obj).key_ == key_)
        return true;
      return false;
    }
  }
}
