[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PDVNFCe.Tests")]
