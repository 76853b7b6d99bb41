/*
 * Holds a flat snapshot of an Incident record. The constructor stamps the local discovery time,
 * then copies the incident's ID, number, start and end times and comment through Copy, which can
 * also be called again to refresh an existing instance. Identity rests on ID alone, so both Equals
 * overloads and GetHashCode agree, and a Replay can be matched against the Incident it was built
 * from.
 */
using System;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.Replay
{
    public class Replay
    {
        public Replay()
        {
        }

        public Replay(Incident sourceDevice)
        {
            Discovered = DateTime.Now;
            Copy(sourceDevice);
        }

        public Guid ID { get; set; }

        public string Number { get; set; }

        public DateTime StartedAt { get; set; }

        public DateTime? EndedAt { get; set; }

        public string Comment { get; set; }

        public DateTime Discovered { get; set; }

        public override string ToString()
        {
            return $"{ID} {StartedAt}";
        }

        public void Copy(Incident incident)
        {
            ID = incident.ID;
            // IncidentData is optional, so the number and comment are read only when it exists.
            if (incident.IncidentData is not null)
            {
                Number = incident.IncidentData.IncidentNumber;
                StartedAt = incident.StartedAt;
                // When the incident has no EndedAt, its TimeStamp is used as the end time instead.
                EndedAt = incident.EndedAt ?? incident.TimeStamp;
                Comment = incident.IncidentData.Comments;
            }
            else
            {
                // Without IncidentData the number and comment become empty strings rather than
                // null, while the times still come from the incident itself.
                Number = string.Empty;
                StartedAt = incident.StartedAt;
                EndedAt = incident.EndedAt ?? incident.TimeStamp;
                Comment = string.Empty;
            }
        }


        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type must match, so a subclass instance with the same ID is not
            // equal.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return ID == ((Replay)obj).ID;
        }


        public bool Equals(Incident incident)
        {
            return ID == incident.ID;
        }

        public override int GetHashCode()
        {
            // Hashes only ID, matching Equals, so equal replays land in the same hash bucket.
            return ID.GetHashCode();
        }
    }
}
