/*
 * Enums describing problem properties: asymmetry, modality, rotation, scalability, separability
 * and shift. Each lists None first, so None is value 0 and the default for an unset field.
 */
namespace AITB.Problems
{
    public enum Asimetry
    {
        None,
        NonAsimetric,
        Asimetric,
    }

    public enum Modality
    {
        None,
        Unimodal,
        Multimodal,
    }

    public enum Rotated
    {
        None,
        No,
        Yes,
    }


    public enum Scalability
    {
        None,
        Scalable,
        NotScalable,
    }

    public enum Separability
    {
        None,
        FullySeparable,
        SeparableSubcomponent,
        NoSeparableSubcomponent,
        Overalapping,
        NonSeparable,
        PartiallySeparable,
    }

    public enum Shifted
    {
        None,
        No,
        Yes,
    }
}
