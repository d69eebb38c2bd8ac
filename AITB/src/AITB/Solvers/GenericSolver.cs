/*
 * Base for optimization solvers: a subclass implements Solve and GetControlParameters, while
 * construction resets the global evaluation counter GeneralSettings.ActualFes and precomputes
 * checkpoint evaluation counts from OptimizerSettings.MaximFes. The default boundary check passes
 * the last two genes of a chromosome to Boundary.VerifyBoundaries as doubles.
 */
using AITB.Core;
using AITB.Settings;
using OPT.Settings;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AITB.Solvers {
    public abstract class GenericSolver {
        public CoreEntity BestSolutionWihtoutOverfitting;

        public RichTextBox Displayer;

        public CoreEntity Solution { get; protected set; }

        public System.Collections.Generic.List<CoreEntity> SolutionFromAnotherSource;

        /// <summary>
        /// Checkpoints as truncated fractions of MaximFes: index 0 is 0.01%, index 1 is 0.1%, and
        /// indices 2 to 101 step by 1%, so with MaximFes 10000 index 2 holds 100.
        /// </summary>
        public readonly int[] FesValues = new int[102];

        public GenericSolver() {
            GeneralSettings.ActualFes = 0;
            FesValues[0] = (int)(0.0001 * OptimizerSettings.MaximFes);
            FesValues[1] = (int)(0.001 * OptimizerSettings.MaximFes);
            Parallel.For(0, 100, i => {
                FesValues[i + 2] = (int)((0.01 + i * 0.01) * OptimizerSettings.MaximFes);
            });
            CurrentPopulationDiversity = 0;
        }

        public abstract void Solve(Problem problem);

        public abstract string GetControlParameters();

        public virtual void VerifyTheControlParametersBoundaries(AITBParameters parameters, ref Chromosome chromosome) {
            Boundary.VerifyBoundaries(parameters, chromosome.NoGenes - 2, chromosome, typeof(double));
            Boundary.VerifyBoundaries(parameters, chromosome.NoGenes - 1, chromosome, typeof(double));
        }

        public double CurrentPopulationDiversity;
    }
}
