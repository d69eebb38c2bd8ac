/*
 * Generates pseudo-random doubles with a multiplicative congruential recurrence modulo IM and
 * passes them through a 32-slot shuffle table. sran1 seeds the state, ran1 advances it, and
 * randVal maps draws onto a range. The default constructor seeds from the current clock ticks, so
 * runs differ unless a seed is given.
 */
using AITB.Helpers;
using System;

namespace AITB.Core
{
    //Press, W. H.; Teukolsky, S. A.; Vetterling, W. T. & Flannery, B. P. (1992), Numerical Recipes in C: The Art of Scientific Computing, Cambridge University Press, ISBN 0521431085 

    public class RandomGenerator
    {
        #region Constants

        private const long IA = 16807;
        private const long IM = 2147483647;
        private const Double AM = 1.0 / IM;
        /// <summary>
        /// IQ and IR are the quotient and remainder of IM divided by IA (127773 * 16807 + 2836 =
        /// IM), which lets the update form IA * idum mod IM in two smaller parts.
        /// </summary>
        private const long IQ = 127773;
        private const long IR = 2836;
        private const Int32 NTAB = 32;
        private const Double NDIV = 1 + (IM - 1) / NTAB;
        private const Double EPS = 1.2e-7;
        private const Double RNMX = 1.0 - EPS;

        #endregion

        #region Instances and Variables

        private long idum;
        private long iy;
        private readonly long[] iv = new long[NTAB];

        #endregion
        
        #region Constructors
        public RandomGenerator()
        {
            //Setting the random numbers generator
            this.sran1(DateTime.Now.Ticks);
        }

        public RandomGenerator(long seed)
        {
            //Setting the random numbers generator
            this.sran1(seed);
        }
        #endregion

        #region Methods
        public void sran1(long seed)
        {
            idum = seed;
            // A seed below 1 is raised to 1 because a state of 0 would stay 0 forever under the
            // multiplication.
            if (idum < 1)
                idum = 1;
            // The first 8 steps are discarded, then the next 32 values fill the table from its
            // last slot down to slot 0.
            for (int j = NTAB + 7; j >= 0; j--)
            {
                long k = idum / IQ;
                idum = IA * (idum - k * IQ) - IR * k;
                if (idum < 0)
                    idum += IM;
                if (j < NTAB)
                    iv[j] = idum;
            }
            iy = iv[0];
        }

        public double ran1()
        {
            int j;
            double temp;
            long k = idum / IQ;
            idum = IA * (idum - k * IQ) - IR * k;
            if (idum < 0)
                idum += IM;
            // NDIV works out to 67108864, so any state from 1 to IM - 1 maps to a slot from 0 to
            // 31. That slot's stored value becomes the output and is replaced by the new state.
            // The output is capped at RNMX so it never reaches 1.
            j = (int)(iy / NDIV);
            iy = iv[j];
            iv[j] = idum;
            temp = AM * iy;
            if (temp > RNMX)
                return RNMX;
            else
                return temp;
        }

        public double randVal(
            double low,
            double high)
        {
            return (float)(ran1() * (high - low) + low);
        }

        public int randVal(
            int low,
            int high)
        {
            // Rounds to the nearest integer, so low and high each get half the chance of an inner
            // value. For 0 to 2, draws below 0.25 give 0, draws up to 0.75 give 1, and the rest
            // give 2.
            return (int)Math.Floor(ran1() * (high - low) + low + 0.5);
        }
        #endregion
    }
}
