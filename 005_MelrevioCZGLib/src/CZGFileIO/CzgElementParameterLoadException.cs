/*
 * Extends the element load error with the index of the parameter whose value failed to load. The
 * field initializer sets the index to -1, so constructors that take no index leave it at that
 * value. Message adds the parameter line only when the index is zero or more. The index is saved
 * under the key ParameterIndex by GetObjectData and read back by the protected serialization
 * constructor. The section and element data are handled by the base class.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;
using System.Resources;

namespace Melrevio.CZGLib.CZGFileIO
{
    [Serializable]
    public class CzgElementParameterLoadException : CzgElementLoadException
    {
        public int ParameterIndex
        {
            get
            {
                return this._parameterIndex;
            }
        }

        /// <summary>
        /// Being readonly, the field can only be set in constructors. The value -1 means no
        /// parameter index and suppresses the extra message line.
        /// </summary>
        private readonly int _parameterIndex = -1;

        public CzgElementParameterLoadException()
            : base()
        {
        }

        public CzgElementParameterLoadException(string message)
            : base(message)
        {
        }

        public CzgElementParameterLoadException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public CzgElementParameterLoadException(string sectionName, string elementKey, int parameterIndex, string message)
            : base(sectionName, elementKey, message)
        {
            this._parameterIndex = parameterIndex;
        }

        /// <summary>
        /// Section and element are taken from the reader, which is read before chaining and so must
        /// not be null.
        /// </summary>
        public CzgElementParameterLoadException(IETALElementReader elementReader, int paramIndex, string message)
            : this(elementReader.SectionName, elementReader.ElementKey, paramIndex, message)
        {
        }

        public CzgElementParameterLoadException(string sectionName, string elementKey, int parameterIndex, string message, Exception inner)
            : base(sectionName, elementKey, message, inner)
        {
            this._parameterIndex = parameterIndex;
        }

        protected CzgElementParameterLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The field initializer runs first. This assignment then replaces -1 with the stored
            // value.
            this._parameterIndex = info.GetInt32("ParameterIndex");
        }

        public override string Message
        {
            get
            {
                string msg = base.Message;

                // Example: index 0 still adds the line, while the default -1 leaves the
                // element-level message as it is.
                if (this.ParameterIndex >= 0)
                {
                    // The text builds up in layers. base.Message already holds the original
                    // message and, when present, the element line. This adds the parameter line
                    // below them.
                    msg += Environment.NewLine + String.Format(CultureInfo.CurrentCulture,
                        Resources.CzgElementParameterLoadException_Message_Ошибка_в_значении_параметра__0__, ParameterIndex);
                }

                return msg;
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);

            // Written after the base data, so the section, element and index are stored together.
            info.AddValue("ParameterIndex", _parameterIndex, typeof(int));
        }

    }
}
