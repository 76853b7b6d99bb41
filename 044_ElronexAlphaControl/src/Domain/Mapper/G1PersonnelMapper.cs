/*
 * Converts personnel records and their three optional parts (resource assignment, department,
 * primary task) between database entities, in-memory models and the protobuf messages written to
 * G1 tags. Database-to-model conversion loads related rows by foreign key through short-lived
 * repositories and fills the child models already held by the parent. Model-to-database conversion
 * either builds new entities or updates a loaded one in place. Nullable enums are stored as
 * integers, with -1 meaning "none". Each child model's Exists flag decides whether that part is
 * written, cleared or emitted.
 */
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaService.Database;
using ELRONEX.PersonnelTag;
using Elronex.Device.G1.TagWriter.Messages;
using System;
using System.Linq;

namespace Elronex.AlphaControl.Domain.Mapper
{
    /// <summary>
    /// Extension methods only; the class holds no state, so each call works only on the objects
    /// passed in and on the repositories it opens itself.
    /// </summary>
    public static class G1PersonnelMapper
    {
        #region Model/DB

        /// <summary>
        /// Scalar fields are copied directly. Each foreign key that is set costs one extra query,
        /// and the assignment's own department costs another inside its ToModel. Child ToModel
        /// overloads write into the object passed to them, so toModel.Assignment, Department and
        /// PrimaryTask must not be null here.
        /// </summary>
        public static PersonnelModel ToModel(this G1Personnel fromDb)
        {
            PersonnelModel toModel = new PersonnelModel();

            toModel.ID = fromDb.ID;
            toModel.Identifier = fromDb.Identifier;
            toModel.FirstName = fromDb.FirstName;
            toModel.MiddleName = fromDb.MiddleName;
            toModel.LastName = fromDb.LastName;
            toModel.UserName = fromDb.UserName;
            toModel.Rank = fromDb.RankName;

            // Negative stored values map to null, which matches the -1 that ToDatabase writes for
            // "no rank type". For example, a stored -1 gives null and a stored 2 gives
            // (RankTypes)2. A null column fails the comparison and also gives null. Any exception
            // during conversion leaves RankType null instead of aborting the load.
            try { toModel.RankType = fromDb.RankType >= 0 ? (Personnel.RankTypes?)fromDb.RankType.Value : null; }
            catch { toModel.RankType = null; }

            if (fromDb.AssignmentID != null)
            {
                using (var repo = new DatabaseRepository<G1ResourceAssignment>(true, true, true))
                {
                    // If no row matches the ID, the assignment child is left as it was, and its
                    // Exists flag is not set by this method.
                    var model = repo.FirstOrDefault(t => t.ID == fromDb.AssignmentID);
                    // The assignment's ToModel opens its own repository to load the assignment's
                    // department, so this nests a second lookup.
                    if (model != null) { toModel.Assignment = model.ToModel(toModel.Assignment); }
                }
            }
            if (fromDb.DepartmentID != null)
            {
                using (var repo = new DatabaseRepository<G1Department>(true, true, true))
                {
                    var model = repo.FirstOrDefault(t => t.ID == fromDb.DepartmentID);
                    if (model != null) { toModel.Department = model.ToModel(toModel.Department); }
                }
            }
            if (fromDb.TaskID != null)
            {
                using (var repo = new DatabaseRepository<G1PrimaryTask>(true, true, true))
                {
                    var model = repo.FirstOrDefault(t => t.ID == fromDb.TaskID);
                    if (model != null) { toModel.PrimaryTask = model.ToModel(toModel.PrimaryTask); }
                }
            }


            return toModel;
        }

