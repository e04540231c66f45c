/*
 * Abstract base for configuration entities. Subclasses supply change tracking, memento snapshots
 * and their child entities, and the base implements the interfaces explicitly by forwarding to
 * those protected internal members. Clone makes a deep copy through a BinaryFormatter round trip
 * in memory, so the whole reachable object graph must be serializable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Melrevio.CZGLib.CZG2;
using NLog;

namespace Melrevio.CZGLib.CZG
{
    [Serializable]
    public abstract class CzgEntity : ICZGChangable, ICzgMementoable, ICloneable, ICzgChildEntities
    {
        [NonSerialized]
        protected static readonly Logger Log = LogManager.GetCurrentClassLogger();

        protected internal abstract void AcceptChanges();

        protected internal abstract void DeclineChanges();

        public abstract bool IsChanged { get; }

        protected internal abstract CzgMemento GetMemento();

        protected internal abstract void RestoreFromMemento(CzgMemento memento);

        #region ICZGChangable Members

        /// <summary>
        /// These explicit implementations let code outside the assembly reach AcceptChanges,
        /// DeclineChanges and the memento methods only through the interfaces.
        /// </summary>
        void ICZGChangable.AcceptChanges()
        {
            AcceptChanges();
        }

        void ICZGChangable.DeclineChanges()
        {
            DeclineChanges();
        }

        bool ICZGChangable.IsChanged
        {
            get { return IsChanged; }
        }
        #endregion

        #region ICzgMementoable Members

        CzgMemento ICzgMementoable.GetMemento()
        {
            return GetMemento();
        }

        void ICzgMementoable.RestoreFromMemento(CzgMemento memento)
        {
            RestoreFromMemento(memento);
        }
        #endregion

        #region ICzgChildEntities Members

        List<CzgEntity> ICzgChildEntities.GetChildEntities()
        {
            return GetChildEntities();
        }

        public abstract List<CzgEntity> GetChildEntities();

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region DeepClone
        /// <summary>
        /// Serializes this object into a memory stream and rewinds to position 0 so deserialization
        /// reads from the start, then returns the new object. Any exception, such as from a member
        /// type not marked Serializable, is logged and null is returned, so Clone can yield null.
        /// </summary>
        protected virtual object DeepClone()
        {
            try
            {
                using (var stream = new MemoryStream())
                {
                    var binFormatter = new BinaryFormatter();
                    binFormatter.Serialize(stream, this);
                    stream.Position = 0;
                    var dpcBlock = binFormatter.Deserialize(stream);

                    stream.Close();

                    return dpcBlock;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                return null;
            }
        }
        #endregion
    }
}
