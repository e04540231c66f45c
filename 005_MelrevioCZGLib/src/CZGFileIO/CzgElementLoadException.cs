/*
 * Exception for a failure while loading one configuration element. It records the section name and
 * element key of that element, given directly or read from an IETALElementReader. GetObjectData
 * writes both values and the protected serialization constructor reads them back under the same
 * keys. Message adds a localized line naming them only when both are present.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;
using System.Security.Permissions;
using System.Globalization;

namespace Melrevio.CZGLib.CZGFileIO
{
	[Serializable]
	public class CzgElementLoadException : CzgLoadException
	{
		public string SectionName { get; private set; }

		public string ElementKey { get; private set; }

		public CzgElementLoadException()
			: base()
		{
		}

		public CzgElementLoadException(string message)
			: base(message)
		{
		}

		public CzgElementLoadException(string message, Exception inner)
			: base(message, inner)
		{
		}

		public CzgElementLoadException(string sectionName, string elementKey, string message)
			: base(message)
		{
			this.SectionName = sectionName;
			this.ElementKey = elementKey;
		}

		/// <summary>
		/// The reader's current SectionName and ElementKey are copied. elementReader is read before
		/// any base constructor runs, so a null reader ends in a NullReferenceException.
		/// </summary>
		public CzgElementLoadException(IETALElementReader elementReader, string message)
			: this(elementReader.SectionName, elementReader.ElementKey, message)
		{}

		public CzgElementLoadException(string sectionName, string elementKey, string message, Exception inner)
			: base(message, inner)
		{
			this.SectionName = sectionName;
			this.ElementKey = elementKey;
		}

		protected CzgElementLoadException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These keys must match the ones written in GetObjectData. GetString throws if a key
			// was never stored.
			this.SectionName = info.GetString("SectionName");
			this.ElementKey = info.GetString("ElementKey");
		}

		public override string Message
		{
			get
			{
				string msg = base.Message;

				// Both values are required. If either one is null or empty, the base message is
				// returned unchanged.
				if (!String.IsNullOrEmpty(this.SectionName)
					&& !String.IsNullOrEmpty(this.ElementKey))
				{
					// The resource format takes ElementKey as {0} and SectionName as {1}. The text
					// is rebuilt with the current culture on every read of Message.
					msg += Environment.NewLine + String.Format(CultureInfo.CurrentCulture,
						Resources.CzgElementLoadException_Message_Ошибка_при_загрузке_элемента__0__секции__1__, ElementKey, SectionName);
				}

				return msg;
			}
		}


		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			// Base data is written first, so the inherited state is saved together with the two
			// extra strings.
			base.GetObjectData(info, context);

			info.AddValue("SectionName", SectionName, typeof(string));
			info.AddValue("ElementKey", ElementKey, typeof(string));
		}
	}
}
