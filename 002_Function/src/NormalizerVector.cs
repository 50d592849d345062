/*
 * Holds one Normalizer per input dimension. Whole input vectors are normalised position by
 * position, and the list grows on demand.
 */
using System.Collections.Generic;

namespace Function
{
    /// <summary>
    /// One Normalizer per input dimension, made when a dimension is first used.
    /// </summary>
    public class NormalizerVector
    {
        private List<Normalizer> normalizers = new List<Normalizer>();

        public Normalizer this[int dimension]
        {
            get
            {
                // Reading any dimension creates every missing Normalizer up to it. A fresh one
                // returns 0.5 for all values, so unseen dimensions normalise to the middle.
                while (normalizers.Count <= dimension)
                    normalizers.Add(new Normalizer());
                return normalizers[dimension];
            }
        }

        public void addDataPoint(int dimension, double value)
        {
            this[dimension].addDataPoint(value);
        }

        public double[] normalize(IEnumerable<float> unnormalized_input)
        {
            List<double> ret = new List<double>();
            foreach (float value in unnormalized_input)
                ret.Add(this[ret.Count].normalize(value));
            return ret.ToArray();
        }
    }
}
