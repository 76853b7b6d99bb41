using System;
using System.Linq;

namespace Elronex.Extensions
{
	public static class ArrayExtensions
	{
		/// <summary>
		/// Creates a deep memory copy of an array. An array must contain value types. 
		/// </summary>
		/// <typeparam name="T">Type must always be a value type</typeparam>
		/// <param name="arrayToCopy">Source array</param>
		/// <returns>A new array holding a copy of the source elements.</returns>
		public static T[] DeepCopy<T> (this T [] arrayToCopy) where T : struct
		{
			T[] Copy = new T[arrayToCopy.Length];
			// Elements are copied by value, but reference fields inside a struct still point to
			// the same objects.
			Array.Copy(arrayToCopy,0,Copy,0,arrayToCopy.Length);
			return Copy;
		}

		/// <summary>
		/// This method zeros a base array passed as parameter. 
		/// </summary>
		/// <typeparam name="T">Type must always be a value type</typeparam>
		/// <param name="arrayToZero">Array to be zero'ed (this method zeros out in place)</param>
		public static void ZeroMemory<T> (this T [] arrayToZero) where T : struct
		{
			// Sets every element to default(T). An empty array is left unchanged.
			Array.Clear(arrayToZero, 0, arrayToZero.Length);
		}

		/// <summary>
		/// Concatenates a destination array appending additional elements. 
		/// </summary>
		/// <typeparam name="T">Element type</typeparam>
		/// <param name="destinationArray">Destination array (this)</param>
		/// <param name="additionalElements">The array that conatins the additional elements.</param>
		/// <param name="beginningAt">Offset index in the destination array where the copy will begin at</param>
		public static void Concat<T> (this T[] destinationArray, T[] additionalElements, int beginningAt)
		{
			// Overwrites destination elements from beginningAt onward. The array never grows, so
			// beginningAt plus additionalElements.Length must not exceed destinationArray.Length,
			// or Array.Copy throws.
			Array.Copy(additionalElements,0,destinationArray,beginningAt,additionalElements.Length);
		}

		/// <summary>
		/// This method fills an entire array by repeating the filler element passed as parameter.
		/// </summary>
		/// <param name="destinationArray">Destination array (this)</param>
		/// <param name="fillElement">Element used as filler of the entire destination array</param>
		public static void Fill<T> (this T [] destinationArray, T fillElement) where T : struct
		{
			// A null array throws NullReferenceException here rather than ArgumentNullException.
			for (int i = 0; i < destinationArray.Length; i++)
				destinationArray [i] = fillElement;
		}

		/// <summary>
		/// Copies a range of elements from the source array into the destination array.
		/// </summary>
		/// <param name="destinationArray">Destination array (this)</param>
		/// <param name="sourceArray">Source array</param>
		/// <param name="sourceOffset">Where in the source array does the copy begin</param>
		/// <param name="destinationOffset">Where in the destination array does the copy begin</param>
		/// <param name="count">Number of elements to copy</param>
		public static void Write<T> (this T [] destinationArray, T [] sourceArray, int sourceOffset, int destinationOffset, int count) where T : struct
		{
			// The same array may be passed as both source and destination. Array.Copy handles
			// overlapping ranges as if the source were copied aside first.
			Array.Copy(sourceArray, sourceOffset, destinationArray, destinationOffset, count);
		}
	}
}
