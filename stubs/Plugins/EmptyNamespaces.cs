// Namespaces that some scripts import and take nothing from (TouchScript's gestures, an extension
// method library): declared empty so the imports resolve.
namespace TouchScript.Gestures { }
namespace ExtensityMethodLibrary { }
