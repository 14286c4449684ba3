// Stand-in for Accord.Audio, written from its callers in VMMainPage: a signal whose samples are
// held as raw bytes, its complex form with a real radix-2 FFT over those bytes, and its energy.
using System;
using System.Numerics;

namespace Accord.Audio
{
    public enum SampleFormat
    {
        Format128BitComplex,
    }

    public class Signal
    {
        /// <summary>
        /// Every sample of every channel, 16 bytes a sample (real and imaginary doubles).
        /// </summary>
        public byte[] RawData { get; }
        internal int Channels { get; }
        internal int Length { get; }

        /// <summary>
        /// The sample rate is dropped, so these signals have no SampleRate, unlike Accord's Signal,
        /// which keeps it.
        /// </summary>
        public Signal(int channels, int length, int sampleRate, SampleFormat format)
            : this(new byte[channels * length * 16], channels, length)
        {
        }

        protected Signal(byte[] rawData, int channels, int length)
        {
            RawData = rawData;
            Channels = channels;
            Length = length;
        }

        /// <summary>
        /// The sum of the squared magnitudes of all samples.
        /// </summary>
        public double GetEnergy()
        {
            double energy = 0;
            for (int i = 0; i < RawData.Length; i += 16)
            {
                double re = BitConverter.ToDouble(RawData, i);
                double im = BitConverter.ToDouble(RawData, i + 8);
                energy += re * re + im * im;
            }
            return energy;
        }
    }

    public class ComplexSignal : Signal
    {
        ComplexSignal(byte[] rawData, int channels, int length)
            : base(rawData, channels, length)
        {
        }

        public static ComplexSignal FromSignal(Signal signal)
        {
            return new ComplexSignal((byte[])signal.RawData.Clone(), signal.Channels, signal.Length);
        }

        public void ForwardFourierTransform() => Transform(-1);

        public void BackwardFourierTransform() => Transform(1);

        /// <summary>
        /// Transforms each channel in place; the backward transform divides by the length.
        /// </summary>
        void Transform(int sign)
        {
            for (int c = 0; c < Channels; c++)
            {
                var samples = new Complex[Length];
                for (int i = 0; i < Length; i++)
                {
                    int at = (i * Channels + c) * 16;
                    samples[i] = new Complex(BitConverter.ToDouble(RawData, at), BitConverter.ToDouble(RawData, at + 8));
                }
                Fft(samples, sign);
                for (int i = 0; i < Length; i++)
                {
                    Complex value = sign > 0 ? samples[i] / Length : samples[i];
                    int at = (i * Channels + c) * 16;
                    Buffer.BlockCopy(BitConverter.GetBytes(value.Real), 0, RawData, at, 8);
                    Buffer.BlockCopy(BitConverter.GetBytes(value.Imaginary), 0, RawData, at + 8, 8);
                }
            }
        }

        static void Fft(Complex[] data, int sign)
        {
            int n = data.Length;
            if ((n & (n - 1)) != 0)
            {
                throw new ArgumentException("The signal length must be a power of 2.");
            }
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1)
                {
                    j ^= bit;
                }
                j ^= bit;
                if (i < j)
                {
                    (data[i], data[j]) = (data[j], data[i]);
                }
            }
            for (int len = 2; len <= n; len <<= 1)
            {
                Complex w = Complex.FromPolarCoordinates(1, sign * 2 * Math.PI / len);
                for (int i = 0; i < n; i += len)
                {
                    Complex wk = Complex.One;
                    for (int k = 0; k < len / 2; k++)
                    {
                        Complex u = data[i + k];
                        Complex v = data[i + k + len / 2] * wk;
                        data[i + k] = u + v;
                        data[i + k + len / 2] = u - v;
                        wk *= w;
                    }
                }
            }
        }
    }
}
