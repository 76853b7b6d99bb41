/*
 * Gives a view model a settable Guid identifier named ID.
 */
namespace Elronex.AlphaControl.Domain.Models
{
    using System;

    public interface IModelView
    {
        Guid ID { get; set; }
    }
}
