/*
 * Pairs a section name with the list of raw lines collected under it.
 */
using System.Collections.Generic;

namespace Melrevio.DcfParser {
    public class Partition {
        public string Name;
        public List<string> Strings = new List<string>();

        public Partition(string name) {
            Name = name;
        }

        public Partition() {            
        }
    }
}
