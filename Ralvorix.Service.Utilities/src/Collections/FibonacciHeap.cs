/*
 * Keeps key/value pairs in a Fibonacci-heap layout: every node sits in a circular doubly linked
 * ring with its siblings, and _Minimum points into the root ring at the top element. Add splices a
 * one-node ring next to _Minimum. Pop removes the top, splices its children into the root ring,
 * then walks the ring merging roots of equal degree through a degree table, re-electing _Minimum
 * along the way. Several steps rely on the removed node keeping its stale left and right pointers
 * so the walk can step back into the ring from it.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.Collections
{
    public class FibonacciHeap<K, V> : IHeap<K, V>
    {
        private readonly Comparer<K> _Comparer;

        /// <summary>
        /// Strict ordering test that is true when the first key belongs nearer the top; ties are
        /// false, so an existing node keeps its place against an equal key.
        /// </summary>
        private readonly Relation _Relation;

        /// <summary>
        /// Top element and entry point into the root ring; null only when the heap is empty.
        /// </summary>
        private Node _Minimum;

        /// <summary>
        /// Incremented by each Add and decremented by each extraction; it sizes the degree table
        /// and detects the one-node and empty cases.
        /// </summary>
        private int _NodeCount;

        public FibonacciHeap(Comparer<K> comparer = null, bool reverse = false)
        {
            _Comparer = comparer ?? Comparer<K>.Default;
            // With reverse set, the arguments are swapped, so the largest key comes out first
            // instead of the smallest.
            _Relation = reverse ? new Relation(IsLessThanReverse) : new Relation(IsLessThan);
        }

        public void Add(K key, V value)
        {
            var newNode = new Node(key, value);
            _NodeCount++;
            // This must run before SetMinimum, which reads _Minimum's key. For the first node,
            // SetMinimum then compares the key with itself, gets false, and leaves it as the
            // minimum.
            AddNodeToRootList(newNode);
            SetMinimum(key, newNode);
        }

        public KeyValuePair<K, V>? Peek()
        {
            return _Minimum == null ? (KeyValuePair<K, V>?)null : new KeyValuePair<K, V>(_Minimum.GetKey(), _Minimum.GetValue());
        }

        //Extracts minimum node from heap.
        public KeyValuePair<K, V>? Pop()
        {
            if (_Minimum == null)
            {
                return null;
            }
            var z = ExtractMin();
            return new KeyValuePair<K, V>(z.GetKey(), z.GetValue());
        }

        public V PeekValue()
        {
            var top = Peek();
            // Returns default(V) when the heap is empty, which cannot be told apart from a stored
            // default value.
            return top.HasValue ? top.Value.Value : default(V);
        }

        public V PopValue()
        {
            var top = Pop();
            return top.HasValue ? top.Value.Value : default(V);
        }

        private void SetMinimum(K key, Node newNode)
        {
            if (_Relation(key, _Minimum.GetKey()))
            {
                _Minimum = newNode;
            }
        }

        private void AddNodeToRootList(Node newNode)
        {
            if (_Minimum == null)
            {
                _Minimum = newNode;
            }
            else
            {
                // Splices newNode to the right of _Minimum: the ring M,A becomes M,N,A.
                newNode.SetLeft(_Minimum);
                newNode.SetRight(_Minimum.GetRight());
                _Minimum.GetRight().SetLeft(newNode);
                _Minimum.SetRight(newNode);
            }
        }

        private bool IsLessThan(K x, K y)
        {
            return _Comparer.Compare(x, y) < 0;
        }

        private bool IsLessThanReverse(K x, K y)
        {
            return IsLessThan(y, x);
        }

        private void LinkRemovedMinimum()
        {
            // If the minimum was the only root, its child ring (null if there is none) becomes the
            // new root ring. Otherwise the minimum is unlinked, or replaced in place by its
            // children, while _Minimum still points at the removed node.
            if (HasSingleRoot())
            {
                ExtractChildIntoRoot();
                return;
            }
            if (HasNoChild())
            {
                RemoveFromRootList(_Minimum);
                return;
            }

            ConnectMinimumLeftAndRight();
        }

        /// <summary>
        /// With roots L,M,R and children C1,C2, where C2 is C1's left, the ring becomes L,C1,C2,R.
        /// M's own pointers are left as they were.
        /// </summary>
        private void ConnectMinimumLeftAndRight()
        {
            _Minimum.GetLeft().SetRight(_Minimum.GetChild());
            _Minimum.GetRight().SetLeft(_Minimum.GetChild().GetLeft());
            _Minimum.GetChild().GetLeft().SetRight(_Minimum.GetRight());
            _Minimum.GetChild().SetLeft(_Minimum.GetLeft());
        }

        private bool HasNoChild()
        {
            return _Minimum.GetChild() == null;
        }

        private bool HasSingleRoot()
        {
            return _Minimum.GetRight() == _Minimum;
        }

        private void ExtractChildIntoRoot()
        {
            _Minimum = _Minimum.GetChild();
        }

        private void ExtractNodeFromRootList()
        {
            _Minimum = _Minimum.GetRight();
        }

        private bool IsLast(Node removed)
        {
            // True when the removed node was alone in its ring or the count has reached zero,
            // meaning there is nothing left to consolidate.
            return removed.GetRight() == removed || !(_NodeCount > 0);
        }

        private Node ExtractMin()
        {
            var finRet = _Minimum;
            _NodeCount--;
            Consolidate(finRet);
            return finRet;
        }

        private void Consolidate(Node finRet)
        {
            LinkRemovedMinimum();
            if (!IsLast(finRet))
            {
                // With one node left, stepping right from the removed node's stale pointer reaches
                // it directly.
                if (_NodeCount == 1)
                {
                    ExtractNodeFromRootList();
                    return;
                }
                WalkTree();
            }
        }

        private Node RegisterNodeWithRoot(IList<Node> degrees, Node root, int d)
        {
            degrees[d] = root;
            if (_Relation(root.GetKey(), _Minimum.GetKey()))
            {
                _Minimum = root;
            }
            return root.GetRight();
        }

        private void WalkTree()
        {
            // Degree slots are sized from the natural log of the count; for example, 10 nodes
            // gives ceil(2.303 * 1.45) = 4 slots, for degrees 0 to 3.
            var size = (int)Math.Ceiling(Math.Log(_NodeCount) * 1.45);
            var degrees = new Node[size];
            var w = _Minimum.GetRight();
            // Restarts _Minimum at a live root so that later comparisons never read the removed
            // node.
            _Minimum = w;
            var stop = false;
            while (!stop)
            {
                // The walk ends when it reaches a root already registered in its own degree slot,
                // which happens when it has come around the ring again.
                if (degrees[w.Degree] == w && degrees[w.Degree] != null)
                {
                    stop = true;
                    continue;
                }
                w = AddWalkTreeNodeToDegree(degrees, w);
            }
        }

        private Node AddWalkTreeNodeToDegree(Node[] degrees, Node w)
        {
            // An empty slot registers the root and moves right; an occupied slot merges the two
            // trees, and the merged root is checked again at its new degree on the next pass.
            var d = w.Degree;
            if (degrees[d] == null)
            {
                w = RegisterNodeWithRoot(degrees, w, d);
            }
            else
            {
                w = JoinNodes(degrees, w, d);
            }
            return w;
        }

        private Node GetPreferable(IList<Node> degrees, Node value, int d)
        {
            // On equal keys the strict relation is false, so the root already stored in the slot
            // wins.
            return _Relation(value.GetKey(), degrees[d].GetKey()) ? value : degrees[d];
        }

        private Node GetNonPreferable(IList<Node> degrees, Node value, int d)
        {
            return _Relation(value.GetKey(), degrees[d].GetKey()) ? degrees[d] : value;
        }

        /// <summary>
        /// If the walking node wins, the stored root is unlinked and becomes its child. Otherwise
        /// the stored root takes the walking node's place in the ring, so the walk continues from
        /// the winner. The slot is cleared because the winner's degree has just gone up.
        /// </summary>
        private Node JoinNodes(IList<Node> degrees, Node value, int d)
        {
            var preferable = GetPreferable(degrees, value, d);
            var nonPreferable = GetNonPreferable(degrees, value, d);
            if (_Relation(value.GetKey(), degrees[d].GetKey()))
            {
                RemoveFromRootList(nonPreferable);
            }
            else
            {
                value = preferable;
                AddToRootList(nonPreferable, preferable);
            }
            LinkNodes(nonPreferable, preferable);
            SetMinimum(value);
            degrees[d] = null;
            return value;
        }

        private static void AddToRootList(Node fromRoot, Node toRoot)
        {
            // When the two roots are each other's only neighbours, toRoot becomes a one-node ring.
            // Otherwise toRoot is unlinked and put where fromRoot stood.
            if (IsAfterLinkRemovedMinimumState(fromRoot, toRoot))
            {
                SetRightLeftToSelf(toRoot);
                return;
            }
            RemoveFromRootList(toRoot);
            JoinRoots(fromRoot, toRoot);
        }

        private void SetMinimum(Node root)
        {
            if (_Relation(root.GetKey(), _Minimum.GetKey()))
            {
                _Minimum = root;
            }
        }

        private void LinkNodes(Node newChild, Node binding)
        {
            if (binding.GetChild() == null)
            {
                RegisterNodeAsChild(newChild, binding);
            }
            else
            {
                AddToChildList(newChild, binding);
            }
            // Degree counts direct children only and is never decreased, since nodes are removed
            // only from the root level.
            binding.Degree++;
        }

        private static void JoinRoots(Node newChild, Node binding)
        {
            binding.SetLeft(newChild.GetLeft());
            binding.SetRight(newChild.GetRight());
            newChild.GetLeft().SetRight(binding);
            newChild.GetRight().SetLeft(binding);
        }

        private static void RemoveFromRootList(Node root)
        {
            // The neighbours bypass root, but root keeps its own pointers; ExtractMin and WalkTree
            // step out of the removed minimum through them.
            root.GetLeft().SetRight(root.GetRight());
            root.GetRight().SetLeft(root.GetLeft());
        }

        private static bool IsAfterLinkRemovedMinimumState(Node fromRoot, Node newChild)
        {
            return newChild.GetRight() == fromRoot && newChild.GetLeft() == fromRoot;
        }

        private static void SetRightLeftToSelf(Node node)
        {
            node.SetLeft(node);
            node.SetRight(node);
        }

        private static void RegisterNodeAsChild(Node newChild, Node binding)
        {
            binding.SetChild(newChild);
            SetRightLeftToSelf(newChild);
        }

        private void AddToChildList(Node newChild, Node binding)
        {
            newChild.SetLeft(binding.GetChild());
            newChild.SetRight(binding.GetChild().GetRight());
            binding.GetChild().GetRight().SetLeft(newChild);
            binding.GetChild().SetRight(newChild);

            // The new child goes right of the current child pointer and takes that pointer if it
            // ranks ahead of it.
            if (_Relation(newChild.GetKey(), binding.GetChild().GetKey()))
            {
                binding.SetChild(newChild);
            }
        }

        /// <summary>
        /// Node starts as a one-node ring with no children. Degree is a public field, changed by
        /// LinkNodes.
        /// </summary>
        private sealed class Node
        {
            private readonly K _Key;

            private readonly V _Value;

            private Node _Left;

            private Node _Right;

            private Node _Child;

            public int Degree;

            public Node(K key, V value)
            {
                _Key = key;
                _Value = value;
                SetRight(this);
                SetLeft(this);
                SetChild(null);
            }

            public K GetKey()
            {
                return _Key;
            }

            public V GetValue()
            {
                return _Value;
            }

            public Node GetLeft()
            {
                return _Left;
            }

            public void SetLeft(Node left)
            {
                _Left = left;
            }

            public Node GetRight()
            {
                return _Right;
            }

            public void SetRight(Node right)
            {
                _Right = right;
            }

            public Node GetChild()
            {
                return _Child;
            }

            public void SetChild(Node child)
            {
                _Child = child;
            }
        }

        private delegate bool Relation(K x, K y);
    }
}
