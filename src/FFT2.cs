using System;

namespace SelsaVan
{
    /// <summary>
    /// In-place radix-2 FFT of 2^log2N points: init sets the size, run transforms the real and
    /// imaginary arrays in place (inverse turns the rotation, without scaling by 1/N).
    /// </summary>
    public class FFT2
    {
        private int n;

        public void init(uint log2N)
        {
            n = 1 << (int)log2N;
        }

        public void run(double[] xRe, double[] xIm, bool inverse)
        {
            // Bit-reversal permutation.
            int j = 0;
            for (int i = 1; i < n; i++)
            {
                int bit = n >> 1;
                while ((j & bit) != 0)
                {
                    j ^= bit;
                    bit >>= 1;
                }
                j |= bit;
                if (i < j)
                {
                    double t = xRe[i];
                    xRe[i] = xRe[j];
                    xRe[j] = t;
                    t = xIm[i];
                    xIm[i] = xIm[j];
                    xIm[j] = t;
                }
            }

            // Butterflies, doubling the span each stage.
            for (int len = 2; len <= n; len <<= 1)
            {
                double ang = (inverse ? 2 : -2) * Math.PI / len;
                for (int i = 0; i < n; i += len)
                {
                    for (int k = 0; k < len / 2; k++)
                    {
                        double wr = Math.Cos(ang * k);
                        double wi = Math.Sin(ang * k);
                        int a = i + k;
                        int b = a + len / 2;
                        double tr = xRe[b] * wr - xIm[b] * wi;
                        double ti = xRe[b] * wi + xIm[b] * wr;
                        xRe[b] = xRe[a] - tr;
                        xIm[b] = xIm[a] - ti;
                        xRe[a] += tr;
                        xIm[a] += ti;
                    }
                }
            }
        }
    }
}
