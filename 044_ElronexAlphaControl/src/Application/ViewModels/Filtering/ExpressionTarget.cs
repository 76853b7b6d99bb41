/*
 * Says whether a filter predicate runs in the database query or on the client.
 */
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering
{
    public enum ExpressionTarget
    {
        Database,
        Client
    }
}
