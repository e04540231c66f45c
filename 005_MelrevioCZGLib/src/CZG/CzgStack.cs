/*
 * Gives CzgList last-in-first-out use: Push appends at the end and Pop removes from the end, so
 * change tracking and enumeration see the items in push order.
 */
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG
{
    public class CzgStack<T> : CzgList<T>
    {
        public CzgStack( CZGObject owner ) : base( owner )
        {
        }

        public void Push( T item )
        {
            _list.Add( item );
        }

        public T Pop()
        {
            // An empty stack throws instead of returning a default value.
            if ( _list.Count == 0 )
                throw new InvalidOperationException( "Stack is empty" );

            var item = _list.Last();
            _list.RemoveAt( _list.Count - 1 );

            return item;
        }
    }
}
