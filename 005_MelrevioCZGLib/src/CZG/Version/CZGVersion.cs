using System;
using System.Globalization;

namespace Melrevio.CZGLib.CZG.Version
{
    [Serializable]
    [System.ComponentModel.ImmutableObject(true)]
    public struct CZGVersion : IComparable<CZGVersion>
    {
        /// <summary>
        /// Строка-признак отсутствия версии, которая соответствует "0.0.0.0"
        /// </summary>
        public static readonly string Null = "0.0.0.0";

        /// <summary>
        /// Parses "major.minor.release.build"; a malformed string gives 0.0.0.0, as the implicit
        /// conversion does.
        /// </summary>
        public CZGVersion(string version)
            : this()
        {
            // Assigning the string to this runs the implicit conversion, which replaces every
            // component at once.
            this = version;
        }

        public CZGVersion(int major, int minor, int release, int build)
            : this()
        {
            Major = major;
            Minor = minor;
            Release = release;
            Build = build;
        }

        public static implicit operator CZGVersion(string strVersion)
        {
            CZGVersion version;
            if (TryParse(strVersion, out version))
                return version;
            else
                return new CZGVersion(0, 0, 0, 0);
        }

        #region Operators
        public static bool operator <(CZGVersion ver1, CZGVersion ver2)
        {
            return Compare(ver1, ver2) < 0;
        }

        public static bool operator >(CZGVersion ver1, CZGVersion ver2)
        {
            return Compare(ver1, ver2) > 0;
        }

        public static bool operator >=(CZGVersion ver1, CZGVersion ver2)
        {
            return Compare(ver1, ver2) >= 0;
        }

        public static bool operator <=(CZGVersion ver1, CZGVersion ver2)
        {
            return Compare(ver1, ver2) <= 0;
        }

        public static bool operator ==(CZGVersion ver1, CZGVersion ver2)
        {
            return Compare(ver1, ver2) == 0;
        }

        public static bool operator !=(CZGVersion ver1, CZGVersion ver2)
        {
            return Compare(ver1, ver2) != 0;
        }
        #endregion

        public static int Compare(CZGVersion ver1, CZGVersion ver2)
        {
            if (ver1.Major != ver2.Major)
                return ver1.Major - ver2.Major;
            
            if (ver1.Minor != ver2.Minor)
                return ver1.Minor - ver2.Minor;

            if (ver1.Release != ver2.Release)
                return ver1.Release - ver2.Release;

            return ver1.Build - ver2.Build;
        }

        public static bool TryParse(string str, out CZGVersion czgVer)
        {
            // Only the number of dot-separated parts is checked before parsing. Null or anything
            // other than four parts returns false with 0.0.0.0. A non-numeric part such as
            // "4.x.0.0" passes the count and makes int.Parse throw FormatException.
            string[] verComponents = new string[0];
            if (null != str)
                verComponents = str.Split(new char[] { '.' });

            if (verComponents.Length != 4)
            {
                czgVer = new CZGVersion(0, 0, 0, 0);
                return false;
            }

            czgVer = new CZGVersion(
                int.Parse(verComponents[0], CultureInfo.InvariantCulture),
                int.Parse(verComponents[1], CultureInfo.InvariantCulture),
                int.Parse(verComponents[2], CultureInfo.InvariantCulture),
                int.Parse(verComponents[3], CultureInfo.InvariantCulture));

            return true;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", Major, Minor, Release, Build);
        }

        public override int GetHashCode()
        {
            return (Major << 24) + (Minor << 16) + (Release << 8) + Build;
        }

        public override bool Equals(object obj)
        {
            if (obj is CZGVersion)
                return ((CZGVersion)obj).GetHashCode() == GetHashCode();

            return false;
        }

        #region IComparable<CZGVersion> Members

        public int CompareTo(CZGVersion other)
        {
            return Compare(this, other);
        }
        #endregion

        public bool IsSeries100()
        {
            return !IsSeries200();
        }

        public bool IsSeries200()
        {
            return this >= (CZGVersion)"4.1.0.0";
        }

        public bool IsSeries300()
        {
            return this >= (CZGVersion)"5.0.0.0";
        }

        /// <summary>
        /// Setters are private; values are set only by the integer constructor, which the string
        /// constructor reaches through the conversion.
        /// </summary>
        public int Minor { get; private set; }
        public int Release { get; private set; }
        public int Build { get; private set; }
        public int Major { get; private set; }

        // named by 031's views (configuration versions the views compare with)
        public static readonly CZGVersion Version_4_1_1_0 = "4.1.1.0";
        /// <summary>
        /// Named thresholds, converted once from string literals when the type is initialized.
        /// </summary>
        public static readonly CZGVersion Version_4_4_0_0 = "4.4.0.0";
        public static readonly CZGVersion Version_4_5_0_3 = "4.5.0.3";
        public static readonly CZGVersion Version_4_5_0_4 = "4.5.0.4";
        public static readonly CZGVersion Version_4_5_0_7 = "4.5.0.7";
    }    
}
