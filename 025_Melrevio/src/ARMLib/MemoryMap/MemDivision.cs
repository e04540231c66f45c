/*
 * Keeps a named, ordered list of MemMapInfo memory areas, where every ID assigned by Add is a
 * positive number unique within the list, and persists that list as one XML element. Add assigns
 * the smallest free ID. Mod swaps in a new object under an existing ID. Del drops an entry and
 * detaches its control from its parent. Save writes a Division element with one numbered Section
 * child per entry, and Load rebuilds the list from such an element, creating a MemMapUC control
 * for each entry it reads.
 */
namespace Melrevio.ARMLib.MemoryMap
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Xml;

  using Melrevio.Common;
  using Melrevio.Common.Properties;

  /// <summary>
  /// Представляет раздел группу участков памяти в программе.
  /// </summary>
  public class MemDivision
  {
    /// <summary>
    /// Element and attribute names shared by Save and Load. Load skips any attribute it cannot
    /// find, so renaming one here makes divisions saved earlier load with that field left at its
    /// default.
    /// </summary>
    private const string AdressAttributeName = "Adress";

    private const string CountAttributeName = "Count";

    private const string DivisionTagName = "Division";

    private const string IDAttributeName = "ID";

    private const string MemDataModeAttributeName = "MemDataMode";

    private const string MemStateAttributeName = "MemState";

    private const string NameAttributeName = "Name";

    private const string PeriodAttributeName = "Period";

    private const string SectionTagName = "Section";

    /// <summary>
    /// Описывает участки памяти, связанные в единый раздел
    /// </summary>
    private readonly List<MemMapInfo> MemInfos = new List<MemMapInfo>();

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string Name = string.Empty;

    /// <summary>
    /// Gets the count.
    /// </summary>
    /// <value>
    /// The count.
    /// </value>
    public int Count
    {
      get
      {
        return this.MemInfos.Count;
      }
    }

    /// <summary>
    /// Gets the <see cref="Melrevio.ARMLib.MemoryMap.MemMapInfo"/> with the specified index.
    /// </summary>
    /// <value>
    /// The <see cref="Melrevio.ARMLib.MemoryMap.MemMapInfo"/>.
    /// </value>
    /// <param name="index">The index.</param>
    /// <returns></returns>
    public MemMapInfo this[int index]
    {
      get
      {
        // Returns null rather than throwing for an index at or past the end.
        return index < this.Count ? this.MemInfos[index] : null;
      }
    }

    /// <summary>
    /// Gets the ID.
    /// </summary>
    /// <returns></returns>
    private int GetID()
    {
      // Finds the smallest positive integer not used as an ID. Each pass checks the current
      // candidate against every entry, and the continue with find left false ends the loop.
      // Example: with IDs 1, 2 and 4, candidates 1 and 2 are taken and 3 is returned.
      int ret = 1;
      bool find = true;
      while (find)
      {
        find = false;
        if (this.MemInfos.All(meminfo => meminfo.ID != ret))
        {
          continue;
        }

        find = true;
        ret++;
      }

      return ret;
    }

    /// <summary>
    /// Gets the memory map info.
    /// </summary>
    /// <param name="id">The id.</param>
    /// <returns></returns>
    public MemMapInfo GetMemMapInfo(int id)
    {
      // Matches by ID only, not by reference, and returns null when no entry has that ID.
      return this.MemInfos.FirstOrDefault(t => t.ID == id);
    }

    /// <summary>
    /// Adds the specified memmapinfo.
    /// </summary>
    /// <param name="memmapinfo">memmapinfo.</param>
    /// <exception cref="System.Exception">Выход за границы массива</exception>
    public void Add(MemMapInfo memmapinfo)
    {
      // The check runs before the new entry is appended, so it throws once the list already holds
      // more than MemMapConst.MaxMemInfoCount entries.
      if (this.MemInfos.Count > MemMapConst.MaxMemInfoCount)
      {
        throw new ARMException(Resources.Melrevio_ARM_MemMapDivOverflow);
      }

      MemMapInfo meminfo = this.GetMemMapInfo(memmapinfo.ID);
      // An entry whose ID is already in use is ignored without error, so callers pass an object
      // whose ID is not taken, such as the default 0.
      if (meminfo != null || this.MemInfos.IndexOf(memmapinfo) > 0)
      {
        return;
      }

      // The incoming ID is always replaced by the smallest free one; with IDs 1 and 3 present, the
      // new entry gets ID 2.
      memmapinfo.ID = this.GetID();
      this.MemInfos.Add(memmapinfo);
    }

    /// <summary>
    /// Mods the specified memmapinfo.
    /// </summary>
    /// <param name="memmapinfo">The memmapinfo.</param>
    public void Mod(MemMapInfo memmapinfo)
    {
      MemMapInfo meminfo = this.GetMemMapInfo(memmapinfo.ID);
      // Nothing happens when no entry has this ID or when the stored entry is the very object
      // passed in.
      if (meminfo == null || meminfo == memmapinfo)
      {
        return;
      }

      // The replacement is appended rather than put back in place, so the edited entry moves to
      // the end and gets the last Section number on the next Save.
      this.MemInfos.Remove(meminfo);
      this.MemInfos.Add(memmapinfo);
    }

    /// <summary>
    /// Dels the specified memmapinfo.
    /// </summary>
    /// <param name="memmapinfo">The memmapinfo.</param>
    public void Del(MemMapInfo memmapinfo)
    {
      MemMapInfo meminfo = this.GetMemMapInfo(memmapinfo.ID);
      if (meminfo == null)
      {
        return;
      }

      // The stored entry found by ID is removed, which may be a different object from the
      // argument. Its Control must be set and hosted in a parent, or the next line throws.
      this.MemInfos.Remove(meminfo);
      meminfo.Control.Parent.Controls.Remove(meminfo.Control);
    }

    /// <summary>
    /// Сохранение раздела.
    /// </summary>
    /// <param name="xmlParent">The XML parent.</param>
    /// <returns></returns>
    public XmlNode Save(XmlNode xmlParent)
    {
      // Accepts either the document itself or any node in it. A node with no owner document yields
      // null and nothing is written.
      XmlDocument doc = xmlParent as XmlDocument;
      if (doc == null)
      {
        doc = xmlParent.OwnerDocument;
      }

      if (doc == null)
      {
        return null;
      }

      // <Division
      XmlNode mdNode = doc.CreateElement(DivisionTagName);

      // <Division Name='Имя раздела'
      XmlAttribute xa = doc.CreateAttribute(NameAttributeName);
      xa.Value = this.Name;
      if (mdNode.Attributes != null)
      {
        mdNode.Attributes.Append(xa);
      }

      // атрибуты раздела заносятся в атрибуты секции.
      int i = 1;
      foreach (MemMapInfo memmapinfo in this.MemInfos)
      {
        // <Division Name='Имя раздела'><Section1 ...
        XmlNode meminfoNode = doc.CreateElement(SectionTagName + i++);
        xa = doc.CreateAttribute(IDAttributeName);
        xa.Value = memmapinfo.ID.ToString();
        if (meminfoNode.Attributes != null)
        {
          meminfoNode.Attributes.Append(xa);
        }

        xa = doc.CreateAttribute(NameAttributeName);
        xa.Value = memmapinfo.Name;
        if (meminfoNode.Attributes != null)
        {
          meminfoNode.Attributes.Append(xa);
        }

        xa = doc.CreateAttribute(AdressAttributeName);
        xa.Value = memmapinfo.Adress.ToString();
        if (meminfoNode.Attributes != null)
        {
          meminfoNode.Attributes.Append(xa);
        }

        xa = doc.CreateAttribute(CountAttributeName);
        xa.Value = memmapinfo.Count.ToString();
        if (meminfoNode.Attributes != null)
        {
          meminfoNode.Attributes.Append(xa);
        }

        xa = doc.CreateAttribute(PeriodAttributeName);
        xa.Value = memmapinfo.Period.ToString();
        if (meminfoNode.Attributes != null)
        {
          meminfoNode.Attributes.Append(xa);
        }

        xa = doc.CreateAttribute(MemDataModeAttributeName);
        // Enum values are written by name and turned back with Enum.Parse in Load, so renaming a
        // MemDataMode or MemState member breaks loading of saved files.
        xa.Value = memmapinfo.DataMode.ToString();
        if (meminfoNode.Attributes != null)
        {
          meminfoNode.Attributes.Append(xa);
        }

        xa = doc.CreateAttribute(MemStateAttributeName);
        xa.Value = memmapinfo.State.ToString();
        if (meminfoNode.Attributes != null)
        {
          meminfoNode.Attributes.Append(xa);
        }

        mdNode.AppendChild(meminfoNode);
      }

      xmlParent.AppendChild(mdNode);
      return mdNode;
    }

    /// <summary>
    /// Загрузка раздела.
    /// </summary>
    /// <param name="xmlnode">The xmlnode.</param>
    public void Load(XmlNode xmlnode)
    {
      // A null node leaves the current list untouched, but any other node clears it first, so an
      // exception thrown below leaves only the entries read so far.
      if (xmlnode == null)
      {
        return;
      }

      this.MemInfos.Clear();

      if (xmlnode.Attributes == null)
      {
        return;
      }

      // Without a Name attribute the previous Name is kept.
      if (xmlnode.Attributes.GetNamedItem(NameAttributeName) != null)
      {
        this.Name = xmlnode.Attributes.GetNamedItem(NameAttributeName).Value;
      }

      for (int i = 0; i < xmlnode.ChildNodes.Count; i++)
      {
        if (xmlnode.ChildNodes[i].Name.StartsWith(SectionTagName))
        {
          XmlNode meminfoNode = xmlnode.ChildNodes[i];
          // Entries read here go straight into the list and bypass Add. The IDs from the file are
          // kept as they are, a missing ID stays 0, and neither the count limit nor duplicate IDs
          // are checked.
          MemMapInfo memmapinfo = new MemMapInfo();

          if (meminfoNode.Attributes != null)
          {
            if (meminfoNode.Attributes.GetNamedItem(IDAttributeName) != null)
            {
              memmapinfo.ID = Convert.ToInt32(meminfoNode.Attributes.GetNamedItem(IDAttributeName).Value);
            }

            if (meminfoNode.Attributes.GetNamedItem(NameAttributeName) != null)
            {
              memmapinfo.Name = meminfoNode.Attributes.GetNamedItem(NameAttributeName).Value;
            }

            if (meminfoNode.Attributes.GetNamedItem(AdressAttributeName) != null)
            {
              memmapinfo.Adress = Convert.ToInt32(meminfoNode.Attributes.GetNamedItem(AdressAttributeName).Value);
            }

            if (meminfoNode.Attributes.GetNamedItem(CountAttributeName) != null)
            {
              memmapinfo.Count = Convert.ToInt32(meminfoNode.Attributes.GetNamedItem(CountAttributeName).Value);
            }

            if (meminfoNode.Attributes.GetNamedItem(PeriodAttributeName) != null)
            {
              memmapinfo.Period = Convert.ToInt32(meminfoNode.Attributes.GetNamedItem(PeriodAttributeName).Value);
            }

            if (meminfoNode.Attributes.GetNamedItem(MemDataModeAttributeName) != null)
            {
              memmapinfo.DataMode =
                (MemDataMode)
                Enum.Parse(
                  typeof(MemDataMode), meminfoNode.Attributes.GetNamedItem(MemDataModeAttributeName).Value);
            }

            if (meminfoNode.Attributes.GetNamedItem(MemStateAttributeName) != null)
            {
              memmapinfo.State =
                (MemState)
                Enum.Parse(
                  typeof(MemState), meminfoNode.Attributes.GetNamedItem(MemStateAttributeName).Value);
            }
          }

          // The control is attached only after all attributes are set, so the Name, Adress, Count
          // and State setters above do not call ChangeInterface while loading.
          MemMapUC uc = new MemMapUC {MemInfo = memmapinfo};
          memmapinfo.Control = uc;
          memmapinfo.Control.Dock = System.Windows.Forms.DockStyle.Top;
          this.MemInfos.Add(memmapinfo);
        }
      }
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    public override string ToString()
    {
      return this.Name;
    }
  }
}
