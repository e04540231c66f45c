/*
 * Exposes contained items as a flat list of Thing objects.
 */
using System.Collections.Generic;

namespace MementoMaster.Classes
{
    public interface IThingList
    {
        List<Thing> GetThingList();
    }
}
