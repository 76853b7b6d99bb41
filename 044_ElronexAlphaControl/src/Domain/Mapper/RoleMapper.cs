/*
 * Converts roles between RoleModel and the Role database entity. Each direction copies ID and Name
 * and builds a new rights list with each right converted by its own mapper.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Domain.Mapper
{
  public static class RoleMapper
  {
    public static Role ToDatabaseRole(this RoleModel roleModel)
    {
      var result = new Role
      {
        ID = roleModel.ID,
        Name = roleModel.Name,
        Rights = new List<Right>()
      };
      // The rights are copied into a newly created list, so the result shares no collection with
      // the source model.
      if (roleModel.Rights.Any())
        roleModel.Rights.ToList().ForEach(right =>
        {
          result.Rights.Add(right.ToDatabaseRight());
        });
      else
        result.Rights.Clear();
      return result;
    }

    public static RoleModel ToRoleModel(this Role dbRole)
    {
      var result = new RoleModel
      {
        ID = dbRole.ID,
        Name = dbRole.Name,
        Rights = new List<AccessRightModel>()
      };
      // This loop calls ForEach on dbRole.Rights directly, while ToDatabaseRole first calls ToList
      // on the model's rights.
      if (dbRole.Rights.Any())
        dbRole.Rights.ForEach(right =>
        {
          result.Rights.Add(right.ToAccessRightModel());
        });
      else
        result.Rights.Clear();
      return result;
    }
  }
}
