/*
 * Three nested function blocks form a tree. TimeEstimationMod owns StartIO, LFI and Delay_21.
 * StartIO owns AdaptiveDiff, AdaptiveIO, NonAdaptiveIO, StartControl, ReturnControl, two delay
 * blocks and an edge trigger. AdaptiveIO owns AdaptiveThr, two SR latches, an on-delay, a real
 * switch and a bool delay. Each constructor fills the child fields, but Init replaces most of them
 * with fresh instances and calls their Init, so one Init on TimeEstimationMod builds the whole
 * tree depth first. RInit and Destroy visit the children in the order Init creates them, and
 * Destroy runs each child's Destroy before passing it to __FREE.__Process.
 */
using System;
using Pilot.Iec61131;
using PILOT_61131;
using PILOT_RT;
using WAVE_7949_3_3_8.PILOT_FL_LIB;

namespace WAVE_7949_3_3_8 {

    [FUNCTION_BLOCK]
    [Serializable]
    public sealed class AdaptiveIO {

        [VAR_INPUT("REAL")]
        public float deltal;

        [VAR_INPUT("BOOL")]
        public bool RST;

        [VAR_INPUT("REAL")]
        public float KR;

        [VAR_INPUT("INT")]
        public short NMA;

        [VAR_INPUT("REAL")]
        public float KD;

        [FUNCTION_BLOCK]
        public AdaptiveThr AdaptiveThr_1;

        [FUNCTION_BLOCK]
        public SR SR_1;

        [FUNCTION_BLOCK]
        public onDelay_120 onDelay_120_1;

        [VAR_OUTPUT("BOOL")]
        public bool aTWS;

        [VAR_OUTPUT("REAL")]
        public float Thr;

        [FUNCTION_BLOCK]
        public Switch_Real Switch_Real_1;

        [FUNCTION_BLOCK]
        public SR SR_2;

        /// <summary>
        /// Although declared as an input, eTWS is cleared to false by Init along with the aTWS
        /// output.
        /// </summary>
        [VAR_INPUT("BOOL")]
        public bool eTWS;

        [FUNCTION_BLOCK]
        public Delay_21_Bool Delay_21_Bool_1;

        /// <summary>
        /// SR_2 and Switch_Real_1 are created only here. Init replaces the other four children, so
        /// these two keep their constructor instances.
        /// </summary>
        public AdaptiveIO() {
            this.AdaptiveThr_1 = new AdaptiveThr();
            this.SR_1 = new SR();
            this.onDelay_120_1 = new onDelay_120();
            this.Switch_Real_1 = new Switch_Real();
            this.SR_2 = new SR();
            this.Delay_21_Bool_1 = new Delay_21_Bool();
        }

        /// <summary>
        /// Replaces AdaptiveThr_1, onDelay_120_1, SR_1 and Delay_21_Bool_1 with new instances and
        /// initialises each. SR_1 uses __Init, while the others use Init. RInit and Destroy follow
        /// this same order, and both TWS flags are reset to false at the end.
        /// </summary>
        public short Init() {
            AdaptiveThr po_1219 = new AdaptiveThr();
            this.AdaptiveThr_1 = po_1219;
            int __tmp1 = po_1219.Init();
            onDelay_120 po_1220 = new onDelay_120();
            this.onDelay_120_1 = po_1220;
            int __tmp2 = po_1220.Init();
            SR po_1221 = new SR();
            this.SR_1 = po_1221;
            po_1221.__Init();
            int __tmp3 = 0;
            Delay_21_Bool po_1222 = new Delay_21_Bool();
            this.Delay_21_Bool_1 = po_1222;
            int __tmp4 = po_1222.Init();
            aTWS = false;
            eTWS = false;
            return 0;
        }

        /// <summary>
        /// Resets AdaptiveThr_1, onDelay_120_1 and Delay_21_Bool_1. Both SR latches and
        /// Switch_Real_1 get no call here and keep their state.
        /// </summary>
        public short RInit() {
            int __tmp1 = AdaptiveThr_1.RInit();
            int __tmp2 = onDelay_120_1.RInit();
            int __tmp3 = Delay_21_Bool_1.RInit();
            return 0;
        }

