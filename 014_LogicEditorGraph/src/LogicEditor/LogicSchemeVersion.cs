namespace LogicEditor
{
  /// <summary>
  /// Implicit values 0 to 13 follow declaration order; inserting a member shifts every later value.
  /// </summary>
  public enum LogicSchemeVersion
  {
    Version_0,
    Version_1,
    Version_2,
    Version_3,
    Version_4,
    Version_4_1,
    Version_4_2,
    Version_4_3,
    Version_4_4,
    Version_4_5,
    Version_4_6,
    Version_5_0,
    Version_CP_1_0,
    Version_CP_1_1,
    // named by 019 LogicEditor; only a name is known
    Psp3300,
    Psp3200,
    Psp320,
    Melrevio112,
    Melrevio111,
    Melrevio110,
    Melrevio100,
    Melrevio101,
    Melrevio002,
    Melrevio001,
    Sybenor295,
    Melrevio03,
    V18_4_0_0,
    v10_0_0,
    Version_2_3_0_0,
    Logic3V4,
    Defaultversion,
    LS_DEFAULT,
    DSP_2181_universal,
    DSP_2181_v400_01,
    DSP_2181,
    // named by 031's document (scheme version chosen by configuration version), in ascending order
    Version_4_1_0_0,
    Version_4_1_1_0,
    Version_4_4_0_0,
    Version_4_5_0_3,
    Version_4_5_0_4,
    Version_4_5_0_5,
    Version_4_5_0_8,
    Version_4_5_1_1,
    ApplicLogic12, // named by 031's LogicViewCP
  }
}
