namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Values of LzgSmvBlockStates.Type: the data set's common states and the ASDU quality states.
    /// </summary>
    public static class LzgSvBlockStatesType
    {
        public const int Common = 0;
        public const int Quality = 1;
    }
}