        /// <summary>
        /// Tears down the four children that Init created, in Init order. Each child's Destroy, or
        /// __Destroy for SR_1, runs before __FREE.__Process takes the instance.
        /// </summary>
        public short Destroy() {
            int __tmp1 = AdaptiveThr_1.Destroy();
            __FREE.__Process(AdaptiveThr_1);
            int __tmp2 = 0;
            int __tmp3 = onDelay_120_1.Destroy();
            __FREE.__Process(onDelay_120_1);
            int __tmp4 = 0;
            SR_1.__Destroy();
            int __tmp5 = 0;
            __FREE.__Process(SR_1);
            int __tmp6 = 0;
            int __tmp7 = Delay_21_Bool_1.Destroy();
            __FREE.__Process(Delay_21_Bool_1);
            int __tmp8 = 0;
            return 0;
        }
    }

    [FUNCTION_BLOCK]
    [Serializable]
    public sealed class StartIO {

        [VAR_INPUT("REAL")]
        public float I;

        [VAR_INPUT("TW_SETTINGS")]
        public PILOT_FL_LIB.TW_SETTINGS SETTINGS;

        [VAR_INPUT("BOOL")]
        public bool RST;

        [FUNCTION_BLOCK]
        public AdaptiveDiff AdaptiveDiff_1;

        [FUNCTION_BLOCK]
        public AdaptiveIO AdaptiveIO_1;

        [FUNCTION_BLOCK]
        public NonAdaptiveIO NonAdaptiveIO_1;

        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_1;

        [FUNCTION_BLOCK]
        public StartControl StartControl_1;

        [FUNCTION_BLOCK]
        public ReturnControl ReturnControl_1;

        [VAR_OUTPUT("BOOL")]
        public bool TWSend;

        /// <summary>
        /// Thr2 and eTWS carry no VAR attribute, unlike the inputs and the TWSend output.
        /// </summary>
        public float Thr2;

        [FUNCTION_BLOCK]
        public R_TRIG R_TRIG_3;

        public bool eTWS;

        [FUNCTION_BLOCK]
        public Delay_21_Bool Delay_21_Bool_1;

        /// <summary>
        /// R_TRIG_3 is created only here. Init replaces the other seven children.
        /// </summary>
        public StartIO() {
            this.AdaptiveDiff_1 = new AdaptiveDiff();
            this.AdaptiveIO_1 = new AdaptiveIO();
            this.NonAdaptiveIO_1 = new NonAdaptiveIO();
            this.Delay_21_1 = new Delay_21();
            this.StartControl_1 = new StartControl();
            this.ReturnControl_1 = new ReturnControl();
            this.R_TRIG_3 = new R_TRIG();
            this.Delay_21_Bool_1 = new Delay_21_Bool();
        }

        /// <summary>
        /// Builds children in a fixed order: AdaptiveDiff, NonAdaptiveIO, AdaptiveIO, StartControl,
        /// ReturnControl, Delay_21_Bool, Delay_21. AdaptiveIO's Init in turn builds four of its own
        /// children, so this call initialises two levels of the tree.
        /// </summary>
        public short Init() {
            AdaptiveDiff po_1271 = new AdaptiveDiff();
            this.AdaptiveDiff_1 = po_1271;
            int __tmp1 = po_1271.Init();
            NonAdaptiveIO po_1272 = new NonAdaptiveIO();
            this.NonAdaptiveIO_1 = po_1272;
            int __tmp2 = po_1272.Init();
            AdaptiveIO po_1273 = new AdaptiveIO();
            this.AdaptiveIO_1 = po_1273;
            int __tmp3 = po_1273.Init();
            StartControl po_1274 = new StartControl();
            this.StartControl_1 = po_1274;
            int __tmp4 = po_1274.Init();
            ReturnControl po_1275 = new ReturnControl();
            this.ReturnControl_1 = po_1275;
            int __tmp5 = po_1275.Init();
            Delay_21_Bool po_1276 = new Delay_21_Bool();
            this.Delay_21_Bool_1 = po_1276;
            int __tmp6 = po_1276.Init();
            Delay_21 po_1277 = new Delay_21();
            this.Delay_21_1 = po_1277;
            int __tmp7 = po_1277.Init();
            return 0;
        }

