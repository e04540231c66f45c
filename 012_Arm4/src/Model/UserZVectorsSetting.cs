/*
 * Keeps an ordered list of settings, each pairing a UIndex, an IIndex and a display color,
 * addressed by position in the list. Every method that takes a position checks its bounds and does
 * nothing when it is out of range. GetColor returns Transparent in that case. Add appends at the
 * end without checking for duplicates.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Arm4.Model
{
    public class UserZVectorsSetting
    {
        public Color GetColor(int index)
            => index >= 0 && Items.Count > index ? Items[index].Color : Colors.Transparent;

        public void SetColor(int index, Color color)
        {
            if (index >= 0 && index < Items.Count)
                Items[index].Color = color;
        }

        public void Add(int uIndex, int iIndex, Color color) 
            => Items.Add(new UserZSetting { UIndex = uIndex, IIndex = iIndex, Color = color });

        /// <summary>
        /// Removing shifts every later item down by one, so positions that callers hold beyond this
        /// index then refer to different items.
        /// </summary>
        public void Remove(int index)
        {
            if (index >= 0 && index < Items.Count)
                Items.RemoveAt(index);
        }

        public void SetIIndex(int index, int iIndex)
        {
            if (index >= 0 && index < Items.Count)
                Items[index].IIndex = iIndex;
        }

        public void SetUIndex(int index, int uIndex)
        {
            if (index >= 0 && index < Items.Count)
                Items[index].UIndex = uIndex;
        }

        public List<UserZSetting> Items = new List<UserZSetting>();
    }

    public class UserZSetting
    {
        public int UIndex;
        public int IIndex;
        public Color Color;
    }
}
