// Stand-in for Extreme Optimization's ArimaModel and Vector<T>, which no registry here serves: only what HomeController calls.
// ArimaModel fits ARIMA(p, d, q) by Hannan-Rissanen, with MathNet.Numerics' least squares.
using System.Collections.Generic;
using System.Linq;
using Extreme.Mathematics;
using MathNet.Numerics.LinearRegression;

namespace Extreme.Mathematics
{
    public class Vector<T>
    {
        internal T[] values;

        public T[] ToArray()
        {
            return values;
        }
    }
}

namespace Extreme.Statistics.TimeSeriesAnalysis
{
    public class ArimaModel
    {
        private List<double[]> levels = new List<double[]>();
        private int p, q;
        private double[] coefficients, residuals;

        public ArimaModel(double[] data, int p, int d, int q)
        {
            levels.Add(data);
            for (int k = 0; k < d; k++)
                levels.Add(levels[k].Skip(1).Select((v, t) => v - levels[k][t]).ToArray());
            this.p = p;
            this.q = q;
        }

        public void Compute()
        {
            var w = levels.Last();
            residuals = new double[w.Length];
            Fit(w, p + q, 0, p + q);
            coefficients = Fit(w, p, q, p + 2 * q);
        }

        private double[] Fit(double[] w, int ar, int ma, int start)
        {
            var rows = Enumerable.Range(start, w.Length - start).Select(t => Lags(w, residuals, t, ar, ma)).ToArray();
            var b = MultipleRegression.QR(rows, w.Skip(start).ToArray(), true);
            for (int t = start; t < w.Length; t++)
                residuals[t] = w[t] - Predict(b, rows[t - start]);
            return b;
        }

        private static double[] Lags(double[] w, double[] e, int t, int ar, int ma)
        {
            return Enumerable.Range(1, ar).Select(i => w[t - i]).Concat(Enumerable.Range(1, ma).Select(j => e[t - j])).ToArray();
        }

        private static double Predict(double[] b, double[] x)
        {
            return b[0] + x.Select((v, i) => b[i + 1] * v).Sum();
        }

        public Vector<double> Forecast(int n)
        {
            var w = levels.Last().Concat(new double[n]).ToArray();
            var e = residuals.Concat(new double[n]).ToArray();
            for (int t = w.Length - n; t < w.Length; t++)
                w[t] = Predict(coefficients, Lags(w, e, t, p, q));
            var f = w.Skip(w.Length - n).ToArray();
            for (int k = levels.Count - 2; k >= 0; k--)
            {
                double x = levels[k].Last();
                for (int i = 0; i < n; i++)
                    f[i] = x += f[i];
            }
            return new Vector<double> { values = f };
        }
    }
}
