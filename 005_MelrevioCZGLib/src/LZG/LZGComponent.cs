/*
 * Base for each top-level part of an lzg configuration: it links the part to its owning LZGConfig
 * by casting the base owner to that type, and it requires every part to report a component name.
 */
using System;


namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// Базовый класс компонента lzg-файла
    /// </summary>
    [Serializable]    
    public abstract class LzgComponent : LzgObject, ILzgComponent
    {
        public LZGConfig Owner
        {
            get { return (LZGConfig)base.Owner; }
            internal set { base.Owner = value; }
        }

        protected LzgComponent(LZGConfig owner)
            : base(owner)
        {

        }

        public abstract string ComponentName { get; }
    }
}
