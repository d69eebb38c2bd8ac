/*
 * Draws random numbers from one shared generator, either nonzero values at least 0.1 in magnitude
 * within [-1, 1) or a range narrowed by input count.
 */
using System;

namespace NeuralNetworkLibrary
{
	public static class Tools
	{
		public static double GetRandom( )
		{
			double d;
			do
			{
				d = R.NextDouble() * 2 - 1;
			}
			while ( Math.Abs( d ) < 0.1 );

			return d;
		}


		public static double GetRandom( int nrOfInputs )
		{
			double min = (-2.4 / nrOfInputs);
			double max = (2.4 / nrOfInputs);

			// For 4 inputs the bounds are -0.6 and 0.6.
			return min + R.NextDouble() * ( max - min ) ;
			 
		}

		public static Random R=new Random( );
	}
}
