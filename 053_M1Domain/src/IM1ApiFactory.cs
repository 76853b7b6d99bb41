/*
 * Builds an IM1Api for one device address, service and PIN code, logging through the given logger.
 */
namespace M1.Domain
{
	using System;
    using log4net;

    public interface IM1ApiFactory
    {
        IM1Api Create(Int64 address, String service, String pincode, ILog logger);
    }
}
