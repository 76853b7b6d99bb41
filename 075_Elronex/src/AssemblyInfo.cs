using System.Runtime.CompilerServices;

// The tests open a session document the way the main form does; the document class is internal.
[assembly: InternalsVisibleTo("Elronex.Link.Tests")]
