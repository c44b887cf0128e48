namespace Ralvorix.Service.Utilities.ELinq
{
    public class UintRange : RangeBase<uint>
    {
        public UintRange(uint start, uint end) : base(start, end)
        {
        }

        /// <summary>
        /// Builds the range 0..n-1. With n = 0 the unsigned subtraction wraps, so End becomes
        /// uint.MaxValue.
        /// </summary>
        public UintRange(uint numberOfElements) : base(0u, numberOfElements - 1u)
        {
        }

        protected override uint Next(uint current)
        {
            return current + 1u;
        }

        public override bool Contains(uint item)
        {
            // Both ends are inclusive, so UintRange(3, 5) contains 3, 4 and 5.
            return Start <= item && item <= End;
        }
    }
}
