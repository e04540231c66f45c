/*
 * Holds eleven child block instances with the REAL inputs deltalabs and KD, the INT input NMA, the
 * BOOL inputs eTWS and RST and the REAL output Thr, and runs their lifecycle. The constructor
 * allocates every child. Init swaps each child for a freshly initialised instance and, only if all
 * of them succeed, clears eTWS. RInit re-initialises the ten children that report a status, and
 * Destroy tears each child down and hands it to __FREE.__Process. All three methods walk the
 * children from offDelay_1 to Switch_Real_2 in one order and return -1 at the first nonzero child
 * status.
 */
using System;
using Pilot.Iec61131;
using PILOT_61131;
using PILOT_RT;
namespace WAVE_7949_3_3_8
{
    [FUNCTION_BLOCK]
    [Serializable]
    public sealed class AdaptiveThr
    {
        [VAR_INPUT("REAL")]
        public float deltalabs;
        [VAR_INPUT("REAL")]
        public float KD;
        /// <summary>
        /// INT maps to C# short, so NMA can hold only -32768 to 32767.
        /// </summary>
        [VAR_INPUT("INT")]
        public short NMA;
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_1;
        [FUNCTION_BLOCK]
        public Switch_Real Switch_Real_1;
        [FUNCTION_BLOCK]
        public Switch_Real Switch_Real_2;
        [VAR_INPUT("BOOL")]
        public bool eTWS;
        [VAR_OUTPUT("REAL")]
        public float Thr;
        [FUNCTION_BLOCK]
        public trigger_sub trigger_sub_1;
        [FUNCTION_BLOCK]
        public SR SR_1;
        [VAR_INPUT("BOOL")]
        public bool RST;
        [FUNCTION_BLOCK]
        public MAF_100 MAF_100_1;
        /// <summary>
        /// Carries no VAR_ attribute. Unlike eTWS, Init does not reset it, so its value survives a
        /// repeated Init.
        /// </summary>
        public float MAFLoop;
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_3;
        [FUNCTION_BLOCK]
        public trigger_sub trigger_sub_2;
        [FUNCTION_BLOCK]
        public offDelay offDelay_1;
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_2;
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_4;
        /// <summary>
        /// Allocation only, in declaration order. Init later replaces every one of these instances
        /// in its own order.
        /// </summary>
        public AdaptiveThr()
        {
            Delay_21_1     = new Delay_21();
            Switch_Real_1  = new Switch_Real();
            Switch_Real_2  = new Switch_Real();
            trigger_sub_1  = new trigger_sub();
            SR_1           = new SR();
            MAF_100_1      = new MAF_100();
            Delay_21_3     = new Delay_21();
            trigger_sub_2  = new trigger_sub();
            offDelay_1     = new offDelay();
            Delay_21_2     = new Delay_21();
            Delay_21_4     = new Delay_21();
        }

        /// <summary>
        /// Builds offDelay_1 first and Switch_Real_2 last. Any nonzero child status, for instance
        /// 3, becomes -1 and stops the walk; children after the failing one keep the constructor's
        /// uninitialised instances.
        /// </summary>
        public short Init()
        {
            //Instantiations/subscriptions
            offDelay tmpVar_offDelay_1 = new offDelay();
            // The field is assigned before Init is called on the new instance. A failing child
            // therefore stays in its field in place of the constructor's instance.
            offDelay_1 = tmpVar_offDelay_1;
            if (tmpVar_offDelay_1.Init() != 0)
            {
                return -1;
            }
            Delay_21 tmpVar_Delay_21_1 = new Delay_21();
            Delay_21_1 = tmpVar_Delay_21_1;
            if (tmpVar_Delay_21_1.Init() != 0)
            {
                return -1;
            }
            Switch_Real tmpVar_Switch_Real_1 = new Switch_Real();
            Switch_Real_1 = tmpVar_Switch_Real_1;
            if (tmpVar_Switch_Real_1.Init() != 0)
            {
                return -1;
            }
            MAF_100 tmpVar_MAF_100_1 = new MAF_100();
            MAF_100_1 = tmpVar_MAF_100_1;
            if (tmpVar_MAF_100_1.Init() != 0)
            {
                return -1;
            }
            Delay_21 tmpVar_Delay_21_3 = new Delay_21();
            Delay_21_3 = tmpVar_Delay_21_3;
            if (tmpVar_Delay_21_3.Init() != 0)
            {
                return -1;
            }
            // SR_1 is set up through __Init, which returns no status, so it can never be the
            // reason Init fails.
            SR tmpVar_SR_1 = new SR();
            SR_1 = tmpVar_SR_1;
            tmpVar_SR_1.__Init();
            Delay_21 tmpVar_Delay_21_4 = new Delay_21();
            Delay_21_4 = tmpVar_Delay_21_4;
            if (tmpVar_Delay_21_4.Init() != 0)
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
            trigger_sub tmpVar_trigger_sub_2 = new trigger_sub();
            trigger_sub_2 = tmpVar_trigger_sub_2;
            if (tmpVar_trigger_sub_2.Init() != 0)
            {
                return -1;
            }
            // This is the last child. Control reaches the eTWS reset below only if it and every
            // earlier child returned 0, so a failed Init leaves eTWS at its previous value.
            Switch_Real tmpVar_Switch_Real_2 = new Switch_Real();
            Switch_Real_2 = tmpVar_Switch_Real_2;
            if (tmpVar_Switch_Real_2.Init() != 0)
            {
                return -1;
            }
            // Init Local variables
            eTWS = false;
            return 0;
        }

        /// <summary>
        /// Uses Init's order with SR_1 left out. It acts on the current instances without replacing
        /// them, and it stops with -1 at the first nonzero result, so later children are not
        /// re-initialised.
        /// </summary>
        public short RInit()
        {
            // Internal instances
            if (offDelay_1.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_1.RInit() != 0)
            {
                return -1;
            }
            if (Switch_Real_1.RInit() != 0)
            {
                return -1;
            }
            if (MAF_100_1.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_3.RInit() != 0)
            {
                return -1;
            }
            if (Delay_21_4.RInit() != 0)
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
            if (trigger_sub_2.RInit() != 0)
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
        /// Follows Init's order, destroying each child and then passing it to __FREE.__Process. If
        /// a status-reporting child's Destroy returns nonzero, the method returns -1 immediately.
        /// That child is then not freed, and nothing after it is destroyed or freed. A failure in
        /// MAF_100_1, say, leaves Delay_21_3 through Switch_Real_2 untouched.
        /// </summary>
        public short Destroy()
        {
            if (offDelay_1.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(offDelay_1);
            if (Delay_21_1.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_1);
            if (Switch_Real_1.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Switch_Real_1);
            if (MAF_100_1.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(MAF_100_1);
            if (Delay_21_3.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_3);
            // __Destroy returns no status, so SR_1 is always freed once the walk reaches it.
            SR_1.__Destroy();
            __FREE.__Process(SR_1);
            if (Delay_21_4.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(Delay_21_4);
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
            if (trigger_sub_2.Destroy() != 0)
            {
                return -1;
            }
            __FREE.__Process(trigger_sub_2);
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
