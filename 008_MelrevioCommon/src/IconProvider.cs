/*
 * Turns images from a shared ImageList into Icons; the constants are indices into that list, so
 * they must match its image order.
 */
using System.Windows.Forms;
using System.Drawing;


namespace Melrevio.Common
{
	public class IconProvider
	{
		/// <summary>
		/// Until this is set, GetAppIcon returns null.
		/// </summary>
		public static ImageList SharedImageList{ get; set; }

		public const int Block = 1;
		public const int Matrix = 2;
		public const int Chain = 3;
		public const int WaveFaultLocation = 4;
		public const int Logic = 5;
		public const int EKC = 7;
		public const int ReceptCircuits = 8;
		public const int Properties = 9;
		public const int Switch = 11;
		public const int IndicationMeasurings = 13;
		public const int Mnemo = 14;
		public const int Goose = 15;
		public const int Upask = 16;
		public const int CalculatedMeasurings = 17;
		public const int VirtualInputs = 18;
		//Протокол подключения к серверу МЭК-104
		public const int Iec104Client = 20;
		//Каталог с клиентами
		public const int Clients = 21;
		//База данных
		public const int Data = 22;
		//Параметры
		public const int Settings = 23;
		public const int Protect = 24;
		public const int ElecticityMeter = 25;
		public const int Server104 = 26;
		public static Icon GetAppIcon(int index)
		{
			// Returns null when there is no list or the index falls outside it.
			if (SharedImageList == null || index < 0 || index >= SharedImageList.Images.Count) return null;
			// The image is copied to a Bitmap and converted to an icon handle; the returned Icon
			// wraps that handle, while the Bitmap itself is disposed.
			using (var img = new Bitmap(SharedImageList.Images[index]))
			{
				return Icon.FromHandle(img.GetHicon());
			}
		}
	}
}
