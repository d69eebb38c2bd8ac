/*
 * Runs a population search where each candidate vector moves by a step vector stored at the same
 * index in _deltaPopulation, so the two arrays must stay the same size. Each generation Solve
 * rebuilds a per-dimension box radius and decaying weights, and finds the highest and lowest
 * fitness members. For each member it then averages over the members inside its box to build a
 * step. A member whose box misses the highest-fitness member takes a capped random-weighted step
 * or a Levy jump; the others take a weighted step that also pulls toward that member. After each
 * generation the best member is improved, cloned into Solution and written out.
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
	class DragonFlyAlgorithm : AITB.Solvers.GenericSolver
	{
		Problem _problem;
		Chromosome[] _population;
		/// <summary>
		/// Created by the same initializer as the positions, so the first steps come from that
		/// initializer rather than from zeros.
		/// </summary>
		Chromosome[] _deltaPopulation;
		public DragonFlyAlgorithm()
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
			// These are kept across generations, so the indices change only when a member beats
			// the highest or lowest fitness seen in any earlier generation, not just the current
			// one.
			double BestSolutionFitness = double.MinValue;
			double MinSWarmFitness = double.MaxValue;
			int BestSolutionInd = 0;
			int MinSWarmInd = 0;

			for (int i = 0; i < _problem.TotalDimensionality; i++)
			{
				// dX is a tenth of each dimension's range and keeps this value all run as the step
				// cap; for example, the range -5..5 gives 1.0.
				s[i] = dX[i] = (_problem.Parameters.EncodingInfo.MaxValues[i] - _problem.Parameters.EncodingInfo.MinValues[i]) / 10;
			}

			_population = Chromosome.InitializePopulation(_problem);
			_deltaPopulation = Chromosome.InitializePopulation(_problem);
			for (int generation = 0; generation < OptimizerSettings.Generations; generation++)
			{
				for (int j = 0; j < _problem.TotalDimensionality; j++)
				{
					var difference = _problem.Parameters.EncodingInfo.MaxValues[j] - _problem.Parameters.EncodingInfo.MinValues[j];
					// The box radius grows linearly from a quarter of the range. With range 10 and
					// 100 generations, generation 0 gives 2.5 and generation 50 gives 2.5 + 10 *
					// 0.5 * 2 = 12.5.
					s[j] = difference / 4 + (difference * ((double)generation / OptimizerSettings.Generations * 2));
				}
				// Inertia falls from 0.9 toward 0.4; with 100 generations, generation 50 gives 0.9
				// - 50 * 0.5 / 100 = 0.65.
				double w = 0.9 - generation * (0.9 - 0.4) / OptimizerSettings.Generations;
				// Generations / 2 is integer division. rate reaches 0 at half the run and is
				// clamped there, so alpha, coh, ali and surv are zero in the second half. For
				// example, 100 generations give 0.1 - 25 * 0.1 / 50 = 0.05 at generation 25.
				var rate = 0.1 - generation * 0.1 / (OptimizerSettings.Generations / 2);
				if (rate < 0)
					rate = 0;
				double alpha = 2 * ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * rate;
				double coh = 2 * ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * rate;
				double ali = 2 * ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * rate;
				// att is not scaled by rate, so the pull toward the best member keeps acting after
				// rate reaches 0.
				double att = 2 * ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng);
				double surv = rate;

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
					// Member j is a neighbour only if it lies within s[d] in every dimension,
					// which makes a box rather than a sphere. Member i falls in its own box
					// because its distance to itself is zero.
					int[] neighbour_index = new int[OptimizerSettings.PopSize];
					int neighbour_index_ind = 0;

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

						if (belongsRadious)
						{
							neighbour_index[neighbour_index_ind] = j;
							neighbour_index_ind++;
						}
					}
					double[] S = new double[_problem.TotalDimensionality];
					double[] A = new double[_problem.TotalDimensionality];
					double[] C = new double[_problem.TotalDimensionality];
					double[] F = new double[_problem.TotalDimensionality];
					double[] E = new double[_problem.TotalDimensionality];
					double[] EFood = new double[_problem.TotalDimensionality];

					// Starting true means that a member with no neighbours takes the weighted
					// branch below with all-zero terms, which only scales its step by w.
					bool dragFly_inNeighbour = true;
					if (neighbour_index_ind > 0)
					{

						for (int j = 0; j < neighbour_index_ind; j++)
						{
							for (int d = 0; d < _problem.TotalDimensionality; d++)
							{
								// S sums i minus each neighbour, A sums the neighbours' steps, and
								// C sums their positions. Member i itself adds zero to S.
								S[d] += -_population[neighbour_index[j]].Data[d] + _population[i].Data[d];
								A[d] += _deltaPopulation[neighbour_index[j]].Data[d];
								C[d] += _population[neighbour_index[j]].Data[d];
							}
						}
						for (int d = 0; d < _problem.TotalDimensionality; d++)
						{
							A[d] /= neighbour_index_ind;
							C[d] /= neighbour_index_ind;
							F[d] = C[d] - _population[i].Data[d];
						}
						dragFly_inNeighbour = true;
						// E is filled only when the highest-fitness member lies inside the box in
						// every dimension. Otherwise the flag turns false, and the member later
						// takes a branch that ignores E and EFood.
						for (int d = 0; d < _problem.TotalDimensionality; d++)
						{
							if (Distance(_population[i].Data[d], _population[BestSolutionInd].Data[d]) > s[d])
							{
								dragFly_inNeighbour = false;
								E[d] = 0;
								break;
							}
						}
						if (dragFly_inNeighbour)
						{
							for (int d = 0; d < _problem.TotalDimensionality; d++)
							{
								E[d] = _population[BestSolutionInd].Data[d] - _population[i].Data[d];
							}
						}
						bool food_inNeighbour = true;
						for (int d = 0; d < _problem.TotalDimensionality; d++)
						{
							// EFood is filled only when the lowest-fitness member is inside the
							// box, and it is the sum of that member's position and i's position.
							if (Distance(_population[i].Data[d], _population[MinSWarmInd].Data[d]) > s[d])
							{
								food_inNeighbour = false;
								EFood[d] = 0;
								break;
							}
						}
						if (food_inNeighbour)
						{
							for (int d = 0; d < _problem.TotalDimensionality; d++)
							{
								EFood[d] = _population[MinSWarmInd].Data[d] + _population[i].Data[d];
							}
						}
					}
					// Before moving, any coordinate outside its bounds is clamped to the bound,
					// and its step is replaced by a random draw over the dimension's range.
					for (int d = 0; d < _problem.TotalDimensionality; d++)
					{
						if (_population[i].Data[d] > _problem.Parameters.EncodingInfo.MaxValues[d])
						{
							_population[i].Data[d] = _problem.Parameters.EncodingInfo.MaxValues[d];
							_deltaPopulation[i].Data[d] = ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, _problem.Parameters.EncodingInfo.MinValues[d], _problem.Parameters.EncodingInfo.MaxValues[d]);
						}
						else if (_population[i].Data[d] < _problem.Parameters.EncodingInfo.MinValues[d])
						{
							_population[i].Data[d] = _problem.Parameters.EncodingInfo.MinValues[d];
							_deltaPopulation[i].Data[d] = ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, _problem.Parameters.EncodingInfo.MinValues[d], _problem.Parameters.EncodingInfo.MaxValues[d]);
						}
					}
					double levyF = Levy(OptimizerSettings.Generations);
					if (dragFly_inNeighbour == false)
					{
						// Without the best member nearby, more than one neighbour gives a capped
						// step from inertia plus randomly weighted A, F and S. Otherwise every
						// coordinate is multiplied by 1 + levyF and the step is zeroed, so a
						// coordinate at 0 stays at 0.
						if (neighbour_index_ind > 1)
						{
							for (int d = 0; d < _problem.TotalDimensionality; d++)
							{
								_deltaPopulation[i].Data[d] = w * _deltaPopulation[i].Data[d] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * A[d] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * F[d] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * S[d];
								if (_deltaPopulation[i].Data[d] > dX[d])
									_deltaPopulation[i].Data[d] = dX[d];
								else if (_deltaPopulation[i].Data[d] < -dX[d])
									_deltaPopulation[i].Data[d] = -dX[d];
								_population[i].Data[d] += _deltaPopulation[i].Data[d];
							}
						}
						else
						{
							for (int d = 0; d < _problem.TotalDimensionality; d++)
							{
								_population[i].Data[d] += levyF * _population[i].Data[d];
								_deltaPopulation[i].Data[d] = 0;
							}
						}
					}
					else
					{
						for (int d = 0; d < _problem.TotalDimensionality; d++)
						{
							// In the second half rate is 0, so only att * E and w times the old
							// step remain; the sum is then clamped to plus or minus dX[d] before
							// it is added.
							_deltaPopulation[i].Data[d] = coh * A[d] + ali * F[d] + alpha * S[d] + att * E[d] + surv * EFood[d] + w * _deltaPopulation[i].Data[d];
							if (_deltaPopulation[i].Data[d] > dX[d])
								_deltaPopulation[i].Data[d] = dX[d];
							else if (_deltaPopulation[i].Data[d] < -dX[d])
								_deltaPopulation[i].Data[d] = -dX[d];
							_population[i].Data[d] += _deltaPopulation[i].Data[d];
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

				int BestSolutionIndex = _population.GetIndexOfBestSolution();
				// The improvement is made in place before cloning, so the improved member stays in
				// the population for the next generation.
				_population[BestSolutionIndex].ImproveEntity(problem);

				Solution = (Chromosome)_population[BestSolutionIndex].Clone();

				Solution.WriteSolutionToFile();

				if (OptimizerSettings.PerformanceMetrics)
					_population.DeterminePerformanceMetrics(generation, ref CurrentPopulationDiversity);
				Displayer.AppendText((OptimizerSettings.Generations - generation).ToString() + " ");
				System.Windows.Forms.Application.DoEvents();

				// Setting generation to Generations ends the loop after this pass. This happens on
				// the stop flag, on a fitness of exactly 1E+10, or when the evaluation count
				// passes MaximFes.
				if (generation > OptimizerSettings.Generations || AITB.Settings.GeneralSettings.StopTraining || Solution.Fitness == 1E+10 || (AITB.Settings.GeneralSettings.ActualFes > OptimizerSettings.MaximFes))
					generation = OptimizerSettings.Generations;
			}
		}

		private double Distance(double x, double y)
		{
			return Math.Abs(x - y);
		}

		private double Levy(int d)
		{
			double beta = 1.0;
			// With beta = 1, sgd is Gamma(2) * sin(pi/2) / (Gamma(1) * 1 * 2^0) = 1, so x is just
			// the first draw.
			double sgd = Math.Pow(SpecialFunctions.Gamma(1 + beta) * Math.Sin(Math.PI * beta / 2) / (SpecialFunctions.Gamma((1 + beta) / 2) * beta * Math.Pow(2, (beta - 1) / 2)), 1 / beta);
			double x = ExtendedRandom.GenerateRandomNumber(RandomNumberGeneratorApproach.ClassicVS, 1, d) * sgd;
			double y = ExtendedRandom.GenerateRandomNumber(RandomNumberGeneratorApproach.ClassicVS, 1, d);
			// The result is 0.01 * x / |y|; for example, x = 3 and y = -2 give 0.015.
			double step = x / Math.Pow(Math.Abs(y), 1 / beta);
			double ans = 0.01 * step;
			return ans;
		}
	}
}
