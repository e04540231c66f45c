/*
 * Plain data holder pairing a file path with a file name.
 */
namespace Arm4.View
{
    public class LastFileName
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
    }
}
