/*
 * Holds thirteen child blocks, namely three R_TRIG, two F_TRIG, three SR, one countUp, two
 * Delay_21 and two Delay_21_Bool. It also holds the BOOL inputs pTWS and RST, the INT input TWSRO
 * and the BOOL output eTWS, and runs the lifecycle of these children. The constructor allocates
 * every child, and Init replaces each with a freshly initialised instance. RInit and Destroy then
 * act on whatever instances Init left in the fields. All three methods keep one relative order and
 * return -1 at the first nonzero child status.
 */
using System;
using Pilot.Iec61131;
using PILOT_61131;
using PILOT_RT;
namespace WAVE_7949_3_3_8
{
    [FUNCTION_BLOCK]
    [Serializable]
    public sealed class ReturnControl
    {
        [VAR_INPUT("BOOL")]
        public bool pTWS;
        /// <summary>
        /// INT maps to C# short, so TWSRO can hold only -32768 to 32767.
        /// </summary>
        [VAR_INPUT("INT")]
        public short TWSRO;
        [VAR_INPUT("BOOL")]
        public bool RST;
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_1;
        [FUNCTION_BLOCK]
        public R_TRIG R_TRIG_1;
        [FUNCTION_BLOCK]
        public F_TRIG F_TRIG_1;
        [FUNCTION_BLOCK]
        public SR SR_1;
        [FUNCTION_BLOCK]
        public countUp countUp_1;
        [FUNCTION_BLOCK]
        public R_TRIG R_TRIG_2;
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_2;
        [FUNCTION_BLOCK]
        public R_TRIG R_TRIG_3;
        [FUNCTION_BLOCK]
        public F_TRIG F_TRIG_2;
        [FUNCTION_BLOCK]
        public SR SR_3;
        [VAR_OUTPUT("BOOL")]
        public bool eTWS;
        [FUNCTION_BLOCK]
        public SR SR_2;
        [FUNCTION_BLOCK]
        public Delay_21_Bool Delay_21_Bool_1;
        [FUNCTION_BLOCK]
        public Delay_21_Bool Delay_21_Bool_2;
        public ReturnControl()
        {
            // Allocation only, so every field is non-null right after construction. Init discards
            // these instances and builds its own.
            Delay_21_1     = new Delay_21();
            R_TRIG_1       = new R_TRIG();
            F_TRIG_1       = new F_TRIG();
            SR_1           = new SR();
            countUp_1      = new countUp();
            R_TRIG_2       = new R_TRIG();
            Delay_21_2     = new Delay_21();
            R_TRIG_3       = new R_TRIG();
            F_TRIG_2       = new F_TRIG();
            SR_3           = new SR();
            SR_2           = new SR();
            Delay_21_Bool_1 = new Delay_21_Bool();
            Delay_21_Bool_2 = new Delay_21_Bool();
        }

