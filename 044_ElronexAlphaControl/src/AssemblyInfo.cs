using System.Runtime.CompilerServices;

// The login, account and telemetry tests use the principal and view interface the program keeps internal.
[assembly: InternalsVisibleTo("Elronex.A2.Tests")]
