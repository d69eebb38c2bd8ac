/*
 * Enumerations naming the gene encoding kind and derivative step kinds.
 */
namespace AITB.Core
{
    public enum DerivativeStepType {
        Relative = 0,
        Absolute = 1
    }

    public enum EncodingType
    {
        RealValued = 0
    }
}
