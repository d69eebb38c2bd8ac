namespace OPT.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AITB.Core;
    using OPT.Settings;

    /// <summary>
    /// Picks a chemical-engineering problem and the optimizer that solves it. The problem gets the
    /// optimizer's control genes, so both come from the one optimizer choice.
    /// </summary>
    public partial class ChemEngBenchmarks : System.Windows.Forms.Form
    {
        /// <summary>
        /// The problem class of each member of ChemicalEngineeringProblems that has one; each takes
        /// only the optimizer in its constructor.
        /// </summary>
        private static readonly Dictionary<MyEnums.ChemicalEngineeringProblems, Type> ProblemTypes = new Dictionary<MyEnums.ChemicalEngineeringProblems, Type>()
        {
            {MyEnums.ChemicalEngineeringProblems.AlkylationUnit, typeof(AITB.Problems.ChemEng.AlkylationUnit) },
            {MyEnums.ChemicalEngineeringProblems.HeatExchangerDesign, typeof(AITB.Problems.ChemEng.HeatExchangerDesign) },
            {MyEnums.ChemicalEngineeringProblems.ReactorNetworkDesign, typeof(AITB.Problems.ChemEng.ReactorNetworkDesign) },
            {MyEnums.ChemicalEngineeringProblems.CSTR_SequenceDesign, typeof(AITB.Problems.ChemEng.CSTR_SequenceDesign) },
            {MyEnums.ChemicalEngineeringProblems.CSTR_SequenceDesign_V2, typeof(OPT.Problems.Benchmark_Problems.ChemEng.CSTR_SequenceDesign_V2) },
            {MyEnums.ChemicalEngineeringProblems.BromcresolGreen, typeof(OPT.Problems.Processes.BromcresolGreen) },
            {MyEnums.ChemicalEngineeringProblems.Adsorption_chemosphere, typeof(OPT.Problems.Processes.Adsorption_Chemosphere) }
        };

        public ChemEngBenchmarks()
        {
            this.InitializeComponent();
            // The combos bind to the enum values themselves, so the selected item is the value.
            this.comboBox1.DataSource = ProblemTypes.Keys.ToList();
            this.comboBox2.DataSource = OptimizerSettings.Optimizer_Type.Keys.ToList();
        }

        public Type ChemicalProblem => ProblemTypes[(MyEnums.ChemicalEngineeringProblems)this.comboBox1.SelectedItem];

        public MyEnums.Optimizers OptimizerEnum => (MyEnums.Optimizers)this.comboBox2.SelectedItem;

        public Type Optimizer => OptimizerSettings.Optimizer_Type[this.OptimizerEnum];
    }
}
