/*
 * Builds and parses dot-separated hierarchical names in which a segment wrapped in square brackets
 * marks an endpoint. Split does not cut at delimiters inside brackets, so "node.[a.b]" yields
 * "node" and "[a.b]". SplitNames, Contains and the endpoint helpers all build on that split.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Elronex.AlphaService.Networking.Peer
{
	public class PeerNaming : IPeerNaming
	{
		private const string DefaultDelimiter = ".";
		private const string EndpointMarkPrefix = "[";
		private const string EndpointMarkSuffix = "]";


		public string Delimiter => DefaultDelimiter;


		public string JoinNames(params string[] parts)
		{
			return JoinNames(parts.ToList());
		}

		public string JoinNames(IEnumerable<string> parts)
		{
			return String.Join(Delimiter, parts);
		}

		public IEnumerable<string> SplitNames(string value)
		{
			// Null yields no segments; any non-empty string yields at least one, since Split
			// always emits a final token.
			return value == null ? Enumerable.Empty<string>() : Split(value, Delimiter, EndpointMarkPrefix, EndpointMarkSuffix, true);
		}

		public string ToEndpoint(string value)
		{
			return $"{EndpointMarkPrefix}{value}{EndpointMarkSuffix}";
		}

		public bool IsEndpoint(string value)
		{
			return value != null && value.StartsWith(EndpointMarkPrefix) && value.EndsWith(EndpointMarkSuffix);
		}

		public string FromEndpoint(string value)
		{
			// Strips exactly the first and last character of a marked value, so "[svc]" gives
			// "svc".
			return IsEndpoint(value) == false ? value : value.Substring(1, value.Length - 2);
		}

		/// <summary>
		/// True when containedValue matches a contiguous run of name's segments, e.g. "b.c" in
		/// "a.b.c", or "svc" in "n1.[svc]" through the endpoint shortcut below.
		/// </summary>
		public bool Contains(string name, string containedValue)
		{
			if (String.IsNullOrEmpty(name) || String.IsNullOrEmpty(containedValue))
				return false;

			// accelerate check for single items (endpoints)
			if (containedValue.Contains(EndpointMarkPrefix) == false)
			{
				if (name.EndsWith(ToEndpoint(containedValue)))
					return true;
			}

			// splitting to check each name entry
			var partsOfName = SplitNames(name).ToList();
			var partsOfValue = SplitNames(containedValue).ToList();

			if (partsOfValue.Count > partsOfName.Count)
			{
				return false;
			}

			// With equal segment counts, only a whole-name match counts.
			if (partsOfValue.Count == partsOfName.Count)
			{
				return name.Equals(containedValue);
			}

			// fastest compare if single name qualifier is contained (no scoping)
			if (partsOfValue.Count > 1 && name.Contains(containedValue))
			{
				return true;
			}

			// Compares value segments with name segments from a start offset: for "b.c" in
			// "a.b.c", offset 0 fails on "a", and offset 1 matches both segments.
			Func<int, int, bool> recursiveCompare = null;

			recursiveCompare = (index, offset) =>
			{
				if (index == partsOfValue.Count)
					return true;

				if (offset >= partsOfName.Count || index >= partsOfValue.Count) return false;

				return partsOfValue[index].Equals(partsOfName[offset]) && recursiveCompare(++index, ++offset);
			};


			for (int i = 0; i < partsOfName.Count; i++)
			{
				if (recursiveCompare(0, i))
				{
					return true;
				}
			}

			return false;
		}


		#region Delimiter Split

		private IEnumerable<string> Split(string expression, string delimiter, string qualifierPrefix, string qualifierSuffix, bool ignoreCase)
		{
			// Look for qualifiers
			var qualifierDepth = 0;

			// The scan stops before the last character, so that character always ends the final
			// token. Depth counts open brackets, and a delimiter only splits at depth zero; e.g.
			// in "n.[a.b]" the first dot splits and the inner one does not.
			int tokenStart = 0;

			// Go through characters one-by-one, looking for delimiters and qualifiers
			for (var charIndex = 0; charIndex < expression.Length - 1; charIndex++)
			{
				if (qualifierPrefix != null && string.Compare(expression.Substring(charIndex, qualifierPrefix.Length), qualifierPrefix, ignoreCase) == 0)
				{
					qualifierDepth++;
				}
				else if (qualifierSuffix != null &&
				         string.Compare(expression.Substring(charIndex, qualifierSuffix.Length), qualifierSuffix, ignoreCase) == 0)
				{
					qualifierDepth--;
				}
				else if (qualifierDepth == 0 && delimiter != null &&
				         string.Compare(expression.Substring(charIndex, delimiter.Length), delimiter, ignoreCase) == 0)
				{
					yield return expression.Substring(tokenStart, charIndex - tokenStart);

					tokenStart = charIndex + 1;
				}
			}

			// Special case: last property in the list
			if (tokenStart < expression.Length)
			{
				yield return expression.Substring(tokenStart, expression.Length - tokenStart);
			}
		}

		#endregion
	}
}
