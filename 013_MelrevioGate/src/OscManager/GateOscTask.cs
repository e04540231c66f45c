/*
 * Wraps a BaseTask with an oscillogram load state that starts at Idle, and extends FileOpParams
 * with a current load position and a list of file names.
 */
using System;
using System.Collections.Generic;
using Melrevio.Common;
using Melrevio.Gate.FileManager;

namespace Melrevio.Gate.OscManager
{
    class GateOscTask
    {
        public BaseTask Task;
        public OscillLoadOpState State = OscillLoadOpState.Idle;

        public GateOscTask(BaseTask task)
        {
            Task = task;
        }
    }

    class OscLoadOpParams : FileOpParams
    {
        public int CurrentOscLoadPos;
        public List<String> OscFileNames = new List<String>();
    }
}
