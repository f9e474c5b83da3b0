using System.Reflection;
using System.Runtime.CompilerServices;

//
// Allgemeine Informationen über eine Assembly werden über die folgenden 
// Attribute gesteuert. Ändern Sie diese Attributwerte, um die Informationen
// zu ändern, die mit einer Assembly verknüpft sind.
//
[assembly: AssemblyTitle("LibGenea")]
[assembly: AssemblyDescription("Libary and Class Design for Genea Family Tree")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Sample Works")]
[assembly: AssemblyProduct("Genea")]
[assembly: AssemblyCopyright("Copyright © Sample Works 2004-2006")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

//
// Versionsinformationen für eine Assembly bestehen aus den folgenden vier Werten:
//
//      Hauptversion
//      Nebenversion 
//      Buildnummer
//      Revision
//
[assembly: AssemblyVersion("1.4.3.*")]

//
// Um eine Assembly zu signieren, müssen Sie einen Schlüsselnamen angeben.
//
// Verwenden Sie die Attribute unten, um die zu verwendende Signatur zu steuern.
//
[assembly: AssemblyKeyFile("")]
[assembly: AssemblyKeyName("")]
