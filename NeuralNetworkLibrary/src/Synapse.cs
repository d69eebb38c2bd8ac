/*
 * Holds one weighted connection from a source neuron to a target neuron, with a weight that starts
 * at zero and is changed in place by OptimizeWeight.
 */
namespace NeuralNetworkLibrary
{
    public class Synapse
    {
        private Neuron sourceNeuron;
        private Neuron targetNeuron;
        private double weight;
        private double weightGradient;

        public Synapse(Neuron Source, Neuron Target)
        {
            this.sourceNeuron = Source;
            this.targetNeuron = Target;
            this.weight = 0;
            this.weightGradient = 0;
        }
        
        public Neuron Source
        {
            get
            {
                return sourceNeuron;
            }
        }
        
        public Neuron Target
        {
            get
            {
                return targetNeuron;
            }
        }

        public double Weight
        {
            set
            {
                this.weight = value;
            }
            get
            {
                return this.weight;
            }
        }
        
        public double WeightGradient
        {
            set
            {
                this.weightGradient = value;
            }
            get
            {
                return this.weightGradient;
            }
        }

        /// <summary>
        /// Adds LearnCoefficient times the source's Value times the target's Error, as the neurons
        /// hold them at call time; for example 0.5 × 0.8 × 0.1 adds 0.04 to the weight.
        /// </summary>
        public void OptimizeWeight(double LearnCoefficient)
        {
            this.weight += LearnCoefficient * this.sourceNeuron.Value * this.targetNeuron.Error;
        }
    }
}
