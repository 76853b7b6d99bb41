/*
 * Turns first, last and user names into one display string according to a
 * GlobalSettingDisplayUserName mode, and falls back to the user name when the chosen form comes
 * out empty.
 */
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaService.Database;
using Elronex.Library;

namespace Elronex.AlphaControl.Domain
{
    public static class UserName
    {
        public static string Format(string firstName, string lastName, string userName)
        {
            // The mode comes from IGlobalSettingMapper when the ServiceLocator has one registered.
            // Otherwise UserName mode is used, which no switch case handles, so the result is the
            // user name.
            var mapper = ServiceLocator.Instance.Contains<IGlobalSettingMapper>() ? ServiceLocator.Instance.Resolve<IGlobalSettingMapper>() : null;
            return Format(mapper?.DisplayUserName ?? GlobalSettingDisplayUserName.UserName, firstName, lastName, userName);
        }

        public static string Format(GlobalSettingDisplayUserName displayUserName, string firstName, string lastName, string userName)
        {
            // Whitespace-only parts become null and the rest are trimmed, so blanks add no stray
            // spaces.
            firstName = string.IsNullOrWhiteSpace(firstName) ? null : firstName.Trim();
            lastName = string.IsNullOrWhiteSpace(lastName) ? null : lastName.Trim();
            userName = string.IsNullOrWhiteSpace(userName) ? null : userName.Trim();

            var result = string.Empty;
            switch (displayUserName)
            {
                case GlobalSettingDisplayUserName.LastNameCommaFirstName:
                    result = !string.IsNullOrWhiteSpace(firstName) ? $"{lastName}, {firstName}" : lastName;
                    break;
                case GlobalSettingDisplayUserName.FirstNameLastName:
                    result = !string.IsNullOrWhiteSpace(firstName) ? $"{firstName} {lastName}" : lastName;
                    break;
                case GlobalSettingDisplayUserName.LastName:
                    result = lastName;
                    break;
            }

            // This strips a leftover comma. With a blank last name and first name "A",
            // LastNameCommaFirstName builds ", A", which ends as "A".
            if (!string.IsNullOrWhiteSpace(result))
                result = result.Trim().Trim(',').Trim();

            if (!string.IsNullOrWhiteSpace(result))
                return result;
            return userName;
        }
    }
}
