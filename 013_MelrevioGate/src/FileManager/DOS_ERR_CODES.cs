/*
 * DOS-style error numbers; ENOENT = 2 makes ENOPATH through EBADF 3 to 6.
 */
namespace Melrevio.Gate.FileManager
{
    enum DOS_ERR_CODES
    {
        EINVFNC = 1,
        ENOENT = 2,
        ENOPATH,
        EMFILE,
        EACCES,
        EBADF,
        EINVACC = 12,
        ENOTSAM = 17
    }
}