        /// <summary>
        /// Produces an independent copy: each child is cloned rather than shared, including the
        /// department nested inside the assignment. Editing the clone therefore leaves the original
        /// untouched.
        /// </summary>
        public static PersonnelModel Clone(this PersonnelModel original)
        {
            return new PersonnelModel()
            {
                ID = original.ID,
                Identifier = original.Identifier,
                FirstName = original.FirstName,
                MiddleName = original.MiddleName,
                LastName = original.LastName,
                UserName = original.UserName,
                Rank = original.Rank,
                RankType = original.RankType,
                Assignment = original.Assignment.Clone(),
                Department = original.Department.Clone(),
                PrimaryTask = original.PrimaryTask.Clone()
            };
        }

        /// <summary>
        /// Overwrites model in place and keeps its existing child objects, copying into them field
        /// by field. Any other reference to model.Assignment, Department or PrimaryTask sees the
        /// new values. Both models' children must be non-null.
        /// </summary>
        public static void Copy(this PersonnelModel model, PersonnelModel toCopy)
        {
            model.ID = toCopy.ID;
            model.Identifier = toCopy.Identifier;
            model.FirstName = toCopy.FirstName;
            model.MiddleName = toCopy.MiddleName;
            model.LastName = toCopy.LastName;
            model.UserName = toCopy.UserName;
            model.Rank = toCopy.Rank;
            model.RankType = toCopy.RankType;
            model.Assignment.Copy(toCopy.Assignment);
            model.Department.Copy(toCopy.Department);
            model.PrimaryTask.Copy(toCopy.PrimaryTask);
        }

        /// <summary>
        /// Builds a new entity for insertion. ID is not copied, and children are attached only
        /// through navigation properties, never through foreign-key IDs. A child whose Exists is
        /// false leaves its navigation property unset.
        /// </summary>
        public static G1Personnel ToDatabase(this PersonnelModel model)
        {
            G1Personnel newDbModel = new G1Personnel();
            newDbModel.Identifier = model.Identifier;
            newDbModel.FirstName = model.FirstName;
            newDbModel.MiddleName = model.MiddleName;
            newDbModel.LastName = model.LastName;
            newDbModel.UserName = model.UserName;
            newDbModel.RankName = model.Rank;
            // -1 encodes a null rank type; ToModel turns any negative value back into null.
            if (model.RankType != null) { newDbModel.RankType = (int)model.RankType.Value; }
            else { newDbModel.RankType = -1; }

            if (model.Assignment.Exists)
            {
                newDbModel.G1ResourceAssignment = model.Assignment.ToDatabase();
            }
            if (model.Department.Exists)
            {
                newDbModel.G1Department = model.Department.ToDatabase();
            }
            if (model.PrimaryTask.Exists)
            {
                newDbModel.G1PrimaryTask = model.PrimaryTask.ToDatabase();
            }


            return newDbModel;
        }

        /// <summary>
        /// Updates an already loaded entity. For each child that exists, the entity's current child
        /// row is updated when there is one, and a new one is created only when it is missing. For
        /// each child that does not exist, the relation is removed.
        /// </summary>
        public static G1Personnel ToDatabase(this PersonnelModel model, G1Personnel fromDb)
        {
            fromDb.Identifier = model.Identifier;
            fromDb.FirstName = model.FirstName;
            fromDb.MiddleName = model.MiddleName;
            fromDb.LastName = model.LastName;
            fromDb.UserName = model.UserName;
            fromDb.RankName = model.Rank;
            if (model.RankType != null) { fromDb.RankType = (int)model.RankType.Value; }
            else { fromDb.RankType = -1; }

            if (model.Assignment.Exists)
            {
                // Passing the existing G1ResourceAssignment changes that row in place; a new row
                // is created only when the entity had none.
                fromDb.G1ResourceAssignment = model.Assignment.ToDatabase(fromDb.G1ResourceAssignment ?? new G1ResourceAssignment());
            }
            else
            {
                fromDb.G1ResourceAssignment = null;
                // The navigation property and the foreign key are both cleared. If only the
                // navigation were nulled, AssignmentID would still point at the old row, and
                // ToModel would load it again on the next read.
                fromDb.AssignmentID = null;
            }
            if (model.Department.Exists)
            {
                fromDb.G1Department = model.Department.ToDatabase(fromDb.G1Department ?? new G1Department());
            }
            else
            {
                fromDb.G1Department = null;
                fromDb.DepartmentID = null;
            }
            if (model.PrimaryTask.Exists)
            {
                fromDb.G1PrimaryTask = model.PrimaryTask.ToDatabase(fromDb.G1PrimaryTask ?? new G1PrimaryTask());
            }
            else
            {
                fromDb.G1PrimaryTask = null;
                fromDb.TaskID = null;
            }

            return fromDb;
        }

