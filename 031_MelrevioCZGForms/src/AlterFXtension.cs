using IEC61850TreeModel.Classes.IEC61850Project;

namespace AlterFXtension
{
  /// <summary>
  /// Project-wide settings the SCL library form applies to its container before saving.
  /// </summary>
  public static class FXManager
  {
    public static class Settings
    {
      public static class Setting
      {
        /// <summary>Name of the current project; null keeps the container's own name.</summary>
        public static string ProjectName { get; set; }

        /// <summary>The name the container is saved under: the project's name when one is set.</summary>
        public static string ProjectSetField(DevContainer container, string name)
        {
          return string.IsNullOrEmpty(ProjectName) ? name : ProjectName;
        }
      }
    }
  }
}
