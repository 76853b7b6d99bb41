/*
 * Resolves a peer name string to the machine name or node name of an active node, looked up
 * through IAlphaPersonalNetworkService, which Caliburn.Micro's IoC resolves on every lookup. The
 * parameter "machinename" or "host" picks one name and returns it even when it is null. With no
 * parameter, the machine name is tried first and the host name second, and the result is null if
 * neither is found. Any other parameter returns the original string. If an exception is thrown,
 * the catch returns whatever `value` holds at that point.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaService.Networking.Peer;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Converts a peer to string.
    /// </summary>
    public class PeerNodeNameToStringConverter : MarkupExtension, IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            try
            {
                // Null and UnsetValue pass straight through.
                if ( value == null || value == DependencyProperty.UnsetValue )
                    return value;

                var peer = ( string )value;
                if ( parameter == null || ParameterContainsMachinename( parameter ) )
                {
                    value = GetMachineName( peer );
                    // With an explicit "machinename" parameter the result is returned even if it
                    // is null. With no parameter, only a name that was found is returned;
                    // otherwise the host lookup is tried next.
                    if ( parameter != null || value != null )
                        return value;
                }

                if ( parameter == null || ParameterContainsHost( parameter ) )
                {
                    value = GetHostName( peer );
                    // With no parameter, the host name, or null, drops through to the final
                    // return.
                    if ( parameter != null )
                        return value;
                }

                // With an unrecognised parameter, neither branch ran, so this is still the
                // original peer string.
                return value;
            }
            catch
            {
                return value;
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }

        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }


        private bool ParameterContainsMachinename( object parameter )
        {
            return parameter != null
                && parameter.ToString( ).Equals( "machinename", StringComparison.OrdinalIgnoreCase );
        }

        private bool ParameterContainsHost( object parameter )
        {
            return parameter != null
                && parameter.ToString( ).Equals( "host", StringComparison.OrdinalIgnoreCase );
        }

        private string GetMachineName( string value )
        {
            var node = GetNode( value );
            // Both name lookups call GetNode, so asking for both names searches twice.
            return node != null ? node.Node.machine_name : null;
        }

        private string GetHostName( string value )
        {
            var node = GetNode( value );
            return node != null ? node.Node.node_name : null;
        }

        private IMonitoredNode GetNode(string value)
        {
            IMonitoredNode node;

            // Requires the IoC container to be configured; if resolution fails, the exception
            // reaches Convert's catch.
            var alphaPersonalNetworkService = IoC.Get<IAlphaPersonalNetworkService>( );

            // Try value
            if ( alphaPersonalNetworkService.PeerNodeMonitor.ActiveNodes.TryGetValue( value, out node ) )
                return node;

            // Try parts
            var peerNaming = new PeerNaming( );
            // The exact string is tried first. If it is not an active node key, each part that
            // PeerNaming.SplitNames produces is tried.
            var nodeNames = peerNaming.SplitNames( value );
            // Any stops at the first part that is found, so `node` holds that match. If no part
            // matches, the result is null.
            return nodeNames.Any( 
                part => alphaPersonalNetworkService.PeerNodeMonitor.ActiveNodes.TryGetValue( part, out node ) )
                ? node
                : null;
        }
    }
}
