/*
 * Finds differing regions between two sequences in one forward scan. Each element of A is paired
 * with the first equal element of B after the previous pair. The unpaired stretch before each pair
 * becomes a CompareResultItem that links a left region of A with a right region of B. CompareText
 * splits both texts into lines with StringUtil.SplitLine and compares those. The result list is a
 * reused field, so Compare clears it and returns the same ArrayList each time, and
 * GetLeftSideResult and GetRightSideResult read whatever the last Compare left.
 */
using System;
using System.Collections;

using Framework.Core.Util;

namespace Framework.Core.Services.SyncService
{
    public sealed class DefaultCompareService : AbstractCompareService
    {
        /// <summary>
        /// Filled by Compare and read by the two side getters.
        /// </summary>
        private ArrayList compareResult = new ArrayList();

        public override ArrayList CompareText(string textA, string textB)
        {
            string[] arrayA = StringUtil.SplitLine(textA);
            string[] arrayB = StringUtil.SplitLine(textB);

            return this.Compare(arrayA, arrayB);
        }

        public override ArrayList Compare(object[] A, object[] B)
        {
            // Returns before clearing, so the getters still return the earlier result.
            if (A == null || B == null) return null;

            this.compareResult.Clear();

            // -1 means no pair yet, so the first search starts at index 0 of both arrays.
            int lastEqualIndexA = -1;
            int lastEqualIndexB = -1;

            // Start of the unpaired stretch on each side, set again at every pair.
            int remarkFrom  = 0;
            int recordFrom  = 0;

            CompareResultItem item;

            for(int i = 0; i < A.Length; i++)
            {
                // j starts after the last paired B index, so pairs always move forward in B. An A
                // element with no later equal B element is passed over and ends up in a gap.
                for (int j = lastEqualIndexB + 1; j < B.Length; j++)
                {
                    // Each A[i] must be non-null, because Equals is called on it.
                    if (A[i].Equals(B[j]))
                    {
                        Console.Out.WriteLine("Equal"+ remarkFrom + recordFrom + i + j);

                        remarkFrom = (lastEqualIndexA + 1);
                        recordFrom = (lastEqualIndexB + 1);

                        // A region is recorded only if at least one side skipped elements since
                        // the last pair.
                        if (remarkFrom < i || recordFrom < j)
                        {
                            // Left side empty: its region runs from lastEqualIndexA + 1 to
                            // lastEqualIndexA. For A = [x, y] and B = [x, p, q, y], pairing y at i
                            // = 1, j = 3 gives left (1, 0) and right (1, 2).
                            if (remarkFrom == i) // No left side remark value
                            {
                                item = new CompareResultItem(remarkFrom, lastEqualIndexA, recordFrom, recordFrom);
                                // When only one B element was skipped, From already equals j - 1,
                                // so To stays at From.
                                if (IsNotRepeat(recordFrom, j))
                                {
                                    item.Right.To = j-1;
                                }
                                compareResult.Add(item);
                                PrintDebug(item);
                            }
                            else if (recordFrom == j) // No right side record value
                            {
                                // Right side empty, the mirror of the case above, with the left
                                // region widened to i - 1 when more than one A element was
                                // skipped.
                                item = new CompareResultItem(remarkFrom, remarkFrom, recordFrom, lastEqualIndexB);
                                if (IsNotRepeat(remarkFrom, i))
                                {
                                    item.Left.To = i - 1;
                                }
                                compareResult.Add(item);
                                PrintDebug(item);
                            }
                            else // Both of left and right have value
                            {
                                // Both sides skipped elements; each region ends just before the
                                // new pair.
                                item = new CompareResultItem(remarkFrom, i-1, recordFrom, j-1);
                                compareResult.Add(item);
                                PrintDebug(item);
                            }
                        }

                        lastEqualIndexA = i;
                        lastEqualIndexB = j;

                        // Moves on to the next A element once it is paired.
                        break;
                    }
                }
            }

            // Handles elements after the last pair. For A = [x, a] and B = [x, b], this adds (1,
            // 1, 1, 1). With no pair at all, it covers both whole arrays, and with two empty
            // arrays it adds nothing.
            if (lastEqualIndexA != A.Length -1 && lastEqualIndexB != B.Length - 1)
            {
                item = new CompareResultItem(lastEqualIndexA + 1, A.Length-1, 
                    lastEqualIndexB + 1, B.Length -1);
                compareResult.Add(item);
                PrintDebug(item);
            }
            else if (lastEqualIndexA != A.Length -1) // Not finished, right part has no value
            {
                // Only A has leftovers; the right region has To one below From.
                item = new CompareResultItem(lastEqualIndexA + 1, A.Length - 1, lastEqualIndexB + 1, lastEqualIndexB);
                compareResult.Add(item);
                PrintDebug(item);
            }
            else if (lastEqualIndexB != B.Length - 1) // Not finished. left part has no value 
            {
                // Only B has leftovers; the left region has To one below From.
                item = new CompareResultItem(lastEqualIndexA + 1, lastEqualIndexA, lastEqualIndexB + 1, B.Length - 1);
                compareResult.Add(item);
                PrintDebug(item);
            }

            return this.compareResult;
        }

