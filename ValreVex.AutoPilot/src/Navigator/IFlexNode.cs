namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// Marks a node that may stand in the custom navigator (FlexManager): it is built from its saved
    /// XML by the constructor that takes an XmlNode, keyed by its FlexTypeName.
    /// </summary>
    internal interface IFlexNode
    {
    }
}
