/*
 * Runs a population search where each candidate moves by a step vector in _deltaPopulation, and
 * the highest-fitness improved member seen so far is kept in _bestSolution and left in Solution at
 * the end. Each generation rebuilds a per-dimension box radius and decaying weights and tracks the
 * highest and lowest fitness indices. For each member it collects the members inside its box. With
 * at least two, it adds an uncapped step built from averaged neighbour steps, the offset to the
 * neighbour centre, the push from neighbours and the pull toward the best member. Otherwise it
 * makes a Levy-scaled jump. Members are then bounded and rescored.
 */
using AITB.Core;
using static AITB.Core.MyEnums;
using AITB.Helpers;
using MathNet.Numerics;
using OPT.Settings;
using System;
using System.Linq;
using System.Windows.Forms;

namespace OPT.Solvers.Fly
{
	class DragonFlyAlgorithmV2 : AITB.Solvers.GenericSolver
	{
		Problem _problem;
		Chromosome[] _population;
		Chromosome[] _deltaPopulation;
		/// <summary>
		/// Replaced only when a generation's improved best has strictly higher fitness.
		/// </summary>
		Chromosome _bestSolution;
		public DragonFlyAlgorithmV2()
		{

		}

		public override string GetControlParameters()
		{
			return string.Empty;
		}

