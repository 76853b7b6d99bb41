/*
 * Wraps typed message callbacks behind a non-generic handler interface, and builds the AlphaLink
 * tag writer view model from IoC-resolved services.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
    #region Using

    using System;

    using Caliburn.Micro;

    using Elronex.AlphaControl.Domain;
    using Elronex.AlphaControl.Domain.AlphaService;
    using Elronex.Device.SLS.TagWriter.Messages;
    using Elronex.Device.TagWriter.Messages;
    #endregion

    internal class ResponseMessageHandler<T> : IResponseMessageHandler
    {
        #region Properties

        internal ResponseMessageHandler()
        {
            // Keeps T available at runtime, since the non-generic interface cannot expose the type
            // parameter.
            ResponseMessageType = typeof(T);
        }

        public Type ResponseMessageType { get; private set; }

        public Action<T> OnReceive { get; set; }

        #endregion

        #region Public Methods

        public void Process(object message)
        {
            // A message that is not a T throws InvalidCastException, and an unset OnReceive throws
            // NullReferenceException.
            OnReceive((T)message);
        }

        #endregion
    }

    public class AlphaLinkViewModelFactory : ITagWriterDeviceViewModelFactory
    {
        public ITagWriterDeviceViewModel GetViewModel(IBlockableDeviceLocatorFactory deviceLocatorFactory)
        {
            // The principal and event aggregator are resolved from the Caliburn.Micro IoC
            // container on every call.
            return new AlphaLinkViewModel(IoC.Get<IAppPrincipal>(), IoC.Get<IEventAggregator>(), deviceLocatorFactory);
        }
    }
}
