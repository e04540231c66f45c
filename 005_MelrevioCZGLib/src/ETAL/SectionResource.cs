/*
 * Stores resource data read from XML in three levels. The top level is a list of named sections
 * plus document-wide named parameters; each section holds items identified by a string key and an
 * integer subkey; each item holds its own named parameters. Set methods act as get-or-add: they
 * find an existing section or item by linear search and create one only when none matches, so
 * repeated definitions merge. Get methods return null when nothing matches, and named-parameter
 * setters overwrite earlier values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Melrevio.CZGLib.ETAL
{
    public class SectionResourceList : IEnumerable<SectionResource>
    {
		#region Properties
		/// <summary>
		/// Public and settable, so callers may replace the dictionary; the one created in the
		/// constructor compares keys case-sensitively.
		/// </summary>
		public Dictionary<string, string> NamedParameters { get; set; }
		#endregion
		#region Fields
		private readonly List<SectionResource> _sectionResource = new List<SectionResource>();
		#endregion
		#region Constructor
		public SectionResourceList()
		{
			this.NamedParameters = new Dictionary<string, string>();
		}
		#endregion
		#region Methods
		public SectionResource GetSection(string sectionName)
		{
			// Exact string comparison; returns the first match or null.
			return this._sectionResource.FirstOrDefault(s => s.Name == sectionName);
		}
		public SectionResource SetSection(string sectionName)
		{
			var section = this._sectionResource.FirstOrDefault(s => s.Name == sectionName);
			if (section == null)
			{
				section = new SectionResource(sectionName);
				this._sectionResource.Add(section);
			}
			return section;
		}
		public string GetNamedParameter(string paramName)
		{
			string paramValue;
			if (this.NamedParameters.TryGetValue(paramName, out paramValue))
			{
				return paramValue;
			}
			return null;
		}
		public void SetNamedParameter(string paramName, string paramValue)
		{
			this.NamedParameters[paramName] = paramValue;
		}
        #endregion

        /// <summary>
        /// Enumerates sections in the order SetSection first created them.
        /// </summary>
        public IEnumerator<SectionResource> GetEnumerator()
        {
            return this._sectionResource.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this._sectionResource.GetEnumerator();
        }
    }
    public class SectionResource : IEnumerable<Item>
    {
		#region Properties
		public string Name { get; private set; }
		#endregion
		#region Fields
		private readonly List<Item> _itemList = new List<Item>();
		#endregion
		#region Constructor
		public SectionResource(string name)
		{
			this.Name = name;
		}
		#endregion
		#region Methods
		public Item GetItem(string key, int subkey)
		{
			return this._itemList.FirstOrDefault(x => x.Key == key && x.Subkey == subkey);
		}
		/// <summary>
		/// Get-or-add on the key/subkey pair: SetItem("K", 1) called twice returns the same Item,
		/// while ("K", 2) creates a second one.
		/// </summary>
		public Item SetItem(string key, int subkey)
		{
			var item = this._itemList.FirstOrDefault(x => x.Key == key && x.Subkey == subkey);
			if (item == null)
			{
				item = new Item(key, subkey);
				this._itemList.Add(item);
			}
			return item;
		}
		#endregion
        #region IEnumerable<Item>
        public IEnumerator<Item> GetEnumerator()
        {
            return this._itemList.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this._itemList.GetEnumerator();
        }
        #endregion
    }
    public class Item
    {
      	#region Properties
		public string Key { get; private set; }
		public int Subkey { get; private set; }
		public Dictionary<string, string> NamedParameters { get; private set; }
		#endregion
		#region Constructor
		public Item(string key, int subkey)
		{
			this.Key = key;
			this.Subkey = subkey;
			this.NamedParameters = new Dictionary<string, string>();
		}
		#endregion
		#region Methods
		public string GetNamedParameter(string paramName)
		{
			string paramValue;
			if (this.NamedParameters.TryGetValue(paramName, out paramValue))
			{
				return paramValue;
			}
			return null;
		}

		public void SetNamedParameter(string paramName, string paramValue)
		{
			this.NamedParameters[paramName] = paramValue;
		}
		#endregion
    }
}
