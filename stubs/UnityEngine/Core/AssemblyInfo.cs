// Stand-in for the Unity engine: assembly attributes (the host's tests and plugins reach the internal Physics2D.Step etc.).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Plugins")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
