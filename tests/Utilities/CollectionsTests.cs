/*
 * Tests the collection utilities: FibonacciHeap ordering, PriorityQueue priority and FIFO order,
 * FilteredChain over OrderedSetChain, the ELinq implementations (slicing, splitting, sliding
 * windows, unique indexing, FirstOrThrow) and timestamp conversion with truncation. Each test
 * feeds small fixed inputs and checks the exact output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Utilities.Collections;
using Ralvorix.Service.Utilities.Collections.Chains;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.Filters;
using Xunit;

namespace Ralvorix.Tests.Utilities
{
    public class CollectionsTests
    {
        [Fact]
        public void HeapPopsKeysInOrder()
        {
            var heap = new FibonacciHeap<int, string>();
            // Key 3 is added twice, so the heap must keep duplicates.
            foreach (var key in new[] { 5, 1, 9, 3, 7, 3 })
            {
                heap.Add(key, "v" + key);
            }

            // Pop returns a nullable entry; .Value.Key reads the key of each of the six pops.
            var popped = Enumerable.Range(0, 6).Select(_ => heap.Pop().Value.Key).ToArray();

            Assert.Equal(new[] { 1, 3, 3, 5, 7, 9 }, popped);
            // Popping the empty heap returns null instead of throwing.
            Assert.Null(heap.Pop());
        }

        [Fact]
        public void PriorityQueueServesLowerPriorityFirstAndKeepsOrderWithinOne()
        {
            var queue = new PriorityQueue<string>(2);
            queue.Enqueue("b1", 1);
            queue.Enqueue("c", 2);
            queue.Enqueue("a", 0);
            queue.Enqueue("b2", 1);

            // Lower numbers are served first, and b1 comes out before b2 because it was enqueued
            // first within priority 1.
            Assert.Equal(new[] { "a", "b1", "b2", "c" }, Enumerable.Range(0, 4).Select(_ => queue.Dequeue()).ToArray());
        }

        [Fact]
        public void ChainsDropFilteredAndDuplicateItems()
        {
            // A DummyFilter built with false lets items through; one built with true rejects them,
            // so "z" never reaches chain.
            var chain = new FilteredChain<string>(new DummyFilter<string>(false), new OrderedSetChain<string>());
            chain.AddLast("x");
            chain.AddLast("y");
            chain.AddLast("x");
            chain.AddFirst("y");
            new FilteredChain<string>(new DummyFilter<string>(true), chain).AddLast("z");

            // The repeated "x" adds nothing, and after AddFirst("y") the set holds y then x.
            Assert.Equal(new[] { "y", "x" }, chain.ToArray());
        }

        [Fact]
        public void ELinqSlicesSplitsWindowsAndIndexes()
        {
            int[] values = { 1, 1, 2, 0, 3, 0, 0, 1 };

            // Runs of equal keys form one slice each: 1,1 gives one 1 and 0,0 gives one 0.
            Assert.Equal(new[] { 1, 2, 0, 3, 0, 1 }, new SliceByImplementation<int, int>(values, v => v).Select(g => g.Key));
            // Splits on 0. The adjacent zeros produce no empty part, giving three parts.
            Assert.Equal(new[] { "1,1,2", "3", "1" }, new SplitImplementation<int>(values, 0, EqualityComparer<int>.Default).Select(p => string.Join(",", p)));
            // A window of 2 over four values gives three overlapping windows.
            Assert.Equal(new[] { "1,1", "1,2", "2,0" }, new SlidingWindowImplementation<int>(values.Take(4), 2).Select(w => string.Join(",", w)));
            Assert.Equal(2, new UniqueIndexImplementation<string, string, int>(new[] { "a", "bb" }, s => s, s => s.Length)["bb"]);
            // The key 1 occurs three times in values, so building the unique index throws.
            Assert.Throws<ArgumentException>(() => new UniqueIndexImplementation<int, int, int>(values, v => v, v => v));
            // On an empty sequence FirstOrThrow throws the exception the factory supplies.
            Assert.Throws<TimeoutException>(() => new int[0].FirstOrThrow(() => new TimeoutException()));
            // The timestamp is 10:07:45 UTC on the expected day; truncating to five minutes gives
            // 10:05:00.
            Assert.Equal(new DateTime(2024, 6, 1, 10, 5, 0), 1717236465L.FromUnixTimestamp().Truncate(TimeSpan.FromMinutes(5)));
        }
    }
}
