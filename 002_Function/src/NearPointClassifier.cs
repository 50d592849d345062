using System.Collections.Generic;

namespace Function
{
    /// <summary>
    /// A classifier built on a NearestPointApproximator: the labels are its outputs.
    /// </summary>
    public class NearPointClassifier : IFunctionClassifier
    {
        private NearestPointApproximator approximator = new NearestPointApproximator();

        /// <summary>
        /// Replaces the samples' own input ranges in the classifications made after it is set.
        /// </summary>
        public NormalizerVector NormalizerOverride
        {
            get { return approximator.NormalizerOverride; }
            set { approximator.NormalizerOverride = value; }
        }

        public IFunctionClassifier createSimilar()
        {
            return new NearPointClassifier();
        }

        public IFunctionClassification createClassification()
        {
            return new NearPointClassification(approximator.createApproximation() as NearestPointApproximation);
        }

        public void addDataPoint(IEnumerable<float> input, int output)
        {
            approximator.addDataPoint(input, output);
        }
    }
}
