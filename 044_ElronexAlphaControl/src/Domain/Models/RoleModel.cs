/*
 * Holds a role's id, name and access rights, and registers validation rules on Name when
 * constructed.
 */
using System;
using System.Collections.Generic;
using Elronex.AlphaControl.Services;
using Elronex.AlphaControl.Services.AccessManagement;
using Elronex.AlphaControl.Services.Validation;

namespace Elronex.AlphaControl.Domain.Models
{
    public class RoleModel : ValidationModelBase, IModelView 
    {
        private string name;

        public RoleModel()
        {
            Rights = new List<AccessRightModel>();

            // Name must be present and is checked against a length limit of 256.
            _validation = this.WithValidations()
                              .ValidateThat<IsStringLength, string>(() => Name, 256)
                              .ValidateThat<IsRequired, string>(() => Name);
        }

        public Guid ID { get; set; }
        public string Name 
        { get=> name; 
            set
            {
                name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public List<AccessRightModel> Rights { get; set; }

        /// <summary>
        /// Builds a fresh instance on each call, with its own empty Rights list, so callers never
        /// share a mutable list.
        /// </summary>
        public static RoleModel Empty()
        {
            return new RoleModel
            {
                ID = Guid.Empty,
                Name = string.Empty
            };
        }
    }
}
