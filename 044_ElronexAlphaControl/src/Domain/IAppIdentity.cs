/*
 * Application identity that adds an id, first and last names, an image and a display name to
 * IIdentity.
 */
using System;
using System.Security.Principal;
using System.Windows.Media;

namespace Elronex.AlphaControl.Domain
{
    public interface IAppIdentity : IIdentity
    {
        Guid Id { get; }

        string FirstName { get; }
        string LastName { get; }
        ImageSource Image { get; }

        string DisplayName { get; }
    }
}
