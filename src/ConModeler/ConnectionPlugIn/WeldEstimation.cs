/*
 * Computes a weld estimate from two equal-length, non-negative sequences (sen and epn) with a
 * small fixed network whose sizes and weights come from the injected constants. A one-dimensional
 * convolution runs over both sequences together, with one global maximum kept per filter. These
 * pooled values, joined by the overall maximum of each sequence, are clipped at zero and fed
 * through a dense layer, clipped again, then reduced to one linear output. Invalid input is
 * reported through negative return codes -3 to -6 instead of exceptions.
 */
using PrideZa.ConnectionBasicTypes;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
    public class WeldEstimation
    {
        private IWeldEstimationConstants weldEstimationConstants;

        public WeldEstimation(IWeldEstimationConstants weldEstimationConstants)
        {
            this.weldEstimationConstants = weldEstimationConstants;
        }

        public float WeldUtilizationNN(float[] sen, float[] epn)
        {
            int query_length = sen.Length;
            // Length checks run before the value checks; a null array throws on Length.
            if (query_length < 3)
            {
                // to short sequence
                return -3.0f;
            }
            if (query_length != epn.Length)
            {
                // sen and epn length not match
                return -4.0f;
            }
            // The first negative value found returns at once; at one index sen is checked before
            // epn.
            for (int i = 0; i < query_length; i++)
            {
                if (sen[i] < 0)
                {
                    // sen normal tensions of the weld elements can not be negative
                    return -5.0f;
                }
                if (epn[i] < 0)
                {
                    // epn reduced normal tensions of the weld elements can not be negative
                    return -6.0f;
                }
            }

            // get constants
            int count_of_convolutional_filters = weldEstimationConstants.NumberOfConvolutionalFilter();
            int len_of_convolutional_filters = weldEstimationConstants.LengthOfConolutionalFilter();

            float[] global_maximum_pooling = new float[count_of_convolutional_filters];
            float[] convolution_filter_sen = new float[len_of_convolutional_filters];
            float[] convolution_filter_epn = new float[len_of_convolutional_filters];
            // Integer division, so a filter length of 5 gives a midpoint of 2.
            int convolution_filter_midpoint = len_of_convolutional_filters / 2;
            float[] convolution_filter_weights = weldEstimationConstants.ConvolutionalFilterW();
            float[] convolution_filter_biases = weldEstimationConstants.ConvolutionalFilterB();
            // Each filter j takes 2*len consecutive weights, the sen half at offset 2*j*len and
            // the epn half right after it; with len 5, filter 1 uses 10..14 for sen and 15..19 for
            // epn. The weight array must hold at least 2*count*len values.
            for (int j = 0; j < count_of_convolutional_filters; j++)
            {
                // convolutional layer
                global_maximum_pooling[j] = -1e10f;
                for (int i = 0; i < len_of_convolutional_filters; i++)
                {
                    convolution_filter_sen[i] = convolution_filter_weights[i + 2 * j * len_of_convolutional_filters];
                    convolution_filter_epn[i] = convolution_filter_weights[i + (2 * j + 1) * len_of_convolutional_filters];
                }
                float bias = convolution_filter_biases[j];
                // i is the window start, running over exactly query_length positions; with
                // query_length 4 and len 5 (midpoint 2), i goes from -1 to 2.
                for (int i = -convolution_filter_midpoint + 1; i < query_length - convolution_filter_midpoint + 1; i++)
                {
                    float convolution = 0;
                    for (int k = 0; k < len_of_convolutional_filters; k++)
                    {
                        int data_index = i + k;
                        // Indices outside the sequence add nothing, which acts as zero padding at
                        // both ends.
                        if (data_index >= 0 && data_index < query_length)
                        {
                            convolution += convolution_filter_sen[k] * sen[data_index];
                            convolution += convolution_filter_epn[k] * epn[data_index];
                        }
                    }
                    convolution += bias;
                    if (convolution > global_maximum_pooling[j])
                    {
                        global_maximum_pooling[j] = convolution;
                    }
                }
            }

            // get overall maxima for sen and epn
            float[] overall_maxima = new float[2];
            // Both inputs were checked non-negative, so these maxima are never negative.
            overall_maxima[0] = sen[0];
            overall_maxima[1] = epn[0];
            for (int i = 0; i < query_length; i++)
            {
                if (overall_maxima[0] < sen[i])
                {
                    overall_maxima[0] = sen[i];
                }
                if (overall_maxima[1] < epn[i])
                {
                    overall_maxima[1] = epn[i];
                }
            }

            // concatenate outputs from max pooling operation and overall maxima of sen and epn
            float[] first_nn_layer_input = new float[count_of_convolutional_filters + 2];
            first_nn_layer_input[0] = overall_maxima[0];
            first_nn_layer_input[1] = overall_maxima[1];
            for (int i = 0; i < count_of_convolutional_filters; i++)
            {
                first_nn_layer_input[i + 2] = global_maximum_pooling[i];
            }

            // remove negative values
            for (int i = 0; i < count_of_convolutional_filters + 2; i++)
            {
                if (first_nn_layer_input[i] < 0)
                {
                    first_nn_layer_input[i] = 0;
                }
            }

            // first neuron network layer takes concatenated output layer from max pooling layer and
            // overall maxima for sen and epn as its input layer
            int count_of_neurons = weldEstimationConstants.NumberOfNeurons();
            float[] first_nn_layer = new float[count_of_neurons];
            float[] first_nn_layer_weights = weldEstimationConstants.FirrstNeuronsW();
            float[] first_nn_layer_biases = weldEstimationConstants.FirrstNeuronsB();
            // Weights are laid out row by row, one row of count+2 per neuron; with 8 filters there
            // are 10 inputs, so neuron 3 uses weights 30..39.
            for (int j = 0; j < count_of_neurons; j++)
            {
                float sum = 0;
                for (int i = 0; i < count_of_convolutional_filters + 2; i++)
                {
                    sum += first_nn_layer_weights[i + j * (count_of_convolutional_filters + 2)] * first_nn_layer_input[i];
                }
                first_nn_layer[j] = sum + first_nn_layer_biases[j];
            }

            // remove negative values
            for (int i = 0; i < count_of_neurons; i++)
            {
                if (first_nn_layer[i] < 0)
                {
                    first_nn_layer[i] = 0;
                }
            }

            // second neuron network layer takes the output of the first neuron network layer as its
            // input layer. The second nn output layer is the desired LU of the weld.
            float second_nn_layer = 0;
            // One weight per first-layer neuron plus a single scalar bias; the output is not
            // clipped, so it can be any float, including a negative one.
            float[] second_nn_layer_weights = weldEstimationConstants.SecoundNeuronsW();
            for (int i = 0; i < count_of_neurons; i++)
            {
                second_nn_layer += first_nn_layer[i] * second_nn_layer_weights[i];
            }
            second_nn_layer += weldEstimationConstants.SecoundNeuronsB();

            return second_nn_layer;
        }
    }
}
