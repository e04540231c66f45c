/*
 * Authentication outcomes numbered from 0; success comes first, so default(AuthBufferResult) is
 * success.
 */
namespace Arm4.Model.Mini
{
    // ReSharper disable once InconsistentNaming
    internal enum AuthBufferResult
    {
        success,
        errorAnswer,
        wrongPass,
        noAccess,
        loginLong,
        passLong
    }
}
