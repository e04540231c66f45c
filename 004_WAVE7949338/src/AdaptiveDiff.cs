/*
 * Holds thirteen child block instances together with the REAL inputs I, Thr, ND and Q1, the BOOL
 * input RST and the REAL output deltal, and runs their lifecycle. The constructor allocates every
 * child. Init then replaces each child with a fresh, initialised instance. RInit re-initialises
 * the children that report a status, and Destroy tears each child down before handing it to
 * __FREE.__Process. All three methods visit the children in the same relative order and return -1
 * at the first nonzero child status; 0 means every checked step succeeded.
 */
using System;
using Pilot.Iec61131;
using PILOT_61131;
using PILOT_RT;
namespace WAVE_7949_3_3_8
{
    /// <summary>
    /// Marked [Serializable], so serialising an instance through .NET runtime serialization also
    /// walks every child block field, and each child type must be serializable as well.
    /// </summary>
    [FUNCTION_BLOCK]
    [Serializable]
    public sealed class AdaptiveDiff
    {
        /// <summary>
        /// The constructor fills these fields, so none is null after construction. Init overwrites
        /// each one with another new instance, so a reference taken before Init points at an object
        /// that Init has dropped.
        /// </summary>
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_1;
        [FUNCTION_BLOCK]
        public trigger_sub trigger_sub_1;
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_2;
        [FUNCTION_BLOCK]
        public Switch_Real Switch_Real_1;
        [FUNCTION_BLOCK]
        public Switch_Real Switch_Real_2;
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_3;
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_4;
        [FUNCTION_BLOCK]
        public SR SR_1;
        [FUNCTION_BLOCK]
        public R_TRIG R_TRIG_1;
        [FUNCTION_BLOCK]
        public SR SR_2;
        [FUNCTION_BLOCK]
        public Delay_21_Bool Delay_21_Bool_1;
        [FUNCTION_BLOCK]
        public Delay_21_Bool Delay_21_Bool_2;
        [FUNCTION_BLOCK]
        public Delay_21_Bool Delay_21_Bool_10;
        [VAR_INPUT("REAL")]
        public float I;
        [VAR_OUTPUT("REAL")]
        public float deltal;
        [VAR_INPUT("REAL")]
        public float Thr;
        public bool GBool;
        [VAR_INPUT("REAL")]
        public float ND;
        [VAR_INPUT("REAL")]
        public float Q1;
        [VAR_INPUT("BOOL")]
        public bool RST;
        public AdaptiveDiff()
        {
            // Allocation only. None of these instances is initialised here; that happens in Init,
            // which discards them.
            Delay_21_1     = new Delay_21();
            trigger_sub_1  = new trigger_sub();
            Delay_21_2     = new Delay_21();
            Switch_Real_1  = new Switch_Real();
            Switch_Real_2  = new Switch_Real();
            Delay_21_3     = new Delay_21();
            Delay_21_4     = new Delay_21();
            SR_1           = new SR();
            R_TRIG_1       = new R_TRIG();
            SR_2           = new SR();
            Delay_21_Bool_1 = new Delay_21_Bool();
            Delay_21_Bool_2 = new Delay_21_Bool();
            Delay_21_Bool_10 = new Delay_21_Bool();
        }

