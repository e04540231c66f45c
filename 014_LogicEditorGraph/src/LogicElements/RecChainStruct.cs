/*
 * Data contracts describe digital inputs as a tree: a chain holds groups, each group holds blocks,
 * and each block lists its bits, labels and a description. CircuitsCount sums the bit counts from
 * the blocks up to the chain, and ToString returns the name for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable, DataContract]
    public class RecChainStruct
    {
        public int CircuitsCount()
        {
            // Example: a group with blocks of 3 and 5 bits plus a group with one block of 2 bits
            // gives 10 circuits.
            return Groups.Sum(group => group.CircuitsCount());
        }
        [DataMember]
        public List<DigitalInputGroup> Groups = new List<DigitalInputGroup>();
    }

    [Serializable, DataContract]
    public class DigitalInputGroup
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public List<BlockInDigitalInputGroup> Blocks = new List<BlockInDigitalInputGroup>();

        public int CircuitsCount()
        {
            // Only Bits are counted here, and the Labels list has no effect on the circuit count.
            return Blocks.Select(block => block.Bits.Count).Sum();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    [Serializable, DataContract]
    public class BlockInDigitalInputGroup
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public List<string> Bits = new List<string>();
        [DataMember]
        public List<string> Labels = new List<string>();
        [DataMember]
        public string Desc { get; set; }


        public override string ToString()
        {
            return Name;
        }
    }
}
