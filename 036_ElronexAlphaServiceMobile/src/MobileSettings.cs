/*
 * Holds the mobile section of the settings; properties carry the listed defaults. Equality and
 * hash use only IotPort, ClientId, SubscribedTopic and ClientCertificate.
 */
namespace Elronex.AlphaService.Mobile
{
    using System;

    using Elronex.Library.Settings;

    /// <summary>
    /// settings for the account management service
    /// </summary>
    [Setting(Name = "Mobile")]
    public class MobileSettings
    {
        [Setting(DefaultValue = "http://203.0.113.13:4201")]
        public string RestApiConnectionString { get; set; }

        [Setting(DefaultValue = 8883)]
        public Int32 IotPort { get; set; }

        /// <summary>
        /// No default, so it can be null; the manager, the connection data and the registration
        /// handler then fall back to the system's unique id.
        /// </summary>
        [Setting]
        public string ClientId { get; set; }

        [Setting(DefaultValue = "alphaServices")]
        public string SubscribedTopic { get; set; }

        [Setting(DefaultValue = "elronex-a2-iot.pfx")]
        public string ClientCertificate { get; set; }

        public override bool Equals(object obj)
        {
            if (obj is MobileSettings)
            {
                var target = obj as MobileSettings;
                return this.IotPort == target.IotPort && this.ClientId == target.ClientId && this.SubscribedTopic == target.SubscribedTopic && this.ClientCertificate == target.ClientCertificate;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // XOR of the same four values Equals compares, so equal settings hash alike; a null
            // string adds 0, so with all three strings null the hash is IotPort alone, e.g. 8883.
            return this.IotPort ^ (this.ClientId != null ? this.ClientId.GetHashCode() : 0) ^ (this.SubscribedTopic != null ? this.SubscribedTopic.GetHashCode() : 0) ^ (this.ClientCertificate != null ? this.ClientCertificate.GetHashCode() : 0);
        }
    }
}
