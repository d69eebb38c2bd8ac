/*
 * Static defaults for the fireworks solver: initialization mode, random generator approach and
 * evaluation cap.
 */
namespace AITB.Settings; 

public class FireworksSettings {
    public static ModeOfInitialization Initialization = ModeOfInitialization.Normal;
    public static Core.MyEnums.RandomNumberGeneratorApproach RNG = Core.MyEnums.RandomNumberGeneratorApproach.ClassicVS;
    public static int maximFES = 100000;
}
