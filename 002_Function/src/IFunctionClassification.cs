/*
 * Maps raw float inputs, after per-dimension normalization, or inputs already normalized, to an
 * integer class label.
 */
using System.Collections.Generic;

namespace Function
{
    /// <summary>
    /// Normalizes inputs before calling approximateFromNormalized().
    /// </summary>
    public interface IFunctionClassification
    {
        int classify(IEnumerable<float> unnormalized_input);
        int classifyFromNormalized(double[] normalized_input);
        NormalizerVector getInputNormalizers();
        double[] normalizeInput(IEnumerable<float> unnormalized_input);
    }
}
