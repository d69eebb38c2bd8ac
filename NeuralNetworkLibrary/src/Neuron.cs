using System;
using System.Collections;

namespace NeuralNetworkLibrary
{
	public class Neuron
	{
		public Neuron( Layer Container ) 
		{
			layer = Container;
			identifier = 0;
			biasValue = 0.0;
			value = 0.0;
			error = 0.0;
		}


		/// <summary>
		///  Connects this neuron to a list of neurons from another layer.
		/// </summary>
		/// <param name="TargetLayer">Layer containing the target neurons.</param>
		public void ConnectTo( Layer TargetLayer )
		{
			foreach( Neuron n in TargetLayer.Neurons )
				ConnectTo( n );
		}

		/// <summary>
		/// Connects this neuron to a target neuron.
		/// </summary>
		public void ConnectTo( Neuron TargetNeuron )
		{
			Synapse s = new Synapse( this, TargetNeuron );

			targetSynapses.Add( s );
			TargetNeuron.sourceSynapses.Add( s );
		}


		#region Properties

		/// <summary>
		/// Container layer.
		/// </summary>
		public Layer Layer
		{
			get { return layer; }
		}

		/// <summary>
		/// Neuron identifier.
		/// </summary>
		public int Identifier
		{
			get { return identifier; }
			set { identifier = value; }
		}

		/// <summary>
		/// Neuron bias value.
		/// </summary>
		public double BiasValue
		{
			get { return biasValue; }
			set { biasValue = value; }
		}

		/// <summary>
		/// Neuron error.
		/// </summary>
		public double Error
		{
			get { return error; }
			set { error = value; }
		}

		/// <summary>
		/// Neuron value ( output value if the container layer is an output layer ).
		/// </summary>
		public double Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		/// <summary>
		/// Collection of source synapses.
		/// </summary>
		public ArrayList SourceSynapses
		{
			get { return sourceSynapses; }
		}

		/// <summary>
		/// Collection of target synapses.
		/// </summary>
		public ArrayList TargetSynapses
		{
			get { return targetSynapses; }
		}


		#endregion

		#region Initialization
		/// <summary>
		/// Initializes the neuron.
		/// </summary>
		public void Initialize()
		{
			// Rescales incoming weights so their squared sum is 4, giving a vector of length 2;
			// the bias is then shifted by half the weight sum.
			double norm = 0, avg = 0;
			Synapse s;

			biasValue = Tools.GetRandom();

			for( int i = 0; i < sourceSynapses.Count; i++ )
			{
				s = (Synapse)sourceSynapses[i];
				s.Weight = Tools.GetRandom();
				norm += s.Weight * s.Weight;
			}

			// With no source synapses norm stays 0 and this yields infinity, but neither loop
			// touches a weight then.
			norm = Math.Sqrt( 1.0 / norm ); 

			for( int i = 0; i < sourceSynapses.Count; i++ )
			{
				s = (Synapse)sourceSynapses[i];
				// Example: two weights 0.6 and 0.8 give norm 1, so they become 1.2 and 1.6 and the
				// bias drops by 1.4.
				s.Weight *= 2.0 * norm;
				avg += s.Weight;
			}

			biasValue -= avg / 2;
		}




		#endregion 

		#region Feed forward
		/// <summary>
		/// Computes the neuron value by using feed-forward algorithm.
		/// </summary>
		public void Propagate( )
		{
			// Accumulates the weighted input sum in the field before activation overwrites it with
			// the output.
			value = 0;

			Synapse s;
			for( int i=0; i<SourceSynapses.Count; i++ )
			{
				s = (Synapse)SourceSynapses[i];
				value += s.Source.Value * s.Weight;
			}

			// The bias is subtracted, not added, so a larger bias raises the firing threshold.
			Value = Activate( sum = value - biasValue);

		}

		#endregion

