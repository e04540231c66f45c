/*
 * Event data for a finished FTP operation, holding its completion status and the file name passed
 * to the constructor.
 */
using System;

namespace Melrevio.Gate.Ftp
{
  internal class FtpOperationCompleteEventArgs : EventArgs
  {
    public FtpOperationCompleteStatus Status;
    public string Filename;

    public FtpOperationCompleteEventArgs(FtpOperationCompleteStatus status, string fileName)
    {
      Status = status;
      Filename = fileName;
    }
  }
}
