/*
 * Describes one polled variable: its GIN, its period (0 for a single read), the reader ID assigned
 * by GinDataReader and the client IDs using it. Its NewASDU event delivers each reply, decoded by
 * IEC103BitConverter.ToAsdu, to every attached handler.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;

namespace Melrevio.ARMLib.GinDataManager
{
    public class VariableInfo
    {
        public delegate void NewASDU(GIN gin, object data);

        public readonly GIN Gin;
        public int ID;
        public readonly List<int> TaskIDs = new List<int>();

        /// <summary>
        /// Переодичность опроса переменной. Значение равно "0" - разовый опрос.
        /// </summary>
        public int Period { get; private set; }

        /// <summary>
        /// Является ли переменная периодичной.
        /// </summary>
        public bool IsPeriodic { get { return Period != 0; } }

        public VariableInfo(GIN gin, int period)
        {
            Gin = gin;
            Period = period;
        }

        public void HandleNewData(List<byte> data)
        {
            if(OnNewASDU != null) OnNewASDU(Gin, IEC103BitConverter.ToAsdu(data));
        }

        public event NewASDU OnNewASDU;

        public int SubscriberCount { get { return OnNewASDU == null ? 0 : OnNewASDU.GetInvocationList().Length; } }

        /// <summary>
        /// A delegate equal to one already in the invocation list (same target and method) is not
        /// added again, so SubscriberCount counts distinct handlers.
        /// </summary>
        public void Attach(NewASDU delegat)
        {
            if (OnNewASDU == null || !OnNewASDU.GetInvocationList().Contains(delegat))
                OnNewASDU += delegat;
        }

        public void Detach(NewASDU delegat)
        {
            if (OnNewASDU.GetInvocationList().Contains(delegat))
                OnNewASDU -= delegat;
        }
    }
}
