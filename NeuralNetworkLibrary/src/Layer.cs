/*
 * Builds a chain of neuron layers linked both ways, and runs forward propagation, back-propagation
 * and weight training along the chain by recursion. The constructor appends the new layer after
 * its source, ConnectForward has each neuron connect to the next layer, and the Recursive methods
 * walk forward through TargetLayer or backward through SourceLayer, calling the per-neuron step on
 * each layer they reach. A layer with no source skips propagation, and a layer with no target
 * skips back-propagation and training, so the first and last layers act as input and output.
 */
using System.Collections;

namespace NeuralNetworkLibrary
{
    public class Layer
    {
        public ArrayList Neurons
        {
            get
            {
                return neurons;
            }
        }
        
        public Layer SourceLayer
        {
            get
            {
                return sourceLayer;
            }
        }

        public Layer TargetLayer
        {
            get
            {
                return targetLayer;
            }
            
            set
            {
                targetLayer = value;
            }
        }
        
        public ActivationFunction ActivationFunction
        {
            set
            {
                this.activationFunction = value;
            }
            
            get
            {
                return this.activationFunction;
            }
        }

        private ArrayList neurons = new ArrayList();
        private Layer sourceLayer = null;
        private Layer targetLayer = null;
        private ActivationFunction activationFunction;

        /// <summary>
        /// Adds NeuronCount neurons that each hold this layer (zero gives an empty layer), and when
        /// Source is given makes this layer its target, so the link runs both ways from the start;
        /// activation defaults to Sigmoid.
        /// </summary>
        public Layer(int NeuronCount, Layer Source)
        {
            for(int i = 0; i < NeuronCount; i++)
                this.neurons.Add(new Neuron(this));
            if(Source != null)
                Source.TargetLayer = this;
            this.sourceLayer = Source;
            this.activationFunction = ActivationFunction.Sigmoid;
        }

        #region Forward
        public void ConnectForward()
        {
            if(this.targetLayer != null)
            {
                for(int i = 0; i < this.neurons.Count; i++)
                    ((Neuron)neurons[i]).ConnectTo(targetLayer);

                // Sets the back link again, so the two-way link holds even when TargetLayer was
                // assigned through its setter alone.
                this.targetLayer.sourceLayer = this;
            }
        }

        public void RecursiveConnect()
        {
            this.ConnectForward();

            if(this.targetLayer != null)
            {
                // Recursion stops at the layer whose TargetLayer is null, so calling this on the
                // first layer connects the whole chain.
                this.targetLayer.RecursiveConnect();
            }
        }

        public void Propagate()
        {
            if(this.sourceLayer != null)
            {
                for (int i = 0; i < this.neurons.Count; i++)
                    ((Neuron)neurons[i]).Propagate();
            }
        }

        public void RecursivePropagate()
        {
            this.Propagate();

            if(targetLayer != null)
                this.targetLayer.RecursivePropagate();
        }
        #endregion

        #region Backward
        public void BackPropagate()
        {
            if(this.targetLayer != null)
            {
                for (int i = 0; i < this.neurons.Count; i++)
                    ((Neuron)neurons[i]).BackPropagate();
            }
        }

        public void BackPropagate(double momentum)
        {
            if(this.targetLayer != null)
            {
                for (int i = 0; i < this.neurons.Count; i++)
                    ((Neuron)neurons[i]).BackPropagate(momentum);
            }
        }

        /// <summary>
        /// Handles this layer before its source, so when called on the last layer it visits every
        /// layer back to the first; the last layer does no work here because it has no target.
        /// </summary>
        public void RecursiveBackPropagate()
        {
            this.BackPropagate();

            if(this.sourceLayer != null)
                this.sourceLayer.RecursiveBackPropagate();
        }

        public void RecursiveBackPropagate(double momentum)
        {
            this.BackPropagate(momentum);

            if(this.sourceLayer != null)
                this.sourceLayer.RecursiveBackPropagate(momentum);
        }

        public void TrainWeights(double LearnCoefficient)
        {
            if(this.targetLayer != null)
            {
                for(int i = 0; i < this.neurons.Count; i++)
                    ((Neuron)neurons[i]).Train(LearnCoefficient);
            }
        }

        /// <summary>
        /// Walks backward in the same order as RecursiveBackPropagate, skipping the last layer's
        /// neurons for the same reason.
        /// </summary>
        public void RecursiveTrain(double LearnCoefficient)
        {
            this.TrainWeights(LearnCoefficient);
            if(this.sourceLayer != null)
                this.sourceLayer.RecursiveTrain(LearnCoefficient);
        }
        #endregion
    }
}
