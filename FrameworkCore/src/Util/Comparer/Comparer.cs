/*
 * Pairs the items of two IMatchable arrays and can then compare each pair. Match fills three lists
 * owned by the instance: pairs formed when an item of the first array matched an item of the
 * second, items of the first array that matched nothing, and items of the second array never
 * chosen as a partner. CompareMatched writes a CompareTo result into every stored pair, so it only
 * has meaning after Match. Compare stands apart: it pairs two equal-length arrays by index and
 * returns the pairs without storing them.
 */
using System;
using System.Collections;

namespace Framework.Core.Util.Comparer
{
	/// <summary>
	/// Summary description for Comparer.
	/// </summary>
	public sealed class Comparer
	{
		
		/// <summary>
		/// redundancy1 holds first-array items that found no partner; redundancy2 holds
		/// second-array items that no first-array item picked.
		/// </summary>
		private ArrayList redundancy1 = null;
		private ArrayList redundancy2 = null;

		
		private ArrayList achedPairs = null;

		public Comparer()
		{
			redundancy1 = new ArrayList();
			redundancy2 = new ArrayList();

			
			achedPairs = new ArrayList();
		}

		//Properties should be used appropriately.

		public ArrayList Redundancy1
		{
			get{	return redundancy1;}
			set{	redundancy1 = value;}
		}

		public ArrayList Redundancy2
		{
			get{	return redundancy2;}
			set{	redundancy2 = value;}
		}

		public ArrayList MachedPairs
		{
			get{	return achedPairs;}
			set{	achedPairs = value;}
		}

		/// <summary>
		/// Each read copies the current list into a new array, and the cast throws
		/// InvalidCastException if a setter has put an element of another type into the list.
		/// </summary>
		public IMatchable[] RedundancyArray1
		{
			get{
				IMatchable[] matchableArray = new IMatchable[redundancy1.Count];
				for (int i=0;i<redundancy1.Count;i++)
				{
					matchableArray[i]=(IMatchable)(redundancy1[i]);
				}
				return matchableArray;	
			}
		}

		public IMatchable[] RedundancyArray2
		{
			get{
				IMatchable[] matchableArray = new IMatchable[redundancy2.Count];
				for (int i=0;i<redundancy2.Count;i++)
				{
					matchableArray[i]=(IMatchable)(redundancy2[i]);
				}
				return matchableArray;	
			}
		}

		public MatchedPair[] MatchedPairArray
		{
			get{
				MatchedPair[] matchableArray = new MatchedPair[achedPairs.Count];
				for (int i=0;i<achedPairs.Count;i++)
				{
					matchableArray[i]=(MatchedPair)(achedPairs[i]);
				}
				return matchableArray;}
		}

		public void Match(IMatchable[] compareeArray1, IMatchable[] compareeArray2)
		{
			// Clearing first makes each call report only on its own inputs.
			redundancy1.Clear();
			redundancy2.Clear();
			achedPairs.Clear();
			
			ArrayList aRedundency2 = new ArrayList();

			for (int i=0; i < compareeArray1.Length; i++)
			{
				bool matched = false;
				IMatchable matchee1 = compareeArray1[i];
				IMatchable matchee2 = null;
				// The first matching item wins, and chosen items stay available. For example, with
				// first {a, b} and second {x}, where both a and b match x, the result is two pairs
				// that share x and an empty redundancy2.
				for (int j=0; j < compareeArray2.Length; j++)
				{
					matchee2 = compareeArray2[j];
					if (matchee1.Match(matchee2))
					{
						//Add to the redundency2 array to keep it still
						//so in the following extra calculation it will not be form redundency.
						aRedundency2.Add(matchee2);
						achedPairs.Add(new MatchedPair(matchee1, matchee2));
						matched = true;
						break;
					}  
                           
				}
				if (!matched)
				{
					redundancy1.Add(matchee1);
				}
			}
			//Caculate the items which are in redundancy2,but not in MachedPairs.
			for (int i=0; i < compareeArray2.Length; i++)
			{
				// Contains uses Equals, so a second-array item that equals a chosen item also
				// counts as matched.
				if (!aRedundency2.Contains(compareeArray2[i]) )
					redundancy2.Add(compareeArray2[i]);
			}
			aRedundency2.Clear();
		}


		public void CompareMatched()
		{
			for (int i=0; i < MachedPairs.Count; i++)
			{
				// MatchedPairArray builds a new array on every access, but it holds the same
				// MatchedPair objects, so setting CompareResult updates the stored pairs. The as
				// cast yields null for an item that is not IComparable, and CompareTo then throws
				// NullReferenceException.
				IComparable comparee1 = MatchedPairArray[i].Comparee1 as IComparable;
				IComparable comparee2 = MatchedPairArray[i].Comparee2 as IComparable;

				MatchedPairArray[i].CompareResult =comparee1.CompareTo(comparee2);
			}
		}

		public MatchedPair[] Compare(IComparable[] compareeArray1, IComparable[] compareeArray2)
		{
			// The lengths are checked before anything is allocated, and a mismatch throws
			// CompareException.
			if (compareeArray1.Length != compareeArray2.Length)
				 throw new CompareException("The size of two arrays you wanna compare are not matched");

			
			MatchedPair[] pairArray = new MatchedPair[compareeArray1.Length];
			

			for(int i=0;i<compareeArray1.Length;i++)
			{
				IComparable comparee1 = compareeArray1[i];
				IComparable comparee2 = compareeArray2[i];

				pairArray[i]= new MatchedPair(comparee1, comparee2);
				pairArray[i].CompareResult =comparee1.CompareTo(comparee2);

			}

			return pairArray;
		}




	}
}
