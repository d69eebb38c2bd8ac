/*
 * Moves every member toward three leader vectors, _alfa, _beta and _delta, which hold copies of
 * members whose fitness raised _alfaScore, _betaScore or _deltaScore during the run. Each
 * generation, Solve lowers a linearly from 2 toward 0 and calls UpdatePopulation. UpdatePopulation
 * sets each coordinate to the mean of three moves from ComputeXForPosition, bounds and rescores
 * the member, and then updates the leaders. The best member is then improved, cloned into Solution
 * and written out.
 */
using AITB.Core;
using AITB.Helpers;
using OPT.Settings;
using System;
using System.Linq;
using System.Windows.Forms;

namespace OPT.Solvers.GWO
{
	public class GreyWolfOptimizer : AITB.Solvers.GenericSolver
	{
		Problem _problem;
		Chromosome[] _population;
		double[] _alfa;
		double[] _beta;
		double[] _delta;
		double _alfaScore = double.MinValue;
		double _betaScore = double.MinValue;
		double _deltaScore = double.MinValue;

		public GreyWolfOptimizer()
		{

		}
		public override string GetControlParameters()
		{
			return string.Empty;
		}

		public override void Solve(Problem problem)
		{
			_problem = problem;
			_alfa = new double[_problem.TotalDimensionality];
			_beta = new double[_problem.TotalDimensionality];
			_delta = new double[_problem.TotalDimensionality];
			// The leaders start as zero vectors. In generation 0, with a = 2, r1 = 0.75 and a
			// coordinate of 3, A = 1 and the move gives 0 - 1 * |0 - 3| = -3.
			_alfa.InitializeWithZero();
			_beta.InitializeWithZero();
			_delta.InitializeWithZero();

			_population = Chromosome.InitializePopulation(_problem);
			double a;
			for (int generation = 0; generation < OptimizerSettings.Generations; generation++)
			{
				// a starts at 2 and drops by 2 / Generations each generation; with 100 generations
				// it is 1.0 at generation 50.
				a = 2 - (generation) * ((double)2 / OptimizerSettings.Generations);

				UpdatePopulation(a);

				if (FesValues.Contains(AITB.Settings.GeneralSettings.ActualFes))
				{
					Solution = (Chromosome)_population[_population.GetIndexOfBestSolution()].Clone();
					Solution.WriteSolutionToFile(AITB.Settings.GeneralSettings.ActualFes);
				}
				int BestSolutionIndex = _population.GetIndexOfBestSolution();
				_population[BestSolutionIndex].ImproveEntity(problem);
				Solution = (Chromosome)_population[BestSolutionIndex].Clone();
				Solution.WriteSolutionToFile();
				if (OptimizerSettings.PerformanceMetrics)
					_population.DeterminePerformanceMetrics(generation, ref CurrentPopulationDiversity);
				Displayer.AppendText((OptimizerSettings.Generations - generation).ToString() + " ");
				System.Windows.Forms.Application.DoEvents();

				if (generation > OptimizerSettings.Generations || AITB.Settings.GeneralSettings.StopTraining || Solution.Fitness == 1E+10 || (AITB.Settings.GeneralSettings.ActualFes > OptimizerSettings.MaximFes))
					generation = OptimizerSettings.Generations;
			}
		}
		private void UpdatePopulation(double a)
		{

			for (Int32 i = 0; i < OptimizerSettings.PopSize; i++)
			{
				for (Int32 d = 0; d < _problem.TotalDimensionality; d++)
				{
					// Each ComputeXForPosition reads only dimension d of member i, so updating
					// earlier dimensions in place does not affect later ones.
					_population[i].Data[d] =
					(ComputeXForPosition(a, _alfa, i, d) + ComputeXForPosition(a, _beta, i, d) + ComputeXForPosition(a, _delta, i, d)) / 3;
				}
				_problem.VerifyBoundaries(_population[i]);

				_population[i].ComputeFitness(ref _problem);

				// A new leader replaces _alfa without moving the old one down to _beta. The strict
				// < tests keep that member from also becoming _beta or _delta in the same pass.
				if (_population[i].Fitness > _alfaScore)
				{
					_alfaScore = _population[i].Fitness;
					_alfa = (double[])_population[i].Data.Clone();
				}
				if (_population[i].Fitness < _alfaScore && _population[i].Fitness > _betaScore)
				{
					_betaScore = _population[i].Fitness;
					_beta = (double[])_population[i].Data.Clone();
				}
				if (_population[i].Fitness < _alfaScore && _population[i].Fitness < _betaScore && _population[i].Fitness > _deltaScore)
				{
					_deltaScore = _population[i].Fitness;
					_delta = (double[])_population[i].Data.Clone();
				}
			}
		}

		private double ComputeXForPosition(double a, double[] position_vect, int individual, int position)
		{
			double r1 = ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng);
			double r2 = ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng);

			var A = (2 * a * r1) - a;
			var C = 2 * r2;
			// A = 2a * r1 - a and C = 2 * r2. The coordinate moves from the leader's value by A
			// times the distance F between the C-scaled leader and the member.
			var F = Math.Abs(C * position_vect[position] - _population[individual].Data[position]);

			double x = position_vect[position] - A * F;
			return x;
		}
	}
}
