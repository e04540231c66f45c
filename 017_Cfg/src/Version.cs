/*
 * Four-part version number, Major.Minor.Release.Build, that can be built from a dotted string and
 * compared component by component. Every comparison operator and CompareTo go through Compare,
 * while Equals goes through GetHashCode.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Cfg
{
	[ImmutableObject(true)]
	[Serializable]
	public struct Version : IComparable<Version>
	{
		public static readonly string Default = "0.0.0.0";
		public int Minor { get; }
		public int Release { get; }
		public int Build { get; }
		public int Major { get; }

		public Version(int major, int minor, int release, int build)
		{
			this = default(Version);
			Major = major;
			Minor = minor;
			Release = release;
			Build = build;
		}

		public static implicit operator Version(string strVersion)
		{
			Version ver;
			return TryParse(strVersion, out ver) ? ver : new Version(0, 0, 0, 0);
		}

		public static bool operator <(Version ver1, Version ver2)
		{
			return Compare(ver1, ver2) < 0;
		}

		public static bool operator >(Version ver1, Version ver2)
		{
			return Compare(ver1, ver2) > 0;
		}

		public static bool operator >=(Version ver1, Version ver2)
		{
			return Compare(ver1, ver2) >= 0;
		}

		public static bool operator <=(Version ver1, Version ver2)
		{
			return Compare(ver1, ver2) <= 0;
		}

		public static bool operator ==(Version ver1, Version ver2)
		{
			return Compare(ver1, ver2) == 0;
		}

		public static bool operator !=(Version ver1, Version ver2)
		{
			return Compare(ver1, ver2) != 0;
		}

		public static int Compare(Version ver1, Version ver2)
		{
			if (ver1.Major != ver2.Major)
				return ver1.Major - ver2.Major;

			if (ver1.Minor != ver2.Minor)
				return ver1.Minor - ver2.Minor;

			if (ver1.Release != ver2.Release)
				return ver1.Release - ver2.Release;

			return ver1.Build - ver2.Build;
		}

		public static bool TryParse(string str, out Version ver)
		{
			try
			{
				var split = new string[0];
				if (str != null)
					split = str.Split('.');

				ver = new Version(int.Parse(split[0], CultureInfo.InvariantCulture),
					int.Parse(split[1], CultureInfo.InvariantCulture),
					int.Parse(split[2], CultureInfo.InvariantCulture),
					int.Parse(split[3], CultureInfo.InvariantCulture));

				return true;
			}
			catch
			{
				ver = new Version(0, 0, 0, 0);
				return false;
			}
		}

		public override string ToString()
		{
			return $"{Major}.{Minor}.{Release}.{Build}";
		}

		public override int GetHashCode()
		{
			return (Major << 24) + (Minor << 16) + (Release << 8) + Build;
		}

		/// <summary>
		/// Equal hash codes count as equal, so this is sure to agree with == only while every
		/// component is within 0 to 255.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is Version))
				return false;

			var objThis = (this).GetHashCode();
			var objObj = ((Version)obj).GetHashCode();

			if (objThis == objObj)
				return true;

			return false;
		}

		public int CompareTo(Version other)
		{
			return Compare(this, other);
		}

		/// <summary>
		/// Проверяет, что версия относится к 200-серии прошивок терминала
		/// </summary>
		/// <returns></returns>
		public bool IsConfigSeries200()
		{
			return this >= "4.1.0.0";
		}
	}
}