        /// <summary>
        /// Uses the same child order as Init. R_TRIG_3 is not reset and keeps its last edge state.
        /// </summary>
        public short RInit() {
            int __tmp1 = AdaptiveDiff_1.RInit();
            int __tmp2 = NonAdaptiveIO_1.RInit();
            int __tmp3 = AdaptiveIO_1.RInit();
            int __tmp4 = StartControl_1.RInit();
            int __tmp5 = ReturnControl_1.RInit();
            int __tmp6 = Delay_21_Bool_1.RInit();
            int __tmp7 = Delay_21_1.RInit();
            return 0;
        }

        /// <summary>
        /// Each child's Destroy runs before __FREE.__Process takes it. As a result, AdaptiveIO_1
        /// releases its own four children before it is freed itself.
        /// </summary>
        public short Destroy() {
            int __tmp1 = AdaptiveDiff_1.Destroy();
            __FREE.__Process(AdaptiveDiff_1);
            int __tmp2 = 0;
            int __tmp3 = NonAdaptiveIO_1.Destroy();
            __FREE.__Process(NonAdaptiveIO_1);
            int __tmp4 = 0;
            int __tmp5 = AdaptiveIO_1.Destroy();
            __FREE.__Process(AdaptiveIO_1);
            int __tmp6 = 0;
            int __tmp7 = StartControl_1.Destroy();
            __FREE.__Process(StartControl_1);
            int __tmp8 = 0;
            int __tmp9 = ReturnControl_1.Destroy();
            __FREE.__Process(ReturnControl_1);
            int __tmp10 = 0;
            int __tmp11 = Delay_21_Bool_1.Destroy();
            __FREE.__Process(Delay_21_Bool_1);
            int __tmp12 = 0;
            int __tmp13 = Delay_21_1.Destroy();
            __FREE.__Process(Delay_21_1);
            int __tmp14 = 0;
            return 0;
        }
    }

    [FUNCTION_BLOCK]
    [Serializable]
    public sealed class TimeEstimationMod {

        [VAR_INPUT("REAL")]
        public float I;

        [VAR_INPUT("INT")]
        public short TS_DELAY;

        [VAR_INPUT("TW_SETTINGS")]
        public PILOT_FL_LIB.TW_SETTINGS SETTINGS;

        [FUNCTION_BLOCK]
        public LFI LFI_1;

        [VAR_OUTPUT("BOOL")]
        public bool TWSend;

        [VAR_OUTPUT("REAL")]
        public float diff;

        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_1;

        [VAR_INPUT("BOOL")]
        public bool RST;

        [FUNCTION_BLOCK]
        public StartIO StartIO_1;

        /// <summary>
        /// All three instances created here are replaced when Init runs.
        /// </summary>
        public TimeEstimationMod() {
            this.LFI_1 = new LFI();
            this.Delay_21_1 = new Delay_21();
            this.StartIO_1 = new StartIO();
        }

        /// <summary>
        /// StartIO_1 is built and initialised first, which in turn builds the StartIO and
        /// AdaptiveIO children. LFI_1 and Delay_21_1 follow.
        /// </summary>
        public short Init() {
            StartIO po_1445 = new StartIO();
            this.StartIO_1 = po_1445;
            int __tmp1 = po_1445.Init();
            LFI po_1446 = new LFI();
            this.LFI_1 = po_1446;
            int __tmp2 = po_1446.Init();
            Delay_21 po_1447 = new Delay_21();
            this.Delay_21_1 = po_1447;
            int __tmp3 = po_1447.Init();
            return 0;
        }

        /// <summary>
        /// Delegates in Init order. The reset of StartIO_1 passes down to its children through
        /// StartIO.RInit.
        /// </summary>
        public short RInit() {
            int __tmp1 = StartIO_1.RInit();
            int __tmp2 = LFI_1.RInit();
            int __tmp3 = Delay_21_1.RInit();
            return 0;
        }

        /// <summary>
        /// Destroying StartIO_1 first releases the whole subtree under it before LFI_1 and
        /// Delay_21_1 are torn down.
        /// </summary>
        public short Destroy() {
            int __tmp1 = StartIO_1.Destroy();
            __FREE.__Process(StartIO_1);
            int __tmp2 = 0;
            int __tmp3 = LFI_1.Destroy();
            __FREE.__Process(LFI_1);
            int __tmp4 = 0;
            int __tmp5 = Delay_21_1.Destroy();
            __FREE.__Process(Delay_21_1);
            int __tmp6 = 0;
            return 0;
        }
    }
}
