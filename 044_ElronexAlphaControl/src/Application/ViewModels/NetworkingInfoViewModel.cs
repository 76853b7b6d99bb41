/*
 * Exposes the personal network service's connection state, and a tooltip listing connected nodes,
 * for binding. The constructor subscribes to the service's ConnectionStateChanged event and
 * Dispose unsubscribes. Each event raises change notifications for IsConnected and ToolTip on the
 * UI thread. Both getters read the service on every call and cache nothing.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;
using Elronex.Library.Extensions;
using StringExtensions = Elronex.Library.Extensions.StringExtensions;

namespace Elronex.AlphaControl.Application.ViewModels
{
    public class NetworkingInfoViewModel : ViewModelBase, INetworkingInfoViewModel, IViewModelBase
    {
        private readonly IAlphaPersonalNetworkService _alphaPersonalNetworkService;

        [ImportingConstructor]
        public NetworkingInfoViewModel(IServiceLocator serviceLocator)
        {
            _alphaPersonalNetworkService = serviceLocator.Resolve<IAlphaPersonalNetworkService>();

            _alphaPersonalNetworkService.ConnectionStateChanged += ConnectionStateChanged;
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            if (!disposed)
            {
                // Unhooking only on the first dispose stops the service's event from holding this
                // instance and calling it after disposal.
                _alphaPersonalNetworkService.ConnectionStateChanged -= ConnectionStateChanged;
            }
            base.Dispose(disposing, disposed);
        }

        private void ConnectionStateChanged(object sender, EventArgs e)
        {
            // Bindings read the two properties again in response, so the notifications are raised
            // on the UI thread.
            Execute.OnUIThread(() =>
            {
                NotifyOfPropertyChange(() => IsConnected);
                NotifyOfPropertyChange(() => ToolTip);
            });
            
        }

        public bool IsConnected
        {
            get { return _alphaPersonalNetworkService.IsConnected; }
        }

        public string ToolTip
        {
            get
            {
                // With no connection the tooltip is a single resource string and the node list is
                // not read.
                if (!IsConnected)
                    return Resources.NetworkingConnectionNone;

                var sb = new StringBuilder();
                sb.AppendLine(Resources.NetworkingConnectionEstablished);
                sb.AppendLine();

                _alphaPersonalNetworkService.PeerNodeMonitor.ActiveNodes.Values
                    .Select(info => 
                        info.Node.display_name.ToNullOrValue() 
                        ?? info.Node.machine_name.ToNullOrValue()
                        ?? (!string.IsNullOrEmpty(info.Node.ip) ? string.Format("{0}:{1}", info.Node.ip, info.Node.port) : info.Node.node_id)
                    )
                    .Distinct()
                    .OrderBy(name => name)
                    .ForEach(name => sb.AppendLine(string.Format(Resources.NetworkingConnectionNode, name)));

                // Trim removes the line break left by the last AppendLine, and the blank line if
                // no nodes are listed.
                return sb.ToString().Trim();
            }
        }

        #region Explicit Interface
        /// <summary>
        /// Satisfies IViewModelBase by forwarding to the base class's notification.
        /// </summary>
        void IViewModelBase.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }

        #endregion

    }
}