        /// <summary>
        /// Fills the model passed in rather than creating one, and marks it as existing. That flag
        /// is what the ToDatabase and ToTagContents methods test later.
        /// </summary>
        public static ResourceAssignmentModel ToModel(this G1ResourceAssignment fromDb, ResourceAssignmentModel model)
        {
            model.Exists = true;
            model.ID = fromDb.ID;
            model.Identifier = fromDb.Identifier;
            model.SeatNumber = fromDb.SeatNumber;

            // Same convention as rank type: negative means "no type". The catch leaves the type
            // null if the conversion throws.
            try { model.AssignmentType = fromDb.Type >= 0 ? (ResourceAssignment.ResourceAssignmentTypes?)fromDb.Type : null; }
            catch { model.AssignmentType = null; }

            // The assignment carries its own department, separate from the personnel's department,
            // and it is loaded by a second query.
            if (fromDb.DepartmentID != null)
            {
                using (var repo = new DatabaseRepository<G1Department>(true, true, true))
                {
                    var dbModel = repo.FirstOrDefault(t => t.ID == fromDb.DepartmentID);
                    if (dbModel != null) { model.Department = dbModel.ToModel(model.Department); }
                }
            }

            return model;
        }

        /// <summary>
        /// Deep copy; the nested department is cloned, so the copy shares no child object with the
        /// original.
        /// </summary>
        public static ResourceAssignmentModel Clone(this ResourceAssignmentModel original)
        {
            return new ResourceAssignmentModel()
            {
                Exists = original.Exists,
                ID = original.ID,
                Identifier = original.Identifier,
                SeatNumber = original.SeatNumber,
                AssignmentType = original.AssignmentType,
                Department = original.Department.Clone(),
            };
        }

        /// <summary>
        /// In-place copy that keeps model.Department's identity and copies into it.
        /// </summary>
        public static void Copy(this ResourceAssignmentModel model, ResourceAssignmentModel toCopy)
        {
            model.Exists = toCopy.Exists;
            model.ID = toCopy.ID;
            model.Identifier = toCopy.Identifier;
            model.SeatNumber = toCopy.SeatNumber;
            model.AssignmentType = toCopy.AssignmentType;
            model.Department.Copy(toCopy.Department);
        }

        /// <summary>
        /// Creates a new assignment entity. The nested department is attached only when it exists,
        /// and -1 stands for a null assignment type.
        /// </summary>
        public static G1ResourceAssignment ToDatabase(this ResourceAssignmentModel model)
        {
            G1ResourceAssignment newDbModel = new G1ResourceAssignment();
            newDbModel.Identifier = model.Identifier;
            newDbModel.SeatNumber = model.SeatNumber;
            if (model.AssignmentType != null) { newDbModel.Type = (int)model.AssignmentType.Value; }
            else { newDbModel.Type = -1; }

            if (model.Department.Exists)
            {
                newDbModel.G1Department = model.Department.ToDatabase();
            }

            return newDbModel;
        }

