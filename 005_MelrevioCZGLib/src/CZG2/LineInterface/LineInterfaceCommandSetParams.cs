/*
 * Builds the command settings for one line interface as eight parallel parameter lists, each
 * filled with six entries by the constructor. The same index in every list describes the same
 * command slot. Boolean parameters start false and integer parameters start at zero.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    [Serializable]
    public class LineInterfaceCommandSetParams : CzgComponent2
    {
        public int LineInterface;

        // Параметры команд
        public List<ICzgParameter<bool>> EnableCmdTransm_Param;
        /// <summary>
        /// The lists are only filled by the constructor, so each holds exactly six parameters right
        /// after construction.
        /// </summary>
        public List<ICzgParameter<bool>> EnableCmdRec_Param;
        public List<ICzgParameter<int>> TransmAddr_Param;
        public List<ICzgParameter<int>> RecAddr_Param;
        public List<ICzgParameter<int>> CmdCount_Param;
        public List<ICzgParameter<int>> CmdReserv_Param;
        public List<ICzgParameter<int>> TransAddrReserv_Param;
        public List<ICzgParameter<int>> RecAddrReserv_Param;

        /// <summary>
        /// The name is a fixed string, so every instance reports the same name whatever line
        /// interface index it was built with.
        /// </summary>
        public override string ComponentName
        {
            get { return "DigitalInterfaceUnit_CommandSetParams"; }
        }

        public LineInterfaceCommandSetParams(CzgConfig2 owner, Int32 lineInterfaceIndex)
            : base(owner)
        {
            // Changing this count changes the length of all eight lists together.
            const Int32 cmdCount = 6;

            EnableCmdTransm_Param = new List<ICzgParameter<bool>>();
            EnableCmdRec_Param = new List<ICzgParameter<bool>>();
            TransmAddr_Param = new List<ICzgParameter<int>>();
            RecAddr_Param = new List<ICzgParameter<int>>();
            CmdCount_Param = new List<ICzgParameter<int>>();
            CmdReserv_Param = new List<ICzgParameter<int>>();
            TransAddrReserv_Param = new List<ICzgParameter<int>>();
            RecAddrReserv_Param = new List<ICzgParameter<int>>();

            // Each pass adds one entry to every list, so slot i lines up across all of them.
            for (int i = 0; i < cmdCount; i++)
            {
                EnableCmdTransm_Param.Add(CreateCzgParameter(false));
                EnableCmdRec_Param.Add(CreateCzgParameter(false));
                TransmAddr_Param.Add(CreateCzgParameter(0));
                RecAddr_Param.Add(CreateCzgParameter(0));
                CmdCount_Param.Add(CreateCzgParameter(0));
                CmdReserv_Param.Add(CreateCzgParameter(0));
                TransAddrReserv_Param.Add(CreateCzgParameter(0));
                RecAddrReserv_Param.Add(CreateCzgParameter(0));
            }

            // The index is stored as given, with no range check.
            this.LineInterface = lineInterfaceIndex;
        }
    }
}
