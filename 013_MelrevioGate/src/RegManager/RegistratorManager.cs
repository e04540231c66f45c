/*
 * Holds plain data for registrator operations, with no logic of its own. GateRegTask pairs a
 * BaseTask with a command, an operation state that starts at REG_IDLE and a FileMethod flag.
 * RegOpParams carries per-operation counters, byte offsets, a byte buffer and a TermRegistrator3
 * reference.
 */
using System.Collections.Generic;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.Gate.Properties;
using Melrevio.ARMLib.Registrator.RegParser;

namespace Melrevio.Gate.RegManager
{
    class GateRegTask
    {
        public BaseTask Task;
        public GateRegCommand Command = GateRegCommand.None;

        public GateRegOpState State = GateRegOpState.REG_IDLE;

        public bool FileMethod = false;

        /*Конструктор для установки задания в диспетчере
         */
        public GateRegTask(BaseTask task, GateRegCommand command)
        {
            Task = task;
            Command = command;
            // Every task built through this constructor starts with the file method off.
            FileMethod = false;
        }
    }

    class RegOpParams
    {
        public int RegSendIndex;
        public int RegSendFirstPos;
        public int RegProgress;

        public int ReadedSliceCount;
        public int NewSlicesCount;

        //Смещение в байтах до последнего считанного среза в файле
        public int CurrentSlicesOffset;

        //Общий размер блоков считанных срезов в байтах
        public int AllSlicesSize = 0;

        public int RegInfoSize;
        public int RegInfoCurrentPos;

        /// <summary>
        /// The buffer starts as an empty list, so a new RegOpParams never holds a null buffer.
        /// </summary>
        public List<byte> RegInfoBuf = new List<byte>();

        public TermRegistrator3 Registrator;

        public bool RegReseted = false;
    }
}
