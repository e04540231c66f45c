/*
 * Defines bitmap-based dynamic elements. Each one fixes a default width and height and, when
 * asked, registers bitmap states by file name through CreateState. Every class except Logo has an
 * empty parameterless constructor plus one taking a bool that defaults to false. C# prefers the
 * overload needing no default arguments, so a plain new X() runs the empty one and sets neither
 * size nor states. Passing false sets only the size, and passing true also adds the states.
 * Positions below count CreateState calls from zero.
 */
using System;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// A 24 by 36 element with eight states. Four bitmaps are listed and then the same four again,
    /// so positions i and i + 4 name the same file; for example, positions 1 and 5 both use
    /// B_T.bmp.
    /// </summary>
    [Serializable]
    public class Switch110Vertical : UserDynamicElement
    {
        /// <summary>
        /// Chosen by a plain new Switch110Vertical(), leaving width, height and states as the base
        /// class sets them.
        /// </summary>
        public Switch110Vertical()
        {
        }

        /// <summary>
        /// The size is set whatever the flag is, and only the state list depends on it.
        /// </summary>
        public Switch110Vertical(bool states = false)
        {
            Width = 24;
            Height = 36;
            if (states)
            {
                CreateState("B_U.bmp");
                CreateState("B_T.bmp");
                CreateState("B_C.bmp");
                CreateState("B_F.bmp");
                CreateState("B_U.bmp");
                CreateState("B_T.bmp");
                CreateState("B_C.bmp");
                CreateState("B_F.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.Switch110Vertical; }
        }
    }

    /// <summary>
    /// Same doubled four-bitmap pattern as the vertical switch, at 36 by 24 and with a trailing 1
    /// in each file name.
    /// </summary>
    [Serializable]
    public class Switch110Horizontal : UserDynamicElement
    {
        public Switch110Horizontal()
        {
        }

        public Switch110Horizontal(bool states = false)
        {
            Width = 36;
            Height = 24;

            if (states)
            {
                CreateState("B_U1.bmp");
                CreateState("B_T1.bmp");
                CreateState("B_C1.bmp");
                CreateState("B_F1.bmp");
                CreateState("B_U1.bmp");
                CreateState("B_T1.bmp");
                CreateState("B_C1.bmp");
                CreateState("B_F1.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.Switch110Vertical; }
        }
    }

    /// <summary>
    /// An 18 by 24 element with eight states: D_U, D_T, D_C and D_F, then the same four again at
    /// positions 4 to 7.
    /// </summary>
    [Serializable]
    public class Breaker110Vertical : UserDynamicElement
    {
        public Breaker110Vertical()
        {
        }

        public Breaker110Vertical(bool states = false)
        {
            Width = 18;
            Height = 24;

            if (states)
            {
                CreateState("D_U.bmp");
                CreateState("D_T.bmp");
                CreateState("D_C.bmp");
                CreateState("D_F.bmp");
                CreateState("D_U.bmp");
                CreateState("D_T.bmp");
                CreateState("D_C.bmp");
                CreateState("D_F.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.Breaker110Vertical; }
        }
    }

    /// <summary>
    /// A 24 by 18 element, which is the vertical breaker's size with the dimensions swapped. It has
    /// eight states, with four K_ bitmaps repeated in the same order.
    /// </summary>
    [Serializable]
    public class Breaker110Horizontal : UserDynamicElement
    {
        public Breaker110Horizontal()
        {
        }

        public Breaker110Horizontal(bool states = false)
        {
            Width = 24;
            Height = 18;
            if (states)
            {
                CreateState("K_U.bmp");
                CreateState("K_T.bmp");
                CreateState("K_C.bmp");
                CreateState("K_F.bmp");
                CreateState("K_U.bmp");
                CreateState("K_T.bmp");
                CreateState("K_C.bmp");
                CreateState("K_F.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.Breaker110Vertical; }
        }
    }

    /// <summary>
    /// A 57 by 30 element with two states: remote.bmp at position 0 and local.bmp at position 1.
    /// </summary>
    [Serializable]
    public class PlaceOfControl : UserDynamicElement
    {
        public PlaceOfControl()
        {
        }

        public PlaceOfControl(bool states = false)
        {
            Width = 57;
            Height = 30;
            if (states)
            {
                CreateState("remote.bmp");
                CreateState("local.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.PlaceOfControl; }
        }
    }

    /// <summary>
    /// A 57 by 30 element with two states, viveden.bmp at position 0 and vveden.bmp at position 1.
    /// </summary>
    [Serializable]
    public class StateOfUnblockKey : UserDynamicElement
    {
        public StateOfUnblockKey()
        {
        }

        public StateOfUnblockKey(bool states = false)
        {
            Width = 57;
            Height = 30;
            if (states)
            {
                CreateState("viveden.bmp");
                CreateState("vveden.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.StateOfUnblockKey; }
        }
    }

    /// <summary>
    /// An 11 by 11 element with three states. Position 1 is created with a null path, so only
    /// positions 0 and 2 name a bitmap file.
    /// </summary>
    [Serializable]
    public class StateOfControl : UserDynamicElement
    {
        public StateOfControl()
        {
        }

        public StateOfControl(bool states = false)
        {
            Width = 11;
            Height = 11;

            if (states)
            {
                CreateState("L.bmp");
                CreateState(null);
                CreateState("L_o.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.StateOfControl; }
        }
    }

    /// <summary>
    /// A 12 by 12 element. Position 0 uses PZ.bmp, and position 1 is created with a null path.
    /// </summary>
    [Serializable]
    public class MovableGround : UserDynamicElement
    {
        public MovableGround()
        {
        }

        public MovableGround(bool states = false)
        {
            Width = 12;
            Height = 12;
            if (states)
            {
                CreateState("PZ.bmp");
                CreateState(null);
            }
        }

        public override string Description
        {
            get { return Resources.MovableGround; }
        }
    }

    /// <summary>
    /// A 12 by 12 element laid out like MovableGround. Position 0 uses LOC.bmp, and position 1 is
    /// created with a null path.
    /// </summary>
    [Serializable]
    public class LocalControl : UserDynamicElement
    {
        public LocalControl()
        {
        }

        public LocalControl(bool states = false)
        {
            Width = 12;
            Height = 12;
            if (states)
            {
                CreateState("LOC.bmp");
                CreateState(null);
            }
        }

        public override string Description
        {
            get { return Resources.LocalControl; }
        }
    }

    /// <summary>
    /// A 24 by 70 element with 32 states named dtA_B.bmp. A runs from 0 to 3 in the outer order and
    /// B from 0 to 7 in the inner order, so the position is 8 * A + B. For example, dt2_5.bmp is at
    /// 8 * 2 + 5 = 21, and the last one, dt3_7.bmp, is at 31.
    /// </summary>
    [Serializable]
    public class TruckSwitch : UserDynamicElement
    {
        public TruckSwitch()
        {
        }

        public TruckSwitch(bool states = false)
        {
            Width = 24;
            Height = 70;

            if (states)
            {
                CreateState("dt0_0.bmp");
                CreateState("dt0_1.bmp");
                CreateState("dt0_2.bmp");
                CreateState("dt0_3.bmp");
                CreateState("dt0_4.bmp");
                CreateState("dt0_5.bmp");
                CreateState("dt0_6.bmp");
                CreateState("dt0_7.bmp");
                CreateState("dt1_0.bmp");
                CreateState("dt1_1.bmp");
                CreateState("dt1_2.bmp");
                CreateState("dt1_3.bmp");
                CreateState("dt1_4.bmp");
                CreateState("dt1_5.bmp");
                CreateState("dt1_6.bmp");
                CreateState("dt1_7.bmp");
                CreateState("dt2_0.bmp");
                CreateState("dt2_1.bmp");
                CreateState("dt2_2.bmp");
                CreateState("dt2_3.bmp");
                CreateState("dt2_4.bmp");
                CreateState("dt2_5.bmp");
                CreateState("dt2_6.bmp");
                CreateState("dt2_7.bmp");
                CreateState("dt3_0.bmp");
                CreateState("dt3_1.bmp");
                CreateState("dt3_2.bmp");
                CreateState("dt3_3.bmp");
                CreateState("dt3_4.bmp");
                CreateState("dt3_5.bmp");
                CreateState("dt3_6.bmp");
                CreateState("dt3_7.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.TruckSwitch; }
        }
    }

    /// <summary>
    /// A 43 by 86 element with four states, TruckTN0 to TruckTN3, where each file's digit equals
    /// its position.
    /// </summary>
    [Serializable]
    public class TruckWithTransformer : UserDynamicElement
    {
        public TruckWithTransformer()
        {
        }

        public TruckWithTransformer(bool states = false)
        {
            Width = 43;
            Height = 86;
            if (states)
            {
                CreateState("TruckTN0.bmp");
                CreateState("TruckTN1.bmp");
                CreateState("TruckTN2.bmp");
                CreateState("TruckTN3.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.TruckWithTransformer; }
        }
    }

    /// <summary>
    /// A 28 by 105 element with four states, TruckCB0 to TruckCB3, where each file's digit equals
    /// its position.
    /// </summary>
    [Serializable]
    public class TruckWithFuses : UserDynamicElement
    {
        public TruckWithFuses()
        {
        }

        public TruckWithFuses(bool states = false)
        {
            Width = 28;
            Height = 105;
            if (states)
            {
                CreateState("TruckCB0.bmp");
                CreateState("TruckCB1.bmp");
                CreateState("TruckCB2.bmp");
                CreateState("TruckCB3.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.TruckWithFuses; }
        }
    }

    /// <summary>
    /// A 14 by 15 element with four states whose suffixes run 00, 01, 10, 11. Read as two-bit
    /// binary, each suffix equals its position; for example, rD_10_up.bmp is at position 2.
    /// </summary>
    [Serializable]
    public class RolloutElementUp : UserDynamicElement
    {
        public RolloutElementUp()
        {
        }

        public RolloutElementUp(bool states = false)
        {
            Width = 14;
            Height = 15;
            if (states)
            {
                CreateState("rD_00_up.bmp");
                CreateState("rD_01_up.bmp");
                CreateState("rD_10_up.bmp");
                CreateState("rD_11_up.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.RolloutElementUp; }
        }
    }

    /// <summary>
    /// Same 14 by 15 size and 00 to 11 suffix order as RolloutElementUp, but using the _down files.
    /// </summary>
    [Serializable]
    public class RolloutElementDown : UserDynamicElement
    {
        public RolloutElementDown()
        {
        }

        public RolloutElementDown(bool states = false)
        {
            Width = 14;
            Height = 15;
            if (states)
            {
                CreateState("rD_00_down.bmp");
                CreateState("rD_01_down.bmp");
                CreateState("rD_10_down.bmp");
                CreateState("rD_11_down.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.RolloutElementDown; }
        }
    }

    /// <summary>
    /// A 14 by 14 element with four rB_ states in suffix order 00, 01, 10, 11, which are positions
    /// 0 to 3.
    /// </summary>
    [Serializable]
    public class Switch35kv : UserDynamicElement
    {
        public Switch35kv()
        {
        }

        public Switch35kv(bool states = false)
        {
            Width = 14;
            Height = 14;
            if (states)
            {
                CreateState("rB_00.bmp");
                CreateState("rB_01.bmp");
                CreateState("rB_10.bmp");
                CreateState("rB_11.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.Switch35kv; }
        }
    }

    /// <summary>
    /// A 14 by 44 element with four rF_ states in suffix order 00, 01, 10, 11.
    /// </summary>
    [Serializable]
    public class RolloutTransformerElement : UserDynamicElement
    {
        public RolloutTransformerElement()
        {
        }

        public RolloutTransformerElement(bool states = false)
        {
            Width = 14;
            Height = 44;
            if (states)
            {
                CreateState("rF_00.bmp");
                CreateState("rF_01.bmp");
                CreateState("rF_10.bmp");
                CreateState("rF_11.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.RolloutTransformerElement; }
        }
    }


    /// <summary>
    /// A 30 by 30 element with Gen_off.bmp at position 0 and Gen_on.bmp at position 1.
    /// </summary>
    [Serializable]
    public class GeneratorDynamicElement : UserDynamicElement
    {
        public GeneratorDynamicElement()
        {
        }

        public GeneratorDynamicElement(bool states = false)
        {
            Width = 30;
            Height = 30;

            if (states)
            {
                CreateState("Gen_off.bmp");
                CreateState("Gen_on.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.GeneratorDynamicElement; }
        }
    }

    /// <summary>
    /// Same 57 by 30 size and two-state layout as PlaceOfControl, with distance.bmp first and
    /// mestnoe.bmp second.
    /// </summary>
    [Serializable]
    public class PlaceOfControl2 : UserDynamicElement
    {
        public PlaceOfControl2()
        {
        }

        public PlaceOfControl2(bool states = false)
        {
            Width = 57;
            Height = 30;
            if (states)
            {
                CreateState("distance.bmp");
                CreateState("mestnoe.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.PlaceOfControl2; }
        }
    }

    /// <summary>
    /// A 34 by 30 element with thirteen states: RPNk.bmp is at position k - 1, so RPN1 is at 0 and
    /// RPN13 is at 12.
    /// </summary>
    [Serializable]
    public class RPNStageNumberIndicator : UserDynamicElement
    {
        public RPNStageNumberIndicator()
        {
        }

        public RPNStageNumberIndicator(bool states = false)
        {
            Width = 34;
            Height = 30;
            if (states)
            {
                CreateState("RPN1.bmp");
                CreateState("RPN2.bmp");
                CreateState("RPN3.bmp");
                CreateState("RPN4.bmp");
                CreateState("RPN5.bmp");
                CreateState("RPN6.bmp");
                CreateState("RPN7.bmp");
                CreateState("RPN8.bmp");
                CreateState("RPN9.bmp");
                CreateState("RPN10.bmp");
                CreateState("RPN11.bmp");
                CreateState("RPN12.bmp");
                CreateState("RPN13.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.RPNStageNumberIndicator; }
        }
    }

    /// <summary>
    /// A 30 by 45 element whose true-flag constructor registers a single state from AT_s_rpn.bmp.
    /// </summary>
    [Serializable]
    public class ATRpn : UserDynamicElement
    {
        public ATRpn()
        {
        }

        public ATRpn(bool states = false)
        {
            Width = 30;
            Height = 45;

            if (states)
            {
                CreateState("AT_s_rpn.bmp");
            }
        }
    }

    /// <summary>
    /// A 30 by 40 element with a single state from TN_s_rpn.bmp.
    /// </summary>
    [Serializable]
    public class TNRpn : UserDynamicElement
    {
        public TNRpn()
        {
        }

        public TNRpn(bool states = false)
        {
            Width = 30;
            Height = 40;

            if (states)
            {
                CreateState("TN_s_rpn.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.TNRpn; }
        }
    }

    /// <summary>
    /// Derives from UserImageElement and has only a parameterless constructor, so new Logo() always
    /// sets the 80 by 28 size. It also sets ImagePath by joining logo.bmp onto the folder returned
    /// by GetImagePath() with Path.Combine.
    /// </summary>
    [Serializable]
    public class Logo : UserImageElement
    {
        public Logo() : base()
        {
            Width = 80;
            Height = 28;
            ImagePath = System.IO.Path.Combine(GetImagePath(), "logo.bmp");
        }

        public override string Description
        {
            get { return Resources.Logo; }
        }
    }

    /// <summary>
    /// Same 12 by 12 size as MovableGround, but both positions name a bitmap, PZ_0.bmp and
    /// PZ_1.bmp, rather than leaving the second null.
    /// </summary>
    [Serializable]
    public class MovableGround2 : UserDynamicElement
    {
        public MovableGround2()
        {
        }

        public MovableGround2(bool states = false)
        {
            Width = 12;
            Height = 12;
            if (states)
            {
                CreateState("PZ_0.bmp");
                CreateState("PZ_1.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.MovableGround; }
        }
    }


    /// <summary>
    /// A 22 by 40 element with three states, in the order Br_int, Br_off, Br_on.
    /// </summary>
    [Serializable]
    public class BreakerDynamicElement : UserDynamicElement
    {
        public BreakerDynamicElement()
        {
        }

        public BreakerDynamicElement(bool states = false)
        {
            Width = 22;
            Height = 40;

            if (states)
            {
                CreateState("Br_int.bmp");
                CreateState("Br_off.bmp");
                CreateState("Br_on.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.BreakerDynamicElement; }
        }
    }


    /// <summary>
    /// A 14 by 44 element with four states, in the order rD_11, rD_C, rD_T, rD_U.
    /// </summary>
    [Serializable]
    public class Breaker35kv : UserDynamicElement
    {
        public Breaker35kv()
        {
        }

        public Breaker35kv(bool states = false)
        {
            Width = 14;
            Height = 44;

            if (states)
            {
                CreateState("rD_11.bmp");
                CreateState("rD_C.bmp");
                CreateState("rD_T.bmp");
                CreateState("rD_U.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.Breaker35kv; }
        }
    }

    /// <summary>
    /// A 57 by 30 element with two states, nevrabote.bmp at position 0 and vrabote.bmp at position
    /// 1.
    /// </summary>
    [Serializable]
    public class StateWork : UserDynamicElement
    {
        public StateWork()
        {
        }

        public StateWork(bool states = false)
        {
            Width = 57;
            Height = 30;
            if (states)
            {
                CreateState("nevrabote.bmp");
                CreateState("vrabote.bmp");
            }
        }

        public override string Description
        {
            get { return Resources.StateWork; }
        }
    }
}
