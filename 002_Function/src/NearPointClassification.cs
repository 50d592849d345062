/*
 * Wraps a NearestPointApproximation as an integer classifier. Inputs are normalised, the
 * approximation's normalised output is mapped back and rounded to a label, and -1 means there is
 * no approximation or no nearest point.
 */
using System;
using System.Collections.Generic;

namespace Function
{
    /// <summary>
    /// Answers the label of the nearest sample, or -1 when it holds none.
    /// </summary>
    public class NearPointClassification : IFunctionClassification
    {
        private NearestPointApproximation approximation;

        public NearPointClassification()
        {
        }

        public NearPointClassification(NearestPointApproximation approximation)
        {
            this.approximation = approximation;
        }

        public int classify(IEnumerable<float> unnormalized_input)
        {
            if (approximation == null)
                return -1;
            return classifyFromNormalized(approximation.normalizeInput(unnormalized_input));
        }

        public int classifyFromNormalized(double[] normalized_input)
        {
            if (approximation == null || approximation.indexOfNearestPoint(normalized_input) < 0)
                return -1;
            // The value is mapped back to the label range before rounding. With labels spanning
            // 0..2, 0.75 denormalises to 1.5, which Math.Round sends to the even 2; 0.25 gives
            // 0.5, which rounds to 0.
            double normalized = approximation.approximateFromNormalizedToNormalized(normalized_input);
            return (int)Math.Round(approximation._normalizerForOutputs.denormalize(normalized));
        }

        public NormalizerVector getInputNormalizers()
        {
            return approximation == null ? null : approximation.getInputNormalizers();
        }

        public double[] normalizeInput(IEnumerable<float> unnormalized_input)
        {
            return approximation.normalizeInput(unnormalized_input);
        }
    }
}
