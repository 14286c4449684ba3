// Stand-in for Accord.Fuzzy, written from its callers in VMMainPage: a fuzzy set over a
// membership function, and a trapezoidal function whose left limit is read.
namespace Accord.Fuzzy
{
    public class TrapezoidalFunction
    {
        public enum EdgeType
        {
            Left,
            Right,
        }

        /// <summary>
        /// A right edge rises from 0 at m1 to 1 at m2 and stays at 1; a left edge falls from 1 at
        /// m1 to 0 at m2.
        /// </summary>
        public TrapezoidalFunction(float m1, float m2, EdgeType edge)
        {
            LeftLimit = edge == EdgeType.Right ? m1 : float.NegativeInfinity;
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