		public override void Solve(Problem problem)
		{
			_problem = problem;

			double[] s = new double[_problem.TotalDimensionality];
			double[] dX = new double[_problem.TotalDimensionality];
			double BestSolutionFitness = double.MinValue;
			double MinSWarmFitness = double.MaxValue;
			int BestSolutionInd = 0;
			int MinSWarmInd = 0;

			for (int i = 0; i < _problem.TotalDimensionality; i++)
			{
				s[i] = dX[i] = (_problem.Parameters.EncodingInfo.MaxValues[i] - _problem.Parameters.EncodingInfo.MinValues[i]) / 10;
			}

			_population = Chromosome.InitializePopulation(_problem);
			_deltaPopulation = Chromosome.InitializePopulation(_problem);
			_bestSolution = (Chromosome)_population.GetBestSolution().Clone();
			for (int generation = 0; generation < OptimizerSettings.Generations; generation++)
			{
				for (int j = 0; j < _problem.TotalDimensionality; j++)
				{
					var difference = _problem.Parameters.EncodingInfo.MaxValues[j] - _problem.Parameters.EncodingInfo.MinValues[j];
					s[j] = difference / 4 + (difference * ((double)generation / OptimizerSettings.Generations * 2));
				}
				double w = 0.9 - generation * (0.9 - 0.4) / OptimizerSettings.Generations;
				var rate = 0.1 - generation * 0.1 / (OptimizerSettings.Generations / 2);
				if (rate < 0)
					rate = 0;
				double alpha = 2 * ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * rate;
				double coh = 2 * ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * rate;
				double ali = 2 * ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * rate;
				// Unlike the other weights, surv is not scaled by rate, so the pull toward the
				// best member (F) keeps acting after rate reaches 0 at half the run.
				double surv = 2 * ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng);

				for (int i = 0; i < OptimizerSettings.PopSize; i++)
				{
					if (_population[i].Fitness > BestSolutionFitness)
					{
						BestSolutionFitness = _population[i].Fitness;
						BestSolutionInd = i;
					}
					if (_population[i].Fitness < MinSWarmFitness)
					{
						MinSWarmFitness = _population[i].Fitness;
						MinSWarmInd = i;
					}
				}
				for (int i = 0; i < OptimizerSettings.PopSize; i++)
				{
					int[] neighbours_index = new int[OptimizerSettings.PopSize];
					// The index is pre-incremented from -1, so the test > 0 below needs at least
					// two members in the box, counting i itself.
					int neighbour_index_ind = -1;

					for (int j = 0; j < OptimizerSettings.PopSize; j++)
					{
						bool belongsRadious = true;
						for (int d = 0; d < _problem.TotalDimensionality; d++)
						{
							if (Distance(_population[i].Data[d], _population[j].Data[d]) > s[d])
							{
								belongsRadious = false;
								break;
							}
						}

						if (belongsRadious == true)
						{
							neighbour_index_ind++;
							neighbours_index[neighbour_index_ind] = j;
						}
					}
					double[] S = new double[_problem.TotalDimensionality];
					double[] A = new double[_problem.TotalDimensionality];
					double[] C = new double[_problem.TotalDimensionality];
					double[] F = new double[_problem.TotalDimensionality];
					double[] E = new double[_problem.TotalDimensionality];
					double[] EFroud = new double[_problem.TotalDimensionality];

					if (neighbour_index_ind > 0)
					{

						// The bound is count minus one, so the loop runs through the last found
						// neighbour and the averages divide by the count.
						for (int j = 0; j <= neighbour_index_ind; j++)
						{
							for (int d = 0; d < _problem.TotalDimensionality; d++)
							{
								S[d] += -_population[neighbours_index[j]].Data[d] + _population[i].Data[d];
								A[d] += _deltaPopulation[neighbours_index[j]].Data[d];
								C[d] += _population[neighbours_index[j]].Data[d];
								// F and EFroud are assigned, not summed, so they end as best minus
								// current and min plus current, whatever the neighbour count.
								F[d] = _population[BestSolutionInd].Data[d] - _population[i].Data[d];
								EFroud[d] = _population[MinSWarmInd].Data[d] + _population[i].Data[d];
							}

						}

						for (int d = 0; d < _problem.TotalDimensionality; d++)
						{
							A[d] /= neighbour_index_ind + 1;
							C[d] /= neighbour_index_ind + 1;
							// E is the offset from i to the mean neighbour position.
							E[d] = C[d] - _population[i].Data[d];
						}

						for (int d = 0; d < _problem.TotalDimensionality; d++)
						{
							// No cap is applied, so only VerifyExcedingLimits below bounds the
							// move. For example, in the second half ali, coh and alpha are 0, and
							// the step is w * old + surv * F.
							_deltaPopulation[i].Data[d] = w * _deltaPopulation[i].Data[d] + ali * A[d] + coh * E[d] + alpha * S[d] + surv * F[d];
							_population[i].Data[d] += _deltaPopulation[i].Data[d];
						}
					}
					else
					{
						var _levyF = Levy(OptimizerSettings.Generations);
						for (int d = 0; d < _problem.TotalDimensionality; d++)
						{
							// Each coordinate is scaled by 1 + levyF, so a coordinate at 0 does
							// not move.
							_population[i].Data[d] += _levyF * _population[i].Data[d];
							_deltaPopulation[i].Data[d] = 0;
						}
					}

					_population[i].VerifyExcedingLimits(_problem.Parameters.EncodingInfo);
					_population[i].ComputeFitness(ref _problem);

					if (FesValues.Contains(AITB.Settings.GeneralSettings.ActualFes))
					{
						Solution = (Chromosome)_population[_population.GetIndexOfBestSolution()].Clone();
						Solution.WriteSolutionToFile(AITB.Settings.GeneralSettings.ActualFes);
					}
				}

				// This sets the index that the next generation's scan starts from. That scan
				// replaces it only if a member beats the stored BestSolutionFitness.
				BestSolutionInd = _population.GetIndexOfBestSolution();
				_population[BestSolutionInd].ImproveEntity(problem);

				Solution = (Chromosome)_population[BestSolutionInd].Clone();
				// On a tie or a lower score the stored best is written instead, so each
				// generation's record has the highest fitness seen so far.
				if (Solution.Fitness > _bestSolution.Fitness)
				{
					Solution.WriteSolutionToFile();
					_bestSolution = (Chromosome)Solution.Clone();
				}
				else
					_bestSolution.WriteSolutionToFile();

				if (OptimizerSettings.PerformanceMetrics)
					_population.DeterminePerformanceMetrics(generation, ref CurrentPopulationDiversity);
				Displayer.AppendText((OptimizerSettings.Generations - generation).ToString() + " ");
				System.Windows.Forms.Application.DoEvents();

				if (generation > OptimizerSettings.Generations || AITB.Settings.GeneralSettings.StopTraining || Solution.Fitness == 1E+10 || (AITB.Settings.GeneralSettings.ActualFes > OptimizerSettings.MaximFes))
					generation = OptimizerSettings.Generations;
			}
			// This can differ from the last generation's improved member when that member scored
			// lower.
			Solution = _bestSolution;
		}

		private double Distance(double x, double y)
		{
			return Math.Abs(x - y);
		}

		private double Levy(int d)
		{
			double beta = 1.0;
			// With beta = 1, sgd is 1, so the result is 0.01 * x / |y|.
			double sgd = Math.Pow(SpecialFunctions.Gamma(1 + beta) * Math.Sin(Math.PI * beta / 2) / (SpecialFunctions.Gamma((1 + beta) / 2) * beta * Math.Pow(2, (beta - 1) / 2)), 1 / beta);
			double x = ExtendedRandom.GenerateRandomNumber(RandomNumberGeneratorApproach.ClassicVS, 1, d) * sgd;
			double y = ExtendedRandom.GenerateRandomNumber(RandomNumberGeneratorApproach.ClassicVS, 1, d);
			double step = x / Math.Pow(Math.Abs(y), 1 / beta);
			double ans = 0.01 * step;
			return ans;
		}
	}
}
