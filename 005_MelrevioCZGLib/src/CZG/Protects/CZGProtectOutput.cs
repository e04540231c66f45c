/*
 * Represents one output of a protection in a configuration. All descriptive values are read from
 * the library output passed to the constructor. Only the Explotable flag is editable, and it is
 * stored in an ICzgParameter created with its type default. The descriptive properties are virtual
 * so that CZGROOutput can supply its own values while passing no library output.
 */
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>
    /// Выходная уставка для защиты в параметрах блок-схемы.
    /// </summary>
    [System.Serializable]
    public class CZGProtectOutput : CzgChildElementBase<CZGProtect, CZGProtectOutputList>, 
        ICzgProtectOutput
    {
        readonly LZGProtectOutput m_LZGOutput;

        #region ICzgParameter
        public ICzgParameter<bool> Explotable_Param { get; private set; }
        #endregion

        /// <summary>Выход пригоден для эксплуатации.</summary>
        public bool Explotable
        {
            get { return GetCzgParameterValue(Explotable_Param); }
            set { SetCzgParameterValue(Explotable_Param, value); }
        }

        /// <summary>
        /// Null for outputs created without a library output, such as CZGROOutput.
        /// </summary>
        public LZG.Protects.LZGProtectOutput LZGOutput
        {
            get { return m_LZGOutput; }
        }

        /// <summary>
        /// These getters dereference m_LZGOutput, so a subclass that passes null must override all
        /// of them, as CZGROOutput does.
        /// </summary>
        public virtual string Name { get { return m_LZGOutput.Name; } }

        public virtual int SRAB_ZA_Bit { get { return m_LZGOutput.SRAB_ZA_Bit; } }

        public virtual string FSLabel { get { return m_LZGOutput.FSLabel; } }

        public virtual ProtectOutputType OutputType { get { return m_LZGOutput.OutputType; } }

        public virtual ProtectOutputLCDShowing LCDShowing { get { return m_LZGOutput.LCDShowing; } }

        public CZGProtectOutput(CZGProtectOutputList owner, LZGProtectOutput lzgOutput)
            :base(owner)
        {
            m_LZGOutput = lzgOutput;
            Explotable_Param = CreateCzgParameter<bool>();
        }
    }
}
