/*
 * Setting exposing its combo box choices as a non-generic IEnumerable.
 */
using System.Collections.Generic;

namespace Arm4.View
{
    internal interface IComboboxSetting
    {
        System.Collections.IEnumerable Values { get; }

    }
}
