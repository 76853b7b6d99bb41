/*
 * Converts an Incident entity into an IncidentModel. It copies the ID and times, works out an end
 * time for incidents that are still open, and splits the alarm keyword text into a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Domain.Mapper
{
  public static class IncidentMapper
  {
    public static IncidentModel ToViewObject(this Incident dbEntity)
    {
      var viewModel = new IncidentModel()
      {
        ID = dbEntity.ID,
        StartedAt = dbEntity.StartedAt,
        EndedAt = dbEntity.EndedAt
      };

      // For an open incident, the end time becomes the newest IncidentProtoBuf timestamp, read
      // with a separate repository query.
      if (dbEntity.EndedAt == null)
      {
        using (var db = new DatabaseRepository<Incident>(true, true, true))
        {
          viewModel.EndedAt = db.Query().Where(x=>x.ID.Equals(dbEntity.ID)).SelectMany(x=>x.IncidentProtoBufs).OrderByDescending(x=>x.TimeStamp).Select(x=>x.TimeStamp).FirstOrDefault();
          // If the latest protobuf time is not after StartedAt, for example when both equal the
          // start time, the entity's own TimeStamp is used instead.
          if (viewModel.EndedAt <= viewModel.StartedAt)
            viewModel.EndedAt = dbEntity.TimeStamp;
        }
      }

      if (dbEntity.IncidentData?.AlarmKeywords != null)
      {
        // The keywords are split on ";" and empty entries are dropped, so "a;;b;" becomes ["a",
        // "b"].
        var keywords =
          dbEntity.IncidentData.AlarmKeywords.Split(new[] { ";" }, 
            StringSplitOptions.RemoveEmptyEntries).ToList();
        if (keywords.Count > 0)
          viewModel.AlarmKeywords.AddRange(keywords);
        // Location is copied only inside this block, so it stays unset when AlarmKeywords is null,
        // even if IncidentData exists.
        viewModel.Location = dbEntity.IncidentData.Location;
      }

      return viewModel;
    }
  }
}
