/*
 * Converts users between the database entity, the editable user model and the report model,
 * carrying names, image, roles, settings and state flags. Each state flag is stored as a UserState
 * record, and SetState adds or removes that record so HasState matches the boolean. ToUserModel
 * and ToDatabaseUser mirror each other for these flags, and IsActive is stored as the absence of
 * the deactivated state.
 */
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Reports.Models;
using Elronex.AlphaService.Database;

using System.Linq;

namespace Elronex.AlphaControl.Domain.Mapper
{
    public static class UserMapper
    {
        public static UserModel ToUserModel(this User databaseUser)
            {
            // Person is read without a null check, so the database user must arrive with its
            // Person loaded. Image and Language are computed by methods on User.
            var retval = new UserModel
                         {
                            ID = databaseUser.ID,
                            UserName = databaseUser.UserName,
                            PersonID = databaseUser.Person.ID,
                            FirstName = databaseUser.Person.FirstName,
                            LastName = databaseUser.Person.LastName,
                            RawImage = databaseUser.UserImage,
                            Image = databaseUser.Image(),
                            Password = databaseUser.Password,
                            Language = databaseUser.Language()
                         };

            // Collects the rights of every role. These replace the model's access rights only when
            // at least one role exists, so a user with no roles keeps whatever rights UserModel
            // starts with.
            var newAccessRights = new System.Collections.Generic.List<Right>();

            // Fill the Roles collection and build the right list in the same time
            if (databaseUser.Roles != null && databaseUser.Roles.Any())
                {
                foreach (var role in databaseUser.Roles)
                    {
                    retval.Roles.Add(role);
                    newAccessRights.AddRange(role.Rights);
                    }
                }

            // Settings are copied only when present; otherwise the model's Settings collection
            // stays as it was constructed.
            if (databaseUser.UserSettings != null && databaseUser.UserSettings.Any())
                {
                retval.Settings.AddRange(databaseUser.UserSettings);
                }

            // Change rights now
            if (databaseUser.Roles != null && databaseUser.Roles.Any())
                {
                // Fill tmp List to create a new collection (avoid run-time exception)
                (from role in databaseUser.Roles
                 from right in role.Rights
                 select right).ToList().ForEach(newAccessRights.Add);
                retval.ChangeAccessRights(newAccessRights);
                }

            // StartModule() is cast straight to the menu action enum. ToDatabaseUser saves the
            // action's integer value as text under the StartModule setting key.
            retval.StartupAction = (MainMenuActionItem)databaseUser.StartModule();
            // Inverted: the deactivated state means the user is not active.
            retval.IsActive = !databaseUser.HasState(UserStateOptions.IsDeactivated);
            // Each flag is true exactly when the user has a UserState for that option.
            retval.IsAllowedToChangePassword = databaseUser.HasState(UserStateOptions.IsAllowedToChangePassword);
            retval.IsAllowedToLoginWithoutPassword = databaseUser.HasState(UserStateOptions.IsAllowedToLoginWithoutPassword);
            retval.IsChangeOfPasswordRequired = databaseUser.HasState(UserStateOptions.IsChangeOfPasswordRequired);
            retval.IsAllowedToChangeUser = databaseUser.HasState(UserStateOptions.IsAllowedToChangeUser);
            retval.IsAdministrator = databaseUser.HasState(UserStateOptions.IsAdministrator);
            retval.IsA2Controller = databaseUser.HasState(UserStateOptions.IsA2Controller);

            return retval;
            }

        /// <summary>
        /// Builds the flat report shape from a model. IsDeactivated is the negation of IsActive,
        /// which matches the stored deactivated state.
        /// </summary>
        public static UserReportModel ToReportModel(this UserModel userModel)
            {
            var retval = new UserReportModel()
                         {
                            FirstName = userModel.FirstName,
                            LastName = userModel.LastName,
                            IsAdministrator = userModel.IsAdministrator,
                            IsDeactivated = !userModel.IsActive,
                            UserName = userModel.UserName,
                         };

            // The image bytes go into a new array, so the report holds its own copy rather than
            // the model's buffer.
            if (userModel.RawImage != null)
                {
                retval.RawImage = new byte[userModel.RawImage.Count()];
                userModel.RawImage.ToArray().CopyTo(retval.RawImage, 0);
                }

            // Only role names reach the report; rights are not carried over.
            if (userModel.Roles != null && userModel.Roles.Any())
                {
                userModel.Roles.ForEach(r =>
                                        {
                                        retval.Roles.Add(r.Name);
                                        });
                }

            return retval;
            }