        /// <summary>
        /// Updates a loaded assignment. When its department no longer exists, both the navigation
        /// and DepartmentID are cleared, so the assignment's ToModel stops loading it.
        /// </summary>
        public static G1ResourceAssignment ToDatabase(this ResourceAssignmentModel model, G1ResourceAssignment fromDb)
        {
            fromDb.Identifier = model.Identifier;
            fromDb.SeatNumber = model.SeatNumber;
            if (model.AssignmentType != null) { fromDb.Type = (int)model.AssignmentType.Value; }
            else { fromDb.Type = -1; }

            if (model.Department.Exists)
            {
                fromDb.G1Department = model.Department.ToDatabase(fromDb.G1Department ?? new G1Department());
            }
            else
            {
                fromDb.G1Department = null;
                fromDb.DepartmentID = null;
            }

            return fromDb;
        }

        /// <summary>
        /// Marks the department as existing and maps the StationID column to StationIdentifier.
        /// Departments have no nested parts.
        /// </summary>
        public static DepartmentModel ToModel(this G1Department fromDb, DepartmentModel model)
        {
            model.Exists = true;
            model.ID = fromDb.ID;
            model.Identifier = fromDb.Identifier;
            model.StationIdentifier = fromDb.StationID;

            return model;
        }

        /// <summary>
        /// Shallow field copy; a department has no child objects, so this already is a full copy.
        /// </summary>
        public static DepartmentModel Clone(this DepartmentModel original)
        {
            return new DepartmentModel()
            {
                Exists = original.Exists,
                ID = original.ID,
                Identifier = original.Identifier,
                StationIdentifier = original.StationIdentifier
            };
        }

        /// <summary>
        /// In-place copy of all four fields, including the Exists flag.
        /// </summary>
        public static void Copy(this DepartmentModel model, DepartmentModel toCopy)
        {
            model.Exists = toCopy.Exists;
            model.ID = toCopy.ID;
            model.Identifier = toCopy.Identifier;
            model.StationIdentifier = toCopy.StationIdentifier;
        }

        /// <summary>
        /// ID is not set, matching the other insert conversions.
        /// </summary>
        public static G1Department ToDatabase(this DepartmentModel model)
        {
            G1Department newDbModel = new G1Department();
            newDbModel.Identifier = model.Identifier;
            newDbModel.StationID = model.StationIdentifier;

            return newDbModel;
        }
        /// <summary>
        /// Updates only the two editable columns and keeps the entity's ID.
        /// </summary>
        public static G1Department ToDatabase(this DepartmentModel model, G1Department fromDb)
        {
            fromDb.Identifier = model.Identifier;
            fromDb.StationID = model.StationIdentifier;

            return fromDb;
        }

        /// <summary>
        /// Negative stored types become null, the reverse of the -1 written by ToDatabase. The
        /// catch leaves TaskTypes null if the conversion throws.
        /// </summary>
        public static PrimaryTaskModel ToModel(this G1PrimaryTask fromDb, PrimaryTaskModel model)
        {
            model.Exists = true;
            model.ID = fromDb.ID;
            model.Identifier = fromDb.Identifier;
            try { model.TaskTypes = fromDb.Type >= 0 ? (PrimaryTask.PrimaryTaskTypes?)fromDb.Type : null; }
            catch { model.TaskTypes = null; }

            return model;
        }

        /// <summary>
        /// Flat copy; a primary task has no nested models.
        /// </summary>
        public static PrimaryTaskModel Clone(this PrimaryTaskModel original)
        {
            return new PrimaryTaskModel()
            {
                Exists = original.Exists,
                ID = original.ID,
                Identifier = original.Identifier,
                TaskTypes = original.TaskTypes,
            };
        }

        /// <summary>
        /// In-place copy, including Exists.
        /// </summary>
        public static void Copy(this PrimaryTaskModel model, PrimaryTaskModel toCopy)
        {
            model.Exists = toCopy.Exists;
            model.ID = toCopy.ID;
            model.Identifier = toCopy.Identifier;
            model.TaskTypes = toCopy.TaskTypes;
        }

