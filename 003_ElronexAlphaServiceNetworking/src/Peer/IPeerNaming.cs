/*
 * Joins, splits and tests names using Delimiter, and converts values to and from endpoint form.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Elronex.AlphaService.Networking.Peer
{
    public interface IPeerNaming
    {
        string Delimiter { get; }

        string JoinNames(params string[] parts);

        string JoinNames(IEnumerable<string> parts);

        IEnumerable<string> SplitNames([NotNull] string value);

        bool Contains([NotNull] string name, [NotNull] string value);

        string ToEndpoint([NotNull] string value);
        bool IsEndpoint([NotNull] string value);
        string FromEndpoint([NotNull] string value);
    }
}
