// The engine stand-in lets its plug-in stand-ins (iTween) send messages as the engine does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Plugins")]
