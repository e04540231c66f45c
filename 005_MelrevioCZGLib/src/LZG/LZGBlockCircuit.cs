using System;


namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// Класс, описывающий циепь блока
    /// </summary>
    [Serializable]
    public class LZGBlockCircuit
    {
        /// <summary>
        /// Цепь может быть сбросом, приемом или не использоваться в блоке
        /// </summary>
		public Block8Type EightType
        {
            get { return m_EightType; }
        }

        /// <summary>
        /// Цепь может быть входом, выходом или внутренней;
        /// </summary>
        public BlockCircuitDirection Direction
        {
            get
            {

                // Recept groups are inputs; Signal, Unhook, Virtual and UnhookSignal groups are
                // outputs. Every other type, including None, has no direction.
                switch (EightType)
                {
                    case Block8Type.Recept:
                        return BlockCircuitDirection.Input;

                    case Block8Type.Signal:
                    case Block8Type.Unhook:
                    case Block8Type.Virtual:
                    case Block8Type.UnhookSignal:
                        return BlockCircuitDirection.Output;

                    default:
                        return BlockCircuitDirection.None;
                }

            }
        }

        private Block8Type m_EightType = Block8Type.None;

        public LZGBlockCircuit(Block8Type block8Type)
        {
            m_EightType = block8Type;
        }
    }
}
