/*
 * Keeps the smallest keys seen in a fixed-size binary max-heap and sorts them, in one version for
 * pairs of doubles ordered by element 0 and one for plain doubles. insert_into_heap overwrites the
 * root, which holds the current largest key, and sifts it down. heapsort needs that max-heap shape
 * on entry; heapify builds it from any order. Each sift step returns the next index, and callers
 * loop until that index leaves the range.
 */
using System;

namespace Algorithms
{
    public class Algorithm
    {
        public static void Main()
        {
            // Every slot starts at key 500, above every inserted key, so the array is already a
            // valid heap and the first inserts displace these placeholders.
            int n = 100;
            double[][] heap = new double[n][];

            for (int i = 0; i < n; i++)
            {
                heap[i] = new double[] { 500, 0 };
            }

            for (int i = 0; i < 5*n; i++)
            {
                // Keys i - i*i run 0, 0, -2, -6, ... and keep falling, so after 500 inserts the
                // heap holds the pairs for i from 400 to 499; element 1 records i.
                double[] a = {(i) - (i*i), i};
                insert_into_heap(a, heap);
            }

            // After sorting, keys rise from index 0, so the second printed line runs i from 499
            // down to 400.
            heapsort(heap);

            for (int i = 0; i < n; i++)
            {
                Console.Write(heap[i][0] + " ");
            }
            Console.WriteLine();
            for (int i = 0; i < n; i++)
            {
                Console.Write(heap[i][1] + " ");
            }
        }

        /// <summary>
        /// Each pass swaps the largest remaining key from index 0 to sizeLeft, shrinks the range
        /// and sifts the new root down within 0..sizeLeft, giving ascending order; arrays of length
        /// 0 or 1 take no pass.
        /// </summary>
        public static void heapsort(double[][] heap)
        {
            int sizeLeft = heap.Length - 1;
            int next = 0;
            while (sizeLeft > 0)
            {
                swap(heap, 0, sizeLeft);
                --sizeLeft;
                next = 0;
                while (next <= sizeLeft)
                {
                    next = swap_down_heap(heap, next, sizeLeft);
                }
            }
        }

        /// <summary>
        /// Sifts down every index from last to first, so both subtrees of a node are heaps before
        /// that node is sifted.
        /// </summary>
        public static void heapify(double[][] arr)
        {
            int arrLength = arr.Length;
            int next;

            for (int i = arrLength - 1; i >= 0; --i)
            {
                next = i;
                while (next < arrLength)
                {
                    next = swap_down_heap(arr, next);
                }
            }
        }
        /// <summary>
        /// If arr[index] is below its larger child, swaps them and returns the child's index to
        /// continue from; otherwise returns an index at or past arr.Length, which ends the caller's
        /// loop.
        /// </summary>
        private static int swap_down_heap(double[][] arr, int index)
        {
            int leftIndex = left(index);
            int rightIndex = right(index);

            if (leftIndex > arr.Length - 1)
            {
                return leftIndex;
            }

            // When leftIndex is the last slot there is no right child, so only the left child is
            // compared; on equal children the right one is taken.
            if (leftIndex != arr.Length - 1 && arr[leftIndex][0] <= arr[rightIndex][0])
            {
                if (arr[index][0] < arr[rightIndex][0])
                {
                    swap(arr, index, rightIndex);
                    return rightIndex;
                }
            }
            else if (arr[index][0] < arr[leftIndex][0])
            {
                swap(arr, index, leftIndex);
                return leftIndex;
            }
            return arr.Length;
        }

        /// <summary>
        /// Same step, but only indices 0..limit (inclusive) take part, so sorted keys past limit
        /// stay put.
        /// </summary>
        private static int swap_down_heap(double[][] arr, int index, int limit)
        {
            int leftIndex = left(index);
            int rightIndex = right(index);

            if (leftIndex > limit)
            {
                //calling while with this will break the while condition and stop execution
                return leftIndex;
            }

            if (leftIndex != limit && arr[leftIndex][0] <= arr[rightIndex][0])
            {
                if (arr[index][0] < arr[rightIndex][0])
                {
                    swap(arr, index, rightIndex);
                    return rightIndex;
                }
            }
            else if (arr[index][0] < arr[leftIndex][0])
            {
                swap(arr, index, leftIndex);
                return leftIndex;
            }
            //arrLength is sufficiently large
            return arr.Length + 1;
        }

