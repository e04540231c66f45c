/*
 * Walks up an ICZGOwner chain through Owner, starting with the object itself, and returns the
 * first link of the requested type, or default if null ends the chain; a cyclic chain never ends.
 */
namespace Melrevio.CZGLib {

    public static class OwnerHelper {
        
        public static TOwner GetOwner<TOwner>(this ICZGOwner self) where TOwner : ICZGOwner {
            for (var owner = self; owner != null; owner = owner.Owner) {
                if (owner is TOwner) {
                    return (TOwner)owner;
                }
            }

            return default(TOwner);
        }

        public static bool TryGetOwner<T>(this ICZGOwner self, out T owner)
            where T : ICZGOwner {
            owner = GetOwner<T>(self);
            return owner != null;
        }

    }
}
