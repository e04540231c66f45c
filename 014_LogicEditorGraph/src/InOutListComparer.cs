/*
 * Orders InOutElement items by their connector's InOutNumber, ascending, by subtracting one number
 * from the other.
 */
using System.Collections.Generic;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Graph
{
    internal class InOutListComparer : Comparer<InOutElement>
    {
        public override int Compare(InOutElement x, InOutElement y)
        {
            return x.Connector.InOutNumber - y.Connector.InOutNumber;
        }
    }    
}