        /// <summary>
        /// F_TRIG_1 is built before R_TRIG_1 here, the reverse of StartControl. Only countUp_1, the
        /// Delay_21 and the Delay_21_Bool blocks can make Init return -1.
        /// </summary>
        public short Init()
        {
            //Instantiations/subscriptions
            F_TRIG tmpVar_F_TRIG_1 = new F_TRIG();
            F_TRIG_1 = tmpVar_F_TRIG_1;
            tmpVar_F_TRIG_1.__Init();
            R_TRIG tmpVar_R_TRIG_1 = new R_TRIG();
            R_TRIG_1 = tmpVar_R_TRIG_1;
            tmpVar_R_TRIG_1.__Init();
            SR tmpVar_SR_1 = new SR();
            SR_1 = tmpVar_SR_1;
            tmpVar_SR_1.__Init();
            // countUp_1 is the first child whose status is checked. If it fails, Init returns -1
            // with F_TRIG_1, R_TRIG_1 and SR_1 already replaced and initialised, while every later
            // field still holds the constructor's instance.
            countUp tmpVar_countUp_1 = new countUp();
            countUp_1 = tmpVar_countUp_1;
            if (tmpVar_countUp_1.Init() != 0)
            {
                return -1;
            }
            SR tmpVar_SR_2 = new SR();
            SR_2 = tmpVar_SR_2;
            tmpVar_SR_2.__Init();
            R_TRIG tmpVar_R_TRIG_2 = new R_TRIG();
            R_TRIG_2 = tmpVar_R_TRIG_2;
            tmpVar_R_TRIG_2.__Init();
            // The field takes the new instance before its Init runs, so a failing Delay_21_1 stays
            // in place.
            Delay_21 tmpVar_Delay_21_1 = new Delay_21();
            Delay_21_1 = tmpVar_Delay_21_1;
            if (tmpVar_Delay_21_1.Init() != 0)
            {
                return -1;
            }
            Delay_21 tmpVar_Delay_21_2 = new Delay_21();
            Delay_21_2 = tmpVar_Delay_21_2;
            if (tmpVar_Delay_21_2.Init() != 0)
            {
                return -1;
            }
            // Delay_21_Bool_2 is initialised before Delay_21_Bool_1, and RInit and Destroy keep
            // that same order.
            Delay_21_Bool tmpVar_Delay_21_Bool_2 = new Delay_21_Bool();
            Delay_21_Bool_2 = tmpVar_Delay_21_Bool_2;
            if (tmpVar_Delay_21_Bool_2.Init() != 0)
            {
                return -1;
            }
            Delay_21_Bool tmpVar_Delay_21_Bool_1 = new Delay_21_Bool();
            Delay_21_Bool_1 = tmpVar_Delay_21_Bool_1;
            if (tmpVar_Delay_21_Bool_1.Init() != 0)
            {
                return -1;
            }
            // The last three children use __Init, which returns no status. Once Delay_21_Bool_1
            // succeeds, Init is certain to return 0.
            R_TRIG tmpVar_R_TRIG_3 = new R_TRIG();
            R_TRIG_3 = tmpVar_R_TRIG_3;
            tmpVar_R_TRIG_3.__Init();
            F_TRIG tmpVar_F_TRIG_2 = new F_TRIG();
            F_TRIG_2 = tmpVar_F_TRIG_2;
            tmpVar_F_TRIG_2.__Init();
            SR tmpVar_SR_3 = new SR();
            SR_3 = tmpVar_SR_3;
            tmpVar_SR_3.__Init();
            return 0;
        }

        /// <summary>
        /// Only countUp_1 and the two Delay_21_Bool blocks are re-initialised. Delay_21_1 and
        /// Delay_21_2 are built by Init but never re-initialised, and never released by Destroy.
        /// </summary>
        public short RInit()
        {
            // Internal instances
            if (countUp_1.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_Bool_2.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_Bool_1.RInit() != 0)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Destroys and frees the children in Init's order. The R_TRIG, F_TRIG and SR blocks go
        /// through __Destroy, which gives no status. A nonzero Destroy from countUp_1 or either
        /// Delay_21_Bool returns -1 at once and leaves that child unfreed. For example, a failure
        /// in Delay_21_Bool_2 leaves Delay_21_Bool_1, R_TRIG_3, F_TRIG_2 and SR_3 neither destroyed
        /// nor freed.
        /// </summary>
        public short Destroy()
        {
            F_TRIG_1.__Destroy();
            __FREE.__Process(F_TRIG_1);
            R_TRIG_1.__Destroy();
            __FREE.__Process(R_TRIG_1);
            SR_1.__Destroy();
            __FREE.__Process(SR_1);
            if (countUp_1.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(countUp_1);
            SR_2.__Destroy();
            __FREE.__Process(SR_2);
            R_TRIG_2.__Destroy();
            __FREE.__Process(R_TRIG_2);
            if (Delay_21_Bool_2.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_Bool_2);
            if (Delay_21_Bool_1.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_Bool_1);
            R_TRIG_3.__Destroy();
            __FREE.__Process(R_TRIG_3);
            F_TRIG_2.__Destroy();
            __FREE.__Process(F_TRIG_2);
            SR_3.__Destroy();
            __FREE.__Process(SR_3);
            // Returned only when countUp_1 and both Delay_21_Bool blocks gave 0 from Destroy.
            return 0;
        }
    }
}
