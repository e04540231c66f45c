/*
 * Event data that carries one progress value for an FTP operation.
 */
using System;

namespace Melrevio.Gate.Ftp
{
  internal class FtpOperationProgressEventArgs : EventArgs
  {
    public double Progress;

    public FtpOperationProgressEventArgs(double progress)
    {
      Progress = progress;
    }
  }
}
