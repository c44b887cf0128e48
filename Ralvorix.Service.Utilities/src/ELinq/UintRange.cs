namespace Ralvorix.Service.Utilities.ELinq
{
    public class UintRange : RangeBase<uint>
    {
        public UintRange(uint start, uint end) : base(start, end)
        {
        }

        /// <summary>
        /// Builds the range 0..n-1. With n = 0 the range is empty (Start is 1 and End is 0).
        /// </summary>
        public UintRange(uint numberOfElements) : base(numberOfElements == 0u ? 1u : 0u, numberOfElements == 0u ? 0u : numberOfElements - 1u)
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
