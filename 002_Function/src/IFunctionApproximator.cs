/*
 * Trainer contract that collects real-valued samples and builds approximations or similar
 * trainers.
 */
using System.Collections.Generic;

namespace Function
{
    public interface IFunctionApproximator
    {
        IFunctionApproximator createSimilar();
        IFunctionApproximation createApproximation();
        void addDataPoint(IEnumerable<float> input, double output);
    }
}
