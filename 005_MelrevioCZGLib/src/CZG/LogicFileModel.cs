/*
 * A plain serializable holder for three file names, with no validation or behaviour.
 */
using System;

namespace Melrevio.CZGLib.CZG
{
    [Serializable]
    public class LogicFileModel
    {
        public string HardFileName { get; set; }
        public string FlexFileName { get; set; }
        public string SchemeFileName { get; set; }
    }
}