        private static void swap(double[][] arr, int i, int j)
        {
            double[] temp = arr[i];
            arr[i] = arr[j];
            arr[j] = temp;
        }
        /// <summary>
        /// a enters only if its key is below the current largest, which it overwrites before
        /// sifting from the root; arr needs at least one element.
        /// </summary>
        public static void insert_into_heap(double[] a, double[][] arr)
        {
            if (a[0] < arr[0][0])
            {
                arr[0] = a;
            }

            int next = 0;

            while (next < arr.Length)
            {
                next = swap_down_heap(arr, next);
            }
        }

        //non generic versions

        public static void heapsort(double[] heap)
        {
            int sizeLeft = heap.Length - 1;
            int next = 0;
            while (sizeLeft > 0)
            {
                swap(heap, 0, sizeLeft);
                --sizeLeft;
                next = 0;
                while (next <= sizeLeft)
                {
                    next = swap_down_heap(heap, next, sizeLeft);
                }
            }
        }

        public static void heapify(double[] arr)
        {
            int arrLength = arr.Length;
            int next;

            for (int i = arrLength - 1; i >= 0; --i)
            {
                next = i;
                while (next < arrLength)
                {
                    next = swap_down_heap(arr, next);
                }
            }
        }
        private static int swap_down_heap(double[] arr, int index)
        {
            int leftIndex = left(index);
            int rightIndex = right(index);

            if (leftIndex > arr.Length - 1)
            {
                return leftIndex;
            }

            if (leftIndex != arr.Length - 1 && arr[leftIndex] <= arr[rightIndex])
            {
                if (arr[index] < arr[rightIndex])
                {
                    swap(arr, index, rightIndex);
                    return rightIndex;
                }
            }
            else if (arr[index] < arr[leftIndex])
            {
                swap(arr, index, leftIndex);
                return leftIndex;
            }
            return arr.Length;
        }

        private static int swap_down_heap(double[] arr, int index, int limit)
        {
            int leftIndex = left(index);
            int rightIndex = right(index);

            if (leftIndex > limit)
            {
                //calling while with this will break the while condition and stop execution
                return leftIndex;
            }

            if (leftIndex != limit && arr[leftIndex] <= arr[rightIndex])
            {
                if (arr[index] < arr[rightIndex])
                {
                    swap(arr, index, rightIndex);
                    return rightIndex;
                }
            }
            else if (arr[index] < arr[leftIndex])
            {
                swap(arr, index, leftIndex);
                return leftIndex;
            }
            //arrLength is sufficiently large
            return limit + 1;
        }

        private static void swap(double[] arr, int i, int j)
        {
            double temp = arr[i];
            arr[i] = arr[j];
            arr[j] = temp;
        }
        public static void insert_into_heap(double a, double[] arr)
        {
            if (a < arr[0])
            {
                arr[0] = a;
            }

            int next = 0;

            while (next < arr.Length)
            {
                next = swap_down_heap(arr, next);
            }
        }
        /// <summary>
        /// Children of i in the array layout, e.g. index 1 has children 3 and 4.
        /// </summary>
        private static int left(int i)
        {
            return 2 * i + 1;
        }
        private static int right(int i)
        {
            return 2 * i + 2;
        }

        /// <summary>
        /// Clamps value into the range, e.g. (0, 5, 3) gives 3; if lowerLimit exceeds upperLimit,
        /// lowerLimit wins.
        /// </summary>
        public static float restrictToRange(float lowerLimit, float value, float upperLimit)
        {
            return Math.Max(lowerLimit, Math.Min(upperLimit, value));
        }
    }
}
