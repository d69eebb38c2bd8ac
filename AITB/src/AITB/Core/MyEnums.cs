/*
 * Groups nested enums for settings and choices: fitness modes, activation functions, optimizers,
 * solution upgrades, random-number approaches, benchmark suites and engineering problems. Many
 * members carry a System.ComponentModel Description attribute, whose text can be read back through
 * reflection as a display label; where that text differs from the member name, code reading the
 * attribute gets the text instead. Several enums use short as the underlying type and fix explicit
 * numbers, so stored or cast values map to members by those numbers rather than by declaration
 * order.
 */
using System.ComponentModel;

namespace AITB.Core
{
    public static class MyEnums
    {
        /// <summary>
        /// Members have no explicit values, so they are 0, 1 and 2 in declaration order; reordering
        /// them changes what any stored number means.
        /// </summary>
        public enum FitnessType : short
        {
            TrainingFitness,
            TrainingAndTestingFitness,
            TrainingAnd10PercentTesting,
        }

        /// <summary>
        /// Numbering starts at 1, so default(ActivationFunction) is 0, which matches no named
        /// member.
        /// </summary>
        public enum ActivationFunction : short
        {
            [Description("Sigmoid")]
            Sigmoid = 1,

            [Description("BipolarSigmoid")]
            BipolarSigmoid = 2,

            [Description("LogartimicSigmoid")]
            LogaritmicSigmoid = 3,

            [Description("TangentSigmoid")]
            TangentSigmoid = 4,

            [Description("Sinus")]
            Sinus = 5,

            [Description("RadialBasis")]
            RadialBasis = 6,

            [Description("Logistic")]
            Logistic = 7,

            [Description("TangentHyperbolic")]
            TangentHyperbolic = 8,

            [Description("BentIdentity")]
            BentIdentity = 9,

            [Description("SoftExponential")]
            SoftExponential = 10,

            [Description("Linear")]
            Linear = 11,

            [Description("LeakyRelu")]
            LeakyRelu = 12,

            [Description("Relu")]
            Relu = 13,
        }

        /// <summary>
        /// Values are not contiguous (0, 1, 3, 7 and 8 are unused), so casting one of those ints,
        /// or taking the default, gives an unnamed value; descriptions hold abbreviations such as
        /// GWO instead of the full member name.
        /// </summary>
        public enum Optimizers
        {
            [Description("DS")]
            DifferentialSearch = 2,

            [Description("BFO")]
            BacterialForagingOptimization = 4,

            [Description("VOA")]
            VirusOptimizationAlgorithm = 5,

            [Description("FO")]
            FireworksOptimization = 6,

            [Description("VCS")]
            VirusColonySearch = 9,

            [Description("GWO")]
            GreyWolfOptimizer = 10,

            [Description("IWO")]
            InvasiveWeedOptimizer = 11,

            [Description("DA")]
            DragonflyAlgorithm = 12,

            [Description("DA_V2")]
            DragonflyAlgorithmV2 = 13,
        }

        /// <summary>
        /// None is 0, so a zero-initialized field of this type reads as None.
        /// </summary>
        public enum SolutionUpgrade : short
        {
            [Description("None")]
            None = 0,

            [Description("WithBackpropagation")]
            WithBackpropagation = 1,

            [Description("WithRandomOptimization")]
            WithRandomOptimization = 2,

            [Description("WithBKorRandomOptimization")]
            WithBKorRandomOptimization = 3,

            /// <summary>
            /// The description text differs from the member name, so a lookup by description has to
            /// match the text shown here.
            /// </summary>
            [Description("WithRandomOptimization&OBL")]
            WithLS_OBL = 4,
        }

        /// <summary>
        /// When the variable is set to 0 then the Random Number Generator is based on the random class.
        /// </summary>
        public enum RandomNumberGeneratorApproach
        {
            /// <summary>
            /// Only ClassicVS has an explicit value; the rest count up from it, so
            /// BernoulliDistribution is 1 and Chaos_TentMap is 20, and inserting a member shifts
            /// every value after it.
            /// </summary>
            [Description("ClassicVS")]
            ClassicVS = 0,

            [Description("BernoulliDistribution")]
            BernoulliDistribution,

            [Description("BetaDistribution")]
            BetaDistribution,

            [Description("BetaPrimeDistribution")]
            BetaPrimeDistribution,

            [Description("BinomialDistribution")]
            BinomialDistribution,

            [Description("CauchyDistribution")]
            CauchyDistribution,

            [Description("ChiDistribution")]
            ChiDistribution,

            [Description("ChiSquareDistribution")]
            ChiSquareDistribution,

            [Description("ErlangDistribution")]
            ErlangDistribution,

            [Description("FischerSnedecorDistribution")]
            FischerSnedecorDistribution,

            [Description("FisherTippetDistribution")]
            FisherTippettDistribution,

            [Description("GammaDistribution")]
            GammaDistribution,

            /// <summary>
            /// The description adds a Distribution suffix that the member name lacks.
            /// </summary>
            [Description("HaltonPointsDistribution")]
            HaltonPoints,

            [Description("PoissonDistribution")]
            PoissonDistribution,

            [Description("RayleighDistribution")]
            RayleighDistribution,

            [Description("WeibyllDistribution")]
            WeibullDistribution,

            [Description("ExponentialDistribution")]
            ExponentialDistribution,

            [Description("Chaos_CircleMap")]
            Chaos_CircleMap,

            [Description("Chaos_CubicMap")]
            Chaos_CubicMap,

            [Description("Chaos_LogisticMap")]
            Chaos_LogisticMap,

            [Description("Chaos_TentMap")]
            Chaos_TentMap,
        }

        /// <summary>
        /// Values run 0 to 3 in the order shown, so the default is CEC2013.
        /// </summary>
        public enum BeenchmarkProblemTypes : short
        {
            [Description("CEC2013")]
            CEC2013 = 0,

            [Description("CEC2014")]
            CEC2014 = 1,

            [Description("CEC2015")]
            CEC2015 = 2,

            [Description("Standard")]
            Standard = 3,
        }

        /// <summary>
        /// TrimLoss_V1 is the only member, so it is both value 0 and the default.
        /// </summary>
        public enum EngineeringProblems
        {
            TrimLoss_V1,
        }

        /// <summary>
        /// No explicit values: AlkylationUnit is 0 and each later member is one higher, ending with
        /// Adsorption_chemosphere at 7.
        /// </summary>
        public enum ChemicalEngineeringProblems
        {
            AlkylationUnit,

            HeatExchangerDesign,

            ReactorNetworkDesign,

            IsothermalContinuousStirredReactor,

            CSTR_SequenceDesign ,

            CSTR_SequenceDesign_V2 ,

            BromcresolGreen,

            Adsorption_chemosphere
        }
    }
}
