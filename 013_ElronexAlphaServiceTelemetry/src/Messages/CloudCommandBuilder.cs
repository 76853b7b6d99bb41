/*
 * Fluent builder that creates one T through its parameterless constructor and sets the node id,
 * node name and timestamp through chained calls, each of which returns the same builder.
 */
using System;
using Elronex.AlphaService.Telemetry.Messages.Interfaces;

namespace Elronex.AlphaService.Telemetry.Messages
{
    public class CloudCommandBuilder<T> where T : class, ICloudCommand, new()
    {
        private readonly T command;

        public CloudCommandBuilder()
        {
            command = new T();
        }

        public CloudCommandBuilder<T> WithNodeId(Guid nodeId)
        {
            command.SetNodeId(nodeId);
            return this;
        }

        public CloudCommandBuilder<T> WithNodeName(string nodeName)
        {
            command.node_name = nodeName;
            return this;
        }

        public CloudCommandBuilder<T> WithTimeStamp(DateTime timeStamp)
        {
            command.SetTimeStamp(timeStamp);
            return this;
        }

        /// <summary>
        /// Every call returns the same instance, so a With call made after Build also changes
        /// commands that were already returned.
        /// </summary>
        public T Build()
        {
            return command;
        }
    }
}
