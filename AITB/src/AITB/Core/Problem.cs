/*
 * Base for optimization problems, where subclasses override FitnessFunction and SaveToFile. This
 * class keeps per-evaluation results that CoreEntity copies after each evaluation, and it sets up
 * gene limits. Genes below Dimensionality hold the problem variables. Optional extra genes after
 * them carry control parameters and an initialization parameter; DetermineAdditionalParameters
 * gives their count and SetLimitsToAdditionalParameters writes their limits.
 */
using static AITB.Core.MyEnums;
using AITB.Helpers;
using AITB.Settings;
using OPT.Settings;
using System;
using System.Threading.Tasks;

namespace AITB.Core
{
    public abstract class Problem
    {
        #region Properties
        public virtual CoreEntity CurrentIndividual { get; set; }
        public virtual string FileForDynamicSystemGeneration { get; set; }
        public virtual int FunctionEvaluationNumber { get; set; }
        public virtual double MSETotal { get; set; }
        public virtual NNDataset DataSet { get; set; }
        public virtual AITBParameters Parameters { get; set; }
        public virtual string FitnessInfo { get; set; }
        public virtual double MSEtesting { get; set; }
        public virtual double MSEtraining { get; set; }
        public virtual MyEnums.Optimizers CurrentOptimizer { get; private set; }
        public virtual int Dimensionality { get; protected set; }
        public virtual int TotalDimensionality { get; protected set; }
        #endregion

        #region Virtual Public Methods

        /// <summary>
        /// The default returns 0 for every entity, so a subclass that does not override it rates
        /// all candidates equally.
        /// </summary>
        public virtual double FitnessFunction(CoreEntity coreEntity)
        {
            return 0;
        }

        public virtual double FitnessFunctionWithCorrelation(CoreEntity coreEntity)
        {
            return 0;
        }

        public virtual void VerifyBoundaries(Chromosome chromosome)
        {
            // Genes are checked in parallel, and each index writes only its own slot. Passing
            // typeof(double) makes any redraw continuous.
            Parallel.For(0, chromosome.Data.Length, delegate (int i, ParallelLoopState state)
            {
                Boundary.VerifyBoundaries(Parameters, i, chromosome, typeof(double));
            });
        }
        /// <summary>
        /// If initializing new individuals we do not know input data min/max values
        /// </summary>
        /// <param name="ce"></param>
        public virtual void InitializeDataCoreEntity(ref CoreEntity ce)
        {
            for (int i = 0; i < ce.Data.Length; i++)
                ce.Data[i] = ExtendedRandom.RandomValue(Parameters.EncodingInfo.MinValues[i], Parameters.EncodingInfo.MaxValues[i]);
        }
        #endregion

        #region Public Methods

        public int DetermineAdditionalParameters(MyEnums.Optimizers opt)
        {
            // For example, self-adaptation with 3 control parameters plus initialization
            // adaptation gives 4 extra genes.
            int noAdditionalParameters = 0;
            if (OptimizerSettings.SelfAdaptationParam)
                noAdditionalParameters = OptimizerSettings.NoControlParameters[opt];
            if (OptimizerSettings.AdaptationOfInitializationParameters)
                noAdditionalParameters++;
            return noAdditionalParameters;
        }

        public void SetLimitsToAdditionalParameters(MyEnums.Optimizers opt)
        {
            // Also records opt as CurrentOptimizer. Control-parameter limits go to indices from
            // Dimensionality onward, and the initialization parameter goes to the last index,
            // TotalDimensionality - 1. With both options on, TotalDimensionality must exceed
            // Dimensionality plus the control count so the two do not overlap, and the limit
            // arrays must reach that last index.
            CurrentOptimizer = opt;

            if (OptimizerSettings.SelfAdaptationParam)
            {
                for (int i = 0; i < OptimizerSettings.NoControlParameters[opt]; i++)
                {
                    Parameters.EncodingInfo.MinValues[Dimensionality + i] = OptimizerSettings.ControlParameters_MinValues[opt][i];
                    Parameters.EncodingInfo.MaxValues[Dimensionality + i] = OptimizerSettings.ControlParameters_MaxValues[opt][i];
                }
            }
            if (OptimizerSettings.AdaptationOfInitializationParameters)
            {
                Parameters.EncodingInfo.MinValues[TotalDimensionality - 1] = 0.01; Parameters.EncodingInfo.MaxValues[TotalDimensionality - 1] = Double.MaxValue;
            }
        }
        #endregion

        #region Abstract Methods
        public abstract void SaveToFile();
        #endregion
    }
}