		#region Learning methods
		/// <summary>
		/// Computes the error of the neuron by using backpropagation.
		/// </summary>
		/// <remarks>
		/// This is a plain backpropagation training algorithm.
		/// </remarks>
		public void BackPropagate( )
		{
			error = 0;
			Synapse s;
			for( int i=0; i<TargetSynapses.Count; i++ )
			{
				s = (Synapse)TargetSynapses[i];
				// Must run after every target neuron has its error set, so layers are processed
				// from output back to input.
				s.WeightGradient = Value * s.Target.Error;
				error += s.Weight * s.Target.Error;
			}

			// The derivative is given the activated output, so each case below is written in terms
			// of y; Sine and Logarithm also read the sign of the last sum.
			error *= ActivateDerivative( value );

		}

		/// <summary>
		/// Computes the error of the neuron by using backpropagation and applying the momentum.
		/// </summary>
		public void BackPropagate( double momentum )
		{
			error = 0;
			Synapse s;
			for( int i=0; i<TargetSynapses.Count; i++ )
			{
				s = (Synapse)TargetSynapses[i];

				// A zero gradient is treated as having no previous step, so momentum is skipped
				// for that synapse.
				if ( s.WeightGradient == 0 )
				{
					s.WeightGradient = Value * s.Target.Error;
				}
				else
				{
					double gradient = s.WeightGradient;
					// The new term is added to the old gradient plus its momentum share, so a kept
					// gradient grows by (1 + momentum) times itself each call.
					s.WeightGradient += Value * s.Target.Error + momentum * gradient;
				}

				error += s.Weight * s.Target.Error;
			}

			error *= ActivateDerivative( value );
		}

		/// <summary>
		/// Propagates backward the error computed for one training example.
		/// </summary>
		/// <param name="LearnCoefficient">Coefficient that controls the learn speed.</param>
		/// <remarks>
		/// LearningCoefficient = 2 * initial_step_value.
		/// </remarks>
		public void Train( double LearnCoefficient )
		{
			// Only outgoing synapses are updated, so each weight is changed once, by its source
			// neuron.
			foreach ( Synapse s in targetSynapses )
			{
				s.Weight += LearnCoefficient * s.WeightGradient;
			}
		}
		#endregion

		/// <summary>
		/// First derivative of the activation function. Gradient descent requires the neuron to be 
		/// activated with a derivable function and derivative computation.
		/// </summary>
		/// <param name="y">Activation function output.</param>
		public double ActivateDerivative( double y )
		{
			switch ( layer.ActivationFunction )
			{
				case ActivationFunction.Linear:
					return 1;

				case ActivationFunction.Logarithm:
					// Uses exp(-y), written as the reciprocal of exp(y), with the sign of the sum.
					return Math.Sign( sum ) / Math.Exp(y);

				case ActivationFunction.Sine:
					// The cosine of the sum keeps its sign, which y alone does not give.
					return Math.Cos( sum );

				case ActivationFunction.Tanh:
					return 1 - y*y;

			}

			//default and sigmoid returns:
			return y * ( 1 - y );
		}

		/// <summary>
		/// Activation function.
		/// </summary>
		/// <param name="x">Activation function parameter.</param>
		protected double Activate( double x )
		{
			switch ( layer.ActivationFunction )
			{
				case ActivationFunction.Sigmoid:
					x = Math.Exp( -x );
					return 1.0 / (1.0 + x);

				case ActivationFunction.Linear:
					return x;

				case ActivationFunction.Logarithm:
					return Math.Log( 1 + Math.Abs( x ) );
				
				case ActivationFunction.Sine:
					return Math.Sin( x );

				case ActivationFunction.Tanh:
					return Math.Tanh( x );
			}
			
			//default and Sigmoid returns:
			x = Math.Exp( -x );
			return 1.0 / (1.0 + x);
		}
	
		private Layer layer;

		private int identifier;
		private double biasValue;
		private double value;
		private double sum;
		private double error = 0;

		private ArrayList sourceSynapses = new ArrayList();
		private ArrayList targetSynapses = new ArrayList();
	}
}
