/*
 * Abstract base for a resolver: subclasses supply a Description text and a Resolve action that is
 * applied to a given ICzgConfig.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CzgVerification
{
    public abstract class CzgConfigVerificationErrorResolver
    {
        public abstract string Description { get; }

        public abstract void Resolve(ICzgConfig czgConfig);
    }
}
