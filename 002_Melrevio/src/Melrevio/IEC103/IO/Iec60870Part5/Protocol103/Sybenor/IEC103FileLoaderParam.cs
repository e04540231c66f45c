/*
 * Carries the state for loading one file: its number, a loader, a new progress object and the
 * resulting bytes. The fields are public, and Result reads and writes the same field.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    using Melrevio.IEC103.IO.AuxClasses;

    public class IEC103FileLoaderParam
	{
		#region Поля

		public FileNumber fileId;
		public IEC103FileLoader loader;
		public Progress progress;
		public byte[] result;

		#endregion

		public IEC103FileLoaderParam(FileNumber number)
		{
			fileId = number;
			progress = new Progress();
		}

		public byte[] Result
		{
			get
			{
				return result;
			}
			set
			{
				result = value;
			}
		}
	}
}
