using System;
using System.Collections.Generic;
using AITB.Core;

namespace AITB.Settings; 

/// <summary>
///     Custom settings for the TrainingRig project
/// </summary>
internal static class GeneralSettings {
    public static int MaxNeuronsH1 = 20;
    public static int MaxNeuronsH2;
    public static int StartingPoints = 100;

    /// <summary>
    /// The training-fitness value selects the MSE on the training data.
    /// </summary>
    public static MyEnums.FitnessType
        FitnessType = MyEnums.FitnessType.TrainingFitness; //0 pt minim, 1 pt mse testare si 2 pt mse antrenare

    public static bool StopTraining; //Atunci cand se ajunge la eroarea minima dorita

    #region Settings from FM

    public static double Domain = 5;
    public static double MutationRate = 0.01;
    public static bool MSE = true;

    #endregion

    #region Classification

    public static bool IsClassificationProblem;
    public static int ClassIntervals = 3;

    #endregion

    public static int DMSteps = 5;
    /// <summary>
    /// A small constant added during normalization to avoid division by zero.
    /// </summary>
    public static double NormConstant = 1e-20;
    /// <summary>
    /// Data are normalized into the range [0.001, 0.999].
    /// </summary>
    public static double NormMinTarget = 0.001;
    public static double NormMaxTarget = 0.999;

    /// <summary>
    /// Root folder for the result files; every writer appends a folder name and a file name under
    /// it.
    /// </summary>
    public static string WorkingFolder = "C:\\\\DE- total\\DATABASE\\ADUSE LA ACELSI NIVEL\\Results\\";
    public static int NrOfRecurrentInputs; //numarul de inputuri cu recurenta
    /// <summary>
    /// For each output, how many sequences to the right are taken into account.
    /// </summary>
    public static int[] OutputRecurrence; //pentru fiecare iesire indica cate secvente la dreapta se iau in considerare
    public static List<int> LfrozenInputs; //o lista ce contine index inputurilor ce nu se recurrencedaza (sunt constante)

    public static Type BenchmarkFunctionSelected;
    public static object[] BenchmarkFunctionParamsSelected;
    public static int BenchmarkFunctionSelectedDimensionality;

    public static MyEnums.BeenchmarkProblemTypes
        BenchmarkGroup = MyEnums.BeenchmarkProblemTypes.CEC2013; //grupul de functii pentru benchmarking

    public static double[] MaxValuesInDataSet; //limitele superioare ale valorilor in setul de date (dupa normalizare)
    public static double[] MinValuesInDataSet; //limitele inferioare ale valorilor in setul de date (dupa normalizare)
    /// <summary>
    /// Global count of fitness evaluations, compared against MaximFes and FesValues by the solvers.
    /// </summary>
    public static int ActualFes;
    public static bool IsGenerationModified;
}
