/*
 * Bundles one task's inputs as plain settable properties: file paths, channel prefixes, trigger
 * time and offset as unparsed strings, a pattern and a logger.
 */
using System.Collections;
using System.Collections.Generic;

namespace AutoUnionOscilCore.Model
{
    class UniteOscillsTask
    {
        public IEnumerable<string> ComtradePaths { get; set; }
        public IEnumerable<string> ChannelPrefixes { get; set; }
        public string TriggerTime { get; set; }
        public string TimeOffset { get; set; }
        public Pattern Pattern { get; set; }
        public Logger Logger { get; set; }
    }
}
