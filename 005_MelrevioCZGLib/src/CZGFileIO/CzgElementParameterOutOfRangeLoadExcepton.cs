/*
 * Marks a parameter whose value fell outside its allowed range during loading. It holds no data of
 * its own. Section, element and parameter index come from the base class, given directly, through
 * an element reader, or through a parameter reader. Message always adds a fixed resource line
 * after the base text. Serialization relies entirely on the base constructors and GetObjectData.
 */
using System;
using System.Runtime.Serialization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZGFileIO
{
    [Serializable]
    public class CzgElementParameterOutOfRangeLoadExcepton : CzgElementParameterLoadException
    {
        public CzgElementParameterOutOfRangeLoadExcepton()
            : base()
        {
        }

        public CzgElementParameterOutOfRangeLoadExcepton(string message)
            : base(message)
        {
        }

        public CzgElementParameterOutOfRangeLoadExcepton(string message, Exception inner)
            : base(message, inner)
        {
        }

        public CzgElementParameterOutOfRangeLoadExcepton(string sectionName, string elementKey, int parameterIndex, string message)
            : base(sectionName, elementKey, parameterIndex, message)
        {
        }

        public CzgElementParameterOutOfRangeLoadExcepton(string sectionName, string elementKey, int parameterIndex, string message, Exception inner)
            : base(sectionName, elementKey, parameterIndex, message, inner)
        {
        }

        public CzgElementParameterOutOfRangeLoadExcepton(IETALElementReader elementReader, int parameterIndex, string message)
            : base(elementReader, parameterIndex, message)
        {
        }

        /// <summary>
        /// Takes the element reader and the parameter index from the parameter reader. This is the
        /// form that WithCheckingInRange throws when AsInt(0) falls below min or above max.
        /// </summary>
        public CzgElementParameterOutOfRangeLoadExcepton(IETALParameterReader parameterReader, string message)
            : base(parameterReader.ElementReader, parameterReader.ParamterIndex,  message)
        {
        }

        protected CzgElementParameterOutOfRangeLoadExcepton(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override string Message
        {
            get
            {
                // Unlike the base classes, this line is added unconditionally, even when no
                // section, element or index was given.
                return base.Message + Environment.NewLine + Resources.CzgElementParameterOutOfRangeLoadExcepton_Message_Параметр_находится_вне_допустимого_диапазона_;
            }
        }
    }
}
