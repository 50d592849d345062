using System.Collections.Generic;

namespace Function
{
    /// <summary>
    /// Learns the range of the values fed to it and maps that range onto 0..1, so its middle maps
    /// to 0.5. A range of one value (or none) maps everything to the middle.
    /// </summary>
    public class Normalizer
    {
        private double min = double.PositiveInfinity;
        private double max = double.NegativeInfinity;

        public void addDataPoint(double value)
        {
            if (value < min)
                min = value;
            if (value > max)
                max = value;
        }

        public double normalize(double value)
        {
            if (!(max > min))
                return 0.5;
            return (value - min) / (max - min);
        }

        public double denormalize(double normalized)
        {
            if (!(max >= min))
                return normalized;
            return min + normalized * (max - min);
        }

        public static double[] normalizeSnapshot(NormalizerVector normalizers, IEnumerable<float> unnormalized_input)
        {
            return normalizers.normalize(unnormalized_input);
        }
    }
}
