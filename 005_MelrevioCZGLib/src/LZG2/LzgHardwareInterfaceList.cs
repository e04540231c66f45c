/*
 * Reads the HardwareInterface section into a list of named interface elements and lets callers
 * find the Ethernet entry. Load asks the reader for the element count. It then reads parameter 0
 * of each element, keyed "1", "2" and so on, and adds one element per entry with this list as its
 * owner.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
	[Serializable]
	public class LzgHardwareInterfaceList : LzgElementListComponent2<LzgHardwareInterface>
	{	
		public const string _ComponentName = "HardwareInterface";
		
		public override string ComponentName 
		{
			get { return _ComponentName; }
		}

	    public int EthernetIndex
	    {
	        get
	        {
	            // Compares names case-insensitively and takes the first match. The result is -1
	            // when no element is named Ethernet.
	            var item = this.FirstOrDefault(i => i.Name.Equals("Ethernet", StringComparison.InvariantCultureIgnoreCase));
                return item == null ? -1 : item.Index;
	        }
	    }

		public LzgHardwareInterfaceList(LzgConfig2 owner) : base(owner)
		{
		}
		
		internal void Load(IETALReader lzgLoader)
		{
            // количество элементов в секции, в которых описаны аппаратные интерфейсы
            int hardwareInterfaceCount = lzgLoader.GetElementsCount(ComponentName);

            for (int hardwareInterfaceIndex = 0; hardwareInterfaceIndex < hardwareInterfaceCount; hardwareInterfaceIndex++)
            {
                // Element keys are 1-based text, so loop index 0 reads key "1". The invariant
                // culture keeps the key independent of the current locale.
                string sectionKey = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", hardwareInterfaceIndex + 1);
                string mvValue = lzgLoader.ReadElementParameterAsString(ComponentName, sectionKey, 0, string.Empty);

                Add(new LzgHardwareInterface { Owner = this, Name = mvValue });
            }
		}
	}
}
