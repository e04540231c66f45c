/*
 * Holds one ProtectParameterExpression for each of the language slots Ru, En and Es, exposed
 * through IExpressionLocalizable. Each slot is stored in a *_Param auto-property that the
 * short-named property only wraps, so writing either name changes the same value.
 */
using System;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LZGLangExpressionParameter : IExpressionLocalizable
    {
        #region Constructor and Destructor

        /// <summary>
        /// Each argument is stored unchanged, and nulls are not checked.
        /// </summary>
        public LZGLangExpressionParameter(ProtectParameterExpression ru, ProtectParameterExpression en, ProtectParameterExpression es)
        {
            Ru = ru;
            En = en;
            Es = es;
        }

        #endregion //Constructor and Destructor

        #region Properties

        public ProtectParameterExpression Ru_Param { get; set; }
        public ProtectParameterExpression En_Param { get; set; }
        public ProtectParameterExpression Es_Param { get; set; }

        public ProtectParameterExpression Ru
        {
            get { return Ru_Param; }
            set { Ru_Param = value; }
        }
        public ProtectParameterExpression En
        {
            get { return En_Param; }
            set { En_Param = value; }
        }
        public ProtectParameterExpression Es
        {
            get { return Es_Param; }
            set { Es_Param = value; }
        }

        #endregion //Properties
    }
}
