/*
 * Holds one user's id, names and picture, plus authentication details. Everything is copied from a
 * UserModel when the object is built, and only IsAuthenticated can change afterwards.
 */
using System;
using System.Windows.Media;
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Domain
{
    internal sealed class AppIdentity : IAppIdentity
    {
        public AppIdentity(UserModel user, ImageSource imageSource, string authenticationType, bool isAuthenticated)
        {
            Id = user.ID;
            Name = user.UserName;
            FirstName = user.FirstName;
            LastName = user.LastName;
            Image = imageSource;
            AuthenticationType = authenticationType;
            IsAuthenticated = isAuthenticated;
        }


        public Guid Id { get; }

        public string Name { get; }

        public string FirstName { get; }

        public string LastName { get; }

        public ImageSource Image { get; }

        public string AuthenticationType { get; }

        public bool IsAuthenticated { get; set; }

        /// <summary>
        /// Worked out on each read through UserName.Format, so it follows the current display-name
        /// setting rather than a value fixed at construction.
        /// </summary>
        public string DisplayName => UserName.Format(FirstName, LastName, Name);

        public override string ToString()
        {
            return $"{Id} - {DisplayName}";
        }

        /// <summary>
        /// An unauthenticated identity built from UserModel.Empty with no image and no
        /// authentication type; AppPrincipal.Reset installs it.
        /// </summary>
        public static IAppIdentity Empty()
        {
            return new AppIdentity(UserModel.Empty(), null, null, false);
        }
    }
}
