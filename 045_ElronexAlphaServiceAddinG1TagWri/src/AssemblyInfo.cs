using System.Runtime.CompilerServices;

// The alphaCONTROL tests hand the tag writer a writer box over a reader stand-in.
[assembly: InternalsVisibleTo("Elronex.A2.Tests")]
