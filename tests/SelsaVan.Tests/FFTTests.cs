using System;
using SelsaVan;
using Xunit;

namespace SelsaVan.Tests
{
    /// <summary>
    /// The transforms behind the trace panel's FFT, FRF and bandwidth views (FFT2 as ShowFFT calls
    /// it, Complex.FFT as the test view calls it): a sampled sine shows at its bin with amplitude
    /// times half the length, and the inverse gives the samples back.
    /// </summary>
    public class FFTTests
    {
        private static double[] Sine(int n, int bin, double amplitude)
        {
            double[] x = new double[n];
            for (int i = 0; i < n; i++)
                x[i] = amplitude * Math.Sin(2 * Math.PI * bin * i / n);
            return x;
        }

        private static int PeakBin(double[] re, double[] im, out double magnitude)
        {
            int peak = 0;
            magnitude = 0;
            for (int k = 0; k <= re.Length / 2; k++)
            {
                double m = Math.Sqrt(re[k] * re[k] + im[k] * im[k]);
                if (m > magnitude)
                {
                    magnitude = m;
                    peak = k;
                }
            }
            return peak;
        }

        [Fact]
        public void Fft2_puts_a_sine_at_its_bin_with_amplitude_times_half_the_length()
        {
            FFT2 transform = new FFT2();
            transform.init((uint)FFT_Q15.ORDER.ORDER_256);
            double[] re = Sine(256, 10, 3.0);
            double[] im = new double[256];

            transform.run(re, im, false);

            double magnitude;
            Assert.Equal(10, PeakBin(re, im, out magnitude));
            Assert.Equal(3.0 * 256 / 2, magnitude, 6);
            // e^(-i...) forward: sin shows as -i * A * N / 2 (the FRF phase rests on this sign).
            Assert.Equal(-3.0 * 256 / 2, im[10], 6);
            Assert.Equal(0.0, Math.Sqrt(re[11] * re[11] + im[11] * im[11]), 6);
        }

        [Fact]
        public void Fft2_inverse_gives_the_samples_back()
        {
            FFT2 transform = new FFT2();
            transform.init(9);
            double[] samples = new double[512];
            for (int i = 0; i < samples.Length; i++)
                samples[i] = Math.Sin(0.3 * i) + 0.5 * Math.Cos(1.7 * i) + (i % 7) * 0.1;
            double[] re = (double[])samples.Clone();
            double[] im = new double[512];

            transform.run(re, im, false);
            transform.run(re, im, true);

            for (int i = 0; i < samples.Length; i++)
            {
                Assert.Equal(samples[i], re[i], 9);
                Assert.Equal(0.0, im[i], 9);
            }
        }
    }
}
