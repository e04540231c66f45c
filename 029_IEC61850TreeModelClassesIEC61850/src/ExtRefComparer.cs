using System.Collections.Generic;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class ExtRefComparer : IEqualityComparer<ExtRef>
    {
        /// <summary>
        /// Two nulls are equal. A null paired with a non-null is unequal. Otherwise the element's
        /// own Equals decides.
        /// </summary>
        public bool Equals(ExtRef val1, ExtRef val2)

        {
            if (val1 != null)
                return val1.Equals(val2);
            return val2 == null;
        }


        /// <summary>
        /// The hash comes from the reference path, built from fields Equals compares, so equal
        /// elements hash alike. A null argument throws.
        /// </summary>
        public int GetHashCode(ExtRef extRef)
        {
            return extRef.ExtRefPath.GetHashCode();
        }



    }
}