        /// <summary>
        /// Creates a new task entity and stores a null task type as -1.
        /// </summary>
        public static G1PrimaryTask ToDatabase(this PrimaryTaskModel model)
        {
            G1PrimaryTask newDbModel = new G1PrimaryTask();
            newDbModel.Identifier = model.Identifier;
            if (model.TaskTypes != null) { newDbModel.Type = (int)model.TaskTypes.Value; }
            else { newDbModel.Type = -1; }

            return newDbModel;
        }
        /// <summary>
        /// Updates a loaded task entity with the same -1 convention for a null type.
        /// </summary>
        public static G1PrimaryTask ToDatabase(this PrimaryTaskModel model, G1PrimaryTask fromDb)
        {
            fromDb.Identifier = model.Identifier;
            if (model.TaskTypes != null) { fromDb.Type = (int)model.TaskTypes.Value; }
            else { fromDb.Type = -1; }

            return fromDb;
        }

        #endregion

        #region Model/Device

        /// <summary>
        /// Builds the tag message for a personnel record. Identifier is always set. Optional
        /// strings are assigned only when non-empty and enums only when non-null, so missing values
        /// stay unset in the message. The finished message goes to
        /// G1ProtosTransforms.PersonnelToTagContents.
        /// </summary>
        public static G1TagContents ToTagContents(this PersonnelModel p)
        {
            Personnel personnel = new Personnel()
            {
                identifier = p.Identifier
            };
            if (!string.IsNullOrEmpty(p.FirstName))
            {
                personnel.firstName = p.FirstName;
            }
            if (!string.IsNullOrEmpty(p.MiddleName))
            {
                personnel.middleName = p.MiddleName;
            }
            if (!string.IsNullOrEmpty(p.LastName))
            {
                personnel.lastName = p.LastName;
            }
            if (!string.IsNullOrEmpty(p.UserName))
            {
                personnel.userName = p.UserName;
            }
            if (!string.IsNullOrEmpty(p.Rank))
            {
                personnel.rank = p.Rank;
            }
            if (p.RankType != null)
            {
                personnel.rankType = p.RankType.Value;
            }

            // Only the assignment's identifier, seat number and type are emitted here; its nested
            // department is not written into the personnel message.
            if (p.Assignment.Exists)
            {
                ResourceAssignment assignment = new ResourceAssignment()
                {
                    identifier = p.Assignment.Identifier
                };

                if (!string.IsNullOrEmpty(p.Assignment.SeatNumber))
                {
                    assignment.seatNumber = p.Assignment.SeatNumber;
                }
                if (p.Assignment.AssignmentType != null)
                {
                    assignment.identifierType = p.Assignment.AssignmentType.Value;
                }
                personnel.assignment = assignment;
            }
            if (p.Department.Exists)
            {
                Department rDepartment = new Department()
                {
                    identifier = p.Department.Identifier
                };

                if (!string.IsNullOrEmpty(p.Department.StationIdentifier))
                {
                    rDepartment.stationIdentifier = p.Department.StationIdentifier;
                }
                // The personnel's department is carried in the message's fireDepartment field.
                personnel.fireDepartment = rDepartment;
            }
            if (p.PrimaryTask.Exists)
            {
                PrimaryTask pTask = new PrimaryTask()
                {
                    identifier = p.PrimaryTask.Identifier
                };

                if (p.PrimaryTask.TaskTypes != null)
                {
                    pTask.identifierType = p.PrimaryTask.TaskTypes.Value;
                }
                personnel.primaryTask = pTask;
            }

            return G1ProtosTransforms.PersonnelToTagContents(personnel);
        }