        /// <summary>
        /// Same report shape as the overload above, but read straight from the database states.
        /// IsDeactivated mirrors the deactivated state here as well.
        /// </summary>
        public static UserReportModel ToReportModel(this User databaseUser)
            {
            var retval = new UserReportModel()
                         {
                            FirstName = databaseUser.Person.FirstName,
                            LastName = databaseUser.Person.LastName,
                            IsAdministrator = databaseUser.HasState(UserStateOptions.IsAdministrator),
                            IsDeactivated = databaseUser.HasState(UserStateOptions.IsDeactivated),
                            UserName = databaseUser.UserName,
                         };

            // The copy goes into a new array sized to the source, so a 2048-byte image gives a
            // 2048-byte copy. A null image leaves RawImage unset.
            if (databaseUser.UserImage != null)
                {
                retval.RawImage = new byte[databaseUser.UserImage.Length];
                databaseUser.UserImage.CopyTo(retval.RawImage, 0);
                }

            if (databaseUser.Roles != null && databaseUser.Roles.Any())
                {
                databaseUser.Roles.ToList().ForEach(r =>
                                                    {
                                                    retval.Roles.Add(r.Name);
                                                    });
                }

            return retval;
            }

        /// <summary>
        /// Builds a new User and a new Person that share PersonID, filled from the model's values;
        /// the result is a fresh entity, not one loaded from the database.
        /// </summary>
        public static User ToDatabaseUser(this UserModel userModel)
            {
            var retval = new User()
                         {
                            ID = userModel.ID,
                            UserName = userModel.UserName,
                            Password = userModel.Password,
                            PersonID = userModel.PersonID,
                            Person = new Person()
                                     {
                                        ID = userModel.PersonID,
                                        FirstName = userModel.FirstName,
                                        LastName = userModel.LastName,
                                     }
                         };

            if (userModel.RawImage != null)
                {
                retval.UserImage = userModel.RawImage.ToArray();
                }

            // Role objects are added as they are, not copied. With no roles, the new user's Roles
            // collection is cleared so it ends up empty.
            if (userModel.Roles != null && userModel.Roles.Any())
                {
                userModel.Roles.ForEach(userRole =>
                                        {
                                        retval.Roles.Add(userRole);
                                        });
                }
            else
                {
                retval.Roles.Clear();
                }

            // The language and start module settings are written only inside this branch, so a
            // model with no settings produces a user with no settings at all, not even for
            // language.
            if (userModel.Settings != null && userModel.Settings.Any())
                {
                userModel.Settings.ForEach(userSetting =>
                                           {
                                           retval.UserSettings.Add(userSetting);
                                           });

                // Handle updated values
                // Handle Language
                var userSetting = retval.UserSettings.FirstOrDefault(x => x.Key == (int)UserSettingOptions.Language);
                // If the copied settings already contain a Language entry, its value is replaced
                // in place; otherwise a new entry is appended.
                if (userSetting != null)
                    {
                    userSetting.Value = userModel.Language;
                    }
                else
                    {
                    retval.UserSettings.Add(new UserSetting {Key = (int)UserSettingOptions.Language, Value = userModel.Language});
                    }

                // Handle startup
                userSetting = retval.UserSettings.FirstOrDefault(x => x.Key == (int)UserSettingOptions.StartModule);

                // The start module follows the same pattern and is stored as the integer value of
                // StartupAction in text: an action with value 3 is saved as "3".
                if (userSetting != null)
                    {
                    userSetting.Value = ((int)userModel.StartupAction).ToString();
                    }
                else
                    {
                    retval.UserSettings.Add(new UserSetting
                                            {
                                               Key = (int)UserSettingOptions.StartModule,
                                               Value = ((int)userModel.StartupAction).ToString()
                                            });
                    }
                }

            // Inverse of ToUserModel: an inactive model sets the deactivated state.
            retval.SetState(UserStateOptions.IsDeactivated, !userModel.IsActive);
            // Each flag goes through SetState, which adds or removes the matching UserState so the
            // saved states mirror the model.
            retval.SetState(UserStateOptions.IsAllowedToChangePassword, userModel.IsAllowedToChangePassword);
            retval.SetState(UserStateOptions.IsAllowedToLoginWithoutPassword, userModel.IsAllowedToLoginWithoutPassword);
            retval.SetState(UserStateOptions.IsChangeOfPasswordRequired, userModel.IsChangeOfPasswordRequired);
            retval.SetState(UserStateOptions.IsAllowedToChangeUser, userModel.IsAllowedToChangeUser);
            retval.SetState(UserStateOptions.IsAdministrator, userModel.IsAdministrator);
            retval.SetState(UserStateOptions.IsA2Controller, userModel.IsA2Controller);

            return retval;
            }

        /// <summary>
        /// Adds or removes the UserState for one option so that HasState matches value. Repeating a
        /// call changes nothing: two calls with true leave a single record.
        /// </summary>
        public static void SetState(this User user, UserStateOptions option, bool value)
            {
            if (value)
                {
                if (!user.HasState(option))
                    {
                    // The record carries only its key, taken from UserState.ToKey.
                    var record = new UserState {ID = UserState.ToKey(option)};

                    user.UserStates.Add(record);
                    }
                }
            else
                {
                if (user.HasState(option))
                    {
                    // Only the first matching record is removed.
                    var record = user.UserStates.FirstOrDefault(x => x.HasState(option));

                    user.UserStates.Remove(record);
                    }
                }
            }
        }
}
