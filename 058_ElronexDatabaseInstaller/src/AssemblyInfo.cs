using System.Runtime.CompilerServices;

// The first commit's tests (023) check the internal table list.
[assembly: InternalsVisibleTo("Elronex.Database.Installer.Tests")]
