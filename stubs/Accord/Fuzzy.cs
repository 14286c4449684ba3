// Stand-in for Accord.Fuzzy, written from its callers in VMMainPage: a fuzzy set over a
// membership function, and a trapezoidal function whose left limit is read.
namespace Accord.Fuzzy
{
    public class TrapezoidalFunction
    {
        public enum EdgeType
        {
            Right,
        }

        /// <summary>
        /// A right edge rises from 0 at m1 to 1 at m2 and stays at 1, so m1 is its left limit.
        /// </summary>
        public TrapezoidalFunction(float m1, float m2, EdgeType edge)
        {
            LeftLimit = m1;
        }

        public float LeftLimit { get; }
    }

    public class FuzzySet
    {
        readonly TrapezoidalFunction function;

        public FuzzySet(string name, TrapezoidalFunction function)
        {
            this.function = function;
        }

        public float LeftLimit => function.LeftLimit;
    }
}
