/*
 * Names two commands: FillModel and ClearExternalReferences.
 */
namespace ProjectDataProvider.Enums
{
    public enum Commands { FillModel, ClearExternalReferences }
}
