/*
 * Rescales a network file's data column by column into a target range and writes the results
 * alongside the original. The constructor reads the file and runs Normalize at once. Normalize
 * finds each column's min and max over the training, testing and prediction rows. It then writes
 * the scaled rows to the file name plus ".norm", in the same section layout, and the bounds to the
 * file name plus ".nset". NNDataset reads that bounds file back into GeneralSettings, where the
 * static index-based NormalizeValue and Denormalize find them.
 */
using System;
using System.IO;
using AITB.Helpers;
using AITB.Settings;

// ReSharper disable once CheckNamespace
namespace AITB.Core
{
    public class Normalizer
    {
        // file definition
        private readonly double[,] _training;
        private readonly double[,] _testing;
        private readonly double[,] _prediction;
        private readonly string _fileName;

        private readonly int _inputs;
        private readonly int _outputs;


        /// <summary>
        /// constructor that reads the network
        /// </summary>
        /// <param name="filename">path of the network file</param>
        public Normalizer(string filename)
        {
            this._training = null;
            this._testing = null;
            this._prediction = null;

            this._fileName = filename;

            IOFunctions.ReadNetworkFile(ref _inputs, ref _outputs, ref _training, ref _testing, ref _prediction,
                _fileName);

            Normalize();
        }
  

        private void Normalize()
        {
            var globalMax = new double[_inputs + _outputs];
            var globalMin = new double[_inputs + _outputs];


            // Seeds the bounds from the first training row, so training must have at least one
            // row.
            for (var i = 0; i < _inputs + _outputs; i++)
            {
                globalMax[i] = _training[0, i];
                globalMin[i] = _training[0, i];
            }

            for (var j = 1; j < _training.GetLength(0); j++)
            {
                for (var i = 0; i < _inputs + _outputs; i++)
                {
                    if (globalMax[i] < _training[j, i])
                        globalMax[i] = _training[j, i];

                    if (globalMin[i] > _training[j, i])
                        globalMin[i] = _training[j, i];
                }
            }

            for (var j = 0; j < _testing.GetLength(0); j++)
            {
                for (var i = 0; i < _inputs + _outputs; i++)
                {
                    if (globalMax[i] < _testing[j, i])
                        globalMax[i] = _testing[j, i];

                    // A zero in the testing rows can raise a column's max but never lowers its
                    // min.
                    if (_testing[j, i] != 0.0)
                        if (globalMin[i] > _testing[j, i])
                            globalMin[i] = _testing[j, i];
                }
            }

            for (var j = 0; j < _prediction.GetLength(0); j++)
            {
                // Prediction rows hold inputs only, so just the first _inputs columns are scanned.
                for (var i = 0; i < _inputs; i++)
                {
                    if (globalMax[i] < _prediction[j, i])
                        globalMax[i] = _prediction[j, i];

                    if (globalMin[i] > _prediction[j, i])
                        globalMin[i] = _prediction[j, i];
                }
            }

            var sw = new StreamWriter(_fileName + ".norm");

            sw.WriteLine("TRAINING {0} {1} {2}", _inputs, _outputs, _training.GetLength(0));
            for (var i = 0; i < _training.GetLength(0); i++)
            {
                for (var j = 0; j < _inputs + _outputs; j++)
                {
                    // Widens a near-constant column by NormConstant on each side. Because this
                    // mutates globalMin and globalMax, the widened bounds also serve the testing
                    // and prediction rows and are the ones saved to .nset.
                    if (Math.Abs(globalMax[j] - globalMin[j]) < GeneralSettings.NormConstant)
                    {
                        globalMin[j] -= GeneralSettings.NormConstant;
                        globalMax[j] += GeneralSettings.NormConstant;
                    }

                    var norm =
                        NormalizeValue(_training[i, j], globalMin[j], globalMax[j]);
                    sw.Write("{0:F12}\t", norm);
                }

                sw.WriteLine();
            }

            // The leading "\r\n" leaves a blank line before each section header.
            sw.WriteLine("\r\nTESTING {0}", _testing.GetLength(0));
            for (var i = 0; i < _testing.GetLength(0); i++)
            {
                for (var j = 0; j < _inputs + _outputs; j++)
                {
                    if (Math.Abs(globalMax[j] - globalMin[j]) < GeneralSettings.NormConstant)
                    {
                        sw.Write("0\t");
                        continue;
                    }

                    var norm =
                        NormalizeValue(_testing[i, j], globalMin[j], globalMax[j]);
                    sw.Write("{0:F12}\t", norm);
                }

                sw.WriteLine();
            }

            sw.WriteLine("\r\nPREDICTION {0}", _prediction.GetLength(0));
            for (var i = 0; i < _prediction.GetLength(0); i++)
            {
                for (var j = 0; j < _inputs; j++)
                {
                    if (Math.Abs(globalMax[j] - globalMin[j]) < GeneralSettings.NormConstant)
                    {
                        sw.Write("0\t");
                        continue;
                    }

                    var norm = NormalizeValue(_prediction[i, j], globalMin[j], globalMax[j]);
                    sw.Write("{0:F12}\t", norm);
                }

                sw.WriteLine();
            }

            sw.Close();

            // save *.nset file - stores min and max needed to restuff values
            sw = new StreamWriter(_fileName + ".nset");

            // Writes one line per column, min then max with twelve decimals. This is the format
            // NNDataset parses back.
            for (var i = 0; i < _inputs + _outputs; i++)
                sw.WriteLine("{0:F12}\t{1:F12}", globalMin[i], globalMax[i]);

            sw.Close();
        }


        /// <summary>
        /// Uses the dataset-wide bounds from GeneralSettings, so NNDataset must have loaded them
        /// first. A value equal to the column min maps to NormMinTarget - NormConstant, and the
        /// column max maps to NormMaxTarget - NormConstant.
        /// </summary>
        public static double NormalizeValue(int index, double value)
        {
            return -GeneralSettings.NormConstant + GeneralSettings.NormMinTarget +
                   (value - GeneralSettings.MinValuesInDataSet[index]) *
                   (GeneralSettings.NormMaxTarget - GeneralSettings.NormMinTarget) / 
                   (GeneralSettings.MaxValuesInDataSet[index] - GeneralSettings.MinValuesInDataSet[index]);
        }

        public static double Denormalize(int index, double value)
        {
            // Inverts the index-based NormalizeValue: it adds NormConstant back, undoes the target
            // scaling and adds the min. Running Denormalize(i, NormalizeValue(i, v)) returns v.
            return (value + GeneralSettings.NormConstant - GeneralSettings.NormMinTarget) *
                   (GeneralSettings.MaxValuesInDataSet[index] - GeneralSettings.MinValuesInDataSet[index]) /
                   (GeneralSettings.NormMaxTarget - GeneralSettings.NormMinTarget) + 
                   GeneralSettings.MinValuesInDataSet[index];
        }

        public static double NormalizeValue(double value, double min, double max)
        {
            // Follows the same formula as the index version, but with explicit bounds. Normalize
            // passes its per-file bounds here.
            return -GeneralSettings.NormConstant + GeneralSettings.NormMinTarget +
                   (value - min) * (GeneralSettings.NormMaxTarget - GeneralSettings.NormMinTarget) /
                   (max - min);
        }
    }
}
