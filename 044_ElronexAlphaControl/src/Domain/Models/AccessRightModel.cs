/*
 * Carries one access right, identified only by its Guid.
 */
using System;

namespace Elronex.AlphaControl.Domain.Models
{
    public class AccessRightModel
    {
        public Guid ID { get; set; }
    }
}
