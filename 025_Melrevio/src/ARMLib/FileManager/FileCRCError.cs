/*
 * A plain pair of a source file name and a count.
 */
namespace Melrevio.ARMLib.FileManager
{
    class FileCRCError
    {
        public string SourceFileName;
        public int Count;
    }
}