        public override ValueRegion[] GetLeftSideResult()
        {
            // Keeps the order of the result list, so index k here matches index k in
            // GetRightSideResult.
            ValueRegion[] result = new ValueRegion[this.compareResult.Count];
            for(int i=0; i<this.compareResult.Count; i++)
            {
                result[i] = ((CompareResultItem) this.compareResult[i]).Left;
            }

            return result;
        }

        public override ValueRegion[] GetRightSideResult()
        {
            ValueRegion[] result = new ValueRegion[this.compareResult.Count];
            for(int i=0; i<this.compareResult.Count; i++)
            {
                result[i] = ((CompareResultItem) this.compareResult[i]).Right;
            }

            return result;
        }

        /// <summary>
        /// Is not a repeat result
        /// </summary>
        /// <param name="notMachedStart"></param>
        /// <param name="currentCursor"></param>
        /// <returns></returns>
        private bool IsNotRepeat(int notMachedStart, int currentCursor)
        {
            // True when the cursor is at least two past the start, meaning more than one element
            // lies unpaired between them.
            return notMachedStart < currentCursor - 1;
        }

        private void PrintDebug(CompareResultItem l)
        {
            Console.Out.Write("Remark left is from " + l.Left.From + " to " + l.Left.To + " ; ");
            Console.Out.WriteLine("Record right is from " + l.Right.From + " to " + l.Right.To + "");
        }
    }

    /// <summary>
    /// A tuple that contains left and right region
    /// </summary>
    public struct CompareResultItem
    {
        /// <summary>
        /// Region of the left array (A) for one difference.
        /// </summary>
        public ValueRegion Left;
        public ValueRegion Right;

        public CompareResultItem(ValueRegion left, ValueRegion right)
        {
            Left  = left;
            Right = right;
        }

        /// <summary>
        /// Single-index form: From and To are equal on each side.
        /// </summary>
        public CompareResultItem(int left, int right) : this()
        {
            Left.From  = left;
            Left.To    = left;
            Right.From = right;
            Right.To   = right;
        }

        /// <summary>
        /// The call to this() clears every field first, which the language requires before a struct
        /// constructor can write to fields of its member structs.
        /// </summary>
        public CompareResultItem(int leftFrom, int leftTo, int rightFrom, int rightTo) : this()
        {
            Left.From  = leftFrom;
            Left.To    = leftTo;
            Right.From = rightFrom;
            Right.To   = rightTo;
        }

        /// <summary>
        /// Two items are equal when all four bounds match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is CompareResultItem)) return false;

            CompareResultItem other = (CompareResultItem) obj;

            if (this.Left.From  != other.Left.From ) return false;
            if (this.Left.To    != other.Left.To   ) return false;
            if (this.Right.From != other.Right.From) return false;
            if (this.Right.To   != other.Right.To  ) return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode ();
        }
    }
}
