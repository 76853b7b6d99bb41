using System.Runtime.CompilerServices;

// The tests hand the tag manager factory a reader stand-in through its discovery/device constructor.
[assembly: InternalsVisibleTo("Lib.TagManager.Tests")]
[assembly: InternalsVisibleTo("Elronex.A2.Tests")]
