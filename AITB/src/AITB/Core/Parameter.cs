namespace AITB.Core
{
    /// <summary>
    /// One entry of a ParameterCollection.
    /// </summary>
    public class Parameter
    {
    }
}
