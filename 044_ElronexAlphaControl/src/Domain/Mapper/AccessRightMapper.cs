/*
 * Converts access rights between the domain AccessRightModel and the database Right entity in both
 * directions through extension methods; only ID is copied either way.
 */
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Domain.Mapper
{
    public static class AccessRightMapper
    {
        public static Right ToDatabaseRight(this AccessRightModel rightModel)
        {
            return new Right
            {
                ID = rightModel.ID
            };
        }

        public static AccessRightModel ToAccessRightModel(this Right databaseRight)
        {
            var rightModel = new AccessRightModel()
            {
                ID = databaseRight.ID
            };
            return rightModel;
        }

    }
}
