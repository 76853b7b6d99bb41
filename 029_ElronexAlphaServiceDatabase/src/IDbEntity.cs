using System;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// DB entity with an unique id
    /// </summary>
    public interface IDbEntityWithID : IDbEntity
    {
        /// <summary>
        /// ID of the entity
        /// </summary>
        Guid ID { get; set; }
    }

    /// <summary>
    /// This interface is a marker and provides the minimum of a database entity.
    /// 
    /// </summary>
    public interface IDbEntity
    {
    }
}
