/*
 * An ordered list of CzgPreConfiguredClient entries owned by a ReportBlock, with helpers to append
 * a client and to drop the last one.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    using System;


    [Serializable]
    public class CzgPreConfiguredClientList : CzgChildElementsContainerBase<ReportBlock, CzgPreConfiguredClient>
    {
        public CzgPreConfiguredClientList(ReportBlock owner) : base(owner)
        {

        }

        public void AddClient(CzgPreConfiguredClient client)
        {
            Add(client);
        }

        public void RemovaLast()
        {
            // Does nothing on an empty list.
            if (Count > 0)
            {
                RemoveAt(Count - 1);
            }
        }
    }
}
