/*
 * Exercises the PLC function blocks one scan at a time. Each test creates a block, calls Init,
 * sets its input fields and runs Cycle, which brackets the block's Exec with TASK.PROLOG and
 * TASK.EPILOG on the same block object and requires all three to return 0. Outputs are read after
 * every cycle and often collected into a string of 0s and 1s, so a whole sequence is compared at
 * once.
 */
using System;
using PILOT_RT;
using WAVE_7949_3_3_8;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// The function blocks of 004 (PLC code), run the way the runtime runs them: Init once, then
    /// per cycle the inputs are set and Exec runs between TASK.PROLOG and TASK.EPILOG.
    /// </summary>
    public class PlcBlocksTests
    {
        /// <summary>
        /// Takes Exec as a delegate so any block type fits. Prolog, exec and epilog run in the
        /// order the runtime uses, and a nonzero status from any step fails the test at that step.
        /// </summary>
        private static void Cycle(object block, Func<short> exec)
        {
            Assert.Equal(0, TASK.PROLOG(block));
            Assert.Equal(0, exec());
            Assert.Equal(0, TASK.EPILOG(block));
        }

        [Fact]
        public void CountUpHitsEveryNthIncrementAndResetDiscardsTheCycle()
        {
            var b = new countUp();
            b.Init();
            b.n = 3;
            var hits = "";
            // With n = 3, the increments on cycles 1, 3 and 4 bring the count to 1, 2 and 3, so
            // Hit is true on cycle 4. Cycles 5 to 7 count 1, 2, 3 again and hit on cycle 7, which
            // gives 0001001.
            foreach (bool inc in new[] { true, false, true, true, true, true, true })
            {
                b.Inc = inc;
                Cycle(b, b.Exec);
                hits += b.Hit ? "1" : "0";
            }
            Assert.Equal("0001001", hits);
            // Inc and RST are both true in this cycle, and countI ends at 0, so reset takes
            // precedence over the increment within the same cycle.
            b.Inc = true; b.RST = true;
            Cycle(b, b.Exec);
            Assert.Equal(0, b.countI);
        }

        [Fact]
        public void OffDelayHoldsOutForSetCyclesAfterInFalls()
        {
            var b = new offDelay();
            b.Init();
            b.SET = 3;
            var outs = "";
            // With SET = 3, IN falls on cycle 2 and OUT stays true for cycles 2, 3 and 4, then
            // drops on cycle 5: 11110.
            foreach (bool input in new[] { true, false, false, false, false })
            {
                b.IN = input;
                Cycle(b, b.Exec);
                outs += b.OUT ? "1" : "0";
            }
            Assert.Equal("11110", outs);
            b.IN = true; Cycle(b, b.Exec);
            // EN is raised on the same cycle in which IN falls, and OUT is already false at the
            // end of it, so the off-delay hold does not run in this case.
            b.IN = false; b.EN = true; Cycle(b, b.Exec);
            Assert.False(b.OUT);
        }

        [Fact]
        public void OnDelay120RisesOnlyAfter1200CyclesAndResetRestartsIt()
        {
            var b = new onDelay_120();
            b.Init();
            b.IN = true;
            // OUT stays false through all 1200 cycles with IN true and first becomes true on cycle
            // 1201.
            for (int i = 0; i < 1200; i++)
            {
                Cycle(b, b.Exec);
                Assert.False(b.OUT);
            }
            Cycle(b, b.Exec);
            Assert.True(b.OUT);
            // RST drops OUT on the very next cycle even though IN stays true.
            b.RST = true;
            Cycle(b, b.Exec);
            Assert.False(b.OUT);
        }

        [Fact]
        public void SwitchRealPassesIn1WhenGElseIn0()
        {
            var b = new Switch_Real();
            b.Init();
            b.IN0 = 1.5f; b.IN1 = -7f;
            Cycle(b, b.Exec);
            Assert.Equal(1.5f, b.OUT);
            b.G = true;
            Cycle(b, b.Exec);
            Assert.Equal(-7f, b.OUT);
        }

        [Fact]
        public void TriggerSubSamplesOnRisingClockAndHoldsUntilReset()
        {
            var b = new trigger_sub();
            b.Init();
            // CLK is true on the first cycle after Init and IN is sampled, so that first true
            // clock counts as a rising edge.
            b.IN = 5f; b.CLK = true;
            Cycle(b, b.Exec);
            Assert.Equal(5f, b.OUT);
            // While CLK stays true a new IN is not taken; only the next false-to-true change, on
            // the fourth cycle, takes 9.
            b.IN = 9f;
            Cycle(b, b.Exec);
            Assert.Equal(5f, b.OUT);
            b.CLK = false;
            Cycle(b, b.Exec);
            Assert.Equal(5f, b.OUT);
            b.CLK = true;
            Cycle(b, b.Exec);
            Assert.Equal(9f, b.OUT);
            // RST clears OUT to 0 rather than keeping the last sample.
            b.RST = true;
            Cycle(b, b.Exec);
            Assert.Equal(0f, b.OUT);
        }

        [Fact]
        public void NonAdaptiveIOStartsWhenDeltaReachesIS()
        {
            var b = new NonAdaptiveIO();
            b.Init();
            b.IS = 2f;
            // 1.9 is below IS = 2, so nTWS stays false. 2 equals IS and sets it, so the comparison
            // includes equality.
            b.deltal = 1.9f;
            Cycle(b, b.Exec);
            Assert.False(b.nTWS);
            b.deltal = 2f;
            Cycle(b, b.Exec);
            Assert.True(b.nTWS);
            // NaN compares false with every value, yet nTWS stays true, so once set it is not
            // cleared by this input.
            b.deltal = float.NaN;
            Cycle(b, b.Exec);
            Assert.True(b.nTWS);
        }

        [Fact]
        public void AbsNewGivesTheMagnitude()
        {
            // ABS_new is used through a static Exec that returns the value itself instead of a
            // status code.
            Assert.Equal(2.5f, ABS_new.Exec(-2.5f));
            Assert.Equal(3f, ABS_new.Exec(3f));
        }

        [Fact]
        public void StartAndReturnControlInitClearTheirDelayLines()
        {
            var s = new StartControl();
            // The delay-line fields are dirtied first, so the checks after Init show that Init
            // resets them; Init returns 0 as its status.
            s.Delay_21_1.OUT = 5f; s.Delay_21_2.i = 3;
            Assert.Equal(0, s.Init());
            Assert.Equal(0f, s.Delay_21_1.OUT);
            Assert.Equal(0, s.Delay_21_2.i);
            var r = new ReturnControl();
            r.Delay_21_1.OUT = 5f; r.Delay_21_2.i = 3;
            Assert.Equal(0, r.Init());
            Assert.Equal(0f, r.Delay_21_1.OUT);
            Assert.Equal(0, r.Delay_21_2.i);
        }
    }
}
