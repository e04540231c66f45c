using System;
using System.Linq;

using MementoMaster.Classes;
using MementoMaster.Interfaces;
using IEC61850.Cid;
using IEC61850.Types;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Класс, описывающий элемент <Header></Header>
    /// </summary>
    public class Header : BaseElement61850
    {
        /// <summary>
        /// Ссылка на параметр "ID"
        /// </summary>
        public Parameter<string> IDParam;
        /// <summary>
        /// Ссылка на параметр "Version"
        /// </summary>
        public Parameter<string> VersionParam;
        /// <summary>
        /// Ссылка на параметр "Revision"
        /// </summary>
        public Parameter<string> RevisionParam;
        /// <summary>
        /// Ссылка на параметр "ToolID"
        /// </summary>
        public Parameter<string> ToolIDParam;
        /// <summary>
        /// Ссылка на параметр "NameStructure"
        /// </summary>
        public Parameter<string> NameStructureParam;

        /// <summary>
        /// Ссылка на элемент "History" (если он не задействовани, то равен null)
        /// </summary>
        public History History { get { return SubElements.FirstOrDefault(x => x.Node61850Type == Node61850Type.History) as History; } }

        /// <summary>
        /// Параметр "ID"
        /// </summary>
        public string ID
        {
            get { return IDParam.Value; }
            set { IDParam.Value = value; }
        }
        /// <summary>
        /// Параметр "Version"
        /// </summary>
        public string Version
        {
            get { return VersionParam.Value; }
            set { VersionParam.Value = value; }
        }
        /// <summary>
        /// Параметр "Revision"
        /// </summary>
        public string Revision
        {
            get { return RevisionParam.Value; }
            set { RevisionParam.Value = value; }
        }
        /// <summary>
        /// Параметр "ToolID"
        /// </summary>
        public string ToolID
        {
            get { return ToolIDParam.Value; }
            set { ToolIDParam.Value = value; }
        }
        /// <summary>
        /// Параметр "NameStructure"
        /// </summary>
        public string NameStructure
        {
            get { return NameStructureParam.Value; }
            set { NameStructureParam.Value = value; }
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Header() : base(Node61850Type.Header)
        {
            Name = "Header";

            IDParam = CreateParameter("", Veryfyers.normalizedString);
            VersionParam = CreateParameter("", Veryfyers.normalizedString);
            RevisionParam = CreateParameter("", Veryfyers.normalizedString);
            ToolIDParam = CreateParameter("", Veryfyers.normalizedString);
            // NameStructure gets no verifier, unlike the other four header fields, so any string
            // is accepted for it, including one that normalizedString would reject.
            NameStructureParam = CreateParameter("", (IValueVerifyer)null);

            // UpdateProperties runs after the parameters are assigned because its getters and
            // ID.GetType() read them; calling it earlier would dereference null parameter fields.
            UpdateProperties();
        }
        /// <summary>
        /// Конструктор с указанием элемента <Header></Header>
        /// </summary>
        /// <param name="cidHeader">Тэг</param>
        public Header(CidHeader cidHeader) : this()
        {
            // The tag values are applied after this() has registered the properties, so the
            // editors read these values through their getter lambdas rather than capturing the
            // defaults.
            ID = cidHeader.id;
            Version = cidHeader.version;
            Revision = cidHeader.revision;
            ToolID = cidHeader.toolID;
            NameStructure = cidHeader.nameStructure;
        }

        /// <summary>
        /// Переводит элемент в тэг
        /// </summary>
        /// <returns>Тэг</returns>
        public override CidBase PackToCid()
        {
            // The new tag is filled through the overload below so the field copying and the base
            // packing live in one place.
            CidHeader cidHeader = new CidHeader(null);
            PackToCid(cidHeader);
            return cidHeader;
        }
        /// <summary>
        /// Заполняет полученный тэг данными из элемента
        /// </summary>
        /// <param name="cid">Тэг</param>
        /// <returns>Тэг, заполнемый данными из элемента</returns>
        public override CidBase PackToCid(CidBase cid)
        {
            // Only a CidHeader is accepted; any other tag type, or null, throws ArgumentException
            // before any field is written.
            CidHeader cidHeader = cid as CidHeader;
            if (cidHeader == null)
                throw new ArgumentException();

            cidHeader.id = ID;
            cidHeader.version = Version;
            cidHeader.revision = Revision;
            cidHeader.toolID = ToolID;
            cidHeader.nameStructure = NameStructure;

            // The base packing runs last, after the header's own fields are set on the tag.
            return base.PackToCid(cidHeader);
        }

        /// <summary>
        /// Метод, создающий элемент на основе тэга
        /// </summary>
        /// <param name="elem">Тэг</param>
        /// <returns>Эдемент созданный на основе тэга, или null</returns>
        public static Header GetHeader(CidHeader elem)
        {
            // A null tag yields null rather than an empty Header, so a file without a header maps
            // to no header node.
            if (elem == null)
                return null;

            Header header = new Header(elem);
            return header;
        }

        public void UpdateProperties()
        {
            base.UpdateProperties();

            // The property setters return false instead of throwing, so a value that fails the
            // (string) cast or is refused by the parameter is reported back to the property grid
            // as a failed edit.
            AddReplaceProperty(new PropParameter(this, "id", x =>
            {
                try { ID = (string)x; } catch { return false; }
                return true;
            }, () => ID, ID.GetType(), false, null, null));
            AddReplaceProperty(new PropParameter(this, "version", x =>
            {
                try { Version = (string)x; } catch { return false; }
                return true;
            }, () => Version, Version.GetType(), false, null, null));
            AddReplaceProperty(new PropParameter(this, "revision", x =>
            {
                try { Revision = (string)x; } catch { return false; }
                return true;
            }, () => Revision, Revision.GetType(), false, null, null));
            AddReplaceProperty(new PropParameter(this, "toolID", x =>
            {
                try { ToolID = (string)x; } catch { return false; }
                return true;
            }, () => ToolID, ToolID.GetType(), false, null, null));
            // The "Use changes log" flag has no stored field; its value is derived from whether a
            // History child is present, so toggling it adds or removes that child.
            AddReplaceProperty(new PropParameter(this, "Use changes log", x =>
            {
                try
                {
                    if ((bool) x)
                    {
						// The null check keeps a second History from being added when the flag is
						// set to true while one already exists.
						if (History == null)
							AddElement(new History(true));
                    }
                    else
                    {
                        // When the flag is cleared the current History is passed even if it is
                        // null, i.e. when the log was already off.
                        RemoveElement(History);
                    }
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => History != null, typeof(bool), false, null, null));
        }
    }

    /// <summary>
    /// Класс, описывающий элемент <History></History>
    /// </summary>
    public class History : BaseElement61850
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public History(bool isNew = false) : base(Node61850Type.History)
        {
            // Only a History created from the editor (isNew true) gets an initial entry; one built
            // from a tag starts empty.
            if (isNew == false)
                return;

            AddElement(new Hitem());
        }

        /// <summary>
        /// Переводит элемент в тэг
        /// </summary>
        /// <returns>Тэг</returns>
        public override CidBase PackToCid()
        {
            CidHistory cidHeader = new CidHistory(null);
            PackToCid(cidHeader);
            return cidHeader;
        }
        /// <summary>
        /// Заполняет полученный тэг данными из элемента
        /// </summary>
        /// <param name="cid">Тэг</param>
        /// <returns>Тэг, заполнемый данными из элемента</returns>
        public override CidBase PackToCid(CidBase cid)
        {
            // A tag of any other type, or null, throws ArgumentException.
            CidHistory cidHistry = cid as CidHistory;
            if (cidHistry == null)
                throw new ArgumentException();

            return base.PackToCid(cidHistry);
        }

        /// <summary>
        /// Метод, создающий элемент на основе тэга
        /// </summary>
        /// <param name="elem">Тэг</param>
        /// <returns>Эдемент созданный на основе тэга, или null</returns>
        public static History GetHistory(CidHistory elem)
        {
            if (elem == null)
                return null;

            // The tag's own contents are not read here; this method only produces an empty History
            // for a non-null tag.
            History history = new History(false);
            return history;
        }
    }

    /// <summary>
    /// One entry of the change log, with version, revision, what, when, who and why fields, all
    /// starting as "" and checked as normalizedString.
    /// </summary>
    public class Hitem : BaseElement61850
    {
        /// <summary>
        /// Ссылка на параметр "What"
        /// </summary>
        public Parameter<string> WhatParam;
        /// <summary>
        /// Ссылка на параметр "Version"
        /// </summary>
        public Parameter<string> VersionParam;
        /// <summary>
        /// Ссылка на параметр "Revision"
        /// </summary>
        public Parameter<string> RevisionParam;
        /// <summary>
        /// Ссылка на параметр "When"
        /// </summary>
        public Parameter<string> WhenParam;
        /// <summary>
        /// Ссылка на параметр "Who"
        /// </summary>
        public Parameter<string> WhoParam;
        /// <summary>
        /// Ссылка на параметр "Why"
        /// </summary>
        public Parameter<string> WhyParam;

        /// <summary>
        /// Параметр "What"
        /// </summary>
        public string What
        {
            get { return WhatParam.Value; }
            set { WhatParam.Value = value; }
        }
        /// <summary>
        /// Параметр "Version"
        /// </summary>
        public string Version
        {
            get { return VersionParam.Value; }
            set { VersionParam.Value = value; }
        }
        /// <summary>
        /// Параметр "Revision"
        /// </summary>
        public string Revision
        {
            get { return RevisionParam.Value; }
            set { RevisionParam.Value = value; }
        }
        /// <summary>
        /// Параметр "When"
        /// </summary>
        public string When
        {
            get { return WhenParam.Value; }
            set { WhenParam.Value = value; }
        }
        /// <summary>
        /// Параметр "Who"
        /// </summary>
        public string Who
        {
            get { return WhoParam.Value; }
            set { WhoParam.Value = value; }
        }
        /// <summary>
        /// Параметр "Why"
        /// </summary>
        public string Why
        {
            get { return WhyParam.Value; }
            set { WhyParam.Value = value; }
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Hitem() : base(Node61850Type.Header)
        {
            VersionParam = CreateParameter("", Veryfyers.normalizedString);
            RevisionParam = CreateParameter("", Veryfyers.normalizedString);
            WhatParam = CreateParameter("", Veryfyers.normalizedString);
            WhenParam = CreateParameter("", Veryfyers.normalizedString);
            WhoParam = CreateParameter("", Veryfyers.normalizedString);
            WhyParam = CreateParameter("", Veryfyers.normalizedString);
        }
        /// <summary>
        /// Конструктор с указанием элемента <Hitem></Hitem>
        /// </summary>
        /// <param name="cidHitem">Тэг</param>
        public Hitem(CidHItem cidHitem) : this()
        {
            Revision = cidHitem.revision;
            Version = cidHitem.version;
            What = cidHitem.what;
            When = cidHitem.when;
            Who = cidHitem.who;
            Why = cidHitem.why;
        }

        /// <summary>
        /// Переводит элемент в тэг
        /// </summary>
        /// <returns>Тэг</returns>
        public override CidBase PackToCid()
        {
            // Built and filled through the overload below, which carries the per-field copying.
            CidHItem cidHitem = new CidHItem(null);
            PackToCid(cidHitem);
            return cidHitem;
        }
        /// <summary>
        /// Заполняет полученный тэг данными из элемента
        /// </summary>
        /// <param name="cid">Тэг</param>
        /// <returns>Тэг, заполнемый данными из элемента</returns>
        public override CidBase PackToCid(CidBase cid)
        {
            // Any tag other than a CidHItem, or null, throws ArgumentException.
            CidHItem cidHitem = cid as CidHItem;
            if (cidHitem == null)
                throw new ArgumentException();

            cidHitem.version = Version;
            cidHitem.revision = Revision;
            cidHitem.what = What;
            cidHitem.when = When;
            cidHitem.who = Who;
            cidHitem.why = Why;

            return base.PackToCid(cidHitem);
        }

        /// <summary>
        /// Метод, создающий элемент на основе тэга
        /// </summary>
        /// <param name="elem">Тэг</param>
        /// <returns>Эдемент созданный на основе тэга, или null</returns>
        public static Hitem GetHitem(CidHItem elem)
        {
            // A null tag yields null rather than an empty entry.
            if (elem == null)
                return null;
            return new Hitem(elem);
        }
    }
}
