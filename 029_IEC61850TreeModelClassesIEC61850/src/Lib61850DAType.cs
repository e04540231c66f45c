/*
 * Holds the child entries of a DA or DO type and splits them by use: MandDList takes entries whose
 * use is "M" in any case, and OtherDList takes the rest, null use included, each in original
 * order.
 */
using System.Collections.Generic;
using System.Linq;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Структура данных DataAttribute внутри группы DataObject. 
    /// </summary>
    public class Lib61850DAList
    {
        public string Id;

        public List<Lib61850Type> DList = new List<Lib61850Type>();

        public List<Lib61850Type> MandDList
        {
            get { return DList.Where(x => x.Use != null && x.Use.ToUpper() == "M").ToList(); }
        }

        public List<Lib61850Type> OtherDList
        {
            get { return DList.Where(x => x.Use == null || x.Use.ToUpper() != "M").ToList(); }
        }
    }

    public class Lib61850DA : Lib61850Type
    {
    }

    public class Lib61850DAType : Lib61850DAList
    {
    }
}
