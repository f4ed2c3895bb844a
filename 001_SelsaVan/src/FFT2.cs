using System;

namespace SelsaVan
{
    /// <summary>
    /// Radix-2 FFT of 2^m points, done in place on a real and an imaginary array, as the trace
    /// panel's FFT, FRF and bandwidth views use it. init(m) sets the size (m = 8, 9, 10 for 256,
    /// 512, 1024 points); run(re, im, false) replaces the first 2^m values by their spectrum
    /// X[k] = sum x[n] e^(-2 pi i k n / N), unscaled, so a sine of amplitude A at bin k shows
    /// A * N / 2 there; run(re, im, true) is the inverse, divided by N, and undoes the forward run.
    /// </summary>
    public class FFT2
    {
        private int n;
        private double[] cosTable = new double[0];
        private double[] sinTable = new double[0];

        public void init(uint m)
        {
            n = 1 << (int)m;
            cosTable = new double[n / 2];
            sinTable = new double[n / 2];
            for (int i = 0; i < n / 2; i++)
            {
                cosTable[i] = Math.Cos(2 * Math.PI * i / n);
                sinTable[i] = Math.Sin(2 * Math.PI * i / n);
            }
        }

        public void run(double[] re, double[] im, bool inverse)
        {
            // Bit-reversed order first, then the butterflies of growing size.
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1)
                    j ^= bit;
                j ^= bit;
                if (i < j)
                {
                    double t = re[i]; re[i] = re[j]; re[j] = t;
                    t = im[i]; im[i] = im[j]; im[j] = t;
                }
            }

            for (int size = 2; size <= n; size <<= 1)
            {
                int half = size / 2;
                int step = n / size;
                for (int start = 0; start < n; start += size)
                {
                    for (int k = 0; k < half; k++)
                    {
                        double wr = cosTable[k * step];
                        double wi = inverse ? sinTable[k * step] : -sinTable[k * step];
                        int a = start + k;
                        int b = a + half;
                        double tr = re[b] * wr - im[b] * wi;
                        double ti = re[b] * wi + im[b] * wr;
                        re[b] = re[a] - tr;
                        im[b] = im[a] - ti;
                        re[a] += tr;
                        im[a] += ti;
                    }
                }
            }

            if (inverse)
            {
                for (int i = 0; i < n; i++)
                {
                    re[i] /= n;
                    im[i] /= n;
                }
            }
        }
    }

    /// <summary>
    /// The same transform called as FFT(dir, m, re, im): dir 1 forward, -1 inverse, on 2^m points.
    /// </summary>
    public class Complex
    {
        public void FFT(int dir, int m, double[] re, double[] im)
        {
            FFT2 transform = new FFT2();
            transform.init((uint)m);
            transform.run(re, im, dir == -1);
        }
    }

    /// <summary>The FFT sizes as FFT2.init takes them: log2 of 256, 512, 1024 points.</summary>
    public static class FFT_Q15
    {
        public enum ORDER : uint
        {
            ORDER_256 = 8,
            ORDER_512 = 9,
            ORDER_1024 = 10,
        }
    }
}
