/*
 * Describes one row of the MMS client variable table: its id, path, description and signal type.
 * The main constructor accepts only BitString and Float types. The copy constructor copies all
 * four values from another row.
 */
using System.ComponentModel;
using static IEC61850.CidEnums;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Protocols.MMSClient
{
    public class MmsClientVariableTableModal : CZGObject
    {
        public int Id { get; set; }
        public string Path { get; set; }
        public string Desc { get; set; }
        public IEC61850.CidEnums.TypeSignal Type { get; set; }
        
        public MmsClientVariableTableModal(int id, string path, string desc, TypeSignal type)
        {
            this.Id = id;
            this.Path = path;
            this.Desc = desc;
            switch (type)
            {
                case TypeSignal.BitString:
                case TypeSignal.Float:
                    this.Type = type;
                    break;
                default:
                    // Any other signal type stops construction with an
                    // InvalidEnumArgumentException naming "type".
                    throw new InvalidEnumArgumentException("type");
            }
        }

        /// <summary>
        /// The type is copied as it is and not checked again, because the source row already passed
        /// the check in the other constructor.
        /// </summary>
        public MmsClientVariableTableModal(MmsClientVariableTableModal model)
        {
            this.Id = model.Id;
            this.Path = model.Path;
            this.Desc = model.Desc;
            this.Type = model.Type;
        }
    }
}
