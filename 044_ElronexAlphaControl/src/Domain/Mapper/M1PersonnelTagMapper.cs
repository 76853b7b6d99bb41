/*
 * Moves M1 firefighter personnel data between three forms: the database M1PersonnelTag, the
 * editable M1PersonnelTagModel and the M1TagPersonnel proto. Conversions that touch a model take
 * an isTeamNameSupported flag; when it is false, the team name is emptied or left out. Clone
 * copies a model's ID and both names into a new object, and Copy copies them into an existing one.
 */
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;
using Elronex.Device.SLS.TagWriter.Messages;
using System;

namespace Elronex.AlphaControl.Domain.Mapper
{
    public static class M1PersonnelTagMapper
    {
        public static M1PersonnelTagModel ToModel(this M1PersonnelTag fromDb, bool isTeamNameSupported = true)
        {
            var model = new M1PersonnelTagModel()
            {
                ID = fromDb.ID,
                FirefighterName = fromDb.FirefighterName,
                TeamName = isTeamNameSupported ? fromDb.TeamName : string.Empty,
            };
            return model;
        }

        public static M1PersonnelTagModel Clone(this M1PersonnelTagModel original)
        {
            var model = new M1PersonnelTagModel()
            {
                ID = original.ID,
                FirefighterName = original.FirefighterName,
                TeamName = original.TeamName,
            };
            return model;
        }

        public static void Copy(this M1PersonnelTagModel model, M1PersonnelTagModel toCopy)
        {
            model.ID = toCopy.ID;
            model.FirefighterName = toCopy.FirefighterName;
            model.TeamName = toCopy.TeamName;
        }

        /// <summary>
        /// Copies only the two names; ID is not assigned here.
        /// </summary>
        public static M1PersonnelTag ToDatabase(this M1PersonnelTagModel model)
        {
            var fromDb = new M1PersonnelTag
            {
                FirefighterName = model.FirefighterName,
                TeamName = model.TeamName,
            };
            return fromDb;
        }

        /// <summary>
        /// Updates the given entity in place and returns that same instance, so its ID is kept.
        /// </summary>
        public static M1PersonnelTag ToDatabase(this M1PersonnelTagModel model, M1PersonnelTag fromDb)
        {
            fromDb.FirefighterName = model.FirefighterName;
            fromDb.TeamName = model.TeamName;
            return fromDb;
        }

        public static M1TagPersonnel ToTagContents(this M1PersonnelTagModel p, bool isTeamNameSupported = true)
        {
            var proto = new M1TagPersonnel();
            // A null or empty name is skipped, so the proto field is not assigned at all rather
            // than being set to an empty string.
            if (!String.IsNullOrEmpty(p.FirefighterName))
            {
                proto.FirefighterName = p.FirefighterName;
            }
            if (isTeamNameSupported && !String.IsNullOrEmpty(p.TeamName))
            {
                proto.FirefighterTeamName = p.TeamName;
            }
            return proto;
        }

        public static M1PersonnelTagModel ToPersonnelModel(this M1TagPersonnel proto, bool isTeamNameSupported = true)
        {
            var model = new M1PersonnelTagModel()
            {
                ID = Guid.NewGuid(),
                FirefighterName = proto.FirefighterName,
                TeamName = isTeamNameSupported ? (proto.FirefighterTeamName ?? string.Empty) : string.Empty,
            };
            return model;
        }

    }
}
