/*
 * Holds system permissions as a named list component, each with a multilingual description, and
 * answers whether a permission with a given name exists.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgSystemPermissionsList : LzgElementListComponent2<LzgSystemPermission>
    {
        public LzgSystemPermissionsList(LzgConfig2 owner) : base(owner)
        {
        }

        public override string ComponentName
        {
            get
            {
                return "System_Permissions";
            }
        }

        /// <summary>
        /// Takes a snapshot of the list and compares names using the current culture and
        /// case-sensitively, so "Admin" and "admin" count as different.
        /// </summary>
        public bool CheckExistPermissionByName(string name)
        {
            return this
                .ToList()
                .Any(p => p.Name.Equals(name, System.StringComparison.CurrentCulture));
        }
    }

    [Serializable]
    public class LzgSystemPermission : LzgElement<LzgSystemPermissionsList>
    {
        public string Description
        {
            get
            {
                return GetLzgLangStringParameterValue(Description_Param);
            }
            set
            {
                SetLzgLangStringParameterValue(Description_Param, value);
            }
        }

        /// <summary>
        /// Starts with three empty language strings. Description reads and writes this parameter
        /// through the base class helpers.
        /// </summary>
        public LZGLangStringParameter Description_Param = new LZGLangStringParameter("", "", "");
    }
}
