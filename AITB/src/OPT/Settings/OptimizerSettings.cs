/*
 * Holds process-wide static defaults for the optimizers: run length, population size,
 * initialization and random number modes, and per-optimizer control parameters.
 * NoControlParameters gives how many control parameters each optimizer has.
 * ControlParameters_MinValues and ControlParameters_MaxValues give one bound per parameter in the
 * same order. In all nine entries the list lengths match the count, so a new optimizer needs
 * consistent entries in all three. Optimizer_Type maps eight of those optimizers to the class that
 * implements them.
 */
using AITB.Core;
using AITB.Settings;
using OPT.Solvers.Fly;
using OPT.Solvers.GWO;
using OPT.Solvers.Plants;
using System;
using System.Collections.Generic;

namespace OPT.Settings
{
    public class OptimizerSettings
    {

        #region Optimizer Settings

        /// <summary>
        /// Static and mutable, so a change made anywhere applies to every later run in the process.
        /// </summary>
        public static int Generations = 50;
        public static int PopSize = 20;

        public static ModeOfInitialization Initialization = ModeOfInitialization.Normal;

        public static MyEnums.RandomNumberGeneratorApproach Rng =  MyEnums.RandomNumberGeneratorApproach.ClassicVS;

        /// <summary>
        /// For the SaVNS algorithm. This is the maximum number of functionevaluations for one LocalRun
        /// </summary>
        public static int MaximFes=100000;


        /// <summary>
        /// These switches default to off, while SelfAdaptationParam starts on with
        /// NoSelfAdaptationParams at zero.
        /// </summary>
        public static bool AdaptationOfInitializationParameters = false;

        public static MyEnums.SolutionUpgrade SolutionUpgradeMode = MyEnums.SolutionUpgrade.None;
        public static bool SelfAdaptationParam = true;
        public static int NoSelfAdaptationParams = 0;

        public static bool PerformanceMetrics = false;

        #endregion Optimizer Settings

        public static string ControlParameters_FixedValues = String.Empty;

        /// <summary>
        /// Counts: 1 for bacterial foraging; 2 for differential search, virus optimization and
        /// virus colony search; 5 for fireworks and invasive weed; 0 for grey wolf and both
        /// dragonfly variants.
        /// </summary>
        public static Dictionary<MyEnums.Optimizers, int> NoControlParameters = new Dictionary<MyEnums.Optimizers, int>()
        {
            {MyEnums.Optimizers.BacterialForagingOptimization, 1 },                     //step c(i)
            {MyEnums.Optimizers.DifferentialSearch, 2 },                                //K and p
            {MyEnums.Optimizers.VirusOptimizationAlgorithm, 2},                         //Alpha and beta
            {MyEnums.Optimizers.FireworksOptimization, 5 },                             //n,a,b, Am and m
            {MyEnums.Optimizers.VirusColonySearch, 2},                                  //delta and Ts
            {MyEnums.Optimizers.GreyWolfOptimizer , 0 },                                //No control parameters
            {MyEnums.Optimizers.InvasiveWeedOptimizer , 5 },                            //See the settings (5). see the documentation in the class
            {MyEnums.Optimizers.DragonflyAlgorithm , 0 },
            {MyEnums.Optimizers.DragonflyAlgorithmV2 , 0 }

        };

        /// <summary>
        /// Entry i of each list pairs with entry i of ControlParameters_MaxValues. For fireworks,
        /// the first parameter spans 8 to 12 and the second 0.0001 to 0.5.
        /// </summary>
        public static Dictionary<MyEnums.Optimizers, List<double>> ControlParameters_MinValues = new Dictionary<MyEnums.Optimizers, List<double>>()
        {
            {MyEnums.Optimizers.BacterialForagingOptimization, new List<double>() {.001} },
            {MyEnums.Optimizers.DifferentialSearch, new List<double>() { .001, .001} },
            {MyEnums.Optimizers.VirusOptimizationAlgorithm, new List<double>() { .001, .001 } },                                                                   //Alpha and beta
            {MyEnums.Optimizers.FireworksOptimization, new List<double>() {8, .0001, .5, 30, 4}},                                                   //8 ,0.0001, 0.5, 30, 4
            {MyEnums.Optimizers.VirusColonySearch, new List<double>() { .001, 2}},
            {MyEnums.Optimizers.GreyWolfOptimizer, new List<double>() },
            {MyEnums.Optimizers.InvasiveWeedOptimizer, new List<double>() {0, 5,  1,  0.5, 0.0001} },
            {MyEnums.Optimizers.DragonflyAlgorithm, new List<double>() },
            {MyEnums.Optimizers.DragonflyAlgorithmV2, new List<double>() }

        };

        /// <summary>
        /// Each upper bound is at least its matching lower bound. Invasive weed's five parameters
        /// span 0-3, 5-10, 1-3, 0.5-0.6 and 0.0001-0.001, and virus colony's second spans 2-10.
        /// </summary>
        public static Dictionary<MyEnums.Optimizers, List<double>> ControlParameters_MaxValues = new Dictionary<MyEnums.Optimizers, List<double>>()
        {
            {MyEnums.Optimizers.BacterialForagingOptimization, new List<double>() {0.5} },                                         //set for absolute value of windows
            {MyEnums.Optimizers.DifferentialSearch, new List<double>() {1, 1} },
            {MyEnums.Optimizers.VirusOptimizationAlgorithm, new List<double>() { 1, 1} },                                          //Alpha and beta
            {MyEnums.Optimizers.FireworksOptimization, new List<double>() {12,0.5 , 1.0, 50, 6 } },                                     //MAXIMUM RECOMMENDED = 12, 0.5, 1.0, 50, 6
            {MyEnums.Optimizers.VirusColonySearch, new List<double>() { 1, 10}},
            {MyEnums.Optimizers.GreyWolfOptimizer, new List<double>() },
            {MyEnums.Optimizers.InvasiveWeedOptimizer, new List<double>() {3, 10, 3, 0.6 , 0.001} },
            {MyEnums.Optimizers.DragonflyAlgorithm, new List<double>() },
            {MyEnums.Optimizers.DragonflyAlgorithmV2, new List<double>() }
        };


        /// <summary>
        /// Maps an optimizer value to a System.Type. FireworksOptimization has count and bound
        /// entries but none here, so indexing this dictionary with it throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<MyEnums.Optimizers, Type> Optimizer_Type = new Dictionary<MyEnums.Optimizers, Type>()
        {
            {MyEnums.Optimizers.BacterialForagingOptimization, typeof(AITB.Solvers.BFO.BacterialForagingOptimization) },
            {MyEnums.Optimizers.DifferentialSearch, typeof(AITB.Solvers.DS.DifferentialSearch) },
            {MyEnums.Optimizers.VirusOptimizationAlgorithm, typeof(AITB.Solvers.Virus.VirusOptimizationAlgorithm) },
            {MyEnums.Optimizers.VirusColonySearch, typeof(AITB.Solvers.Virus.VirusColonySearch) },
            {MyEnums.Optimizers.GreyWolfOptimizer, typeof(GreyWolfOptimizer) },
            {MyEnums.Optimizers.InvasiveWeedOptimizer, typeof(InvasiveWeedOptimization) },
            {MyEnums.Optimizers.DragonflyAlgorithm, typeof(DragonFlyAlgorithm) },
            {MyEnums.Optimizers.DragonflyAlgorithmV2, typeof(DragonFlyAlgorithmV2) }
        };
    }
}
