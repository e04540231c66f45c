// Stand-in for the Visio interop enumerations CZGLogicImporter names (values as in Visio's type library).
namespace Microsoft.Office.Interop.Visio
{
    public enum VisOpenSaveArgs : short
    {
        visOpenRO = 2,
        visOpenDontList = 8,
        visOpenNoWorkspace = 128
    }

    public enum VisUnitCodes : short
    {
        visMillimeters = 70
    }

    public enum VisSectionIndices : short
    {
        visSectionProp = 243
    }

    public enum VisCellIndices : short
    {
        visCustPropsValue = 0,
        visCustPropsPrompt = 1,
        visCustPropsLabel = 2,
        visCustPropsType = 5
    }
}
