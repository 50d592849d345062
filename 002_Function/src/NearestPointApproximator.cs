/*
 * Collects raw samples and, on each createApproximation call, builds a fresh
 * NearestPointApproximation from them. Each snapshot gets input and output Normalizers and a list
 * of already-normalised points, so samples added later do not change approximations already made.
 */
using System.Collections.Generic;
using System.Linq;

namespace Function
{
    /// <summary>
    /// Keeps the samples; each approximation it creates answers with the nearest sample's output,
    /// with inputs normalised by the samples' own ranges, or by NormalizerOverride when it is set.
    /// </summary>
    public class NearestPointApproximator : IFunctionApproximator
    {
        /// <summary>
        /// Inputs are copied to arrays by ToArray, so later changes to the caller's sequence do not
        /// reach the stored samples.
        /// </summary>
        private List<KeyValuePair<float[], double>> samples = new List<KeyValuePair<float[], double>>();

        public NormalizerVector NormalizerOverride { get; set; }

        public IFunctionApproximator createSimilar()
        {
            return new NearestPointApproximator();
        }

        public void addDataPoint(IEnumerable<float> input, double output)
        {
            samples.Add(new KeyValuePair<float[], double>(input.ToArray(), output));
        }

        public IFunctionApproximation createApproximation()
        {
            // When the override is set, its ranges are used as they are and the samples' inputs
            // are not added to it.
            NormalizerVector inputs = NormalizerOverride;
            if (inputs == null)
            {
                // Samples of different lengths are allowed; a dimension only some samples reach
                // learns its range from those samples alone.
                inputs = new NormalizerVector();
                foreach (var sample in samples)
                    for (int d = 0; d < sample.Key.Length; d++)
                        inputs.addDataPoint(d, sample.Key[d]);
            }
            Normalizer outputs = new Normalizer();
            foreach (var sample in samples)
                outputs.addDataPoint(sample.Value);

            NearestPointApproximation ret = new NearestPointApproximation();
            ret._normalizersForInputsByDimensionIndex = inputs;
            ret._normalizerForOutputs = outputs;
            ret._data = new List<NearestPointApproximation.DataPoint>();
            foreach (var sample in samples)
            {
                NearestPointApproximation.DataPoint point;
                // Points are stored normalised. With outputs 0, 1 and 2 the stored outputs are 0,
                // 0.5 and 1. With no samples, the data list stays empty.
                point.input = inputs.normalize(sample.Key);
                point.output = outputs.normalize(sample.Value);
                ret._data.Add(point);
            }
            return ret;
        }
    }
}
