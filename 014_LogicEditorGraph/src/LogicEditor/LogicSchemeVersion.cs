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
  }
}
