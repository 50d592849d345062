using System.Collections.Generic;

namespace Function
{
    /// <summary>
    /// Normalizes inputs before calling IFunctionApproximation interface.
    /// The output is treated as a binary decision.
    /// </summary>
    public interface IBinaryClassification
    {
        /// <summary>
        /// True and false are the two outcomes of the binary decision.
        /// </summary>
        bool classify(IEnumerable<float> unnormalized_input);
        bool classifyFromNormalized(double[] normalized_input);
        NormalizerVector getInputNormalizers();
        Normalizer getInputNormalizerForDimension(int dim);
        double[] normalizeInput(IEnumerable<float> unnormalized_input);
        /// <summary>
        /// This function enumerates the data points in the normalized input space
        /// where we think it would be most valuable to gather more data points.
        /// Note that this function does not return actual unnormalized data points,
        /// because it is more convenient to generate these later.
        /// After receiving a point, call getInputNormalizers() to recover the normalizers,
        /// and then call unnormalize(point) to recover unnormalized data.
        /// </summary>
        IEnumerable<double[]> enumerateSuggestedDataPointsNormalized();
    }
}
