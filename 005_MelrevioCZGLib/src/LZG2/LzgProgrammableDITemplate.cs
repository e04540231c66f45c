/*
 * Element naming one programmable DI template by its section name.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgProgrammableDITemplate : LzgElement<LzgProgrammableDITemplates>
  {
    public string TemplateSectionName { get; set; }
  }
}
