using ConModeler.ConnectionPlugIn;
using Xunit;

namespace Tests.ConModeler
{
    public class WeldEstimationTests
    {
        // a small network: 2 filters of length 2 (sen, epn), 2 neurons
        private sealed class Net : IWeldEstimationConstants
        {
            public int NumberOfConvolutionalFilter() => 2;
            public int LengthOfConolutionalFilter() => 2;
            // filter 0: sen [1, 0], epn [0, 1]; filter 1: all zero
            public float[] ConvolutionalFilterW() => new float[] { 1, 0, 0, 1, 0, 0, 0, 0 };
            public float[] ConvolutionalFilterB() => new float[] { -1, -2 };
            public int NumberOfNeurons() => 2;
            // one row of 4 inputs (max sen, max epn, filter 0, filter 1) a neuron
            public float[] FirrstNeuronsW() => new float[] { 1, 0, 0, 5, 0, 0, 1, 0 };
            public float[] FirrstNeuronsB() => new float[] { 0, -10 };
            public float[] SecoundNeuronsW() => new float[] { 2, 7 };
            public float SecoundNeuronsB() => 0.5f;
        }

        // bad input gives a negative code: too short, lengths differ, negative sen, negative epn
        [Fact]
        public void BadInputGivesErrorCodes()
        {
            var estimation = new WeldEstimation(new Net());

            Assert.Equal(-3f, estimation.WeldUtilizationNN(new float[] { 1, 2 }, new float[] { 1, 2 }));
            Assert.Equal(-4f, estimation.WeldUtilizationNN(new float[] { 1, 2, 3 }, new float[] { 1, 2 }));
            Assert.Equal(-5f, estimation.WeldUtilizationNN(new float[] { 1, -2, 3 }, new float[] { 1, -2, 3 }));
            Assert.Equal(-6f, estimation.WeldUtilizationNN(new float[] { 1, 2, 3 }, new float[] { 1, 2, -3 }));
        }

        // convolution (taps past the end add nothing), global max pooling, the maxima of sen and epn,
        // then two dense layers with negative values cut to zero in between
        [Fact]
        public void UtilizationFollowsTheNetwork()
        {
            var estimation = new WeldEstimation(new Net());

            // filter 0 at positions 0..2 reads sen[i] + epn[i+1] - 1: 1 + 0.5 - 1, 2 + 4 - 1, 3 + 0 - 1,
            // max 5; filter 1 gives -2, cut to 0; inputs (3, 4, 5, 0)
            // neuron 0: 3 + 5 * 0 = 3; neuron 1: 5 - 10 = -5, cut to 0; output 2 * 3 + 7 * 0 + 0.5
            Assert.Equal(6.5f, estimation.WeldUtilizationNN(new float[] { 1, 2, 3 }, new float[] { 0.5f, 0.5f, 4 }), 5);
        }
    }
}
