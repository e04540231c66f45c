/*
 * Lets an object return a list of its child entities.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2 {
    internal interface ICzgChildEntities {
        List <CzgEntity> GetChildEntities();
    }
}