        /// <summary>
        /// Reads a tag message into a new model. Database IDs are not on the tag, so the personnel
        /// gets a fresh Guid and child IDs are left unset. Absent strings become empty, which
        /// round-trips with ToTagContents: an empty string is not written, so it reads back as
        /// empty.
        /// </summary>
        public static PersonnelModel ToPersonnelModel(this ELRONEX.PersonnelTag.Personnel proto)
        {
            PersonnelModel newModel = new PersonnelModel()
            {
                ID = Guid.NewGuid(),
                Identifier = proto.identifier,
                FirstName = proto.firstName ?? string.Empty,
                MiddleName = proto.middleName ?? string.Empty,
                LastName = proto.lastName ?? string.Empty,
                UserName = proto.userName ?? string.Empty,
                Rank = proto.rank ?? string.Empty,
                RankType = proto.HasRankType ? (Personnel.RankTypes?)proto.rankType : null,
            };

            // Children are replaced only when the message reports them present; otherwise the
            // model keeps whatever child objects it was constructed with.
            if (proto.HasAssignment)
            {
                // The assignment built here has no department set, mirroring ToTagContents, which
                // does not write one for a personnel's assignment.
                newModel.Assignment = new ResourceAssignmentModel()
                {
                    Exists = true,
                    Identifier = proto.assignment.identifier,
                    SeatNumber = proto.assignment.seatNumber ?? string.Empty,
                    AssignmentType = proto.assignment.HasIdentifierType ? (ResourceAssignment.ResourceAssignmentTypes?)proto.assignment.identifierType : null
                };
            }
            if (proto.HasFireDepartment)
            {
                newModel.Department = new DepartmentModel()
                {
                    Exists = true,
                    Identifier = proto.fireDepartment.identifier,
                    StationIdentifier = proto.fireDepartment.stationIdentifier ?? string.Empty
                };
            }
            if (proto.HasPrimaryTask)
            {
                newModel.PrimaryTask = new PrimaryTaskModel()
                {
                    Exists = true,
                    Identifier = proto.primaryTask.identifier,
                    TaskTypes = proto.primaryTask.HasIdentifierType ? (PrimaryTask.PrimaryTaskTypes?)proto.primaryTask.identifierType : null
                };
            }

            return newModel;
        }

        /// <summary>
        /// Builds a tag holding only a resource assignment. Unlike the personnel version, this one
        /// includes the assignment's department when that department exists.
        /// </summary>
        public static G1TagContents ToTagContents(this ResourceAssignmentModel model)
        {
            ResourceAssignment assignment = new ResourceAssignment()
            {
                identifier = model.Identifier
            };

            if (!string.IsNullOrEmpty(model.SeatNumber))
            {
                assignment.seatNumber = model.SeatNumber;
            }
            if (model.AssignmentType != null)
            {
                assignment.identifierType = model.AssignmentType.Value;
            }
            if (model.Department.Exists)
            {
                Department rDepartment = new Department()
                {
                    identifier = model.Department.Identifier
                };

                if (!string.IsNullOrEmpty(model.Department.StationIdentifier))
                {
                    rDepartment.stationIdentifier = model.Department.StationIdentifier;
                }
                assignment.fireDepartment = rDepartment;
            }

            return G1ProtosTransforms.ResourceAssignmentToTagContents(assignment);
        }

        /// <summary>
        /// Reads a standalone assignment message; the result is marked as existing. Its ID is left
        /// unset because the tag carries none.
        /// </summary>
        public static ResourceAssignmentModel ToResourceAssignmentModel(this ELRONEX.PersonnelTag.ResourceAssignment proto)
        {
            ResourceAssignmentModel newModel = new ResourceAssignmentModel()
            {
                Exists = true,
                Identifier = proto.identifier,
                SeatNumber = proto.seatNumber ?? string.Empty,
                AssignmentType = proto.HasIdentifierType ? (ResourceAssignment.ResourceAssignmentTypes?)proto.identifierType : null
            };

            // The department is replaced only when the message has one, and its station identifier
            // defaults to empty.
            if (proto.HasFireDepartment)
            {
                newModel.Department = new DepartmentModel()
                {
                    Exists = true,
                    Identifier = proto.fireDepartment.identifier,
                    StationIdentifier = proto.fireDepartment.stationIdentifier ?? string.Empty
                };
            }

            return newModel;
        }

        #endregion
    }
}
