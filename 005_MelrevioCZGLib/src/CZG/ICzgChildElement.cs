/*
 * Child element exposing its index and parent; the out modifier makes TParent covariant.
 */
#region using

using System;

#endregion

namespace Melrevio.CZGLib.CZG {
    public interface ICzgChildElement<out TParent> where TParent : CZGObject {
        int Index { get; }

        TParent Parent { get; }
    }
}
