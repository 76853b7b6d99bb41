/*
 * Declares small helper contracts: disposal events, a state importance check, change arguments
 * carrying their data source and old and new values as text, read and write locks returned as
 * IDisposable, and a service bus factory.
 */
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.ServiceBus;
using System;

namespace Elronex.AlphaService.Telemetry.Helper
{
	public interface INotifyDisposing :
		IDisposable
	{
		event EventHandler Disposing;
		event EventHandler Disposed;
	}

	public interface ITelemetryStateImportance
	{
		bool Check(TelemetryState state);
	}

	public interface IPropertyChangingWithDataSourceEventArgs
	{
		string PropertyName { get; }
		TelemetryDataSource DataSource { get; }
		string OldValueAsString { get; }
		string NewValueAsString { get;}
	}

	public interface IReadLock
	{
		IDisposable Acquire();
	}

	public interface IServiceBusFactory
	{
		IServiceBus Create();
		IServiceBus Create(Guid guid);
		IServiceBus Create(string name);
		IServiceBus CreateForTelemetry();
	}

	public interface IWriteLock
	{
		IDisposable Acquire();
	}
}
