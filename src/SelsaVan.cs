using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

[assembly: AssemblyVersion("1.0.0")]
[assembly: InternalsVisibleTo("DriveSupportTool.Tests")]
