using System;
using System.Collections.Generic;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Список полей индикации
    /// </summary>
    [Serializable]
    public class LzgIndicationColumnNamesList : LzgElementListComponent2<LzgIndicationColumnNames>
    {
        /// <inheritdoc />
        public LzgIndicationColumnNamesList(LzgConfig2 owner) : base(owner)
        {
        }

        /// <summary>
        /// The section name as written in the configuration file.
        /// </summary>
        public override string ComponentName => @"Indication_Column_Names";
    }

    /// <summary>
    /// Поля индикации
    /// </summary>
    [Serializable]
    public class LzgIndicationColumnNames : LzgElement<LzgIndicationColumnNamesList>
    {
        /// <summary>
        /// Названия столбцов по умолчанию
        /// </summary>
        public List<LZGLangStringParameter> NamesColumns = new List<LZGLangStringParameter>();
    }
}