        /// <summary>
        /// Rebuilds the children from Delay_21_3 to Switch_Real_2. Any nonzero child status,
        /// whether 1 or -5, becomes -1 and ends the walk. Children after that point keep the
        /// constructor's uninitialised instances. A second call drops the previous instances
        /// without calling Destroy on them.
        /// </summary>
        public short Init()
        {
            //Instantiations/subscriptions
            Delay_21 tmpVar_Delay_21_3 = new Delay_21();
            // The field is assigned before the child's Init runs. After a failure here, Delay_21_3
            // therefore holds the new instance that failed rather than the constructor's one.
            Delay_21_3 = tmpVar_Delay_21_3;
            if (tmpVar_Delay_21_3.Init() != 0)
            {
                return -1;
            }
            Delay_21 tmpVar_Delay_21_4 = new Delay_21();
            Delay_21_4 = tmpVar_Delay_21_4;
            if (tmpVar_Delay_21_4.Init() != 0)
            {
                return -1;
            }
            Delay_21_Bool tmpVar_Delay_21_Bool_10 = new Delay_21_Bool();
            Delay_21_Bool_10 = tmpVar_Delay_21_Bool_10;
            if (tmpVar_Delay_21_Bool_10.Init() != 0)
            {
                return -1;
            }
            // SR and R_TRIG children are set up through __Init, which returns no status, so they
            // never make Init fail.
            SR tmpVar_SR_1 = new SR();
            SR_1 = tmpVar_SR_1;
            tmpVar_SR_1.__Init();
            R_TRIG tmpVar_R_TRIG_1 = new R_TRIG();
            R_TRIG_1 = tmpVar_R_TRIG_1;
            tmpVar_R_TRIG_1.__Init();
            Delay_21_Bool tmpVar_Delay_21_Bool_1 = new Delay_21_Bool();
            Delay_21_Bool_1 = tmpVar_Delay_21_Bool_1;
            if (tmpVar_Delay_21_Bool_1.Init() != 0)
            {
                return -1;
            }
            SR tmpVar_SR_2 = new SR();
            SR_2 = tmpVar_SR_2;
            tmpVar_SR_2.__Init();
            Delay_21_Bool tmpVar_Delay_21_Bool_2 = new Delay_21_Bool();
            Delay_21_Bool_2 = tmpVar_Delay_21_Bool_2;
            if (tmpVar_Delay_21_Bool_2.Init() != 0)
            {
                return -1;
            }
            Delay_21 tmpVar_Delay_21_1 = new Delay_21();
            Delay_21_1 = tmpVar_Delay_21_1;
            if (tmpVar_Delay_21_1.Init() != 0)
            {
                return -1;
            }
            trigger_sub tmpVar_trigger_sub_1 = new trigger_sub();
            trigger_sub_1 = tmpVar_trigger_sub_1;
            if (tmpVar_trigger_sub_1.Init() != 0)
            {
                return -1;
            }
            Delay_21 tmpVar_Delay_21_2 = new Delay_21();
            Delay_21_2 = tmpVar_Delay_21_2;
            if (tmpVar_Delay_21_2.Init() != 0)
            {
                return -1;
            }
            Switch_Real tmpVar_Switch_Real_1 = new Switch_Real();
            Switch_Real_1 = tmpVar_Switch_Real_1;
            if (tmpVar_Switch_Real_1.Init() != 0)
            {
                return -1;
            }
            Switch_Real tmpVar_Switch_Real_2 = new Switch_Real();
            Switch_Real_2 = tmpVar_Switch_Real_2;
            if (tmpVar_Switch_Real_2.Init() != 0)
            {
                return -1;
            }
            // Reached only when all ten status-reporting children returned 0.
            return 0;
        }

        /// <summary>
        /// Re-initialises the same ten children in Init's order, leaving out SR_1, R_TRIG_1 and
        /// SR_2. It works on whatever instances the fields hold at the time of the call, so it
        /// gives no fresh objects. A nonzero result stops the walk and leaves the later children
        /// untouched.
        /// </summary>
        public short RInit()
        {
            // Internal instances
            if (Delay_21_3.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_4.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_Bool_10.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_Bool_1.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_Bool_2.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_1.RInit() != 0)
            {
                return -1;
            }
            if (trigger_sub_1.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_2.RInit() != 0)
            {
                return -1;
            }
            if (Switch_Real_1.RInit() != 0)
            {
                return -1;
            }
            if (Switch_Real_2.RInit() != 0)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Each child is destroyed and then passed to __FREE.__Process, in Init's order. If a
        /// status-reporting child's Destroy returns nonzero, the method returns -1 at once. That
        /// child is then never passed to __FREE.__Process, and every later child is neither
        /// destroyed nor freed. For example, a failure in Delay_21_1 leaves trigger_sub_1,
        /// Delay_21_2 and both Switch_Real blocks untouched.
        /// </summary>
        public short Destroy()
        {
            if (Delay_21_3.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_3);
            if (Delay_21_4.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_4);
            if (Delay_21_Bool_10.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_Bool_10);
            // __Destroy gives no status, so SR and R_TRIG children are always freed once reached.
            SR_1.__Destroy();
            __FREE.__Process(SR_1);
            R_TRIG_1.__Destroy();
            __FREE.__Process(R_TRIG_1);
            if (Delay_21_Bool_1.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_Bool_1);
            SR_2.__Destroy();
            __FREE.__Process(SR_2);
            if (Delay_21_Bool_2.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_Bool_2);
            if (Delay_21_1.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_1);
            if (trigger_sub_1.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(trigger_sub_1);
            if (Delay_21_2.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_2);
            if (Switch_Real_1.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Switch_Real_1);
            if (Switch_Real_2.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Switch_Real_2);
            // Returned only when all ten checked Destroy calls gave 0.
            return 0;
        }
    }
}
